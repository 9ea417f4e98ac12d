using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using backend.dal.modbus;
using handler;
using helper;
using model;
using util;
using Xunit;

namespace MDT.Tests.Modbus
{
    /// <summary>
    /// Modbus RTU (over TCP) and Modbus TCP monitoring against slaves on 127.0.0.1, through the
    /// handlers and ModbusHelper the way MainWindow and the device-control screen call them.
    /// </summary>
    [Collection("ConfigDb")]
    public class ModbusTests : IDisposable
    {
        private readonly ModbusSlave rtuSlave = new ModbusSlave(true);
        private readonly ModbusSlave tcpSlave = new ModbusSlave(false);
        /// <summary>
        /// A fresh session database path per test instance, deleted in Dispose.
        /// </summary>
        private readonly string dataPath = Path.Combine(Path.GetTempPath(), "mdt-modbus-" + Guid.NewGuid().ToString("N") + ".db");

        // The process-wide selection that the tests change and put back.
        private readonly ProtocolVersionEnum protocolVersion = SystemInfo.Instance.ProtocolVersion;
        private readonly MonitorDeviceService monitorDeviceService = MonitorDeviceServiceImpl.Instance.MonitorDeviceService;

        public ModbusTests()
        {
            foreach (var slave in new[] { rtuSlave, tcpSlave })
            {
                // 250 is read through factor 10; 0xFFF6 is 65526, which reads as -10 as a signed
                // 16-bit value.
                slave.Registers[0] = 250;
                slave.Registers[1] = 0xFFF6;
                slave.Coils[0] = true;
                slave.Coils[1] = false;
            }
            // What MainWindow's SetHandler does for the Modbus protocol (counts from the seeded SerialPortInfo row).
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.Modbus;
            // First fails unless the config database has a SerialPortInfo row for Modbus.
            var port = backend.dal.System.SerialPortInfoDAL.Instance.GetAllData(SQLiteHelper.ConfigDb).First(p => p.ProtocolVersion == ProtocolVersionEnum.Modbus);
            SystemInfo.Instance.RegisterAddressBit = port.RegisterNum;
            SystemInfo.Instance.CoilAddressBit = port.CoilNum;
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = ModbusMonitorDeviceHandler.Instance;
            // The point tables as the parameter-setting screen stores them.
            ModbusPointDataDAL.Instance.Insert(Points("rtu", rtuSlave.Port));
            modbus.ModbusTcpPointDataDAL.Instance.Insert(Points("tcp", tcpSlave.Port));
            // Loads the points just inserted into the handler.
            ModbusMonitorDeviceHandler.Instance.LoadParameter(true);
        }

        public void Dispose()
        {
            // Stops both pollers before the connections and points they use go away.
            ModbusMonitorDeviceHandler.Instance.StopTxThread(true);
            ModbusTcpMonitorDeviceHandler.Instance.StopTxThread(true);
            SystemInfo.Instance.SystemRunMonitorTime = 0;
            ModbusHelper.Instance.CloseConnection();
            ModbusHelper.Instance.CloseTcpConnection();
            ModbusHelper.Instance.ModbusRtuDevicePoints.Clear();   // as the system-setting screen does when the link changes
            ModbusPointDataDAL.Instance.DeleteModbusRtuPoints();
            modbus.ModbusTcpPointDataDAL.Instance.DeleteModbusTcpPoints();
            rtuSlave.Dispose();
            tcpSlave.Dispose();
            // Disposing the helper and clearing the SQLite connection pool releases handles that
            // would otherwise keep the file open and make File.Delete fail.
            SQLiteHelper.Dispose();
            SQLiteConnection.ClearAllPools();
            File.Delete(dataPath);
            SystemInfo.Instance.ProtocolVersion = protocolVersion;
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = monitorDeviceService;
        }

