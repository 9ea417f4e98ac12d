/*
 * Adapts an already created SerialPort to the Modbus IStreamResource interface. Reads, writes,
 * timeouts and buffer discards go straight to the port, and disposing the adapter disposes the
 * port as well.
 */
using Modbus.IO;
using System;
using System.IO.Ports;

namespace backend.util
{
    public class SerialPortStreamResource : IStreamResource
    {
        private readonly SerialPort _serialPort;

        public SerialPortStreamResource(SerialPort serialPort)
        {
            // A null port is rejected here, so every other member can use _serialPort without
            // checking it.
            _serialPort = serialPort ?? throw new ArgumentNullException(nameof(serialPort));
        }

        /// <summary>
        /// -1 matches SerialPort.InfiniteTimeout, which means no timeout.
        /// </summary>
        public int InfiniteTimeout => -1;

        public int ReadTimeout
        {
            get => _serialPort.ReadTimeout;
            set => _serialPort.ReadTimeout = value;
        }

        public int WriteTimeout
        {
            get => _serialPort.WriteTimeout;
            set => _serialPort.WriteTimeout = value;
        }

        public void DiscardInBuffer()
        {
            _serialPort.DiscardInBuffer();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            return _serialPort.Read(buffer, offset, count);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            _serialPort.Write(buffer, offset, count);
        }

        public void Dispose()
        {
            // The adapter takes ownership of the port, so the port is closed and released here as
            // well.
            _serialPort?.Dispose();
        }
    }

}
