/*
 * Reads and writes outdoor-unit 70_0 records in SQLite through one lazily created shared instance.
 * Query methods parse a JSON condition string for optional sDate/eDate, systemAddress or frames
 * keys, build SQL text from it, and run it on SQLiteHelper.Db. They return an open reader, a
 * DataTable, a filled model or an aggregate. GetAnyCol joins ODU_70_0 to related tables on
 * DataFrames and device address, and adds optional tables only when they exist. Save maps a
 * model's public properties to an INSERT by reflection and sends it to the main or the
 * fault-analysis database depending on groupId. GetMaxFrames and GetMonitorTime scan every table
 * whose name matches a set of patterns in sqlite_master.
 */
using helper;
using log4net;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using util;

namespace dal
{
    /// <summary>
    /// 外机70_0的相关操作
    /// </summary>
    public class ODU_70_0_DAL
    {

        /// <summary>
        /// Assigned on the first read of Instance and returned unchanged on every later read;
        /// nothing else in the class sets it.
        /// </summary>
        private static ODU_70_0_DAL _instance;

        private static ILog log = log4net.LogManager.GetLogger("ODU_70_0_DAL");

        /// <summary>
        /// 70_0单例
        /// </summary>
        public static ODU_70_0_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ODU_70_0_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 查询数据库全部数据
        /// </summary>
        /// <returns></returns>
        public SQLiteDataReader GetAnyCol(string condition, ref string sDate, ref string eDate)
        {
            // Any failure, such as a malformed condition or an SQL error, is logged and rethrown,
            // so the caller gets the exception and no reader.
            try
            {
                //查询时间范围
                string conditions = string.Empty;
                // condition must parse as a JSON object. sDate and eDate are both optional, and
                // each is compared with CreateDateTime as text.
                JObject json = JsonUtil.ToJObject(condition);
                // Each bound that is present adds one "and" clause after "where 1=1 ", so either
                // bound, both or neither can be given.
                if (!json["sDate"].IsEmpty())
                {
                    // Filters use alias a, so they apply to ODU_70_0 in both the time-range query
                    // and the joined data query.
                    conditions += string.Format("and a.CreateDateTime >='{0}'", json["sDate"].ToString().Replace("'", "''"));
                }
                if (!json["eDate"].IsEmpty())
                {
                    conditions += string.Format("and a.CreateDateTime <='{0}'", json["eDate"].ToString().Replace("'", "''"));
                }

                // Holds the left joins for optional tables. It is appended after the fixed joins
                // in the data query, so the aliases d, e and f resolve there.
                string joinString = string.Empty;

                //字段合并
                //70_0
                //列名称   列名称_别名
                string columns = SystemCommon.FieldMerging("ODU_70_0", "a", "", 8);
                //70_200
                columns += SystemCommon.FieldMerging("ODU_70_200", "b", columns, 8);
                //7e_1
                columns += SystemCommon.FieldMerging("ODU_7e_1", "c", columns, 8);
                //7a_0
                columns += SystemCommon.FieldMerging("ODU_7a_0", "g", columns, 8);
                //7a_200
                columns += SystemCommon.FieldMerging("ODU_7a_200", "h", columns, 8);

                //判断数据表是否存在
                if (SystemCommon.DataTableExist("ODU_7a_1"))
                {
                    // The column list and the join are added together. Adding the columns without
                    // the join would leave alias d unknown in the data query.
                    columns += SystemCommon.FieldMerging("ODU_7a_1", "d", columns, 8);
                    joinString += " left join ODU_7a_1 d on a.DataFrames = d.DataFrames and a.Original_device_address = d.Original_device_address ";
                }

                if (SystemCommon.DataTableExist("ODU_7a_2_0"))
                {
                    // Same pattern as above, but this table and the next pass 9 rather than 8 as
                    // FieldMerging's last argument.
                    columns += SystemCommon.FieldMerging("ODU_7a_2_0", "e", columns, 9);
                    joinString += " left join ODU_7a_2_0 e on a.DataFrames = e.DataFrames and a.Original_device_address = e.Original_device_address ";
                }

                if (SystemCommon.DataTableExist("ODU_7a_A6_SYS"))
                {
                    columns += SystemCommon.FieldMerging("ODU_7a_A6_SYS", "f", columns, 9);
                    // This table names its device column DeviceAddress, so the join key differs
                    // from the other joins.
                    joinString += " left join ODU_7a_A6_SYS f on a.DataFrames = f.DataFrames and a.Original_device_address = f.DeviceAddress ";
                }

                //查询时间段
                string commandText = "SELECT MIN(CreateDateTime) AS sDate,MAX(CreateDateTime) AS eDate from ODU_70_0 a where 1=1 " + conditions;
                // The range query runs first with the same filters, so sDate and eDate report the
                // first and last timestamps actually found inside the requested window.
                DataTable table = SQLiteHelper.Db.GetTable(commandText);
                // MIN and MAX without GROUP BY always give one row. When nothing matches, that row
                // holds NULLs, and both outputs become empty strings instead of keeping their
                // incoming values.
                if (table != null && table.Rows.Count > 0)
                {
                    sDate = table.Rows[0]["sDate"].ToString();
                    eDate = table.Rows[0]["eDate"].ToString();
                }

                //查询数据
                commandText = "SELECT a.CreateDateTime as DateTime,a.Original_system_address as SystemAddress,a.Original_device_address as DeviceAddress," + columns
                    + " FROM ODU_70_0 a"
                    + " left join ODU_70_200 b on a.DataFrames = b.DataFrames and a.Original_device_address = b.Original_device_address"
                    + " left join ODU_7e_1 c on a.DataFrames = c.DataFrames and a.Original_device_address = c.Original_device_address"
                    + " left join ODU_7a_0 g on a.DataFrames = g.DataFrames and a.Original_device_address = g.Original__device_address"
                    + " left join ODU_7a_200 h on a.DataFrames = h.DataFrames and a.Original_device_address = h.Original__device_address"
                    + joinString
                    + " where 1=1 " + conditions;

                // The caller owns the returned reader and must close it.
                return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(commandText);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // The rethrow happens after logging, so the error is both logged here and handled
                // by the caller.
                throw ex;
            }
        }