        private static List<ModbusDevicePointInfo> Points(string prefix, int port)
        {
            ModbusDevicePointInfo Point(string id, int fc, int address, int dataType, double factor, string formula = null) => new ModbusDevicePointInfo
            {
                Id = prefix + "_" + id, ParametersName = id, SlavedId = 1, FunctionCode = fc, RegisterAddress = address, DataType = dataType, Factor = factor,
                Formula = formula, CollectMode = 1, Ip = "127.0.0.1", Port = port, Operate = 2, ProtocolVersion = (int)ProtocolVersionEnum.Modbus,
            };
            return new List<ModbusDevicePointInfo>
            {
                Point("temp", 3, 0, 2, 10, "x-5"), Point("signed", 3, 1, 3, 1), Point("on", 1, 0, 0, 1), Point("off", 1, 1, 0, 1),
            };
        }

        /// <summary>The session database as MainWindow creates it on connect; the monitor timer has started.</summary>
        private void StartRecording()
        {
            SQLiteHelper.SetDataFilePath = dataPath;
            DatabaseUtil.CreateBaseDataModbus(true);
            // A nonzero SystemRunMonitorTime acts as the started monitor timer that the pollers'
            // stored readings depend on.
            SystemInfo.Instance.SystemRunMonitorTime = 1;
        }

        private static double? ValueOf(List<ModbusDevicePointInfo> points, string id) => points.Single(p => p.Id == id).Value;

        [Fact]
        public void ConnectReadsAnalogAndDigitalPointsOverRtuAndTcp()
        {
            // Each link finds slave 1 online.
            Assert.Equal(new List<int> { 1 }, ModbusMonitorDeviceHandler.Instance.GetOduOnlineInfo(0));
            Assert.Equal(new List<int> { 1 }, ModbusTcpMonitorDeviceHandler.Instance.GetOduOnlineInfo(0));

            var rtu = ModbusMonitorDeviceHandler.Instance.GetModbusDevicePoints();
            Assert.Equal(20, ValueOf(rtu, "rtu_temp"));   // 250 / factor 10, then the formula x-5
            // 0xFFF6 read with data type 3 comes out as -10.
            Assert.Equal(-10, ValueOf(rtu, "rtu_signed"));
            Assert.Equal(1, ValueOf(rtu, "rtu_on"));
            Assert.Equal(0, ValueOf(rtu, "rtu_off"));
            var tcp = ModbusTcpMonitorDeviceHandler.Instance.GetModbusTcpDevicePoints();
            // The TCP handler reads the same 250 as 25, 250 / 10 with no x-5 step.
            Assert.Equal(25, ValueOf(tcp, "tcp_temp"));
            Assert.Equal(-10, ValueOf(tcp, "tcp_signed"));
            Assert.Equal(1, ValueOf(tcp, "tcp_on"));
            Assert.Equal(0, ValueOf(tcp, "tcp_off"));
        }

        [Fact]
        public void RtuDigitalReadReadsASlaveWithDiscreteInputsButNoCoils()
        {
            // The same two bits as discrete inputs (FC2); the slave has no coil point.
            var points = Points("rtu", rtuSlave.Port);
            // Moves both bits from FC1 to FC2; the read reaches the slave's discrete inputs and
            // the coil values from the constructor still come back.
            points.Where(p => p.FunctionCode == 1).ToList().ForEach(p => p.FunctionCode = 2);
            // Element 1 of the result holds values keyed by point id, as doubles.
            var values = (Dictionary<string, object>)ModbusHelper.Instance.ReadDigitalValue(null, ref points)[1];
            Assert.Equal(1.0, values["rtu_on"]);
            Assert.Equal(0.0, values["rtu_off"]);
        }

        [Fact]
        public void RtuPollingSavesTheReadingsAndSendsAQueuedWrite()
        {
            StartRecording();
            var handler = ModbusMonitorDeviceHandler.Instance;
            handler.StartTxThread(false);

            // The temp point turned into a write: FC6 with 31.5.
            var write = Points("rtu", rtuSlave.Port)[0];
            write.FunctionCode = 6;
            write.Value = 31.5;
            handler.SendCommands(new List<ModbusDevicePointInfo> { write });

            // The slave's register took the written value, and the next polls stored what they read from it.
            Assert.True(SpinWait.SpinUntil(() => rtuSlave.Registers[0] == 315 &&
                SQLiteHelper.Db.Exists("select 1 from ModbusDevicePointData where Id = 'rtu_temp' and Value = 26.5") &&
                SQLiteHelper.Db.Exists("select 1 from ModbusDevicePointData where Id = 'rtu_on' and Value = 1 and SlavedId = 1"), 10000));

            // A serial-protocol handler stores the same points as one wide row per frame.
            ModbusPointDataDAL.Instance.InsertData(handler.GetModbusDevicePoints(), 7, DateTime.Now);
            using (var reader = ModbusPointDataDAL.Instance.GetModbusRtuData("{\"frames\": 7}"))
            {
                Assert.True(reader.Read());
                // The wide row has one column per point id, holding the polled 26.5.
                Assert.Equal(26.5, reader["rtu_temp"]);
            }
        }

