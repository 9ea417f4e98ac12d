// Stand-in for the Modbus master library (not served here): the function codes the project calls
// (1, 2, 3, 4, 5, 6, 15, 16), built as PDUs and checked on return. The framing (RTU with CRC-16, or
// TCP with the MBAP header) belongs to ModbusSerialMaster and ModbusIpMaster.
using Modbus.IO;
using System;
using System.IO;

namespace Modbus.Device
{
    /// <summary>A Modbus exception reply from the slave. Leaves HResult at Exception's default,
    /// which the callers test for.</summary>
    public class SlaveException : Exception
    {
        public SlaveException(byte functionCode, byte slaveExceptionCode)
            : base($"The slave answered function code {functionCode} with exception code {slaveExceptionCode}.")
        {
            FunctionCode = functionCode;
            SlaveExceptionCode = slaveExceptionCode;
        }

        public byte FunctionCode { get; }

        public byte SlaveExceptionCode { get; }
    }

    public abstract class ModbusMaster : IDisposable
    {
        protected ModbusMaster(IStreamResource streamResource)
        {
            Transport = new ModbusTransport(streamResource);
        }

        public ModbusTransport Transport { get; }

        /// <summary>
        /// NModbus rejects a count below 1 or above 2000 with an ArgumentException before sending
        /// anything; this stub has no such check and sends any count, 0 included.
        /// </summary>
        public bool[] ReadCoils(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
            => ToBits(Read(slaveAddress, 1, startAddress, numberOfPoints, (numberOfPoints + 7) / 8), numberOfPoints);

        public bool[] ReadInputs(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
            => ToBits(Read(slaveAddress, 2, startAddress, numberOfPoints, (numberOfPoints + 7) / 8), numberOfPoints);

        /// <summary>
        /// Unlike NModbus, which allows 1 to 125 registers per read and throws ArgumentException
        /// outside that range, this stub sends any count for both register reads.
        /// </summary>
        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
            => ToRegisters(Read(slaveAddress, 3, startAddress, numberOfPoints, numberOfPoints * 2));

        public ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
            => ToRegisters(Read(slaveAddress, 4, startAddress, numberOfPoints, numberOfPoints * 2));

        public void WriteSingleCoil(byte slaveAddress, ushort coilAddress, bool value)
            => Write(slaveAddress, 5, coilAddress, (ushort)(value ? 0xFF00 : 0x0000), new byte[0], false);

        public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value)
            => Write(slaveAddress, 6, registerAddress, value, new byte[0], false);

        /// <summary>
        /// NModbus checks data here and throws before sending when it is null, empty or over its
        /// limit; this stub only fails on null, through data.Length, and sends empty or oversized
        /// data as given, and WriteMultipleRegisters below does the same.
        /// </summary>
        public void WriteMultipleCoils(byte slaveAddress, ushort startAddress, bool[] data)
        {
            byte[] bytes = new byte[(data.Length + 7) / 8];
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i])
                {
                    bytes[i / 8] |= (byte)(1 << (i % 8));
                }
            }
            Write(slaveAddress, 15, startAddress, (ushort)data.Length, bytes, true);
        }

        public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data)
        {
            byte[] bytes = new byte[data.Length * 2];
            for (int i = 0; i < data.Length; i++)
            {
                bytes[2 * i] = (byte)(data[i] >> 8);
                bytes[2 * i + 1] = (byte)data[i];
            }
            Write(slaveAddress, 16, startAddress, (ushort)data.Length, bytes, true);
        }

        public void Dispose() => Transport.Dispose();

        /// <summary>Sends one request PDU (function code first) and returns the response PDU.</summary>
        protected abstract byte[] Exchange(byte slaveAddress, byte[] requestPdu);

        private byte[] Read(byte slaveAddress, byte functionCode, ushort startAddress, ushort numberOfPoints, int byteCount)
        {
            byte[] response = Send(slaveAddress, new byte[]
            {
                functionCode, (byte)(startAddress >> 8), (byte)startAddress, (byte)(numberOfPoints >> 8), (byte)numberOfPoints
            });
            if (response.Length != 2 + byteCount || response[1] != byteCount)
            {
                throw new IOException($"Modbus response to function code {functionCode} carries {response.Length - 1} bytes, expected {byteCount + 1}.");
            }
            byte[] data = new byte[byteCount];
            Array.Copy(response, 2, data, 0, byteCount);
            return data;
        }

        /// <summary>Function codes 5 and 6 echo the whole request, 15 and 16 its address and quantity.</summary>
        private void Write(byte slaveAddress, byte functionCode, ushort address, ushort valueOrQuantity, byte[] data, bool multiple)
        {
            byte[] request = new byte[5 + (multiple ? 1 + data.Length : 0)];
            request[0] = functionCode;
            request[1] = (byte)(address >> 8);
            request[2] = (byte)address;
            request[3] = (byte)(valueOrQuantity >> 8);
            request[4] = (byte)valueOrQuantity;
            if (multiple)
            {
                request[5] = (byte)data.Length;
                Array.Copy(data, 0, request, 6, data.Length);
            }
            byte[] response = Send(slaveAddress, request);
            bool echoed = response.Length == 5;
            for (int i = 1; echoed && i < 5; i++)
            {
                echoed = response[i] == request[i];
            }
            if (!echoed)
            {
                throw new IOException($"Modbus response to function code {functionCode} does not confirm the write.");
            }
        }

        private byte[] Send(byte slaveAddress, byte[] requestPdu)
        {
            byte[] response = Exchange(slaveAddress, requestPdu);
            if (response.Length == 2 && response[0] == (requestPdu[0] | 0x80))
            {
                throw new SlaveException(requestPdu[0], response[1]);
            }
            if (response.Length < 2 || response[0] != requestPdu[0])
            {
                throw new IOException($"Modbus response does not answer function code {requestPdu[0]}.");
            }
            return response;
        }

        private static bool[] ToBits(byte[] data, int count)
        {
            bool[] bits = new bool[count];
            for (int i = 0; i < count; i++)
            {
                bits[i] = (data[i / 8] & (1 << (i % 8))) != 0;
            }
            return bits;
        }

        private static ushort[] ToRegisters(byte[] data)
        {
            ushort[] registers = new ushort[data.Length / 2];
            for (int i = 0; i < registers.Length; i++)
            {
                registers[i] = (ushort)(data[2 * i] << 8 | data[2 * i + 1]);
            }
            return registers;
        }
    }
}
