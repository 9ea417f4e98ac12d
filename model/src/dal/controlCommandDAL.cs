/*
 * Loads command parameter rows from per-protocol Command_ tables in the SQLite configuration
 * database and maps them to DeviceCommandParameterInformation lists through ConverterUtil.
 * QueryCommand reads a whole table ordered by byteofs, and narrows the ED table to the current
 * SystemInfo.VarConfigFilesUid. The V6, FRM and V4 methods each select the rows of one command
 * from a fixed table. Every query method logs a failure and then rethrows it to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace dal
{
    /// <summary>
    /// 数据访问层-控制命令类
    /// </summary>
    public class ControlCommandDAL
    {
        static log4net.ILog log = log4net.LogManager.GetLogger("ControlCommandDAL");
        static ControlCommandDAL _instance;
        /// <summary>
        /// Lock target for the second null check, so concurrent first calls construct only one
        /// instance.
        /// </summary>
        private static readonly object locked = new object();

        /// <summary>
        /// 获取单例的实例
        /// </summary>
        public static ControlCommandDAL Instance
        {   
            get
            {
                if (_instance == null)
                {
                    lock (locked)
                    {
                        if (_instance == null)
                        {
                            _instance = new ControlCommandDAL();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// 查询控制命令 命令，主要用于获取电表设备需要获取的命令
        /// </summary>
        /// <param name="tableName">表名字</param>
        /// <returns>返回查询到的命令参数列表</returns>
        public List<model.DeviceCommandParameterInformation> QueryCommand(string tableName)
        {
            try
            {
                // The {0} slot before order by takes an optional where clause, and the table name
                // is joined in unquoted, so V4 reads Command_V4.
                string strSql = "select * from Command_" + tableName + " {0} order by byteofs";

                // The match is case-sensitive and only ED is filtered by configuration file,
                // giving select * from Command_ED  where VarConfigFilesUid = '<uid>' order by
                // byteofs; a null table name throws here and goes to the catch.
                if (tableName.Equals("ED"))
                {
                    strSql = string.Format(strSql, " where VarConfigFilesUid = '" + model.SystemInfo.Instance.VarConfigFilesUid + "'");
                }
                else
                {
                    // Every other table is read whole, e.g. select * from Command_V4  order by
                    // byteofs.
                    strSql = string.Format(strSql, "");
                }

                return util.ConverterUtil<model.DeviceCommandParameterInformation>.FillModel(helper.SQLiteHelper.ConfigDb.GetTable(strSql));
            }
            catch (Exception e)
            {
                // Logged before rethrowing, so the failure is recorded even if the caller swallows
                // it.
                log.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns>查询结果</returns>
        public List<model.DeviceCommandParameterInformation> QueryCommandV6(string condition)
        {
            try
            {
                // Quotes are doubled so the condition is compared as a literal command value, and
                // a null condition matches the empty command.
                string strSql = "select * from Command_V6 where command = '" + (condition ?? string.Empty).Replace("'", "''") + "'";
                return util.ConverterUtil<model.DeviceCommandParameterInformation>.FillModel(helper.SQLiteHelper.ConfigDb.GetTable(strSql));
            }
            catch (Exception e)
            {
                log.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns>查询结果</returns>
        public List<model.DeviceCommandParameterInformation> QueryCommandFRM(string condition)
        {
            try
            {
                string strSql = "select * from Command_FRM where command = '" + (condition ?? string.Empty).Replace("'", "''") + "'";
                return util.ConverterUtil<model.DeviceCommandParameterInformation>.FillModel(helper.SQLiteHelper.ConfigDb.GetTable(strSql));
            }
            catch (Exception e)
            {
                log.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns>查询结果</returns>
        public List<model.DeviceCommandParameterInformation> QueryCommandV4(string condition)
        {
            try
            {
                string strSql = "select * from Command_V4 where command = '" + (condition ?? string.Empty).Replace("'", "''") + "'";
                return util.ConverterUtil<model.DeviceCommandParameterInformation>.FillModel(helper.SQLiteHelper.ConfigDb.GetTable(strSql));
            }
            catch (Exception e)
            {
                log.Error(e);
                throw e;
            }
        }
    }
}
