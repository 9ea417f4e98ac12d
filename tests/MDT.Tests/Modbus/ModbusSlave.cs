/*
 * Runs a Modbus slave on the loopback interface for the tests, speaking either Modbus TCP or RTU
 * frames carried over TCP. The constructor starts listening and spawns an accept thread, and each
 * accepted client gets its own background thread running Serve. Serve cuts the request PDU out of
 * the frame and hands it to Answer, then wraps the answer in the same framing. Answer reads or
 * writes the shared Registers and Coils maps under a lock, so tests can seed them before
 * connecting and inspect them afterwards. Dispose stops the listener, which ends the accept loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MDT.Tests.Modbus
{
    /// <summary>
    /// A Modbus slave on 127.0.0.1 for the tests, speaking Modbus TCP (MBAP) or RTU frames over TCP.
    /// Answers are computed from the request and the register map; an address outside the map gets
    /// exception code 2.
    /// </summary>
    internal sealed class ModbusSlave : IDisposable
    {
        /// <summary>
        /// Port 0 lets the operating system pick a free port; Port reads the chosen one back, which
        /// only works after Start has run in the constructor.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly bool rtu;

        public ModbusSlave(bool rtu)
        {
            this.rtu = rtu;
            listener.Start();
            // Background threads do not keep the test process alive once the run ends.
            new Thread(Accept) { IsBackground = true }.Start();
        }

        /// <summary>Holding and input registers (function codes 3, 4, 6, 16).</summary>
        public Dictionary<int, ushort> Registers { get; } = new Dictionary<int, ushort>();

        /// <summary>Coils and discrete inputs (function codes 1, 2, 5, 15).</summary>
        public Dictionary<int, bool> Coils { get; } = new Dictionary<int, bool>();

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Dispose() => listener.Stop();

        /// <summary>
        /// The loop ends when Dispose stops the listener and AcceptTcpClient throws SocketException
        /// or ObjectDisposedException; those exceptions are swallowed here.
        /// </summary>
        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        if (rtu)
                        {
                            // The first seven bytes are the unit id, function code, two address
                            // bytes and two quantity or value bytes, plus one more byte. For 15
                            // and 16 that extra byte is the data byte count, so the rest of the
                            // frame is that count plus 2 CRC bytes; for a 16 writing two
                            // registers, head[6] = 4 and 6 more bytes are read. For the other
                            // functions the extra byte is already the first CRC byte, so only 1
                            // more byte is read.
                            byte[] head = Read(stream, 7);
                            byte[] rest = Read(stream, head[1] == 15 || head[1] == 16 ? head[6] + 2 : 1);
                            byte[] frame = Join(head, rest);
                            // length counts everything before the two CRC bytes; the CRC is
                            // compared low byte first.
                            int length = frame.Length - 2;
                            if (helper.CRC.CheckSumCrc16(frame, length) != (frame[length] | frame[length + 1] << 8))
                            {
                                // A frame whose CRC does not match gets no reply at all.
                                continue;
                            }
                            // The PDU is the frame without the leading unit id and the trailing
                            // CRC.
                            byte[] pdu = new byte[length - 1];
                            Array.Copy(frame, 1, pdu, 0, pdu.Length);
                            // The reply echoes the request's unit id, then carries the answer PDU
                            // and a CRC computed over both, appended low byte first.
                            byte[] reply = Join(new[] { frame[0] }, Answer(pdu));
                            ushort crc = helper.CRC.CheckSumCrc16(reply, reply.Length);
                            reply = Join(reply, new[] { (byte)crc, (byte)(crc >> 8) });
                            stream.Write(reply, 0, reply.Length);
                        }
                        else
                        {
                            // The MBAP header is six bytes, and its last two give the count of
                            // bytes that follow, namely the unit id plus the PDU; body[0] is the
                            // unit id.
                            byte[] header = Read(stream, 6);
                            byte[] body = Read(stream, header[4] << 8 | header[5]);
                            byte[] pdu = new byte[body.Length - 1];
                            Array.Copy(body, 1, pdu, 0, pdu.Length);
                            byte[] answer = Answer(pdu);
                            // The request header is reused, so the transaction and protocol ids
                            // are echoed back. Only the length is rewritten, to the answer length
                            // plus one for the unit id.
                            header[4] = (byte)((answer.Length + 1) >> 8);
                            header[5] = (byte)(answer.Length + 1);
                            byte[] reply = Join(Join(header, new[] { body[0] }), answer);
                            stream.Write(reply, 0, reply.Length);
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Bytes 1–2 of the PDU are the start address, and bytes 3–4 are the quantity, or the
        /// single value for 5 and 6. Every addressed key must exist in the relevant map, otherwise
        /// the reply is exception code 2 with the function code's high bit set. Reads and writes go
        /// to Coils for 1, 2, 5 and 15, and to Registers for the rest; 3 and 4 share one map, as do
        /// 1 and 2.
        /// </summary>
        private byte[] Answer(byte[] pdu)
        {
            byte fc = pdu[0];
            int address = pdu[1] << 8 | pdu[2];
            int quantity = pdu[3] << 8 | pdu[4];
            bool bits = fc == 1 || fc == 2 || fc == 5 || fc == 15;
            int count = fc == 5 || fc == 6 ? 1 : quantity;
            // The lock serialises Answer across connection threads, since each client is served on
            // its own thread.
            lock (this)
            {
                for (int i = 0; i < count; i++)
                {
                    if (bits ? !Coils.ContainsKey(address + i) : !Registers.ContainsKey(address + i))
                    {
                        return new byte[] { (byte)(fc | 0x80), 2 };
                    }
                }
                // The first five PDU bytes are the standard reply to 5, 6, 15 and 16.
                byte[] echo = new byte[5];
                Array.Copy(pdu, echo, 5);
                switch (fc)
                {
                    case 1:
                    case 2:
                        // Coils are packed least significant bit first: bit i goes into byte i / 8
                        // at position i % 8. For example, reading 2 coils with coil 0 on and coil
                        // 1 off gives the single byte 0x01.
                        byte[] packed = new byte[(quantity + 7) / 8];
                        for (int i = 0; i < quantity; i++)
                        {
                            packed[i / 8] |= (byte)(Coils[address + i] ? 1 << (i % 8) : 0);
                        }
                        return Join(new[] { fc, (byte)packed.Length }, packed);
                    case 3:
                    case 4:
                        byte[] words = new byte[quantity * 2];
                        for (int i = 0; i < quantity; i++)
                        {
                            words[2 * i] = (byte)(Registers[address + i] >> 8);
                            words[2 * i + 1] = (byte)Registers[address + i];
                        }
                        // Registers go out high byte first, so 0xFFF6 is sent as FF F6, and the
                        // byte count is twice the quantity.
                        return Join(new[] { fc, (byte)words.Length }, words);
                    case 5:
                        // Only 0xFF00 turns the coil on; any other value turns it off.
                        Coils[address] = quantity == 0xFF00;
                        return echo;
                    case 6:
                        Registers[address] = (ushort)quantity;
                        return echo;
                    case 15:
                        for (int i = 0; i < quantity; i++)
                        {
                            // The coil data starts at PDU index 6, after the byte count at index
                            // 5, and is unpacked in the same low-bit-first order as above.
                            Coils[address + i] = (pdu[6 + i / 8] >> (i % 8) & 1) == 1;
                        }
                        return echo;
                    case 16:
                        for (int i = 0; i < quantity; i++)
                        {
                            // Register values start at PDU index 6, two bytes each, high byte
                            // first.
                            Registers[address + i] = (ushort)(pdu[6 + 2 * i] << 8 | pdu[7 + 2 * i]);
                        }
                        return echo;
                    default:
                        return new byte[] { (byte)(fc | 0x80), 1 };
                }
            }
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked, so this loops until exactly count bytes
        /// have arrived. A read of 0 means the peer closed the connection; the IOException thrown
        /// for it is what ends Serve's loop.
        /// </summary>
        private static byte[] Read(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    throw new IOException("closed");
                }
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// Returns a new array holding a's bytes followed by b's, leaving both inputs unchanged.
        /// </summary>
        private static byte[] Join(byte[] a, byte[] b)
        {
            byte[] joined = new byte[a.Length + b.Length];
            a.CopyTo(joined, 0);
            b.CopyTo(joined, a.Length);
            return joined;
        }
    }
}
