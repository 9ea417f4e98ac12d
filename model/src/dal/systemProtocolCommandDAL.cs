/*
 * Reads and updates rows of the SystemProtocolCommand table in the configuration database, scoped
 * in both methods to the protocol version held in SystemInfo. QuerySystemSettingInfo maps the
 * active version's rows to SystemProtocolCommandEntity objects, and UpdateCommand sets the status
 * of one command for that version.
 */
using model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace dal
{
    /// <summary>
    /// 数据访问层-系统协议命令
    /// </summary>
    public class SystemProtocolCommandDAL
    {
        static SystemProtocolCommandDAL _instance;
        static log4net.ILog log = log4net.LogManager.GetLogger("SystemProtocolCommandDAL");

        /// <summary>
        /// 单例的系统协议命令实例
        /// </summary>
        public static SystemProtocolCommandDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SystemProtocolCommandDAL();
                }

                return _instance;
            }
        }

        /// <summary>
        /// 查询系统配置信息
        /// </summary>
        public List<SystemProtocolCommandEntity> QuerySystemSettingInfo()
        {
            try
            {
                List<SystemProtocolCommandEntity> commandEntities = new List<SystemProtocolCommandEntity>();
                // The version is formatted as its integer value, so a version whose numeric value
                // is 6 gives where ProtocolVersion = 6.
                string strSql = string.Format("select * from SystemProtocolCommand where ProtocolVersion = {0}",
                    Convert.ToInt32(SystemInfo.Instance.ProtocolVersion));
                DataTable dt = helper.SQLiteHelper.ConfigDb.GetTable(strSql);
                // An empty result leaves the empty list in place, so callers get a list rather
                // than null.
                if (dt.Rows.Count > 0)
                {
                    commandEntities = util.ConverterUtil<SystemProtocolCommandEntity>.FillModel(dt);
                }

                return commandEntities;
            }
            catch (Exception ex)
            {
                log.Error("Select the system setting information failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 更新命令
        /// </summary>
        /// <param name="command">命令实体</param>
        /// <returns>true/false</returns>
        public bool UpdateCommand(SystemProtocolCommandEntity command)
        {
            try
            {
                // The update matches on command and the current protocol version, so only the
                // active version's row has its status changed.
                string strSql = "update SystemProtocolCommand set Status = @Status where command = @Command and ProtocolVersion = @ProtocolVersion";
                // Status is stored as an integer, matching the integer ProtocolVersion used in the
                // match.
                SQLiteParameter[] parameters = {
                    new SQLiteParameter("@Status", Convert.ToInt32(command.Status)),
                    new SQLiteParameter("@Command", command.Command),
                    new SQLiteParameter("@ProtocolVersion", Convert.ToInt32(SystemInfo.Instance.ProtocolVersion)),
                };
                // Returns true when at least one row changed, or false when the command has no row
                // for the current version.
                return helper.SQLiteHelper.ConfigDb.ExcuteNonQuery(strSql, null, parameters) != 0;
            }
            catch (Exception e)
            {
                // Rethrown without logging, unlike QuerySystemSettingInfo, so any record of the
                // failure is left to the caller.
                throw e;
            }
        }
    }
}
