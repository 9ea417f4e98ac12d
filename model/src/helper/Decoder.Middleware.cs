/*
 * Decodes raw response frames into model objects: one decoder for page 1 of function 0x20, one for
 * page 0 of function 0x20, and one for page 0 of function 0x2F. All three check the frame the same
 * way. The frame must be at least 7 bytes, the total length is taken from byte 6 plus 10, and the
 * last byte must equal the tail code. They then check the function code and page, copy the shared
 * header bytes, and read each payload field only if the length in byte 6 reaches its index. The
 * result is null when any check fails, or an object whose fields past the payload end keep their
 * defaults.
 */
using util;
using log4net;
using model;
using service;
using System;
using System.Windows;

namespace helper
{
    public partial class Decoder
    {
        /// <summary>
        /// Builds an Ms_20_1 only for a frame with function code 0x20, parameter page 1, and 2 in
        /// the high nibble of byte 5. Any other valid frame gives null. A frame with page 0 from
        /// the same source type is taken by Decoder_ChoppingDevice_20_0 instead. Fields are filled
        /// from fixed byte offsets 8 to 65, in ascending order, each behind its own length guard.
        /// </summary>
        public static Ms_20_1 Decoder_Ms_20_1(byte[] response)
        {
            // Stays null unless every check below passes, so callers must null-check the result.
            Ms_20_1 ms_20_1 = null;
            // Byte 6 must exist before the package length can be computed from it. A null or
            // shorter array returns null and never throws.
            if (response == null || response.Length < 7)
            {
                return null;
            }
            // Total frame length is the page length in byte 6 plus 10. For example, byte 6 = 20
            // gives a 30-byte package with the tail expected at index 29.
            var pakageLength = response[6] + 10;
            // The length test comes first so the tail index cannot run past the array. Because
            // pakageLength is at least 10, the later read of byte 7 is also in bounds. Extra bytes
            // after the package are ignored.
            if (response.Length >= pakageLength && response[pakageLength - 1] == constant.CommandConstants.TailCode)
            {
                var fun_code = response[1];
                // The high nibble of byte 5 is the source device type, the same value later stored
                // as Original_device_type.
                var tp_id = response[5] >> 4;
                var page = response[7];
                // All three conditions must hold. A mismatch on any of them returns null even
                // though the frame passed the length and tail checks.
                if (fun_code == 0x20 && page == 0x01 && tp_id == 0x2)
                {
                    ms_20_1 = new Ms_20_1();
                    // content_length equals pakageLength minus 4, so any index it covers is below
                    // the tail position and inside the array. Each field at index N is read only
                    // when content_length is at least N. For example, byte 6 = 20 gives
                    // content_length 26, so fields up to index 26 are set and the rest keep their
                    // defaults.
                    var content_length = response[6] + 6;
                    // Bytes 3 and 5 each carry two values: the low nibble is a system address and
                    // the high nibble a device type. For example, 0x21 splits into system address
                    // 1 and type 2.
                    ms_20_1.Target_device_address = response[2];
                    ms_20_1.Target_system_address = response[3] & 0x0F;
                    ms_20_1.Target_device_type = response[3] >> 4;
                    ms_20_1.Original_device_address = response[4];
                    ms_20_1.Original_system_address = response[5] & 0x0F;
                    ms_20_1.Original_device_type = response[5] >> 4;
                    ms_20_1.Page_length = response[6];
                    ms_20_1.Parameter_page = response[7];
                    // The fault code is 9 bits: byte 8 plus bit 0 of byte 9 times 256. For
                    // example, byte 8 = 0x05 and byte 9 = 0x23 give 5 + 256 = 261.
                    if (content_length >= 9)
                    {
                        // 首先计算故障位的值。并转化为对应的文本描述。
                        int Fault_Code = (response[8] + ((response[9] & Convert.ToInt32("00000001", 2)) * 256));
                        // Bits 1 to 4 of byte 9 form the first parameter, range 0 to 15. With byte
                        // 9 = 0x23 this is (0x23 & 0x1E) >> 1 = 1.
                        int Fault_Para1 = (response[9] & Convert.ToInt32("00011110", 2)) >> 1;
                        // Bits 5 to 7 of byte 9 form the second parameter, range 0 to 7. With byte
                        // 9 = 0x23 this is 0x20 >> 5 = 1.
                        int Fault_Para2 = (response[9] & Convert.ToInt32("11100000", 2)) >> 5;

                        // get_fault turns the three numbers into the value stored in Fault. Its
                        // result is not checked here.
                        ms_20_1.Fault = get_fault(Fault_Code, Fault_Para1, Fault_Para2);
                    }
                    if (content_length >= 10)
                    {
                        // One-byte values are in half steps: the raw byte is divided by 2.0, so
                        // 101 becomes 50.5. A raw 255 is passed through unscaled, so it stays 255
                        // instead of becoming 127.5.
                        ms_20_1.Ms_exv1 = response[10] == 255 ? 255 : response[10] / 2.0;
                    }
                    if (content_length >= 11)
                    {
                        ms_20_1.Ms_exv2 = response[11] == 255 ? 255 : response[11] / 2.0;
                    }
                    if (content_length >= 12)
                    {
                        ms_20_1.Ms_exv3 = response[12] == 255 ? 255 : response[12] / 2.0;
                    }
                    if (content_length >= 13)
                    {
                        ms_20_1.Ms_exv4 = response[13] == 255 ? 255 : response[13] / 2.0;
                    }
                    if (content_length >= 14)
                    {
                        // Bytes 14 to 45 hold sixteen C/D pairs, C at the even index and D at the
                        // odd one, all using the same half-step rule and 255 pass-through.
                        ms_20_1.Ms_exv1_C = response[14] == 255 ? 255 : response[14] / 2.0;
                    }
                    if (content_length >= 15)
                    {
                        ms_20_1.Ms_exv1_D = response[15] == 255 ? 255 : response[15] / 2.0;
                    }
                    if (content_length >= 16)
                    {
                        ms_20_1.Ms_exv2_C = response[16] == 255 ? 255 : response[16] / 2.0;
                    }
                    if (content_length >= 17)
                    {
                        ms_20_1.Ms_exv2_D = response[17] == 255 ? 255 : response[17] / 2.0;
                    }
                    if (content_length >= 18)
                    {
                        ms_20_1.Ms_exv3_C = response[18] == 255 ? 255 : response[18] / 2.0;
                    }
                    if (content_length >= 19)
                    {
                        ms_20_1.Ms_exv3_D = response[19] == 255 ? 255 : response[19] / 2.0;
                    }
                    if (content_length >= 20)
                    {
                        ms_20_1.Ms_exv4_C = response[20] == 255 ? 255 : response[20] / 2.0;
                    }
                    if (content_length >= 21)
                    {
                        ms_20_1.Ms_exv4_D = response[21] == 255 ? 255 : response[21] / 2.0;
                    }
                    if (content_length >= 22)
                    {
                        ms_20_1.Ms_exv5_C = response[22] == 255 ? 255 : response[22] / 2.0;
                    }
                    if (content_length >= 23)
                    {
                        ms_20_1.Ms_exv5_D = response[23] == 255 ? 255 : response[23] / 2.0;
                    }
                    if (content_length >= 24)
                    {
                        ms_20_1.Ms_exv6_C = response[24] == 255 ? 255 : response[24] / 2.0;
                    }
                    if (content_length >= 25)
                    {
                        ms_20_1.Ms_exv6_D = response[25] == 255 ? 255 : response[25] / 2.0;
                    }
                    if (content_length >= 26)
                    {
                        ms_20_1.Ms_exv7_C = response[26] == 255 ? 255 : response[26] / 2.0;
                    }
                    if (content_length >= 27)
                    {
                        ms_20_1.Ms_exv7_D = response[27] == 255 ? 255 : response[27] / 2.0;
                    }
                    if (content_length >= 28)
                    {
                        ms_20_1.Ms_exv8_C = response[28] == 255 ? 255 : response[28] / 2.0;
                    }
                    if (content_length >= 29)
                    {
                        ms_20_1.Ms_exv8_D = response[29] == 255 ? 255 : response[29] / 2.0;
                    }
                    if (content_length >= 30)
                    {
                        ms_20_1.Ms_exv9_C = response[30] == 255 ? 255 : response[30] / 2.0;
                    }
                    if (content_length >= 31)
                    {
                        ms_20_1.Ms_exv9_D = response[31] == 255 ? 255 : response[31] / 2.0;
                    }
                    if (content_length >= 32)
                    {
                        ms_20_1.Ms_exv10_C = response[32] == 255 ? 255 : response[32] / 2.0;
                    }
                    if (content_length >= 33)
                    {
                        ms_20_1.Ms_exv10_D = response[33] == 255 ? 255 : response[33] / 2.0;
                    }
                    if (content_length >= 34)
                    {
                        ms_20_1.Ms_exv11_C = response[34] == 255 ? 255 : response[34] / 2.0;
                    }
                    if (content_length >= 35)
                    {
                        ms_20_1.Ms_exv11_D = response[35] == 255 ? 255 : response[35] / 2.0;
                    }
                    if (content_length >= 36)
                    {
                        ms_20_1.Ms_exv12_C = response[36] == 255 ? 255 : response[36] / 2.0;
                    }
                    if (content_length >= 37)
                    {
                        ms_20_1.Ms_exv12_D = response[37] == 255 ? 255 : response[37] / 2.0;
                    }
                    if (content_length >= 38)
                    {
                        ms_20_1.Ms_exv13_C = response[38] == 255 ? 255 : response[38] / 2.0;
                    }
                    if (content_length >= 39)
                    {
                        ms_20_1.Ms_exv13_D = response[39] == 255 ? 255 : response[39] / 2.0;
                    }
                    if (content_length >= 40)
                    {
                        ms_20_1.Ms_exv14_C = response[40] == 255 ? 255 : response[40] / 2.0;
                    }
                    if (content_length >= 41)
                    {
                        ms_20_1.Ms_exv14_D = response[41] == 255 ? 255 : response[41] / 2.0;
                    }
                    if (content_length >= 42)
                    {
                        ms_20_1.Ms_exv15_C = response[42] == 255 ? 255 : response[42] / 2.0;
                    }
                    if (content_length >= 43)
                    {
                        ms_20_1.Ms_exv15_D = response[43] == 255 ? 255 : response[43] / 2.0;
                    }
                    if (content_length >= 44)
                    {
                        ms_20_1.Ms_exv16_C = response[44] == 255 ? 255 : response[44] / 2.0;
                    }
                    if (content_length >= 45)
                    {
                        ms_20_1.Ms_exv16_D = response[45] == 255 ? 255 : response[45] / 2.0;
                    }

                    if (content_length >= 47)
                    {
                        // Two-byte values are little-endian, low byte first. Bytes 0xD0 and 0x07
                        // give 2000, which scales by 0.01 to 20.0. The raw sum 65535 is kept
                        // unscaled. The guard checks the higher index, 47, so both bytes are
                        // present.
                        ms_20_1.Ms_ps1 = (response[46] + response[47] * 256) == 65535 ? 65535 : ((response[46] + response[47] * 256) * 0.01);
                    }
                    if (content_length >= 49)
                    {
                        ms_20_1.Ms_ps2 = (response[48] + response[49] * 256) == 65535 ? 65535 : ((response[48] + response[49] * 256) * 0.01);
                    }
                    if (content_length >= 51)
                    {
                        ms_20_1.Ms_ps3 = (response[50] + response[51] * 256) == 65535 ? 65535 : ((response[50] + response[51] * 256) * 0.01);
                    }
                    if (content_length >= 53)
                    {
                        // The 16-bit sum is cast to Int16 so values above 32767 become negative
                        // before scaling by 0.1. For example, bytes 0x9C and 0xFF give 65436, then
                        // -100, then -10.0. Only the raw value 32767 is passed through unscaled.
                        ms_20_1.Ms_SCM1 = (response[52] + response[53] * 256) == 32767 ? 32767 : ((Int16)(response[52] + response[53] * 256) * 0.1);
                    }
                    if (content_length >= 55)
                    {
                        ms_20_1.Ms_SCM2 = (response[54] + response[55] * 256) == 32767 ? 32767 : ((Int16)(response[54] + response[55] * 256) * 0.1);
                    }
                    if (content_length >= 56)
                    {
                        // Temperatures use an offset of 80 and half steps, in integer arithmetic.
                        // A byte of 105 gives 25 / 2 = 12, and 75 gives -5 / 2 = -2, since the
                        // division truncates toward zero. A raw 255 stays 255.
                        ms_20_1.Ms_Tm1 = response[56] == 255 ? 255 : (response[56] - 80) / 2;
                    }
                    if (content_length >= 57)
                    {
                        ms_20_1.Ms_Tm2 = response[57] == 255 ? 255 : (response[57] - 80) / 2;
                    }
                    if (content_length >= 58)
                    {
                        ms_20_1.Ms_Tm3 = response[58] == 255 ? 255 : (response[58] - 80) / 2;
                    }
                    if (content_length >= 59)
                    {
                        ms_20_1.Ms_Tm4 = response[59] == 255 ? 255 : (response[59] - 80) / 2;
                    }
                    if (content_length >= 60)
                    {
                        // Byte 60 is a set of flags. Each output is a single bit masked and
                        // shifted down, so it is always 0 or 1.
                        ms_20_1.Ms_ALARM = response[60] & 1;
                        ms_20_1.Ms_SVME = (response[60] & 2) >> 1;
                        ms_20_1.Ms_PUMP = (response[60] & 4) >> 2;
                        ms_20_1.Ms_SVMC2 = (response[60] & 8) >> 3;
                        ms_20_1.Ms_ACFan = (response[60] & 0x10) >> 4;
                        ms_20_1.Ms_SVMC1 = (response[60] & 0x20) >> 5;
                        // Only bits 0 to 6 of byte 60 are read; bit 7 is not decoded.
                        ms_20_1.Ms_LIGHT = (response[60] & 0x40) >> 6;
                    }

                    if (content_length >= 61)
                    {
                        // Byte 61 carries seven more single-bit flags in bits 0 to 6, each stored
                        // as 0 or 1.
                        ms_20_1.Ms_refrigerant_leakage = response[61] & 1;
                        ms_20_1.Ms_sensor_fault = (response[61] & 0x2) >> 1;
                        ms_20_1.Ms_not_have_odu_config = (response[61] & 0x4) >> 2;
                        ms_20_1.Ms_is_ota = (response[61] & 0x8) >> 3;
                        ms_20_1.Ms_water_switch_states = (response[61] & 0x10) >> 4;
                        ms_20_1.Ms_pump_feedback = (response[61] & 0x20) >> 5;
                        ms_20_1.Ms_init = (response[61] & 0x40) >> 6;
                    }

                    if (content_length >= 62)
                    {
                        // Only bit 0 of byte 62 is read. The other seven bits are ignored.
                        ms_20_1.Ms_Exv1MinSign = response[62] & 1;
                    }
                    if (content_length >= 63)
                    {
                        // Power_off_state is the low three bits of byte 63, range 0 to 7. The
                        // upper five bits are dropped.
                        ms_20_1.Power_off_state = response[63] & 0b00000111;
                    }
                    if (content_length >= 64)
                    {
                        // Byte 64 maps one bit per pipeline, from bit 0 for pipeline 1 up to bit 7
                        // for pipeline 8. Each value is 0 or 1.
                        ms_20_1.Pipeline_1_connect_state = response[64] & 1;
                        ms_20_1.Pipeline_2_connect_state = (response[64] & 0b00000010) >> 1;
                        ms_20_1.Pipeline_3_connect_state = (response[64] & 0b00000100) >> 2;
                        ms_20_1.Pipeline_4_connect_state = (response[64] & 0b00001000) >> 3;
                        ms_20_1.Pipeline_5_connect_state = (response[64] & 0b00010000) >> 4;
                        ms_20_1.Pipeline_6_connect_state = (response[64] & 0b00100000) >> 5;
                        ms_20_1.Pipeline_7_connect_state = (response[64] & 0b01000000) >> 6;
                        ms_20_1.Pipeline_8_connect_state = (response[64] & 0b10000000) >> 7;

                    }
                    if (content_length >= 65)
                    {
                        // Byte 65 continues the map for pipelines 9 to 16 in the same bit order.
                        // It is the last index this decoder reads, so it needs a page length of at
                        // least 59.
                        ms_20_1.Pipeline_9_connect_state = response[65] & 1;
                        ms_20_1.Pipeline_10_connect_state = (response[65] & 0b00000010) >> 1;
                        ms_20_1.Pipeline_11_connect_state = (response[65] & 0b00000100) >> 2;
                        ms_20_1.Pipeline_12_connect_state = (response[65] & 0b00001000) >> 3;
                        ms_20_1.Pipeline_13_connect_state = (response[65] & 0b00010000) >> 4;
                        ms_20_1.Pipeline_14_connect_state = (response[65] & 0b00100000) >> 5;
                        ms_20_1.Pipeline_15_connect_state = (response[65] & 0b01000000) >> 6;
                        ms_20_1.Pipeline_16_connect_state = (response[65] & 0b10000000) >> 7;

                    }
                }
            }
            // Returns null on any rejection. Otherwise it returns the object with every field
            // whose index was covered by content_length.
            return ms_20_1;
        }
        /// <summary>
        /// Builds a ChoppingDevice_20_0 from a frame with function code 0x20, parameter page 0, and
        /// source type 2 in the high nibble of byte 5. It uses the same framing checks and header
        /// layout as Decoder_Ms_20_1, but its payload layout from byte 10 onward is different. It
        /// reads offsets up to 60, each behind its own length guard.
        /// </summary>
        public static ChoppingDevice_20_0 Decoder_ChoppingDevice_20_0(byte[] response)
        {
            ChoppingDevice_20_0 chd = null;
            if (response == null || response.Length < 7)
            {
                return null;
            }
            // As in the page-1 decoder, the package is byte 6 plus 10 bytes long, and it is
            // rejected unless its last byte is the tail code.
            var pakageLength = response[6] + 10;
            if (response.Length >= pakageLength && response[pakageLength - 1] == constant.CommandConstants.TailCode)
            {
                var fun_code = response[1];
                var tp_id = response[5] >> 4;
                var page = response[7];
                // Only the page number separates this decoder from Decoder_Ms_20_1. A page-1 frame
                // returns null here.
                if (fun_code == 0x20 && page == 0x00 && tp_id == 0x2)
                {
                    chd = new ChoppingDevice_20_0();
                    // content_length is pakageLength minus 4, so a guard of N keeps the read of
                    // response[N] inside the checked package.
                    var content_length = response[6] + 6;
                    chd.Target_device_address = response[2];
                    chd.Target_system_address = response[3] & 0x0F;
                    chd.Target_device_type = response[3] >> 4;
                    chd.Original_device_address = response[4];
                    chd.Original_system_address = response[5] & 0x0F;
                    chd.Original_device_type = response[5] >> 4;
                    chd.Page_length = response[6];
                    chd.Parameter_page = response[7];
                    // The fault bytes 8 and 9 are split the same way as in Decoder_Ms_20_1: a
                    // 9-bit code plus 4-bit and 3-bit parameters.
                    if (content_length >= 9)
                    {
                        // 首先计算故障位的值。并转化为对应的文本描述。
                        int Fault_Code = (response[8] + ((response[9] & Convert.ToInt32("00000001", 2)) * 256));
                        int Fault_Para1 = (response[9] & Convert.ToInt32("00011110", 2)) >> 1;
                        int Fault_Para2 = (response[9] & Convert.ToInt32("11100000", 2)) >> 5;

                        chd.Fault = get_fault(Fault_Code, Fault_Para1, Fault_Para2);
                    }
                    if (content_length >= 11)
                    {
                        // These three 16-bit values are little-endian with no scaling. Bytes 0x2C
                        // and 0x01 give 300, and the raw 65535 is kept. Each guard checks the odd
                        // high-byte index.
                        chd.Supercooling_exv1 = response[10] + response[11] * 256 == 65535 ? 65535 : (response[10] + response[11] * 256);
                    }
                    if (content_length >= 13)
                    {
                        chd.Supercooling_exv2 = response[12] + response[13] * 256 == 65535 ? 65535 : (response[12] + response[13] * 256);
                    }
                    if (content_length >= 15)
                    {
                        chd.Supercooling_exv3 = response[14] + response[15] * 256 == 65535 ? 65535 : (response[14] + response[15] * 256);
                    }
                    if (content_length >= 16)
                    {
                        // Bytes 16 to 39 hold twelve C/H pairs, C at the even index and H at the
                        // odd one. Each is halved, with 255 passed through.
                        chd.Cd_exv1_C = response[16] == 255 ? 255 : response[16] / 2.0;
                    }
                    if (content_length >= 17)
                    {
                        chd.Cd_exv1_H = response[17] == 255 ? 255 : response[17] / 2.0;
                    }
                    if (content_length >= 18)
                    {
                        chd.Cd_exv2_C = response[18] == 255 ? 255 : response[18] / 2.0;
                    }
                    if (content_length >= 19)
                    {
                        chd.Cd_exv2_H = response[19] == 255 ? 255 : response[19] / 2.0;
                    }
                    if (content_length >= 20)
                    {
                        chd.Cd_exv3_C = response[20] == 255 ? 255 : response[20] / 2.0;
                    }
                    if (content_length >= 21)
                    {
                        chd.Cd_exv3_H = response[21] == 255 ? 255 : response[21] / 2.0;
                    }
                    if (content_length >= 22)
                    {
                        chd.Cd_exv4_C = response[22] == 255 ? 255 : response[22] / 2.0;
                    }
                    if (content_length >= 23)
                    {
                        chd.Cd_exv4_H = response[23] == 255 ? 255 : response[23] / 2.0;
                    }
                    if (content_length >= 24)
                    {
                        chd.Cd_exv5_C = response[24] == 255 ? 255 : response[24] / 2.0;
                    }
                    if (content_length >= 25)
                    {
                        chd.Cd_exv5_H = response[25] == 255 ? 255 : response[25] / 2.0;
                    }
                    if (content_length >= 26)
                    {
                        chd.Cd_exv6_C = response[26] == 255 ? 255 : response[26] / 2.0;
                    }
                    if (content_length >= 27)
                    {
                        chd.Cd_exv6_H = response[27] == 255 ? 255 : response[27] / 2.0;
                    }
                    if (content_length >= 28)
                    {
                        chd.Cd_exv7_C = response[28] == 255 ? 255 : response[28] / 2.0;
                    }
                    if (content_length >= 29)
                    {
                        chd.Cd_exv7_H = response[29] == 255 ? 255 : response[29] / 2.0;
                    }
                    if (content_length >= 30)
                    {
                        chd.Cd_exv8_C = response[30] == 255 ? 255 : response[30] / 2.0;
                    }
                    if (content_length >= 31)
                    {
                        chd.Cd_exv8_H = response[31] == 255 ? 255 : response[31] / 2.0;
                    }
                    if (content_length >= 32)
                    {
                        chd.Cd_exv9_C = response[32] == 255 ? 255 : response[32] / 2.0;
                    }
                    if (content_length >= 33)
                    {
                        chd.Cd_exv9_H = response[33] == 255 ? 255 : response[33] / 2.0;
                    }
                    if (content_length >= 34)
                    {
                        chd.Cd_exv10_C = response[34] == 255 ? 255 : response[34] / 2.0;
                    }
                    if (content_length >= 35)
                    {
                        chd.Cd_exv10_H = response[35] == 255 ? 255 : response[35] / 2.0;
                    }
                    if (content_length >= 36)
                    {
                        chd.Cd_exv11_C = response[36] == 255 ? 255 : response[36] / 2.0;
                    }
                    if (content_length >= 37)
                    {
                        chd.Cd_exv11_H = response[37] == 255 ? 255 : response[37] / 2.0;
                    }
                    if (content_length >= 38)
                    {
                        chd.Cd_exv12_C = response[38] == 255 ? 255 : response[38] / 2.0;
                    }
                    if (content_length >= 39)
                    {
                        chd.Cd_exv12_H = response[39] == 255 ? 255 : response[39] / 2.0;
                    }
                    if (content_length >= 40)
                    {
                        // Bytes 40 to 42 give two bits per valve, A then B, for valves 1 to 12.
                        // Valve n uses bits 2(n-1) and 2(n-1)+1 within its byte, and all 8 bits of
                        // each byte are used.
                        chd.Refrigerant_leak_valve_1A = response[40] & 1;
                        chd.Refrigerant_leak_valve_1B = (response[40] & 2) >> 1;
                        chd.Refrigerant_leak_valve_2A = (response[40] & 4) >> 2;
                        chd.Refrigerant_leak_valve_2B = (response[40] & 8) >> 3;
                        chd.Refrigerant_leak_valve_3A = (response[40] & 0x10) >> 4;
                        chd.Refrigerant_leak_valve_3B = (response[40] & 0x20) >> 5;
                        chd.Refrigerant_leak_valve_4A = (response[40] & 0x40) >> 6;
                        chd.Refrigerant_leak_valve_4B = (response[40] & 0x80) >> 7;
                    }
                    if (content_length >= 41)
                    {
                        chd.Refrigerant_leak_valve_5A = response[41] & 1;
                        chd.Refrigerant_leak_valve_5B = (response[41] & 2) >> 1;
                        chd.Refrigerant_leak_valve_6A = (response[41] & 4) >> 2;
                        chd.Refrigerant_leak_valve_6B = (response[41] & 8) >> 3;
                        chd.Refrigerant_leak_valve_7A = (response[41] & 0x10) >> 4;
                        chd.Refrigerant_leak_valve_7B = (response[41] & 0x20) >> 5;
                        chd.Refrigerant_leak_valve_8A = (response[41] & 0x40) >> 6;
                        chd.Refrigerant_leak_valve_8B = (response[41] & 0x80) >> 7;
                    }
                    if (content_length >= 42)
                    {
                        chd.Refrigerant_leak_valve_9A = response[42] & 1;
                        chd.Refrigerant_leak_valve_9B = (response[42] & 2) >> 1;
                        chd.Refrigerant_leak_valve_10A = (response[42] & 4) >> 2;
                        chd.Refrigerant_leak_valve_10B = (response[42] & 8) >> 3;
                        chd.Refrigerant_leak_valve_11A = (response[42] & 0x10) >> 4;
                        chd.Refrigerant_leak_valve_11B = (response[42] & 0x20) >> 5;
                        chd.Refrigerant_leak_valve_12A = (response[42] & 0x40) >> 6;
                        chd.Refrigerant_leak_valve_12B = (response[42] & 0x80) >> 7;
                    }
                    if (content_length >= 43)
                    {
                        // Uses the same integer temperature rule as Ms_Tm1. For example, 100 gives
                        // (100 - 80) / 2 = 10, and 255 is kept.
                        chd.Cd_T1C1 = response[43] == 255 ? 255 : (response[43] - 80) / 2;
                    }
                    if (content_length >= 44)
                    {
                        chd.Cd_T1C2 = response[44] == 255 ? 255 : (response[44] - 80) / 2;
                    }
                    if (content_length >= 45)
                    {
                        chd.Cd_T1C3 = response[45] == 255 ? 255 : (response[45] - 80) / 2;
                    }
                    if (content_length >= 46)
                    {
                        // The C/H pairs resume at bytes 46 to 53 for numbers 13 to 16, after the
                        // valve and temperature bytes.
                        chd.Cd_exv13_C = response[46] == 255 ? 255 : response[46] / 2.0;
                    }
                    if (content_length >= 47)
                    {
                        chd.Cd_exv13_H = response[47] == 255 ? 255 : response[47] / 2.0;
                    }
                    if (content_length >= 48)
                    {
                        chd.Cd_exv14_C = response[48] == 255 ? 255 : response[48] / 2.0;
                    }
                    if (content_length >= 49)
                    {
                        chd.Cd_exv14_H = response[49] == 255 ? 255 : response[49] / 2.0;
                    }
                    if (content_length >= 50)
                    {
                        chd.Cd_exv15_C = response[50] == 255 ? 255 : response[50] / 2.0;
                    }
                    if (content_length >= 51)
                    {
                        chd.Cd_exv15_H = response[51] == 255 ? 255 : response[51] / 2.0;
                    }
                    if (content_length >= 52)
                    {
                        chd.Cd_exv16_C = response[52] == 255 ? 255 : response[52] / 2.0;
                    }
                    if (content_length >= 53)
                    {
                        chd.Cd_exv16_H = response[53] == 255 ? 255 : response[53] / 2.0;
                    }
                    if (content_length >= 55)
                    {
                        // Fan_exv4 is a raw little-endian 16-bit value from bytes 54 and 55, with
                        // no scaling. 65535 is passed through.
                        chd.Fan_exv4 = (response[54] + response[55] * 256) == 65535 ? 65535 : (response[54] + response[55] * 256);
                    }
                    if (content_length >= 56)
                    {
                        // Byte 56 holds the A and B bits for valves 13 to 16, in the same
                        // two-bits-per-valve order as bytes 40 to 42.
                        chd.Refrigerant_leak_valve_13A = response[56] & 1;
                        chd.Refrigerant_leak_valve_13B = (response[56] & 2) >> 1;
                        chd.Refrigerant_leak_valve_14A = (response[56] & 4) >> 2;
                        chd.Refrigerant_leak_valve_14B = (response[56] & 8) >> 3;
                        chd.Refrigerant_leak_valve_15A = (response[56] & 0x10) >> 4;
                        chd.Refrigerant_leak_valve_15B = (response[56] & 0x20) >> 5;
                        chd.Refrigerant_leak_valve_16A = (response[56] & 0x40) >> 6;
                        chd.Refrigerant_leak_valve_16B = (response[56] & 0x80) >> 7;
                    }
                    if (content_length >= 57)
                    {
                        // The flags in byte 57 use the same bit positions as byte 60 in the page-1
                        // decoder. Bit 7 is not read.
                        chd.Cd_ALARM = response[57] & 1;
                        chd.Cd_SVME = (response[57] & 2) >> 1;
                        chd.Cd_PUMP = (response[57] & 4) >> 2;
                        chd.Cd_SVMC2 = (response[57] & 8) >> 3;
                        chd.Cd_ACFan = (response[57] & 0x10) >> 4;
                        chd.Cd_SVMC1 = (response[57] & 0x20) >> 5;
                        chd.Cd_LIGHT = (response[57] & 0x40) >> 6;
                    }

                    if (content_length >= 58)
                    {
                        // Byte 58 mirrors the page-1 status byte in bits 0 to 6, each stored as 0
                        // or 1.
                        chd.Cd_refrigerant_leakage = response[58] & 1;
                        chd.Cd_sensor_fault = (response[58] & 0x2) >> 1;
                        chd.Cd_not_have_odu_config = (response[58] & 0x4) >> 2;
                        chd.Cd_is_ota = (response[58] & 0x8) >> 3;
                        chd.Cd_water_switch_states = (response[58] & 0x10) >> 4;
                        chd.Cd_pump_feedback = (response[58] & 0x20) >> 5;
                        chd.Cd_init = (response[58] & 0x40) >> 6;
                    }
                    if (content_length >= 59)
                    {
                        // Low three bits only, range 0 to 7.
                        chd.Power_off_state = response[59] & 0b00000111;
                    }
                    if (content_length >= 60)
                    {
                        // Only pipelines 1 to 8 are decoded, from byte 60. This is the last index
                        // read, so it needs a page length of at least 54.
                        chd.Pipeline_1_connect_state = response[60] & 1;
                        chd.Pipeline_2_connect_state = (response[60] & 0b00000010) >> 1;
                        chd.Pipeline_3_connect_state = (response[60] & 0b00000100) >> 2;
                        chd.Pipeline_4_connect_state = (response[60] & 0b00001000) >> 3;
                        chd.Pipeline_5_connect_state = (response[60] & 0b00010000) >> 4;
                        chd.Pipeline_6_connect_state = (response[60] & 0b00100000) >> 5;
                        chd.Pipeline_7_connect_state = (response[60] & 0b01000000) >> 6;
                        chd.Pipeline_8_connect_state = (response[60] & 0b10000000) >> 7;

                    }
                }
            }
            // Returns null on any rejection, or a partly or fully filled object depending on the
            // page length.
            return chd;
        }

