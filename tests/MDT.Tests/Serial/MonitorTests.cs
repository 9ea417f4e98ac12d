using System;
using System.Data;
using System.Linq;
using handler;
using helper;
using model;
using util;
using Xunit;

namespace MDT.Tests.Serial
{
    /// <summary>
    /// Monitoring as MainWindow runs it: probe the system, new recording database, view tables,
    /// polling against a unit played by the test, then the rows in the recording.
    /// </summary>
    [Collection("Serial")]
    public class MonitorTests : IDisposable
    {
        public void Dispose() => Unit.Restore();

        /// <summary>
        /// A new recording with the frame tables that CreateBaseData's type scan would make (the
        /// scan itself cannot run under Mono: model.dll also holds two WPF windows).
        /// </summary>
        public static void NewRecording(ProtocolVersionEnum protocol, params Type[] frames)
        {
            SQLiteHelper.Dispose();
            SQLiteHelper.SetDataFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mdt-serial-" + Guid.NewGuid().ToString("N") + ".db");
            foreach (var type in frames)
            {
                DatabaseUtil.CreateExpportTable(type.Name, type, SQLiteHelper.Db);
            }
            DatabaseUtil.CreateCommonTable(protocol);
        }

        /// <summary>MainWindow's steps after the probe: recording database, parameters, views, polling.</summary>
        private static void Start(MonitorDeviceService service, ProtocolVersionEnum protocol, params Type[] frames)
        {
            SystemInfo.Instance.ProtocolVersion = protocol;
            SystemInfo.Instance.SystemAddress = 0;
            SystemInfo.Instance.PollTimeOut = 200;
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = service;
            NewRecording(protocol, frames);
            service.LoadParameter(true);
            service.CreateView();
            service.StartTxThread(false);
        }

        private static object Cell(DataTable table, string column)
        {
            return table.Rows.Count > 0 && table.Columns.Contains(column) ? table.Rows[0][column] : null;
        }

        [Fact]
        public void V4_ProbeAndPollC0_FillsOduViewAndRecording()
        {
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V4;
            // C0 reply of system 0, unit 0: T4 raw 90 => 25 ℃, 10 HP; checksum over bytes 1..29.
            var unit = Unit.Use(q =>
            {
                if (q[1] != 0xC0 || q[2] != 0x00) return null;
                var r = new byte[32];
                r[0] = 0xAA; r[1] = 0xC0; r[4] = 0x00; r[7] = 10; r[10] = 90;
                r[30] = Unit.Sum(r, 1, 29); r[31] = 0x55;
                return r;
            });
            var v4 = V4MonitorDeviceHandler.Instance;
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = v4;
            DeviceParameterConfigHandler.Init(ProtocolVersionEnum.V4);

            Assert.True(v4.QuerySystemInfo(0));
            Assert.Equal(new byte[] { 0xAA, 0xC0, 0x00, 0x00, 0x80, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xC0, 0x55 }, unit.Sent[0]);

            Start(v4, ProtocolVersionEnum.V4, typeof(backend.model.v4.V4_ODU_C0), typeof(backend.model.v4.V4_ODU_C1));
            try
            {
                Assert.True(Unit.WaitFor(() => "25".Equals(Cell(v4.GetOduAllData(), "Odu_T4")?.ToString())));
                Assert.True(Unit.WaitFor(() => SQLiteHelper.Db.GetTable("select Odu_T4, Horses from V4_ODU_C0").Rows.Count > 0));
                DataRow row = SQLiteHelper.Db.GetTable("select Odu_T4, Horses from V4_ODU_C0").Rows[0];
                Assert.Equal(25.0, Convert.ToDouble(row["Odu_T4"]));
                Assert.Equal(10, Convert.ToInt32(row["Horses"]));
                Assert.Equal(new[] { 0 }, v4.GetOduOnLineLists().ToArray());
            }
            finally
            {
                v4.StopTxThread();
            }
        }
        // E0 reply of system 0: ODU 0 online, environment byte 90 => 20 ℃; L=8, checksum over 1..14.
        private static byte[] V6E0ReplyOdu0Online()
        {
            var r = new byte[] { 0xAA, 0xE0, 0x00, 0x80, 0x80, 0x00, 8, 0, 0x01, 0, 0, 0, 37, 0, 90, 0, 0x55 };
            r[15] = Unit.Sum(r, 1, 14);
            return r;
        }
        [Fact]
        public void V6_ProbeAndPollE0_FillsSystemViewAndRecording()
        {
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V6;
            var unit = Unit.Use(q =>
            {
                if (q[2] != 0xE0) return null;
                return V6E0ReplyOdu0Online();
            });
            var v6 = V6MonitorDeviceHandler.Instance;
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = v6;
            DeviceParameterConfigHandler.Init(ProtocolVersionEnum.V6);

            Assert.True(v6.QuerySystemInfo(0));
            Assert.Equal(new byte[] { 0xFE, 0xAA, 0xE0, 0x80, 0x00, 0x80, 0x80, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x1F, 0x88, 0x55, 0xFE }, unit.Sent[0]);

            Start(v6, ProtocolVersionEnum.V6, typeof(model.v6.SYS_E0));
            try
            {
                Assert.True(Unit.WaitFor(() => "20".Equals(Cell(v6.GetSystemAllData(), "OduDeviceEnvironmentTemp")?.ToString())));
                Assert.True(Unit.WaitFor(() => SQLiteHelper.Db.GetTable("select * from SYS_E0").Rows.Count > 0));
                DataRow row = SQLiteHelper.Db.GetTable("select OduDeviceEnvironmentTemp, OduDeviceOperatingEnergyNeeds from SYS_E0").Rows[0];
                Assert.Equal(20.0, Convert.ToDouble(row["OduDeviceEnvironmentTemp"]));
                Assert.Equal(37, Convert.ToInt32(row["OduDeviceOperatingEnergyNeeds"]));
                Assert.Equal(new[] { 0 }, v6.GetOduOnLineLists().ToArray());
            }
            finally
            {
                v6.StopTxThread();
            }
        }