        /// <summary>
        /// 获取数据时间段
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="sDate"></param>
        /// <param name="eDate"></param>
        public void GetDataTime(string condition, ref string sDate, ref string eDate)
        {
            // Runs the same range query as the first step of GetAnyCol, without building columns
            // or opening a data reader.
            try
            {
                //查询时间范围
                string conditions = string.Empty;
                // A condition that fails to parse, or is missing an expected key, lands in the
                // catch below and leaves the outputs as they were.
                JObject json = JsonUtil.ToJObject(condition);
                if (!json["sDate"].IsEmpty())
                {
                    conditions += string.Format("and a.CreateDateTime >='{0}'", json["sDate"].ToString().Replace("'", "''"));
                }
                if (!json["eDate"].IsEmpty())
                {
                    conditions += string.Format("and a.CreateDateTime <='{0}'", json["eDate"].ToString().Replace("'", "''"));
                }
                //查询时间段
                string commandText = "SELECT MIN(CreateDateTime) AS sDate,MAX(CreateDateTime) AS eDate from ODU_70_0 a where 1=1 " + conditions;
                // As in GetAnyCol, a window with no rows sets both outputs to empty strings.
                DataTable table = SQLiteHelper.Db.GetTable(commandText);
                if (table != null && table.Rows.Count > 0)
                {
                    sDate = table.Rows[0]["sDate"].ToString();
                    eDate = table.Rows[0]["eDate"].ToString();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, leaving sDate and eDate unchanged.
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 查询机组的数量
        /// </summary>
        /// <returns></returns>
        public List<int> GetSystemCount()
        {
            // Created outside the try so the catch can return whatever was gathered.
            List<int> list = new List<int>();
            try
            {
                // One row per distinct system address, i.e. the systems that have 70_0 data.
                string commandText = "select Original_system_address from ODU_70_0 group by Original_system_address";
                SQLiteDataReader dt = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(commandText);
                while (dt.Read())
                {
                    // There is no ORDER BY, so the addresses come out in the order SQLite emits
                    // the groups.
                    list.Add(dt.GetInt32(0));
                }
                dt.Close();
                return list;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // On failure, returns whatever was collected before the error.
                return list;
            }
        }

        /// <summary>
        /// 获取系统ODU在线情况
        /// </summary>
        /// <param name="value">系统编号 1~16</param>
        /// <returns></returns>
        public List<int> GetOduOnlineCount(int value)
        {
            // value is an int placed directly into the SQL text, so only a number can reach the
            // query.
            List<int> list = new List<int>();
            try
            {
                // Grouping by a single system yields one row, taken from an arbitrary record of
                // that system.
                string commandText = $"select Is_odu_online_0,Is_odu_online_1,Is_odu_online_2,Is_odu_online_3 from ODU_70_0 where Original_system_address = {value} group by Original_system_address";
                SQLiteDataReader dt = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(commandText);
                while (dt.Read())
                {
                    // FieldCount is 4 here, one for each Is_odu_online_N column in select order.
                    for (int i = 0; i < dt.FieldCount; i++)
                    {
                        // Only an exact 1 counts as online. Any other flag value adds nothing.
                        if (dt.GetInt32(i) == 1)
                        {
                            // This appends the running count, not the column index. For example,
                            // flags 0,1,0,1 give [0,1], so the list length equals the number of
                            // online outdoor units.
                            list.Add(list.Count);
                        }
                    }
                }
                dt.Close();
                return list;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return list;
            }
        }

        /// <summary>
        /// 获取数据库最大帧
        /// </summary>
        /// <returns></returns>
        public int GetMaxFrames()
        {
            try
            {
                // Collects the names of tables whose names match the LIKE patterns. Each name is
                // then asked for its largest frame number.
                string commandText = "SELECT name from sqlite_master WHERE type = 'table' and name LIKE '%IDU%' OR name LIKE 'ODU%' OR name LIKE 'Ms%' OR name LIKE 'ChoppingDevice%' OR name LIKE 'IntermediateVariable\\_%' escape '\\'";
                SQLiteDataReader dt = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(commandText);
                ///存储数据表
                List<string> tableNames = new List<string>();
                while (dt.Read())
                {
                    tableNames.Add(dt.GetString(0));
                }
                dt.Close();
                // Gets one value per listed table. The result is the largest of these.
                List<int> frames = new List<int>();
                string command = string.Empty;
                // Each table name is placed into the query text exactly as sqlite_master returned
                // it.
                foreach (string s in tableNames)
                {
                    // IFNULL turns an empty table's NULL maximum into 0.
                    command = $"select IFNULL(MAX(dataFrames),0) from {s}";
                    dt = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(command);
                    while (dt.Read())
                    {
                        // Example: tables with maximum frames 12 and 30 plus an empty table give
                        // 12, 30 and 0, and the method returns 30.
                        frames.Add(dt.GetInt32(0));
                    }
                    dt.Close();
                }
                // An empty table list makes Max throw. The catch then returns 0.
                return frames.Distinct().Max();
            }
            catch (Exception ex)
            {
                // Any failure, including a listed table without a dataFrames column, returns 0
                // without logging. Callers cannot tell this from an empty database.
                return 0;
            }
        }

        /// <summary>
        /// 获取监控时间范围
        /// </summary>
        /// <returns></returns>
        public System.ValueTuple<string, string> GetMonitorTime()
        {
            try
            {
                // Uses the same table-name query as GetMaxFrames, so both methods look at the same
                // set of tables.
                string commandText = "SELECT name from sqlite_master WHERE type = 'table' and name LIKE '%IDU%' OR name LIKE 'ODU%' OR name LIKE 'Ms%' OR name LIKE 'ChoppingDevice%' OR name LIKE 'IntermediateVariable\\_%' escape '\\'";
                SQLiteDataReader dt = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(commandText);
                ///存储数据表
                List<string> tableNames = new List<string>();
                while (dt.Read())
                {
                    tableNames.Add(dt.GetString(0));
                }
                dt.Close();
                // dates1 collects each table's earliest timestamp and dates2 each table's latest.
                List<DateTime> dates1 = new List<DateTime>();
                List<DateTime> dates2 = new List<DateTime>();
                string command = string.Empty;
                foreach (string s in tableNames)
                {
                    // Every listed table must have a CreateDateTime column. A missing column sends
                    // the whole method to the catch and gives (null, null).
                    command = $"select MIN(CreateDateTime),MAX(CreateDateTime) from {s} where CreateDateTime is not null";
                    dt = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(command);
                    while (dt.Read())
                    {
                        var value1 = dt.GetValue(0);
                        // NULL aggregates become empty strings and are skipped.
                        if (!value1.ToString().IsEmpty())
                        {
                            // DateTime.Parse follows the current culture. Text it cannot read also
                            // ends in the catch. Example: if table A spans t1 to t3 and table B
                            // spans t2 to t4, the result is (t1, t4).
                            dates1.Add(DateTime.Parse(value1.ToString()));
                        }
                        var value2 = dt.GetValue(1);
                        if (!value2.ToString().IsEmpty())
                        {
                            dates2.Add(DateTime.Parse(value2.ToString()));
                        }
                    }
                    dt.Close();
                }
                // Earliest start and latest end across all tables. If no table has dates, Min/Max
                // throw and (null, null) is returned.
                return (dates1.Distinct().Min().ToString("yyyy-MM-dd HH:mm:ss"), dates2.Distinct().Max().ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return (null, null);
            }
        }

        /// <summary>
        /// 获取数据库最小帧
        /// </summary>
        /// <returns></returns>
        public int GetMinFrames()
        {
            try
            {
                // Stays 0 if the reader yields no row.
                int i = 0;
                // An empty ODU_70_0 yields 0.
                string commandText = "select IFNULL(MIN(dataFrames),0) from ODU_70_0";
                SQLiteDataReader dt = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(commandText);
                while (dt.Read())
                {
                    // Only ODU_70_0 is consulted here, while GetMaxFrames scans every matching
                    // table.
                    i = dt.GetInt32(0);
                }
                dt.Close();
                return i;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// 查询数据库70_0数据
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <returns></returns>
        public model.ODU_70_0 QueryData(string condition)
        {
            try
            {
                // Returned as constructed when no row matches the filters.
                model.ODU_70_0 model = new model.ODU_70_0();
                string whereCondition = string.Empty;
                JObject json = JsonUtil.ToJObject(condition);
                //查询指定系统的数据
                if (!json["systemAddress"].IsEmpty())
                {
                    // Casting the token to long throws for non-numeric JSON. The catch logs that
                    // error and rethrows it.
                    whereCondition += string.Format(" and Original_system_address = {0}", (long)json["systemAddress"]);
                }
                //根据数据帧编码查询
                if (!json["frames"].IsEmpty())
                {
                    // With both keys set, this picks one frame of one system. With neither key,
                    // the first row of the whole table is used.
                    whereCondition += string.Format(" and DataFrames = {0}", (long)json["frames"]);
                }

                // Without an ORDER BY, which row comes first among several matches is up to
                // SQLite.
                string commandText = "select * from ODU_70_0 where 1=1 " + whereCondition;
                DataTable table = SQLiteHelper.Db.GetTable(commandText);
                // Only the first matching row is used. With no match, a default-constructed model
                // is returned.
                if (table.Rows.Count > 0)
                {
                    model = ConverterUtil<model.ODU_70_0>.FillModel(table.Rows[0]);
                }
                return model;
            }
            catch (Exception ex)
            {
                log.Error("Query data from ODU_70_0 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns></returns>
        public bool Save(model.ODU_70_0 entity, string tableName = "ODU_70_0", int? groupId = null)
        {
            try
            {
                // A null entity returns false without touching the database. Every other failure
                // is rethrown.
                if (entity == null)
                {
                    return false;
                }

                // The groupId column and parameter are added only when a group is given.
                var groupName = groupId != null ? "groupId," : "";
                var commandValue = groupId != null ? "@groupId," : "";
                // The doubled braces survive interpolation as {0} and {1}, which string.Format
                // fills later.
                string commandText = $"INSERT INTO {tableName} ({groupName}{{0}}) VALUES({commandValue}{{1}})";
                // name gathers column names and pamname the matching @parameter names. Both follow
                // GetProperties order, so each column lines up with its own value.
                string name = string.Empty;
                string pamname = string.Empty;
                List<SQLiteParameter> paramList = new List<SQLiteParameter>();
                //通过反射获取实体类的值，存入数据库中
                foreach (PropertyInfo p in entity.GetType().GetProperties())
                {
                    // A comma goes before every name except the first. For example, properties A,
                    // B and C give "A,B,C" and "@A,@B,@C".
                    if (name.Length > 0)
                    {
                        name += "," + p.Name;
                        pamname += ",@" + p.Name;
                    }
                    else
                    {
                        name += p.Name;
                        pamname += "@" + p.Name;
                    }
                    // A null property value is bound as an empty string, not as SQL NULL.
                    if (p.GetValue(entity) == null)
                    {
                        paramList.Add(new SQLiteParameter("@" + p.Name, ""));
                    }
                    else
                    {
                        // DateTime values are bound as "yyyy-MM-dd HH:mm:ss" text, which drops
                        // fractional seconds. Other values are bound as they are.
                        paramList.Add(new SQLiteParameter("@" + p.Name, p.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(p.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : p.GetValue(entity)));
                    }
                }

                // Every public property name must match a column of tableName. An extra property
                // makes the INSERT fail, and that error is rethrown. Success means at least one
                // row was reported as affected.
                if (groupId == null)
                {
                    // Without a group, the row goes to the main database, into tableName.
                    return SQLiteHelper.Db.ExcuteNonQuery(string.Format(commandText, name, pamname), paramList.ToArray()) >= 1;
                }

                //只有查找故障的存储需要用到
                paramList.Add(new SQLiteParameter("@groupId", groupId));
                // With a group, the row goes to the fault-analysis database instead.
                return SQLiteHelper.FaultAnalysisDb.ExcuteNonQuery(string.Format(commandText, name, pamname), paramList.ToArray()) >= 1;
            }
            catch (Exception ex)
            {
                log.Error("Save the 70_0 table failed.", ex);
                throw ex;
            }
        }


        /// <summary>
        /// 查询数据库历史趋势数据，当前支持70、70_200
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <returns></returns>
        public DataTable QueryHistoricalData(string condition)
        {
            try
            {
                // columns holds alias-qualified select columns for the outer query. c200 holds the
                // same 70_200 field names, unqualified, for the subquery b.
                string columns = string.Empty;
                string c200 = string.Empty;
                // Chart fields come from the visible-field settings: command 70_0 reads ODU_70_0 (a),
                // 70_200 reads ODU_70_200 (b).
                var dt = SystemParameter_DAL.Instance.GetSysChartVisibleFields();
                // Example: settings rows (70_0, X) and (70_200, Y) give columns ",a.X,b.Y" and
                // c200 ",Y".
                foreach (DataRow dr in dt.Rows)
                {
                    // Contains is a substring test, so a command text holding both markers adds
                    // its field to both tables.
                    if (dr["command"].ToString().Contains("70_0"))
                    {
                        columns += ",a." + dr["fields"];
                    }
                    if (dr["command"].ToString().Contains("70_200"))
                    {
                        // c200 must list every field selected as b.*, because subquery b exposes
                        // only DataFrames, Original_device_address and these fields.
                        c200 += "," + dr["fields"];
                        columns += ",b." + dr["fields"];
                    }
                }

                string whereCondition = string.Empty;
                // Only systemAddress is read here. Any date keys in the condition are ignored.
                JObject json = JsonUtil.ToJObject(condition);
                //查询指定系统的数据
                if (!json["systemAddress"].IsEmpty())
                {
                    whereCondition += string.Format(" and a.Original_system_address = {0}", (long)json["systemAddress"]);
                }
                // CreateDateTime is not qualified, but it resolves to a.CreateDateTime because
                // subquery b does not select that column.
                string commandText = "select a.Original_device_address,CreateDateTime" +
                    columns +
                    " from ODU_70_0 a" +
                    " left join (select DataFrames,Original_device_address" + c200 + " from ODU_70_200)" +
                    " b on b.DataFrames = a.DataFrames and b.Original_device_address = a.Original_device_address" +
                    " where 1=1 " + whereCondition;
                // Rows cover every device of the selected system, or all systems when none is
                // given.
                return SQLiteHelper.Db.GetTable(commandText);
            }
            catch (Exception ex)
            {
                log.Error("Query data from ODU_70_0 table failed.", ex);
                throw ex;
            }
        }
    }
}
