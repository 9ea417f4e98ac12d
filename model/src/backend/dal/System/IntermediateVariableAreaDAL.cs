/*
 * Loads, saves and deletes IntermediateVariableArea rows through a DbHelper passed in by the
 * caller, so the caller decides which database is used. The query methods return an empty list
 * rather than null when there are no rows or a query fails. Save and the batch Delete run their
 * loops inside a transaction begun on that DbHelper; on any exception they log it and roll back
 * instead of rethrowing. The single-type Delete and IsExist run without a transaction. Rows are
 * filtered by the DeviceType enum, stored as an integer, and the entity flags ModifyState and
 * Check choose which rows are written or removed.
 */
using model;
using log4net;
using Ms.Common.DBHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using util;
using backend.model.System;

namespace backend.dal.System
{
    /// <summary>
    /// 中间变量区配置数据操作
    /// </summary>
    public class IntermediateVariableAreaDAL
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger("IntermediateVariableAreaDAL");
        /// <summary>
        /// Created lazily on first access, without locking.
        /// </summary>
        private static IntermediateVariableAreaDAL _instance;
        public static IntermediateVariableAreaDAL Instance
        {
            get
            {
                if (_instance== null)
                {
                    _instance = new IntermediateVariableAreaDAL();
                }
                return _instance;
            }
        }

        public IEnumerable<IntermediateVariableAreaEntity> QueryData(DbHelper dbHelper)
        {
            // Created before the try so that both the normal path and the catch return a non-null
            // list.
            List<IntermediateVariableAreaEntity> models = new List<IntermediateVariableAreaEntity>();
            try
            {
                string str = "select * from IntermediateVariableArea";
                DataTable dt = new DataTable();
                dt = dbHelper.GetTable(str);
                // FillModel is called only when rows exist; an empty table leaves the empty list
                // in place.
                if (dt.Rows.Count > 0)
                {
                    models = ConverterUtil<IntermediateVariableAreaEntity>.FillModel(dt);
                }
                return models;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return models;
            }
        }

        

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IntermediateVariableAreaEntity> QueryData(DeviceTypeEnum deviceType,DbHelper dbHelper)
        {
            List<IntermediateVariableAreaEntity> models = new List<IntermediateVariableAreaEntity>();
            try
            {
                // Stays empty here, so the query filters on deviceType alone.
                string sqlFilter = string.Empty;

                // The enum is turned into the integer stored in the deviceType column via ToInt.
                string str = $"select * from IntermediateVariableArea where deviceType = {deviceType.ToInt()} {sqlFilter}";
                DataTable dt = new DataTable();
                dt = dbHelper.GetTable(str);
                if (dt.Rows.Count > 0)
                {
                    models = ConverterUtil<IntermediateVariableAreaEntity>.FillModel(dt);
                }
                return models;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return models;
            }
            
        }

        public void Save(IEnumerable<IntermediateVariableAreaEntity> models, DbHelper dbHelper)
        {
            // The transaction is begun before the try, so a failure to begin it reaches the caller
            // without a rollback.
            dbHelper.BeginTran();
            try
            {
                string str = string.Empty;
                // Only entities flagged ModifyState are written; unchanged ones are skipped.
                foreach (var item in models.Where(w => w.ModifyState))
                {
                    List<SQLiteParameter> sParameters = new List<SQLiteParameter>() {
                        new SQLiteParameter("@AreaIndex", item.AreaIndex),
                        new SQLiteParameter("@AreaName", item.AreaName),
                        new SQLiteParameter("@DeviceType", item.DeviceType.ToInt()),
                      
                    };
                    // VarConfigFilesUid is kept only for the VAR device type; every other type
                    // stores an empty string.
                    if (item.DeviceType == DeviceTypeEnum.VAR)
                    {
                        sParameters.Add(new SQLiteParameter("@VarConfigFilesUid", item.VarConfigFilesUid));
                    }
                    else
                    {
                        sParameters.Add(new SQLiteParameter("@VarConfigFilesUid", ""));
                    }
                    // An empty Uid marks a new row to insert; otherwise the row with that Uid is
                    // updated. The update changes only AreaIndex and AreaName, so an existing row
                    // keeps its DeviceType and VarConfigFilesUid.
                    if (item.Uid.IsEmpty())
                    {
                        str = $"insert into IntermediateVariableArea (AreaIndex,AreaName,DeviceType,VarConfigFilesUid) values(@AreaIndex,@AreaName,@DeviceType,@VarConfigFilesUid)";
                    }
                    else
                    {
                        sParameters.Add(new SQLiteParameter("@Uid", item.Uid));
                        str = "update IntermediateVariableArea set AreaIndex = @AreaIndex, AreaName = @AreaName where uid = @Uid";
                    }

                    dbHelper.ExcuteNonQuery(str, sParameters.ToArray());
                }

                // The commit comes after the whole loop, so one failing row rolls back every row
                // in the batch.
                dbHelper.CommitTran();

            }
            catch (Exception ex)
            {
                log.Error(ex);
                // The caller is not told of the failure; the exception is only logged.
                dbHelper.RollBackTran();
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="dbHelper"></param>
        public void Delete(DeviceTypeEnum deviceType, DbHelper dbHelper)
        {
            try
            {
                string delSql = string.Empty;
                // Removes every area of the given device type in one statement, outside any
                // transaction.
                delSql = $"delete from IntermediateVariableArea where deviceType = {deviceType.ToInt()}";

                dbHelper.ExcuteNonQuery(delSql);
            }
            catch (Exception ex)
            {

                log.Error(ex);
            }
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="models"></param>
        /// <param name="dbHelper"></param>
        public void Delete(IEnumerable<IntermediateVariableAreaEntity> models, DbHelper dbHelper)
        {
            
            // All deletions in the batch commit together or are rolled back together.
            dbHelper.BeginTran();
            try
            {
                string delSql = string.Empty;
                // Only entities whose Check flag is set are deleted.
                foreach(var model in models.Where(w=>w.Check))
                {
                    SQLiteParameter[] param = {
                        new SQLiteParameter("@Uid", model.Uid)
                    };
                    if (!model.Uid.IsEmpty())
                    {
                        // The row is matched by its Uid, bound as a parameter.
                        delSql = $"delete from IntermediateVariableArea where uid = @Uid";
                    }
                    dbHelper.ExcuteNonQuery(delSql, param);
                }
                dbHelper.CommitTran();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                dbHelper.RollBackTran();
            }
        }

        /// <summary>
        /// 检测数据是否已经存在
        /// </summary>
        /// <param name="id">区域编号</param>
        /// <param name="deviceType">配置类别</param>
        /// <param name="dbHelper"></param>
        /// <returns></returns>
        public bool IsExist(int id, DeviceTypeEnum deviceType, DbHelper dbHelper)
        {
            // sqlFilter stays empty. A match needs both the area index and the device type. There
            // is no try/catch, so database errors reach the caller.
            string sqlFilter = string.Empty;
            string sqlStr = $"select 1 from IntermediateVariableArea where AreaIndex = {id} and deviceType = {deviceType.ToInt()} {sqlFilter}";
            return dbHelper.Exists(sqlStr);
        }

    }
}
