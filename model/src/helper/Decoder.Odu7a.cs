/*
 * Decodes response frames whose byte 1 is 0x7A into typed records, with one static method per
 * parameter page: 0x01, 0x02, 0xA6 in two sizes, and 0xC8. Each method rejects null or frames
 * under 8 bytes, then reads the page length at byte 6. It requires page length + 10 bytes with
 * CommandConstants.TailCode at the last of them, and checks byte 1 and page byte 7 before filling
 * a new record. Bytes 2 to 7 become the same header fields in every method, and each later field
 * is read only when its highest byte index is at most page length + 6. The methods keep only local
 * state, and any failed check returns null.
 */
using model;
using System;
using System.Globalization;

namespace helper
{
    public partial class Decoder
    {

        /**
         * 7a-1 解码
         */
        public static ODU_7a_1 Decoder_ODU_7a_1(byte[] response_7a_1)
        {
            // Stays null unless every check below passes, so a frame with a valid tail but a
            // different device code or page also gives null.
            ODU_7a_1 odu_Idu_SRV_BackUp = null;

            // Frames shorter than the 8-byte minimum, or null, give null rather than a record.
            if (response_7a_1 == null || response_7a_1.Length < 8)
                return null;

            // Byte 6 counts the page bytes, and the whole frame is that count plus 10: page length
            // 49 means 59 bytes, with the tail at index 58.
            int page_length = response_7a_1[6]; // 页长度
            int response_7a_1_expectedLength = page_length + 10;

            // Extra trailing bytes are accepted; only a frame too short to reach its own tail is
            // refused.
            if (response_7a_1.Length < response_7a_1_expectedLength)
                return null;

            // The tail is looked for at the position the page length implies, not at the array's
            // last byte.
            if (response_7a_1[response_7a_1_expectedLength - 1] != constant.CommandConstants.TailCode)
                return null;

            int device_code = response_7a_1[1];
            int parameter_page = response_7a_1[7];

            // Only device code 0x7A with parameter page 0x01 is decoded here; the other pages have
            // their own methods in this class.
            if (device_code == 0x7A && parameter_page == 0x01)
            {
                odu_Idu_SRV_BackUp = new ODU_7a_1();

                // Page length + 6 is the highest byte index a field may read, and each guard below
                // compares it with the last index its field uses. With page length 0x20 it is 38,
                // so the first seven current fields (up to index 35) are filled.
                // Slave3_DC_electric2 and every power field then keep their defaults.
                int dataLength = response_7a_1[6] + 6;

                odu_Idu_SRV_BackUp.Target_device_address = response_7a_1[2];
                // Byte 3 packs two values: the low nibble is the system address and the high
                // nibble the device type, so 0x21 gives system 1, type 2.
                odu_Idu_SRV_BackUp.Target_system_address = response_7a_1[3] & 0x0F;
                odu_Idu_SRV_BackUp.Target_device_type = response_7a_1[3] >> 4;

                odu_Idu_SRV_BackUp.Original_device_address = response_7a_1[4];
                odu_Idu_SRV_BackUp.Original_system_address = response_7a_1[5] & 0x0F;
                odu_Idu_SRV_BackUp.Original_device_type = response_7a_1[5] >> 4;

                odu_Idu_SRV_BackUp.Page_length = response_7a_1[6];
                odu_Idu_SRV_BackUp.Parameter_page = response_7a_1[7];


                if (dataLength >= (8 + 3))
                {
                    // Any 0xFF among the four bytes marks the value as absent, and the field keeps
                    // its default instead of being parsed.
                    if (response_7a_1[8] != 0xFF && response_7a_1[9] != 0xFF &&
                        response_7a_1[10] != 0xFF && response_7a_1[11] != 0xFF)
                    {
                        // The bytes are read as packed decimal digits, most significant first from
                        // byte 11 down to byte 9, with byte 8 as two digits after the point. For
                        // example, 0x25, 0x34, 0x12, 0x00 in bytes 8 to 11 make "001234.25", which
                        // is 1234.25. PadLeft keeps each byte at two digits, so 0x05 adds "05"
                        // rather than "5". A byte with a hex digit above 9 puts letters in the
                        // string, and double.Parse then throws a FormatException.
                        string resHost_AC2 = Convert.ToString(response_7a_1[11], 16).PadLeft(2, '0') +
                                           Convert.ToString(response_7a_1[10], 16).PadLeft(2, '0') +
                                           Convert.ToString(response_7a_1[9], 16).PadLeft(2, '0') +
                                           "." + Convert.ToString(response_7a_1[8], 16).PadLeft(2, '0');

                        // InvariantCulture makes "." the decimal separator whatever the machine's
                        // culture is.
                        odu_Idu_SRV_BackUp.Host_AC_electric = Convert.ToDouble(double.Parse(resHost_AC2, CultureInfo.InvariantCulture));
                    }
                }

                // Same four-byte packed-decimal layout as bytes 8 to 11; each current field sits
                // four bytes after the previous one.
                if (dataLength >= (12 + 3))
                {
                    if (response_7a_1[12] != 0xFF && response_7a_1[13] != 0xFF &&
                        response_7a_1[14] != 0xFF && response_7a_1[15] != 0xFF)
                    {
                        string resSlave1_AC2 = Convert.ToString(response_7a_1[15], 16).PadLeft(2, '0') +
                                             Convert.ToString(response_7a_1[14], 16).PadLeft(2, '0') +
                                             Convert.ToString(response_7a_1[13], 16).PadLeft(2, '0') +
                                             "." + Convert.ToString(response_7a_1[12], 16).PadLeft(2, '0');

                        odu_Idu_SRV_BackUp.Slave1_AC_electric = Convert.ToDouble(double.Parse(resSlave1_AC2, CultureInfo.InvariantCulture));
                    }
                }

                if (dataLength >= (16 + 3))
                {
                    if (response_7a_1[16] != 0xFF && response_7a_1[17] != 0xFF &&
                        response_7a_1[18] != 0xFF && response_7a_1[19] != 0xFF)
                    {
                        string resSlave2_AC2 = Convert.ToString(response_7a_1[19], 16).PadLeft(2, '0') +
                                              Convert.ToString(response_7a_1[18], 16).PadLeft(2, '0') +
                                              Convert.ToString(response_7a_1[17], 16).PadLeft(2, '0') +
                                              "." + Convert.ToString(response_7a_1[16], 16).PadLeft(2, '0');

                        odu_Idu_SRV_BackUp.Slave2_AC_electric = Convert.ToDouble(double.Parse(resSlave2_AC2, CultureInfo.InvariantCulture));
                    }
                }

                if (dataLength >= (20 + 3))
                {
                    if (response_7a_1[20] != 0xFF && response_7a_1[21] != 0xFF &&
                        response_7a_1[22] != 0xFF && response_7a_1[23] != 0xFF)
                    {
                        string resSlave3_AC2 = Convert.ToString(response_7a_1[23], 16).PadLeft(2, '0') +
                                              Convert.ToString(response_7a_1[22], 16).PadLeft(2, '0') +
                                              Convert.ToString(response_7a_1[21], 16).PadLeft(2, '0') +
                                              "." + Convert.ToString(response_7a_1[20], 16).PadLeft(2, '0');

                        odu_Idu_SRV_BackUp.Slave3_AC_electric2 = Convert.ToDouble(double.Parse(resSlave3_AC2, CultureInfo.InvariantCulture));

                    }
                }

                // The four DC current fields follow the four AC ones at bytes 24 to 39, in the
                // same order: host, then slaves 1 to 3.
                if (dataLength >= (24 + 3))
                {
                    if (response_7a_1[24] != 0xFF && response_7a_1[25] != 0xFF &&
                        response_7a_1[26] != 0xFF && response_7a_1[27] != 0xFF)
                    {
                        string resHost_DC2 = Convert.ToString(response_7a_1[27], 16).PadLeft(2, '0') +
                                            Convert.ToString(response_7a_1[26], 16).PadLeft(2, '0') +
                                            Convert.ToString(response_7a_1[25], 16).PadLeft(2, '0') +
                                            "." + Convert.ToString(response_7a_1[24], 16).PadLeft(2, '0');

                        odu_Idu_SRV_BackUp.Host_DC_electric = Convert.ToDouble(double.Parse(resHost_DC2, CultureInfo.InvariantCulture));
                    }
                }
                if (dataLength >= (28 + 3))
                {
                    if (response_7a_1[28] != 0xFF && response_7a_1[29] != 0xFF &&
                        response_7a_1[30] != 0xFF && response_7a_1[31] != 0xFF)
                    {
                        string resSlave1_DC2 = Convert.ToString(response_7a_1[31], 16).PadLeft(2, '0') +
                                             Convert.ToString(response_7a_1[30], 16).PadLeft(2, '0') +
                                             Convert.ToString(response_7a_1[29], 16).PadLeft(2, '0') +
                                             "." + Convert.ToString(response_7a_1[28], 16).PadLeft(2, '0');

                        odu_Idu_SRV_BackUp.Slave1_DC_electric = Convert.ToDouble(double.Parse(resSlave1_DC2, CultureInfo.InvariantCulture));
                    }
                }

                if (dataLength >= (32 + 3))
                {
                    if (response_7a_1[32] != 0xFF && response_7a_1[33] != 0xFF &&
                        response_7a_1[34] != 0xFF && response_7a_1[35] != 0xFF)
                    {
                        string resSlave2_DC2 = Convert.ToString(response_7a_1[35], 16).PadLeft(2, '0') +
                                              Convert.ToString(response_7a_1[34], 16).PadLeft(2, '0') +
                                              Convert.ToString(response_7a_1[33], 16).PadLeft(2, '0') +
                                              "." + Convert.ToString(response_7a_1[32], 16).PadLeft(2, '0');

                        odu_Idu_SRV_BackUp.Slave2_DC_electric = Convert.ToDouble(double.Parse(resSlave2_DC2, CultureInfo.InvariantCulture));
                    }
                }
                if (dataLength >= (36 + 3))
                {
                    if (response_7a_1[36] != 0xFF && response_7a_1[37] != 0xFF &&
                        response_7a_1[38] != 0xFF && response_7a_1[39] != 0xFF)
                    {
                        string resSlave3_DC2 = Convert.ToString(response_7a_1[39], 16).PadLeft(2, '0') +
                                              Convert.ToString(response_7a_1[38], 16).PadLeft(2, '0') +
                                              Convert.ToString(response_7a_1[37], 16).PadLeft(2, '0') +
                                              "." + Convert.ToString(response_7a_1[36], 16).PadLeft(2, '0');

                        odu_Idu_SRV_BackUp.Slave3_DC_electric2 = Convert.ToDouble(double.Parse(resSlave3_DC2, CultureInfo.InvariantCulture));
                    }
                }
                // The guard is index 41, the high byte of the pair read below.
                if (dataLength >= (40 + 1))
                {

                    // Power is 16-bit little-endian (low byte first) scaled by 10: 0x2C, 0x01
                    // gives 300 and so 3000. A raw 65535 is passed through unscaled as a marker
                    // instead of becoming 655350.
                    odu_Idu_SRV_BackUp.Host_AC_power = (double)(
                    (response_7a_1[40] + response_7a_1[41] * 256) == 65535
                        ? 65535
                        : (response_7a_1[40] + response_7a_1[41] * 256) * 10
                    );

                }
                if (dataLength >= (42 + 1))
                {
                    odu_Idu_SRV_BackUp.Slave1_AC_power = (double)(
                    (response_7a_1[42] + response_7a_1[43] * 256) == 65535
                        ? 65535
                        : (response_7a_1[42] + response_7a_1[43] * 256) * 10
                    );

                }
                if (dataLength >= (44 + 1))
                {
                    odu_Idu_SRV_BackUp.Slave2_AC_power = (double)(
                    (response_7a_1[44] + response_7a_1[45] * 256) == 65535
                        ? 65535
                        : (response_7a_1[44] + response_7a_1[45] * 256) * 10
                    );

                }
                if (dataLength >= (46 + 1))
                {
                    odu_Idu_SRV_BackUp.Slave3_AC_power = (double)(
                    (response_7a_1[46] + response_7a_1[47] * 256) == 65535
                        ? 65535
                        : (response_7a_1[46] + response_7a_1[47] * 256) * 10
                    );

                }
                // The DC power fields follow at bytes 48 to 55, in the same host, slave 1 to 3
                // order. Index 55 is the last byte this page reads, so a page length of 49 or more
                // fills every field.
                if (dataLength >= (48 + 1))
                {
                    odu_Idu_SRV_BackUp.Host_DC_power = (double)(
                    (response_7a_1[48] + response_7a_1[49] * 256) == 65535
                        ? 65535
                        : (response_7a_1[48] + response_7a_1[49] * 256) * 10
                    );

                }
                if (dataLength >= (50 + 1))
                {
                    odu_Idu_SRV_BackUp.Slave1_DC_power = (double)(
                    (response_7a_1[50] + response_7a_1[51] * 256) == 65535
                        ? 65535
                        : (response_7a_1[50] + response_7a_1[51] * 256) * 10
                    );

                }
                if (dataLength >= (52 + 1))
                {
                    odu_Idu_SRV_BackUp.Slave2_DC_power = (double)(
                    (response_7a_1[52] + response_7a_1[53] * 256) == 65535
                        ? 65535
                        : (response_7a_1[52] + response_7a_1[53] * 256) * 10
                    );

                }
                if (dataLength >= (54 + 1))
                {
                    odu_Idu_SRV_BackUp.Slave3_DC_power = (double)(
                    (response_7a_1[54] + response_7a_1[55] * 256) == 65535
                        ? 65535
                        : (response_7a_1[54] + response_7a_1[55] * 256) * 10
                    );

                }
            }



            // Null for any rejected frame; otherwise a record whose absent or unreached fields
            // keep their defaults.
            return odu_Idu_SRV_BackUp;
        }
        // 7a-2-0 实时数据解析
        public static ODU_7a_2_0 Decoder_ODU_7a_2_0(byte[] response_7a_2_0)
        {
            // Follows the same null-on-reject checks as the page 0x01 decoder, here for parameter
            // page 0x02.
            ODU_7a_2_0 odu_Idu_Srv_record = null;

            if (response_7a_2_0 == null || response_7a_2_0.Length < 8)
            {
                return null;
            }
            int page_length = response_7a_2_0[6]; // 页长度

            // 计算完整的 response_7a_2_0 数组的预期长度
            int response_7a_2_0_expectedLength = page_length + 10;

            // Length and tail are tested together, and && skips the tail read when the array is
            // too short, so no index past the frame is touched.
            if (response_7a_2_0.Length >= response_7a_2_0_expectedLength && response_7a_2_0[response_7a_2_0_expectedLength - 1] == constant.CommandConstants.TailCode)
            {
                int deviceType = response_7a_2_0[1];

                int parameterPage = response_7a_2_0[7];


                if (deviceType == 0x7a && parameterPage == 0x02)
                {
                    odu_Idu_Srv_record = new ODU_7a_2_0();

                    int dataLength = response_7a_2_0[6] + 6;
                    odu_Idu_Srv_record.Target_device_address = response_7a_2_0[2];
                    odu_Idu_Srv_record.Target_system_address = response_7a_2_0[3] & 0x0F;
                    odu_Idu_Srv_record.Target_device_type = response_7a_2_0[3] >> 4;
                    odu_Idu_Srv_record.Original_device_address = response_7a_2_0[4];
                    odu_Idu_Srv_record.Original_system_address = response_7a_2_0[5] & 0x0F;
                    odu_Idu_Srv_record.Original_device_type = response_7a_2_0[5] >> 4;
                    odu_Idu_Srv_record.Page_length = response_7a_2_0[6];
                    odu_Idu_Srv_record.Parameter_page = response_7a_2_0[7];
                    // Byte 8 is stored as is in Data_segment; unlike page 0x01, the measured
                    // values start at byte 9.
                    odu_Idu_Srv_record.Data_segment = response_7a_2_0[8];

                    // Each guard names the highest index its field reads, here 12 for bytes 9 to
                    // 12.
                    if (dataLength >= 12)
                    {
                        // Four bytes little-endian, byte 9 lowest and byte 12 highest. Multiplying
                        // byte 12 by a long constant keeps the sum from overflowing int, since 255
                        // × 16777216 alone exceeds int.MaxValue.
                        double res = (response_7a_2_0[9] + response_7a_2_0[10] * 256) +
                                             (response_7a_2_0[11] * 65536) + (response_7a_2_0[12] * 16777216L);
                        // All-0xFF (4294967295) is kept as a marker; other values are in
                        // hundredths, so raw 123456 gives 1234.56.
                        odu_Idu_Srv_record.Ac_positive_active_power_electric = (res == 4294967295d) ? 4294967295d : res / 100d;
                    }
                    if (dataLength >= 16)
                    {
                        double res = (response_7a_2_0[13] + response_7a_2_0[14] * 256) +
                                             (response_7a_2_0[15] * 65536) + (response_7a_2_0[16] * 16777216L);
                        // Power is in tenths, so raw 15000 gives 1500.0; the marker is kept as for
                        // the energy field.
                        odu_Idu_Srv_record.Active_power = (res == 4294967295d) ? 4294967295d : res / 10d;
                    }
                    if (dataLength >= 20)
                    {
                        double res = (response_7a_2_0[17] + response_7a_2_0[18] * 256) +
                                             (response_7a_2_0[19] * 65536) + (response_7a_2_0[20] * 16777216L);
                        odu_Idu_Srv_record.Apparent_power = (res == 4294967295d) ? 4294967295d : res / 10d;
                    }
                    if (dataLength >= 22)
                    {
                        // Phase voltages are 16-bit little-endian in tenths, with no marker check.
                        // 0x98, 0x08 gives 2200 and so 220.0, while 0xFF, 0xFF becomes 6553.5.
                        odu_Idu_Srv_record.A_voltage = (response_7a_2_0[21] + response_7a_2_0[22] * 256) / 10d;
                    }
                    if (dataLength >= 24)
                    {
                        odu_Idu_Srv_record.B_voltage = (response_7a_2_0[23] + response_7a_2_0[24] * 256) / 10d;
                    }
                    if (dataLength >= 26)
                    {
                        odu_Idu_Srv_record.C_voltage = (response_7a_2_0[25] + response_7a_2_0[26] * 256) / 10d;
                    }
                    if (dataLength >= 28)
                    {
                        // Phase currents use the same 16-bit layout in hundredths, so raw 1050
                        // gives 10.5.
                        odu_Idu_Srv_record.A_electricity = (response_7a_2_0[27] + response_7a_2_0[28] * 256) / 100d;
                    }
                    if (dataLength >= 30)
                    {
                        odu_Idu_Srv_record.B_electricity = (response_7a_2_0[29] + response_7a_2_0[30] * 256) / 100d;
                    }
                    if (dataLength >= 32)
                    {
                        odu_Idu_Srv_record.C_electricity = (response_7a_2_0[31] + response_7a_2_0[32] * 256) / 100d;
                    }
                    if (dataLength >= 34)
                    {
                        // Power factor is in thousandths, with 32767 kept as its marker, so raw
                        // 950 gives 0.95.
                        long res = response_7a_2_0[33] + response_7a_2_0[34] * 256;
                        odu_Idu_Srv_record.Power_factor = (res == 32767d) ? 32767d : res / 1000d;
                    }
                    if (dataLength >= 36)
                    {
                        // Angles between phase waveforms are 16-bit in tenths, so raw 1200 gives
                        // 120.0.
                        odu_Idu_Srv_record.A_b_voltage_waveform_angle = (response_7a_2_0[35] + response_7a_2_0[36] * 256) / 10d;
                    }
                    if (dataLength >= 38)
                    {
                        odu_Idu_Srv_record.B_c_voltage_waveform_angle = (response_7a_2_0[37] + response_7a_2_0[38] * 256) / 10d;
                    }
                    if (dataLength >= 40)
                    {
                        odu_Idu_Srv_record.A_c_voltage_waveform_angle = (response_7a_2_0[39] + response_7a_2_0[40] * 256) / 10d;
                    }
                    if (dataLength >= 42)
                    {
                        // DC voltage is in tenths and the DC current after it in hundredths, both
                        // 16-bit with no marker.
                        odu_Idu_Srv_record.Dc_voltage = (response_7a_2_0[41] + response_7a_2_0[42] * 256) / 10d;
                    }
                    if (dataLength >= 44)
                    {
                        odu_Idu_Srv_record.Dc_electricity = (response_7a_2_0[43] + response_7a_2_0[44] * 256) / 100d;
                    }
                    if (dataLength >= 48)
                    {
                        // DC power and DC energy reuse the 32-bit layout with the 4294967295
                        // marker, in tenths and hundredths respectively.
                        long res = response_7a_2_0[45] + response_7a_2_0[46] * 256 + response_7a_2_0[47] * 65536 + response_7a_2_0[48] * 16777216L;
                        odu_Idu_Srv_record.Dc_power = (res == 4294967295L) ? 4294967295L : res / 10d;
                    }
                    if (dataLength >= 52)
                    {
                        long res = response_7a_2_0[49] + response_7a_2_0[50] * 256 + response_7a_2_0[51] * 65536 + response_7a_2_0[52] * 16777216L;
                        odu_Idu_Srv_record.Dc_positive_active_power_electric = (res == 4294967295L) ? 4294967295L : res / 100d;
                    }
                }
            }
            return odu_Idu_Srv_record;
        }

