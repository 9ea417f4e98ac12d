/*
 * Data access for firmware upgrade tasks kept in the UpgradeTask table of the configuration
 * database, with their detail rows in UpgradeTaskDetail. Callers reach one shared instance through
 * Instance. Add writes a task and all its details in one transaction, and Delete removes a task
 * and its details the same way, so the two tables stay in step. The remaining methods read tasks,
 * or change single columns of a task matched by uid. Most methods catch every exception, log it
 * and return false, null or an empty list instead of throwing.
 */
using helper;
using Ms.Common.DBHelper;
using model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using util;

namespace dal
{
    public class FirmwareUpgradeTask_DAL
    {
        /// <summary>
        /// Backing field for Instance. It is created on first access and then reused for the life
        /// of the process.
        /// </summary>
        private static FirmwareUpgradeTask_DAL _instance;
        public static FirmwareUpgradeTask_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FirmwareUpgradeTask_DAL();
                }
                return _instance;
            }
        }

        private static log4net.ILog log = log4net.LogManager.GetLogger("FirmwareUpgradeTask_DAL");
        /// <summary>
        /// Detail-row writer that Add calls inside its own transaction.
        /// </summary>
        private FirmwareUpgradeTaskDetail_DAL firmwareUpgradeTaskDetail_DAL =FirmwareUpgradeTaskDetail_DAL.Instance;

        /// <summary>
        /// Doubles each single quote so that a value can sit inside a quoted SQL literal, for
        /// example O'Brien becomes O''Brien. A null input returns null, and string.Format or
        /// concatenation then inserts it as an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="uid"></param>
        public void Delete(string uid)
        {
            // One transaction covers both deletes, so a failure in the second statement also
            // undoes the first.
            DbTransaction trans = SQLiteHelper.ConfigDb.BeginTran();
            try
            {
                string sqlText = "delete FROM UpgradeTask where uid=@uid";
                SQLiteHelper.ConfigDb.ExcuteNonQuery(sqlText, trans, new SQLiteParameter[] { new SQLiteParameter("@uid", uid) });

                // Detail rows point to their task through buid, which holds the task's uid.
                sqlText = "delete FROM UpgradeTaskDetail where buid=@uid";
                SQLiteHelper.ConfigDb.ExcuteNonQuery(sqlText, trans, new SQLiteParameter[] { new SQLiteParameter("@uid", uid) });

                trans.Commit();
            }
            catch (Exception ex)
            {
                // The rollback is only logged, and the caller gets no error or result.
                trans.Rollback();
                log.Error("method：Delete", ex);
            }
        }

        /// <summary>
        /// 更新任务状态
        /// </summary>
        /// <param name="keys"></param>
        /// <returns></returns>
        public bool UpdateStatus(string keys, int value)
        {
            try
            {
                // The status is a number, so it goes in unquoted. The remark is cleared on every
                // status change.
                string sql = string.Format("update UpgradeTask set TaskStatus={0},Remark='' where uid='{1}'", value, EscapeSql(keys));
                // The result is whatever ConfigDb.Exists reports for this statement. It is not a
                // count of updated rows.
                return SQLiteHelper.ConfigDb.Exists(sql);
            }
            catch (Exception ex)
            {
                log.Error("method：QueryData", ex);
                return false;
            }
        }

        /// <summary>
        /// 更新备注
        /// </summary>
        /// <param name="keys"></param>
        /// <returns></returns>
        public bool UpdateRemark(string keys, string value)
        {
            try
            {
                // Both the remark and the uid are escaped because both are placed inside quoted
                // literals.
                string sql = "update UpgradeTask set Remark='" + EscapeSql(value) + "' where uid='" + EscapeSql(keys) + "'";
                return SQLiteHelper.ConfigDb.Exists(sql);
            }
            catch (Exception ex)
            {
                log.Error("method：QueryData", ex);
                return false;
            }
        }

        /// <summary>
        /// 检查任务是否存在
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsExists(string value)
        {
            try
            {
                // Tasks are matched by TaskName here, not by uid, so this check works before a
                // task has been saved.
                string sql = "select 1 from UpgradeTask where TaskName = '" + EscapeSql(value) + "'";
                return SQLiteHelper.ConfigDb.Exists(sql);
            }
            catch (Exception ex)
            {
                log.Error("method：QueryData", ex);
                return false;
            }
        }

        /// <summary>
        /// 获取一条记录
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <returns>默认值为NULL</returns>
        public FirmwareUpgradeTaskEntity QueryData(string condition)
        {
            try
            {
                string commandText = string.Empty;
                // The condition is a JSON object. Only the uid key is used, and any other key is
                // ignored.
                JObject jo = JsonUtil.ToJObject(condition);
                // The task screens pass "uid", the handler "Uid".
                JToken uid = jo.GetValue("Uid", StringComparison.OrdinalIgnoreCase);
                if (!uid.IsEmpty())
                {
                    // With {"uid":"abc"} the query becomes SELECT * FROM UpgradeTask where 1=1 and
                    // Uid='abc'. The trailing space after 1=1 keeps the appended and from running
                    // into it.
                    commandText += string.Format("and Uid='{0}'", EscapeSql(uid.ToString()));
                }
                List<FirmwareUpgradeTaskEntity> query = new List<FirmwareUpgradeTaskEntity>();
                string sql = "SELECT * FROM UpgradeTask where 1=1 " + commandText;
                query = EntityReaderHelper.GetEntities<FirmwareUpgradeTaskEntity>(SQLiteHelper.ConfigDb.GetTable(sql));

                // When several rows match, for example when the uid is empty and no filter is
                // added, only the first row read is returned.
                if (query.Count > 0)
                {
                    return query[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                log.Error("method：QueryData", ex);
                return null;
            }
        }

        public List<FirmwareUpgradeTaskEntity> QueryDatas()
        {
            List<FirmwareUpgradeTaskEntity> result = new List<FirmwareUpgradeTaskEntity>();
            try
            {
                // The left outer join keeps tasks that have no matching firmwarepackage row. Their
                // PackagesPath is then null.
                string sql = "select a.*, b.path AS PackagesPath,remark from UpgradeTask a left OUTER join "
                    + "(select uid,path from firmwarepackage) b on a.PackagesUid = b.Uid";

                System.Data.DataTable dataTable = SQLiteHelper.ConfigDb.GetTable(sql);

                // The model is filled only when there are rows, so an empty table gives the empty
                // list created above.
                if (dataTable.Rows.Count > 0)
                {
                    result = util.ConverterUtil<FirmwareUpgradeTaskEntity>.FillModel(dataTable);
                }

                return result;
            }
            catch (Exception ex)
            {
                log.Error("method：QueryData", ex);
                return result;
            }
        }

        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Add(FirmwareUpgradeTaskEntity entity, List<FirmwareUpgradeTaskDetailEntity> detailEntities)
        {
            // The task row and every detail row share this transaction, so either all of them are
            // saved or none are.
            DbTransaction trans = SQLiteHelper.ConfigDb.BeginTran();
            try
            {
                string sql = "INSERT INTO UpgradeTask(Uid, TaskName, Versions, TaskStatus, UpgradeDateTime, MainType, SubType, DeviceAddress, SystemAddress, TaskType, IsBroadcast, PackagesUid, CoerceUpgrade, UpgradeProtocol, UpgradeProgress, Period, Interval, CreateDateTime, Enabled, ModeType)" +
                                              "VALUES(@Uid, @TaskName, @Versions, @TaskStatus, @UpgradeDateTime, @MainType, @SubType, @DeviceAddress, @SystemAddress, @TaskType, @IsBroadcast, @PackagesUid, @CoerceUpgrade, @UpgradeProtocol, @UpgradeProgress, @Period, @Interval, @CreateDateTime, @Enabled, @ModeType)";

                // The parameters are matched by name, so their order can differ from the column
                // list. The status, type and mode fields go through Convert.ToInt32 so they are
                // stored as integers.
                SQLiteParameter[] parameters =
                {
                    new SQLiteParameter("@Uid", entity.Uid),
                    new SQLiteParameter("@TaskName", entity.TaskName),
                    new SQLiteParameter("@Versions", entity.Versions),
                    new SQLiteParameter("@TaskStatus",Convert.ToInt32(entity.TaskStatus)),
                    new SQLiteParameter("@UpgradeDateTime",entity.UpgradeDateTime),
                    new SQLiteParameter("@MainType",Convert.ToInt32(entity.MainType)),
                    new SQLiteParameter("@SubType", Convert.ToInt32(entity.SubType)),
                    new SQLiteParameter("@TaskType", entity.TaskType),
                    new SQLiteParameter("@DeviceAddress", entity.DeviceAddress),
                    new SQLiteParameter("@SystemAddress",entity.SystemAddress),
                    new SQLiteParameter("@IsBroadcast", entity.IsBroadcast),
                    new SQLiteParameter("@PackagesUid", entity.PackagesUid),
                    new SQLiteParameter("@CoerceUpgrade", entity.CoerceUpgrade),
                    new SQLiteParameter("@UpgradeProtocol", entity.UpgradeProtocol),
                    new SQLiteParameter("@UpgradeProgress", entity.UpgradeProgress),
                    new SQLiteParameter("@Period", entity.Period),
                    new SQLiteParameter("@Interval", entity.Interval),
                    new SQLiteParameter("@CreateDateTime", entity.CreateDateTime),
                    new SQLiteParameter("@Enabled", entity.Enabled),
                    new SQLiteParameter("@ModeType", Convert.ToInt32(entity.ModeType))
                };
                SQLiteHelper.ConfigDb.ExcuteNonQuery(sql, trans, parameters);
                // If detailEntities is null, the foreach throws, and the catch below rolls back
                // and returns false. An empty list saves only the task.
                foreach (FirmwareUpgradeTaskDetailEntity detailEntity in detailEntities)
                {
                    // The detail DAL runs its insert on this same transaction. A false result
                    // stops the loop at once, and no later detail is tried.
                    if (!firmwareUpgradeTaskDetail_DAL.Add(detailEntity, trans))
                    {
                        trans.Rollback();
                        log.Error("method：Add, detail insert failed");
                        return false;
                    }
                }
                trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                trans.Rollback();
                log.Error("method：Add", ex);
                return false;
            }
        }

        /// <summary>
        /// 更新任务状态
        /// </summary>
        /// <param name="keys"></param>
        /// <returns></returns>
        public bool ResetStatus(string keys)
        {
            try
            {
                // Sets the status and type back to 0 and moves UpgradeDateTime to the current
                // local time. The time is stored as yyyy-MM-dd HH:mm:ss text, so it sorts and
                // compares as a string.
                string sql = "update UpgradeTask set TaskStatus=0,TaskType=0,UpgradeDateTime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where uid='" + EscapeSql(keys) + "'";
                return SQLiteHelper.ConfigDb.Exists(sql);
            }
            catch (Exception ex)
            {
                log.Error("method：QueryData", ex);
                return false;
            }
        }

        public bool SetUpgradeTime(string keys)
        {
            try
            {
                // Writes TaskUpgradeTime, a different column from the UpgradeDateTime that
                // ResetStatus sets, in the same text format.
                string sql = "update UpgradeTask set TaskUpgradeTime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where uid='" + EscapeSql(keys) + "'";
                return SQLiteHelper.ConfigDb.Exists(sql);
            }
            catch (Exception ex)
            {
                log.Error("method：QueryData", ex);
                return false;
            }
        }

        /// <summary>
        /// 设置启用/禁用
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public bool SetEnabled(string uid, int check)
        {
            try
            {
                // The check value is written unquoted as a number. Any exception below is
                // swallowed without logging and gives false.
                string sql = string.Format("update UpgradeTask set Enabled={0} where uid='{1}'", check, EscapeSql(uid));
                return SQLiteHelper.ConfigDb.Exists(sql);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
