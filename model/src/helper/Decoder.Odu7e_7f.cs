/*
 * Decodes two framed outdoor-unit response messages into model objects: function 0x7e page 1, a
 * page of packed configuration values, and function 0x7f page 0, a page of version, hardware and
 * capability values. Both methods take the same path. They reject null or short input, then
 * compute the frame size from the length byte at index 6. They require the tail code at the
 * frame's last position and match the function number and page. They copy the header address
 * fields, then decode each payload byte only if the declared length reaches it. Payload bytes pack
 * several values as nibbles, 2-bit fields or single bits, and some are scaled or offset. Each
 * method returns null when a check fails, and the two share no state.
 */
using System;
using System.Text;
using model;

namespace helper
{
    public partial class Decoder
    {
        /// <summary>
        /// Returns a filled ODU_7e_1 only for a complete frame whose byte 1 is 0x7e and byte 7 is
        /// 1, and null otherwise. Fields for payload bytes past the declared length are never
        /// assigned, so they keep whatever the ODU_7e_1 constructor gave them. A caller cannot tell
        /// a byte that was absent from one that decoded to that default.
        /// </summary>
        public static ODU_7e_1 Decoder_ODU_7e_1(byte[] response_7e_1)
        {
            // Stays null unless every framing and identification check passes, so each rejection
            // path ends at the single return at the bottom. Byte 6 is the declared payload length,
            // and the frame spans byte 6 + 10 bytes with the tail code last. For example, byte 6 =
            // 20 gives a 30-byte frame with the tail at index 29. Only a minimum length is
            // checked, so extra trailing bytes after the tail are accepted and ignored.
            ODU_7e_1 odu_7e_1 = null;
            //判断报文长度
            if (response_7e_1 == null || response_7e_1.Length < 8) { return null; }
            //获得总字节长度
            int total_length = response_7e_1[6] + 10;
            //根据总长度判断报文完整性
            if (response_7e_1.Length >= total_length && response_7e_1[total_length - 1] == constant.CommandConstants.TailCode)
            {
                //当前报文功能号
                int func_num = response_7e_1[1];
                // Bytes 1 and 7 are within range here because the length check already required at
                // least total_length bytes, and total_length is never below 10.
                int page_id = response_7e_1[7];
                // Both values must match. A 0x7e frame for any other page returns null rather than
                // being decoded with this page's byte layout.
                if (func_num == 0x7e && page_id == 1)
                {
                    odu_7e_1 = new ODU_7e_1();
                    // param_length (byte 6 + 6) is the highest payload index that may be read, and
                    // each block below runs only when its byte index is at most this value. For
                    // example, byte 6 = 20 gives 26, so bytes 8 to 26 are decoded and 27 onward
                    // are skipped. The tail sits at byte 6 + 9, so every read stays inside the
                    // frame that the length check verified.
                    int param_length = response_7e_1[6] + 6;
                    //目的地址H
                    odu_7e_1.Target_device_address = response_7e_1[2];
                    //目的子系统地址X
                    odu_7e_1.Target_system_address = response_7e_1[3] & 0X0F;
                    //设备类型M
                    odu_7e_1.Target_device_type = response_7e_1[3] >> 4;
                    //发送方地址H
                    odu_7e_1.Original_device_address = response_7e_1[4];
                    //源方子机以太网
                    odu_7e_1.Original_system_address = response_7e_1[5] & 0X0F;
                    //源方子机以太网
                    odu_7e_1.Original_device_type = response_7e_1[5] >> 4;
                    //参数化信息的字节数L(后面参数的长度)
                    odu_7e_1.Page_length = response_7e_1[6];
                    //参数化页数P
                    odu_7e_1.Parameter_page = response_7e_1[7];

                    //判断报文是否有第一页参数
                    if (param_length >= 8)
                    {
                        //第一个字节  运行模式设置	无此项功能	0x0:自动(自动backup)
                        odu_7e_1.Odu_mode_first = response_7e_1[8] & 0X0F;
                        //预留
                        odu_7e_1.Odu_mode_first_reserve = response_7e_1[8] >> 4;
                    }
                    // Byte 9 carries the low nibble unchanged and a coded high nibble. High nibble
                    // 15 is passed through as 15, and any other value 0 to 14 is multiplied by 20.
                    // For example, 0x35 gives mute setting 5 and pressure setting 3 × 20 = 60.
                    if (param_length >= 9)
                    {
                        //第二个字节  
                        odu_7e_1.Odu_mute_setting1 = response_7e_1[9] & 0X0F;
                        int OduPressureSetting = response_7e_1[9] >> 4;
                        // Every non-15 result is a multiple of 20 in the range 0 to 280, so a
                        // stored 15 can always be told apart from a scaled value.
                        odu_7e_1.Odu_pressure_setting = OduPressureSetting == 15 ? 15 : OduPressureSetting * 20;
                    }
                    // From here on, each byte is packed in one of three ways. It may hold two
                    // nibbles (mask 0x0F, and shift right by 4). It may hold four 2-bit fields
                    // (masks 0x03, 0x0C, 0x30, 0xC0, shifted right by 0, 2, 4, 6). Or it is taken
                    // whole as 0 to 255.
                    if (param_length >= 10)
                    {
                        odu_7e_1.Odu_anti_snow = response_7e_1[10] & 0X0F;
                        odu_7e_1.Odu_rotation_setting = response_7e_1[10] >> 4;
                    }
                    // Bytes 11 to 13 are copied whole, with no offset or scaling.
                    if (param_length >= 11)
                    {
                        //IDU_VIP地址	
                        odu_7e_1.Idu_vip_addr = response_7e_1[11];
                    }
                    if (param_length >= 12)
                    {
                        //系统内idu设定个数（室内机机头个数）	
                        odu_7e_1.Idu_num_set = response_7e_1[12];
                    }
                    if (param_length >= 13)
                    {
                        //系统内idu最大个数(室内机机头个数)	
                        odu_7e_1.Idu_num_max = response_7e_1[13];
                    }
                    // Byte 14 holds four 2-bit fields, lowest bits first. For example, 0x9C (1001
                    // 1100) gives mode conflict 0, low power 3, MPC power 1 and emergency stop 2,
                    // each in the range 0 to 3.
                    if (param_length >= 14)
                    {
                        odu_7e_1.Odu_mode_conflict = response_7e_1[14] & 0X03;
                        odu_7e_1.Odu_low_power = (response_7e_1[14] & 0X0C) >> 2;
                        odu_7e_1.Odu_mpc_power = (response_7e_1[14] & 0X30) >> 4;
                        odu_7e_1.Odu_emergency_stop = (response_7e_1[14] & 0Xc0) >> 6;
                    }
                    // Byte 15 splits into nibbles: oil return from the low four bits and
                    // correction value from the high four, each 0 to 15.
                    if (param_length >= 15)
                    {
                        odu_7e_1.Odu_oil_return = response_7e_1[15] & 0X0F;
                        odu_7e_1.Odu_correction_value = response_7e_1[15] >> 4;
                    }
                    // Byte 16 is four 2-bit fields in the same lowest-first order as byte 14.
                    if (param_length >= 16)
                    {
                        odu_7e_1.Odu_sensor_backup = response_7e_1[16] & 0X03;
                        odu_7e_1.Odu_compressor_fan_back = (response_7e_1[16] & 0X0C) >> 2;
                        odu_7e_1.Odu_agreement_type = (response_7e_1[16] & 0X30) >> 4;
                        odu_7e_1.Odu_fault_detection = (response_7e_1[16] & 0Xc0) >> 6;
                    }
                    // Byte 17 follows the byte 9 rule. The low nibble is stored as is, and a high
                    // nibble of 15 stays 15 while any other value is multiplied by 20. For
                    // example, 0x2A gives ability 10 and drop setting 40.
                    if (param_length >= 17)
                    {
                        odu_7e_1.Odu_ability_first = response_7e_1[17] & 0X0F;
                        int OduDropSetting = response_7e_1[17] >> 4;
                        odu_7e_1.Odu_drop_setting = OduDropSetting == 15 ? 15 : OduDropSetting * 20;
                    }
                    // Byte 18 splits into nibbles, low to compressor restart time and high to
                    // refrigerant protection.
                    if (param_length >= 18)
                    {
                        odu_7e_1.Odu_compressor_res_time = response_7e_1[18] & 0X0F;
                        odu_7e_1.Odu_refrigerant_protect = response_7e_1[18] >> 4;
                    }
                    // Byte 19 is four 2-bit fields, lowest bits first.
                    if (param_length >= 19)
                    {
                        odu_7e_1.Odu_reverse_removal = response_7e_1[19] & 0X03;
                        odu_7e_1.Odu_pumpdown_set = (response_7e_1[19] & 0X0c) >> 2;
                        odu_7e_1.Odu_low_pressure_selection = (response_7e_1[19] & 0X30) >> 4;
                        odu_7e_1.Odu_overmatch_selection = (response_7e_1[19] & 0Xc0) >> 6;
                    }
                    if (param_length >= 20)
                    {
                        // The same encoding is reused for bytes 29 to 32, 46 and 47. 0xFF passes
                        // through as 255, and any other raw value r becomes (r − 80) / 2.0. So r =
                        // 100 gives 10.0, r = 80 gives 0.0 and r = 50 gives −15.0. The formula
                        // tops out at 87.0, so 255 never collides with a decoded value.
                        odu_7e_1.Odu_T4_set = response_7e_1[20] == 0xff ? 0xff : (response_7e_1[20] - 80) / 2.0;
                    }
                    // Bytes 21 to 24 each split into a low and a high nibble, giving eight 0 to 15
                    // values.
                    if (param_length >= 21)
                    {
                        odu_7e_1.Odu_ke0 = response_7e_1[21] & 0X0F;
                        odu_7e_1.Odu_ke9 = response_7e_1[21] >> 4;
                    }
                    if (param_length >= 22)
                    {
                        odu_7e_1.Odu_Kc0 = response_7e_1[22] & 0X0F;
                        odu_7e_1.Odu_TcsP = response_7e_1[22] >> 4;
                    }
                    if (param_length >= 23)
                    {
                        odu_7e_1.Odu_MPC_set1 = response_7e_1[23] & 0X0F;
                        odu_7e_1.Odu_MPC_set2 = response_7e_1[23] >> 4;
                    }
                    if (param_length >= 24)
                    {
                        odu_7e_1.Odu_MPC_set3 = response_7e_1[24] & 0X0F;
                        odu_7e_1.Odu_MPC_set4 = response_7e_1[24] >> 4;
                    }
                    // Byte 25 is copied whole.
                    if (param_length >= 25)
                    {
                        odu_7e_1.Odu_MS_num_set = response_7e_1[25];
                    }
                    // Bytes 26 and 27 each hold four 2-bit fields, lowest bits first.
                    if (param_length >= 26)
                    {
                        odu_7e_1.Odu_defrost_method = response_7e_1[26] & 0X03;
                        odu_7e_1.Odu_defrost_difficulty = (response_7e_1[26] & 0X0c) >> 2;
                        odu_7e_1.Odu_heat_ex_select = (response_7e_1[26] & 0X30) >> 4;
                        odu_7e_1.Odu_fan_power_detect = (response_7e_1[26] & 0Xc0) >> 6;
                    }
                    if (param_length >= 27)
                    {
                        odu_7e_1.Odu_forced_defrost = response_7e_1[27] & 0X03;
                        odu_7e_1.Odu_heat_before_defrost = (response_7e_1[27] & 0X0c) >> 2;
                        odu_7e_1.Odu_defrost_low_noise = (response_7e_1[27] & 0X30) >> 4;
                        odu_7e_1.Odu_defrost_changed_direction = (response_7e_1[27] & 0Xc0) >> 6;
                    }
                    // Byte 28 is copied whole.
                    if (param_length >= 28)
                    {
                        odu_7e_1.Odu_power_limit_set = response_7e_1[28];
                    }
                    if (param_length >= 29)
                    {
                        // Bytes 29 to 32 use the byte 20 rule: 0xFF is kept as 255, otherwise (r −
                        // 80) / 2.0. For example, 0x78 (120) gives 20.0.
                        odu_7e_1.Odu_cool_low_temp = response_7e_1[29] == 0xff ? 0xff : (response_7e_1[29] - 80) / 2.0;
                    }
                    if (param_length >= 30)
                    {
                        odu_7e_1.Odu_cool_high_temp = response_7e_1[30] == 0xff ? 0xff : (response_7e_1[30] - 80) / 2.0;
                    }
                    if (param_length >= 31)
                    {
                        odu_7e_1.Odu_heat_low_temp = response_7e_1[31] == 0xff ? 0xff : (response_7e_1[31] - 80) / 2.0;
                    }
                    if (param_length >= 32)
                    {
                        odu_7e_1.Odu_heat_high_temp = response_7e_1[32] == 0xff ? 0xff : (response_7e_1[32] - 80) / 2.0;
                    }
                    // Byte 33 is four 2-bit fields, lowest bits first.
                    if (param_length >= 33)
                    {
                        odu_7e_1.Odu_CC_set = response_7e_1[33] & 0X03;
                        odu_7e_1.Odu_air_heat_conflict = (response_7e_1[33] & 0X0C) >> 2;
                        odu_7e_1.Odu_attenuation_reminder = (response_7e_1[33] & 0X30) >> 4;
                        odu_7e_1.Odu_poweresm_power = (response_7e_1[33] & 0Xc0) >> 6;
                    }
                    if (param_length >= 34)
                    {
                        // The high nibble is masked with 0xF0 before the shift. For a byte value
                        // this gives the same result as the plain shift by 4 used elsewhere.
                        odu_7e_1.Odu_backup_timeset = response_7e_1[34] & 0X0F;
                        odu_7e_1.Air_humidity_setting = (response_7e_1[34] & 0XF0) >> 4;
                    }
                    // Bytes 35 to 37 each split into two nibbles.
                    if (param_length >= 35)
                    {
                        odu_7e_1.Odu_cscr_c = response_7e_1[35] & 0X0F;
                        odu_7e_1.Odu_cscr_h = response_7e_1[35] >> 4;
                    }
                    if (param_length >= 36)
                    {
                        odu_7e_1.Odu_atte_setting = response_7e_1[36] & 0X0F;
                        odu_7e_1.Odu_atte_setting2 = response_7e_1[36] >> 4;
                    }
                    if (param_length >= 37)
                    {
                        odu_7e_1.Odu_refrig_threshold1 = response_7e_1[37] & 0X0F;
                        odu_7e_1.Odu_refrig_threshold2 = response_7e_1[37] >> 4;
                    }
                    // Bytes 38 and 39 are four 2-bit fields each, lowest bits first.
                    if (param_length >= 38)
                    {
                        odu_7e_1.Heat_recovery_use_heat_pump = response_7e_1[38] & 0X03;
                        odu_7e_1.Pipe_modify_enable = (response_7e_1[38] & 0X0c) >> 2;
                        odu_7e_1.Techeat_select = (response_7e_1[38] & 0X30) >> 4;
                        odu_7e_1.Teccool_select = (response_7e_1[38] & 0XC0) >> 6;
                    }
                    if (param_length >= 39)
                    {
                        odu_7e_1.T4_setting = response_7e_1[39] & 0X03;
                        odu_7e_1.FanSVEn = (response_7e_1[39] & 0X0c) >> 2;
                        odu_7e_1.Dry_contact_setting = (response_7e_1[39] & 0X30) >> 4;
                        odu_7e_1.Application_way = (response_7e_1[39] & 0XC0) >> 6;
                    }
                    // Bytes 40 and 41 each split into two nibbles.
                    if (param_length >= 40)
                    {
                        odu_7e_1.Dry_contact_setting1 = response_7e_1[40] & 0X0F;
                        odu_7e_1.Dry_contact_setting2 = response_7e_1[40] >> 4;
                    }
                    if (param_length >= 41)
                    {
                        odu_7e_1.Output_dry_contact_setting = response_7e_1[41] & 0X0F;
                        odu_7e_1.Spray_gear_setting = (response_7e_1[41] & 0XF0) >> 4;
                    }
                    // Bytes 42 and 43 are four 2-bit fields each.
                    if (param_length >= 42)
                    {
                        odu_7e_1.Electric_meter_select = response_7e_1[42] & 0X03;
                        odu_7e_1.Auto_clean_enable = (response_7e_1[42] & 0X0C) >> 2;
                        odu_7e_1.Fan_driver_silent_mode = (response_7e_1[42] & 0X30) >> 4;
                        odu_7e_1.Mlink_prohibit = (response_7e_1[42] & 0XC0) >> 6;
                    }
                    if (param_length >= 43)
                    {
                        odu_7e_1.Balance_protect_enable = response_7e_1[43] & 0X03;
                        odu_7e_1.Test_run_config = (response_7e_1[43] & 0X0C) >> 2;
                        odu_7e_1.System_auto_clean = (response_7e_1[43] & 0X30) >> 4;
                        odu_7e_1.Is_spray_enable = (response_7e_1[43] & 0XC0) >> 6;
                    }
                    // Bytes 44 and 45 are copied whole.
                    if (param_length >= 44)
                    {
                        odu_7e_1.Balance_protect_setting = response_7e_1[44];
                    }
                    if (param_length >= 45)
                    {
                        odu_7e_1.Refrigerant_cut_off_setting = response_7e_1[45];
                    }
                    if (param_length >= 46)
                    {
                        // Bytes 46 and 47 use the same 0xFF pass-through and (r − 80) / 2.0 rule
                        // as byte 20.
                        odu_7e_1.Spray_temperature_setting = response_7e_1[46] == 0xff ? 0xff : (response_7e_1[46] - 80) / 2.0;
                    }
                    if (param_length >= 47)
                    {
                        odu_7e_1.Heat_pump_t4 = response_7e_1[47] == 0xff ? 0xff : (response_7e_1[47] - 80) / 2.0;
                    }
                    if (param_length >= 48)
                    {
                        // Only the low nibble of byte 48 is read. Its high four bits are not
                        // decoded into any field.
                        odu_7e_1.Oil_yield_coefficient_setting = response_7e_1[48] & 0X0F;
                    }
                    // Bytes 49 to 53 are each four 2-bit fields, lowest bits first, except byte
                    // 51, which splits into two nibbles.
                    if (param_length >= 49)
                    {
                        odu_7e_1.Chassis_electric_heating_enable = response_7e_1[49] & 0X03;
                        odu_7e_1.Electric_control_box_heating_enable = (response_7e_1[49] & 0X0C) >> 2;
                        odu_7e_1.Priority_mode = (response_7e_1[49] & 0X30) >> 4;
                        odu_7e_1.Test_run_status = (response_7e_1[49] & 0XC0) >> 6;
                    }
                    if (param_length >= 50)
                    {
                        odu_7e_1.Send_idu_error = response_7e_1[50] & 0X03;
                        odu_7e_1.Temperature_display = (response_7e_1[50] & 0X0C) >> 2;
                        odu_7e_1.V6_protocol_isAutomode = (response_7e_1[50] & 0X30) >> 4;
                        odu_7e_1.Port_protocol = (response_7e_1[50] & 0XC0) >> 6;
                    }
                    if (param_length >= 51)
                    {
                        odu_7e_1.Night_silent_type = response_7e_1[51] & 0X0F;
                        odu_7e_1.Time_setting = (response_7e_1[51] & 0XF0) >> 4;
                    }
                    if (param_length >= 52)
                    {
                        odu_7e_1.Tes_select = response_7e_1[52] & 0X03;
                        odu_7e_1.Idu_comfort_preference = (response_7e_1[52] & 0X0C) >> 2;
                        odu_7e_1.Idu_power_down = (response_7e_1[52] & 0X30) >> 4;
                        odu_7e_1.Pb_detection = (response_7e_1[52] & 0XC0) >> 6;
                    }
                    if (param_length >= 53)
                    {
                        odu_7e_1.Logic_mode = response_7e_1[53] & 0X03;
                        odu_7e_1.Pro_special_control = (response_7e_1[53] & 0X0C) >> 2;
                        odu_7e_1.Fan_operation_mode = (response_7e_1[53] & 0X30) >> 4;
                        odu_7e_1.Chassis_thaw = (response_7e_1[53] & 0XC0) >> 6;
                    }
                    // Bytes 54 and 55 are copied whole.
                    if (param_length >= 54)
                    {
                        odu_7e_1.Power_limiting_factor = response_7e_1[54];
                    }
                    if (param_length >= 55)
                    {
                        odu_7e_1.Reset_control = response_7e_1[55];
                    }
                    // Byte 56 is four 2-bit fields, and byte 57 is two nibbles.
                    if (param_length >= 56)
                    {
                        odu_7e_1.Compressor_electromagnetic_heating = response_7e_1[56] & 0X03;
                        odu_7e_1.Output_dry_contact_setting2 = (response_7e_1[56] & 0X0C) >> 2;
                        odu_7e_1.Output_dry_contact_setting3 = (response_7e_1[56] & 0X30) >> 4;
                        odu_7e_1.Fan_eco_set = (response_7e_1[56] & 0XC0) >> 6;
                    }
                    if (param_length >= 57)
                    {
                        odu_7e_1.Chopping_device_in_site = response_7e_1[57] & 0X0F;
                        odu_7e_1.Xye_Baudrate = (response_7e_1[57] & 0XF0) >> 4;
                    }
                    // Bytes 58 and 59 are four 2-bit fields each, lowest bits first.
                    if (param_length >= 58)
                    {
                        odu_7e_1.Central_panel_output1 = response_7e_1[58] & 0X03;
                        odu_7e_1.Electric_meter_enable = (response_7e_1[58] & 0X0C) >> 2;
                        odu_7e_1.Coefficient_of_frequency = (response_7e_1[58] & 0X30) >> 4;
                        odu_7e_1.Billing_electricity_meter = (response_7e_1[58] & 0XC0) >> 6;
                    }
                    if (param_length >= 59)
                    {
                        odu_7e_1.Usb_upgrade_mode = response_7e_1[59] & 0X03;
                        odu_7e_1.Oud_upgrade_scope = (response_7e_1[59] & 0X0C) >> 2;
                        odu_7e_1.Upgrade_old_version = (response_7e_1[59] & 0X30) >> 4;
                        odu_7e_1.Shielding_low_voltage_crossing_function = (response_7e_1[59] & 0XC0) >> 6;
                    }
                    // Bytes 60 and 61 are copied whole.
                    if (param_length >= 60)
                    {
                        odu_7e_1.Modbus_address_set = response_7e_1[60];
                    }
                    if (param_length >= 61)
                    {
                        odu_7e_1.Wind_imbalance_value = response_7e_1[61];
                    }
                    if (param_length >= 62)
                    {
                        // Byte 62 mixes widths: a low nibble, then two 2-bit fields from bits 4–5
                        // and 6–7.
                        odu_7e_1.Electric_meter = response_7e_1[62] & 0X0F;
                        odu_7e_1.Shielding_error1 = (response_7e_1[62] & 0X30) >> 4;
                        odu_7e_1.Shielding_error2 = (response_7e_1[62] & 0XC0) >> 6;
                    }
                    // Byte 63 fills only bits 0 to 3 as two 2-bit fields, and bits 4 to 7 are not
                    // read.
                    if (param_length >= 63)
                    {
                        odu_7e_1.Force_swith_bpf = response_7e_1[63] & 0X03;
                        odu_7e_1.Open_short_circuit_detection = (response_7e_1[63] & 0X0C) >> 2;
                    }
                    // Bytes 64 to 66 are copied whole.
                    if (param_length >= 64)
                    {
                        odu_7e_1.Set_middleware_idu_address = response_7e_1[64];
                    }
                    if (param_length >= 65)
                    {
                        odu_7e_1.Set_middleware_address = response_7e_1[65];
                    }
                    if (param_length >= 66)
                    {
                        odu_7e_1.Set_middleware_number = response_7e_1[66];
                    }
                    // Byte 67 is the last byte this layout reads. Its bits 0 to 5 form three 2-bit
                    // fields and bits 6 to 7 are not read. Any payload bytes after index 67 are
                    // ignored.
                    if (param_length >= 67)
                    {
                        odu_7e_1.Strong_cooling_mode_control = response_7e_1[67] & 0X03;
                        odu_7e_1.Idu_drainage_control = (response_7e_1[67] & 0X0C) >> 2;
                        odu_7e_1.Low_pressure_range_control = (response_7e_1[67] & 0X30) >> 4;
                    }

                }
            }
            // The result is null for any rejected input. Otherwise it carries the header and every
            // field whose byte index the declared length reached.
            return odu_7e_1;
        }

