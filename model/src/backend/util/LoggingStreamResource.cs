/*
 * Shared wrapper that logs Modbus RTU traffic around an inner stream. Every read and write goes to
 * Inner, and the bytes are turned into space-separated hex. Received bytes are collected in
 * receive_buffer and reported only when the next transmit happens, so each RX line appears just
 * before the TX line that follows it. Inner has to be set before any member that uses it is
 * called. Lines are published through ModbusSerialPortMessageAction and the debug log, on
 * whichever thread calls Read or Write.
 */
using backend.util;
using frontend;
using log4net;
using Modbus.IO;
using System;
using System.Windows;

namespace backend.util
{
    public class LoggingStreamResource : IStreamResource
    {
        private IStreamResource _inner;
        string receive_buffer = null;
        public event Action<string> ModbusSerialPortMessageAction;
        public IStreamResource Inner
        { 
            set => _inner = value; 
            get => _inner; 
        }
        static readonly ILog log = LogManager.GetLogger("LoggingStreamResource");
        private static LoggingStreamResource _instance;
        private static readonly object _Lock = new object();
        /// <summary>
        /// Double-checked locking creates exactly one instance even when several threads access it
        /// at the same time.
        /// </summary>
        public static LoggingStreamResource Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_Lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new LoggingStreamResource();
                        }
                    }   
                }
                return _instance;
            }
        }
        /// <summary>
        /// These members pass straight through to Inner, so they throw NullReferenceException if it
        /// has not been set.
        /// </summary>
        public int InfiniteTimeout => _inner.InfiniteTimeout;

        public int ReadTimeout { get => _inner.ReadTimeout; set => _inner.ReadTimeout = value; }
        public int WriteTimeout { get => _inner.WriteTimeout; set => _inner.WriteTimeout = value; }

        public void DiscardInBuffer()
        {
            _inner.DiscardInBuffer();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            // Only reads that return bytes are recorded. The exact count read is logged, not the
            // requested count.
            int read = _inner.Read(buffer, offset, count);
            if (read > 0)
            {
                Dump("RX(RTU)", buffer, offset, read);
            }
            return read;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            // The frame is logged before the inner write, so it still appears if the write then
            // throws.
            if (count > 0)
            {
                Dump("TX(RTU)", buffer, offset, count);
            }
            _inner.Write(buffer, offset, count);
        }

        public void Dispose() => _inner.Dispose();

        private void Dump(string direction, byte[] buffer, int offset, int count)
        {
            var slice = new byte[count];
            Buffer.BlockCopy(buffer, offset, slice, 0, count);
            // For example, bytes 0x01 0x03 become "01 03".
            string hex = BitConverter.ToString(slice).Replace("-", " ");
            if (direction.Equals("RX(RTU)"))
            {
                if (receive_buffer == null)
                {
                    // Both branches append the hex and a trailing space. A reply that arrives over
                    // several reads therefore builds up, for example "01 03 " followed by "02 00
                    // 64 ".
                    receive_buffer += hex+" ";
                }
                else
                {
                    receive_buffer += hex + " ";
                }
            }
            if (direction.Equals("TX(RTU)"))
            {
                // Any pending RX text is published first and then cleared. The published line
                // looks like [12:00:00.123] RX(RTU): 01 03 ….
                if (!string.IsNullOrEmpty(receive_buffer))
                {
                    ModbusSerialPortMessageAction?.Invoke($"[{DateTime.Now:HH:mm:ss.fff}] RX(RTU): {receive_buffer}");
                    log.DebugFormat("The modbus serial received RX: {0}", receive_buffer);
                    receive_buffer = null;
                }
                ModbusSerialPortMessageAction?.Invoke($"[{DateTime.Now:HH:mm:ss.fff}] {direction}: {hex}");
                log.DebugFormat("The modbus serial received TX: {0}", hex);
            }
            
        }
    }

}
