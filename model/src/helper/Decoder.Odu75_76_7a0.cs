/*
 * Turns raw outdoor-unit reply frames into model objects. Decoder_75 reads sensor temperatures,
 * pressures, run times and backup-sensor flags. Decoder_76 reads an online bitmap for up to 64
 * units. Decoder_ODU_7a_0 reads currents and powers. All three apply the same framing checks: byte
 * 6 gives the page length, the frame must hold that length plus 10 bytes and end with
 * CommandConstants.TailCode, and byte 1 must name the expected command. Each payload field is read
 * only when the page length reaches its last byte, so shorter pages leave later properties at
 * their defaults, and a rejected frame gives null.
 */
using System;
using System.Globalization;
using System.Text;

namespace helper
{
    public partial class Decoder
    {
        /// <summary>
        /// 一拖多（室外机）05-75解析协议
        /// </summary>
        public static model.ODU_75 Decoder_75(byte[] response_75_0)
        {
            // Stays null unless every framing check and the command/page match pass, so callers
            // get null for any rejected frame.
            model.ODU_75 odu_75 = null;
            // Byte 6 must exist before the frame length can be worked out, and fewer than 7 bytes
            // cannot carry it.
            if (response_75_0 == null || response_75_0.Length < 7)
            {
                return null;
            }
            // Total frame size is the page length plus 10 fixed bytes. With byte 6 = 4 the frame
            // is 14 bytes and the tail code sits at index 13.
            int respond_len = response_75_0[6] + 10;
            // Longer arrays are accepted, since only the byte at respond_len - 1 is compared to
            // the tail code and anything after it is ignored. Because respond_len is at least 10,
            // passing this check also guarantees that byte 7 can be read below.
            if (response_75_0.Length >= respond_len && response_75_0[respond_len - 1] == constant.CommandConstants.TailCode)
            {
                int command = response_75_0[1];      //命令
                int parameter_page = response_75_0[7];     //功能页

                // The command and page 0 must both match, so a 0x75 reply for another page yields
                // null.
                if (command == 0x75 && parameter_page == 0)
                {
                    odu_75 = new model.ODU_75();
                    // Each field below is read only when data_length reaches the highest byte
                    // index it uses. With byte 6 = 4, data_length is 10, so T3 (bytes 8–9) is read
                    // while T3B (bytes 10–11) and every later field keep their defaults.
                    int data_length = response_75_0[6] + 6;
                    #region 基础信息
                    // Header fields are copied before any payload guard, so even a page with no
                    // payload yields an object with addresses, types and page set.
                    odu_75.Target_device_address = response_75_0[2];           //目标机设备地址
                    // Bytes 3 and 5 each pack a system address in the low nibble and a device type
                    // in the high nibble, so 0xC1 gives system address 1 and type 0x0C.
                    odu_75.Target_system_address = response_75_0[3] & 0x0f;       //目标机系统地址
                    odu_75.Target_device_type = response_75_0[3] >> 4;          //设备类型 04：主机 08：室内机 0c：室外机 0e：PC
                    odu_75.Original__device_address = response_75_0[4];        //本机设备地址
                    odu_75.Original_system_address = response_75_0[5] & 0x0f;    //本机系统地址
                    odu_75.Original_device_type = response_75_0[5] >> 4;       //设备类型 04：主机 08：室内机 0c：室外机 0e：PC
                    odu_75.Page_length = response_75_0[6];                  //页长度
                    odu_75.Parameter_page = response_75_0[7];                  //功能页 0
                    #endregion
                    #region 功能页0

                    if (data_length >= 9)
                    {
                        // The 32767 check runs on the unsigned sum, so the sentinel is kept
                        // unscaled. Otherwise the short cast restores negatives: bytes 0xF6, 0xFF
                        // sum to 65526, which becomes -10 and then -1.0 ℃, while bytes 0xFA, 0x00
                        // give 250 and then 25.0 ℃.
                        odu_75.Odu_temperature_T3 = ((response_75_0[8] + response_75_0[9] * 256) == 32767) ? 32767 : ((short)(response_75_0[8] + response_75_0[9] * 256) / (10.0));           //室外机机温度T3（单位：℃）   
                    }
                    if (data_length >= 11)
                    {
                        // Each temperature takes the next two bytes in order, so a field's offset
                        // is fixed by its position. Inserting a field would shift every later
                        // offset and guard.
                        odu_75.Odu_temperature_T3B = ((response_75_0[10] + response_75_0[11] * 256) == 32767) ? 32767 : ((short)(response_75_0[10] + response_75_0[11] * 256) / (10.0));         //室外机机温度T3B（单位：℃）
                    }
                    if (data_length >= 13)
                    {
                        odu_75.Odu_temperature_T4 = ((response_75_0[12] + response_75_0[13] * 256) == 32767) ? 32767 : ((short)(response_75_0[12] + response_75_0[13] * 256) / (10.0));           //室外机机温度T4（单位：℃）   
                    }
                    if (data_length >= 15)
                    {
                        odu_75.Odu_temperature_T5 = ((response_75_0[14] + response_75_0[15] * 256) == 32767) ? 32767 : ((short)(response_75_0[14] + response_75_0[15] * 256) / (10.0));           //室外机机温度T5（单位：℃）   
                    }
                    if (data_length >= 17)
                    {
                        odu_75.Odu_temperature_T6A = ((response_75_0[16] + response_75_0[17] * 256) == 32767) ? 32767 : ((short)(response_75_0[16] + response_75_0[17] * 256) / (10.0));            //室外机机温度T6A（单位：℃）
                    }
                    if (data_length >= 19)
                    {
                        odu_75.Odu_temperature_T6B = ((response_75_0[18] + response_75_0[19] * 256) == 32767) ? 32767 : ((short)(response_75_0[18] + response_75_0[19] * 256) / (10.0));              //室外机机温度T6B（单位：℃）
                    }
                    if (data_length >= 21)
                    {
                        odu_75.Odu_temperature_T8 = ((response_75_0[20] + response_75_0[21] * 256) == 32767) ? 32767 : ((short)(response_75_0[20] + response_75_0[21] * 256) / (10.0));         //室外机机温度T8（单位：℃）
                    }
                    if (data_length >= 23)
                    {
                        odu_75.Odu_temperature_T9 = ((response_75_0[22] + response_75_0[23] * 256) == 32767) ? 32767 : ((short)(response_75_0[22] + response_75_0[23] * 256) / (10.0));  //室外机机温度T9（单位：℃）
                    }
                    if (data_length >= 25)
                    {
                        odu_75.Odu_temperature_Tg = ((response_75_0[24] + response_75_0[25] * 256) == 32767) ? 32767 : ((short)(response_75_0[24] + response_75_0[25] * 256) / (10.0));  //室外机机温度Tg（单位：℃）
                    }
                    if (data_length >= 27)
                    {
                        odu_75.Odu_temperature_T71 = ((response_75_0[26] + response_75_0[27] * 256) == 32767) ? 32767 : ((short)(response_75_0[26] + response_75_0[27] * 256) / (10.0));            //室外机机温度T71（单位：℃）
                    }
                    if (data_length >= 29)
                    {
                        odu_75.Odu_temperature_T72 = ((response_75_0[28] + response_75_0[29] * 256) == 32767) ? 32767 : ((short)(response_75_0[28] + response_75_0[29] * 256) / (10.0));            //室外机机温度T72（单位：℃）
                    }
                    if (data_length >= 31)
                    {
                        odu_75.Odu_temperature_TL = ((response_75_0[30] + response_75_0[31] * 256) == 32767) ? 32767 : ((short)(response_75_0[30] + response_75_0[31] * 256) / (10.0));            //室外机机温度TL（单位：℃）
                    }
                    if (data_length >= 33)
                    {
                        odu_75.Odu_temperature_THL = ((response_75_0[32] + response_75_0[33] * 256) == 32767) ? 32767 : ((short)(response_75_0[32] + response_75_0[33] * 256) / (10.0));      //室外机机温度THL（单位：℃）
                    }
                    if (data_length >= 35)
                    {
                        odu_75.T7C1 = ((response_75_0[34] + response_75_0[35] * 256) == 32767) ? 32767 : ((short)(response_75_0[34] + response_75_0[35] * 256) / (10.0));          //T7C1（单位：℃）   
                    }
                    if (data_length >= 37)
                    {
                        odu_75.T7C2 = ((response_75_0[36] + response_75_0[37] * 256) == 32767) ? 32767 : ((short)(response_75_0[36] + response_75_0[37] * 256) / (10.0));          //T7C2（单位：℃）   
                    }
                    if (data_length >= 39)
                    {
                        // Pressures use the same layout but divide by 100, so bytes 0xE8, 0x03
                        // (1000) give 10.00 bar.
                        odu_75.Hight_pressure = ((response_75_0[38] + response_75_0[39] * 256) == 32767) ? 32767 : ((short)(response_75_0[38] + response_75_0[39] * 256) / (100.0));        // 高压压力（单位：bar）
                    }
                    if (data_length >= 41)
                    {
                        odu_75.Low_pressure = ((response_75_0[40] + response_75_0[41] * 256) == 32767) ? 32767 : ((short)(response_75_0[40] + response_75_0[41] * 256) / (100.0));         //低压压力（单位：bar）   
                    }
                    if (data_length >= 43)
                    {
                        // Condensing and evaporating temperatures return to the divide-by-10
                        // scaling even though they sit after the pressures.
                        odu_75.Odu_Tc_temperature = ((response_75_0[42] + response_75_0[43] * 256) == 32767) ? 32767 : ((short)(response_75_0[42] + response_75_0[43] * 256) / (10.0));     //Tc 冷凝温度（单位：℃）
                    }
                    if (data_length >= 45)
                    {
                        odu_75.Odu_Te_temperature = ((response_75_0[44] + response_75_0[45] * 256) == 32767) ? 32767 : ((short)(response_75_0[44] + response_75_0[45] * 256) / (10.0));      //Te 蒸发温度（单位：℃）
                    }
                    if (data_length >= 47)
                    {
                        odu_75.Max_T7C = ((response_75_0[46] + response_75_0[47] * 256) == 32767) ? 32767 : ((short)(response_75_0[46] + response_75_0[47] * 256) / (10.0));          //T7C温度最大值（℃）
                    }
                    if (data_length >= 49)
                    {
                        odu_75.Min_T7C = ((response_75_0[48] + response_75_0[49] * 256) == 32767) ? 32767 : ((short)(response_75_0[48] + response_75_0[49] * 256) / (10.0));          //T7C温度最小值（℃）
                    }
                    if (data_length >= 51)
                    {
                        odu_75.Over_heat = ((response_75_0[50] + response_75_0[51] * 256) == 32767) ? 32767 : ((short)(response_75_0[50] + response_75_0[51] * 256) / (10.0));          //过热度（℃）
                    }
                    if (data_length >= 53)
                    {
                        odu_75.Max_NTC = ((response_75_0[52] + response_75_0[53] * 256) == 32767) ? 32767 : ((short)(response_75_0[52] + response_75_0[53] * 256) / (10.0));          //最大NTC温度（℃）
                    }
                    if (data_length >= 55)
                    {
                        // Vac is the only 16-bit field here stored without division. It is still
                        // cast to short, so raw values from 32768 to 65535 come out negative.
                        odu_75.Vac = ((response_75_0[54] + response_75_0[55] * 256) == 32767) ? 32767 : ((short)(response_75_0[54] + response_75_0[55] * 256));          //Vac 保留
                    }
                    if (data_length >= 57)
                    {
                        // Iac is divided by 10 again, so bytes 0x0F, 0x00 (15) give 1.5 A.
                        odu_75.Iac = ((response_75_0[56] + response_75_0[57] * 256) == 32767) ? 32767 : ((short)(response_75_0[56] + response_75_0[57] * 256) / (10.0));          //Iac 保留（单位：A）
                    }
                    if (data_length >= 59)
                    {
                        // Run times are unsigned: there is no short cast, and the sentinel is
                        // 65535 rather than 32767.
                        double number_str = response_75_0[58] + response_75_0[59] * 256;
                        // Non-sentinel counts are doubled, so bytes 0x2C, 0x01 (300) give 600
                        // minutes, while 65535 is stored unchanged.
                        odu_75.Compressor1_run_time = number_str == 65535 ? 65535 : (int)number_str * 2;   // 压缩机1运行时间（单位：min）    
                    }
                    if (data_length >= 61)
                    {
                        double number_str = response_75_0[60] + response_75_0[61] * 256;
                        // Compressor 2 uses bytes 60–61 with the same doubling and sentinel.
                        odu_75.Compressor2_run_time = number_str == 65535 ? 65535 : (int)number_str * 2;  // 压缩机2运行时间（单位：min）
                    }
                    // The flag bytes are single bytes, so each guard equals the one index read,
                    // unlike the two-byte fields that test their second byte.
                    if (data_length >= 62)
                    {
                        // Each flag is one bit of byte 62, masked and shifted down to 0 or 1. A
                        // value of 0x05 sets the T3 and T4 flags and clears the rest.
                        odu_75.Backup_sensor1_T3 = response_75_0[62] & 0x01;        //T3：备用温度传感器0 有效
                        odu_75.Backup_sensor1_T3B = (response_75_0[62] & 0x02) >> 1;  //T3B：备用温度传感器1 有效
                        odu_75.Backup_sensor1_T4 = (response_75_0[62] & 0x04) >> 2;  //T4：备用温度传感器2 有效
                        odu_75.Backup_sensor1_T5 = (response_75_0[62] & 0x08) >> 3;  //T5：备用温度传感器3 有效
                        odu_75.Backup_sensor1_T6A = (response_75_0[62] & 0x10) >> 4;  //T6A：备用温度传感器4 有效
                        odu_75.Backup_sensor1_T6B = (response_75_0[62] & 0x20) >> 5;  //T6B：备用温度传感器5 有效
                        odu_75.Backup_sensor1_T71 = (response_75_0[62] & 0x40) >> 6;  //T71：备用温度传感器6 有效
                        odu_75.Backup_sensor1_T72 = (response_75_0[62] & 0x80) >> 7;  //T72：备用温度传感器7 有效
                    }
                    if (data_length >= 63)
                    {
                        // Byte 63 uses only bits 0 to 6, and bit 7 is not read.
                        odu_75.Backup_sensor2_T7C1 = response_75_0[63] & 0x1;        //T7C1：备用温度传感器0 有效
                        odu_75.Backup_sensor2_T7C2 = (response_75_0[63] & 0x2) >> 1;  //T7C2：备用温度传感器1 有效
                        odu_75.Backup_sensor2_T8 = (response_75_0[63] & 0x4) >> 2;  //T8：备用温度传感器2 有效
                        odu_75.Backup_sensor2_T9 = (response_75_0[63] & 0x8) >> 3;  //T9：备用温度传感器3 有效
                        odu_75.Backup_sensor2_Pc = (response_75_0[63] & 0x10) >> 4;  //Pc：备用压力传感器4 有效
                        odu_75.Backup_sensor2_Pe = (response_75_0[63] & 0x20) >> 5;  //Pe：备用压力传感器5 有效
                        odu_75.Backup_sensor2_TL = (response_75_0[63] & 0x40) >> 6;  //TL：备用温度传感器6 有效
                    }
                    if (data_length >= 65)
                    {
                        // The two-byte little-endian layout resumes at byte 64 for the last four
                        // temperatures, ending with water inlet and outlet at bytes 68–71.
                        odu_75.Odu_temperature_T82 = ((response_75_0[64] + response_75_0[65] * 256) == 32767) ? 32767 : ((short)(response_75_0[64] + response_75_0[65] * 256) / (10.0));          //T82 单位（℃）
                    }
                    if (data_length >= 67)
                    {
                        odu_75.Odu_temperature_TL2 = ((response_75_0[66] + response_75_0[67] * 256) == 32767) ? 32767 : ((short)(response_75_0[66] + response_75_0[67] * 256) / (10.0));          //TL2 单位（℃）  
                    }
                    if (data_length >= 69)
                    {
                        odu_75.Odu_temperature_Twin = ((response_75_0[68] + response_75_0[69] * 256) == 32767) ? 32767 : ((short)(response_75_0[68] + response_75_0[69] * 256) / (10.0));    //Twin进水温度 单位（℃）
                    }
                    if (data_length >= 71)
                    {
                        odu_75.Odu_temperature_Twout = ((response_75_0[70] + response_75_0[71] * 256) == 32767) ? 32767 : ((short)(response_75_0[70] + response_75_0[71] * 256) / (10.0));  //Twout出水温度 单位（℃）    
                    }
                    #endregion
                }
            }
            // Either the filled object, or null when any check above failed.
            return odu_75;
        }