        // 7a-A6 设备能耗数据帧
        public static ODU_7a_A6_IDU Decoder_ODU_7a_A6_Idu(byte[] response_7a_A6)
        {
            // Decodes the per-device energy frame: page 0xA6 with a page length of exactly 0x12.
            ODU_7a_A6_IDU odu_Idu_EnergyData = null;

            if (response_7a_A6 == null || response_7a_A6.Length < 8)
            {
                return null;
            }
            int page_length = response_7a_A6[6]; // 页长度

            // 计算完整的 response_7a_A6 数组的预期长度
            int response_7a_A6_expectedLength = page_length + 10;
            // A second read of byte 6, used below to tell this frame from the 0x0A-long system
            // frame that shares page 0xA6.
            int page_lengthic = response_7a_A6[6];

            if (response_7a_A6.Length >= response_7a_A6_expectedLength && response_7a_A6[response_7a_A6_expectedLength - 1] == constant.CommandConstants.TailCode)
            {
                int deviceType = response_7a_A6[1];
                int parameterPage = response_7a_A6[7];

                // Page 0xA6 is split by page length: 0x12 belongs here and 0x0A to
                // Decoder_ODU_7a_A6_Sys, so either frame passed to the wrong method yields null.
                if (deviceType == 0x7a && parameterPage == 0xA6 && page_lengthic == 0x12)
                {
                    odu_Idu_EnergyData = new ODU_7a_A6_IDU();

                    // With the page length fixed at 0x12 this is always 24, so every guard below
                    // passes and all six values are filled.
                    int dataLength = response_7a_A6[6] + 6;

                    odu_Idu_EnergyData.Target_device_address = response_7a_A6[2];
                    odu_Idu_EnergyData.Target_system_address = response_7a_A6[3] & 0x0F;
                    odu_Idu_EnergyData.Target_device_type = response_7a_A6[3] >> 4;
                    odu_Idu_EnergyData.Original_device_address = response_7a_A6[4];
                    odu_Idu_EnergyData.Original_system_address = response_7a_A6[5] & 0x0F;
                    odu_Idu_EnergyData.Original_device_type = response_7a_A6[5] >> 4;
                    odu_Idu_EnergyData.Page_length = response_7a_A6[6];
                    odu_Idu_EnergyData.Parameter_page = response_7a_A6[7];
                    // Byte 8 is stored as DeviceAddress, apart from the header's target and
                    // original addresses.
                    odu_Idu_EnergyData.DeviceAddress = response_7a_A6[8];

                    if (dataLength >= 12)
                    {
                        double res = (response_7a_A6[9] + response_7a_A6[10] * 256) +
                                             (response_7a_A6[11] * 65536) + (response_7a_A6[12] * 16777216L);
                        // Energy values are 32-bit little-endian in hundredths, with 4294967295
                        // kept as a marker, so raw 250000 gives 2500.0.
                        odu_Idu_EnergyData.Cc_energy_consumption_values = (res == 4294967295d) ? 4294967295d : res / 100d;
                    }

                    if (dataLength >= 16)
                    {
                        double res = (response_7a_A6[13] + response_7a_A6[14] * 256) +
                                             (response_7a_A6[15] * 65536) + (response_7a_A6[16] * 16777216L);
                        odu_Idu_EnergyData.EnergyNeed_energy_consumption_values = (res == 4294967295d) ? 4294967295d : res / 100d;
                    }

                    if (dataLength >= 18)
                    {
                        // Durations are raw 16-bit little-endian counts, with no scaling and no
                        // marker, so 0x10, 0x0E gives 3600.
                        odu_Idu_EnergyData.Cool_power_on_duration = response_7a_A6[17] + response_7a_A6[18] * 256;

                    }
                    if (dataLength >= 20)
                    {
                        odu_Idu_EnergyData.Cool_downtime_duration = response_7a_A6[19] + response_7a_A6[20] * 256;
                    }
                    if (dataLength >= 22)
                    {
                        odu_Idu_EnergyData.Heat_power_on_duration = response_7a_A6[21] + response_7a_A6[22] * 256;

                    }
                    if (dataLength >= 24)
                    {
                        odu_Idu_EnergyData.Heat_downtime_duration = response_7a_A6[23] + response_7a_A6[24] * 256;
                    }
                }
            }
            return odu_Idu_EnergyData;
        }

