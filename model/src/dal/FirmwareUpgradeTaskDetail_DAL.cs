/*
 * Keeps the per-device rows of firmware upgrade tasks in the config database's UpgradeTaskDetail
 * table. Each row has its own uid plus the buid of its task. The update methods write status,
 * progress or the current project, either for every row of one task (matched by buid) or for one
 * row (matched by uid). QueryData lists a task's rows, and Add replaces a device's row under an
 * optional caller transaction. Failures are logged and turned into false or null.
 */
using helper;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using util;

namespace dal
{
    /// <summary>固件升级任务详情DAL层
    /// 
    /// </summary>
    public class FirmwareUpgradeTaskDetail_DAL
    {
        private static ILog log = LogManager.GetLogger("FirmwareUpgradeTaskDetail_DAL");

        private static FirmwareUpgradeTaskDetail_DAL _instance;
        public static FirmwareUpgradeTaskDetail_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FirmwareUpgradeTaskDetail_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Doubles single quotes so values stay inside their quoted literal. Null passes through,
        /// and concatenating null adds nothing, so a null key ends up compared with ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public bool UpdateStatus(string keys, int value)
        {
            try
            {
                // Matches on buid, so it sets the status of every device row of the task at once.
                string strSql = string.Format("update UpgradeTaskDetail set UpgradeStatus={0} where buid='{1}'", value, EscapeSql(keys));
                return SQLiteHelper.ConfigDb.Exists(strSql);
            }
            catch (Exception ex)
            {
                log.Error("method：QueryData", ex);
                return false;
            }
        }

        public bool UpdateStatusById(string keys, int value)
        {
            try
            {
                // Matches on uid, so only the single detail row with that id changes.
                string strSql = string.Format("update UpgradeTaskDetail set UpgradeStatus={0} where uid='{1}'", value, EscapeSql(keys));
                return SQLiteHelper.ConfigDb.Exists(strSql);
            }
            catch (Exception ex)
            {
                log.Error("method：UpdateData", ex);
                return false;
            }
        }

        public bool UpdateProgress(string keys, double value)
        {
            try
            {
                // Like UpdateStatus, this writes the same Progress value to every device row of
                // the task.
                string strSql = string.Format("update UpgradeTaskDetail set Progress={0} where buid='{1}'", value, EscapeSql(keys));
                return SQLiteHelper.ConfigDb.Exists(strSql);
            }
            catch (Exception ex)
            {
                log.Error("method：QueryData", ex);
                return false;
            }
        }

        /// <summary>
        /// This overload, chosen by the string argument, writes UpgradeProject rather than
        /// Progress.
        /// </summary>
        public bool UpdateProgress(string keys, string value)
        {
            try
            {
                string strSql = "update UpgradeTaskDetail set UpgradeProject='" + EscapeSql(value) + "' where buid='" + EscapeSql(keys) + "'";
                return SQLiteHelper.ConfigDb.Exists(strSql);
            }
            catch (Exception ex)
            {
                log.Error("method：QueryData", ex);
                return false;
            }
        }

        /// <summary>查询固件详细任务数据
        /// 
        /// </summary>
        public List<FirmwareUpgradeTaskDetailEntity> QueryData(string condition)
        {
            try
            {
                string filterSql = string.Empty;

                Newtonsoft.Json.Linq.JObject objCondition = util.JsonUtil.ToJObject(condition);
                // Without a BUid key no filter is added, so the rows of every task are returned.
                if (!objCondition["BUid"].IsEmpty())
                {
                    filterSql += string.Format("and BUid='{0}'", EscapeSql(objCondition["BUid"].ToString()));
                }
                List<FirmwareUpgradeTaskDetailEntity> fpeEntity = new List<FirmwareUpgradeTaskDetailEntity>();
                string strSql = "SELECT * FROM UpgradeTaskDetail where 1=1 " + filterSql;
                // The empty list made above is always replaced by this result. Null is returned
                // only after an exception.
                fpeEntity = EntityReaderHelper.GetEntities<FirmwareUpgradeTaskDetailEntity>(SQLiteHelper.ConfigDb.GetTable(strSql));
                return fpeEntity;
            }
            catch (Exception ex)
            {
                log.Error("method：QueryData", ex);
                return null;
            }
        }

        /// <summary>
        /// Add replaces an earlier detail of the same task and device, so a task keeps one row per
        /// device, also when it runs again.
        /// </summary>
        public bool Add(FirmwareUpgradeTaskDetailEntity entity, System.Data.Common.DbTransaction tran = null)
        {
            try
            {
                // The delete runs inside the transaction it was given, together with the insert.
                string strSql = "delete from UpgradeTaskDetail where buid = @BUid and DeviceAddress = @DeviceAddress";
                SQLiteHelper.ConfigDb.ExcuteNonQuery(strSql, tran, new SQLiteParameter("@BUid", entity.BUid), new SQLiteParameter("@DeviceAddress", entity.DeviceAddress));

                // UpgradeStatus, MainType and SubType are stored as integers through
                // Convert.ToInt32.
                strSql = "INSERT INTO UpgradeTaskDetail" +
                "(Uid, BUid, SystemAddress, DeviceAddress, Versions, UpgradeDateTime, Progress, UpgradeStatus, MainType, SubType)" +
                "VALUES" +
                "(@Uid, @BUid, @SystemAddress, @DeviceAddress, @Versions, @UpgradeDateTime, @Progress, @UpgradeStatus, @MainType, @SubType)";

                SQLiteParameter[] myParameter = new SQLiteParameter[] {
                    new SQLiteParameter("@Uid", entity.Uid),
                    new SQLiteParameter("@BUid", entity.BUid),
                    new SQLiteParameter("@SystemAddress", entity.SystemAddress),
                    new SQLiteParameter("@DeviceAddress", entity.DeviceAddress),
                    new SQLiteParameter("@Versions", entity.Versions),
                    new SQLiteParameter("@UpgradeDateTime", entity.UpgradeDateTime),
                    new SQLiteParameter("@Progress", entity.Progress),
                    new SQLiteParameter("@UpgradeStatus", Convert.ToInt32(entity.UpgradeStatus)),
                    new SQLiteParameter("@MainType", Convert.ToInt32(entity.MainType)),
                    new SQLiteParameter("@SubType", Convert.ToInt32(entity.SubType))
                };
                // When tran is null the delete and the insert run separately. Because exceptions
                // become false here, a caller that passed a transaction must check this result to
                // decide whether to commit or roll back.
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(strSql, tran, myParameter) != 0;
            }
            catch (Exception ex)
            {
                log.Error("method：Add", ex);
                return false;
            }
        }
    }
}
