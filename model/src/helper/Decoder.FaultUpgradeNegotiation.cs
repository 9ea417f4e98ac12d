/*
 * Turns raw reply frames held in byte arrays into model objects, and turns packed fault words into
 * short display codes. The upgrade decoders for command 41 share one header layout and pick a
 * success or an error payload from the sub-code byte. The fault-analysis decoders and the 1D
 * negotiation decoders find their frame length from byte 6 plus 10 and check a tail byte at its
 * end. Fault words go through get_fault, then appendFault, then get_fault_main_code to build
 * strings such as "1b22". Every method is static and keeps no state. A null result means the frame
 * was rejected.
 */
using System;
using System.Linq;

namespace helper
{
    /// <summary>
    /// 解码器
    /// </summary>
    public partial class Decoder
    {

        /// <summary>
        /// 获取故障码
        /// </summary>
        /// <param name="fault_main_code"></param>
        /// <param name="fault_segmentation"></param>
        /// <param name="fault_number"></param>
        /// <returns></returns>
        public static string get_fault(int fault_main_code, int fault_segmentation, int fault_number)
        {
            // Maps the main code into 13 bands of 20 values, one letter per band, and passes the
            // offset inside the band (1..20) to appendFault along with the raw segmentation and
            // number. Example: get_fault(23, 2, 1) falls in 21..40, so it calls appendFault(3, 2,
            // 1, "b"), which returns "1b22". A main code of 0 gives "--". A negative code or one
            // above 260 matches no branch, so the result is null.
            string fault_str = null;
            if (fault_main_code == 0)
            {
                // Zero never reaches appendFault, so it carries no number or segmentation digits.
                fault_str = "--";
            }
            else if (fault_main_code >= 1 && fault_main_code <= 20)
            {
                fault_str = appendFault(fault_main_code, fault_segmentation, fault_number, "A");
            }
            else if (fault_main_code >= 21 && fault_main_code <= 40)
            {
                fault_str = appendFault(fault_main_code - 20, fault_segmentation, fault_number, "b");
            }
            else if (fault_main_code >= 41 && fault_main_code <= 60)
            {
                fault_str = appendFault(fault_main_code - 40, fault_segmentation, fault_number, "C");
            }
            else if (fault_main_code >= 61 && fault_main_code <= 80)
            {
                fault_str = appendFault(fault_main_code - 60, fault_segmentation, fault_number, "E");
            }
            else if (fault_main_code >= 80 && fault_main_code <= 100)
            {
                // The value 80 is already caught by the "E" branch above, so in practice this
                // branch receives 81..100 and passes offsets 1..20.
                fault_str = appendFault(fault_main_code - 80, fault_segmentation, fault_number, "F");
            }
            else if (fault_main_code >= 101 && fault_main_code <= 120)
            {
                fault_str = appendFault(fault_main_code - 100, fault_segmentation, fault_number, "H");
            }
            else if (fault_main_code >= 121 && fault_main_code <= 140)
            {
                fault_str = appendFault(fault_main_code - 120, fault_segmentation, fault_number, "L");
            }
            else if (fault_main_code >= 141 && fault_main_code <= 160)
            {
                fault_str = appendFault(fault_main_code - 140, fault_segmentation, fault_number, "J");
            }
            else if (fault_main_code >= 161 && fault_main_code <= 180)
            {
                fault_str = appendFault(fault_main_code - 160, fault_segmentation, fault_number, "n");
            }
            else if (fault_main_code >= 181 && fault_main_code <= 200)
            {
                fault_str = appendFault(fault_main_code - 180, fault_segmentation, fault_number, "P");
            }
            else if (fault_main_code >= 201 && fault_main_code <= 220)
            {
                fault_str = appendFault(fault_main_code - 200, fault_segmentation, fault_number, "r");
            }
            else if (fault_main_code >= 221 && fault_main_code <= 240)
            {
                fault_str = appendFault(fault_main_code - 220, fault_segmentation, fault_number, "t");
            }
            else if (fault_main_code >= 241 && fault_main_code <= 260)
            {
                fault_str = appendFault(fault_main_code - 240, fault_segmentation, fault_number, "U");
            }
            // Null here means the main code fell outside every band.
            return fault_str;
        }

        /// <summary>
        /// Builds the string as number, then prefix letter, then one code character, then
        /// segmentation. The number part is written only when it is above 0, and so is the
        /// segmentation part. Example: appendFault(3, 2, 1, "b") gives "1" + "b" + "2" + "2" =
        /// "1b22". appendFault(17, 0, 0, "A") gives "AH".
        /// </summary>
        private static string appendFault(int fault_main_code, int fault_segmentation, int fault_number, string prefix)
        {
            string fault_str = null;
            if (fault_number > 0)
            {
                fault_str = fault_number.ToString();
            }
            // C# string concatenation treats the null start value as empty, so with no number the
            // result begins directly with the prefix. A null from get_fault_main_code also adds
            // nothing.
            fault_str += prefix + get_fault_main_code(fault_main_code);
            if (fault_segmentation > 0)
            {
                // Segmentation is written in decimal, so values 10..15 add two characters. For
                // example, "A1" followed by 12 becomes "A112".
                fault_str += fault_segmentation.ToString();
            }
            return fault_str;
        }