        //  系统设备能耗数据帧 
        public static ODU_7a_A6_SYS Decoder_ODU_7a_A6_Sys(byte[] response_7a_A6)
        {
            // Decodes the system-level energy frame: page 0xA6 with a page length of exactly 0x0A.
            ODU_7a_A6_SYS odu_Sys_EnergyData = null;

            if (response_7a_A6 == null || response_7a_A6.Length < 8)
            {
                return null;
            }
            int page_length = response_7a_A6[6]; // 页长度

            // 计算完整的 response_7a_A6 数组的预期长度
            int response_7a_A6_expectedLength = page_length + 10;
            int page_lengthic = response_7a_A6[6];

            if (response_7a_A6.Length >= response_7a_A6_expectedLength && response_7a_A6[response_7a_A6_expectedLength - 1] == constant.CommandConstants.TailCode)
            {
                int deviceType = response_7a_A6[1];
                int parameterPage = response_7a_A6[7];

                if (deviceType == 0x7a && parameterPage == 0xA6 && page_lengthic == 0x0A)
                {
                    odu_Sys_EnergyData = new ODU_7a_A6_SYS();

                    // Fixed at 16 by the page-length check, so both guards below pass.
                    int dataLength = response_7a_A6[6] + 6;

                    odu_Sys_EnergyData.Target_device_address = response_7a_A6[2];
                    odu_Sys_EnergyData.Target_system_address = response_7a_A6[3] & 0x0F;
                    odu_Sys_EnergyData.Target_device_type = response_7a_A6[3] >> 4;
                    odu_Sys_EnergyData.Original_device_address = response_7a_A6[4];
                    odu_Sys_EnergyData.Original_system_address = response_7a_A6[5] & 0x0F;
                    odu_Sys_EnergyData.Original_device_type = response_7a_A6[5] >> 4;
                    odu_Sys_EnergyData.Page_length = response_7a_A6[6];
                    odu_Sys_EnergyData.Parameter_page = response_7a_A6[7];
                    odu_Sys_EnergyData.DeviceAddress = response_7a_A6[8];
                    if (dataLength >= 12)
                    {
                        double res = (response_7a_A6[9] + response_7a_A6[10] * 256) +
                                             (response_7a_A6[11] * 65536) + (response_7a_A6[12] * 16777216L);
                        // The system total is 32-bit little-endian in hundredths, with the
                        // 4294967295 marker kept.
                        odu_Sys_EnergyData.Sys_total_energy_consumption_value = (res == 4294967295d) ? 4294967295d : res / 100d;
                    }

                    if (dataLength >= 16)
                    {
                        // Total run time is stored as a raw 32-bit count, so 4294967295 lands here
                        // as is, with no marker handling.
                        long res = response_7a_A6[13] + response_7a_A6[14] * 256 + response_7a_A6[15] * 65536 + response_7a_A6[16] * 16777216L;
                        odu_Sys_EnergyData.Run_total_time = res;
                    }

                }
            }

            return odu_Sys_EnergyData;
        }

