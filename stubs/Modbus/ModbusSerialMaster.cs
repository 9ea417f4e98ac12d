// Stand-in for the Modbus master library (not served here): Modbus RTU framing (slave address, PDU,
// CRC-16/MODBUS low byte first) over any stream resource, a serial port or a TCP socket ("RTU over TCP").
using Modbus.IO;
using System.IO;

namespace Modbus.Device
{
    public class ModbusSerialMaster : ModbusMaster
    {
        private ModbusSerialMaster(IStreamResource streamResource) : base(streamResource)
        {
        }

        public static ModbusSerialMaster CreateRtu(IStreamResource streamResource) => new ModbusSerialMaster(streamResource);

        protected override byte[] Exchange(byte slaveAddress, byte[] requestPdu)
        {
            byte[] frame = new byte[requestPdu.Length + 3];
            frame[0] = slaveAddress;
            requestPdu.CopyTo(frame, 1);
            ushort crc = Crc16(frame, frame.Length - 2);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
            Transport.StreamResource.DiscardInBuffer();
            Transport.StreamResource.Write(frame, 0, frame.Length);

            // Slave address and function code tell how much follows: an exception code, a byte
            // count and that many bytes (reads), or the four echoed bytes (writes); then the CRC.
            byte[] head = Transport.ReadExactly(2);
            int rest;
            if ((head[1] & 0x80) != 0)
            {
                rest = 1;
            }
            else if (head[1] >= 1 && head[1] <= 4)
            {
                head = Join(head, Transport.ReadExactly(1));
                rest = head[2];
            }
            else
            {
                rest = 4;
            }
            byte[] response = Join(head, Transport.ReadExactly(rest + 2));
            ushort received = (ushort)(response[response.Length - 2] | response[response.Length - 1] << 8);
            if (received != Crc16(response, response.Length - 2))
            {
                throw new IOException("Modbus RTU response failed its CRC check.");
            }
            if (response[0] != slaveAddress)
            {
                throw new IOException($"Modbus RTU response came from slave {response[0]}, not {slaveAddress}.");
            }
            byte[] pdu = new byte[response.Length - 3];
            System.Array.Copy(response, 1, pdu, 0, pdu.Length);
            return pdu;
        }

        /// <summary>CRC-16/MODBUS: polynomial 0xA001 (reflected 0x8005), initial value 0xFFFF.</summary>
        private static ushort Crc16(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)(crc >> 1 ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }

        private static byte[] Join(byte[] a, byte[] b)
        {
            byte[] joined = new byte[a.Length + b.Length];
            a.CopyTo(joined, 0);
            b.CopyTo(joined, a.Length);
            return joined;
        }
    }
}
