/*
 * Builds the SQLite database files that the program records into: one file per protocol, port and
 * timestamp, plus a separate fault-analysis file. CreateBaseData sets the file path on
 * SQLiteHelper, creates the folder and an empty file, then calls one per-protocol creator. Each
 * creator uses reflection to pick classes from a namespace of the running assembly and turns each
 * class into a table, with one column per public property typed by GetDataType. CreateCommonTable
 * then adds a Common key/value table, a command record table and a Unit table copied from the
 * config database. Every creator except the fault-analysis one writes through SQLiteHelper.Db, so
 * the data file path must be set before any of them runs.
 */
using helper;
using log4net;
using Ms.Common.DBHelper;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;

namespace util
{
    /// <summary>
    /// Holds no instance state. The only shared state is the logger and the folder path of the
    /// database that CreateBaseData created most recently.
    /// </summary>
    public static class DatabaseUtil
    {
        /// <summary>
        /// db文件夹路径 不同协议的数据库对比时使用
        /// </summary>
        public static string DbFolderPath
        {
            get
            {
                // Stays null until CreateBaseData or some other caller assigns it.
                return dbFolderPath;
            }
            set
            {
                dbFolderPath = value;
            }
        }

        /// <summary>
        /// 创建数据库——记录数据
        /// </summary>
        public static bool CreateBaseData(model.ProtocolVersionEnum protocolVersion, string portName)
        {
            // Year and month are not zero-padded, so the third month of a year gives the folder
            // segment 3, not 03. The file name below carries the full padded timestamp.
            var year = DateTime.Now.Year.ToString();
            var month = DateTime.Now.Month.ToString();
            var day = DateTime.Now.Day.ToString();
            // Enum formatting puts the protocol's name in the path, and the port gets a leading
            // underscore, so a port COM3 under V8 gives ...Database\V8\_COM3\<year>\<month>.
            string dir = string.Format(@"{0}Database\{1}\_{2}\{3}\{4}", AppDomain.CurrentDomain.BaseDirectory, protocolVersion, portName,
                year, month);
            // The time part uses hyphens instead of colons because colons are not allowed in
            // Windows file names. Two calls within the same second produce the same path, so the
            // second call skips table creation and runs only CreateCommonTable.
            string path = string.Format(@"{0}Database\{1}\_{2}\{3}\{4}\{5}.{6}", AppDomain.CurrentDomain.BaseDirectory,
                protocolVersion, portName, year, month, DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss"), "db");
            // This is assigned before the try block, so the folder path changes even when creating
            // the database fails.
            DbFolderPath = dir;
            try
            {
                // This is set first because every creator below writes through SQLiteHelper.Db and
                // does not take a path of its own.
                SQLiteHelper.SetDataFilePath = path;
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                if (!File.Exists(path))
                {
                    // The using block closes the FileStream at once, so the handle is released
                    // before SQLite opens the file. The result is a zero-byte file, which SQLite
                    // treats as an empty database.
                    using (File.Create(path)) { }

                    // Protocol tables are built only for a newly created file. An existing file
                    // goes straight to CreateCommonTable.
                    switch (protocolVersion)
                    {
                        case model.ProtocolVersionEnum.V8:
                            // FRM units run under the V8 selection with their own tables, which
                            // is what MainWindow's save-data check looks for (FRM_ODU_C0_FF).
                            if (handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService is handler.FRMMonitorDeviceHandler)
                            {
                                CreateBaseDataFRM();
                            }
                            else
                            {
                                CreateBaseDataV8();
                            }
                            break;
                        case model.ProtocolVersionEnum.V6:
                            CreateBaseDataV6();
                            break;
                            case model.ProtocolVersionEnum.V4:
                            CreateBaseDataV4();
                            break;  
                            case model.ProtocolVersionEnum.Modbus:
                            CreateBaseDataModbus(true);
                            break;
                        // R32 and R134A get no protocol tables here. They still get the
                        // intermediate-variable tables and the common tables.
                        case model.ProtocolVersionEnum.R32:
                            break;
                        case model.ProtocolVersionEnum.R134A:
                            break;
                    };
                    // One IntermediateVariable_N table per configured page.
                    handler.IntermediateVariableHandler.Instance.CreateSql();
                }
                // This runs for new and existing files alike. CreateCommonTable logs its own
                // failures and never lets them reach the catch below, so they do not change the
                // result of this method.
                CreateCommonTable(protocolVersion);

                return true;
            }
            catch (Exception ex)
            {
                // Only this one HResult leads to the error box and shutdown. Every other failure
                // is only logged, the file is deleted and the method returns false.
                if (ex.HResult == -2147024891)
                {
                    // Invoke runs the block synchronously on the WPF UI thread, so the message box
                    // and both exit calls work even when CreateBaseData is called from another
                    // thread.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        frontend.MsgBox.ShowError(Application.Current.TryFindResource("system_2")?.ToString());
                        System.Windows.Forms.Application.Exit();
                        System.Windows.Application.Current.Shutdown();
                    });
                }
                log.Error("create table failed", ex);
                // The partly built file is removed. SQLiteHelper.SetDataFilePath is not reset
                // here, so it still names the deleted path.
                if (File.Exists(path)) File.Delete(path);
                return false;
            }
        }

