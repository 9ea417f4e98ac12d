/*
 * Shared Modbus TCP logging wrapper that behaves the same way as LoggingStreamResource, with its
 * own instance and its own receive buffer. It passes calls to Inner, turns frames into hex, and
 * collects received bytes until the next transmit. It then publishes the RX line and the TX line,
 * in that order, through the Instance's ModbusSerialPortMessageAction and the debug log. Inner
 * must be set before use.
 */
using frontend;
using log4net;
using Modbus.IO;
using System;
using System.Windows;

namespace backend.util
{
    public class LoggingTcpStreamResource : IStreamResource
    {
        private IStreamResource _inner;
        string receive_buffer = null;
        public event Action<string> ModbusSerialPortMessageAction;
        public IStreamResource Inner
        { 
            set => _inner = value; 
            get => _inner; 
        }
        static readonly ILog log = LogManager.GetLogger("LoggingTcpStreamResource");
        private static LoggingTcpStreamResource _instance;
        private static readonly object _Lock = new object();
        /// <summary>
        /// Double-checked locking gives one wrapper for the whole process, which is independent of
        /// the RTU wrapper's singleton.
        /// </summary>
        public static LoggingTcpStreamResource Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_Lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new LoggingTcpStreamResource();
                        }
                    }
                }
                return _instance;
            }
        }
        public int InfiniteTimeout => _inner.InfiniteTimeout;

        public int ReadTimeout { get => _inner.ReadTimeout; set => _inner.ReadTimeout = value; }
        public int WriteTimeout { get => _inner.WriteTimeout; set => _inner.WriteTimeout = value; }

        public void DiscardInBuffer()
        {
            _inner.DiscardInBuffer();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            // Bytes are recorded only when the inner read returns data.
            int read = _inner.Read(buffer, offset, count);
            if (read > 0)
            {
                Dump("RX(TCP)", buffer, offset, read);
            }
            return read;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (count > 0)
            {
                // The frame is logged before it is sent, so a failed send still appears in the
                // trace.
                Dump("TX(TCP)", buffer, offset, count);
            }
            _inner.Write(buffer, offset, count);
        }

        public void Dispose() => _inner.Dispose();

        private void Dump(string direction, byte[] buffer, int offset, int count)
        {
            var slice = new byte[count];
            Buffer.BlockCopy(buffer, offset, slice, 0, count);
            string hex = BitConverter.ToString(slice).Replace("-", " ");
            if (direction.Equals("RX(TCP)"))
            {
                if (receive_buffer == null)
                {
                    // Both branches append the hex followed by a space, so consecutive reads join
                    // into a single RX entry.
                    receive_buffer += hex + " ";
                }
                else
                {
                    receive_buffer += hex + " ";
                }
            }
            if (direction.Equals("TX(TCP)"))
            {
                if (!string.IsNullOrEmpty(receive_buffer))
                {
                    // The RX text is published through Instance's event, followed by the TX frame.
                    // Clearing the buffer starts the next exchange with it empty.
                    Instance.ModbusSerialPortMessageAction?.Invoke($"[{DateTime.Now:HH:mm:ss.fff}] RX(TCP): {receive_buffer}");
                    log.DebugFormat("The modbus serial received RX: {0}", receive_buffer);
                    receive_buffer = null;
                }
                Instance.ModbusSerialPortMessageAction?.Invoke($"[{DateTime.Now:HH:mm:ss.fff}] {direction}: {hex}");
                log.DebugFormat("The modbus serial received TX: {0}", hex);
            }
            
        }
    }

}