        [Fact]
        public void V8_ProbeAndPoll70And71_FillsSystemAndOutdoorViewsAndRecording()
        {
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;
            // 70 page 0 of system 0 from ODU 0x80: ODU 0 online, open count 7; 71 of ODU 0 (0x81): power need 9.
            var unit = Unit.Use(q => q[2] == 0x70 && q[8] == 0x00 ? Unit.V8(0x70, 0x80, 0x10, 0x00, 0, 0x01, 0, 7)
                : q[2] == 0x71 ? Unit.V8(0x71, 0x81, 0x10, 0x00, 0, 0, 9, 0) : null);
            var v8 = V8MonitorDeviceHandler.Instance;
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = v8;
            DeviceParameterConfigHandler.Init(ProtocolVersionEnum.V8);

            Assert.True(v8.QuerySystemInfo(0));
            // CRC-16 over AA..FF, low byte first (CRC-16/MODBUS assumed).
            Assert.Equal(new byte[] { 0xFE, 0xAA, 0x70, 0x80, 0x10, 0xF0, 0x40, 0x02, 0x00, 0xFF, 0xBC, 0x7E, 0x55, 0xFE }, unit.Sent[0]);

            Start(v8, ProtocolVersionEnum.V8, typeof(ODU_70_0), typeof(ODU_71));
            SystemInfo.Instance.PollTimeOut = 20; // 71 follows 64 unanswered indoor queries
            try
            {
                Assert.True(Unit.WaitFor(() => "7".Equals(Cell(v8.GetSystemAllData(), "Open_count")?.ToString())));
                // The outdoor row, with the columns the view computes (backup run type, sensors).
                Assert.True(Unit.WaitFor(() => "9".Equals(Cell(v8.GetOduAllData(), "Run_need_power")?.ToString())));
                Assert.Equal("--", Cell(v8.GetOduAllData(), "Sensor1"));
                Assert.True(Unit.WaitFor(() => SQLiteHelper.Db.GetTable("select Open_count from ODU_70_0").Rows.Count > 0));
                Assert.Equal(7, Convert.ToInt32(SQLiteHelper.Db.GetTable("select Open_count from ODU_70_0").Rows[0][0]));
                Assert.Contains(0, v8.GetOduOnLineLists());
            }
            finally
            {
                v8.StopTxThread();
            }
        }

