namespace helper
{
    /// <summary>
    /// CRC-16 of the serial frames. The code names no variant; this is CRC-16/MODBUS
    /// (polynomial 0x8005 reflected as 0xA001, initial value 0xFFFF, no final XOR).
    /// </summary>
    public static class CRC
    {
        /// <summary>
        /// CRC over the first length bytes; callers store the low byte first.
        /// </summary>
        public static ushort CheckSumCrc16(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }

        /// <summary>
        /// CRC of an upgrade (0x41) frame of length bytes: it covers all but the last three bytes
        /// (CRC low, CRC high, end code) and is returned as {low, high}.
        /// </summary>
        public static byte[] getCRC16(byte[] data, int length)
        {
            ushort crc = CheckSumCrc16(data, length - 3);
            return new byte[] { (byte)crc, (byte)(crc >> 8) };
        }
    }
}