        /// <summary>
        /// Playback onto the live point list (Modbus and V6 recordings): a point recorded with an error
        /// code, as when its type changed while recording, shows a later frame's value without the old code.
        /// </summary>
        [Fact]
        public void PlaybackClearsThePointsErrorCodeWhenALaterFrameHoldsAValue()
        {
            StartRecording();
            foreach (string name in "SYS_E0 SYS_E3 SYS_EA ODU_E1 IDU_D0 IDU_D1x IDU_C0 IDU_C1_Humidify IDU_C1_Hydraulic IDU_C1_Other MS_D8 IDU_D2_FullHeat IDU_D2_Humidify IDU_D2_Hydraulic IDU_D2_Other".Split(' '))
            {
                // Creates the V6 export tables by looking up model.v6 types by name, so both
                // playback handlers find their tables in the session database.
                DatabaseUtil.CreateExpportTable(name, typeof(model.v6.SYS_E0).Assembly.GetType("model.v6." + name), SQLiteHelper.Db);
            }
            // Frame 1 stores an error code for rtu_temp and frame 2 a number.
            ModbusPointDataDAL.Instance.InsertPointData(new Dictionary<int, object> { [1] = new Dictionary<string, object> { ["rtu_temp"] = "E1" } }, 1, DateTime.Now);
            ModbusPointDataDAL.Instance.InsertPointData(new Dictionary<int, object> { [1] = new Dictionary<string, object> { ["rtu_temp"] = 21.5 } }, 2, DateTime.Now);
            // The live point object the playback handlers update in place.
            var point = ModbusMonitorDeviceHandler.Instance.GetModbusDevicePoints().Single(p => p.Id == "rtu_temp");
            foreach (HistoricalDataService playback in new HistoricalDataService[] { HistoricalDataHandlerModbus.Instance, HistoricalDataHandlerV6.Instance })
            {
                string time = null;
                // time is passed by ref and comes back set by each LoadDataView call.
                playback.LoadDataView(1, ref time);
                Assert.Equal("E1", point.ErrorCode);
                playback.LoadDataView(2, ref time);
                // Both handlers must clear the code loaded from frame 1 when frame 2 holds a
                // value.
                Assert.True(point.ErrorCode.IsEmpty());
                Assert.Equal(21.5, point.Value);
            }
        }

        [Fact]
        public void TcpPollingSavesTheReadings()
        {
            StartRecording();
            ModbusTcpMonitorDeviceHandler.Instance.StartTxThread(false);

            // Register 250 reaches the TCP table as 25, matching the direct read above.
            Assert.True(SpinWait.SpinUntil(() =>
                SQLiteHelper.Db.Exists("select 1 from ModbusTcpDevicePointData where Id = 'tcp_temp' and Value = 25"), 10000));
        }

