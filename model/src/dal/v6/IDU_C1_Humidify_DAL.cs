/*
 * Stores humidifier status records in the IDU_C1_Humidify SQLite table and reads them back three
 * ways: an open reader joined to IDU_C0, a list of entities, and a chart table. Save binds each
 * entity property as a named parameter. The read methods parse a JSON condition string, and each
 * optional key found there (sDate, eDate, systemAddress, frames) adds one "and" clause after
 * "where 1=1". Both join queries pair rows on DataFrames plus Original_low_address. All work goes
 * through the lazily created Instance and the shared SQLiteHelper.Db.
 */
namespace dal.v6
{
    using helper;
    using log4net;
    using model.v6;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using util;

    public class IDU_C1_Humidify_DAL
    {
        private static log4net.ILog log = LogManager.GetLogger("IDU_C1_Humidify_DAL");
        /// <summary>
        /// Stays null until Instance is first read; from then on it holds the one object every
        /// caller shares.
        /// </summary>
        private static IDU_C1_Humidify_DAL _instance;
        public static IDU_C1_Humidify_DAL Instance
        {
            get
            {
                // Created on the first read only, so later reads return the same object.
                if (_instance == null)
                {
                    _instance = new IDU_C1_Humidify_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Writes one row. A null entity is ignored, and any exception from building or running the
        /// insert is logged and swallowed, so the caller gets no sign that nothing was stored.
        /// </summary>
        public void Save(IDU_C1_Humidify entity)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }

                // Columns are matched to values by the @ names in pars, so adding a property means
                // editing the column list, the VALUES list and pars together.
                string sql = "INSERT INTO IDU_C1_Humidify (Target_low_address, Target_high_address, Original_low_address, Original_high_address, EnergyNeed, Humidify5Address, Humidify6Address, Humidify7Address, Humidify8Address, Ptc5Status, Ptc6Status, Ptc7Status, Ptc8Status, WaterOff5Status, WaterOff6Status, WaterOff7Status, WaterOff8Status, Humidify1Address, Humidify2Address, Humidify3Address, Humidify4Address, Ptc1Status, Ptc2Status, Ptc3Status, Ptc4Status, WaterOff1Status, WaterOff2Status, WaterOff3Status, WaterOff4Status, IduSoftwareVersion, IduFaultCode, IsChannelConfig, IduDeviceType, IduHp, CreateDateTime, DataFrames) VALUES(@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @EnergyNeed, @Humidify5Address, @Humidify6Address, @Humidify7Address, @Humidify8Address, @Ptc5Status, @Ptc6Status, @Ptc7Status, @Ptc8Status, @WaterOff5Status, @WaterOff6Status, @WaterOff7Status, @WaterOff8Status, @Humidify1Address, @Humidify2Address, @Humidify3Address, @Humidify4Address, @Ptc1Status, @Ptc2Status, @Ptc3Status, @Ptc4Status, @WaterOff1Status, @WaterOff2Status, @WaterOff3Status, @WaterOff4Status, @IduSoftwareVersion, @IduFaultCode, @IsChannelConfig, @IduDeviceType, @IduHp, @CreateDateTime, @DataFrames)";

                // CreateDateTime is stored as yyyy-MM-dd HH:mm:ss text, which is why GetAnyCol can
                // bound it with plain string comparisons that sort in time order when the bounds
                // use the same format.
                SQLiteParameter[] pars =
                {
                    new SQLiteParameter("@Target_low_address", entity.Target_low_address),
                    new SQLiteParameter("@Target_high_address", entity.Target_high_address),
                    new SQLiteParameter("@Original_low_address", entity.Original_low_address),
                    new SQLiteParameter("@Original_high_address", entity.Original_high_address),
                    new SQLiteParameter("@EnergyNeed", entity.EnergyNeed),
                    new SQLiteParameter("@Humidify5Address", entity.Humidify5Address),
                    new SQLiteParameter("@Humidify6Address", entity.Humidify6Address),
                    new SQLiteParameter("@Humidify7Address", entity.Humidify7Address),
                    new SQLiteParameter("@Humidify8Address", entity.Humidify8Address),
                    new SQLiteParameter("@Ptc5Status", entity.Ptc5Status),
                    new SQLiteParameter("@Ptc6Status", entity.Ptc6Status),
                    new SQLiteParameter("@Ptc7Status", entity.Ptc7Status),
                    new SQLiteParameter("@Ptc8Status", entity.Ptc8Status),
                    new SQLiteParameter("@WaterOff5Status", entity.WaterOff5Status),
                    new SQLiteParameter("@WaterOff6Status", entity.WaterOff6Status),
                    new SQLiteParameter("@WaterOff7Status", entity.WaterOff7Status),
                    new SQLiteParameter("@WaterOff8Status", entity.WaterOff8Status),
                    new SQLiteParameter("@Humidify1Address", entity.Humidify1Address),
                    new SQLiteParameter("@Humidify2Address", entity.Humidify2Address),
                    new SQLiteParameter("@Humidify3Address", entity.Humidify3Address),
                    new SQLiteParameter("@Humidify4Address", entity.Humidify4Address),
                    new SQLiteParameter("@Ptc1Status", entity.Ptc1Status),
                    new SQLiteParameter("@Ptc2Status", entity.Ptc2Status),
                    new SQLiteParameter("@Ptc3Status", entity.Ptc3Status),
                    new SQLiteParameter("@Ptc4Status", entity.Ptc4Status),
                    new SQLiteParameter("@WaterOff1Status", entity.WaterOff1Status),
                    new SQLiteParameter("@WaterOff2Status", entity.WaterOff2Status),
                    new SQLiteParameter("@WaterOff3Status", entity.WaterOff3Status),
                    new SQLiteParameter("@WaterOff4Status", entity.WaterOff4Status),
                    new SQLiteParameter("@IduSoftwareVersion", entity.IduSoftwareVersion),
                    new SQLiteParameter("@IduFaultCode", entity.IduFaultCode),
                    new SQLiteParameter("@IsChannelConfig", entity.IsChannelConfig),
                    new SQLiteParameter("@IduDeviceType", entity.IduDeviceType),
                    new SQLiteParameter("@IduHp", entity.IduHp),
                    new SQLiteParameter("@CreateDateTime", entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SQLiteParameter("@DataFrames", entity.DataFrames),
                };
                SQLiteHelper.Db.ExcuteNonQuery(sql, pars);
            }
            catch (Exception e)
            {
                log.Error("Save the IDU_C1_Humidify table failed.", e);
            }
        }

        /// <summary>
        /// There is no try block here, so a bad condition or an SQL error reaches the caller; the
        /// reader is handed back for the caller to read and close.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            string topicMsgWhere = string.Empty;
            JObject searchWhere = JsonUtil.ToJObject(condition);
            if (!util.Extensions.IsEmpty(searchWhere["sDate"]))
            {
                // Doubling single quotes keeps the bound inside one SQL string literal, e.g. a'b
                // is written as 'a''b'. Both bounds are inclusive.
                topicMsgWhere += string.Format("and a.CreateDateTime >='{0}'", searchWhere["sDate"].ToString().Replace("'", "''"));
            }
            if (!util.Extensions.IsEmpty(searchWhere["eDate"]))
            {
                topicMsgWhere += string.Format("and a.CreateDateTime <='{0}'", searchWhere["eDate"].ToString().Replace("'", "''"));
            }

            // FieldMerging builds the a column list first; that list is then passed in when
            // building the b list, and the b columns are appended after it.
            string fields = SystemCommon.FieldMerging(new IDU_C1_Humidify(), "a", "", 4);
            fields += SystemCommon.FieldMerging(new IDU_C0(), "b", fields, 4);

            // The three leading aliases are always present. The left join keeps humidify rows that
            // have no IDU_C0 row with the same DataFrames and Original_low_address, and their b
            // columns come back null.
            string sql = "SELECT a.CreateDateTime as DateTime,a.Original_high_address as SystemAddress,a.Original_low_address as DeviceAddress," + fields + " FROM IDU_C1_Humidify a left join IDU_C0 b on a.DataFrames = b.DataFrames and a.Original_low_address = b.Original_low_address where 1=1 " + topicMsgWhere;
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// Returns entities mapped from a DataTable. Errors are logged and then thrown again,
        /// unlike Save.
        /// </summary>
        public List<IDU_C1_Humidify> QueryData(string condition)
        {
            try
            {
                string where = string.Empty;
                JObject searchWhere = JsonUtil.ToJObject(condition);
                // Convert.ToInt64 means only an integer is written into the SQL, and a non-numeric
                // value throws into the catch. Here systemAddress is compared with
                // Original_high_address as given, with no offset.
                if (!util.Extensions.IsEmpty(searchWhere["systemAddress"]))
                {
                    where += string.Format(" and Original_high_address = {0}", Convert.ToInt64(searchWhere["systemAddress"]));
                }
                // With neither key present, every row in the table is returned.
                if (!util.Extensions.IsEmpty(searchWhere["frames"]))
                {
                    where += string.Format(" and DataFrames = {0}", Convert.ToInt64(searchWhere["frames"]));
                }

                string sql = "select * from IDU_C1_Humidify where 1=1 " + where;
                return EntityReaderHelper.GetEntities<IDU_C1_Humidify>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from IDU_C1_Humidify table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// The columns returned come from the chart-visible field rows that SystemParameter_DAL
        /// supplies, not from the entity type.
        /// </summary>
        public DataTable QueryHistoricalData(string condition)
        {
            try
            {
                string tableField = string.Empty;
                string tableField2 = string.Empty;
                DataTable fields = SystemParameter_DAL.Instance.GetIDUChartVisibleFields();
                // Each row's command text decides where its field goes. C1_HU puts it on alias a.
                // C0 puts it both in the IDU_C0 subquery and on alias b, so b never names a column
                // the subquery lacks. A row matching neither adds nothing.
                foreach (DataRow row in fields.Rows)
                {
                    if (row["command"].ToString().Contains("C1_HU"))
                    {
                        tableField += ",a." + row["fields"];
                    }
                    if (row["command"].ToString().Contains("C0"))
                    {
                        tableField2 += "," + row["fields"];
                        tableField += ",b." + row["fields"];
                    }
                }

                string where = string.Empty;
                JObject searchWhere = JsonUtil.ToJObject(condition);
                // The stored high address is the system number plus 128, e.g. systemAddress 3
                // filters on 131. Convert.ToByte throws for values outside 0 to 255.
                if (!util.Extensions.IsEmpty(searchWhere["systemAddress"]))
                {
                    where += string.Format(" and Original_high_address = {0}", 128 + Convert.ToByte(searchWhere["systemAddress"]));
                }

                // The subquery always selects Original_low_address and DataFrames because the join
                // needs them. With no visible fields, the result holds only the low address and
                // CreateDateTime.
                string sql = "select a.Original_low_address,CreateDateTime" + tableField + " from IDU_C1_Humidify a left join (select Original_low_address,DataFrames" + tableField2 + " from IDU_C0) b on b.DataFrames = a.DataFrames and b.Original_low_address = a.Original_low_address where 1=1 " + where;
                return SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("Query data from IDU_C1_Humidify table failed.", ex);
                throw ex;
            }
        }
    }
}
