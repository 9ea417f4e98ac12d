// Stand-in for the Modbus master library (not served here): the transport the project's
// stream resources (serial port, TCP socket, logging wrappers) implement.
using System;

namespace Modbus.IO
{
    public interface IStreamResource : IDisposable
    {
        int InfiniteTimeout { get; }

        int ReadTimeout { get; set; }

        int WriteTimeout { get; set; }

        void DiscardInBuffer();

        int Read(byte[] buffer, int offset, int count);

        void Write(byte[] buffer, int offset, int count);
    }

    /// <summary>The master's transport; its timeouts are those of the stream resource.</summary>
    public class ModbusTransport : IDisposable
    {
        internal ModbusTransport(IStreamResource streamResource)
        {
            StreamResource = streamResource ?? throw new ArgumentNullException(nameof(streamResource));
        }

        internal IStreamResource StreamResource { get; }

        public int ReadTimeout
        {
            get => StreamResource.ReadTimeout;
            set => StreamResource.ReadTimeout = value;
        }

        public int WriteTimeout
        {
            get => StreamResource.WriteTimeout;
            set => StreamResource.WriteTimeout = value;
        }

        /// <summary>Reads exactly count bytes; the stream's own timeout and I/O exceptions pass through.</summary>
        internal byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = StreamResource.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    throw new System.IO.IOException("The connection was closed before the whole Modbus response arrived.");
                }
                read += n;
            }
            return buffer;
        }

        public void Dispose() => StreamResource.Dispose();
    }
}
