/*
 * Runs FirmwareUpgradeHandler's upgrade flow end to end against a unit simulated on the serial
 * line. Packages are written as .bin files with a 128-byte header and a CRC-32, registered through
 * the package DAL, and turned into task rows that the handler's poller then runs. UpgradingUnit
 * answers each 0x41 request by its sub-command and records the image chunks it receives per
 * destination address, so tests can compare the loaded bytes with the source image. Every test
 * shares the handler, the DAL singletons and SystemInfo, which is why the class joins the Serial
 * collection and puts Unit back in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using backend.enums.FirmwareUpgrade;
using dal;
using handler;
using helper;
using MDT.Tests.Serial;
using model;
using Xunit;

namespace MDT.Tests.Firmware
{
    /// <summary>
    /// Firmware jobs the way the firmware screens run them: add a package from a .bin, create a
    /// task, let the handler's task poller run it against a unit played by the test.
    /// </summary>
    [Collection("Serial")]
    public class FirmwareTests : IDisposable
    {
        /// <summary>
        /// xUnit builds and disposes one instance per test, so whatever responder a test installed
        /// with Unit.Use is removed before the next test runs.
        /// </summary>
        public void Dispose() => Unit.Restore();

        /// <summary>
        /// Destination addresses that UpgradingUnit treats differently; any other address gets the
        /// normal replies.
        /// </summary>
        private const int BadUnit = 0x82;
        private const int RefusingUnit = 0x83;
        private const int ChattyUnit = 0x84;

        /// <summary>
        /// Standard reflected CRC-32: starts at 0xFFFFFFFF, uses polynomial 0xEDB88320 and
        /// complements the result, so the bytes of "123456789" give 0xCBF43926. The header and the
        /// unit's 0x03 reply both use it, so an image that arrives intact yields the same value on
        /// both sides.
        /// </summary>
        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }

        /// <summary>A .bin: 128-byte header (type 1/2, name = version) and then the image.</summary>
        private static string MakeBin(string version, byte[] image)
        {
            // Layout in the machine's byte order: ushort 1 at offset 2, ushort 2 at 4, image
            // length at 8, image CRC-32 at 12, ASCII version from 36. A version longer than 92
            // bytes makes CopyTo throw.
            var header = new byte[128];
            BitConverter.GetBytes((ushort)1).CopyTo(header, 2);
            BitConverter.GetBytes((ushort)2).CopyTo(header, 4);
            BitConverter.GetBytes((uint)image.Length).CopyTo(header, 8);
            BitConverter.GetBytes(Crc32(image)).CopyTo(header, 12);
            Encoding.ASCII.GetBytes(version).CopyTo(header, 36);
            // The temp file is named after the version, so the random versions the tests use keep
            // their files apart, and writing the same version again overwrites the file.
            string path = Path.Combine(Path.GetTempPath(), version + ".bin");
            File.WriteAllBytes(path, header.Concat(image).ToArray());
            return path;
        }

        /// <summary>FormAddFirmwarePackages' steps: header, duplicate check, copy into bin, row.</summary>
        private static FirmwarePackageEntity AddPackage(string file)
        {
            // The header is parsed from offset 0 with length 128, matching MakeBin's header size.
            FirmwareInformation info = FirmwareUpgradeHandler.Instance.GetFirmwareInformation(file, 0, 128);
            var package = new FirmwarePackageEntity
            {
                Uid = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper(),
                Main_Type = info.Unit_main_type,
                Sub_Type = info.Unit_sub_type,
                Versions = Encoding.ASCII.GetString(info.FirmwareName).Replace("\0", ""),
                Address = 0,
                Size = 128,
            };
            // A duplicate version returns null before anything is copied or stored; the refusal
            // test depends on this.
            if (FirmwarePackage_DAL.Instance.IsExistsVer(package.Versions)) return null;
            // A timestamp to the second plus the random Uid keeps two packages added in the same
            // second from sharing a file name.
            string name = DateTime.Now.ToString("yyyyMMddHHmmss") + package.Uid;
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "bin");
            // The copy overwrites, and its relative form goes into Path, which later reads join
            // back onto BaseDirectory.
            File.Copy(file, AppDomain.CurrentDomain.BaseDirectory + "bin" + @"\" + name, true);
            package.Path = @"bin\" + name;
            Assert.True(FirmwarePackage_DAL.Instance.Add(package));
            return package;
        }

        /// <summary>An immediate single-device task with its detail row, or a broadcast task without rows, as FormCreateTask stores them.</summary>
        private static FirmwareUpgradeTaskEntity AddTask(FirmwarePackageEntity package, int device, int protocol = 0, bool broadcast = false)
        {
            // Period 99, TaskStatus 0 and Enabled 1 form the row the poller picks up; the tests
            // then read TaskStatus 2 for a run that finished and 3 for a failed one.
            var task = new FirmwareUpgradeTaskEntity
            {
                Uid = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper(),
                TaskName = "t" + device, Versions = package.Versions, Period = 99, TaskStatus = 0, TaskType = 0,
                PackagesUid = package.Uid, MainType = package.Main_Type, SubType = package.Sub_Type,
                IsBroadcast = broadcast ? 1 : 0, SystemAddress = 0, DeviceAddress = device, Enabled = 1, UpgradeProtocol = protocol,
                CreateDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ModeType = FirmwareUpgradeModeTypeEnum.本地模式,
            };
            // Starts the row at UpgradeStatus 2; the wrong-CRC test later expects 1 on its row.
            var detail = new FirmwareUpgradeTaskDetailEntity
            {
                Uid = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper(), BUid = task.Uid, SystemAddress = 0,
                DeviceAddress = device, Versions = task.Versions, UpgradeStatus = 2, MainType = task.MainType, SubType = task.SubType,
            };
            // A broadcast task is stored with no detail rows, and the broadcast test later finds
            // one row per online outdoor unit.
            Assert.True(FirmwareUpgradeTask_DAL.Instance.Add(task, broadcast ? new List<FirmwareUpgradeTaskDetailEntity>() : new List<FirmwareUpgradeTaskDetailEntity> { detail }));
            return task;
        }

        /// <summary>
        /// The unit: checks each 0x41 frame's CRC-16, collects the image frames and answers every
        /// sub-command; the unit at BadUnit reports a CRC32 other than the image's, another unit's
        /// frame comes before each data reply of ChattyUnit, and the seamless request (0x14,
        /// protocol 1) and the version query (0x08) are refused (0x94, 0x88) with error 0x03.
        /// </summary>
        private static Func<byte[], byte[]> UpgradingUnit(Dictionary<int, SortedDictionary<int, byte[]>> images)
        {
            // Frames arriving from outside the 0x41 protocol, or failing the CRC-16 check, get
            // null, meaning no reply.
            return q =>
            {
                // q carries one byte before 0xAA and one after 0x55, so f[1] is the 0x41 code,
                // f[2] the destination and f[7] the sub-command; FirstSent filters use q's
                // matching indexes 2, 3 and 8.
                var f = q.Skip(1).Take(q.Length - 2).ToArray(); // AA .. 55
                // The CRC-16 covers every byte before the last three and is stored low byte first
                // in f[len-3] and f[len-2].
                if (f[1] != 0x41 || Unit.Crc16(f, f.Length - 3) != (f[f.Length - 3] | f[f.Length - 2] << 8)) return null;
                int dst = f[2];
                // One image per destination is created on first contact, so frames sent to several
                // units never mix.
                if (!images.ContainsKey(dst)) images[dst] = new SortedDictionary<int, byte[]>();
                byte[] data;
                switch (f[7])
                {
                    case 0x07: data = new byte[] { 1 }; break;
                    // Echoes the four bytes at offset 12 and appends 200.
                    case 0x01: data = f.Skip(12).Take(4).Concat(new byte[] { 200 }).ToArray(); break;
                    case 0x02:
                        // The key is the little-endian ushort in f[12..13] and f[14] gives the
                        // chunk length, so a chunk can be at most 255 bytes. The SortedDictionary
                        // keeps chunks in key order, and a resent key overwrites its earlier
                        // chunk.
                        images[dst][f[12] | f[13] << 8] = f.Skip(15).Take(f[14]).ToArray();
                        data = f.Skip(12).Take(3).ToArray();
                        if (dst == ChattyUnit) Unit.Line.AddReceiveQueue(new CommandResponse(Unit.V8(0x20, 0x01, 0x20, 0x00, 0)));
                        break;
                    case 0x03:
                        // Concatenates the chunks in key order before taking the CRC-32, so it
                        // matches the header CRC only if every chunk arrived under the right key.
                        uint crc = Crc32(images[dst].Values.SelectMany(b => b).ToArray());
                        // ~crc never equals crc, so BadUnit's reply differs from the header value
                        // on every run.
                        data = BitConverter.GetBytes(dst == BadUnit ? ~crc : crc);
                        break;
                    case 0x05: data = new byte[] { 0 }; break;
                    case 0x04: case 0x0D: data = new byte[0]; break;
                    case 0x14: case 0x08: data = new byte[] { 3 }; break;
                    default: return null;
                }
                // The reply is the 12-byte head, the data, CRC-16 and 0x55, without q's extra
                // outer bytes. For 0x07 with data {1}: 16 bytes, r[6] = 6, CRC at 13 and 14, 0x55
                // at 15.
                var r = new byte[15 + data.Length];
                // r[4] and r[5] take the request's f[2] and f[3], and r[3] stays 0.
                r[0] = 0xAA; r[1] = 0x41; r[2] = 0x80; r[4] = f[2]; r[5] = f[3]; r[6] = (byte)(data.Length + 5); r[7] = (byte)(f[7] == 0x14 || f[7] == 0x08 ? f[7] | 0x80 : f[7]);
                // Bytes 8 to 11 are echoed unchanged from the request.
                Array.Copy(f, 8, r, 8, 4);
                data.CopyTo(r, 12);
                ushort c = Unit.Crc16(r, r.Length - 3);
                r[r.Length - 3] = (byte)c; r[r.Length - 2] = (byte)(c >> 8); r[r.Length - 1] = 0x55;
                return r;
            };
        }

        /// <summary>A detail row of the task for one device, as the handler makes one per online unit.</summary>
        private static FirmwareUpgradeTaskDetailEntity Detail(FirmwareUpgradeTaskEntity task, int device)
        {
            // MainType 1 and SubType 2 are fixed, matching the type MakeBin writes.
            return new FirmwareUpgradeTaskDetailEntity
            {
                Uid = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper(), BUid = task.Uid, SystemAddress = 0,
                DeviceAddress = device, Versions = task.Versions, UpgradeStatus = 2, MainType = 1, SubType = 2,
            };
        }

        /// <summary>A data frame (0x02) for a chunk length the start reply may ask for, within the 247-byte limit.</summary>
        [Fact]
        public void DataFrame_ForA240ByteChunkCarriesTheWholeChunk()
        {
            // 240 bytes still fits the one-byte length field at f[14], which the unit uses to
            // slice the chunk.
            var chunk = Enumerable.Range(0, 240).Select(i => (byte)i).ToArray();
            var firmware = new FirmwareInformation { Unit_main_type = 1, Unit_sub_type = 2 };
            // The test asserts below that argument 5 becomes the chunk's key.
            var info = UpgradeCommandInformation.BuildUpgradeCommandInformation(ref firmware, 0, 0x81, 0x02, 5, chunk);
            var images = new Dictionary<int, SortedDictionary<int, byte[]>>();
            // NotNull shows the frame passed the CRC-16 check and was taken as sub-command 0x02;
            // the next assert shows none of the 240 bytes were cut.
            Assert.NotNull(UpgradingUnit(images)(helper.Encoder.BuildUpgradeCommand(ref info).UpgradeCommandBuffer));
            Assert.Equal(chunk, images[0x81][5]);
        }

        /// <summary>
        /// Stores a broadcast task with rows for 0x80 and 0x81, then adds a second 0x81 row through
        /// the detail DAL and expects the device list to stay the same.
        /// </summary>
        [Fact]
        public void TaskDetails_OneRowPerDeviceIsKeptAndARerunReplacesThatDevicesRow()
        {
            var task = new FirmwareUpgradeTaskEntity
            {
                Uid = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper(), TaskName = "t" + Guid.NewGuid().ToString("N"),
                Versions = "V1", Period = 99, TaskStatus = 0, TaskType = 0, PackagesUid = "", MainType = 1, SubType = 2,
                IsBroadcast = 1, SystemAddress = 0, DeviceAddress = 255, Enabled = 1,
                CreateDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ModeType = FirmwareUpgradeModeTypeEnum.本地模式,
            };
            // The task is deleted in finally, so a failed assert leaves no row behind for later
            // tests.
            try
            {
                Assert.True(FirmwareUpgradeTask_DAL.Instance.Add(task, new List<FirmwareUpgradeTaskDetailEntity> { Detail(task, 0x80), Detail(task, 0x81) }));
                Func<int[]> devices = () => FirmwareUpgradeTaskDetail_DAL.Instance.QueryData(util.JsonUtil.ToJson(new { BUid = task.Uid }))
                    .Select(d => d.DeviceAddress).OrderBy(d => d).ToArray();
                Assert.Equal(new[] { 0x80, 0x81 }, devices());

                // The second 0x81 row has a new Uid, yet the list stays {0x80, 0x81}, so Add
                // replaces by device rather than appending.
                Assert.True(FirmwareUpgradeTaskDetail_DAL.Instance.Add(Detail(task, 0x81)));
                Assert.Equal(new[] { 0x80, 0x81 }, devices());
            }
            finally
            {
                FirmwareUpgradeTask_DAL.Instance.Delete(task.Uid);
            }
        }

        [Fact]
        public void AddPackage_StoresTheHeadersTypeVersionAndRefusesTheSameVersion()
        {
            // The responder never answers, so nothing that reaches the serial line gets a reply.
            Unit.Use(q => null);
            string version = "V" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string file = MakeBin(version, new byte[300]);

            var package = AddPackage(file);
            var row = FirmwarePackage_DAL.Instance.QueryDatas().Single(p => p.Uid == package.Uid);
            Assert.Equal(version, row.Versions);
            Assert.Equal(1, Convert.ToInt32(row.Main_Type));
            Assert.Equal(2, Convert.ToInt32(row.Sub_Type));
            // Parsing the stored copy again gives 300 content bytes, so the header length and the
            // copied file agree.
            Assert.Equal(300, FirmwareUpgradeHandler.Instance.GetFirmwareInformation(AppDomain.CurrentDomain.BaseDirectory + row.Path, 0, 128).FirmwareContent.Length);
            // Same file, same version: IsExistsVer makes AddPackage return null.
            Assert.Null(AddPackage(file));
        }

        [Fact]
        public void RunTasks_MissingPackageFails_BroadcastRowsHoldTheOutdoorAddresses_GoodUnitReaches100AndSuccess_WrongCrc32FailsWithRemark_RefusedSeamlessRequestStopsBeforeStart()
        {
            var images = new Dictionary<int, SortedDictionary<int, byte[]>>();
            // images collects what each destination receives during the whole poller run.
            var unit = Unit.Use(UpgradingUnit(images));
            // System address 0, the port name and OSPMonitorDeviceHandler with outdoor units 0 and
            // 2 online set up what the handler reads for these tasks.
            SystemInfo.Instance.SystemAddress = 0;
            SystemInfo.Instance.PracticalPortName = "ttyUNIT";
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = OSPMonitorDeviceHandler.Instance;
            OSPMonitorDeviceHandler.Instance.ClearOldData();
            OSPMonitorDeviceHandler.Instance.SetOduOnlineLists(new List<int> { 0, 2 });
            // i * 7 wraps when cast to byte; i = 37 gives 259, stored as 3.
            var image = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();
            var package = AddPackage(MakeBin("V" + Guid.NewGuid().ToString("N").Substring(0, 8), image));
            var gone = AddPackage(MakeBin("V" + Guid.NewGuid().ToString("N").Substring(0, 8), image));
            // The gone package keeps its row while its file is deleted, so its tasks cannot load
            // an image.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + gone.Path);
            // Tasks are stored in this order: missing file, broadcast, wrong CRC, refused seamless
            // request, then the good one.
            var missing = AddTask(gone, 0x81);
            var broadcast = AddTask(gone, 255, broadcast: true);
            var bad = AddTask(package, BadUnit);
            var refused = AddTask(package, RefusingUnit, protocol: 1);
            var good = AddTask(package, 0x81);
            var handler = FirmwareUpgradeHandler.Instance;
            handler.StartUpgradeFirmware();
            try
            {
                // The good task is stored last, so by the time it reaches TaskStatus 2 the asserts
                // below expect the earlier tasks to have run too; the wait is capped at 120000 ms.
                Assert.True(Unit.WaitFor(() => Convert.ToInt32(FirmwareUpgradeTask_DAL.Instance.QueryData(util.JsonUtil.ToJson(new { Uid = good.Uid })).TaskStatus) == 2, 120000));

                // The chunks joined in key order at 0x81 must equal the 300-byte image exactly.
                Assert.Equal(image, images[0x81].Values.SelectMany(b => b).ToArray());
                var detail = FirmwareUpgradeTaskDetail_DAL.Instance.QueryData(util.JsonUtil.ToJson(new { BUid = good.Uid })).Single();
                Assert.Equal(100, detail.Progress);
                // The detail screen's status query (0x05) then records the unit's success.
                var status = FirmwareUpgradeStatusEnum.升级进行中;
                // The unit answers 0x05 with 0, and the asserts require a true return and status
                // 升级成功.
                Assert.True(handler.UpgradeStatusQuery(new FirmwareUpgradeTaskEntity { Uid = good.Uid, SystemAddress = 0, DeviceAddress = 0x81 }, new FirmwareInformation { Unit_main_type = 1, Unit_sub_type = 2 }, ref status));
                Assert.Equal(FirmwareUpgradeStatusEnum.升级成功, status);

                var failed = FirmwareUpgradeTask_DAL.Instance.QueryData(util.JsonUtil.ToJson(new { Uid = bad.Uid }));
                Assert.Equal(3, Convert.ToInt32(failed.TaskStatus));
                Assert.Equal("upgrade load data finish crc32 error", failed.Remark);
                Assert.Equal(1, Convert.ToInt32(FirmwareUpgradeTaskDetail_DAL.Instance.QueryData(util.JsonUtil.ToJson(new { BUid = bad.Uid })).Single().UpgradeStatus));
                // After the CRC-32 mismatch, a 0x0D frame to BadUnit must have been sent.
                Assert.NotNull(unit.FirstSent(q => q.Length > 9 && q[2] == 0x41 && q[3] == BadUnit && q[8] == 0x0D));

                // The protocol 1 task whose unit refuses the seamless request fails there; no start (0x01) follows.
                Assert.Equal(3, Convert.ToInt32(FirmwareUpgradeTask_DAL.Instance.QueryData(util.JsonUtil.ToJson(new { Uid = refused.Uid })).TaskStatus));
                Assert.NotNull(unit.FirstSent(q => q.Length > 9 && q[2] == 0x41 && q[3] == RefusingUnit && q[8] == 0x14));
                Assert.Null(unit.FirstSent(q => q.Length > 9 && q[2] == 0x41 && q[3] == RefusingUnit && q[8] == 0x01));

                // The task whose package file is gone fails first; the two tasks after it ran (above).
                failed = FirmwareUpgradeTask_DAL.Instance.QueryData(util.JsonUtil.ToJson(new { Uid = missing.Uid }));
                Assert.Equal(3, Convert.ToInt32(failed.TaskStatus));
                Assert.Equal("The upgrade package could not be resolved", failed.Remark);

                // The broadcast task's rows, one per online outdoor unit, hold 0x81 plus the online index.
                Assert.Equal(new[] { 0x81, 0x83 }, FirmwareUpgradeTaskDetail_DAL.Instance.QueryData(util.JsonUtil.ToJson(new { BUid = broadcast.Uid }))
                    .Select(d => d.DeviceAddress).OrderBy(d => d).ToArray());
            }
            finally
            {
                // Cancel and stop run even after a failed assert, so the poller does not keep
                // running tasks during later tests.
                handler.CancelTask();
                handler.StopUpgradeFirmware();
                OSPMonitorDeviceHandler.Instance.ClearOldData();
            }
        }

        /// <summary>A monitor that counts the polling starts.</summary>
        private sealed class CountingMonitor : OSPMonitorDeviceHandler
        {
            public int Starts;
            /// <summary>
            /// Only counts calls and starts no polling, so the test sees how often the handler asks
            /// for polling to resume.
            /// </summary>
            public override void StartTxThread(bool r = false) { Starts++; }
        }

        /// <summary>The firmware screen's version query of the outdoor units starts polling again also when a unit refuses it.</summary>
        [Fact]
        public void VersionQuery_RefusedByTheUnit_StartsPollingAgain()
        {
            // This unit answers 0x08 with 0x88 and error 3.
            Unit.Use(UpgradingUnit(new Dictionary<int, SortedDictionary<int, byte[]>>()));
            SystemInfo.Instance.SystemAddress = 0;
            var monitor = new CountingMonitor();
            monitor.SetOduOnlineLists(new List<int> { 0 });
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = monitor;

            // The refused query yields an empty version list, and the handler still asks the
            // monitor to restart polling exactly once.
            Assert.Empty(FirmwareUpgradeHandler.Instance.GetDeviceVerisons(DeviceTypeEnum.ODU, 1, 2));
            Assert.Equal(1, monitor.Starts);
        }

        /// <summary>
        /// The data stage (0x02) on its own, with the cancel source a run of the task poller sets: a
        /// frame of another unit before a reply is passed over and the whole image is loaded.
        /// </summary>
        [Fact]
        public void LoadData_OtherUnitsFrameBeforeTheReplyIsPassedOver()
        {
            var images = new Dictionary<int, SortedDictionary<int, byte[]>>();
            Unit.Use(UpgradingUnit(images));
            var handler = FirmwareUpgradeHandler.Instance;
            // Writes the private field by name; if the field is renamed, GetField returns null and
            // SetValue throws a NullReferenceException before the test starts.
            typeof(FirmwareUpgradeHandler).GetField("tokenSource", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(handler, new CancellationTokenSource());
            var image = Enumerable.Range(0, 300).Select(i => (byte)(i * 3)).ToArray();
            var firmware = new FirmwareInformation { Unit_main_type = 1, Unit_sub_type = 2, FirmwareContent = image };
            // ChattyUnit makes the unit queue an extra frame before every data reply.
            var task = new FirmwareUpgradeTaskEntity { Uid = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper(), SystemAddress = 0, DeviceAddress = ChattyUnit };

            // Loads the image at 128 with 0 as the last argument; the assert below then checks
            // that every byte reached the unit despite the extra frames.
            Assert.True(handler.UpgradeLoadData(task, firmware, 128, 0));
            Assert.Equal(image, images[ChattyUnit].Values.SelectMany(b => b).ToArray());
        }
    }
}
