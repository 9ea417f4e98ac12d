/*
 * Decodes one received parameter-page frame for a device of type 0x2E, page 1, into a new
 * Ordinary_IDU_2e_1, or returns null when the frame is rejected. The frame is rejected when it is
 * shorter than 7 bytes, when the length byte at index 6 points past the array or at a byte other
 * than CommandConstants.TailCode, or when byte 1 is not 0x2E or byte 7 is not 1. Once the frame
 * passes, bytes 2 to 7 fill the address and header fields, and bytes 8 to 75 are each unpacked
 * only when the declared length reaches that index. A byte cut short by the length leaves its
 * fields as a freshly created object holds them. The method is static and keeps no state between
 * calls.
 */
using model;

namespace helper
{
    public partial class Decoder
    {
        /// <summary>
        /// Reads only; the caller's array is never written. A null, short, badly terminated or
        /// wrong-type frame returns null rather than throwing.
        /// </summary>
        public static Ordinary_IDU_2e_1 Decoder_Ordinary_IDU_2e_1(byte[] response_2e_1)
      {
        // Stays null unless the type and page check below passes, so a well-formed frame for
        // another device type or page still returns null.
        Ordinary_IDU_2e_1 ordinary_IDU_2e_1 = null;
        // Makes index 6 readable. Because message_end below is at least 10, a frame must in
        // practice hold at least 10 bytes to be accepted.
        if(response_2e_1 == null || response_2e_1.Length < 7)
        {
                return null;
        }
        // Byte 6 is the frame's declared length, and the whole frame spans that many bytes plus
        // 10. For example, byte 6 = 20 gives message_end 30, so the array needs at least 30 bytes
        // and the tail byte must sit at index 29.
        int message_end = response_2e_1[6] + 10;
        // Bytes after message_end are ignored. Passing this check also proves that index 7 and
        // every index up to page_len exist, which is what makes the later unguarded array reads
        // stay in bounds.
        if (message_end > response_2e_1.Length || response_2e_1[message_end - 1] != constant.CommandConstants.TailCode)
             return null;
        int device_type = response_2e_1[1];
        int parameter_page = response_2e_1[7];
        // Only device type 0x2E on parameter page 1 is decoded here. Any other combination falls
        // through and returns the null set above.
        if (device_type == 0x2E&& parameter_page==1) 
            {
                    ordinary_IDU_2e_1 = new Ordinary_IDU_2e_1();
                    // page_len equals message_end - 4, so each "page_len >= N" guard below reads
                    // index N only when N lies inside the frame. With byte 6 = 20, page_len is 26:
                    // indices 8 to 26 are decoded, and indices 27 and 28, which sit before the
                    // tail at 29, are not read.
                    int page_len = response_2e_1[6] + 6;
                    ordinary_IDU_2e_1.Target_device_address = response_2e_1[2];
                    // Byte 3 packs two values: the low nibble is the system address (0-15) and the
                    // high nibble is the device type (0-15). Byte 5 uses the same split for the
                    // sender.
                    ordinary_IDU_2e_1.Target_system_address = response_2e_1[3] & 0x0F;
                    ordinary_IDU_2e_1.Target_device_type = response_2e_1[3] >> 4;
                    ordinary_IDU_2e_1.Original_device_address = response_2e_1[4];
                    ordinary_IDU_2e_1.Original_system_address = response_2e_1[5] & 0x0F;
                    ordinary_IDU_2e_1.Original_device_type = response_2e_1[5] >> 4;
                    // Header bytes are copied unchanged so the caller can see which length and
                    // page the fields were decoded from.
                    ordinary_IDU_2e_1.Page_length = response_2e_1[6];
                    ordinary_IDU_2e_1.Parameter_page = response_2e_1[7];
                    // Needs byte 6 of at least 2. A frame with byte 6 = 0 or 1 returns an object
                    // with only the header fields set.
                    if (page_len >= 8)
                    {
                        // Each flag is masked and then shifted down to bit 0, so every value is 0
                        // or 1. For example, byte 8 = 0x85 gives cooling 1, fresh 0 and auto 1.
                        ordinary_IDU_2e_1.Is_support_cooling = response_2e_1[8] & 0x01;
                        ordinary_IDU_2e_1.Is_support_heat = (response_2e_1[8] & 0x02) >> 1;
                        ordinary_IDU_2e_1.Is_support_xeransis = (response_2e_1[8] & 0x04) >> 2;
                        ordinary_IDU_2e_1.Is_support_fresh = (response_2e_1[8] & 0x08) >> 3;
                        ordinary_IDU_2e_1.Is_support_supply_air = (response_2e_1[8] & 0x10) >> 4;
                        ordinary_IDU_2e_1.Is_support_supply_warm = (response_2e_1[8] & 0x20) >> 5;
                        ordinary_IDU_2e_1.Is_support_auto = (response_2e_1[8] & 0x80) >> 7;
                    }
                    if (page_len >= 9)
                    {
                        ordinary_IDU_2e_1.Idu_group = response_2e_1[9];
                    }
                    if (page_len >= 10)
                    {
                        // 0xff acts as "not set" for this byte. The field is then left untouched
                        // instead of being stored as 255.
                        if (response_2e_1[10] != 0xff)
                        {
                            ordinary_IDU_2e_1.Binding_mid_addr = response_2e_1[10];
                        }
                    }
                    if (page_len >= 11)
                    {
                        if (response_2e_1[11] != 0xff)
                        {
                            ordinary_IDU_2e_1.Binding_mid_num = response_2e_1[11];
                        }
                    }
                    if (page_len >= 12)
                    {
                        // A temperature is stored as raw minus 80 in half-degree steps. For
                        // example, raw 130 gives (130-80)/2.0 = 25.0 and raw 60 gives -10.0. The
                        // largest real raw value, 254, gives 87.0, so the 255 sentinel never
                        // collides with a decoded temperature.
                        ordinary_IDU_2e_1.Heat_temp_up_lock = (response_2e_1[12] == 0xff) ? 255 : (response_2e_1[12] - 80.0) / 2.0;
                    }
                    if (page_len >= 13)
                    {
                        ordinary_IDU_2e_1.Heat_temp_down_lock = (response_2e_1[13] == 0xff) ? 255 : (response_2e_1[13] - 80.0) / 2.0;
                    }
                    if (page_len >= 14)
                    {
                        ordinary_IDU_2e_1.Cool_temp_up_lock = (response_2e_1[14] == 0xff) ? 255 : (response_2e_1[14] - 80.0) / 2.0;
                    }
                    if (page_len >= 15)
                    {
                        ordinary_IDU_2e_1.Cool_temp_down_lock = (response_2e_1[15] == 0xff) ? 255 : (response_2e_1[15] - 80.0) / 2.0;
                    }
                    if (page_len >= 16)
                    {
                        // Both nibbles are copied raw, giving 0-15, with no offset or scaling
                        // applied.
                        ordinary_IDU_2e_1.Cool_temp_down = (response_2e_1[16] & 0x0f);
                        ordinary_IDU_2e_1.Heat_temp_up = (response_2e_1[16] & 0xf0) >> 4;
                    }
                    if (page_len >= 17)
                    {
                        ordinary_IDU_2e_1.Air_outlet_anti_cold_temp = response_2e_1[17] & 0x0f;
                        ordinary_IDU_2e_1.Scene_type = (response_2e_1[17] & 0xf0) >> 4;
                    }
                    if (page_len >= 18)
                    {
                        // When byte 18 is not 0xff, the full byte is kept in Idu_lock_mode while
                        // its parts are split out. Idu_lock takes bits 0-4 (0-31) and Auto_lock
                        // takes bit 7. Bits 5 and 6 survive only in the full byte.
                        if (response_2e_1[18] != 0xff)
                        {
                            ordinary_IDU_2e_1.Idu_lock_mode = response_2e_1[18];
                            ordinary_IDU_2e_1.Idu_lock = response_2e_1[18] & 0x1f;
                            ordinary_IDU_2e_1.Auto_lock = (response_2e_1[18] & 128) >> 7;
                        }
                    }
                    if (page_len >= 19)
                    {
                        if (response_2e_1[19] != 0xff)
                        {
                            // A right shift of a byte by 4 already yields 0-15, so the high nibble
                            // needs no mask.
                            ordinary_IDU_2e_1.Wind_speed_lock = response_2e_1[19] & 0x0f;
                            ordinary_IDU_2e_1.Switch_lock = response_2e_1[19] >> 4;
                        }
                    }
                    if (page_len >= 20)
                    {
                        if (response_2e_1[20] != 0xff)
                        {
                            ordinary_IDU_2e_1.Lock_up_down_wind = response_2e_1[20] & 0x0f;
                            ordinary_IDU_2e_1.Lock_left_right_wind = response_2e_1[20] >> 4;
                        }
                    }
                    if (page_len >= 21)
                    {
                        // The byte holds four 2-bit fields, each 0-3. For example, 0xE4 gives wire
                        // 0, remote 1, temp key 2 and mode key 3.
                        ordinary_IDU_2e_1.Wire_control_lock = response_2e_1[21] & 0x03;
                        ordinary_IDU_2e_1.Remote_control_lock = (response_2e_1[21] & 0x0c) >> 2;
                        ordinary_IDU_2e_1.Wire_temp_key_lock = (response_2e_1[21] & 0x30) >> 4;
                        ordinary_IDU_2e_1.Wire_mode_key_lock = (response_2e_1[21] & 0xc0) >> 6;
                    }
                    if (page_len >= 22)
                    {
                        if (response_2e_1[22] != 0xff)
                        {
                            // Uses the same half-degree formula as bytes 12-15, but 0xff leaves
                            // the field unset instead of storing 255. The 2.0 divisor keeps half
                            // degrees: raw 81 gives 0.5.
                            ordinary_IDU_2e_1.Electric_heat_t4 = (response_2e_1[22] - 80) / 2.0;
                        }
                    }
                    if (page_len >= 23)
                    {
                        // Copied raw, with no 0xff check, so 255 is stored as is.
                        ordinary_IDU_2e_1.Bind_link_addr = (response_2e_1[23]);
                    }
                    if (page_len >= 24)
                    {
                        // Link_mode_set takes bits 0-4 and Link_auto_mode takes bit 7. Bits 5 and
                        // 6 are not read.
                        ordinary_IDU_2e_1.Link_mode_set = response_2e_1[24] & 0x1f;
                        ordinary_IDU_2e_1.Link_auto_mode = (response_2e_1[24] & 0x80) >> 7;
                    }
                    if (page_len >= 25)
                    {
                        // The low 7 bits give a gear of 0-127 and bit 7 is a separate auto flag.
                        // For example, 0x83 gives gear 3 with auto 1.
                        ordinary_IDU_2e_1.Wind_speed_gear = response_2e_1[25] & 0x7f;
                        ordinary_IDU_2e_1.Wind_speed_auto = (response_2e_1[25] & 0x80) >> 7;
                    }
                    if (page_len >= 26)
                    {
                        // Copied raw as a plain byte value, with no 0xff handling.
                        ordinary_IDU_2e_1.Idu_static_pressure = (response_2e_1[26]);
                    }
                    if (page_len >= 27)
                    {
                        // As with the other 0xff-guarded bytes, 0xff leaves both nibbles' fields
                        // unset together.
                        if (response_2e_1[27] != 0xff)
                        {
                            ordinary_IDU_2e_1.Auto_mode_D2 = response_2e_1[27] & 0x0f;
                            ordinary_IDU_2e_1.Auto_switch_time = response_2e_1[27] >> 4;
                        }
                    }
                    if (page_len >= 28)
                    {
                        if (response_2e_1[28] != 0xff)
                        {
                            ordinary_IDU_2e_1.Heat_temp_compen = response_2e_1[28] & 0x0f;
                            ordinary_IDU_2e_1.Cool_temp_compen = response_2e_1[28] >> 4;
                        }
                    }
                    if (page_len >= 29)
                    {
                        if (response_2e_1[29] != 0xff)
                        {
                            ordinary_IDU_2e_1.Termal_stop_time = response_2e_1[29] & 0x0F;
                            ordinary_IDU_2e_1.Heat_stop_speed = response_2e_1[29] >> 4;
                        }
                    }
                    if (page_len >= 30)
                    {
                        if (response_2e_1[30] != 0xff)
                        {
                            ordinary_IDU_2e_1.Filter_reminder_time = response_2e_1[30] & 0x0f;
                            ordinary_IDU_2e_1.Filter_reminder_set = response_2e_1[30] >> 4;
                        }
                    }
                    if (page_len >= 31)
                    {
                        ordinary_IDU_2e_1.Powerdown_memory = response_2e_1[31] & 0x03;
                        ordinary_IDU_2e_1.Remote_switch_choose = (response_2e_1[31] & 0x0c) >> 2;
                        ordinary_IDU_2e_1.Board_lighting_sel = (response_2e_1[31] & 0x30) >> 4;
                        ordinary_IDU_2e_1.Temp_type = (response_2e_1[31] & 0xc0) >> 6;
                    }
                    if (page_len >= 32)
                    {
                        ordinary_IDU_2e_1.Constant_air_sel = response_2e_1[32] & 0x03;
                        ordinary_IDU_2e_1.Pqe_protocol = (response_2e_1[32] & 0x0c) >> 2;
                        ordinary_IDU_2e_1.Control_type = (response_2e_1[32] & 0x30) >> 4;
                        ordinary_IDU_2e_1.Control_num = (response_2e_1[32] & 0xc0) >> 6;
                    }
                    if (page_len >= 33)
                    {
                        // Remote_switch_time always comes from the low nibble, regardless of the
                        // check below.
                        ordinary_IDU_2e_1.Remote_switch_time = response_2e_1[33] & 0x0f;
                        // Self_clean_time is skipped when the high nibble is 0xF. Otherwise it is
                        // the top three bits times 10. For example, byte 0x40 has high nibble 4,
                        // and 0x40 >> 5 = 2, giving 20.
                        if ((response_2e_1[33] >> 4) != 0x0f)
                        {
                            ordinary_IDU_2e_1.Self_clean_time = (response_2e_1[33] >> 5) * 10;
                        }
                    }
                    if (page_len >= 34)
                    {
                        // When byte 34 is not 0xff, it splits into four 2-bit fields (0-3), bits
                        // 0-1 first.
                        if (response_2e_1[34] != 0xff)
                        {
                            ordinary_IDU_2e_1.Sterilize_sel = response_2e_1[34] & 0x03;
                            ordinary_IDU_2e_1.Pm25_work_mode = (response_2e_1[34] & 0x0c) >> 2;
                            ordinary_IDU_2e_1.Human_sel = (response_2e_1[34] & 0x30) >> 4;
                            ordinary_IDU_2e_1.Agreement_type = (response_2e_1[34] & 0xc0) >> 6;
                        }

                    }
                    if (page_len >= 35)
                    {
                        // Byte 35 has no 0xff guard, so 0xff yields 15 in both nibbles.
                        ordinary_IDU_2e_1.Idu_CutOff_set = response_2e_1[35] & 0x0F;
                        ordinary_IDU_2e_1.Idu_beep = response_2e_1[35] >> 4;
                    }
                    if (page_len >= 36)
                    {
                        if (response_2e_1[36] != 0xff)
                        {
                            ordinary_IDU_2e_1.SetBack_enable = response_2e_1[36] & 0x03;
                            ordinary_IDU_2e_1.Idu_mpc_enable = (response_2e_1[36] & 0x0c) >> 2;
                            ordinary_IDU_2e_1.Pm25_choose = (response_2e_1[36] & 0x30) >> 4;
                            ordinary_IDU_2e_1.Ide_load_alarm_logic = (response_2e_1[36] & 0xc0) >> 6;
                        }
                    }
                    if (page_len >= 37)
                    {
                        if (response_2e_1[37] != 0xff)
                        {
                            ordinary_IDU_2e_1.Heat_standby_opening = response_2e_1[37] & 0x0f;
                            ordinary_IDU_2e_1.Shutdown_delay_time = response_2e_1[37] >> 4;

                        }
                    }
                    if (page_len >= 38)
                    {
                        if (response_2e_1[38] != 0xff)
                        {
                            ordinary_IDU_2e_1.Wire_control_limit = response_2e_1[38] & 0x03;
                            ordinary_IDU_2e_1.AutoDry_enable = (response_2e_1[38] & 0x0c) >> 2;
                            ordinary_IDU_2e_1.Ceiling_blowing = (response_2e_1[38] & 0x30) >> 4;
                            ordinary_IDU_2e_1.Anti_condensation = (response_2e_1[38] & 0xc0) >> 6;
                        }
                    }
                    if (page_len >= 39)
                    {
                        if (response_2e_1[39] != 0xff)
                        {
                            ordinary_IDU_2e_1.Mlink = response_2e_1[39] & 0x03;
                            ordinary_IDU_2e_1.Idu_cc_sel = (response_2e_1[39] & 0x0c) >> 2;
                            ordinary_IDU_2e_1.Is_conflic_wind_heat = (response_2e_1[39] & 0x30) >> 4;
                            ordinary_IDU_2e_1.Idu_heat_recovery_type = (response_2e_1[39] & 0xc0) >> 6;
                        }
                    }
                    if (page_len>=40)
                    {
                        if(response_2e_1[40] != 0xff)
                        {
                            ordinary_IDU_2e_1.Cool_auto_up_wind =response_2e_1[40]&0x0F;
                            ordinary_IDU_2e_1.Heat_auto_up_wind =response_2e_1[40]>>4;
                        }
                    }
                    if (page_len >= 41)
                    {
                        ordinary_IDU_2e_1.Cool_standby =response_2e_1[41]&0x0F;
                        ordinary_IDU_2e_1.Heat_standby =response_2e_1[41]>>4;
                    }
                    if (page_len >= 42)
                    {
                        // Uses the same encoding as bytes 12-15: 0xff is stored as 255, and any
                        // other value becomes (raw-80)/2.0.
                        ordinary_IDU_2e_1.Anti_cold_temp = response_2e_1[42] == 0xff ? 255 : (response_2e_1[42] - 80) / 2.0;
                    }
                    if (page_len >= 43)
                    {
                        if (response_2e_1[43] != 0xff)
                        {
                            ordinary_IDU_2e_1.Hcho_choose = response_2e_1[43] & 0x03;
                            ordinary_IDU_2e_1.Link_function_sel = (response_2e_1[43] & 0x0c) >> 2;
                            ordinary_IDU_2e_1.Pressure_switch_sel = (response_2e_1[43] & 0x30) >> 4;
                            ordinary_IDU_2e_1.Co2_sensor_sel = (response_2e_1[43] & 0xc0) >> 6;
                        }
                    }
                    if (page_len >= 44)
                    {
                        // Copied raw as a whole byte.
                        ordinary_IDU_2e_1.Setback_heat_sel = response_2e_1[44];
                    }
                    if (page_len >= 45)
                    {
                        if (response_2e_1[45] != 0xff)
                        {
                            ordinary_IDU_2e_1.Human_temp_set = response_2e_1[45] & 0x0F;
                            ordinary_IDU_2e_1.Human_time = response_2e_1[45] >> 4;
                        }
                    }
                    if (page_len >= 46)
                    {
                        if (response_2e_1[46] != 0xff)
                        {
                            ordinary_IDU_2e_1.Electric_temp_close_t2 = response_2e_1[46] & 0x0F;
                            ordinary_IDU_2e_1.Electric_temp_open_t1 = response_2e_1[46] >> 4;
                        }
                    }
                    if (page_len >= 47)
                    {
                        if (response_2e_1[47] != 0xff)
                        {
                            ordinary_IDU_2e_1.Auxh_temp_close_t4 = response_2e_1[47] & 0x0F;
                            ordinary_IDU_2e_1.Auxh_temp_open_t3 = response_2e_1[47] >> 4;
                        }
                    }
                    if (page_len >= 48)
                    {
                        // Uses the half-degree temperature encoding, with 255 kept as the
                        // sentinel.
                        ordinary_IDU_2e_1.Defend_hot_wind = response_2e_1[48] == 255 ? 255 : (response_2e_1[48] - 80) / 2.0;
                    }
                    if (page_len >= 49)
                    {
                        // The weight factor counts in steps of 0.05. For example, raw 20 gives 1.0
                        // and raw 254 gives 12.7, while 0xff is stored as 255.
                        ordinary_IDU_2e_1.Idu_weight_factor = response_2e_1[49] == 0xff ? 255 : response_2e_1[49] * 0.05;
                    }
                    if (page_len >= 50)
                    {
                        // Uses the half-degree temperature encoding, with 255 kept as the
                        // sentinel.
                        ordinary_IDU_2e_1.Hotel_card_set_temp = response_2e_1[50] == 255 ? 255 : (response_2e_1[50] - 80) / 2.0;
                    }
                    if (page_len >= 51)
                    {
                        ordinary_IDU_2e_1.Dehumid_standby = response_2e_1[51] & 0x0F;
                        ordinary_IDU_2e_1.Idu_cool_standby = response_2e_1[51] >> 4;
                    }
                    if (page_len >= 52)
                    {
                        ordinary_IDU_2e_1.High_patio_repair = response_2e_1[52] & 0x0F;
                        ordinary_IDU_2e_1.On_site_correction = response_2e_1[52] >> 4;
                    }
                    if (page_len >= 53)
                    {
                        ordinary_IDU_2e_1.El_use_heat_cotorl = response_2e_1[53] & 0x03;
                        ordinary_IDU_2e_1.Warmup_temp_T4_PreH = (response_2e_1[53] & 0x0c) >> 2;
                        ordinary_IDU_2e_1.Leave_mode = (response_2e_1[53] & 0x30) >> 4;
                        ordinary_IDU_2e_1.Valve_set = (response_2e_1[53] & 0xc0) >> 6;
                    }
                    if (page_len >= 54)
                    {
                        ordinary_IDU_2e_1.Independent_swing1 = response_2e_1[54] & 0x03;
                        ordinary_IDU_2e_1.Independent_swing2 = (response_2e_1[54] & 0x0c) >> 2;
                        ordinary_IDU_2e_1.Independent_swing3 = (response_2e_1[54] & 0x30) >> 4;
                        ordinary_IDU_2e_1.Independent_swing4 = (response_2e_1[54] & 0xc0) >> 6;
                    }
                    if (page_len >= 55)
                    {
                        // Both 0 and 255 pass through unchanged instead of being converted, so raw
                        // 0 stays 0 rather than becoming -40.0. Raw 100 gives 10.0. Bytes 56 and
                        // 57 follow the same rule.
                        ordinary_IDU_2e_1.Electric_temp_DT1_AUX = (response_2e_1[55] == 255 || response_2e_1[55] == 0) ? response_2e_1[55] : (response_2e_1[55] - 80) / 2.0;
                    }
                    if (page_len >= 56)
                    {
                        ordinary_IDU_2e_1.Leave_higt_limit = (response_2e_1[56] == 255 || response_2e_1[56] == 0) ? response_2e_1[56] : (response_2e_1[56] - 80) / 2.0;
                    }
                    if (page_len >= 57)
                    {
                        ordinary_IDU_2e_1.Leave_low_limit = (response_2e_1[57] == 255 || response_2e_1[57] == 0) ? response_2e_1[57] : (response_2e_1[57] - 80) / 2.0;
                    }
                    if (page_len >= 58)
                    {
                        ordinary_IDU_2e_1.Smart_panel_height = response_2e_1[58] & 0x0F;
                        ordinary_IDU_2e_1.Mold_fan_run_time = response_2e_1[58] >> 4;

                    }
                    if (page_len >= 59)
                    {
                        ordinary_IDU_2e_1.Idu_humidifier_addr = response_2e_1[59];
                    }
                    if (page_len >= 60)
                    {
                        ordinary_IDU_2e_1.Idu_humidifier_num = response_2e_1[60];
                    }
                    if (page_len >= 61)
                    {
                        // Stored with an offset of 3, so raw 2 gives 5. 0xff stays 255.
                        ordinary_IDU_2e_1.Idu_DT1_Deh = response_2e_1[61] == 255 ? 255 : (response_2e_1[61] + 3);
                    }
                    if (page_len >= 62)
                    {
                        ordinary_IDU_2e_1.Fan_status_point = response_2e_1[62] & 0x03;
                        ordinary_IDU_2e_1.Run_point = (response_2e_1[62] & 0x0c) >> 2;
                        ordinary_IDU_2e_1.Axheat_control = (response_2e_1[62] & 0x30) >> 4;
                        ordinary_IDU_2e_1.Fault_feedback = (response_2e_1[62] & 0xc0) >> 6;
                    }
                    if (page_len >= 63)
                    {
                        ordinary_IDU_2e_1.Humidify_control_point = response_2e_1[63] & 0x03;
                        ordinary_IDU_2e_1.Unhumidify_control_poInt32 = (response_2e_1[63] & 0x0c) >> 2;
                        ordinary_IDU_2e_1.Warm_control = (response_2e_1[63] & 0x30) >> 4;
                        ordinary_IDU_2e_1.Other_heat_source = (response_2e_1[63] & 0xC0) >> 6;
                    }
                    if (page_len >= 64)
                    {
                        ordinary_IDU_2e_1.Idu_cool_operation_point = response_2e_1[64] & 0x03;
                        ordinary_IDU_2e_1.Idu_heat_operation_point = (response_2e_1[64] & 0x0c) >> 2;
                        ordinary_IDU_2e_1.Idu_human_status = (response_2e_1[64] & 0x30) >> 4;
                        ordinary_IDU_2e_1.Idu_defrost = (response_2e_1[64] & 0xc0) >> 6;
                    }
                    if (page_len >= 65)
                    {
                        // Only bits 0-3 of byte 65 are read, as two 2-bit fields.
                        ordinary_IDU_2e_1.Economizer = response_2e_1[65] & 0x03;
                        ordinary_IDU_2e_1.Dual_heat_source = (response_2e_1[65] & 0x0c) >> 2;
                    }
                    if (page_len >= 66)
                    {
                        ordinary_IDU_2e_1.Idu_mpc_cool_level = response_2e_1[66] & 0x0F;
                        ordinary_IDU_2e_1.Idu_mpc_heat_level = response_2e_1[66] >> 4;
                    }
                    if (page_len >= 67)
                    {
                        // Scaled in steps of 10 from a base of 10. For example, raw 0 gives 10 and
                        // raw 3 gives 40, while 0xff is stored as 255.
                        ordinary_IDU_2e_1.Idu_static_pressure_diff = response_2e_1[67] == 0xff ? 255 : response_2e_1[67] * 10 + 10;
                    }
                    if (page_len >= 68)
                    {
                        // Halved with no sentinel, so raw 25 gives 12.5 and raw 0xff gives 127.5.
                        ordinary_IDU_2e_1.Idu_oil_return_open = response_2e_1[68] / 2.0;
                    }
                // These later guards follow the same pattern as the earlier ones: each reads its
                // index only when page_len reaches it.
                if (page_len>=69)
                {
                    ordinary_IDU_2e_1.Area_set=(response_2e_1[69]);
                }
                if (page_len >= 70)
                {
                    ordinary_IDU_2e_1.Pressure_mode = response_2e_1[70] & 0x03;
                    ordinary_IDU_2e_1.Is_fan_enable = (response_2e_1[70] & 0x0c)>>2;
                    ordinary_IDU_2e_1.Is_link_function = (response_2e_1[70] & 0x30) >> 4;
                    ordinary_IDU_2e_1.Set_idu_address_way = (response_2e_1[70] & 0xc0) >> 6;
                }
                if (page_len >= 71)
                {
                    ordinary_IDU_2e_1.Cool_temperature_difference = response_2e_1[71] & 0x0F;
                    ordinary_IDU_2e_1.Heat_temperature_difference = response_2e_1[71] >> 4;
                }
                if (page_len >= 72)
                {
                    ordinary_IDU_2e_1.Remote_off_activate = response_2e_1[72] & 0x03;
                    ordinary_IDU_2e_1.Idu_conflict_setting = (response_2e_1[72] & 0x0c) >> 2;
                    ordinary_IDU_2e_1.Remote_shutdown_status = (response_2e_1[72] & 0x30) >> 4;
                    ordinary_IDU_2e_1.Heating_mode_selection = (response_2e_1[72] & 0xc0) >> 6;
                }
                if (page_len >= 73)
                {
                    // Heat_source_delay_set takes the low nibble and Exhaust_fan_interval_start
                    // takes bits 4-5. Bits 6 and 7 are not read.
                    ordinary_IDU_2e_1.Heat_source_delay_set = response_2e_1[73] & 0x0F;
                    ordinary_IDU_2e_1.Exhaust_fan_interval_start = (response_2e_1[73] & 0x30) >> 4;
                }
                if (page_len >= 74)
                {
                    // Bytes 74 and 75 use the half-degree encoding with the 255 sentinel. Index 75
                    // is the last one decoded, so it needs byte 6 of at least 69.
                    ordinary_IDU_2e_1.Set_temperature_upper_limit = (response_2e_1[74] == 0xff? 255: (response_2e_1[74] - 80) / 2.0);
                }
                if (page_len >= 75)
                {
                    ordinary_IDU_2e_1.Set_temperature_lower_limit = (response_2e_1[75] == 0xff? 255: (response_2e_1[75] - 80) / 2.0);
                }
        }
       // Returns the filled object for a 0x2E page-1 frame, or null when the frame was well formed
       // but of another type or page.
       return ordinary_IDU_2e_1;
      }
    }
}
