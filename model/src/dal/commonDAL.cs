/*
 * Answers whether a table of a given name exists in the SQLite database reached through
 * helper.SQLiteHelper.Db, by looking the name up in sqlite_master; callers reach it through a
 * lazily created shared instance.
 */
using System;
using System.Linq;

namespace dal
{
    /// <summary>
    /// 数据访问层-公共类
    /// </summary>
    public class CommonDAL
    {
        static CommonDAL _instance;
        static log4net.ILog log = log4net.LogManager.GetLogger("CommonDAL");

        /// <summary>
        /// 获取单例的数据访问层的实例
        /// </summary>
        public static CommonDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CommonDAL();
                }

                return _instance;
            }
        }

        /// <summary>
        /// 判断数据表是否存在
        /// </summary>
        /// <param name="tabel">数据表名字</param>
        /// <returns>数据表是否存在</returns>
        public bool QueryTabelExist(string tabel)
        {
            // A null name becomes an empty one, and each quote is doubled, so a'b is sent as
            // 'a''b' and compared as a literal.
            string sql = "select name from sqlite_master where name = '" + (tabel ?? string.Empty).Replace("'", "''") + "'";
            return helper.SQLiteHelper.Db.Exists(sql);
        }
    }
}
