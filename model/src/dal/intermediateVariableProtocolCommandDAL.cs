/*
 * Reads and writes rows of the IntermediateVariableProtocolCommand table, each pairing a command
 * with a status, protocol version, serial port name and configuration file uid.
 * QuerySystemSettingInfo reads the rows of the current SystemInfo.VarConfigFilesUid from the
 * configuration database, while QuerySettingInfo reads every row through whatever DbHelper the
 * caller passes. InsertCommand adds a batch inside one transaction, and UpdateCommand changes the
 * status of one command for the current configuration file. Failures are logged and rethrown.
 */
using model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;



namespace dal
{
    /// <summary>
    /// 数据访问层-中间变量协议命令类
    /// </summary>
    public class IntermediateVariableProtocolCommandDAL
    {
        static IntermediateVariableProtocolCommandDAL _instance;
        static log4net.ILog log = log4net.LogManager.GetLogger("IntermediateVariableProtocolCommandDAL");

        /// <summary>
        /// 获取单例的数据访问层-中间变量协议命令类的实例
        /// </summary>
        public static IntermediateVariableProtocolCommandDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IntermediateVariableProtocolCommandDAL();
                }

                return _instance;
            }
        }

        /// <summary>
        /// 查询系统配置信息
        /// </summary>
        public List<IntermediateVariableProtocolCommandEntity> QuerySystemSettingInfo()
        {
            try
            {
                List<IntermediateVariableProtocolCommandEntity> commandEntities = new List<IntermediateVariableProtocolCommandEntity>();
                // Only rows of the active configuration file are returned.
                string strSql = "select * from IntermediateVariableProtocolCommand where VarConfigFilesUid = '" +
                    SystemInfo.Instance.VarConfigFilesUid + "'";
                DataTable dt = helper.SQLiteHelper.ConfigDb.GetTable(strSql);
                // With no rows, the empty list created above is returned without calling
                // FillModel, so an empty table yields an empty list rather than null.
                if (dt.Rows.Count > 0)
                {
                    commandEntities = util.ConverterUtil<IntermediateVariableProtocolCommandEntity>.FillModel(dt);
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
        /// 查询所有命令
        /// </summary>
        /// <param name="dBHelper">数据库对象</param>
        /// <returns>所有命令列表</returns>
        public List<IntermediateVariableProtocolCommandEntity> QuerySettingInfo(
            Ms.Common.DBHelper.DbHelper dBHelper)
        {
            try
            {
                List<IntermediateVariableProtocolCommandEntity> commandEntities =
                    new List<IntermediateVariableProtocolCommandEntity>();

                DataTable dt = new DataTable();
                string sql = "select * from IntermediateVariableProtocolCommand";
                // There is no VarConfigFilesUid filter here, so every row in the given database is
                // read, and the same query can run against a database other than ConfigDb.
                dt = dBHelper.GetTable(sql);
                if (dt.Rows.Count > 0)
                {
                    commandEntities = util.ConverterUtil<IntermediateVariableProtocolCommandEntity>.FillModel(dt);
                }

                return commandEntities;
            }
            catch (Exception e)
            {
                log.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// 添加命令
        /// </summary>
        /// <param name="commandEntities">命令实体列表</param>
        public void InsertCommand(List<IntermediateVariableProtocolCommandEntity> commandEntities)
        {
            // A null list is ignored without opening a transaction, while an empty list still
            // begins and commits an empty one.
            if (commandEntities == null)
            {
                return;
            }

            // The transaction is begun before the try so the catch can roll it back.
            DbTransaction tran = helper.SQLiteHelper.ConfigDb.BeginTran();
            try
            {
                string strSql = "INSERT INTO IntermediateVariableProtocolCommand (Command, Status, ProtocolVersion, SerialPortName, VarConfigFilesUid)" +
                    " VALUES(@Command, @Status, @ProtocolVersion, @SerialPortName, @VarConfigFilesUid)";
                foreach (IntermediateVariableProtocolCommandEntity command in commandEntities)
                {
                    // Fresh parameters are built for each row, and Status is stored as an integer
                    // through Convert.ToInt32.
                    SQLiteParameter[] parameters = {
                    new SQLiteParameter("@Command", command.Command),
                    new SQLiteParameter("@Status", Convert.ToInt32(command.Status)),
                    new SQLiteParameter("@ProtocolVersion", command.ProtocolVersion),
                    new SQLiteParameter("@SerialPortName", command.SerialPortName),
                    new SQLiteParameter("@VarConfigFilesUid", command.VarConfigFilesUid),
                };

                    // Every insert runs on the same transaction, so the batch is saved as a whole.
                    helper.SQLiteHelper.ConfigDb.ExcuteNonQuery(strSql, tran, parameters);
                }

                tran.Commit();
            }
            catch (Exception e)
            {
                // A failed row undoes the rows inserted before it; for example, if the third of
                // five fails, none are kept.
                tran.Rollback();
                log.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// 更新命令
        /// </summary>
        /// <param name="command">命令实体</param>
        /// <returns>成功返回true</returns>
        public bool UpdateCommand(IntermediateVariableProtocolCommandEntity command)
        {
            try
            {
                // The row is matched by command and the current SystemInfo uid, not the entity's
                // own VarConfigFilesUid, so an entity from another configuration file updates the
                // active file's row of that command if one exists.
                string strSql = "update IntermediateVariableProtocolCommand set Status = @Status where command = @Command and VarConfigFilesUid = @VarConfigFilesUid";
                SQLiteParameter[] parameters = {
                    new SQLiteParameter("@Status", Convert.ToInt32(command.Status)),
                    new SQLiteParameter("@Command", command.Command),
                    new SQLiteParameter("@VarConfigFilesUid", SystemInfo.Instance.VarConfigFilesUid),
                };
                // Runs outside any transaction and returns true when at least one row changed, or
                // false when no row matched.
                return helper.SQLiteHelper.ConfigDb.ExcuteNonQuery(strSql, null, parameters) != 0;
            }
            catch (Exception e)
            {
                log.Error(e);
                throw e;
            }
        }
    }
}
