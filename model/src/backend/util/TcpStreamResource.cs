/*
 * Adapts a connected TcpClient to the Modbus IStreamResource interface, using the client's
 * NetworkStream. The constructor requires a live connection and gets the stream once. Read and
 * Write refuse to run after disposal, and DiscardInBuffer drains only what has already arrived.
 * Dispose releases the stream and the client once and ignores errors while doing so.
 */
using Modbus.IO;
using System;
using System.Net.Sockets;

namespace backend.util
{
    public class TcpStreamResource : IStreamResource
    {
        private readonly TcpClient _tcpClient;
        private readonly NetworkStream _stream;

        private bool _disposed;
        public TcpStreamResource(TcpClient tcpClient)
        {
            _tcpClient = tcpClient ?? throw new ArgumentNullException(nameof(tcpClient));
            // GetStream needs a connected client, so this is checked first and an unconnected
            // client fails with InvalidOperationException.
            if (!_tcpClient.Connected)
            {
                throw new InvalidOperationException("TcpClient not connected");
            }

            _stream = _tcpClient.GetStream();
        }

        public int InfiniteTimeout => -1;

        public int ReadTimeout
        {
            get => _stream.ReadTimeout;
            // Timeouts are in milliseconds and apply to the NetworkStream.
            set => _stream.ReadTimeout = value;
        }
        public int WriteTimeout
        {
            get => _stream.WriteTimeout;
            set => _stream.WriteTimeout = value;
        }
        public int Read(byte[] buffer, int offset, int count)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(TcpStreamResource));
            }
            return _stream.Read(buffer, offset, count);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(TcpStreamResource));
            }

            _stream.Write(buffer, offset, count);
        }

        public void DiscardInBuffer()
        {
            if (_disposed) return;

            // Disposed or disconnected resources have nothing to drain, so the method returns
            // quietly instead of throwing.
            if (!_tcpClient.Connected) return;

            // Only bytes already reported by Available are read, so this loop never blocks. For
            // example, 600 pending bytes are read as 256, 256 and then 88.
            byte[] temp = new byte[256];
            while (_tcpClient.Available > 0)
            {
                int toRead = Math.Min(_tcpClient.Available, temp.Length);
                _ = _stream.Read(temp, 0, toRead);
            }
        }

        public void Dispose()
        {
            if (_disposed) return;
            // The flag is set first, so a second Dispose returns at once and later Read or Write
            // calls throw ObjectDisposedException.
            _disposed = true;
            try
            {
                // Errors from disposing the stream or closing the client are swallowed, so
                // disposal always finishes.
                _stream?.Dispose();
            }
            catch { }
            try
            {
                _tcpClient?.Close();
            }
            catch { }
        }
    }

}
