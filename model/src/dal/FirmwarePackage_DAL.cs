/*
 * Keeps firmware package records in the config database's FirmwarePackage table and removes
 * package files from disk. Reads and deletes build SQL text whose values pass through EscapeSql,
 * while Add binds each field as a parameter. Every method logs and swallows its exceptions,
 * returning false, null or nothing instead.
 */
using helper;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using util;

namespace dal
{
    /// <summary>固件升级DAL层
    /// 
    /// </summary>
    public class FirmwarePackage_DAL
    {
        /// <summary>
        /// Entries from this class are written under the logger name FirmwareUpgrade_DAL.
        /// </summary>
        private static ILog log = LogManager.GetLogger("FirmwareUpgrade_DAL");

        private static FirmwarePackage_DAL _instance;
        public static FirmwarePackage_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FirmwarePackage_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, so ab'c
        /// becomes ab''c. Null stays null, and concatenating null adds nothing, so a null uid ends
        /// up compared with ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public void Delete(string uid, string path)
        {
            try
            {
                // The row is deleted first. If removing the file then fails, the row stays deleted
                // and the error is only logged.
                string sql = "delete FROM FirmwarePackage where uid='" + EscapeSql(uid) + "'";
                SQLiteHelper.ConfigDb.ExcuteNonQuery(sql, (System.Data.Common.DbTransaction)null);
                string baseDir = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
                // The trailing separator makes the prefix test exact: a base of ...\app must not
                // accept ...\app2\file.
                if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    baseDir += Path.DirectorySeparatorChar;
                }
                // path is joined to the base directory as plain text, and GetFullPath resolves any
                // ".." parts. A path like ..\x then lands outside the base, fails the
                // case-insensitive prefix test and is only logged. File.Delete does nothing when
                // the file is missing.
                string fullPath = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + path);
                if (fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                {
                    File.Delete(fullPath);
                }
                else
                {
                    log.Warn("method：Delete, path outside base directory: " + path);
                }
            }
            catch (Exception ex)
            {
                log.Error("method：Delete", ex);
            }
        }

        public bool IsExistsVer(string value)
        {
            try
            {
                string str = "select 1 from FirmwarePackage where Versions = '" + EscapeSql(value) + "'";
                // False can mean either no row with that exact Versions text or a failed query.
                return SQLiteHelper.ConfigDb.Exists(str);
            }
            catch (Exception ex)
            {
                log.Error("Query firmware package data failed.", ex);
                return false;
            }
        }

        public bool IsExistsUid(string uid)
        {
            try
            {
                string str = "select 1 from FirmwarePackage where Uid = '" + EscapeSql(uid) + "'";
                return SQLiteHelper.ConfigDb.Exists(str);
            }
            catch (Exception ex)
            {
                log.Error("Query firmware package data failed.", ex);
                return false;
            }
        }

        /// <summary>查询固件包数据
        /// 
        /// </summary>
        public List<FirmwarePackageEntity> QueryDatas()
        {
            try
            {
                string strSql = "select * from FirmwarePackage";
                // Null means the query failed, while an empty list means the table has no rows.
                return EntityReaderHelper.GetEntities<FirmwarePackageEntity>(SQLiteHelper.ConfigDb.GetTable(strSql));
            }
            catch (Exception ex)
            {
                log.Error("method：QueryData", ex);
                return null;
            }
        }

        public FirmwarePackageEntity QueryData(string condition)
        {
            try
            {
                string filterSql = string.Empty;

                Newtonsoft.Json.Linq.JObject objCondition = util.JsonUtil.ToJObject(condition);
                // Without a Uid key the filter stays empty and the query reads the whole table, so
                // the first package row is returned.
                if (!objCondition["Uid"].IsEmpty())
                {
                    filterSql += string.Format("and uid='{0}'", EscapeSql(objCondition["Uid"].ToString()));
                }
                FirmwarePackageEntity fpeEntity = new FirmwarePackageEntity();
                string strSql = "select * from FirmwarePackage where 1=1 " + filterSql;
                DataTable dataTable = SQLiteHelper.ConfigDb.GetTable(strSql);
                // When nothing matches, a new empty entity is returned rather than null. Null is
                // returned only after an exception.
                if (dataTable.Rows.Count > 0)
                {
                    fpeEntity = EntityReaderHelper.GetEntities<FirmwarePackageEntity>(dataTable)[0];
                }
                return fpeEntity;
            }
            catch (Exception ex)
            {
                log.Error("method：QueryData", ex);
                return null;
            }
        }

        public bool Add(FirmwarePackageEntity entity)
        {
            try
            {
                string strSql = "INSERT INTO FirmwarePackage" +
                "(Uid, Main_Type, Sub_Type, Versions, Address, Size, CreateDateTime, Remark, Path)" +
                "VALUES" +
                "(@Uid, @Main_Type, @Sub_Type, @Versions, @Address, @Size, @CreateDateTime, @Remark, @Path)";

                // Main_Type and Sub_Type are stored as integers through Convert.ToInt32. The other
                // fields are bound as they are.
                SQLiteParameter[] myParameter = new SQLiteParameter[] {
                    new SQLiteParameter("@Uid",entity.Uid),
                    new SQLiteParameter("@Main_Type", Convert.ToInt32(entity.Main_Type)),
                    new SQLiteParameter("@Sub_Type", Convert.ToInt32(entity.Sub_Type)),
                    new SQLiteParameter("@Versions", entity.Versions),
                    new SQLiteParameter("@Address", entity.Address),
                    new SQLiteParameter("@Size", entity.Size),
                    new SQLiteParameter("@CreateDateTime", entity.CreateDateTime),
                    new SQLiteParameter("@Remark", entity.Remark),
                    new SQLiteParameter("@Path",entity.Path)
                };
                // True when the helper reports a nonzero result for the insert.
                return SQLiteHelper.ConfigDb.ExcuteNonQuery(strSql, myParameter) != 0;
            }
            catch (Exception ex)
            {
                log.Error("method：Add", ex);
                return false;
            }
        }
    }
}