        [Fact]
        public void RtuOverTcpAndTcpArePolledTogether()
        {
            var messages = new List<string>();
            // Polling threads raise the message event, so additions to the list are locked.
            Action<string> onMessage = m => { lock (messages) messages.Add(m); };
            backend.util.LoggingTcpStreamResource.Instance.ModbusSerialPortMessageAction += onMessage;
            try
            {
                // MainWindow's open-port block: the RTU link is found first, then the TCP link, and both pollers start.
                Assert.Equal(new List<int> { 1 }, MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnlineInfo(0));
                Assert.Equal(new List<int> { 1 }, ModbusTcpMonitorDeviceHandler.Instance.GetOduOnlineInfo(0));
                // 300 gives 300 / 10 - 5 = 25 on RTU and 300 / 10 = 30 on TCP.
                rtuSlave.Registers[0] = tcpSlave.Registers[0] = 300;
                StartRecording();
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StartTxThread(false);
                ModbusTcpMonitorDeviceHandler.Instance.StartTxThread(false);

                // Both pollers must store their values within the same 10 s wait, which shows they
                // run together.
                Assert.True(SpinWait.SpinUntil(() =>
                    SQLiteHelper.Db.Exists("select 1 from ModbusDevicePointData where Id = 'rtu_temp' and Value = 25") &&
                    SQLiteHelper.Db.Exists("select 1 from ModbusTcpDevicePointData where Id = 'tcp_temp' and Value = 30"), 10000));
                lock (messages)
                {
                    // At least one logged frame must be marked as sent over TCP.
                    Assert.Contains(messages, m => m.Contains("TX(TCP)"));
                }
            }
            finally
            {
                // Unsubscribes so the handler does not outlive the test on the shared logging
                // singleton.
                backend.util.LoggingTcpStreamResource.Instance.ModbusSerialPortMessageAction -= onMessage;
            }
        }

        [Fact]
        public void SlaveExceptionReachesTheCallerWithTheHResultItChecks()
        {
            // ModbusHelper tells a refused address from a broken link by this HResult (its message box is not reached here).
            var rtu = Assert.ThrowsAny<Exception>(() => ModbusHelper.Instance.GetModbusSerialMaster(null, "127.0.0.1", rtuSlave.Port).ReadHoldingRegisters(1, 40, 2));
            var tcp = Assert.ThrowsAny<Exception>(() => ModbusHelper.Instance.GetModbusIpMaster("127.0.0.1", tcpSlave.Port).ReadCoils(1, 40, 1));
            // Both links must report this same HResult for a slave exception.
            Assert.Equal(-2146233088, rtu.HResult);
            Assert.Equal(-2146233088, tcp.HResult);
            Assert.Contains("exception code 2", rtu.Message);
        }

        /// <summary>
        /// FormParameterSetting's point-file import (RTU and TCP readers): a row whose access column
        /// is left blank keeps its point with no access, and the rows after it are read too.
        /// </summary>
        [Fact]
        public void PointFileImport_ARowWithoutTheAccessCellIsKeptAndTheNextRowsRead()
        {
            // Writes a workbook with a header row and two point rows, then reads it with both the
            // RTU and TCP importers.
            string file = Path.Combine(Path.GetTempPath(), "mdt-points-" + Guid.NewGuid().ToString("N") + ".xlsx");
            var book = new NPOI.XSSF.UserModel.XSSFWorkbook();
            var sheet = book.CreateSheet("points");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("SlaveId");
            for (int r = 1; r <= 2; r++)
            {
                var row = sheet.CreateRow(r);
                // Column 3 is skipped, so that cell is missing in both rows, and each row's column
                // 2 holds its row number.
                double[] numbers = { 1, 3, r, 0, 2, 10 };
                for (int c = 0; c < numbers.Length; c++) if (c != 3) row.CreateCell(c).SetCellValue(numbers[c]);
                row.CreateCell(6).SetCellValue("℃");
                row.CreateCell(7).SetCellValue("℉");
                row.CreateCell(8).SetCellValue("temp" + r);
                row.CreateCell(9).SetCellValue(0);
                row.CreateCell(10).SetCellValue(100);
                // Only row 2 gets the access cell; row 1 ends at column 10.
                if (r == 2) row.CreateCell(11).SetCellValue("RW");
            }
            using (var stream = File.Create(file)) book.Write(stream);
            try
            {
                foreach (var points in new[] { ExcelEx.ReadModbusConfigFiles(file), ExcelEx.ReadModbusTcpConfigFiles(file) })
                {
                    // The row without access reads as Operate 0 and the RW row as 2, and both rows
                    // are returned in file order.
                    Assert.Equal(new[] { "temp1 0", "temp2 2" }, points.Select(p => p.ParametersName + " " + p.Operate).ToArray());
                }
            }
            finally
            {
                // The temp workbook is deleted even when an assert fails.
                File.Delete(file);
            }
        }
    }
}
