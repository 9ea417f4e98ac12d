/*
 * Writes and reads rows of the SYS_EA table in the SQLite database behind SQLiteHelper.Db, through
 * one lazily created shared instance. Save inserts one entity with bound parameters. GetAnyCol and
 * QueryData parse a JSON condition string whose keys are all optional, and each present key
 * appends one "and …" term after "where 1=1", so an empty condition selects every row. Values
 * spliced into SQL text go through SqlText or SqlNumber first. Save logs and swallows failures,
 * QueryData logs and rethrows, and GetAnyCol lets exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using helper;
using model.v6;
using util;
using Ms.Common.DBHelper;
using Newtonsoft.Json.Linq;

namespace dal.v6
{
    /// <summary>
    /// 数据溯源表
    /// </summary>
    public class SYS_EA_DAL
    {
        /// <summary>
        /// One logger shared by every call; failures from Save and QueryData are written here.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger("SYS_EA_DAL");

        private static SYS_EA_DAL _instance;

        public static SYS_EA_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SYS_EA_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// A null entity is ignored. Any insert error is logged and not rethrown, so the caller
        /// cannot tell whether the row was stored.
        /// </summary>
        public void Save(SYS_EA entity)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }
                string sql = "INSERT INTO SYS_EA (" +
                    "Target_low_address, " +
                    "Target_high_address, " +
                    "Original_low_address, " +
                    "Original_high_address, " +
                    "ContentLength, " +
                    "MasterDeviceElectricity, " +
                    "Slave1DeviceElectricity, " +
                    "Slave2DeviceElectricity, " +
                    "Slave3DeviceElectricity, " +
                    "MasterPower, " +
                    "Slave1Power, " +
                    "Slave2Power, " +
                    "Slave3Power, " +
                    "CreateDateTime, " +
                    "DataFrames" +
                    ") VALUES(" +
                    "@Target_low_address, " +
                    "@Target_high_address, " +
                    "@Original_low_address, " +
                    "@Original_high_address, " +
                    "@ContentLength, " +
                    "@MasterDeviceElectricity, " +
                    "@Slave1DeviceElectricity, " +
                    "@Slave2DeviceElectricity, " +
                    "@Slave3DeviceElectricity, " +
                    "@MasterPower, " +
                    "@Slave1Power, " +
                    "@Slave2Power, " +
                    "@Slave3Power, " +
                    "@CreateDateTime, " +
                    "@DataFrames)";

                // CreateDateTime is bound as fixed-width text, so a time of 2:05:09 PM becomes
                // "14:05:09". GetAnyCol compares these strings against its date bounds, so string
                // order must match time order.
                SQLiteParameter[] sqlParameters = new SQLiteParameter[] {
                    new SQLiteParameter("@Target_low_address",entity.Target_low_address),
                    new SQLiteParameter("@Target_high_address",entity.Target_high_address),
                    new SQLiteParameter("@Original_low_address",entity.Original_low_address),
                    new SQLiteParameter("@Original_high_address",entity.Original_high_address),
                    new SQLiteParameter("@ContentLength",entity.ContentLength),
                    new SQLiteParameter("@MasterDeviceElectricity",entity.MasterDeviceElectricity),
                    new SQLiteParameter("@Slave1DeviceElectricity",entity.Slave1DeviceElectricity),
                    new SQLiteParameter("@Slave2DeviceElectricity",entity.Slave2DeviceElectricity),
                    new SQLiteParameter("@Slave3DeviceElectricity",entity.Slave3DeviceElectricity),
                    new SQLiteParameter("@MasterPower",entity.MasterPower),
                    new SQLiteParameter("@Slave1Power",entity.Slave1Power),
                    new SQLiteParameter("@Slave2Power",entity.Slave2Power),
                    new SQLiteParameter("@Slave3Power",entity.Slave3Power),
                    new SQLiteParameter("@CreateDateTime",entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SQLiteParameter("@DataFrames",entity.DataFrames)
                };
                SQLiteHelper.Db.ExcuteNonQuery(sql,sqlParameters);
            }
            catch (Exception ex)
            {
                log.Error("Save the SYS_EA table failed.", ex);
            }
        }

        /// <summary>
        /// Runs two queries with the same filter. The first stores the row count in count; the
        /// second returns a still-open reader over the matching rows, which the caller must read
        /// and close.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition,ref int count)
        {
            string strWhere = string.Empty;
            JObject cond = JsonUtil.ToJObject(condition);
            if (!cond["sDate"].IsEmpty())
            {
                // The bounds are inclusive text comparisons against the stored CreateDateTime
                // strings. They only work as time bounds when sDate and eDate use that same
                // "yyyy-MM-dd HH:mm:ss" layout.
                strWhere +=string.Format("and CreateDateTime >='{0}'",SqlText(cond["sDate"]));
            }
            if (!cond["eDate"].IsEmpty())
            {
                strWhere += string.Format("and CreateDateTime <='{0}'", SqlText(cond["eDate"]));
            }

            // COUNT of a column skips rows where that column is NULL. Such rows are still returned
            // by the select * below but are not counted.
            string sqlCount = "SELECT COUNT(Original_high_address) AS count from SYS_EA where 1=1 " + strWhere;
            SQLiteDataReader resultCount = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sqlCount);
            // An aggregate always yields exactly one row, so count is always assigned when the
            // query succeeds.
            while (resultCount.Read())
            {
                count = resultCount.GetInt32(0);
            }
            // The count reader is closed before the row reader is opened.
            resultCount.Close();

            // The same strWhere is reused, so the returned rows are the ones just counted, unless
            // the table changed between the two queries.
            string sql = "select * from SYS_EA where 1=1 " + strWhere;
            var result = SQLiteHelper.Db.GetDataReader(sql);
            return (SQLiteDataReader)result;
        }

        /// <summary>
        /// Filters by system address (matched against Original_high_address) and by frame number.
        /// Both keys are optional, and the rows are mapped to SYS_EA objects by EntityReaderHelper.
        /// </summary>
        public List<SYS_EA> QueryData(string condition)
        {
            try
            {
                string strWhere = string.Empty;
                JObject cond = JsonUtil.ToJObject(condition);
                if (!cond["systemAddress"].IsEmpty())
                {
                    strWhere += string.Format(" and Original_high_address = {0}", SqlNumber(cond["systemAddress"]));
                }
                if (!cond["frames"].IsEmpty())
                {
                    strWhere += string.Format(" and DataFrames = {0}", SqlNumber(cond["frames"]));
                }
                string sql = "select * from SYS_EA where 1=1 " + strWhere;
                return EntityReaderHelper.GetEntities<SYS_EA>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from SYS_EA table failed.", ex);
                // Unlike Save, a failure here is logged and then passed on to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside a quoted SQL literal; for example,
        /// it's becomes it''s. A null value formats as an empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            return string.Format("{0}", value).Replace("'", "''");
        }

        /// <summary>
        /// Returns the text unquoted only if it parses as a plain signed decimal, so "-12.5" stays
        /// -12.5. Anything else becomes a quoted, escaped literal: "1,000" (no thousands separator
        /// allowed), " 5" (no leading space allowed) and "abc" become '1,000', ' 5' and 'abc'.
        /// </summary>
        private static string SqlNumber(object value)
        {
            string text = string.Format("{0}", value);
            decimal number;
            if (decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
            {
                return text;
            }
            return "'" + text.Replace("'", "''") + "'";
        }

    }
}
