// Stand-in for the Modbus master library (not served here): Modbus TCP framing, the MBAP header
// (transaction id, protocol id 0, length, unit id) before the PDU, no CRC.
using Modbus.IO;
using System.IO;

namespace Modbus.Device
{
    public class ModbusIpMaster : ModbusMaster
    {
        private ushort transactionId;

        private ModbusIpMaster(IStreamResource streamResource) : base(streamResource)
        {
        }

        public static ModbusIpMaster CreateIp(IStreamResource streamResource) => new ModbusIpMaster(streamResource);

        protected override byte[] Exchange(byte slaveAddress, byte[] requestPdu)
        {
            transactionId++;
            byte[] frame = new byte[7 + requestPdu.Length];
            frame[0] = (byte)(transactionId >> 8);
            frame[1] = (byte)transactionId;
            frame[4] = (byte)((requestPdu.Length + 1) >> 8);
            frame[5] = (byte)(requestPdu.Length + 1);
            frame[6] = slaveAddress;
            requestPdu.CopyTo(frame, 7);
            Transport.StreamResource.DiscardInBuffer();
            Transport.StreamResource.Write(frame, 0, frame.Length);

            byte[] header = Transport.ReadExactly(6);
            int length = header[4] << 8 | header[5];
            if ((header[0] << 8 | header[1]) != transactionId || header[2] != 0 || header[3] != 0 || length < 2)
            {
                throw new IOException("Modbus TCP response header does not match the request.");
            }
            byte[] body = Transport.ReadExactly(length);
            if (body[0] != slaveAddress)
            {
                throw new IOException($"Modbus TCP response came from unit {body[0]}, not {slaveAddress}.");
            }
            byte[] pdu = new byte[length - 1];
            System.Array.Copy(body, 1, pdu, 0, pdu.Length);
            return pdu;
        }
    }
}