        /// <summary>An earlier unanswered query leaves the shared retry counter at its maximum; the outdoor query still waits for a reply.</summary>
        [Fact]
        public void V6_OduOnlineQueryAfterAnUnansweredQuery_WaitsForTheReply()
        {
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V6;
            bool answer = false;
            // The E0 reply, sent 100 ms after the query.
            Unit.Use(q =>
            {
                if (q[2] != 0xE0 || !answer) return null;
                System.Threading.Thread.Sleep(100);
                return V6E0ReplyOdu0Online();
            });
            var v6 = V6MonitorDeviceHandler.Instance;
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = v6;
            DeviceParameterConfigHandler.Init(ProtocolVersionEnum.V6);

            Assert.False(v6.QuerySystemInfo(0));
            answer = true;
            Assert.Equal(new[] { 0 }, v6.GetOduOnlineInfo(0).ToArray());
        }

        /// <summary>The system view's outdoor-error column names the faulted outdoor units of a 70 frame (byte 9 bits 4-7).</summary>
        [Theory]
        [InlineData(0x41, "2")]
        [InlineData(0xA1, "1,3")]
        public void V8_SystemView_NamesTheFaultedOutdoorUnits(byte onlineAndError, string expected)
        {
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;
            SystemInfo.Instance.SystemAddress = 0;
            var v8 = V8MonitorDeviceHandler.Instance;
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = v8;
            DeviceParameterConfigHandler.Init(ProtocolVersionEnum.V8);
            v8.LoadParameter(true);
            v8.CreateView();

            v8.LoadSystemViewData(Decoder.Decoder_70_0(Unit.V8(0x70, 0x80, 0x10, 0x00, 0, onlineAndError, 0, 7)), 0);
            Assert.True(Unit.WaitFor(() => expected.Equals(Cell(v8.GetSystemAllData(), "Is_odu_error")?.ToString())));
        }

        /// <summary>Fields decoded from their own page and bytes: 70 page 2, the V6 E0 monitoring signals of byte 22, the V6 hydraulic D2 words of bytes 28-29 and 32-33.</summary>
        [Fact]
        public void Decoders_70Page2AndE0SignalsAndHydraulicD2()
        {
            // 70 page 2: PS1 0x03E8 = 1000 => 10.
            ODU_70_2 page2 = Decoder.Decoder_70_2(Unit.V8(0x70, 0x80, 0x10, 0x02, 0xE8, 0x03));
            Assert.NotNull(page2);
            Assert.Equal(10.0, page2.Major_MS_PS1);

            // E0 with L=16 (bytes 7..22), byte 22 = 0x04: only the third signal, ability down.
            var e0 = new byte[25];
            e0[0] = 0xAA; e0[1] = 0xE0; e0[3] = 0x80; e0[4] = 0x80; e0[6] = 16; e0[22] = 0x04; e0[24] = 0x55;
            e0[23] = Unit.Sum(e0, 1, 22);
            model.v6.SYS_E0 sys = DecoderV6.Decoder_E0(e0);
            Assert.Equal(new int?[] { 0, 0, 1, 0, 0 }, new[] { sys.AntiCondensationSignal, sys.RefrigerantHeatDissipationProtectionSignal,
                sys.AbilityDownSignal, sys.ShutdownOfHydraulicModuleSignal, sys.StartOfHydraulicModuleSignal });

            // Hydraulic D2 with L=28 (bytes 7..34): energy need 0x0134 x 10 = 3080, electric power 0x0210 = 528.
            var d2 = new byte[37];
            d2[0] = 0xAA; d2[1] = 0xD2; d2[6] = 28; d2[28] = 0x34; d2[29] = 0x01; d2[32] = 0x10; d2[33] = 0x02; d2[36] = 0x55;
            model.v6.IDU_D2_Hydraulic hydraulic = DecoderV6.Decoder_D2_Hydraulic(d2);
            Assert.Equal(3080.0, hydraulic.EnergyNeed.Value);
            Assert.Equal(528, hydraulic.ElectricPower);
        }

