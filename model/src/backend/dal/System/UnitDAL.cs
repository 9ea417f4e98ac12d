/*
 * Maintains the Unit table of unit strings through a DbHelper passed in by the caller. Save
 * applies a whole edit in one transaction: entries with an empty UId are inserted, the others are
 * updated by UId, and then each entry of the delete list is removed; any exception is logged and
 * the batch rolled back. QueryData returns an empty list when there are no rows or the query
 * fails. IsExist lets callers check for a duplicate UnitStr, which Save does not check itself.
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
    public class UnitDAL
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger("UnitDAL");
        private static UnitDAL _instance;
        /// <summary>
        /// Created lazily on first access, without locking.
        /// </summary>
        public static UnitDAL Instance
        {
            get
            {
                if (_instance== null)
                {
                    _instance = new UnitDAL();
                }
                return _instance;
            }
        }

        public IEnumerable<UnitEntity> QueryData(DbHelper dbHelper)
        {
            // Created before the try so that both paths return a non-null list.
            List<UnitEntity> models = new List<UnitEntity>();
            try
            {
                string str = "select * from Unit";
                DataTable dt = new DataTable();
                dt = dbHelper.GetTable(str);
                if (dt.Rows.Count > 0)
                {
                    models = ConverterUtil<UnitEntity>.FillModel(dt);
                }
                return models;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return models;
            }
        }

        public void Save(IEnumerable<UnitEntity> models,IEnumerable<UnitEntity> delList, DbHelper dbHelper)
        {
            // Begun before the try, so a failure to begin reaches the caller without a rollback.
            dbHelper.BeginTran();
            try
            {
                string str = string.Empty;
                // Every entity in models is written, changed or not.
                foreach (var item in models)
                {
                    List<SQLiteParameter> sParameters = new List<SQLiteParameter>() {
                        new SQLiteParameter("@UnitStr", item.UnitStr)
                    };

                    // An empty UId marks a new row; otherwise the row with that UId gets the new
                    // UnitStr.
                    if (item.UId.IsEmpty())
                    {
                        str = $"insert into Unit (UnitStr) values(@UnitStr)";
                    }
                    else
                    {
                        sParameters.Add(new SQLiteParameter("@UId", item.UId));
                        str = "update Unit set UnitStr = @UnitStr where uid = @UId";
                    }

                    dbHelper.ExcuteNonQuery(str, sParameters.ToArray());
                }

                // Deletions run after the inserts and updates, inside the same transaction.
                foreach(var item in delList)
                {
                    SQLiteParameter[] param = {
                        new SQLiteParameter("@UId", item.UId)
                    };
                    dbHelper.ExcuteNonQuery("delete from Unit where uid = @UId", param);
                }
                dbHelper.CommitTran();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // The whole batch is undone and the caller is not told; the exception is only
                // logged.
                dbHelper.RollBackTran();
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="dbHelper"></param>
        public void Delete(UnitEntity entity, DbHelper dbHelper)
        {
            try
            {
                // Deletes one row outside any transaction; errors are only logged.
                SQLiteParameter[] param = {
                    new SQLiteParameter("@UId", entity.UId)
                };
                dbHelper.ExcuteNonQuery("delete from Unit where uid = @UId", param);
            }
            catch (Exception ex)
            {

                log.Error(ex);
            }
        }

        /// <summary>
        /// 检测数据是否存在
        /// </summary>
        /// <param name="str"></param>
        /// <param name="dbHelper"></param>
        /// <returns></returns>
        public bool IsExist(string str, DbHelper dbHelper)
        {
            // A null string is matched as an empty string. There is no try/catch, so database
            // errors reach the caller.
            string sqlStr = "select 1 from Unit where UnitStr = @UnitStr";
            SQLiteParameter[] param = {
                new SQLiteParameter("@UnitStr", str ?? string.Empty)
            };
            return dbHelper.Exists(sqlStr, param);
        }

    }
}