        /// <summary>
        /// 创建共通表
        /// </summary>
        public static void CreateCommonTable(model.ProtocolVersionEnum protocolVersion)
        {
            // Each statement depends on the ones before it. The first exception skips the rest and
            // is only logged, so the caller never learns of it.
            try
            {
                // Property is the primary key, so the table holds at most one ProtocolVersion row
                // per file.
                string createSql = "CREATE TABLE \"Common\"(\"Property\" varchar DEFAULT '',\"Value\" varchar DEFAULT '',CONSTRAINT \"MiscData_PK\" PRIMARY KEY(\"Property\"));";
                SQLiteHelper.Db.ExcuteNonQuery(createSql);
                var insertSql = "INSERT INTO Common (Property, Value) VALUES(@Property, @Value)";
                SQLiteParameter[] commonProperty = new SQLiteParameter[]
                {
                    new SQLiteParameter("@Property", "ProtocolVersion"),
                    new SQLiteParameter("@Value", protocolVersion.ToInt().ToString()),
                };
                // The value is the enum converted through ToInt and stored as text, unlike the
                // folder path, which uses the enum's name.
                SQLiteHelper.Db.ExcuteNonQuery(insertSql, commonProperty);
                // This command record table has its columns written out by hand rather than
                // derived from an entity class.
                SQLiteHelper.Db.ExcuteNonQuery("CREATE TABLE [DeviceControlRecordInfo] ([CommandName] Varchar,[CommandValue] Varchar,[CommandType] Varchar,[DeviceType] Varchar, [SystemAddress] Int, [DeviceAddress] Int, [UserId] Varchar,[SerialPort] Varchar,[Ip] Varchar,[Port] Varchar,[CreateDateTime] DateTime)");
                
                // CreateExpportTable either creates Unit from UnitEntity or empties an existing
                // Unit table, so the export below starts from no rows.
                CreateExpportTable("Unit", typeof(backend.model.System.UnitEntity), SQLiteHelper.Db);
                // Reads the units from ConfigDb and passes them to ExportOrImportUnit with the
                // recording Db as the target.
                backend.dal.ParamConfigDAL.Instance.ExportOrImportUnit(backend.dal.System.UnitDAL.Instance.QueryData(SQLiteHelper.ConfigDb), false, SQLiteHelper.Db);
            }
            catch (Exception ex)
            {
                log.Error("create common table failed", ex);
            }
        }