        /// <summary>
        /// Full-heat 2f page 0 (bytes 8..21): the support flags come from byte 16 (not the major
        /// version at 8), and byte 21 is split into serial and tunnel count in Idu_mode 1 (byte 12), whatever the machine type (byte 10).
        /// </summary>
        [Theory]
        [InlineData(1, 0, null)]
        [InlineData(0, 1, 2)]
        public void Decoders_FullHeat2f_SupportByteAndMode(byte machineType, byte mode, int? tunnels)
        {
            var fh = Decoder.Decoder_FullHeat_IDU_2f_0(Unit.V8(0x2F, 0x01, 0x20, 0x00, 1, 0, machineType, 0, mode, 0, 0, 0, 0x02, 0, 0, 0, 0, 0x21));
            Assert.Equal(0, Convert.ToInt32(fh.Is_support_exhaust_air));
            Assert.Equal(1, Convert.ToInt32(fh.Is_support_bypass));
            Assert.Equal(tunnels, fh.Tunnel_count);
        }

        /// <summary>Ordinary 2f page 0: machine mode 13 (byte 11, the full heat exchanger) in Idu_mode 0 to 2 (byte 12) is not an ordinary unit's reply.</summary>
        [Theory]
        [InlineData(0, 13, true)]
        [InlineData(2, 13, true)]
        [InlineData(0, 12, false)]
        public void Decoders_Ordinary2f_RejectsTheFullHeatMachineMode(byte mode, byte machineMode, bool rejected)
        {
            Assert.Equal(rejected, Decoder.Decoder_Ordinary_IDU_2f_0(Unit.V8(0x2F, 0x01, 0x20, 0x00, 1, 0, 0, machineMode, mode)) == null);
        }

        /// <summary>The packed-decimal currents (7a pages 0 and 1, V6 EA) decode alike where the decimal separator is a comma.</summary>
        [Fact]
        public void Decoders_PackedDecimalCurrents_UnderACommaCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // Four bytes, low first: 0x25 0x34 0x12 0x00 => "001234.25".
                Assert.Equal(1234.25, Decoder.Decoder_ODU_7a_0(Unit.V8(0x7A, 0x80, 0x10, 0x00, 0x25, 0x34, 0x12, 0x00)).Host_electric);
                Assert.Equal(1234.25, Decoder.Decoder_ODU_7a_1(Unit.V8(0x7A, 0x80, 0x10, 0x01, 0x25, 0x34, 0x12, 0x00)).Host_AC_electric);
                var ea = new byte[] { 0xAA, 0xEA, 0x00, 0x80, 0x80, 0x00, 4, 0x25, 0x34, 0x12, 0x00, 0, 0x55 };
                ea[11] = Unit.Sum(ea, 1, 10);
                Assert.Equal(1234.25, DecoderV6.Decoder_EA(ea).MasterDeviceElectricity);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ProtocolProbe1F_ReadsVersionFromThe7FReply()
        {
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;
            // 7F page 0: machine type (byte 10) 0, protocol (byte 16) 1 = V4.
            var unit = Unit.Use(q => q[2] == 0x1F ? Unit.V8(0x7F, 0x80, 0x10, 0x00, 0, 0, 0, 0, 0, 0, 0, 0, 1) : null);
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = V8MonitorDeviceHandler.Instance;
            DeviceParameterConfigHandler.Init(ProtocolVersionEnum.V8);

            Assert.Equal(ProtocolVersionEnum.V4, MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetProtocolVersion(ProtocolVersionEnum.V8));
            Assert.Equal(new byte[] { 0xFE, 0xAA, 0x1F, 0xFE, 0x10, 0xF0, 0x40, 0x02, 0x00, 0xFF, 0x64, 0x11, 0x55, 0xFE }, unit.Sent[0]);

            // No answer keeps the user's choice.
            Unit.Use(q => null);
            Assert.Equal(ProtocolVersionEnum.V6, MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetProtocolVersion(ProtocolVersionEnum.V6));
        }
    }
}
