using System;
using System.Data.SQLite;
using System.IO;
using Ms.Common.DBHelper;

namespace helper
{
    /// <summary>
    /// The program's SQLite databases: Db (the recording being written or viewed), ConfigDb (the
    /// configuration), FaultAnalysisDb and ExportConfigDb (the configuration export/import file).
    /// Setting a path only stores it and drops the old handle; a handle opens on first use, so a
    /// path may be set before its file exists.
    /// </summary>
    public static class SQLiteHelper
    {
        private static readonly object locker = new object();
        private static string dataFilePath;
        private static string faultAnalysisDataFilePath;
        private static string exportConfigDataFilePath;
        private static DbHelper db;
        private static DbHelper configDb;
        private static DbHelper faultAnalysisDb;
        private static DbHelper exportConfigDb;

        /// <summary>
        /// Where the configuration database lives.
        /// </summary>
        private static string ConfigDataFilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Config.db"); }
        }

        public static DbHelper Db
        {
            get { return Open(ref db, dataFilePath); }
        }

        public static DbHelper ConfigDb
        {
            get
            {
                lock (locker)
                {
                    if (configDb == null && !File.Exists(ConfigDataFilePath))
                    {
                        CreateConfigDb(ConfigDataFilePath);
                    }
                    return Open(ref configDb, ConfigDataFilePath);
                }
            }
        }

        /// <summary>
        /// Builds the configuration database from the schema and seed that ship beside it
        /// (Config/ConfigDb.schema.sql, Config/ConfigDb.seed.sql). It is filled under another name
        /// and then moved in place, so a failed build leaves no half-filled database behind.
        /// </summary>
        private static void CreateConfigDb(string path)
        {
            string folder = Path.GetDirectoryName(path);
            string building = path + ".new";
            File.Delete(building);
            using (DbHelper created = new DbHelper(new ConnectionInfo(DataBaseType.Sqlite, "", building, "", "")))
            {
                created.BeginTran();
                created.ExcuteNonQuery(File.ReadAllText(Path.Combine(folder, "ConfigDb.schema.sql"))
                    + File.ReadAllText(Path.Combine(folder, "ConfigDb.seed.sql")));
                created.CommitTran();
            }
            File.Move(building, path);
        }

        public static DbHelper FaultAnalysisDb
        {
            get { return Open(ref faultAnalysisDb, faultAnalysisDataFilePath); }
        }

        public static DbHelper ExportConfigDb
        {
            get { return Open(ref exportConfigDb, exportConfigDataFilePath); }
        }

        public static string SetDataFilePath
        {
            set { lock (locker) { dataFilePath = value; db = null; } }
        }

        public static string SetFaultAnalysisDataFilePath
        {
            set { lock (locker) { faultAnalysisDataFilePath = value; faultAnalysisDb = null; } }
        }

        public static string SetExportConfigDataFilePath
        {
            set { lock (locker) { exportConfigDataFilePath = value; exportConfigDb = null; } }
        }

        private static DbHelper Open(ref DbHelper handle, string path)
        {
            lock (locker)
            {
                if (handle == null)
                {
                    if (string.IsNullOrEmpty(path))
                    {
                        throw new InvalidOperationException("No database file is set.");
                    }
                    handle = new DbHelper(new ConnectionInfo(DataBaseType.Sqlite, "", path, "", ""));
                }
                return handle;
            }
        }

        /// <summary>
        /// The file of the recording database, null while none is set.
        /// </summary>
        public static string GetConnectPath()
        {
            return dataFilePath;
        }

        /// <summary>
        /// A value of the recording's Common table, null when it holds none.
        /// </summary>
        public static string GetPropertyValue(string property)
        {
            object value = Db.ExcuteScalar("SELECT Value FROM Common WHERE Property = @Property",
                new SQLiteParameter("@Property", property));
            return value == null || value is DBNull ? null : value.ToString();
        }

        public static void SetPropertyValue(string property, string value)
        {
            Db.ExcuteNonQuery("INSERT OR REPLACE INTO Common (Property, Value) VALUES(@Property, @Value)",
                new SQLiteParameter("@Property", property), new SQLiteParameter("@Value", value));
        }

        /// <summary>
        /// Writes the recording's journal back into the database file.
        /// </summary>
        public static void CheckPoint()
        {
            Db.ExcuteNonQuery("PRAGMA wal_checkpoint");
        }

        /// <summary>
        /// Closes the recording database; the next use opens it again.
        /// </summary>
        public static void Dispose()
        {
            Close(ref db);
        }

        /// <summary>
        /// Closes the export/import file, so it can be moved or written again.
        /// </summary>
        public static void ExportDispose()
        {
            Close(ref exportConfigDb);
        }

        private static void Close(ref DbHelper handle)
        {
            lock (locker)
            {
                handle?.Dispose();
                handle = null;
            }
        }
    }
}