        /// <summary>
        /// Offsets 1..16 become one uppercase hex digit of the offset minus 1, so 1 gives "0", 11
        /// gives "A" and 16 gives "F". Offsets 17..20 become the letters H, L, P and U. Any other
        /// value returns null.
        /// </summary>
        private static string get_fault_main_code(int fault_main_code)
        {
            string fault_str = null;
            if (fault_main_code >= 1 && fault_main_code <= 16)
            {
                // Convert.ToString with base 16 yields lowercase digits, hence ToUpper. For
                // example, 14 becomes 13, which becomes "d" and then "D".
                fault_str = Convert.ToString(fault_main_code - 1, 16).ToUpper();
            }
            // The switch runs after the if, but its cases 17..20 lie outside 1..16, so at most one
            // of the two assigns fault_str.
            switch (fault_main_code)
            {
                case 17:
                    fault_str = "H";
                    break;
                case 18:
                    fault_str = "L";
                    break;
                case 19:
                    fault_str = "P";
                    break;
                case 20:
                    fault_str = "U";
                    break;
            }

            return fault_str;
        }


        /// <summary>
        /// 解码 41 读取状态
        /// 目标设备总是主机
        /// </summary>
        /// <returns>解码对象，返回null表示解析失败</returns>
        public static model.Upgrade_41_01 Decoder_Upgrade_41_01(byte[] response_41_01)
        {

            // Null is returned only when the array is too short or byte 1 is not cmd_41. Otherwise
            // an object comes back with the header filled even when the payload or tail check
            // fails, and the payload fields then keep their defaults.
            model.Upgrade_41_01 response = null;

            // Twelve bytes cover indices 0..11, which the header assignments below read
            // unconditionally.
            if (response_41_01 == null || response_41_01.Length < 12)
            {
                return response;
            }


            int type = response_41_01[1];
            // The sub-code byte decides which payload layout follows: the plain sub-command is a
            // success reply, and a value with bit 0x80 is an error reply.
            int status = response_41_01[7];

            if (type == constant.CommandConstants.cmd_41)
            {

                response = new model.Upgrade_41_01();
                response.Target_device_address = response_41_01[2];
                response.Target_system_address = response_41_01[3];
                response.Original_device_address = response_41_01[4];
                response.Original_system_address = response_41_01[5];
                response.Data_length = response_41_01[6];
                response.Sub_code = response_41_01[7];
                // Two-byte fields are little-endian, low byte first. For example, 0x34 then 0x12
                // gives 0x1234, which is 4660.
                response.Device_main_type = response_41_01[8] + response_41_01[9] * 256;
                response.Device_sub_type = response_41_01[10] + response_41_01[11] * 256;



                if (status == constant.CommandConstants.sub_cmd_01)
                {
                    // The success payload spans bytes 12..16 and the tail sits at byte 19, so 20
                    // bytes are required. Bytes 17 and 18 are not read.
                    if (response_41_01.Length >= 20)
                    {
                        int tailCode = response_41_01[19];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            // Four little-endian bytes. For example, 00 10 00 00 gives 4096.
                            response.Firmware_content_length = response_41_01[12] + response_41_01[13] * 256 + response_41_01[14] * 256 * 256 + response_41_01[15] * 256 * 256 * 256;
                            response.Load_firmware_frame_length = response_41_01[16];
                        }
                    }
                }

                // The error layout applies when the sub-command has bit 0x80 set or the status is
                // exactly 0x80. It is tested separately from the success branch above.
                if (status == (constant.CommandConstants.sub_cmd_01 | 0X80) || status == 0X80)
                {
                    // The error code is at byte 12 and the tail at byte 15, so 16 bytes are
                    // needed. This is shorter than the success frame.
                    if (response_41_01.Length >= 16)
                    {
                        int tailCode = response_41_01[15];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            // If the tail does not match, ErrorCode keeps its default and the
                            // object is still returned with its header.
                            response.ErrorCode = response_41_01[12];
                        }
                    }
                }
            }