        // system level record 7a-200 
        public static ODU_7a_200 Decoder_ODU_7a_200(byte[] response_7a_200)
        {
            // Decodes parameter page 0xC8 (200 decimal), whose values start directly at byte 8
            // with no segment or address byte.
            ODU_7a_200 odu_Sys_Srv = null;

            if (response_7a_200 == null || response_7a_200.Length < 8)
            {
                return null;
            }

            int page_length = response_7a_200[6]; // 页长度

            int response_7a_200_expectedLength = page_length + 10;

            // Same length-and-tail test as the other pages; a frame that fails it returns null.
            if (response_7a_200.Length >= response_7a_200_expectedLength && response_7a_200[response_7a_200_expectedLength - 1] == constant.CommandConstants.TailCode)
            {
                int deviceType = response_7a_200[1];

                int parameterPage = response_7a_200[7];

                if (deviceType == 0x7a && parameterPage == 0xC8)
                {
                    odu_Sys_Srv = new ODU_7a_200();

                    int dataLength = response_7a_200[6] + 6;
                    odu_Sys_Srv.Target_device_address = response_7a_200[2];
                    odu_Sys_Srv.Target_system_address = response_7a_200[3] & 0x0F;
                    odu_Sys_Srv.Target_device_type = response_7a_200[3] >> 4;

                    odu_Sys_Srv.Original__device_address = response_7a_200[4];
                    odu_Sys_Srv.Original_system_address = response_7a_200[5] & 0x0F;
                    odu_Sys_Srv.Original_device_type = response_7a_200[5] >> 4;
                    odu_Sys_Srv.Page_length = response_7a_200[6];
                    odu_Sys_Srv.Parameter_page = response_7a_200[7];
                    // Each guard again names the highest index read: 10 + 1 is index 11, the top
                    // byte of the first field.
                    if (dataLength >= (10 + 1))
                    {
                        long res = response_7a_200[8] + response_7a_200[9] * 256 + response_7a_200[10] * 65536 + response_7a_200[11] * 16777216L;
                        // System power is in ten-thousandths, so raw 123456 gives 12.3456; the
                        // 4294967295 marker is kept.
                        odu_Sys_Srv.System_power = (res == 4294967295L) ? 4294967295L : res * 0.0001;
                    }
                    if (dataLength >= (14 + 1))
                    {
                        long res = response_7a_200[12] + response_7a_200[13] * 256 + response_7a_200[14] * 65536 + response_7a_200[15] * 16777216L;
                        // Qc and Qh are stored unscaled; the marker test yields the same number
                        // either way, so raw values pass through.
                        odu_Sys_Srv.System_Qc = (res == 4294967295L) ? 4294967295L : res;
                    }
                    if (dataLength >= (18 + 1))
                    {
                        long res = response_7a_200[16] + response_7a_200[17] * 256 + response_7a_200[18] * 65536 + response_7a_200[19] * 16777216L;
                        odu_Sys_Srv.System_Qh = (res == 4294967295L) ? 4294967295L : res;
                    }
                    if (dataLength >= (20 + 1))
                    {
                        // Compressor powers are 16-bit little-endian times 10 with no marker
                        // check, so 0xFF, 0xFF becomes 655350.
                        odu_Sys_Srv.Compressor1_power = (response_7a_200[20] + response_7a_200[21] * 256) * 10;
                    }
                    if (dataLength >= (22 + 1))
                    {
                        odu_Sys_Srv.Compressor2_power = (response_7a_200[22] + response_7a_200[23] * 256) * 10;
                    }
                    if (dataLength >= (24 + 1))
                    {
                        odu_Sys_Srv.Compressor3_power = (response_7a_200[24] + response_7a_200[25] * 256) * 10;
                    }
                    if (dataLength >= (26 + 1))
                    {
                        odu_Sys_Srv.Compressor4_power = (response_7a_200[26] + response_7a_200[27] * 256) * 10;
                    }
                    if (dataLength >= (28 + 1))
                    {
                        odu_Sys_Srv.Compressor5_power = (response_7a_200[28] + response_7a_200[29] * 256) * 10;
                    }
                    if (dataLength >= (30 + 1))
                    {
                        odu_Sys_Srv.Compressor6_power = (response_7a_200[30] + response_7a_200[31] * 256) * 10;
                    }
                    if (dataLength >= (32 + 1))
                    {
                        odu_Sys_Srv.Compressor7_power = (response_7a_200[32] + response_7a_200[33] * 256) * 10;
                    }
                    if (dataLength >= (34 + 1))
                    {
                        odu_Sys_Srv.Compressor8_power = (response_7a_200[34] + response_7a_200[35] * 256) * 10;
                    }
                    if (dataLength >= (38 + 1))
                    {
                        // Cooling and heating values are raw 32-bit little-endian, unscaled and
                        // unchecked.
                        odu_Sys_Srv.Cooling_cv = response_7a_200[36] + response_7a_200[37] * 256 + response_7a_200[38] * 65536 + response_7a_200[39] * 16777216L;

                    }
                    if (dataLength >= (42 + 1))
                    {
                        odu_Sys_Srv.Heating_cv = response_7a_200[40] + response_7a_200[41] * 256 + response_7a_200[42] * 65536 + response_7a_200[43] * 16777216L;
                    }
                    if (dataLength >= (46 + 1))
                    {
                        // The totals are in hundredths, so raw 1234567 gives 12345.67.
                        long state = response_7a_200[44] + response_7a_200[45] * 256 + response_7a_200[46] * 65536 + response_7a_200[47] * 16777216L;

                        // Apply special value handling for 4294967295
                        odu_Sys_Srv.Total_system_Qc = (state == 4294967295L) ? 4294967295L : state * 0.01;
                    }

                    if (dataLength >= (50 + 1))
                    {
                        long res = response_7a_200[48] + response_7a_200[49] * 256 + response_7a_200[50] * 65536 + response_7a_200[51] * 16777216L;
                        odu_Sys_Srv.Total_system_Qh = (res == 4294967295L) ? 4294967295L : res * 0.01;
                    }
                    if (dataLength >= (52 + 1))
                    {
                        // The averages are 16-bit in hundredths with their own 65535 marker, so
                        // raw 2550 gives 25.5.
                        long res = response_7a_200[52] + response_7a_200[53] * 256;
                        odu_Sys_Srv.Avg_system_Qc = (res == 65535L) ? 65535L : res * 0.01;
                    }
                    if (dataLength >= (54 + 1))
                    {
                        long res = response_7a_200[54] + response_7a_200[55] * 256;
                        odu_Sys_Srv.Avg_system_Qh = (res == 65535L) ? 65535L : res * 0.01;
                    }
                    if (dataLength >= (58 + 1))
                    {
                        long res = response_7a_200[56] + response_7a_200[57] * 256 + response_7a_200[58] * 65536 + response_7a_200[59] * 16777216L;
                        // DC, AC and computer power share System_power's ten-thousandths scale,
                        // each with the 4294967295 marker.
                        odu_Sys_Srv.System_dc_power = (res == 4294967295L) ? 4294967295L : res * 0.0001;
                    }

                    if (dataLength >= (62 + 1))
                    {
                        long res = response_7a_200[60] + response_7a_200[61] * 256 + response_7a_200[62] * 65536 + response_7a_200[63] * 16777216L;
                        odu_Sys_Srv.System_ac_power = (res == 4294967295L) ? 4294967295L : res * 0.0001;
                    }
                    if (dataLength >= (66 + 1))
                    {
                        long res = response_7a_200[64] + response_7a_200[65] * 256 + response_7a_200[66] * 65536 + response_7a_200[67] * 16777216L;
                        odu_Sys_Srv.System_computer_power = (res == 4294967295L) ? 4294967295L : res * 0.0001;
                    }

                }
            }
            // Null unless device code 0x7A and page 0xC8 matched; fields past page length + 6 keep
            // their defaults.
            return odu_Sys_Srv;
        }
    }
}
