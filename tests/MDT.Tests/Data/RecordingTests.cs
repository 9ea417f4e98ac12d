/*
 * Builds a throwaway V8 recording for each test, fills it through the DALs' Save methods and
 * checks what playback, the fault-diagnosis queries and the indoor-unit lookups read back. The
 * constructor points SQLiteHelper at a fresh temp file and creates one table per frame class plus
 * the Common table. Dispose resets the playback singleton, releases the helper and the SQLite
 * pools, and only then deletes the file. SaveSystemFrame and SaveOduFrame stamp each frame at T0
 * plus a minute offset, so expected times follow from frame numbers. The class is in the
 * "ConfigDb" collection, so xUnit never runs it in parallel with other tests of that collection,
 * which matters because SQLiteHelper and the handlers are process-wide singletons.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using dal;
using diagnosis_analysis.service;
using handler;
using helper;
using model;
using util;
using Xunit;

namespace MDT.Tests.Data
{
    /// <summary>
    /// A V8 recording filled through the DALs' own Save methods, then read back by playback and by fault diagnosis.
    /// The tables come from DatabaseUtil's per-type builder: CreateBaseDataV8 finds the frame classes by scanning
    /// model.dll, which also holds two WPF windows that Mono cannot load.
    /// </summary>
    [Collection("ConfigDb")]
    public class RecordingTests : IDisposable
    {
        /// <summary>
        /// Every saved CreateDateTime is an offset from T0, so expected timestamps are written as
        /// T0.AddMinutes(n) or derived from it.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2024, 7, 1, 10, 0, 0);
        /// <summary>The frame classes CreateBaseDataV8 makes tables of.</summary>
        private static readonly string[] V8Tables =
        {
            "FullHeat_IDU_20_0", "FullHeat_IDU_2e_1", "FullHeat_IDU_2f_0", "IDU_2a_0", "IDU_2a_2", "ODU_70_0", "ODU_70_200", "ODU_71", "ODU_75",
            "ODU_76", "ODU_7a_0", "ODU_7a_200", "ODU_7e_1", "ODU_7f_0", "Ordinary_IDU_20_0", "Ordinary_IDU_2e_1", "Ordinary_IDU_2f_0", "Ms_20_1",
            "ChoppingDevice_20_0", "Middleware_2F_0", "DeviceFaultInfo", "ODU_7a_1", "ODU_7a_2_0", "ODU_7a_A6_IDU", "ODU_7a_A6_SYS", "SYS_2b"
        };
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own uniquely named database
        /// file.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "mdt-recording-" + Guid.NewGuid().ToString("N") + ".db");

        public RecordingTests()
        {
            // The table creation below goes through SQLiteHelper.Db, so the path has to be set
            // before it.
            SQLiteHelper.SetDataFilePath = path;
            foreach (string name in V8Tables)
            {
                // Each class is looked up by name in the assembly that holds ODU_70_0, and a table
                // is created from that type.
                DatabaseUtil.CreateExpportTable(name, typeof(ODU_70_0).Assembly.GetType("model." + name), SQLiteHelper.Db);
            }
            // The Common table made here is where the playback test reads ProtocolVersion back.
            DatabaseUtil.CreateCommonTable(ProtocolVersionEnum.V8);
            // SystemInfo is a shared singleton, so each test starts from system address 0 whatever
            // an earlier test left there.
            SystemInfo.Instance.SystemAddress = 0;
        }

        public void Dispose()
        {
            // Undoes the SetSystemLoadDataTag(true) of the playback test, because the handler
            // instance outlives this test class.
            HistoricalDataHandlerV8.Instance.SetSystemLoadDataTag(false);
            SQLiteHelper.Dispose();
            // Pooled connections can keep the file open, so the pools are cleared before the file
            // is deleted.
            SQLiteConnection.ClearAllPools();
            File.Delete(path);
        }

        /// <summary>A system frame at the given minute: outdoor units 0 and 1 online, cooling.</summary>
        private static void SaveSystemFrame(int frame, int system = 0, int minute = -1)
        {
            // A minute of -1 means "use the frame number": SaveSystemFrame(2) is stamped at T0+2
            // and SaveSystemFrame(2, system: 1, minute: 5) at T0+5.
            ODU_70_0_DAL.Instance.Save(new ODU_70_0
            {
                DataFrames = frame, CreateDateTime = T0.AddMinutes(minute < 0 ? frame : minute), Original_system_address = system, Original_device_address = 0x80,
                Is_odu_online_0 = true, Is_odu_online_1 = true, Real_run_mode = 2
            });
        }

        private static void SaveOduFrame(int frame, int address, int speed1, int speed2, string fault)
        {
            // The timestamp always equals T0 plus the frame number, and the system address is
            // always 0.
            ODU_71_DAL.Instance.Save(new ODU_71
            {
                DataFrames = frame, CreateDateTime = T0.AddMinutes(frame), Original_system_address = 0, Original_device_address = address,
                Compressor_speed_1 = speed1, Compressor_speed_2 = speed2, Odu_fault = fault
            });
        }

        [Fact]
        public void PlaybackReturnsTheSavedFrameAndTheMonitorTimeRange()
        {
            // System 1's frame 2 is saved first and stamped at minute 5, so it is both the first
            // row with frame number 2 and the latest time in the recording.
            SaveSystemFrame(2, system: 1, minute: 5);
            SaveSystemFrame(1);
            SaveSystemFrame(2);
            // Only unit 0x80 has an ODU_71 frame; its speed of 55 is what the monitor reports as
            // InvRps1 below.
            SaveOduFrame(2, 0x80, 55, 0, "--");
            // CreateCommonTable(V8) stored ProtocolVersion as the string "0", which also proves
            // the Common table is in this test's file.
            Assert.Equal("0", SQLiteHelper.Db.GetTable("select value from Common WHERE Property = 'ProtocolVersion'").Rows[0][0]);

            // The recording's protocol picks the handlers, as MainWindow.SetHandler does for V8.
            MonitorDeviceService monitor = V8MonitorDeviceHandler.Instance;
            HistoricalDataService playback = HistoricalDataHandlerV8.Instance;
            // Registers the V8 handlers with the service singletons, so calls made through
            // MonitorDeviceServiceImpl and HistoricalDataServiceImpl reach them.
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = monitor;
            HistoricalDataServiceImpl.Instance.SetHistoricalDataService = playback;
            // Clears monitor state that a previous test may have left in the singleton.
            monitor.ClearOldData(false);
            List<int> systems = null;
            // LoadData reports the recorded systems through this callback; the test keeps the list
            // to check it.
            playback.SelectSystem = s => systems = s;
            // MainWindow.ShowLoadData's order.
            playback.SetSystemLoadDataTag(true);
            playback.LoadData();
            HistoricalDataServiceImpl.Instance.CreateTableAndAddFiled();
            // System 1 is listed although it has only a single frame.
            Assert.Equal(new[] { 0, 1 }, systems);
            // Units 0 and 1 come from the Is_odu_online_0 and Is_odu_online_1 flags of the system
            // frames.
            Assert.Equal(new[] { 0, 1 }, monitor.GetOduOnLineLists());

            // The range runs from T0+1 (frame 1, the earliest) to T0+5 (system 1's frame, the
            // latest), formatted as yyyy-MM-dd HH:mm:ss.
            Assert.Equal(("2024-07-01 10:01:00", "2024-07-01 10:05:00"), playback.GetMonitorTime());

            // Frame 2 of the selected system 0, not the one system 1 recorded first.
            string time = null;
            // The frame's time comes back through the ref argument.
            playback.LoadDataView(2, ref time);
            // The expectation uses DateTime.ToString() like the handler, so the check holds under
            // any current culture.
            Assert.Equal(T0.AddMinutes(2).ToString(), time);
            // Single also asserts that exactly one outdoor unit has data for frame 2.
            Assert.Equal(55, monitor.GetOduOnLineInfo().Single().InvRps1);
        }

        /// <summary>
        /// Runs once without and once with system-1 rows stamped after system 0's last frame.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FaultDiagnosisOnThirtyRecordedMinutesFlagsOnlyTheUnitWhoseCompressorsBothStopped(bool otherSystemLoggedLater)
        {
            // Minutes 0 to 30 inclusive give 31 frames per unit.
            for (int m = 0; m <= 30; m++)
            {
                SaveSystemFrame(m);
                // Unit 0 has both compressors at 0.
                SaveOduFrame(m, 0, 0, 0, "E4");
                // Unit 1 carries the same fault code as unit 0 but runs compressor 2 at 60.
                SaveOduFrame(m, 1, 0, 60, "E4");
                Ordinary_IDU_20_0_DAL.Instance.Save(new Ordinary_IDU_20_0
                {
                    DataFrames = m, CreateDateTime = T0.AddMinutes(m), Original_system_address = 0, Original_device_address = 0, Idu_fault = "--"
                });
            }
            // In both runs the counts and the flagged unit must stay the same, so the system-1
            // rows at minute 45 must not be picked up.
            if (otherSystemLoggedLater)
            {
                // System 1 on the same line, recorded a quarter of an hour after system 0's last frame.
                ODU_71_DAL.Instance.Save(new ODU_71 { DataFrames = 45, CreateDateTime = T0.AddMinutes(45), Original_system_address = 1, Original_device_address = 0, Odu_fault = "--" });
                Ordinary_IDU_20_0_DAL.Instance.Save(new Ordinary_IDU_20_0
                {
                    DataFrames = 45, CreateDateTime = T0.AddMinutes(45), Original_system_address = 1, Original_device_address = 0, Idu_fault = "--"
                });
            }

            // As FormFaultDiagnosis gathers its inputs for a V8 system.
            var odus = FaultDiagnosisDAL.Instance.GetOduInformationV8();
            var idus = FaultDiagnosisDAL.Instance.GetIduInformationV8();
            var special = FaultDiagnosisDAL.Instance.GetSpecialInformation();
            // 62 = 31 minutes × 2 outdoor units of system 0.
            Assert.Equal(62, odus.Count);
            // One indoor row per minute: 31.
            Assert.Equal(31, idus.Count);

            var faults = InsufficientCoolingCapacityDiagnosisServiceImplV2.Instance.CheckIfOduHaveFault(odus, idus, special);
            // Only unit 0 is reported, although both units send the same fault code.
            Assert.Equal(new int?[] { 0 }, faults.Select(f => f.DeviceAddress).ToArray());
        }

        [Fact]
        public void V6PlaybackListsTheIndoorUnitsOfEveryC1Kind()
        {
            // The V6 tables are not in V8Tables, so this test creates them in its own file.
            foreach (Type type in new[] { typeof(model.v6.IDU_D1x), typeof(model.v6.IDU_C1_Humidify), typeof(model.v6.IDU_C1_Hydraulic), typeof(model.v6.IDU_C1_Other) })
            {
                DatabaseUtil.CreateExpportTable(type.Name, type, SQLiteHelper.Db);
            }
            // One unit per table, all at high address 0 and low addresses 1 to 4, so the expected
            // list is ordered by address.
            dal.v6.IDU_D1x_DAL.Instance.Save(new model.v6.IDU_D1x { DataFrames = 1, CreateDateTime = T0, Original_high_address = 0, Original_low_address = 1, IduDeviceType = (int)IduTypeEnum.G挂壁 });
            dal.v6.IDU_C1_Humidify_DAL.Instance.Save(new model.v6.IDU_C1_Humidify { DataFrames = 1, CreateDateTime = T0, Original_high_address = 0, Original_low_address = 2, IduDeviceType = (int)IduTypeEnum.加湿器 });
            dal.v6.IDU_C1_Hydraulic_DAL.Instance.Save(new model.v6.IDU_C1_Hydraulic { DataFrames = 1, CreateDateTime = T0, Original_high_address = 0, Original_low_address = 3, IduDeviceType = (int)IduTypeEnum.高温水力模块 });
            dal.v6.IDU_C1_Other_DAL.Instance.Save(new model.v6.IDU_C1_Other { DataFrames = 1, CreateDateTime = T0, Original_high_address = 0, Original_low_address = 4, IduDeviceType = (int)IduTypeEnum.新风机 });

            // As HistoricalDataHandlerV6 asks for the selected system's indoor units.
            var units = dal.v6.SYS_E0_DAL.Instance.GetIduOnlineCount(0);
            // Each entry is "low address, space, IduType", one per table.
            Assert.Equal(new[] { "1 " + IduTypeEnum.G挂壁, "2 " + IduTypeEnum.加湿器, "3 " + IduTypeEnum.高温水力模块, "4 " + IduTypeEnum.新风机 },
                units.Select(u => u.Address + " " + u.IduType).ToArray());
        }

        [Fact]
        public void PlaybackListsEveryIndoorUnitAlsoOnesWithoutA2EFrame()
        {
            // Units 0 and 2 get no 2E frame; only unit 1 has one, with Binding_mid_addr 5.
            Ordinary_IDU_20_0_DAL.Instance.Save(new Ordinary_IDU_20_0 { DataFrames = 1, CreateDateTime = T0, Original_system_address = 0, Original_device_address = 0 });
            Ordinary_IDU_20_0_DAL.Instance.Save(new Ordinary_IDU_20_0 { DataFrames = 1, CreateDateTime = T0, Original_system_address = 0, Original_device_address = 1 });
            Ordinary_IDU_2e_1_DAL.Instance.Save(new Ordinary_IDU_2e_1 { DataFrames = 1, CreateDateTime = T0, Original_system_address = 0, Original_device_address = 1, Binding_mid_addr = 5 });
            // Unit 2 is recorded only as a FullHeat frame.
            FullHeat_IDU_20_0_DAL.Instance.Save(new FullHeat_IDU_20_0 { DataFrames = 1, CreateDateTime = T0, Original_system_address = 0, Original_device_address = 2 });

            // As HistoricalDataHandlerV8.LoadIduOnline asks for the selected system's indoor units.
            var units = Ordinary_IDU_20_0_DAL.Instance.GetIduOnlineCount(0);
            // Units without a 2E frame get Mid_addr -1. Unit 1 takes 5 from its 2E frame. Only the
            // FullHeat unit gets an IduType text; the ordinary units add nothing after the
            // trailing space.
            Assert.Equal(new[] { "0 -1 ", "1 5 ", "2 -1 " + IduTypeEnum.全热交换器 }, units.Select(u => u.Address + " " + u.Mid_addr + " " + u.IduType).ToArray());
        }
    }
}