            return response;

        }




        /// <summary>
        /// 解码 41 读取状态
        /// 目标设备总是主机
        /// </summary>
        /// <returns>解码对象，返回null表示解析失败</returns>
        public static model.Upgrade_41_02 Decoder_Upgrade_41_02(byte[] response_41_02)
        {

            // Uses the same header, null rules and error layout as Decoder_Upgrade_41_01. The
            // success payload carries a frame number and a frame length instead of a total size.
            model.Upgrade_41_02 response = null;

            if (response_41_02 == null || response_41_02.Length < 12)
            {
                return response;
            }


            int type = response_41_02[1];
            int status = response_41_02[7];

            if (type == constant.CommandConstants.cmd_41)
            {

                response = new model.Upgrade_41_02();
                response.Target_device_address = response_41_02[2];
                response.Target_system_address = response_41_02[3];
                response.Original_device_address = response_41_02[4];
                response.Original_system_address = response_41_02[5];
                response.Data_length = response_41_02[6];
                response.Sub_code = response_41_02[7];
                response.Device_main_type = response_41_02[8] + response_41_02[9] * 256;
                response.Device_sub_type = response_41_02[10] + response_41_02[11] * 256;



                if (status == constant.CommandConstants.sub_cmd_02)
                {
                    // The payload occupies bytes 12..14 and the tail sits at byte 17, so 18 bytes
                    // are needed.
                    if (response_41_02.Length >= 18)
                    {
                        int tailCode = response_41_02[17];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            // Little-endian 16-bit value. For example, 0x05 then 0x01 gives 261.
                            response.Load_firmware_frame_number = response_41_02[12] + response_41_02[13] * 256;
                            response.Load_firmware_frame_length = response_41_02[14];
                        }
                    }
                }

                // Error replies keep the shared 16-byte layout, with the code at byte 12 and the
                // tail at byte 15.
                if (status == (constant.CommandConstants.sub_cmd_02 | 0X80) || status == 0X80)
                {
                    if (response_41_02.Length >= 16)
                    {
                        int tailCode = response_41_02[15];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            response.ErrorCode = response_41_02[12];

                        }
                    }
                }
            }


            return response;

        }

        /// <summary>
        /// 解码 41 读取状态
        /// 目标设备总是主机
        /// </summary>
        /// <returns>解码对象，返回null表示解析失败</returns>
        public static model.Upgrade_41_03 Decoder_Upgrade_41_03(byte[] response_41_03)
        {

            // Uses the same header and error handling as the other 41 decoders. Its success
            // payload is a four-byte checksum.
            model.Upgrade_41_03 response = null;

            if (response_41_03 == null || response_41_03.Length < 12)
            {
                return response;
            }


            int type = response_41_03[1];
            int status = response_41_03[7];

            if (type == constant.CommandConstants.cmd_41)
            {

                response = new model.Upgrade_41_03();
                response.Target_device_address = response_41_03[2];
                response.Target_system_address = response_41_03[3];
                response.Original_device_address = response_41_03[4];
                response.Original_system_address = response_41_03[5];
                response.Data_length = response_41_03[6];
                response.Sub_code = response_41_03[7];
                response.Device_main_type = response_41_03[8] + response_41_03[9] * 256;
                response.Device_sub_type = response_41_03[10] + response_41_03[11] * 256;



                if (status == constant.CommandConstants.sub_cmd_03)
                {
                    // The checksum occupies bytes 12..15 and the tail sits at byte 18, so 19 bytes
                    // are required. Bytes 16 and 17 are not read.
                    if (response_41_03.Length >= 19)
                    {
                        int tailCode = response_41_03[18];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            // The u suffixes promote the whole sum to uint, so a top byte up to
                            // 0xFF fits. For example, FF FF FF FF gives 4294967295.
                            response.Firmware_check_crc32 = response_41_03[12] + response_41_03[13] * 256u + response_41_03[14] * 65536u + response_41_03[15] * 16777216u;
                        }
                    }
                }

                if (status == (constant.CommandConstants.sub_cmd_03 | 0X80) || status == 0X80)
                {
                    if (response_41_03.Length >= 16)
                    {
                        int tailCode = response_41_03[15];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            response.ErrorCode = response_41_03[12];
                        }
                    }
                }
            }


            return response;

        }

        /// <summary>
        /// 解码 41 读取状态
        /// 目标设备总是主机
        /// </summary>
        /// <returns>解码对象，返回null表示解析失败</returns>
        public static model.Upgrade_41_04 Decoder_Upgrade_41_04(byte[] response_41_04)
        {

            // This decoder has no success payload. A plain sub_cmd_04 reply yields the header
            // only, and just the error layout fills an extra field.
            model.Upgrade_41_04 response = null;

            if (response_41_04 == null || response_41_04.Length < 12)
            {
                return response;
            }


            int type = response_41_04[1];
            int status = response_41_04[7];

            if (type == constant.CommandConstants.cmd_41)
            {

                response = new model.Upgrade_41_04();
                response.Target_device_address = response_41_04[2];
                response.Target_system_address = response_41_04[3];
                response.Original_device_address = response_41_04[4];
                response.Original_system_address = response_41_04[5];
                response.Data_length = response_41_04[6];
                response.Sub_code = response_41_04[7];
                response.Device_main_type = response_41_04[8] + response_41_04[9] * 256;
                response.Device_sub_type = response_41_04[10] + response_41_04[11] * 256;



                // Only error replies add data: the code at byte 12, checked against a tail at byte
                // 15.
                if (status == (constant.CommandConstants.sub_cmd_04 | 0X80) || status == 0X80)
                {
                    if (response_41_04.Length >= 16)
                    {
                        int tailCode = response_41_04[15];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            response.ErrorCode = response_41_04[12];
                        }
                    }
                }
            }


            return response;

        }

        /// <summary>
        /// 解码 41 读取状态
        /// 目标设备总是主机
        /// </summary>
        /// <returns>解码对象，返回null表示解析失败</returns>
        public static model.Upgrade_41_05 Decoder_Upgrade_41_05(byte[] response_41_05)
        {

            // Uses the same header as the other 41 decoders. Success and error replies here have
            // the same size.
            model.Upgrade_41_05 response = null;

            if (response_41_05 == null || response_41_05.Length < 12)
            {
                return response;
            }


            int type = response_41_05[1];
            int status = response_41_05[7];

            if (type == constant.CommandConstants.cmd_41)
            {

                response = new model.Upgrade_41_05();
                response.Target_device_address = response_41_05[2];
                response.Target_system_address = response_41_05[3];
                response.Original_device_address = response_41_05[4];
                response.Original_system_address = response_41_05[5];
                response.Data_length = response_41_05[6];
                response.Sub_code = response_41_05[7];
                response.Device_main_type = response_41_05[8] + response_41_05[9] * 256;
                response.Device_sub_type = response_41_05[10] + response_41_05[11] * 256;



                // Both layouts put their value at byte 12 and the tail at byte 15, so only the
                // status decides whether byte 12 lands in Upgrade_status or in ErrorCode.
                if (status == constant.CommandConstants.sub_cmd_05)
                {
                    if (response_41_05.Length >= 16)
                    {
                        int tailCode = response_41_05[15];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            response.Upgrade_status = response_41_05[12];

                        }
                    }
                }

                if (status == (constant.CommandConstants.sub_cmd_05 | 0X80) || status == 0X80)
                {
                    if (response_41_05.Length >= 16)
                    {
                        int tailCode = response_41_05[15];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            response.ErrorCode = response_41_05[12];
                        }
                    }
                }
            }


            return response;

        }

        /// <summary>
        /// 解码 41 读取状态
        /// 目标设备总是主机
        /// </summary>
        /// <returns>解码对象，返回null表示解析失败</returns>
        public static model.Upgrade_41_07 Decoder_Upgrade_41_07(byte[] response_41_07)
        {

            // Follows the Decoder_Upgrade_41_05 pattern: byte 12 becomes Is_upgrade on success or
            // ErrorCode on error, with the tail at byte 15 in both cases.
            model.Upgrade_41_07 response = null;

            if (response_41_07 == null || response_41_07.Length < 12)
            {
                return response;
            }


            int type = response_41_07[1];
            int status = response_41_07[7];

            if (type == constant.CommandConstants.cmd_41)
            {

                response = new model.Upgrade_41_07();
                response.Target_device_address = response_41_07[2];
                response.Target_system_address = response_41_07[3];
                response.Original_device_address = response_41_07[4];
                response.Original_system_address = response_41_07[5];
                response.Data_length = response_41_07[6];
                response.Sub_code = response_41_07[7];
                response.Device_main_type = response_41_07[8] + response_41_07[9] * 256;
                response.Device_sub_type = response_41_07[10] + response_41_07[11] * 256;



                if (status == constant.CommandConstants.sub_cmd_07)
                {
                    if (response_41_07.Length >= 16)
                    {
                        int tailCode = response_41_07[15];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            response.Is_upgrade = response_41_07[12];

                        }
                    }
                }

                if (status == (constant.CommandConstants.sub_cmd_07 | 0X80) || status == 0X80)
                {
                    if (response_41_07.Length >= 16)
                    {
                        int tailCode = response_41_07[15];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            response.ErrorCode = response_41_07[12];
                        }
                    }
                }
            }


            return response;

        }

        /// <summary>
        /// 解码 41 读取状态
        /// 目标设备总是主机
        /// </summary>
        /// <returns>解码对象，返回null表示解析失败</returns>
        public static model.Upgrade_41_08 Decoder_Upgrade_41_08(byte[] response_41_08)
        {

            // The success reply carries an 80-byte text field, so its frame is much longer than
            // the 16-byte error frame.
            model.Upgrade_41_08 response = null;

            if (response_41_08 == null || response_41_08.Length < 12)
            {
                return response;
            }


            int type = response_41_08[1];
            int status = response_41_08[7];

            if (type == constant.CommandConstants.cmd_41)
            {

                response = new model.Upgrade_41_08();
                response.Target_device_address = response_41_08[2];
                response.Target_system_address = response_41_08[3];
                response.Original_device_address = response_41_08[4];
                response.Original_system_address = response_41_08[5];
                response.Data_length = response_41_08[6];
                response.Sub_code = response_41_08[7];
                response.Device_main_type = response_41_08[8] + response_41_08[9] * 256;
                response.Device_sub_type = response_41_08[10] + response_41_08[11] * 256;



                if (status == constant.CommandConstants.sub_cmd_08)
                {
                    // The text spans bytes 12..91 and the tail sits at byte 94, so 95 bytes are
                    // required. Bytes 92 and 93 are not read.
                    if (response_41_08.Length >= 95)
                    {
                        int tailCode = response_41_08[94];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            // Encoding.ASCII turns bytes above 0x7F into '?'. Zero padding stays
                            // in the string as '\0' characters, because nothing trims it.
                            response.Current_firmware_version = System.Text.Encoding.ASCII.GetString(response_41_08.Skip(12).Take(80).ToArray());
                        }
                    }
                }

                if (status == (constant.CommandConstants.sub_cmd_08 | 0X80) || status == 0X80)
                {
                    if (response_41_08.Length >= 16)
                    {
                        int tailCode = response_41_08[15];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            response.ErrorCode = response_41_08[12];
                        }
                    }
                }
            }


            return response;

        }

        /// <summary>
        /// 解码 41 读取状态
        /// 目标设备总是主机
        /// </summary>
        /// <returns>解码对象，返回null表示解析失败</returns>
        public static model.Upgrade_41_09 Decoder_Upgrade_41_09(byte[] response_41_09)
        {

            // Same pattern as Decoder_Upgrade_41_05, with byte 12 going to Upgrade_type on
            // success.
            model.Upgrade_41_09 response = null;

            if (response_41_09 == null || response_41_09.Length < 12)
            {
                return response;
            }


            int type = response_41_09[1];
            int status = response_41_09[7];

            if (type == constant.CommandConstants.cmd_41)
            {

                response = new model.Upgrade_41_09();
                response.Target_device_address = response_41_09[2];
                response.Target_system_address = response_41_09[3];
                response.Original_device_address = response_41_09[4];
                response.Original_system_address = response_41_09[5];
                response.Data_length = response_41_09[6];
                response.Sub_code = response_41_09[7];
                response.Device_main_type = response_41_09[8] + response_41_09[9] * 256;
                response.Device_sub_type = response_41_09[10] + response_41_09[11] * 256;



                if (status == constant.CommandConstants.sub_cmd_09)
                {
                    if (response_41_09.Length >= 16)
                    {
                        int tailCode = response_41_09[15];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            response.Upgrade_type = response_41_09[12];

                        }
                    }
                }

                if (status == (constant.CommandConstants.sub_cmd_09 | 0X80) || status == 0X80)
                {
                    if (response_41_09.Length >= 16)
                    {
                        int tailCode = response_41_09[15];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            response.ErrorCode = response_41_09[12];
                        }
                    }
                }
            }


            return response;

        }

        /// <summary>
        /// 解码 41 读取状态
        /// 目标设备总是主机
        /// </summary>
        /// <returns>解码对象，返回null表示解析失败</returns>
        public static model.Upgrade_41_0D Decoder_Upgrade_41_0D(byte[] response_41_0D)
        {

            // Like Decoder_Upgrade_41_04, a success reply returns only the header, and the error
            // layout fills ErrorCode.
            model.Upgrade_41_0D response = null;

            if (response_41_0D == null || response_41_0D.Length < 12)
            {
                return response;
            }


            int type = response_41_0D[1];
            int status = response_41_0D[7];

            if (type == constant.CommandConstants.cmd_41)
            {

                response = new model.Upgrade_41_0D();
                response.Target_device_address = response_41_0D[2];
                response.Target_system_address = response_41_0D[3];
                response.Original_device_address = response_41_0D[4];
                response.Original_system_address = response_41_0D[5];
                response.Data_length = response_41_0D[6];
                response.Sub_code = response_41_0D[7];
                response.Device_main_type = response_41_0D[8] + response_41_0D[9] * 256;
                response.Device_sub_type = response_41_0D[10] + response_41_0D[11] * 256;



                if (status == (constant.CommandConstants.sub_cmd_0D | 0X80) || status == 0X80)
                {
                    if (response_41_0D.Length >= 16)
                    {
                        int tailCode = response_41_0D[15];

                        if (tailCode == constant.CommandConstants.TailCode)
                        {
                            response.ErrorCode = response_41_0D[12];
                        }
                    }
                }
            }


            return response;

        }

        /// <summary>
        /// 解码 故障信号信息采集模型
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static model.FaultAnalysis.FaultInformation Decoder_FaultInformation(byte[] data)
        {
            model.FaultAnalysis.FaultInformation faultInformation = null;
            // A fixed 148-byte record with no tail byte and no type byte to check. Only the length
            // guards the reads up to index 147, and extra bytes are ignored.
            if (data == null || data.Length < 148)
                return null;
            faultInformation = new model.FaultAnalysis.FaultInformation();
            // Little-endian 32-bit value built in int arithmetic. For example, 01 02 00 00 gives 1
            // + 512 = 513.
            faultInformation.FaultNumber = data[0] + data[1] * 256 + data[2] * 65536 + data[3] * 16777216;
            // Stored as decimal text of the byte, so 3 becomes "3".
            faultInformation.ProtocolType = data[8].ToString();
            faultInformation.DeviceType = data[9];

            int fault_main_code, fault_segmentation, fault_number;
            // The loop steps two bytes from index 12 through index 146, which gives (148 - 12) / 2
            // = 68 slots.
            string[] faultCodeArray = new string[68];
            for (int i = 12; i < 148; i += 2)
            {
                // The main code is 9 bits: the first byte plus bit 0 of the second byte times 256,
                // giving a range of 0..511.
                fault_main_code = data[i] + ((data[i + 1] & 0x01) * 256);
                // Bits 1..4 of the second byte give a segmentation of 0..15.
                fault_segmentation = (data[i + 1] & 0x1E) >> 1;
                // Bits 5..7 of the second byte give a number of 0..7. Example: bytes 0x17, 0x24
                // give main 23, segmentation (0x04 >> 1) = 2 and number (0x20 >> 5) = 1, so the
                // slot holds "1b22".
                fault_number = (data[i + 1] & 0xE0) >> 5;
                // The slot index (i - 12) / 2 maps i = 12 to 0 and i = 146 to 67. Main codes
                // 261..511 match no band in get_fault and leave the slot null.
                faultCodeArray[(i - 12) / 2] = fault_main_code == 0xFFFF ? fault_main_code.ToString() : get_fault(fault_main_code, fault_segmentation, fault_number);

            }
            // The properties follow slot order: DevicesFault1 comes from bytes 12..13 and
            // DevicesFault68 from bytes 146..147.
            faultInformation.DevicesFault1 = faultCodeArray[0];
            faultInformation.DevicesFault2 = faultCodeArray[1];
            faultInformation.DevicesFault3 = faultCodeArray[2];
            faultInformation.DevicesFault4 = faultCodeArray[3];
            faultInformation.DevicesFault5 = faultCodeArray[4];
            faultInformation.DevicesFault6 = faultCodeArray[5];
            faultInformation.DevicesFault7 = faultCodeArray[6];
            faultInformation.DevicesFault8 = faultCodeArray[7];
            faultInformation.DevicesFault9 = faultCodeArray[8];
            faultInformation.DevicesFault10 = faultCodeArray[9];
            faultInformation.DevicesFault11 = faultCodeArray[10];
            faultInformation.DevicesFault12 = faultCodeArray[11];
            faultInformation.DevicesFault13 = faultCodeArray[12];
            faultInformation.DevicesFault14 = faultCodeArray[13];
            faultInformation.DevicesFault15 = faultCodeArray[14];
            faultInformation.DevicesFault16 = faultCodeArray[15];
            faultInformation.DevicesFault17 = faultCodeArray[16];
            faultInformation.DevicesFault18 = faultCodeArray[17];
            faultInformation.DevicesFault19 = faultCodeArray[18];
            faultInformation.DevicesFault20 = faultCodeArray[19];
            faultInformation.DevicesFault21 = faultCodeArray[20];
            faultInformation.DevicesFault22 = faultCodeArray[21];
            faultInformation.DevicesFault23 = faultCodeArray[22];
            faultInformation.DevicesFault24 = faultCodeArray[23];
            faultInformation.DevicesFault25 = faultCodeArray[24];
            faultInformation.DevicesFault26 = faultCodeArray[25];
            faultInformation.DevicesFault27 = faultCodeArray[26];
            faultInformation.DevicesFault28 = faultCodeArray[27];
            faultInformation.DevicesFault29 = faultCodeArray[28];
            faultInformation.DevicesFault30 = faultCodeArray[29];
            faultInformation.DevicesFault31 = faultCodeArray[30];
            faultInformation.DevicesFault32 = faultCodeArray[31];
            faultInformation.DevicesFault33 = faultCodeArray[32];
            faultInformation.DevicesFault34 = faultCodeArray[33];
            faultInformation.DevicesFault35 = faultCodeArray[34];
            faultInformation.DevicesFault36 = faultCodeArray[35];
            faultInformation.DevicesFault37 = faultCodeArray[36];
            faultInformation.DevicesFault38 = faultCodeArray[37];
            faultInformation.DevicesFault39 = faultCodeArray[38];
            faultInformation.DevicesFault40 = faultCodeArray[39];
            faultInformation.DevicesFault41 = faultCodeArray[40];
            faultInformation.DevicesFault42 = faultCodeArray[41];
            faultInformation.DevicesFault43 = faultCodeArray[42];
            faultInformation.DevicesFault44 = faultCodeArray[43];
            faultInformation.DevicesFault45 = faultCodeArray[44];
            faultInformation.DevicesFault46 = faultCodeArray[45];
            faultInformation.DevicesFault47 = faultCodeArray[46];
            faultInformation.DevicesFault48 = faultCodeArray[47];
            faultInformation.DevicesFault49 = faultCodeArray[48];
            faultInformation.DevicesFault50 = faultCodeArray[49];
            faultInformation.DevicesFault51 = faultCodeArray[50];
            faultInformation.DevicesFault52 = faultCodeArray[51];
            faultInformation.DevicesFault53 = faultCodeArray[52];
            faultInformation.DevicesFault54 = faultCodeArray[53];
            faultInformation.DevicesFault55 = faultCodeArray[54];
            faultInformation.DevicesFault56 = faultCodeArray[55];
            faultInformation.DevicesFault57 = faultCodeArray[56];
            faultInformation.DevicesFault58 = faultCodeArray[57];
            faultInformation.DevicesFault59 = faultCodeArray[58];
            faultInformation.DevicesFault60 = faultCodeArray[59];
            faultInformation.DevicesFault61 = faultCodeArray[60];
            faultInformation.DevicesFault62 = faultCodeArray[61];
            faultInformation.DevicesFault63 = faultCodeArray[62];
            faultInformation.DevicesFault64 = faultCodeArray[63];
            faultInformation.DevicesFault65 = faultCodeArray[64];
            faultInformation.DevicesFault66 = faultCodeArray[65];
            faultInformation.DevicesFault67 = faultCodeArray[66];
            faultInformation.DevicesFault68 = faultCodeArray[67];


            return faultInformation;
        }


        /// <summary>
        /// 解码 驱动器信息模型
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static model.FaultAnalysis.DriverInformation Decoder_DriverInformation(byte[] data)
        {
            model.FaultAnalysis.DriverInformation driverInformation = null;
            // At least 7 bytes are required so that the length byte at index 6 can be read.
            if (data == null || data.Length < 7)
            {
                return null;
            }
            // The total frame size is the length byte plus 10. For example, 32 gives 42, with the
            // tail expected at index 41.
            int dataLength = data[6] + 10;
            // The array length is tested before data[dataLength - 1] is read, so the tail lookup
            // stays inside the array. Requiring at least 42 bytes (length byte 32 or more) keeps
            // every read below, up to index 37, inside the checked frame. Bytes after the frame
            // are ignored.
            if (data.Length < dataLength || data[dataLength - 1] != constant.CommandConstants.TailCode || dataLength < 42)
            {
                return driverInformation;
            }

            // Any rejection above returns null. Past this point every field is filled from fixed
            // offsets, whatever the length byte says beyond the minimum.
            driverInformation = new model.FaultAnalysis.DriverInformation();

            driverInformation.DataFrames = data[7];
            // The top bit of byte 8 is a 0 or 1 flag, and its low seven bits hold the count. For
            // example, 0x83 gives FaultMotor 1 and FaultCount 3.
            driverInformation.FaultMotor = data[8] >> 7;
            driverInformation.FaultCount = data[8] & 0x7F;
            driverInformation.FaultCode = data[9];
            driverInformation.DriverVersion = data[10];
            driverInformation.FaultMotorDriverVersion = data[11];
            // This value is big-endian, high byte first, unlike the little-endian fields in the 41
            // replies. For example, 0x01 then 0x02 gives 258.
            driverInformation.FaultMotorCode = data[12] * 256 + data[13];
            // Also big-endian. For example, 0x00 then 0x3C gives 60.
            driverInformation.FaultTime = data[14] * 256 + data[15];
            // The remaining fields, from byte 16 through byte 37, are copied one raw byte each
            // with no scaling or sign conversion.
            driverInformation.CompressorSetSpeed = data[16];
            driverInformation.FanSetSpeed = data[17];
            driverInformation.AmbientTemperature = data[18];
            driverInformation.RunModel = data[19];
            driverInformation.CompressorRunFrequency = data[20];
            driverInformation.CompressorRunElectricity = data[21];
            driverInformation.CompressorModuleTemp = data[22];
            driverInformation.BoforeCompressorFaultVs = data[23];
            driverInformation.BoforeCompressorFaultModulationRate = data[24];
            driverInformation.FanRunSpeed = data[25];
            driverInformation.FanRunElectricity = data[26];
            driverInformation.FanModuleTemp = data[27];
            driverInformation.BoforeFanFaultVs = data[28];
            driverInformation.BoforeFanFaultModulationRate = data[29];
            driverInformation.FaultVoltage = data[30];
            driverInformation.Fault10sVoltageMax = data[31];
            driverInformation.Fault10sVoltageMin = data[32];
            driverInformation.PoweRharmonic = data[33];
            driverInformation.Fault1sElectricityMax = data[34];
            driverInformation.Fault10msElectricityMax = data[35];
            driverInformation.FaultDataSamplingPeriod = data[36];
            driverInformation.FaultMotorStartSpeed = data[37];

            return driverInformation;
        }
        /// <summary>
        /// 解码 故障波形数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static model.FaultAnalysis.FaultWaveformData Decoder_FaultWaveformData(byte[] data)
        {
            // Uses the same frame rule as Decoder_DriverInformation: total size is the length byte
            // plus 10, with a tail in the last byte. It needs a minimum of 43 bytes, so the length
            // byte must be 33 or more.
            model.FaultAnalysis.FaultWaveformData faultWaveformData = null;
            if (data == null || data.Length < 7)
            {
                return null;
            }
            int dataLength = data[6] + 10;
            // The minimum of 43 keeps the reads from index 7 to index 39 inside the frame. The
            // length test comes first, so the tail index is always inside the array.
            if (data.Length < dataLength || data[dataLength - 1] != constant.CommandConstants.TailCode || dataLength < 43)
            {
                return faultWaveformData;
            }

            faultWaveformData = new model.FaultAnalysis.FaultWaveformData();

            faultWaveformData.DataFrames = data[7];
            // Each channel value is stored as separate high and low bytes, and the pair is not
            // combined into one number here.
            faultWaveformData.CelerityChannel1_H = data[8];
            faultWaveformData.CelerityChannel1_L = data[9];
            faultWaveformData.CelerityChannel2_H = data[10];
            faultWaveformData.CelerityChannel2_L = data[11];
            faultWaveformData.CelerityChannel3_H = data[12];
            faultWaveformData.CelerityChannel3_L = data[13];
            faultWaveformData.CelerityChannel4_H = data[14];
            faultWaveformData.CelerityChannel4_L = data[15];
            faultWaveformData.SlowChannel1_H = data[16];
            faultWaveformData.SlowChannel1_L = data[17];
            faultWaveformData.SlowChannel2_H = data[18];
            faultWaveformData.SlowChannel2_L = data[19];
            faultWaveformData.SlowChannel3_H = data[20];
            faultWaveformData.SlowChannel3_L = data[21];
            faultWaveformData.SlowChannel4_H = data[22];
            faultWaveformData.SlowChannel4_L = data[23];
            // The X_ group repeats the eight-channel layout from byte 24 to byte 39 in the same
            // high-then-low order.
            faultWaveformData.X_CelerityChannel1_H = data[24];
            faultWaveformData.X_CelerityChannel1_L = data[25];
            faultWaveformData.X_CelerityChannel2_H = data[26];
            faultWaveformData.X_CelerityChannel2_L = data[27];
            faultWaveformData.X_CelerityChannel3_H = data[28];
            faultWaveformData.X_CelerityChannel3_L = data[29];
            faultWaveformData.X_CelerityChannel4_H = data[30];
            faultWaveformData.X_CelerityChannel4_L = data[31];
            faultWaveformData.X_SlowChannel1_H = data[32];
            faultWaveformData.X_SlowChannel1_L = data[33];
            faultWaveformData.X_SlowChannel2_H = data[34];
            faultWaveformData.X_SlowChannel2_L = data[35];
            faultWaveformData.X_SlowChannel3_H = data[36];
            faultWaveformData.X_SlowChannel3_L = data[37];
            faultWaveformData.X_SlowChannel4_H = data[38];
            faultWaveformData.X_SlowChannel4_L = data[39];

            return faultWaveformData;
        }


        /// <summary>
        /// 解码 1d 01 协商
        /// </summary>
        /// <param name="response_1d_1"></param>
        /// <returns></returns>
        public static model.NegotiationCommunicationResponse Decoder_1d_1(byte[] response_1d_1)
        {
            model.NegotiationCommunicationResponse response = null;
            // Seven bytes are needed to read the length byte at index 6.
            if (response_1d_1 == null || response_1d_1.Length < 7)
            {
                return response;
            }

            // The total frame is the length byte plus 10. The tail check compares against TailCode,
            // which is the same 0x55 tail used by the fault-analysis frames.
            int dataLength = response_1d_1[6] + 10;

            // Because the frame is at least 10 bytes once this check passes, bytes 1 and 7 read
            // next are always inside the array.
            if (response_1d_1.Length < dataLength || response_1d_1[dataLength - 1] != constant.CommandConstants.TailCode)
            {
                return response;
            }

            int type = response_1d_1[1];
            int status = response_1d_1[7];
            // The command and sub-command are compared with literal values here, not with the
            // shared constants used by the 41 decoders.
            if (type == 0x1D && status == 0x01)
            {
                response = new model.NegotiationCommunicationResponse();
                // A field at index k is read only when the length byte plus 6 is at least k. A
                // length byte of 2 fills only SubVersion, 5 fills the first four fields (indices
                // 8..11), and 8 or more fills all seven. Fields that are not read keep their
                // defaults.
                int bodyDataLen = response_1d_1[6] + 6;
                if (bodyDataLen >= 8)
                {
                    response.SubVersion = response_1d_1[8];

                }
                if (bodyDataLen >= 9)
                {
                    response.MainVersion = response_1d_1[9];

                }
                if (bodyDataLen >= 10)
                {
                    response.BaudRate = response_1d_1[10];

                }
                if (bodyDataLen >= 11)
                {
                    response.DataBits = response_1d_1[11];

                }
                if (bodyDataLen >= 12)
                {
                    response.StopBits = response_1d_1[12];

                }
                if (bodyDataLen >= 13)
                {
                    response.Parity = response_1d_1[13];

                }
                if (bodyDataLen >= 14)
                {
                    response.SupportMaxBaudRate = response_1d_1[14];

                }
            }
            return response;
        }

        /// <summary>
        /// 解码 1d 03 协商
        /// </summary>
        /// <param name="response_1d_3"></param>
        /// <returns></returns>
        public static model.NegotiationCommunicationResponse Decoder_1d_3(byte[] response_1d_3)
        {
            // Uses the same frame checks as Decoder_1d_1. Null means the frame was too short, had
            // a wrong tail, or had a type or sub-code other than 0x1D and 0x03.
            model.NegotiationCommunicationResponse response = null;
            if (response_1d_3 == null || response_1d_3.Length < 7)
            {
                return response;
            }


            int dataLength = response_1d_3[6] + 10;

            if (response_1d_3.Length < dataLength || response_1d_3[dataLength - 1] != constant.CommandConstants.TailCode)
            {
                return response;
            }

            int type = response_1d_3[1];
            int status = response_1d_3[7];
            if (type == 0x1D && status == 0x03)
            {
                response = new model.NegotiationCommunicationResponse();

                // IsAcceptRequest at index 8 is read only when the length byte is 2 or more. With
                // a length byte of 0 or 1, an object with the default value is returned.
                int bodyDataLen = response_1d_3[6] + 6;
                if (bodyDataLen >= 8)
                {
                    response.IsAcceptRequest = response_1d_3[8];

                }
            }
            return response;
        }

    }








}
