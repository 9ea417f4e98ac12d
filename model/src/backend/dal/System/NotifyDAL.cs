/*
 * Stores notification messages in the Notify table of ConfigDb and tracks whether they were read
 * through the State column, where 0 is unread and 1 is read. Callers can poll for any unread
 * message, load the whole list newest first on a thread-pool task, add messages, and mark all
 * unread ones as read in one statement. Failures are logged and turned into false, null or
 * nothing.
 */
using helper;
using log4net;
using backend.model.System;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;
using util;

namespace backend.dal.System
{
    /// <summary>
    /// 消息通知数据处理
    /// </summary>
    public class NotifyDAL
    {
        private static ILog log = LogManager.GetLogger("NotifyDAL");
        private static NotifyDAL _instance;
        public static NotifyDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NotifyDAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Returns false both when nothing is unread and when the query fails.
        /// </summary>
        public bool GetUnreadData()
        {
            try
            {
                string sql = @"select 1 from Notify where State = 0";
                return SQLiteHelper.ConfigDb.Exists(sql);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 获取消息通知数据
        /// </summary>
        /// <returns></returns>
        public Task<List<NotifyEntity>> GetDataAsync()
        {
            try
            {
                string sql = @"select * from Notify order by DateTime desc";
                // The query runs inside Task.Run, so its exceptions surface through the returned
                // task rather than this catch. The catch covers only the setup, and only that path
                // returns null.
                return Task.Run(() =>
                {
                    return ConverterUtil<NotifyEntity>.FillModel(SQLiteHelper.ConfigDb.GetTable(sql));
                });
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 插入消息通知
        /// </summary>
        /// <param name="entity"></param>
        public void Insert(NotifyEntity entity)
        {
            try
            {
                List<SQLiteParameter> param = new List<SQLiteParameter>
                {
                    new SQLiteParameter("@Content",entity.Content),
                    new SQLiteParameter("@Source",entity.Source),
                    new SQLiteParameter("@DateTime",entity.DateTime),
                };
                // State is not supplied, so new rows take the column's default.
                string sql = @"INSERT INTO Notify(Content, Source, DateTime) VALUES(@Content, @Source, @DateTime)";

                SQLiteHelper.ConfigDb.ExcuteNonQuery(sql, param.ToArray());
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

        }


        public void UpdateState()
        {
            try
            {
                // Marks every unread message read at once; there is no way here to mark a single
                // one.
                string str = @"update Notify set State = 1 where State = 0";

                SQLiteHelper.ConfigDb.ExcuteNonQuery(str);
            }
            catch (Exception ex)
            {

                log.Error(ex);
            }
        }
    }
}
