/*
 * Saves device control records to the SQLite table DeviceControlRecordInfo and reads them back one
 * page at a time. Save uses reflection to build an INSERT from every public property of the
 * entity, so the column names must match the property names. GetAll and GetTotalRows parse the
 * same JSON condition into the same optional CreateDateTime range. GetAll calls GetTotalRows first
 * to fill the paging totals, then reads the requested page, newest first. All calls go through the
 * shared SQLiteHelper.Db.
 */
using helper;
using log4net;
using model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;
using util;

namespace backend.dal
{
    public class DeviceControlRecordDAL
    {
        private static ILog log = LogManager.GetLogger("DeviceControlRecordDAL");
        private static DeviceControlRecordDAL _instance;

        /// <summary>
        /// Creates the object on the first read and returns that same object on every later read.
        /// </summary>
        public static DeviceControlRecordDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DeviceControlRecordDAL();
                }

                return _instance;
            }
        }

        /// <summary>
        /// 保存设备控制记录
        /// </summary>
        /// <param name="entity"></param>
        public void Save(DeviceControlRecordInfo entity)
        {
            try
            {
                string columns = string.Empty;
                string values = string.Empty;
                string sql = @"INSERT INTO DeviceControlRecordInfo ({0}) VALUES({1})";
                List<SQLiteParameter> lstPara = new List<SQLiteParameter>();
                // Column and parameter names come from the runtime type's properties, in
                // reflection order. For properties Id and Name the SQL becomes INSERT INTO
                // DeviceControlRecordInfo (Id,Name) VALUES(@Id,@Name).
                foreach (var item in entity.GetType().GetProperties())
                {
                    // The first property gets no leading comma; each later one is appended as
                    // ",Name" and ",@Name".
                    if (columns.Length >0)
                    {
                        columns += "," + item.Name;
                        values += ",@" + item.Name;
                    }
                    else
                    {
                        columns += item.Name;
                        values += "@" + item.Name;
                    }

                    // Every property gets a parameter, even when its value is null, so each
                    // placeholder in VALUES is bound. DateTime values are sent as "yyyy-MM-dd
                    // HH:mm:ss" text; other values are passed as they are.
                    if (item.GetValue(entity) == null)
                    {
                        lstPara.Add(new SQLiteParameter("@" + item.Name , null));
                    }
                    else
                        lstPara.Add(new SQLiteParameter("@" + item.Name, item.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(item.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : item.GetValue(entity)));
                }


                SQLiteHelper.Db.ExcuteNonQuery(string.Format(sql,columns,values),lstPara.ToArray());

            }
            catch(Exception e)
            {
                // Failures are only logged, so the caller gets no exception and cannot tell that
                // the row was not written.
                log.Error(e);
            }
        }


        /// <summary>
        /// 获取所有设备控制器列表
        /// </summary>
        /// <returns></returns>
        public Task<List<DeviceControlRecordInfo>> GetAll(model.ControllMode.Paging p, string condition)
        {
            try
            {
                // Only sDateTime and eDateTime are read from the condition JSON. Each adds a bound
                // only when IsEmpty reports that the field holds something.
                JObject json = JsonUtil.ToJObject(condition);
                string queryStr = string.Empty;
                string orderByStr = string.Empty;
                if (!json["sDateTime"].IsEmpty())
                {
                    // Single quotes are doubled so the value stays inside its quoted SQL literal.
                    queryStr +=  string.Format(" and CreateDateTime >= '{0}'", json["sDateTime"].ToString().Replace("'", "''"));
                }
                if (!json["eDateTime"].IsEmpty())
                {
                    queryStr += string.Format(" and CreateDateTime <= '{0}'", json["eDateTime"].ToString().Replace("'", "''"));
                }
                

                orderByStr = " order by CreateDateTime DESC";
                // The count uses the same condition, so TotalRow, and the page count Paging
                // derives from it, reflect the filtered rows rather than the whole table.
                int count = this.GetTotalRows(condition);
                p.TotalRow = count;
                List<DeviceControlRecordInfo> infos = new List<DeviceControlRecordInfo>();
                // The offset is (PageIndex - 1) * PageSize, so page 3 at 50 rows gives limit 50
                // offset 100, and page 1 starts at row 0. The "where 1=1" lets every filter begin
                // with " and".
                string sql = $"SELECT * FROM DeviceControlRecordInfo where 1=1 {queryStr}{orderByStr} limit {p.PageSize} offset {(p.PageIndex - 1) * p.PageSize}";
                DataTable dt = SQLiteHelper.Db.GetTable(sql);
                // When no rows come back, infos stays an empty list rather than null.
                if (dt != null && dt.Rows.Count > 0)
                {
                    infos = ConverterUtil<DeviceControlRecordInfo>.FillModel(dt);
                }
                // The query has already run on the calling thread; the task only hands back the
                // finished list.
                return Task.Run(() =>
                {
                    return infos;
                });
            }
            catch (Exception ex)
            {
                // Unlike Save, this method rethrows errors to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// 获取数据库总记录数
        /// </summary>
        /// <returns></returns>
        public int GetTotalRows(string condition)
        {
            try
            {
                JObject json = JsonUtil.ToJObject(condition);
                string queryStr = string.Empty;
                if (!json["sDateTime"].IsEmpty())
                {
                    queryStr +=  string.Format(" and CreateDateTime >= '{0}'", json["sDateTime"].ToString().Replace("'", "''"));
                }
                if (!json["eDateTime"].IsEmpty())
                {
                    queryStr += string.Format(" and CreateDateTime <= '{0}'", json["eDateTime"].ToString().Replace("'", "''"));
                }
                

                int count = 0;
                // count(SerialPort) counts only the rows whose SerialPort is not NULL.
                string sql = "SELECT count(SerialPort) FROM DeviceControlRecordInfo where 1=1 " + queryStr;
                using (DbDataReader dbDataReader = SQLiteHelper.Db.GetDataReader(sql))
                {
                    // The aggregate returns one row; the loop keeps the last value read, or 0 if
                    // no row is read.
                    while (dbDataReader.Read())
                    {
                        count = Convert.ToInt32(dbDataReader[0].ToInt());
                    }
                }

                return count;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }




    }
}
