/*
 * Tests the V8 indoor remote-control path against the fake unit from Unit, and the byte split of a
 * merged control entry. The control test encodes power and mode into command 23 page 1, sends the
 * frame on the control queue and saves one record row per parameter. It then checks the exact
 * bytes the unit received and the record count. The Serial collection keeps it from running
 * alongside other tests that share the fake line, and Dispose restores the line through
 * Unit.Restore.
 */
using System;
using backend.dal;
using helper;
using model;
using util;
using Xunit;

namespace MDT.Tests.Serial
{
    [Collection("Serial")]
    public class ControlTests : IDisposable
    {
        public void Dispose() => Unit.Restore();

        /// <summary>
        /// The indoor remote control's V8 power/mode group (HomeControll): 23 page 1 built from the
        /// Command_23_1 layout, sent on the control queue, one record row per parameter.
        /// </summary>
        [Fact]
        public void IduRemoteControl_PowerOnCool_FrameOnTheLineAndRecordRows()
        {
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;
            SystemInfo.Instance.SystemAddress = 0;
            // The fake unit answers no query; the test only inspects what was sent.
            var unit = Unit.Use(q => null);
            MonitorTests.NewRecording(ProtocolVersionEnum.V8);
            DeviceParameterConfigHandler.Init(ProtocolVersionEnum.V8);
            var group = DeviceParameterConfigHandler.GetDevParamObjList("23_1");
            var power = group.Find(o => o.name == "开关机");
            var mode = group.Find(o => o.name == "模式");

            byte[] tx = new byte[128];
            // The frame carries start byte 0xAA, the command byte for key "23", device address 5
            // (matching the records saved below), data length 3 at index 6, page 1 at index 7 and
            // a 0 at index 8.
            tx[0] = 0xAA; tx[1] = CommandCheckHelper.GetCMDFromKey("23"); tx[2] = 5; tx[3] = 0; tx[6] = 3; tx[7] = 1; tx[8] = 0x00;
            // Power value 1 and mode value 2 are placed at their parameters' bit offsets in byte
            // 9; together they give the 0x42 expected on the line.
            Encoder.GetByteValue(tx, 1, 9, power.bitofs, power.bitnum);
            Encoder.GetByteValue(tx, 2, 9, mode.bitofs, mode.bitnum);
            // The frame length is tx[6] + 7, which is 10 for the three data bytes.
            backend.service.SerialPortServiceImpl.Instance.SerialPortService.SendCommand(Encoder.SetupCotent(tx, tx[6] + 7).Buffer, true);
            foreach (var p in new[] { power, mode })
            {
                DeviceControlRecordDAL.Instance.Save(new DeviceControlRecordInfo { CommandName = p.name, CommandType = "本地控制", DeviceType = "IDU", SystemAddress = 0, DeviceAddress = 5, CreateDateTime = DateTime.Now });
            }

            Assert.True(Unit.WaitFor(() => unit.FirstSent(f => f[2] == 0x23) != null));
            byte[] frame = unit.FirstSent(f => f[2] == 0x23);
            // On the line, 0xFE precedes the frame. The CRC over the 10 frame bytes from index 1
            // follows at indexes 11–12, low byte first, and 0x55 ends it.
            Assert.Equal(new byte[] { 0xFE, 0xAA, 0x23, 5, 0, 0, 0, 3, 1, 0x00, 0x42 }, frame.Slice(11));
            ushort crc = Unit.Crc16(frame.Slice(11, 1), 10);
            Assert.Equal(new byte[] { (byte)crc, (byte)(crc >> 8), 0x55 }, new[] { frame[11], frame[12], frame[13] });
            Assert.Equal(2, SQLiteHelper.Db.GetTable("select * from DeviceControlRecordInfo where DeviceAddress=5 and CommandName in ('开关机','模式')").Rows.Count);
        }
    }

    public class ControlValueTests
    {
        /// <summary>
        /// A control entry merged from five byte parameters: the value set on it goes out most
        /// significant byte first, and the byte above an int's four is 0.
        /// </summary>
        [Fact]
        public void ValueSetOnAFiveByteEntry_SplitsMostSignificantFirstWithLeadingZero()
        {
            var entry = new ControlDeviceConfigData(new DeviceCommandParameterInformation { addr = 9 }, "2B_1", 0x2B);
            for (int a = 10; a <= 13; a++) entry.AddDevParamDbObject(new DeviceCommandParameterInformation { addr = a });

            // 0x01020304 fills entries addr 9 to 13 as 0, 1, 2, 3, 4: the fifth, most significant
            // byte has no int byte above it, so it is 0.
            entry.OnValueSet(0x01020304);

            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, entry.myDev_list.ConvertAll(d => d.valueToSet).ToArray());
        }
    }

    internal static class Bytes
    {
        /// <summary>
        /// Copies count bytes starting at from; Array.Copy throws if the range runs past the
        /// array's end.
        /// </summary>
        public static byte[] Slice(this byte[] b, int count, int from = 0)
        {
            var r = new byte[count];
            Array.Copy(b, from, r, 0, count);
            return r;
        }
    }
}