        /// <summary>
        /// Decodes a command 0x76 reply into online flags for up to 64 outdoor units, one bit each
        /// across bytes 8 to 15. It matches on the command byte alone, and the page byte is copied
        /// into Parameter_page without being tested. A null, short, badly ended or mismatched frame
        /// gives null.
        /// </summary>
        public static model.ODU_76 Decoder_76(byte[] response_76_0)
        {
            model.ODU_76 odu_76 = null;
            if (response_76_0 == null || response_76_0.Length < 7)
            {
                return null;
            }
            // Same framing rule as Decoder_75: the page length plus 10 bytes, with the tail code
            // at the last position.
            int respond_len = response_76_0[6] + 10;
            if (response_76_0.Length >= respond_len && response_76_0[respond_len - 1] == constant.CommandConstants.TailCode)
            {
                int command = response_76_0[1];      //命令
                int parameter_page = response_76_0[7];     //功能页

                if (command == 0x76)
                {
                    odu_76 = new model.ODU_76();
                    // Each bitmap byte is read when data_length reaches its own index. With byte 6
                    // = 3, data_length is 9, so bytes 8 and 9 cover units 1 to 16 and units 17 to
                    // 64 keep their defaults.
                    int data_length = response_76_0[6] + 6;
                    #region 基础信息
                    odu_76.Target_device_address = response_76_0[2];           //目标机设备地址
                    odu_76.Target_system_address = response_76_0[3] & 0x0f;       //目标机系统地址
                    odu_76.Target_device_type = response_76_0[3] >> 4;          //设备类型 04：主机 08：室内机 0c：室外机 0e：PC
                    odu_76.Original__device_address = response_76_0[4];        //本机设备地址
                    odu_76.Original_system_address = response_76_0[5] & 0x0f;    //本机系统地址
                    odu_76.Original_device_type = response_76_0[5] >> 4;       //设备类型 04：主机 08：室内机 0c：室外机 0e：PC
                    odu_76.Page_length = response_76_0[6];                  //页长度
                    odu_76.Parameter_page = response_76_0[7];                  //功能页 0
                    #endregion
                    #region 功能页0

                    // The smallest accepted frame has page length 0, which gives data_length 6, so
                    // no bitmap byte is read.
                    if (data_length >= 8)
                    {
                        // The unit number is 8 × (byte index − 8) + bit + 1, and Is_online_n holds
                        // bit n of the whole bitmap. For example, byte 8 = 0x81 marks units 1 and
                        // 8 as online.
                        odu_76.Is_online_0 = response_76_0[8] & 0x01;            //室外机1 第0位
                        odu_76.Is_online_1 = (response_76_0[8] & 0x02) >> 1;      //室外机2 第1位
                        odu_76.Is_online_2 = (response_76_0[8] & 0x04) >> 2;      //室外机3 第2位
                        odu_76.Is_online_3 = (response_76_0[8] & 0x08) >> 3;      //室外机4 第3位
                        odu_76.Is_online_4 = (response_76_0[8] & 0x10) >> 4;      //室外机5 第4位
                        odu_76.Is_online_5 = (response_76_0[8] & 0x20) >> 5;      //室外机6 第5位
                        odu_76.Is_online_6 = (response_76_0[8] & 0x40) >> 6;      //室外机7 第6位
                        odu_76.Is_online_7 = (response_76_0[8] & 0x80) >> 7;      //室外机8 第7位
                    }
                    if (data_length >= 9)
                    {
                        odu_76.Is_online_8 = response_76_0[9] & 0x01;            //室外机9 第0位
                        odu_76.Is_online_9 = (response_76_0[9] & 0x02) >> 1;      //室外机10 第1位
                        odu_76.Is_online_10 = (response_76_0[9] & 0x04) >> 2;      //室外机11 第2位
                        odu_76.Is_online_11 = (response_76_0[9] & 0x08) >> 3;      //室外机12 第3位
                        odu_76.Is_online_12 = (response_76_0[9] & 0x10) >> 4;      //室外机13 第4位
                        odu_76.Is_online_13 = (response_76_0[9] & 0x20) >> 5;      //室外机14 第5位
                        odu_76.Is_online_14 = (response_76_0[9] & 0x40) >> 6;      //室外机15 第6位
                        odu_76.Is_online_15 = (response_76_0[9] & 0x80) >> 7;      //室外机16 第7位
                    }
                    if (data_length >= 10)
                    {
                        odu_76.Is_online_16 = response_76_0[10] & 0x01;           //室外机17 第0位
                        odu_76.Is_online_17 = (response_76_0[10] & 0x02) >> 1;     //室外机18 第1位
                        odu_76.Is_online_18 = (response_76_0[10] & 0x04) >> 2;     //室外机19 第2位
                        odu_76.Is_online_19 = (response_76_0[10] & 0x08) >> 3;     //室外机20 第3位
                        odu_76.Is_online_20 = (response_76_0[10] & 0x10) >> 4;     //室外机21 第4位
                        odu_76.Is_online_21 = (response_76_0[10] & 0x20) >> 5;     //室外机22 第5位
                        odu_76.Is_online_22 = (response_76_0[10] & 0x40) >> 6;     //室外机23 第6位
                        odu_76.Is_online_23 = (response_76_0[10] & 0x80) >> 7;     //室外机24 第7位
                    }

                    // Each further byte covers the next eight units in the same order, least
                    // significant bit first.
                    if (data_length >= 11)
                    {
                        odu_76.Is_online_24 = response_76_0[11] & 0x01;           //室外机25 第0位
                        odu_76.Is_online_25 = (response_76_0[11] & 0x02) >> 1;     //室外机26 第1位
                        odu_76.Is_online_26 = (response_76_0[11] & 0x04) >> 2;     //室外机27 第2位
                        odu_76.Is_online_27 = (response_76_0[11] & 0x08) >> 3;     //室外机28 第3位
                        odu_76.Is_online_28 = (response_76_0[11] & 0x10) >> 4;     //室外机29 第4位
                        odu_76.Is_online_29 = (response_76_0[11] & 0x20) >> 5;     //室外机30 第5位
                        odu_76.Is_online_30 = (response_76_0[11] & 0x40) >> 6;     //室外机31 第6位
                        odu_76.Is_online_31 = (response_76_0[11] & 0x80) >> 7;     //室外机32 第7位
                    }
                    if (data_length >= 12)
                    {
                        odu_76.Is_online_32 = response_76_0[12] & 0x01;           //室外机33 第0位
                        odu_76.Is_online_33 = (response_76_0[12] & 0x02) >> 1;     //室外机34 第1位
                        odu_76.Is_online_34 = (response_76_0[12] & 0x04) >> 2;     //室外机35 第2位
                        odu_76.Is_online_35 = (response_76_0[12] & 0x08) >> 3;     //室外机36 第3位
                        odu_76.Is_online_36 = (response_76_0[12] & 0x10) >> 4;     //室外机37 第4位
                        odu_76.Is_online_37 = (response_76_0[12] & 0x20) >> 5;     //室外机38 第5位
                        odu_76.Is_online_38 = (response_76_0[12] & 0x40) >> 6;     //室外机39 第6位
                        odu_76.Is_online_39 = (response_76_0[12] & 0x80) >> 7;     //室外机40 第7位
                    }
                    if (data_length >= 13)
                    {
                        odu_76.Is_online_40 = response_76_0[13] & 0x01;           //室外机41 第0位
                        odu_76.Is_online_41 = (response_76_0[13] & 0x02) >> 1;     //室外机42 第1位
                        odu_76.Is_online_42 = (response_76_0[13] & 0x04) >> 2;     //室外机43 第2位
                        odu_76.Is_online_43 = (response_76_0[13] & 0x08) >> 3;     //室外机44 第3位
                        odu_76.Is_online_44 = (response_76_0[13] & 0x10) >> 4;     //室外机45 第4位
                        odu_76.Is_online_45 = (response_76_0[13] & 0x20) >> 5;     //室外机46 第5位
                        odu_76.Is_online_46 = (response_76_0[13] & 0x40) >> 6;     //室外机47 第6位
                        odu_76.Is_online_47 = (response_76_0[13] & 0x80) >> 7;     //室外机48 第7位
                    }
                    if (data_length >= 14)
                    {
                        odu_76.Is_online_48 = response_76_0[14] & 0x01;           //室外机49 第0位
                        odu_76.Is_online_49 = (response_76_0[14] & 0x02) >> 1;     //室外机50 第1位
                        odu_76.Is_online_50 = (response_76_0[14] & 0x04) >> 2;     //室外机51 第2位
                        odu_76.Is_online_51 = (response_76_0[14] & 0x08) >> 3;     //室外机52 第3位
                        odu_76.Is_online_52 = (response_76_0[14] & 0x10) >> 4;     //室外机53 第4位
                        odu_76.Is_online_53 = (response_76_0[14] & 0x20) >> 5;     //室外机54 第5位
                        odu_76.Is_online_54 = (response_76_0[14] & 0x40) >> 6;     //室外机55 第6位
                        odu_76.Is_online_55 = (response_76_0[14] & 0x80) >> 7;     //室外机56 第7位
                    }
                    // Byte 15 is the last bitmap byte and ends at unit 64, so nothing beyond it is
                    // read even on longer pages.
                    if (data_length >= 15)
                    {
                        odu_76.Is_online_56 = response_76_0[15] & 0x01;           //室外机57 第0位
                        odu_76.Is_online_57 = (response_76_0[15] & 0x02) >> 1;     //室外机58 第1位
                        odu_76.Is_online_58 = (response_76_0[15] & 0x04) >> 2;     //室外机59 第2位
                        odu_76.Is_online_59 = (response_76_0[15] & 0x08) >> 3;     //室外机60 第3位
                        odu_76.Is_online_60 = (response_76_0[15] & 0x10) >> 4;     //室外机61 第4位
                        odu_76.Is_online_61 = (response_76_0[15] & 0x20) >> 5;     //室外机62 第5位
                        odu_76.Is_online_62 = (response_76_0[15] & 0x40) >> 6;     //室外机63 第6位
                        odu_76.Is_online_63 = (response_76_0[15] & 0x80) >> 7;     //室外机64 第7位
                    }
                    #endregion
                }
            }
            // Null unless the frame passed the checks and carried command 0x76.
            return odu_76;
        }