        /// <summary>
        /// Returns a filled ODU_7f_0 only for a complete frame whose byte 1 is 0x7f and byte 7 is
        /// 0, using the same framing and length rules as the 0x7e decoder. Here some values depend
        /// on earlier bytes. Byte 11 decides which field receives byte 12's low bits, and the unit
        /// codes in byte 15 scale bytes 20 to 27.
        /// </summary>
        public static ODU_7f_0 Decoder_ODU_7f_0(byte[] response_7f_0)
        {
            // Stays null through each rejection path. The frame must hold at least byte 6 + 10
            // bytes, with the tail code at index byte 6 + 9.
            ODU_7f_0 odu_7f_0 = null;
            //判断报文长度
            if (response_7f_0 == null || response_7f_0.Length < 8) { return null; }
            //获得总字节长度
            int total_length = response_7f_0[6] + 10;
            //根据总长度判断报文完整性
            if (response_7f_0.Length >= total_length && response_7f_0[total_length - 1] == constant.CommandConstants.TailCode)
            {
                //当前报文功能号
                int func_num = response_7f_0[1];
                int page_id = response_7f_0[7];
                // A 0x7f frame for any page other than 0 is rejected with null.
                if (func_num == 0x7f && page_id == 0)
                {
                    odu_7f_0 = new ODU_7f_0();
                    // Byte N is decoded only when N is at most byte 6 + 6. The tail is three
                    // positions later, so reads never pass the verified frame.
                    int param_length = response_7f_0[6] + 6;
                    //目的地址H
                    odu_7f_0.Target_device_address = response_7f_0[2];
                    //目的子系统地址X
                    odu_7f_0.Target_system_address = response_7f_0[3] & 0X0F;
                    //设备类型M
                    odu_7f_0.Target_device_type = response_7f_0[3] >> 4;
                    //发送方地址H
                    odu_7f_0.Original_device_address = response_7f_0[4];
                    //源方子机以太网
                    odu_7f_0.Original_system_address = response_7f_0[5] & 0X0F;
                    //源方子机以太网
                    odu_7f_0.Original_device_type = response_7f_0[5] >> 4;
                    //参数化信息的字节数L(后面参数的长度)
                    odu_7f_0.Page_length = response_7f_0[6];
                    //参数化页数P
                    odu_7f_0.Parameter_page = response_7f_0[7];

                    // Bytes 8 to 10 are copied whole.
                    if (param_length >= 8)
                    {
                        //第一个子节
                        odu_7f_0.Odu_major_version = response_7f_0[8];
                    }
                    if (param_length >= 9)
                    {
                        odu_7f_0.Odu_minor_version = response_7f_0[9];
                    }
                    if (param_length >= 10)
                    {
                        odu_7f_0.Odu_machine_type = response_7f_0[10];
                    }
                    // Byte 11 has bits 0–2 as the power supply code (0 to 7) and single flags in
                    // bits 3, 4 and 5. Bits 6–7 hold Odu_model_way (0 to 3), which the byte 12
                    // block reads.
                    if (param_length >= 11)
                    {
                        odu_7f_0.Odu_power_supply = response_7f_0[11] & 0X07;
                        odu_7f_0.Odu_max_min_model = (response_7f_0[11] & 0X08) >> 3;
                        odu_7f_0.Odu_wind_way = (response_7f_0[11] & 0X10) >> 4;
                        odu_7f_0.Odu_water_model = (response_7f_0[11] & 0X20) >> 5;
                        odu_7f_0.Odu_model_way = (response_7f_0[11] & 0Xc0) >> 6;
                    }

                    if (param_length >= 12)
                    {
                        // The low five bits of byte 12 (0 to 31) are stored in Odu_device_release
                        // when Odu_model_way equals RecyclingTypeEnum.热泵, and in
                        // Heat_recovery_type when it equals RecyclingTypeEnum.热回收. If it equals
                        // neither, those bits are not stored. Byte 11 is always decoded first
                        // here, because param_length ≥ 12 implies ≥ 11.
                        if (odu_7f_0.Odu_model_way.Equals(RecyclingTypeEnum.热泵))
                        {
                            odu_7f_0.Odu_device_release = response_7f_0[12] & 0X1F;
                        }
                        if (odu_7f_0.Odu_model_way.Equals(RecyclingTypeEnum.热回收))
                        {
                            odu_7f_0.Heat_recovery_type = response_7f_0[12] & 0X1F;
                        }

                        // Bits 5, 6 and 7 of byte 12 are single flags and are decoded whatever
                        // Odu_model_way is.
                        odu_7f_0.Odu_compressor_fit2 = (response_7f_0[12] & 0X20) >> 5;
                        odu_7f_0.Odu_compressor_fit = (response_7f_0[12] & 0X40) >> 6;
                        odu_7f_0.Odu_myhome = (response_7f_0[12] & 0X80) >> 7;
                    }
                    if (param_length >= 13)
                    {
                        // Byte 13 is packed as bit 0 a flag, bits 1–2 a refrigerant code (0 to 3),
                        // bits 3, 4 and 5 flags, and bits 6–7 a heat dissipation code.
                        odu_7f_0.Idu_power_choose = response_7f_0[13] & 0X01;
                        odu_7f_0.Refrigerant_type = (response_7f_0[13] & 0X06) >> 1;
                        odu_7f_0.Odu_link_way = (response_7f_0[13] & 0X08) >> 3;
                        odu_7f_0.Odu_bind_idu = (response_7f_0[13] & 0X10) >> 4;
                        odu_7f_0.Odu_elec_lock = (response_7f_0[13] & 0X20) >> 5;
                        odu_7f_0.Heat_dissipation_type = (response_7f_0[13] & 0XC0) >> 6;

                    }

                    if (param_length >= 14)
                    {
                        // Byte 14 uses uneven widths: bits 0–2 brand (0 to 7), bits 3–4 compressor
                        // type (0 to 3) and bits 5–7 fan type (0 to 7).
                        odu_7f_0.Odu_compressor_brand = response_7f_0[14] & 0X07;
                        odu_7f_0.Odu_compressor_type = (response_7f_0[14] & 0X18) >> 3;
                        odu_7f_0.Odu_fan_type = (response_7f_0[14] & 0XE0) >> 5;
                    }
                    if (param_length >= 15)
                    {
                        // Byte 15 supplies the two unit codes used further down. Bits 0–1 set the
                        // fan power multiplier for bytes 24 to 27, and bits 2–3 set the
                        // displacement scale for bytes 20 to 23. Bits 4 to 7 are not read.
                        odu_7f_0.Odu_fan_power_unit = response_7f_0[15] & 0X03;
                        odu_7f_0.Odu_compressor_displacement_unit = (response_7f_0[15] & 0X0C) >> 2;

                    }
                    if (param_length >= 16)
                    {
                        //外机通讯协议版本
                        odu_7f_0.Odu_protocol_version = response_7f_0[16];
                    }
                    // Byte 17 uses a two-range code. 0 to 100 means tenths (85 gives 8.5), and 101
                    // to 240 means the raw value minus 90 (110 gives 20). Raw values 241 to 255
                    // match neither range and leave Odu_run_horses unassigned.
                    if (param_length >= 17)
                    {
                        //系统运行P匹数
                        if (response_7f_0[17] >= 0 && response_7f_0[17] <= 100)
                        {
                            odu_7f_0.Odu_run_horses = response_7f_0[17] * 0.1;
                        }
                        if (response_7f_0[17] >= 101 && response_7f_0[17] <= 240)
                        {
                            odu_7f_0.Odu_run_horses = response_7f_0[17] - 90;
                        }
                    }
                    // Byte 18 uses the byte 17 ranges, and 255 is also passed through as 255. Raw
                    // values 241 to 254 leave Odu_nameplate_horses unassigned.
                    if (param_length >= 18)
                    {
                        //额定匹数
                        if (response_7f_0[18] >= 0 && response_7f_0[18] <= 100)
                        {
                            odu_7f_0.Odu_nameplate_horses = response_7f_0[18] * 0.1;
                        }
                        if (response_7f_0[18] >= 101 && response_7f_0[18] <= 240)
                        {
                            odu_7f_0.Odu_nameplate_horses = response_7f_0[18] - 90;
                        }
                        if (response_7f_0[18] == 255)
                        {
                            odu_7f_0.Odu_nameplate_horses = response_7f_0[18];
                        }
                    }
                    if (param_length >= 19)
                    {
                        // Byte 19 is copied whole.
                        odu_7f_0.Odu_ka = response_7f_0[19];
                    }
                    // The displacement scale comes from byte 15 bits 2–3: code 0 gives 1, code 1
                    // gives 0.5 and code 2 gives 0.1. Code 3 matches no branch and keeps the
                    // initial 1. The scale is computed even for short payloads, but it is only
                    // applied to bytes 20 to 23, and any payload that reaches those has also had
                    // byte 15 decoded.
                    double unit = 1;

                    if (odu_7f_0.Odu_compressor_displacement_unit == 0)
                    {
                        unit = 1;
                    }
                    else if (odu_7f_0.Odu_compressor_displacement_unit == 1)
                    {
                        unit = 0.5;
                    }
                    else if (odu_7f_0.Odu_compressor_displacement_unit == 2)
                    {
                        unit = 0.1;
                    }

                    if (param_length >= 20)
                    {
                        // Each displacement byte is multiplied by the scale. For example, raw 50
                        // gives 50.0 with code 0, 25.0 with code 1 and 5.0 with code 2.
                        odu_7f_0.Odu_compressor_emission1 = response_7f_0[20] * unit;
                    }
                    if (param_length >= 21)
                    {
                        odu_7f_0.Odu_compressor_emission2 = response_7f_0[21] * unit;
                    }
                    if (param_length >= 22)
                    {
                        odu_7f_0.Odu_compressor_emission3 = response_7f_0[22] * unit;
                    }
                    if (param_length >= 23)
                    {
                        odu_7f_0.Odu_compressor_emission4 = response_7f_0[23] * unit;
                    }


                    // The fan power multiplier comes from byte 15 bits 0–1: code 0 gives 10, code
                    // 1 gives 100 and code 2 gives 1. Code 3 keeps the initial 1. It is an
                    // integer, so fan powers are whole numbers up to 255 × 100 = 25500.
                    int unit2 = 1;

                    if (odu_7f_0.Odu_fan_power_unit == 0)
                    {
                        unit2 = 10;
                    }
                    else if (odu_7f_0.Odu_fan_power_unit == 1)
                    {
                        unit2 = 100;
                    }
                    else if (odu_7f_0.Odu_fan_power_unit == 2)
                    {
                        unit2 = 1;
                    }


                    if (param_length >= 24)
                    {
                        // For example, raw 12 gives 120 with code 0, 1200 with code 1 and 12 with
                        // code 2.
                        odu_7f_0.Odu_fan_power1 = response_7f_0[24] * unit2;
                    }
                    if (param_length >= 25)
                    {
                        odu_7f_0.Odu_fan_power2 = response_7f_0[25] * unit2;
                    }
                    if (param_length >= 26)
                    {
                        odu_7f_0.Odu_fan_power3 = response_7f_0[26] * unit2;
                    }
                    if (param_length >= 27)
                    {
                        odu_7f_0.Odu_fan_power4 = response_7f_0[27] * unit2;
                    }
                    if (param_length >= 28)
                    {
                        // If byte 28 or 29 is 0xFF, both valve type fields of that byte are left
                        // unassigned. Any other value splits into a low nibble for the
                        // lower-numbered valve and a high nibble for the next one.
                        if (response_7f_0[28] != 0xff)
                        {
                            odu_7f_0.Odu_type_EXV1 = response_7f_0[28] & 0X0F;
                            odu_7f_0.Odu_type_EXV2 = response_7f_0[28] >> 4;
                        }
                    }
                    if (param_length >= 29)
                    {
                        if (response_7f_0[29] != 0xff)
                        {
                            odu_7f_0.Odu_type_EXV3 = response_7f_0[29] & 0X0F;
                            odu_7f_0.Odu_type_EXV4 = response_7f_0[29] >> 4;
                        }

                    }
                    if (param_length >= 30)
                    {
                        // Byte 30 is also skipped entirely when it is 0xFF. Otherwise bits 2 to 7
                        // each become a 0 or 1 flag, and bits 0 and 1 are not read.
                        if (response_7f_0[30] != 0xff)
                        {
                            odu_7f_0.Is_dr_heating = (response_7f_0[30] & 0X04) >> 2;
                            odu_7f_0.Is_have_water_heating = (response_7f_0[30] & 0X08) >> 3;
                            odu_7f_0.Is_have_underfloor_heating = (response_7f_0[30] & 0X10) >> 4;
                            odu_7f_0.Is_have_OTA = (response_7f_0[30] & 0X20) >> 5;
                            odu_7f_0.Is_have_auto_mode = (response_7f_0[30] & 0X40) >> 6;
                            odu_7f_0.Odu_self_cleaning = (response_7f_0[30] & 0X80) >> 7;
                        }
                    }
                    if (param_length >= 31)
                    {
                        // Bytes 31 to 36 are copied whole.
                        odu_7f_0.Module1_type = response_7f_0[31];
                    }
                    if (param_length >= 32)
                    {
                        odu_7f_0.Module2_type = response_7f_0[32];
                    }
                    if (param_length >= 33)
                    {
                        odu_7f_0.Module3_type = response_7f_0[33];
                    }
                    if (param_length >= 34)
                    {
                        odu_7f_0.Module4_type = response_7f_0[34];
                    }
                    if (param_length >= 35)
                    {
                        odu_7f_0.Driver1_version = response_7f_0[35];
                    }
                    if (param_length >= 36)
                    {
                        odu_7f_0.Driver2_version = response_7f_0[36];
                    }
                    if (param_length >= 37)
                    {
                        // Byte 37 has bits 0 to 3 as single flags, and its high nibble becomes
                        // Odu_type_extend (0 to 15).
                        odu_7f_0.SprayFunction = response_7f_0[37] & 0X01;
                        odu_7f_0.Is_electric_chassis_heating_enable = (response_7f_0[37] & 0X02) >> 1;
                        odu_7f_0.Is_electric_control_box_heating = (response_7f_0[37] & 0X04) >> 2;
                        odu_7f_0.Is_expansion_board_enbale = (response_7f_0[37] & 0X08) >> 3;
                        odu_7f_0.Odu_type_extend = (response_7f_0[37] & 0Xf0) >> 4;

                    }
                    if (param_length >= 38)
                    {
                        // Byte 38 has bits 0–2 as the chip type (0 to 7) and bits 3–4 as the
                        // voltage version (0 to 3). Bits 5 to 7 are not read.
                        odu_7f_0.Chip_type = response_7f_0[38] & 0X07;
                        odu_7f_0.Voltage_version = (response_7f_0[38] & 0X18) >> 3;
                    }
                    if (param_length >= 39)
                    {
                        // Byte 39 splits into nibbles: the low four bits are the MLink sub version
                        // and the high four the master version.
                        odu_7f_0.MLink_subversion = response_7f_0[39] & 0X0F;
                        odu_7f_0.MLink_master_version = (response_7f_0[39] & 0XF0) >> 4;
                    }
                    if (param_length >= 40)
                    {
                        // Byte 40 splits into two valve type nibbles. It has no 0xFF skip like
                        // bytes 28 and 29, so 0xFF decodes here as 15 and 15.
                        odu_7f_0.Odu_type_EXV5 = response_7f_0[40] & 0X0F;
                        odu_7f_0.Odu_type_EXV6 = (response_7f_0[40] & 0XF0) >> 4;
                    }
                    // Bytes 41 to 48 are copied whole as main and sub version pairs. Byte 48 is
                    // the last byte this layout reads, and any later payload bytes are ignored.
                    if (param_length >= 41)
                    {
                        odu_7f_0.Odu_load_software_main_version = response_7f_0[41];
                    }
                    if (param_length >= 42)
                    {
                        odu_7f_0.Odu_load_software_sub_version = response_7f_0[42];
                    }
                    if (param_length >= 43)
                    {
                        odu_7f_0.Driver3_software_version = response_7f_0[43];
                    }
                    if (param_length >= 44)
                    {
                        odu_7f_0.Driver4_software_version = response_7f_0[44];
                    }
                    if (param_length >= 45)
                    {
                        odu_7f_0.Built_in_AC_meter_main_version = response_7f_0[45];
                    }
                    if (param_length >= 46)
                    {
                        odu_7f_0.Built_in_AC_meter_sub_version = response_7f_0[46];
                    }
                    if (param_length >= 47)
                    {
                        odu_7f_0.Smart_control_box_main_version = response_7f_0[47];
                    }
                    if (param_length >= 48)
                    {
                        odu_7f_0.Smart_control_box_sub_version = response_7f_0[48];
                    }


                }

            }
            // The result is null for any rejected input. Otherwise it carries the header and every
            // field whose byte index the declared length reached.
            return odu_7f_0;
        }
    }
}
