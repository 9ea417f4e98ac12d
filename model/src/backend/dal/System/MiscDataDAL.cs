/*
 * Reads and writes key/value pairs in the MiscData table, where each row pairs a Property name
 * with a string Value. The full list is read through SQLiteHelper.Db, while the single-value read
 * and Update use SQLiteHelper.ConfigDb. Update works as an upsert: it checks whether the property
 * exists and then picks UPDATE or INSERT. Failures are logged and turned into null, an empty
 * string or nothing.
 */
using helper;
using log4net;
using backend.model.System;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using util;

namespace backend.dal.System
{
    /// <summary>
    /// 杂项数据操作
    /// </summary>
    public class MiscDataDAL
    {
        private static ILog log = LogManager.GetLogger("MiscDataDAL");
        /// <summary>
        /// Created lazily on first access, without locking.
        /// </summary>
        private static MiscDataDAL _instance;
        public static MiscDataDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MiscDataDAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 获取杂项数据
        /// </summary>
        /// <returns></returns>
        public List<MiscDataEntity> GetPropertyData()
        {
            try
            {
                string sql = "select * from MiscData";

                // Returns null rather than an empty list when the query fails.
                return ConverterUtil<MiscDataEntity>.FillModel(SQLiteHelper.Db.GetTable(sql));
            }
            catch(Exception ex)
            {
                log.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取配置项对应值
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public string GetPropertyData(string property)
        {
            try
            {
                string value = string.Empty;
                // Single quotes are doubled so the name stays one SQL string literal, for example
                // it's becomes 'it''s'. A null property yields Property = ''.
                string str = "SELECT Value FROM MiscData where Property = '"+property?.Replace("'", "''")+"'";
                DataTable dt = SQLiteHelper.ConfigDb.GetTable(str);
                // Only the first matching row is read. A missing property and a failed query both
                // return an empty string, so callers cannot tell those apart from a stored empty
                // value.
                if (dt!=null && dt.Rows.Count>0)
                {
                    value = dt.Rows[0]["Value"].ToString();
                }
                return value;
            }
            catch(Exception ex)
            {
                log.Error(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 更新配置项
        /// </summary>
        /// <param name="property"></param>
        /// <param name="value"></param>
        public void Update(string property,string value)
        {

            try
            {
                string str = string.Empty;
                SQLiteParameter[] existParam = {
                    new SQLiteParameter("@Property", property ?? string.Empty)
                };
                // The existence check and the write are separate statements. A null property or
                // value is stored as an empty string.
                if (SQLiteHelper.ConfigDb.Exists("select 1 from miscdata WHERE Property = @Property", existParam))
                {
                    str = "UPDATE MiscData set Value = @Value WHERE Property = @Property";
                }
                else
                {
                    str = "insert into miscdata (Property,Value) values(@Property,@Value)";
                }

                SQLiteParameter[] param = {
                    new SQLiteParameter("@Property", property ?? string.Empty),
                    new SQLiteParameter("@Value", value ?? string.Empty)
                };
                SQLiteHelper.ConfigDb.ExcuteNonQuery(str,param);
            }
            catch (Exception ex)
            {

                log.Error(ex);
            }
        }
    }
}