        /// <summary>
        /// 室外机读取电参数解析
        /// </summary>
        public static model.ODU_7a_0 Decoder_ODU_7a_0(byte[] response_7a_0)
        {
            // Stays null unless the framing checks pass and the frame is command 0x7a, page 0.
            model.ODU_7a_0 odu_7a_0 = null;
            if (response_7a_0 == null || response_7a_0.Length < 7)
            {
                return null;
            }
            // Same framing rule as the other decoders: the page length plus 10 bytes, with the
            // tail code at the last position.
            int respond_len = response_7a_0[6] + 10;
            if (response_7a_0.Length >= respond_len && response_7a_0[respond_len - 1] == constant.CommandConstants.TailCode)
            {
                int command = response_7a_0[1];      //命令
                int parameter_page = response_7a_0[7];     //功能页

                // Only page 0 of command 0x7a is decoded, and any other page yields null.
                if (command == 0x7a && parameter_page == 0)
                {
                    odu_7a_0 = new model.ODU_7a_0();
                    // A four-byte current field is read when data_length reaches its fourth byte,
                    // and a two-byte power field when it reaches its second.
                    int data_length = response_7a_0[6] + 6;
                    #region 基础信息
                    odu_7a_0.Target_device_address = response_7a_0[2];           //目标机设备地址
                    odu_7a_0.Target_system_address = response_7a_0[3] & 0x0f;       //目标机系统地址
                    odu_7a_0.Target_device_type = response_7a_0[3] >> 4;          //设备类型 04：主机 08：室内机 0c：室外机 0e：PC
                    odu_7a_0.Original__device_address = response_7a_0[4];        //本机设备地址
                    odu_7a_0.Original_system_address = response_7a_0[5] & 0x0f;    //本机系统地址
                    odu_7a_0.Original_device_type = response_7a_0[5] >> 4;       //设备类型 04：主机 08：室内机 0c：室外机 0e：PC
                    odu_7a_0.Page_length = response_7a_0[6];                  //页长度
                    odu_7a_0.Parameter_page = response_7a_0[7];                  //功能页 0
                    #endregion
                    #region 功能页0
                    if (data_length >= 11)
                    {
                        // Any byte equal to 255 marks the current as unavailable. The property
                        // then keeps its default rather than being set to a sentinel, unlike the
                        // power fields.
                        if (response_7a_0[8] != 255 && response_7a_0[9] != 255 && response_7a_0[10] != 255 && response_7a_0[11] != 255)
                        {
                            // Each byte is written as two hex digits, highest index first, with a
                            // point before the lowest byte, so the bytes read as decimal digit
                            // pairs. Bytes 8–11 = 0x50, 0x12, 0x00, 0x00 build "000012.50".
                            string host_electric_str = Convert.ToString(response_7a_0[11], 16).PadLeft(2, '0') + Convert.ToString(response_7a_0[10], 16).PadLeft(2, '0') + Convert.ToString(response_7a_0[9], 16).PadLeft(2, '0') + "." + Convert.ToString(response_7a_0[8], 16).PadLeft(2, '0');

                            // InvariantCulture keeps the point as the decimal separator in any
                            // machine locale, so "000012.50" parses to 12.5. A byte with a nibble
                            // above 9 puts a hex letter into the string, and double.Parse then
                            // throws a FormatException out of this method.
                            odu_7a_0.Host_electric = double.Parse(host_electric_str, CultureInfo.InvariantCulture);          //主机电流
                        }
                    }
                    if (data_length >= 15)
                    {
                        if (response_7a_0[12] != 255 && response_7a_0[13] != 255 && response_7a_0[14] != 255 && response_7a_0[15] != 255)
                        {
                            // Each slave current repeats the host layout four bytes further on:
                            // bytes 12–15, 16–19 and 20–23.
                            string slave1_electric_str = Convert.ToString(response_7a_0[15], 16).PadLeft(2, '0') + Convert.ToString(response_7a_0[14], 16).PadLeft(2, '0') + Convert.ToString(response_7a_0[13], 16).PadLeft(2, '0') + "." + Convert.ToString(response_7a_0[12], 16).PadLeft(2, '0');
                            odu_7a_0.Slave1_electric = double.Parse(slave1_electric_str, CultureInfo.InvariantCulture);       //从机1电流 
                        }
                    }
                    if (data_length >= 19)
                    {
                        if (response_7a_0[16] != 255 && response_7a_0[17] != 255 && response_7a_0[18] != 255 && response_7a_0[19] != 255)
                        {
                            string slave2_electric_str = Convert.ToString(response_7a_0[19], 16).PadLeft(2, '0') + Convert.ToString(response_7a_0[18], 16).PadLeft(2, '0') + Convert.ToString(response_7a_0[17], 16).PadLeft(2, '0') + "." + Convert.ToString(response_7a_0[16], 16).PadLeft(2, '0');
                            odu_7a_0.Slave2_electric = double.Parse(slave2_electric_str, CultureInfo.InvariantCulture);          //从机2电流 
                        }
                    }
                    if (data_length >= 23)
                    {
                        if (response_7a_0[20] != 255 && response_7a_0[21] != 255 && response_7a_0[22] != 255 && response_7a_0[23] != 255)
                        {
                            string slave3_electric_str = Convert.ToString(response_7a_0[23], 16).PadLeft(2, '0') + Convert.ToString(response_7a_0[22], 16).PadLeft(2, '0') + Convert.ToString(response_7a_0[21], 16).PadLeft(2, '0') + "." + Convert.ToString(response_7a_0[20], 16).PadLeft(2, '0');
                            odu_7a_0.Slave3_electric2 = double.Parse(slave3_electric_str, CultureInfo.InvariantCulture);          //从机3电流 
                        }
                    }
                    if (data_length >= 25)
                    {
                        // Power words are big-endian, the reverse of the 0x75 fields: byte 24 is
                        // the high byte and byte 25 the low.
                        double host_power_2_str = response_7a_0[25] + response_7a_0[24] * 256;
                        // The value 65535 marks a missing reading and is stored as is. Any other
                        // count is in units of 10 W, so bytes 0x01, 0x2C (300) give 3000 W.
                        odu_7a_0.Host_power = host_power_2_str == 65535 ? 65535 : host_power_2_str * 10;       //主机功率（W） 
                    }
                    if (data_length >= 27)
                    {
                        double slave1_power_2_str = response_7a_0[27] + response_7a_0[26] * 256;
                        // Slave powers follow at bytes 26–27, 28–29 and 30–31, with the same byte
                        // order, sentinel and scaling.
                        odu_7a_0.Slave1_power = slave1_power_2_str == 65535 ? 65535 : slave1_power_2_str * 10;    //从机1功率（W） 
                    }
                    if (data_length >= 29)
                    {
                        double slave2_power_2_str = response_7a_0[29] + response_7a_0[28] * 256;
                        odu_7a_0.Slave2_power = slave2_power_2_str == 65535 ? 65535 : slave2_power_2_str * 10;       //从机2功率（W）
                    }
                    if (data_length >= 31)
                    {
                        double slave3_power_2_str = response_7a_0[31] + response_7a_0[30] * 256;
                        odu_7a_0.Slave3_power = slave3_power_2_str == 65535 ? 65535 : slave3_power_2_str * 10;       //从机3功率（W）
                    }
                    #endregion
                }
            }
            // Null unless the frame passed every check; otherwise the object, with any current
            // that held a 255 byte still at its default.
            return odu_7a_0;
        }

    }
}