        /// <summary>
        /// 创建数据库——记录数据
        /// </summary>
        public static void CreateBaseDataV8()
        {
            // The catch logs and rethrows, so CreateBaseData's catch sees the failure, deletes the
            // file and returns false. Tables created before the failing one are lost along with
            // the file.
            try
            {
                //创建表
                Type[] types = Assembly.Load(Assembly.GetExecutingAssembly().GetName().Name).GetTypes().Where(s => s.Namespace != null &&
                s.Namespace.Equals("model")).ToArray();

                foreach (var temp in types)
                {
                    // The tests are case-sensitive substring matches on the full name. A pattern
                    // such as ODU_71 therefore also selects any model type whose name merely
                    // contains it, and Middleware_2F_0 needs the upper-case F.
                    if ((temp.FullName.Contains("FullHeat_IDU_20_0") ||
                        temp.FullName.Contains("FullHeat_IDU_2e_1") ||
                        temp.FullName.Contains("FullHeat_IDU_2f_0") ||
                        temp.FullName.Contains("IDU_2a_0") ||
                        temp.FullName.Contains("IDU_2a_2") ||
                        temp.FullName.Contains("ODU_70_0") ||
                        temp.FullName.Contains("ODU_70_200") ||
                        temp.FullName.Contains("ODU_71") ||
                        temp.FullName.Contains("ODU_75") ||
                        temp.FullName.Contains("ODU_76") ||
                        temp.FullName.Contains("ODU_7a_0") ||
                        temp.FullName.Contains("ODU_7a_200") ||
                        temp.FullName.Contains("ODU_7e_1") ||
                        temp.FullName.Contains("ODU_7f_0") ||
                        temp.FullName.Contains("Ordinary_IDU_20_0") ||
                        temp.FullName.Contains("Ordinary_IDU_2e_1") ||
                        temp.FullName.Contains("Ordinary_IDU_2f_0") ||
                        temp.FullName.Contains("Ms_20_1") ||
                        temp.FullName.Contains("ChoppingDevice_20_0") ||
                        temp.FullName.Contains("Middleware_2F_0") ||
                        temp.FullName.Contains("DeviceFaultInfo") ||
                        temp.FullName.Contains("ODU_7a_1") ||
                        temp.FullName.Contains("ODU_7a_2_0") ||
                        temp.FullName.Contains("ODU_7a_A6_IDU") ||
                        temp.FullName.Contains("ODU_7a_A6_SYS")||
                        temp.FullName.Contains("SYS_2b")))
                    {
                        StringBuilder SQLExpSB = new StringBuilder();
                        // The table takes the class's short name, and the columns take the
                        // property names in whatever order GetProperties returns them, because
                        // that method does not promise a fixed order.
                        string tableName = temp.Name;
                        SQLExpSB.AppendFormat("CREATE TABLE [{0}] (", tableName);
                        PropertyInfo[] properties = temp.GetProperties();
                        for (int i = 0; i < properties.Length; i++)
                        {
                            PropertyInfo info = properties[i];
                            string name = info.Name;
                            string type = GetDataType(info.PropertyType.FullName);
                            SQLExpSB.AppendFormat("  [{0}] {1}", name, type);
                            // The last property closes the statement. For example, properties A of
                            // type int and B of type string give "CREATE TABLE [T] (  [A] INT,
                            // [B] varchar(500));".
                            if (i + 1 == properties.Length)//SQL脚本
                            {
                                SQLExpSB.Append(");");
                            }//SQL脚本
                            else
                            {
                                SQLExpSB.Append(",");
                            }
                        }
                        SQLiteHelper.Db.ExcuteNonQuery(SQLExpSB.ToString());
                        if (temp.FullName.Contains("DeviceFaultInfo"))
                        {
                            // DeviceFaultInfo gets a descending index on DateTime, which relies on
                            // the class having a property named DateTime.
                            SQLiteHelper.Db.ExcuteNonQuery("CREATE INDEX \"DeviceFaultInfo_Index_DateTime\" ON \"DeviceFaultInfo\" (\"DateTime\" DESC)");
                        }
                        // synchronous is a per-connection setting that stops SQLite from waiting
                        // for writes to reach the disk. It is issued once after each table created
                        // here.
                        SQLiteHelper.Db.ExcuteNonQuery("pragma synchronous = 0");
                    }
                }

            }
            catch (Exception ex)
            {
                log.Error("Create the database failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 获取数据类型
        /// </summary>
        private static string GetDataType(string str)
        {
            // The checks run in order on the text of the full type name, and a later match
            // overwrites an earlier one. Any type that matches nothing falls back to INT, decimal
            // and byte included.
            string type = "INT";
            if (str.Contains("System.Int16") || (str.Contains("System.Int32") || str.Contains("System.Boolean")) || str.Contains("System.Object"))
            {
                type = "INT";
            }
            // Nullable types match through their generic argument, because that argument appears
            // in the full name. So int? gives INT, and a nullable DateTime gives DateTime.
            if (str.Contains("System.Single"))
            {
                type = "FLOAT";
            }
            if (str.Contains("System.Double"))
            {
                type = "REAL";
            }
            if (str.Contains("System.Int64"))
            {
                type = "INTEGER";
            }
            // A List of string also contains System.String in its full name and maps to
            // varchar(500). CreateExpportTable skips List properties before they become columns.
            if (str.Contains("System.String"))
            {
                type = "varchar(500)";
            }
            // DateTime is tested last, so it wins over any earlier match in the same name.
            if (str.Contains("System.DateTime"))
            {
                type = "DateTime";
            }
            return type;
        }
        public static void CreateBaseDataV6()
        {
            // Unlike the V8 creator, this one has no name list. Every type in model.v6 becomes a
            // table, plus DeviceFaultInfo from model, which also gets the DateTime index.
            try
            {
                //创建表
                Type[] types = Assembly.Load(Assembly.GetExecutingAssembly().GetName().Name).GetTypes().Where(s => s.Namespace != null &&
                (s.Namespace.Equals("model.v6") || (s.Namespace.Equals("model") && s.FullName.Contains("DeviceFaultInfo")))).ToArray();

                foreach (var temp in types)
                {
                    StringBuilder SQLExpSB = new StringBuilder();
                    string tableName = temp.Name;
                    SQLExpSB.AppendFormat("CREATE TABLE [{0}] (", tableName);
                    PropertyInfo[] properties = temp.GetProperties();
                    for (int i = 0; i < properties.Length; i++)
                    {
                        PropertyInfo info = properties[i];
                        string name = info.Name;
                        string type = GetDataType(info.PropertyType.FullName);
                        SQLExpSB.AppendFormat("  [{0}] {1}", name, type);
                        if (i + 1 == properties.Length)//SQL脚本
                        {
                            SQLExpSB.Append(");");
                        }//SQL脚本
                        else
                        {
                            SQLExpSB.Append(",");
                        }
                    }
                    SQLiteHelper.Db.ExcuteNonQuery(SQLExpSB.ToString());
                    if (temp.FullName.Contains("DeviceFaultInfo"))
                    {
                        SQLiteHelper.Db.ExcuteNonQuery("CREATE INDEX \"DeviceFaultInfo_Index_DateTime\" ON \"DeviceFaultInfo\" (\"DateTime\" DESC)");
                    }
                    SQLiteHelper.Db.ExcuteNonQuery("pragma synchronous = 0");
                }

            }
            catch (Exception ex)
            {
                log.Error("Create the database failed.", ex);
                throw ex;
            }
        }
        public static void CreateBaseDataV4()
        {
            // This follows the same pattern as V6, taking every type in backend.model.v4 plus
            // DeviceFaultInfo. Failures are logged and rethrown to CreateBaseData.
            try
            {
                //创建表
                Type[] types = Assembly.Load(Assembly.GetExecutingAssembly().GetName().Name).GetTypes().Where(s => s.Namespace != null &&
                (s.Namespace.Equals("backend.model.v4") || (s.Namespace.Equals("model") && s.FullName.Contains("DeviceFaultInfo")))).ToArray();

                foreach (var temp in types)
                {
                    StringBuilder SQLExpSB = new StringBuilder();
                    string tableName = temp.Name;
                    SQLExpSB.AppendFormat("CREATE TABLE [{0}] (", tableName);
                    PropertyInfo[] properties = temp.GetProperties();
                    for (int i = 0; i < properties.Length; i++)
                    {
                        PropertyInfo info = properties[i];
                        string name = info.Name;
                        string type = GetDataType(info.PropertyType.FullName);
                        SQLExpSB.AppendFormat("  [{0}] {1}", name, type);
                        if (i + 1 == properties.Length)//SQL脚本
                        {
                            SQLExpSB.Append(");");
                        }//SQL脚本
                        else
                        {
                            SQLExpSB.Append(",");
                        }
                    }
                    SQLiteHelper.Db.ExcuteNonQuery(SQLExpSB.ToString());
                    if (temp.FullName.Contains("DeviceFaultInfo"))
                    {
                        SQLiteHelper.Db.ExcuteNonQuery("CREATE INDEX \"DeviceFaultInfo_Index_DateTime\" ON \"DeviceFaultInfo\" (\"DateTime\" DESC)");
                    }
                    SQLiteHelper.Db.ExcuteNonQuery("pragma synchronous = 0");
                }

            }
            catch (Exception ex)
            {
                log.Error("Create the database failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        ///创建数据库——数据故障分析
        /// </summary>
        public static bool CreateDataFaultAnalysis()
        {
            // Every call starts a new file under FaultAnalysis named yyyyMMddHHmmss.db. On failure
            // this method returns false instead of rethrowing, and it does not delete the file.
            try
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"FaultAnalysis";
                string path = AppDomain.CurrentDomain.BaseDirectory + @"FaultAnalysis\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".db";
                // The path is set before the folder exists because every table below is written
                // through FaultAnalysisDb, which is separate from the recording Db.
                SQLiteHelper.SetFaultAnalysisDataFilePath = path;
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                if (!File.Exists(path))
                {
                    using (File.Create(path)) { }
                }
                //创建表
                Type[] types = Assembly.Load(Assembly.GetExecutingAssembly().GetName().Name).GetTypes().Where(s => s.Namespace != null &&
                s.Namespace.Equals("model.FaultAnalysis")).ToArray();
                foreach (var temp in types)
                {
                    // These are substring matches too, so Fault_ODU_70 alone already matches a
                    // name containing Fault_ODU_70_200.
                    if (temp.FullName.Contains("Fault_FullHeat_IDU_20") ||
                        temp.FullName.Contains("Fault_ODU_70") ||
                        temp.FullName.Contains("Fault_ODU_70_200") ||
                        temp.FullName.Contains("Fault_ODU_71") ||
                        temp.FullName.Contains("Fault_Ordinary_IDU_20") ||
                        temp.FullName.Contains("DriverInformation") ||
                        temp.FullName.Contains("FaultInformation") ||
                        temp.FullName.Contains("FaultWaveformData"))
                    {
                        StringBuilder SQLExpSB = new StringBuilder();
                        string tableName = temp.Name;
                        SQLExpSB.AppendFormat("CREATE TABLE [{0}] (", tableName);
                        PropertyInfo[] properties = temp.GetProperties();
                        for (int i = 0; i < properties.Length; i++)
                        {
                            PropertyInfo info = properties[i];
                            string name = info.Name;
                            string type = GetDataType(info.PropertyType.FullName);
                            SQLExpSB.AppendFormat("  [{0}] {1}", name, type);
                            if (i + 1 == properties.Length)//SQL脚本
                            {
                                SQLExpSB.Append(");");
                            }//SQL脚本
                            else
                            {
                                SQLExpSB.Append(",");
                            }
                        }
                        // These tables get no DateTime index, unlike the fault table in the
                        // recording database.
                        SQLiteHelper.FaultAnalysisDb.ExcuteNonQuery(SQLExpSB.ToString());
                        SQLiteHelper.FaultAnalysisDb.ExcuteNonQuery("pragma synchronous = 0");
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Error("Create the database failed.", ex);
                return false;
            }
        }

        public static void CreateBaseDataFRM()
        {
            // CreateBaseData calls this in place of the V8 creator when the monitor service is the
            // FRM handler. Only the two FRM tables and DeviceFaultInfo are created.
            try
            {
                //创建表
                Type[] types = Assembly.Load(Assembly.GetExecutingAssembly().GetName().Name).GetTypes().Where(s => s.Namespace != null &&
                s.Namespace.Equals("model")).ToArray();

                foreach (var temp in types)
                {
                    if (temp.FullName.Contains("FRM_IDU_C0_FE") ||
                        temp.FullName.Contains("FRM_ODU_C0_FF")
                        || temp.FullName.Contains("DeviceFaultInfo"))
                    {
                        StringBuilder SQLExpSB = new StringBuilder();
                        string tableName = temp.Name;
                        SQLExpSB.AppendFormat("CREATE TABLE [{0}] (", tableName);
                        PropertyInfo[] properties = temp.GetProperties();
                        for (int i = 0; i < properties.Length; i++)
                        {
                            PropertyInfo info = properties[i];
                            string name = info.Name;
                            string type = GetDataType(info.PropertyType.FullName);
                            SQLExpSB.AppendFormat("  [{0}] {1}", name, type);
                            if (i + 1 == properties.Length)//SQL脚本
                            {
                                SQLExpSB.Append(");");
                            }//SQL脚本
                            else
                            {
                                SQLExpSB.Append(",");
                            }
                        }
                        SQLiteHelper.Db.ExcuteNonQuery(SQLExpSB.ToString());
                        if (temp.FullName.Contains("DeviceFaultInfo"))
                        {
                            SQLiteHelper.Db.ExcuteNonQuery("CREATE INDEX \"DeviceFaultInfo_Index_DateTime\" ON \"DeviceFaultInfo\" (\"DateTime\" DESC)");
                        }
                        SQLiteHelper.Db.ExcuteNonQuery("pragma synchronous = 0");
                    }
                }

            }
            catch (Exception ex)
            {
                log.Error("Create the database failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 创建数据表
        /// </summary>
        public static void CreateBaseDataVar()
        {
            // This builds only the DeviceFaultInfo table with its DateTime index into
            // SQLiteHelper.Db. Failures are logged and rethrown.
            try
            {
                //创建表
                Type[] types = Assembly.Load(Assembly.GetExecutingAssembly().GetName().Name).GetTypes().Where(s => s.Namespace != null &&
                s.Namespace.Equals("model")).ToArray();

                foreach (var temp in types)
                {
                    if (temp.FullName.Contains("DeviceFaultInfo"))
                    {
                        StringBuilder SQLExpSB = new StringBuilder();
                        string tableName = temp.Name;
                        SQLExpSB.AppendFormat("CREATE TABLE [{0}] (", tableName);
                        PropertyInfo[] properties = temp.GetProperties();
                        for (int i = 0; i < properties.Length; i++)
                        {
                            PropertyInfo info = properties[i];
                            string name = info.Name;
                            string type = GetDataType(info.PropertyType.FullName);
                            SQLExpSB.AppendFormat("  [{0}] {1}", name, type);
                            if (i + 1 == properties.Length)//SQL脚本
                            {
                                SQLExpSB.Append(");");
                            }//SQL脚本
                            else
                            {
                                SQLExpSB.Append(",");
                            }
                        }
                        SQLiteHelper.Db.ExcuteNonQuery(SQLExpSB.ToString());
                        if (temp.FullName.Contains("DeviceFaultInfo"))
                        {
                            SQLiteHelper.Db.ExcuteNonQuery("CREATE INDEX \"DeviceFaultInfo_Index_DateTime\" ON \"DeviceFaultInfo\" (\"DateTime\" DESC)");
                        }
                        SQLiteHelper.Db.ExcuteNonQuery("pragma synchronous = 0");
                    }

                }

            }
            catch (Exception ex)
            {
                log.Error("Create the database failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 创建指定表（无数据）
        /// </summary>
        public static void CreateExpportTable(string tableName, Type type, DbHelper dbHelper)
        {
            // An existing table keeps its schema and only loses its rows, because its columns are
            // never compared with the type. A changed entity class therefore does not change a
            // table that already exists.
            try
            {
                // Single quotes are doubled for the string literal and closing brackets are
                // doubled for the bracketed identifier, so a name a'b is looked up as 'a''b'. A
                // null name becomes empty text through the null-conditional operator.
                if (dbHelper.Exists($"select 1 from sqlite_master where type='table' and [name]='{tableName?.Replace("'", "''")}'"))
                {
                    dbHelper.ExcuteNonQuery($"DELETE FROM [{tableName?.Replace("]", "]]")}]");
                }
                else
                {
                    StringBuilder SQLExpSB = new StringBuilder();
                    string tableName2 = $"[{tableName?.Replace("]", "]]")}]";
                    SQLExpSB.AppendFormat("CREATE TABLE {0} (", tableName2);
                    PropertyInfo[] properties = type.GetProperties();
                    int j = 0;
                    for (int i = 0; i < properties.Length; i++)
                    {
                        PropertyInfo info = properties[i];
                        string name = info.Name;
                        string type2 = GetDataType(info.PropertyType.FullName);
                        // Properties whose type name contains "List", such as List`1, are skipped
                        // because a collection has no single column. GetDataType has already been
                        // called for them, but its result is discarded.
                        if (info.PropertyType.Name.Contains("List"))
                        {
                            continue;
                        }
                        // j counts only the columns actually written, so commas fall between those
                        // columns. For example, Id int, Items List and Name string give "  'Id'
                        // INT,  'Name' varchar(500));".
                        if (j > 0)
                        {
                            SQLExpSB.Append(",");
                        }
                        // Column names are single-quoted here, while the other creators use
                        // brackets. SQLite accepts a quoted string in this position as a column
                        // name.
                        SQLExpSB.AppendFormat("  '{0}' {1}", name, type2);
                        j++;
                    }
                    SQLExpSB.Append(");");
                    dbHelper.ExcuteNonQuery(SQLExpSB.ToString());
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown unchanged. CreateCommonTable logs it, and
                // CreateBaseDataModbus logs and rethrows it to CreateBaseData.
                throw ex;
            }
        }

        /// <summary>
        /// CreateBaseData passes true. With false, the DeviceFaultInfo table and its index are
        /// skipped, but the Modbus tables below are still created.
        /// </summary>
        public static void CreateBaseDataModbus(bool isCreate)
        {
            try
            {
                StringBuilder SQLExpSB = new StringBuilder();
                if (isCreate) 
                {
                    string tableName = "DeviceFaultInfo";
                    SQLExpSB.AppendFormat("CREATE TABLE [{0}] (", tableName);
                    PropertyInfo[] properties = typeof(model.DeviceFaultInfo).GetProperties();
                    for (int i = 0; i < properties.Length; i++)
                    {
                        PropertyInfo info = properties[i];
                        string name = info.Name;
                        string type = GetDataType(info.PropertyType.FullName);
                        SQLExpSB.AppendFormat("  [{0}] {1}", name, type);
                        if (i + 1 == properties.Length)//SQL脚本
                        {
                            SQLExpSB.Append(");");
                        }//SQL脚本
                        else
                        {
                            SQLExpSB.Append(",");
                        }
                    }
                    SQLiteHelper.Db.ExcuteNonQuery(SQLExpSB.ToString());
                    SQLiteHelper.Db.ExcuteNonQuery("CREATE INDEX \"DeviceFaultInfo_Index_DateTime\" ON \"DeviceFaultInfo\" (\"DateTime\" DESC)");
                }

                // In the RTU point table, SlavedId is an Int and there is an ErrorCode column. The
                // TCP table below stores SlavedId as Varchar and has no ErrorCode.
                SQLiteHelper.Db.ExcuteNonQuery("CREATE TABLE [ModbusDevicePointData] ([SlavedId] Int,[Id] Varchar, [Value] double,  [ErrorCode] Varchar, [DataFrames] Int,  [CreateDateTime] DateTime)");
                SQLiteHelper.Db.ExcuteNonQuery("CREATE INDEX \"ModbusDevicePointData_Index_SlavedId\" ON \"ModbusDevicePointData\" (\"SlavedId\" DESC)");
                SQLiteHelper.Db.ExcuteNonQuery("CREATE INDEX \"ModbusDevicePointData_Index_Id\" ON \"ModbusDevicePointData\" (\"Id\" DESC)");
                SQLiteHelper.Db.ExcuteNonQuery("CREATE INDEX \"ModbusDevicePointData_Index_DateTime\" ON \"ModbusDevicePointData\" (\"DateTime\" DESC)");


                SQLiteHelper.Db.ExcuteNonQuery("CREATE TABLE [ModbusTcpDevicePointData] ([SlavedId] Varchar,[Id] Varchar, [Value] double,  [DataFrames] Int,  [CreateDateTime] DateTime)");
                SQLiteHelper.Db.ExcuteNonQuery("CREATE INDEX \"ModbusTcpDevicePointData_Index_SlavedId\" ON \"ModbusTcpDevicePointData\" (\"SlavedId\" DESC)");
                SQLiteHelper.Db.ExcuteNonQuery("CREATE INDEX \"ModbusTcpDevicePointData_Index_Id\" ON \"ModbusTcpDevicePointData\" (\"Id\" DESC)");
                SQLiteHelper.Db.ExcuteNonQuery("CREATE INDEX \"ModbusTcpDevicePointData_Index_DateTime\" ON \"ModbusTcpDevicePointData\" (\"DateTime\" DESC)");

                SQLiteHelper.Db.ExcuteNonQuery("pragma synchronous = 0");

                // Both point tables are shaped from the same ModbusDevicePointInfo type. Each is
                // created if missing and emptied if present.
                CreateExpportTable("ModbusDevicePoint", typeof(model.ModbusDevicePointInfo), SQLiteHelper.Db);
                CreateExpportTable("ModbusTcpDevicePoint", typeof(model.ModbusDevicePointInfo), SQLiteHelper.Db);

                // The Ids of these points become the columns of ModbusRtuPointData. Distinct keeps
                // each Id once, so points with Ids A, B and A give "[A] double, [B] double, "
                // ahead of the DataFrames and CreateDateTime columns.
                var modbusDatas = backend.dal.modbus.ModbusPointDataDAL.Instance.GetParameterData(false);
                var modbusTcpDatas= modbus.ModbusTcpPointDataDAL.Instance.GetParameterData(false);
                // The wide RTU recording table gets one column per RTU point, the columns that
                // ModbusPointDataDAL.InsertData names.
                SQLiteHelper.Db.ExcuteNonQuery(string.Format("CREATE TABLE [ModbusRtuPointData] ({0}[DataFrames] Int, [CreateDateTime] DateTime)",
                    string.Concat(modbusDatas.Select(s => s.Id).Distinct().Select(id => "[" + id + "] double, "))));
                // Both InsertDb calls run after CreateExpportTable has created or emptied the
                // point tables, and after the wide RTU table exists.
                backend.dal.modbus.ModbusPointDataDAL.Instance.InsertDb(modbusDatas);
                modbus.ModbusTcpPointDataDAL.Instance.InsertDb(modbusTcpDatas);
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so CreateBaseData deletes the new file and
                // returns false.
                log.Error(ex);
                throw ex;
            }
        }

        #region 对象
        /// <summary>
        /// All methods of the class share this one logger named DatabaseUtil.
        /// </summary>
        private static ILog log = LogManager.GetLogger("DatabaseUtil");
        /// <summary>
        /// Backing field for DbFolderPath. It stays null until CreateBaseData or a caller assigns
        /// the property.
        /// </summary>
        private static string dbFolderPath = null;
        #endregion
    }
}
