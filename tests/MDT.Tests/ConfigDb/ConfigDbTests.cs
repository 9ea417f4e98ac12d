/*
 * Checks the configuration database exactly as the program builds it from its shipped schema and
 * seed, then drives the DAL singletons the settings screens call against it. A collection fixture
 * disposes and clears SQLiteHelper's cached handle and deletes Config.db before the first test, so
 * every test in the collection sees one freshly created database. All tests share that database
 * and the static SystemInfo.Instance (ProtocolVersion, Language), so each sets the protocol it
 * needs first, and rows changed for one test are set back or deleted afterwards. xUnit runs the
 * tests of one collection one after another, which this shared state relies on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Linq;
using backend.dal;
using backend.dal.System;
using backend.model.System;
using dal;
using helper;
using model;
using util;
using Xunit;

namespace MDT.Tests.ConfigDb
{
    /// <summary>Starts the collection with no Config/Config.db in the test output, so SQLiteHelper creates it from
    /// Config/*.sql; a handle that earlier tests left open is dropped with the file.</summary>
    public class FreshConfigDb
    {
        /// <summary>
        /// xUnit builds this once, before the first test of the "ConfigDb" collection. The steps
        /// run in this order because cached or pooled SQLite connections keep the file open, and
        /// File.Delete on an open file fails on Windows; a missing file is no error, so a first run
        /// passes too.
        /// </summary>
        public FreshConfigDb()
        {
            // Reads the private static cache by name; if that field is renamed, GetField returns
            // null and the next line throws NullReferenceException. When no earlier test opened
            // the database the cached value is null, and the ?. skips the Dispose.
            var cached = typeof(SQLiteHelper).GetField("configDb", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            ((IDisposable)cached.GetValue(null))?.Dispose();
            // Cleared so that no disposed handle stays cached once the file is gone.
            cached.SetValue(null, null);
            // System.Data.SQLite keeps closed connections pooled with the file still open;
            // clearing the pools releases them before the delete.
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Config.db"));
        }
    }

    /// <summary>
    /// The name must match the [Collection("ConfigDb")] attribute below; ICollectionFixture makes
    /// xUnit create FreshConfigDb once and share it across the collection.
    /// </summary>
    [CollectionDefinition("ConfigDb")]
    public class ConfigDbCollection : ICollectionFixture<FreshConfigDb> { }

    /// <summary>The configuration database as the program creates it, and the settings screens' DAL calls on it.</summary>
    [Collection("ConfigDb")]
    public class ConfigDbTests
    {
        // The recording table each seeded parameter row names by its command (the history DALs' Contains tests).
        private static readonly Dictionary<string, string> recordingTable = new Dictionary<string, string>
        {
            ["SystemParameter 0 70_0"] = "ODU_70_0", ["SystemParameter 0 70_200"] = "ODU_70_200",
            ["ODUParameter 0 71"] = "ODU_71", ["ODUParameter 0 75"] = "ODU_75", ["ODUParameter 0 7e"] = "ODU_7e_1",
            ["ODUParameter 0 7f"] = "ODU_7f_0", ["ODUParameter 0 7a_0"] = "ODU_7a_0", ["ODUParameter 0 7a_200"] = "ODU_7a_200",
            ["IDUParameter 0 20"] = "Ordinary_IDU_20_0", ["IDUParameter 0 2e"] = "Ordinary_IDU_2e_1",
            ["IDUParameter 0 2f"] = "Ordinary_IDU_2f_0", ["IDUParameter 0 2a_2"] = "IDU_2a_2",
            ["IDUParameter 0 20_FH"] = "FullHeat_IDU_20_0", ["IDUParameter 0 2e_FH"] = "FullHeat_IDU_2e_1",
            ["IDUParameter 0 2f_FH"] = "FullHeat_IDU_2f_0", ["MsParameter 0 Ms_20_1"] = "Ms_20_1",
            ["MsParameter 0 Middleware_2F_0"] = "Middleware_2F_0", ["ChoppingDeviceParameter 0 ChoppingDevice_20_0"] = "ChoppingDevice_20_0",
            ["SystemParameter 1 E0"] = "SYS_E0", ["SystemParameter 1 E3"] = "SYS_E3", ["SystemParameter 1 EA"] = "SYS_EA",
            ["ODUParameter 1 E1"] = "ODU_E1", ["IDUParameter 1 D1"] = "IDU_D1x", ["IDUParameter 1 D0"] = "IDU_D0",
            ["IDUParameter 1 D2_OT"] = "IDU_D2_Other", ["IDUParameter 1 D2_FH"] = "IDU_D2_FullHeat",
            ["IDUParameter 1 D2_HU"] = "IDU_D2_Humidify", ["IDUParameter 1 D2_HY"] = "IDU_D2_Hydraulic",
            ["IDUParameter 1 C0"] = "IDU_C0", ["IDUParameter 1 C1_OT"] = "IDU_C1_Other",
            ["IDUParameter 1 C1_HU"] = "IDU_C1_Humidify", ["IDUParameter 1 C1_HY"] = "IDU_C1_Hydraulic",
            ["ODUParameter 4 C0"] = "V4_ODU_C0", ["ODUParameter 4 C1"] = "V4_ODU_C1",
        };

        /// <summary>
        /// Pins the fresh database's shape: 40 user tables, one settings row, no users, the seeded
        /// baud rate, the four seeded serial-port rows and a known control command.
        /// </summary>
        [Fact]
        public void CreatedFromTheShippedSchemaAndSeed()
        {
            var db = SQLiteHelper.ConfigDb;
            // The not like 'sqlite%' filter leaves out SQLite's own tables such as
            // sqlite_sequence. count(*) comes back as a boxed long, so the expected values are
            // long literals; an int 40 would compare unequal as object.
            Assert.Equal(40L, db.ExcuteScalar("select count(*) from sqlite_master where type='table' and name not like 'sqlite%'"));
            Assert.Equal(1L, db.ExcuteScalar("select count(*) from SystemSetting"));
            Assert.Equal(0L, db.ExcuteScalar("select count(*) from Users"));
            Assert.Equal(19200, SystemSetting_DAL.Instance.GetSystemSettingInfo(db).BaudRate_Rtu);
            Assert.Equal(ProtocolVersionEnum.V8, SerialPortInfoDAL.Instance.GetFinallyTag().ProtocolVersion);
            // The serial-port rows must come back in this order, one for each protocol number 0,
            // 1, 4 and 10.
            Assert.Equal(new[] { 0, 1, 4, 10 }, SerialPortInfoDAL.Instance.GetAllData(db).Select(s => (int)s.ProtocolVersion));
            Assert.NotNull(ControlCommandDAL.Instance.QueryCommand("23_1").Find(r => r.name == "开关机"));
        }

        /// <summary>
        /// Walks every seeded parameter row that has a command, for three protocols and five
        /// tables, and requires its fields value to be a property of the frame class that the
        /// command selects. Example: an ODUParameter row of protocol 0 with command 71 builds the
        /// key "ODUParameter 0 71", which maps to ODU_71, found as model.ODU_71.
        /// </summary>
        [Fact]
        public void EachSeededParameterFieldIsAColumnOfTheRecordingTableItsCommandSelects()
        {
            // DatabaseUtil.CreateBaseDataV8/V6/V4 make one column per public property of the frame class named like the table
            // (they find the classes through Assembly.GetTypes, which Mono cannot load here for the WPF types beside them).
            int checkedRows = 0;
            foreach (var protocol in new[] { ProtocolVersionEnum.V8, ProtocolVersionEnum.V6, ProtocolVersionEnum.V4 })
            {
                foreach (var table in new[] { "SystemParameter", "ODUParameter", "IDUParameter", "MsParameter", "ChoppingDeviceParameter" })
                {
                    // The ifnull test skips rows whose command is null or empty; only rows with a
                    // command have a key in recordingTable.
                    foreach (DataRow row in SQLiteHelper.ConfigDb.GetTable($"select fields, command from {table} where ProtocolVersion = {(int)protocol} and ifnull(command, '') <> ''").Rows)
                    {
                        // A command seeded without an entry in recordingTable throws
                        // KeyNotFoundException here, so each newly seeded command needs a
                        // dictionary entry.
                        string recording = recordingTable[$"{table} {(int)protocol} {row["command"]}"];
                        // The namespaces are tried in order, and because Select is lazy the lookup
                        // stops at the first one that holds the class; if none does, First throws
                        // InvalidOperationException.
                        Type frame = new[] { "model.", "model.v6.", "backend.model.v4." }.Select(ns => typeof(SystemInfo).Assembly.GetType(ns + recording)).First(t => t != null);
                        Assert.True(frame.GetProperty(row["fields"].ToString()) != null, $"{table}: {row["fields"]} is no column of {recording}");
                        checkedRows++;
                    }
                }
            }
            // Keeps the test from passing with no rows checked, for instance when the seed queries
            // return nothing.
            Assert.True(checkedRows > 100);
        }

        /// <summary>
        /// Builds the fifteen V8 recording tables in a throwaway file, marks every system, outdoor
        /// and indoor parameter as charted, and calls four history queries with an empty filter;
        /// the test passes when none of them throws.
        /// </summary>
        [Fact]
        public void HistoryCurvesSelectEveryChartedSystemOutdoorAndIndoorField()
        {
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;
            // A new GUID-named file under the temp folder, so a run never reuses an old recording
            // database.
            string recordingFile = Path.Combine(Path.GetTempPath(), "configdb-" + Guid.NewGuid().ToString("N") + ".db");
            SQLiteHelper.SetDataFilePath = recordingFile;
            foreach (var name in new[] { "ODU_70_0", "ODU_70_200", "ODU_71", "ODU_75", "ODU_7e_1", "ODU_7f_0", "ODU_7a_0", "ODU_7a_200",
                "Ordinary_IDU_20_0", "Ordinary_IDU_2e_1", "Ordinary_IDU_2f_0", "IDU_2a_2", "FullHeat_IDU_20_0", "FullHeat_IDU_2e_1", "FullHeat_IDU_2f_0" })
            {
                DatabaseUtil.CreateExpportTable(name, typeof(SystemInfo).Assembly.GetType("model." + name), SQLiteHelper.Db);
            }
            // Three statements in one call; every parameter row becomes charted, so the history
            // queries below ask for all fields at once.
            SQLiteHelper.ConfigDb.ExcuteNonQuery("update SystemParameter set chartVisible = 1; update ODUParameter set chartVisible = 1; update IDUParameter set chartVisible = 1");
            try
            {
                ODU_70_0_DAL.Instance.QueryHistoricalData("{}");
                ODU_71_DAL.Instance.QueryHistoricalData("{}");
                Ordinary_IDU_20_0_DAL.Instance.QueryHistoricalData("{}");
                FullHeat_IDU_20_0_DAL.Instance.QueryHistoricalData("{}");
            }
            finally
            {
                // Runs even when a query throws, so later tests see chartVisible 0 on every row of
                // these three tables.
                SQLiteHelper.ConfigDb.ExcuteNonQuery("update SystemParameter set chartVisible = 0; update ODUParameter set chartVisible = 0; update IDUParameter set chartVisible = 0");
                // SQLiteHelper is disposed before the delete, because the recording file is still
                // open through SQLiteHelper.Db.
                SQLiteHelper.Dispose();
                File.Delete(recordingFile);
            }
        }

        /// <summary>
        /// Writes settings through the same DAL setters the settings screen uses and reads them
        /// back, then round-trips a serial-port row and a protocol command's enabled status.
        /// </summary>
        [Fact]
        public void SettingsWrittenAsTheSettingsScreenDoesAreReadBack()
        {
            SystemSetting_DAL.Instance.SetSerialPortName("COM7", Parity.Even, StopBits.Two, 3, 4);
            SystemSetting_DAL.Instance.SetLanguage(LanguageEnum.EN);
            SystemSetting_DAL.Instance.SetUnit(UnitEnum.Imperial);
            SystemSetting_DAL.Instance.SetSerialTimeOut(3000);
            SystemSetting_DAL.Instance.SetPollingCycles(9);
            var setting = SystemSetting_DAL.Instance.GetSystemSettingInfo(SQLiteHelper.ConfigDb);
            // Tuples compare element by element, so a mismatch in any one setting fails the assert
            // and shows both tuples.
            Assert.Equal(("COM7", Parity.Even, StopBits.Two, 3, 4), (setting.SerialPortName, setting.SerialParity, setting.SerialStopBits, setting.RegisterAddressBit, setting.CoilAddressBit));
            Assert.Equal(((int)LanguageEnum.EN, (int)UnitEnum.Imperial, 3000, 9), (setting.Language, setting.Unit, setting.SerialTimeOut, setting.PollingCycles));

            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;
            // The read-back below asks for the row with ProtocolVersion 0, which must now hold the
            // values just written.
            Assert.True(SerialPortInfoDAL.Instance.Updata(new SerialPortInfoEntity { PortName = "COM7", BaudRate = 9600, Parity = Parity.Even, StopBits = StopBits.Two }));
            var port = SerialPortInfoDAL.Instance.GetSingleData(SQLiteHelper.ConfigDb, "{\"ProtocolVersion\":0}");
            Assert.Equal(("COM7", 9600, Parity.Even), (port.PortName, port.BaudRate, port.Parity));

            var command = SystemProtocolCommandDAL.Instance.QuerySystemSettingInfo().First(c => c.Command == "71");
            // First throws if command 71 is not among the rows QuerySystemSettingInfo returns.
            command.Status = false;
            Assert.True(SystemProtocolCommandDAL.Instance.UpdateCommand(command));
            Assert.False(SystemProtocolCommandDAL.Instance.QuerySystemSettingInfo().First(c => c.Command == "71").Status);
            command.Status = true; // put back: the V8 polling tests query 71
            SystemProtocolCommandDAL.Instance.UpdateCommand(command);
        }

        /// <summary>
        /// Inserts four FaultCodeZH rows and checks three lookups. Worked case: searching E4 with
        /// device type 1 matches only ('E4', 1, 0), because ('E4', 0, 0) has the wrong device type
        /// and ('E4', 'V6', 1, 1) has Versions 1.
        /// </summary>
        [Fact]
        public async System.Threading.Tasks.Task FaultCodeSearchAppliesTheTypedCodeAndTheChosenDeviceType()
        {
            var language = SystemInfo.Instance.Language;
            // The language is saved and switched to ZH because the rows go into FaultCodeZH; it is
            // put back in finally.
            SystemInfo.Instance.Language = LanguageEnum.ZH;
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;
            // The same code of another protocol (V6) first.
            SQLiteHelper.ConfigDb.ExcuteNonQuery("insert into FaultCodeZH (FaultCode, FaultName, DeviceType, Versions) values ('E4', 'V6', 1, 1)");
            // These three rows carry Versions 0; the row above carries 1 and a FaultName, so each
            // lookup shows which row it picked.
            SQLiteHelper.ConfigDb.ExcuteNonQuery("insert into FaultCodeZH (FaultCode, DeviceType, Versions) values ('E4', 0, 0), ('E4', 1, 0), ('P1', 1, 0)");
            try
            {
                // FormFaultCodeManage.Query's condition: the typed code and the device type combo's index (0 ODU, 1 IDU).
                var found = await FaultCodeManageDAL.Instance.QueryDatas(JsonUtil.ToJson(new { FaultCode = "E4", DeviceType = 1 }));
                // Single throws unless exactly one row comes back, so both the V6 row and the
                // outdoor E4 row must be filtered out.
                Assert.Equal(("E4", 1), (found.Single().FaultCode, Convert.ToInt32(found.Single().DeviceType)));
                // On opening nothing is chosen (index -1): every code is listed.
                Assert.Equal(3, (await FaultCodeManageDAL.Instance.QueryDatas(JsonUtil.ToJson(new { FaultCode = "", DeviceType = -1 }))).Count);
                // IduCard's lookup of the card's code: the current protocol's row.
                var card = FaultCodeManageDAL.Instance.QueryData(JsonUtil.ToJson(new { FaultCode = "E4", DeviceType = 1 }));
                // Versions 0 and a null FaultName show that the card gets the V8 row, not the V6
                // row inserted before it with FaultName 'V6'.
                Assert.Equal((0, (string)null), (Convert.ToInt32(card.Versions), card.FaultName));
            }
            finally
            {
                // Removes every row of FaultCodeZH, not only the four inserted above.
                SQLiteHelper.ConfigDb.ExcuteNonQuery("delete from FaultCodeZH");
                SystemInfo.Instance.Language = language;
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task NotificationsAreListedAndMarkedRead()
        {
            // Inserts one unread notification tagged with this class's name, so the list check can
            // find it among any others.
            NotifyDAL.Instance.Insert(new NotifyEntity { Content = "test", Source = "ConfigDbTests", DateTime = DateTime.Now });
            Assert.True(NotifyDAL.Instance.GetUnreadData());
            Assert.Contains(await NotifyDAL.Instance.GetDataAsync(), n => n.Source == "ConfigDbTests");
            // After UpdateState no unread notification may remain, so the call has to mark all of
            // them read, not only this one.
            NotifyDAL.Instance.UpdateState();
            Assert.False(NotifyDAL.Instance.GetUnreadData());
        }

        /// <summary>
        /// Exports the live configuration to a new file, changes the live copy, imports the file
        /// back and checks that the exported value wins. Worked case: command 71's row goes to
        /// IsVisible 0, is exported, is set to 1 in the live database, and after the import must
        /// read 0 again.
        /// </summary>
        [Fact]
        public void ExportedConfigFileImportsAChangedParameterFlagBack()
        {
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;
            var before = SystemParameter_DAL.Instance.QuerySystemAllData(DeviceTypeEnum.ODU);
            var row = before.First(p => p.Command == "71");
            row.IsVisible = 0;
            Assert.True(SystemParameter_DAL.Instance.UpdateVisibleStatus(new List<ParametersInfoEntity> { row }, DeviceTypeEnum.ODU));
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.Modbus;
            // Inserted with ProtocolVersion 10 while the current protocol is Modbus; the check
            // after the export looks for it by Id in the export file.
            backend.dal.modbus.ModbusPointDataDAL.Instance.Insert(new List<ModbusDevicePointInfo> { new ModbusDevicePointInfo { Id = "P1", DeviceName = "D1", SlavedId = 1, ProtocolVersion = 10 } });
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;

            // Export as FormParameterSetting.ExportConfig does.
            string path = Path.Combine(Path.GetTempPath(), "configdb-" + Guid.NewGuid().ToString("N") + ".config");
            // File.Create returns an open stream; disposing it leaves an empty file and frees the
            // handle for SQLite.
            File.Create(path).Dispose();
            SQLiteHelper.SetExportConfigDataFilePath = path;
            foreach (var table in new[] { ("SystemSetting", typeof(SystemSettingEntity)), ("SerialPortInfo", typeof(SerialPortInfoEntity)),
                ("ODUParameter", typeof(ParametersInfoEntity)), ("IDUParameter", typeof(ParametersInfoEntity)), ("SystemParameter", typeof(ParametersInfoEntity)),
                ("IntermediateVariableArea", typeof(IntermediateVariableAreaEntity)), ("IntermediateVariableConfigFile", typeof(backend.model.ConfigFilesEntity)),
                ("IntermediateVariableConfig", typeof(backend.model.IntermediateVariableConfigEntity)), ("Command_ED", typeof(DeviceCommandParameterInformation)),
                ("IntermediateVariableProtocolCommand", typeof(IntermediateVariableProtocolCommandEntity)), ("ExperimentParameter", typeof(ParametersInfoEntity)),
                ("ModbusDevicePoint", typeof(ModbusDevicePointInfo)), ("ModbusTcpDevicePoint", typeof(ModbusDevicePointInfo)), ("Unit", typeof(UnitEntity)) })
            {
                // The export file starts empty, so each table the export copies into is created
                // first from its entity type.
                DatabaseUtil.CreateExpportTable(table.Item1, table.Item2, SQLiteHelper.ExportConfigDb);
            }
            // Called with no argument it exports; the call with true below imports from the same
            // path.
            ParamConfigDAL.Instance.ExportOrImportConfiig();
            Assert.Equal(1L, SQLiteHelper.ExportConfigDb.ExcuteScalar("select count(*) from ModbusDevicePoint where Id = 'P1'"));
            // Closes the export file so the same path can be opened again for the import.
            SQLiteHelper.ExportDispose();

            row.IsVisible = 1;
            // The live row now differs from the file, so the import has to overwrite it for the
            // check below to pass.
            SystemParameter_DAL.Instance.UpdateVisibleStatus(new List<ParametersInfoEntity> { row }, DeviceTypeEnum.ODU);

            // Import as FormParameterSetting.ImportConfig does.
            SQLiteHelper.SetExportConfigDataFilePath = path;
            ParamConfigDAL.Instance.ExportOrImportConfiig(true);
            SQLiteHelper.ExportDispose();

            var imported = SystemParameter_DAL.Instance.QuerySystemAllData(DeviceTypeEnum.ODU);
            // 0 is the exported value; reading 1 here would mean the import left the live row
            // unchanged.
            Assert.Equal(0, imported.First(p => p.Fields == row.Fields).IsVisible);
            // The same number of V8 outdoor rows, so the import neither added duplicates nor
            // dropped rows.
            Assert.Equal(before.Count, imported.Count);
            // Rows of other protocols are still in ODUParameter after an import done under V8.
            Assert.NotEqual(0L, SQLiteHelper.ConfigDb.ExcuteScalar("select count(*) from ODUParameter where ProtocolVersion <> 0"));
            File.Delete(path);
        }
    }
}