        /// <summary>
        /// Builds a Middleware_2F_0 from a frame with function code 0x2F and parameter page 0.
        /// Unlike the two 0x20 decoders, it does not check the device type in byte 5. It reads
        /// versions, a mode byte, a machine-mode byte, eight 16-bit openings, and pipeline merge
        /// flags, at offsets 8 to 32.
        /// </summary>
        public static Middleware_2F_0 Decoder_Middleware_2F_0(byte[] response_2f_0)
        {
            Middleware_2F_0 middleware_2F_0 = null;
            // At least 7 bytes are needed so byte 6 can be read. Anything shorter, or null,
            // returns null.
            if (response_2f_0 == null || response_2f_0.Length < 7)
            {
                return null;
            }
            var pakageLength = response_2f_0[6] + 10;
            // The length test comes before the tail test so the tail index stays in bounds. Extra
            // bytes after the package are ignored.
            if (response_2f_0.Length >= pakageLength && response_2f_0[pakageLength - 1] == constant.CommandConstants.TailCode)
            {
                var fun_code_1 = response_2f_0[1];
                var page_1 = response_2f_0[7];
                // Any other function code or page leaves the result null.
                if (fun_code_1 == 0x2f && page_1 == 0x00)
                {
                    middleware_2F_0 = new Middleware_2F_0();
                    // As in the other decoders, this is pakageLength minus 4, and it gates every
                    // indexed read below.
                    var content_length_2f_0 = response_2f_0[6] + 6;
                    middleware_2F_0.Target_device_address = response_2f_0[2];
                    middleware_2F_0.Target_system_address = response_2f_0[3] & 0x0F;
                    middleware_2F_0.Target_device_type = response_2f_0[3] >> 4;
                    middleware_2F_0.Original_device_address = response_2f_0[4];
                    middleware_2F_0.Original_system_address = response_2f_0[5] & 0x0F;
                    middleware_2F_0.Original_device_type = response_2f_0[5] >> 4;
                    middleware_2F_0.Page_length = response_2f_0[6];
                    middleware_2F_0.Parameter_page = response_2f_0[7];
                    if (content_length_2f_0 >= 8)
                    {
                        middleware_2F_0.M_major_version = response_2f_0[8];
                    }
                    if (content_length_2f_0 >= 9)
                    {
                        middleware_2F_0.M_minor_version = response_2f_0[9];
                    }
                    if (content_length_2f_0 >= 10)
                    {
                        // Byte 10 is converted with the ToInt extension rather than stored as the
                        // raw byte.
                        middleware_2F_0.M_machine_type = response_2f_0[10].ToInt();
                    }
                    if (content_length_2f_0 >= 12)
                    {
                        // The low nibble of byte 12 is the mode, range 0 to 15. Bits 4 to 7 are
                        // four separate 0/1 flags.
                        middleware_2F_0.M_mode = response_2f_0[12] & 0b00001111;
                        middleware_2F_0.M_customization_enabled = (response_2f_0[12] & 0b00010000) >> 4;
                        middleware_2F_0.M_is_elec_lock_mode = (response_2f_0[12] & 0b00100000) >> 5;
                        middleware_2F_0.M_is_my_home = (response_2f_0[12] & 0b01000000) >> 6;
                        middleware_2F_0.M_is_elec_heat = (response_2f_0[12] & 0b10000000) >> 7;
                    }
                    //根据实际机器包识别机器具体是哪种工作模式。
                    int f_h = Convert.ToInt32(middleware_2F_0.M_mode);
                    // Byte 12 is decoded before byte 11 on purpose. The mode read from byte 12
                    // must be in M_mode, and so in f_h, before Set_Idu_machine_mode uses it. If
                    // the page is too short to cover byte 12, f_h comes from the value M_mode has
                    // on a new object.
                    if (content_length_2f_0 >= 11)
                    {
                        // Only the low six bits of byte 11 are passed, range 0 to 63. Bits 6 and 7
                        // are dropped before Set_Idu_machine_mode sees them.
                        middleware_2F_0.Set_Idu_machine_mode(f_h, response_2f_0[11] & 0b00111111);
                    }
                    if (content_length_2f_0 >= 13)
                    {
                        // Byte 13 is stored raw, with no scaling or sentinel check.
                        middleware_2F_0.M_protocol_version = response_2f_0[13];
                    }


                    if (content_length_2f_0 >= 15)
                    {
                        // The openings are little-endian 16-bit values without scaling. Bytes 0xF4
                        // and 0x01 give 500, and the raw 65535 is kept as is. Each guard checks
                        // the high-byte index.
                        middleware_2F_0.ExvnA_opening = (response_2f_0[14] + response_2f_0[15] * 256) == 65535 ? 65535 : (response_2f_0[14] + response_2f_0[15] * 256);
                    }
                    if (content_length_2f_0 >= 17)
                    {
                        middleware_2F_0.ExvnB_opening = (response_2f_0[16] + response_2f_0[17] * 256) == 65535 ? 65535 : (response_2f_0[16] + response_2f_0[17] * 256);
                    }
                    if (content_length_2f_0 >= 19)
                    {
                        middleware_2F_0.ExvnC_opening = (response_2f_0[18] + response_2f_0[19] * 256) == 65535 ? 65535 : (response_2f_0[18] + response_2f_0[19] * 256);
                    }
                    if (content_length_2f_0 >= 21)
                    {
                        middleware_2F_0.ExvnD_opening = (response_2f_0[20] + response_2f_0[21] * 256) == 65535 ? 65535 : (response_2f_0[20] + response_2f_0[21] * 256);
                    }
                    if (content_length_2f_0 >= 23)
                    {
                        // Bytes 22 to 29 hold four more openings using the same two-byte rule as
                        // bytes 14 to 21.
                        middleware_2F_0.Exv1_opening = (response_2f_0[22] + response_2f_0[23] * 256) == 65535 ? 65535 : (response_2f_0[22] + response_2f_0[23] * 256);
                    }
                    if (content_length_2f_0 >= 25)
                    {
                        middleware_2F_0.Exv2_opening = (response_2f_0[24] + response_2f_0[25] * 256) == 65535 ? 65535 : (response_2f_0[24] + response_2f_0[25] * 256);
                    }
                    if (content_length_2f_0 >= 27)
                    {
                        middleware_2F_0.Exv3_opening = (response_2f_0[26] + response_2f_0[27] * 256) == 65535 ? 65535 : (response_2f_0[26] + response_2f_0[27] * 256);
                    }
                    if (content_length_2f_0 >= 29)
                    {
                        middleware_2F_0.Exv4_opening = (response_2f_0[28] + response_2f_0[29] * 256) == 65535 ? 65535 : (response_2f_0[28] + response_2f_0[29] * 256);
                    }
                    if (content_length_2f_0 >= 30)
                    {
                        // Bytes 30 and 31 are copied raw, with no scaling or sentinel check.
                        middleware_2F_0.Slave_software_main_version = response_2f_0[30];
                    }
                    if (content_length_2f_0 >= 31)
                    {
                        middleware_2F_0.Slave_software_sub_version = response_2f_0[31];
                    }
                    if (content_length_2f_0 >= 32)
                    {
                        // Byte 32 has one bit per adjacent pipeline pair, from bit 0 for pair 0-1
                        // up to bit 7 for pair 14-15. Each value is 0 or 1.
                        middleware_2F_0.Pipeline_merge_0_1 = response_2f_0[32] & 1;
                        middleware_2F_0.Pipeline_merge_2_3 = (response_2f_0[32] & 0b00000010) >> 1;
                        middleware_2F_0.Pipeline_merge_4_5 = (response_2f_0[32] & 0b00000100) >> 2;
                        middleware_2F_0.Pipeline_merge_6_7 = (response_2f_0[32] & 0b00001000) >> 3;
                        middleware_2F_0.Pipeline_merge_8_9 = (response_2f_0[32] & 0b00010000) >> 4;
                        middleware_2F_0.Pipeline_merge_10_11 = (response_2f_0[32] & 0b00100000) >> 5;
                        middleware_2F_0.Pipeline_merge_12_13 = (response_2f_0[32] & 0b01000000) >> 6;
                        middleware_2F_0.Pipeline_merge_14_15 = (response_2f_0[32] & 0b10000000) >> 7;

                    }
                }
            }
            // Returns null when any framing, code, or page check fails. Otherwise it returns the
            // object with every field that the page length covers.
            return middleware_2F_0;
        }
    }
}
