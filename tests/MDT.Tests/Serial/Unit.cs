using System;
using System.Collections.Generic;
using System.Threading;
using backend.service;
using model;

namespace MDT.Tests.Serial
{
    /// <summary>
    /// The serial line with a unit played by the test: it takes the frames the project's service
    /// queues for sending (as its send thread does) and hands the unit's answer to the receive
    /// queue (as its receive path does). Reply returns null for "no answer".
    /// </summary>
    public sealed class Unit : SerialPortServiceBaseImpl
    {
        public static readonly Unit Line = new Unit();
        public Func<byte[], byte[]> Reply = f => null;
        public readonly List<byte[]> Sent = new List<byte[]>();

        private Unit()
        {
            new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(1);
                    byte[] frame = null;
                    // Each queue under its own lock, as the service's send thread takes them.
                    lock (sendControlQueue) if (sendControlQueue.Count > 0) frame = sendControlQueue.Dequeue();
                    if (frame == null) lock (sendQueryQueue) if (sendQueryQueue.Count > 0) frame = sendQueryQueue.Dequeue();
                    if (frame == null) lock (sendControlJsonQueue) if (sendControlJsonQueue.Count > 0) sendControlJsonQueue.Dequeue();
                    if (frame == null) continue;
                    lock (Sent) Sent.Add(frame);
                    byte[] answer = null;
                    try { answer = Reply(frame); } catch (Exception) { }
                    if (answer != null) AddReceiveQueue(new CommandResponse(answer));
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Installs the line with a fresh unit behaviour.</summary>
        public static Unit Use(Func<byte[], byte[]> reply)
        {
            SerialPortServiceImpl.Instance.SetSerialPortService = Line;
            Line.Reply = reply;
            lock (Line.Sent) Line.Sent.Clear();
            return Line;
        }

        /// <summary>Puts back the defaults the other tests expect: the main line, V8 and its handler.</summary>
        public static void Restore()
        {
            SerialPortServiceImpl.Instance.SetSerialPortService = service.SerialPortServiceHandler.Instance;
            handler.MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = handler.V8MonitorDeviceHandler.Instance;
            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;
            SystemInfo.Instance.SystemAddress = -1;
            SystemInfo.Instance.PollTimeOut = 2000;
        }

        public byte[] FirstSent(Func<byte[], bool> match)
        {
            lock (Sent) return Sent.Find(f => match(f));
        }

        /// <summary>Two's complement of the byte sum over frame[from..to] (the V6/V4/C0 checksum).</summary>
        public static byte Sum(byte[] frame, int from, int to)
        {
            byte s = 0;
            for (int i = from; i <= to; i++) s += frame[i];
            return (byte)(~s + 1);
        }

        /// <summary>CRC-16/MODBUS (reflected 0xA001, init 0xFFFF), the assumed V8/0x41 CRC.</summary>
        public static ushort Crc16(byte[] data, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int b = 0; b < 8; b++) crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        /// <summary>A V8 frame AA cmd dst dstType src srcType L page data.. crcLo crcHi 55.</summary>
        public static byte[] V8(byte cmd, byte src, byte srcType, byte page, params byte[] data)
        {
            var f = new byte[data.Length + 11];
            f[0] = 0xAA; f[1] = cmd; f[2] = 0x00; f[3] = 0xF0; f[4] = src; f[5] = srcType;
            f[6] = (byte)(data.Length + 1); f[7] = page;
            Array.Copy(data, 0, f, 8, data.Length);
            ushort crc = Crc16(f, f.Length - 3);
            f[f.Length - 3] = (byte)crc; f[f.Length - 2] = (byte)(crc >> 8); f[f.Length - 1] = 0x55;
            return f;
        }

        public static bool WaitFor(Func<bool> done, int ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                try { if (done()) return true; } catch (Exception) { }
                Thread.Sleep(50);
            }
            return false;
        }
    }
}
