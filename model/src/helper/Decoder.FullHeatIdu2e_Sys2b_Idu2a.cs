/*
 * Turns raw reply frames into model objects: a full-heat indoor-unit parameter page (report 0x2e,
 * page 1), a system page holding a device serial string (report 0x2b, page 0x64), and two
 * indoor-unit pages (report 0x2a, pages 0 and 2). Each static method works alone and shares no
 * state. Each one first validates the frame: byte 6 gives the page length, the frame must hold
 * page length + 10 bytes, and its last byte must equal CommandConstants.TailCode. It then decodes
 * the shared header from bytes 2–7. Finally it decodes payload bytes from index 8 upward, reading
 * each one only while its index is within the declared page length.
 */
using System;
using System.Text;
using model;
using System.Windows.Controls;

namespace helper
{
    /// <summary>
    /// 获取Modbus返回值字节，返回解析的报文
    /// </summary>
    public partial class Decoder
    {
        /// <summary>
        /// Returns null on a null, short or badly terminated frame, and also when the report
        /// address or page number differs. Otherwise it returns a new object with the header filled
        /// and one payload byte decoded per block. Payload properties whose bytes lie beyond the
        /// declared page length keep their defaults.
        /// </summary>
        public static FullHeat_IDU_2e_1 Decoder_FullHeat_IDU_2e_1(byte[] response_2e_1)
        {
            FullHeat_IDU_2e_1 fullHeat_IDU_2E_1 = null;
            // A null frame yields null, the same result as every other rejection in this method.
            if (response_2e_1 == null)
            {
                return fullHeat_IDU_2E_1;
            }
            // Byte 6 (the page length) is read next, so at least 7 bytes are needed before it can
            // be indexed.
            if (response_2e_1.Length < 7)
            {
                return null;
            }
            // The whole frame is the page length plus 10 bytes of framing. For example, a page
            // length of 68 requires 78 bytes, with the tail byte at index 77.
            int LEN = response_2e_1[6] + 10;
            if (response_2e_1.Length < LEN)
            {
                return null;
            }
            // The byte at the computed end must be the tail code. A frame whose length byte
            // disagrees with its real content is rejected here rather than decoded from shifted
            // bytes.
            if (response_2e_1[LEN - 1] != constant.CommandConstants.TailCode)
            {
                return null;
            }
            int REPORT_ADD = response_2e_1[1];
            int PAGE_NUM = response_2e_1[7];
            // Only report address 0x2e with page 1 is decoded here. A well-formed frame for any
            // other report or page also returns null.
            if (REPORT_ADD != 0x2e || PAGE_NUM != 1)
            {
                return fullHeat_IDU_2E_1;
            }
            fullHeat_IDU_2E_1 = new FullHeat_IDU_2e_1();
            // lengthDecoder is the highest payload index covered by the page length. Each block
            // below reads byte N only when lengthDecoder >= N. For example, page length 10 gives
            // lengthDecoder 16, so bytes 8–16 are decoded and every property from byte 17 on keeps
            // its default. Because the frame holds page length + 10 bytes, every index read this
            // way is inside the array.
            int lengthDecoder = response_2e_1[6] + 6;
            // Byte 2 is the target device address and byte 4 the original (sending) device
            // address. Bytes 3 and 5 each pack a system address in the low nibble and a device
            // type in the high nibble.
            fullHeat_IDU_2E_1.Target_device_address = Convert.ToInt32(response_2e_1[2]);
            // For example, header byte 0x21 gives system address 1 and device type 2.
            fullHeat_IDU_2E_1.Target_system_address = Convert.ToInt32(response_2e_1[3] & 0x0F);
            fullHeat_IDU_2E_1.Target_device_type = Convert.ToInt32(response_2e_1[3] >> 4);
            fullHeat_IDU_2E_1.Original_device_address = Convert.ToInt32(response_2e_1[4]);
            fullHeat_IDU_2E_1.Original_system_address = Convert.ToInt32(response_2e_1[5] & 0x0F);
            fullHeat_IDU_2E_1.Original_device_type = Convert.ToInt32(response_2e_1[5] >> 4);
            fullHeat_IDU_2E_1.Page_length = Convert.ToInt32(response_2e_1[6]);
            fullHeat_IDU_2E_1.Parameter_page = Convert.ToInt32(response_2e_1[7]);

            if (lengthDecoder >= 8)
            {
                // Byte 8 is a set of single-bit flags: bits 0–4 and bit 7 are read, and bits 5 and
                // 6 are not. For example, 0x85 sets exhaust air, heat transfer and auto to 1 and
                // the rest to 0.
                fullHeat_IDU_2E_1.Is_support_exhaust_air = (response_2e_1[8] & 0x01);//位
                fullHeat_IDU_2E_1.Is_support_bypass = (response_2e_1[8] & 0x02) >> 1;
                fullHeat_IDU_2E_1.Is_support_heat_transfer = (response_2e_1[8] & 0x04) >> 2;
                fullHeat_IDU_2E_1.Is_support_supply_air = (response_2e_1[8] & 0x08) >> 3;
                fullHeat_IDU_2E_1.Is_support_free_cool = (response_2e_1[8] & 0x10) >> 4;
                fullHeat_IDU_2E_1.Is_support_auto = (response_2e_1[8] & 0x80) >> 7;
            }
            if (lengthDecoder >= 9)
            {
                fullHeat_IDU_2E_1.Idu_group = Convert.ToInt32(response_2e_1[9]);
            }
            if (lengthDecoder >= 10)
            {
                fullHeat_IDU_2E_1.Binding_mid_addr = Convert.ToInt32(response_2e_1[10]);
            }
            if (lengthDecoder >= 11)
            {
                fullHeat_IDU_2E_1.Binding_mid_num = Convert.ToInt32(response_2e_1[11]);
            }
            if (lengthDecoder >= 12)
            {
                // Temperatures use a raw value of (°value × 2 + 80), so this decodes as (raw − 80)
                // / 2.0; for example, 120 gives 20.0 and 75 gives −2.5. Raw 255 is kept as 255
                // rather than decoded.
                fullHeat_IDU_2E_1.Heat_temp_up_lock = response_2e_1[12] == 255 ? 255 : ((response_2e_1[12] - 80) / 2.0);
            }
            if (lengthDecoder >= 13)
            {
                fullHeat_IDU_2E_1.Heat_temp_down_lock = response_2e_1[13] == 255 ? 255 : ((response_2e_1[13] - 80) / 2.0);
            }
            if (lengthDecoder >= 14)
            {
                fullHeat_IDU_2E_1.Cool_temp_up_lock = response_2e_1[14] == 255 ? 255 : ((response_2e_1[14] - 80) / 2.0);
            }
            if (lengthDecoder >= 15)
            {
                fullHeat_IDU_2E_1.Cool_temp_down_lock = response_2e_1[15] == 255 ? 255 : ((response_2e_1[15] - 80) / 2.0);
            }
            if (lengthDecoder >= 16)
            {
                // The byte is split into two 4-bit values: the low nibble goes to Cool_temp_down
                // and the high nibble to Heat_temp_up. For example, 0x32 gives 2 and 3.
                fullHeat_IDU_2E_1.Cool_temp_down = (response_2e_1[16] & 0x0F);
                fullHeat_IDU_2E_1.Heat_temp_up = ((response_2e_1[16] & 0xF0) >> 4);
            }
            if (lengthDecoder >= 17)
            {
                fullHeat_IDU_2E_1.Air_outlet_anti_cold_temp = (response_2e_1[17] & 0x0F);
                fullHeat_IDU_2E_1.Scene_type = ((response_2e_1[17] & 0xF0) >> 4);
            }
            if (lengthDecoder >= 18)
            {
                // For this byte and others guarded the same way, raw 255 means the whole group is
                // left untouched, so every property in the group keeps its previous value.
                if (response_2e_1[18] != 255)
                {
                    // The whole byte is kept in Idu_lock_mode, and its low 5 bits and bit 7 are
                    // also split out. For example, 0x83 gives Idu_lock 3 and Auto_lock 1.
                    fullHeat_IDU_2E_1.Idu_lock_mode = response_2e_1[18];
                    fullHeat_IDU_2E_1.Idu_lock = (response_2e_1[18] & 0x1F);
                    fullHeat_IDU_2E_1.Auto_lock = (response_2e_1[18] & 0x80) >> 7;
                }
            }
            if (lengthDecoder >= 19)
            {
                if (response_2e_1[19] != 255)
                {
                    fullHeat_IDU_2E_1.Wind_speed_lock = response_2e_1[19] & 0x0F;
                    fullHeat_IDU_2E_1.Switch_lock = response_2e_1[19] >> 4;
                }
            }
            if (lengthDecoder >= 20)
            {
                if (response_2e_1[20] != 255)
                {
                    fullHeat_IDU_2E_1.Lock_up_down_wind = response_2e_1[20] & 0x0F;
                    fullHeat_IDU_2E_1.Lock_left_right_wind = response_2e_1[20] >> 4;
                }
            }
            if (lengthDecoder >= 21)
            {
                // Four 2-bit fields are packed from the least significant bits up. For example,
                // 0xC6 gives wire control 2, remote control 1, temperature key 0 and mode key 3.
                fullHeat_IDU_2E_1.Wire_control_lock = (response_2e_1[21] & 0x03);
                fullHeat_IDU_2E_1.Remote_control_lock = (response_2e_1[21] & 0x0C) >> 2;
                fullHeat_IDU_2E_1.Wire_temp_key_lock = (response_2e_1[21] & 0x30) >> 4;
                fullHeat_IDU_2E_1.Wire_mode_key_lock = (response_2e_1[21] & 0xC0) >> 6;
            }
            if (lengthDecoder >= 22)
            {
                if (response_2e_1[22] != 255)
                {
                    // Unlike the temperature locks above, raw 255 is not stored here;
                    // Electric_heat_t4 simply keeps its previous value.
                    fullHeat_IDU_2E_1.Electric_heat_t4 = ((response_2e_1[22] - 80) / 2.0);
                }
            }
            if (lengthDecoder >= 23)
            {
                fullHeat_IDU_2E_1.Bind_link_addr = Convert.ToInt32(response_2e_1[23]);
            }
            if (lengthDecoder >= 24)
            {
                fullHeat_IDU_2E_1.Link_mode_set = response_2e_1[24] & 0x1F;
                fullHeat_IDU_2E_1.Link_auto_mode = (response_2e_1[24] & 0x80) >> 7;
            }
            if (lengthDecoder >= 25)
            {
                // The low 7 bits hold the gear and bit 7 the auto flag. For example, 0x83 gives
                // gear 3 with auto set.
                fullHeat_IDU_2E_1.Wind_speed_gear = response_2e_1[25] & 0x7F;
                fullHeat_IDU_2E_1.Wind_speed_auto = (response_2e_1[25] & 0x80) >> 7;
            }
            if (lengthDecoder >= 26)
            {
                fullHeat_IDU_2E_1.Idu_static_pressure = response_2e_1[26];
            }
            if (lengthDecoder >= 27)
            {
                if (response_2e_1[27] != 255)
                {
                    fullHeat_IDU_2E_1.Auto_mode_D2 = response_2e_1[27] & 0x0F;
                    fullHeat_IDU_2E_1.Auto_switch_time = (response_2e_1[27] >> 4);
                }
            }
            if (lengthDecoder >= 28)
            {
                if (response_2e_1[28] != 255)
                {
                    fullHeat_IDU_2E_1.Heat_temp_compen = (response_2e_1[28] & 0x0F);
                    fullHeat_IDU_2E_1.Cool_temp_compen = (response_2e_1[28] >> 4);
                }
            }
            if (lengthDecoder >= 29)
            {
                if (response_2e_1[29] != 255)
                {
                    fullHeat_IDU_2E_1.Termal_stop_time = (response_2e_1[29] & 0x0F);
                    fullHeat_IDU_2E_1.Heat_stop_speed = (response_2e_1[29] >> 4);
                }
            }
            if (lengthDecoder >= 30)
            {
                if (response_2e_1[30] != 255)
                {
                    fullHeat_IDU_2E_1.Filter_reminder_time = (response_2e_1[30] & 0x0F);
                    fullHeat_IDU_2E_1.Filter_reminder_set = (response_2e_1[30] >> 4);
                }
            }
            if (lengthDecoder >= 31)
            {
                fullHeat_IDU_2E_1.Powerdown_memory = response_2e_1[31] & 0x03;
                fullHeat_IDU_2E_1.Remote_switch_choose = (response_2e_1[31] & 0x0C) >> 2;
                fullHeat_IDU_2E_1.Board_lighting_sel = (response_2e_1[31] & 0x30) >> 4;
                fullHeat_IDU_2E_1.Temp_type = (response_2e_1[31] & 0xC0) >> 6;
            }
            if (lengthDecoder >= 32)
            {
                fullHeat_IDU_2E_1.Constant_air_sel = response_2e_1[32] & 0x03;
                fullHeat_IDU_2E_1.Pqe_protocol = (response_2e_1[32] & 0x0C) >> 2;
                fullHeat_IDU_2E_1.Control_type = (response_2e_1[32] & 0x30) >> 4;
                fullHeat_IDU_2E_1.Control_num = (response_2e_1[32] & 0xC0) >> 6;
            }
            if (lengthDecoder >= 33)
            {
                fullHeat_IDU_2E_1.Remote_switch_time = response_2e_1[33] & 0x0F;
                // The low nibble is always taken. The clean time is set only when the high nibble
                // is not 15.
                if (response_2e_1[33] >> 4 != 15)
                {
                    // The clean time is computed from bits 5–7 (shift by 5) times 10. For example,
                    // 0x4A gives remote switch time 10 and clean time 20.
                    fullHeat_IDU_2E_1.Self_clean_time = (response_2e_1[33] >> 5) * 10;
                }
            }
            if (lengthDecoder >= 34)
            {
                if (response_2e_1[34] != 255)
                {
                    fullHeat_IDU_2E_1.Sterilize_sel = response_2e_1[34] & 0x03;
                    fullHeat_IDU_2E_1.Pm25_work_mode = (response_2e_1[34] & 0x0C) >> 2;
                    fullHeat_IDU_2E_1.Human_sel = (response_2e_1[34] & 0x30) >> 4;
                    fullHeat_IDU_2E_1.Agreement_type = (response_2e_1[34] & 0xC0) >> 6;
                }
            }
            if (lengthDecoder >= 35)
            {
                fullHeat_IDU_2E_1.Idu_CutOff_set = (response_2e_1[35] & 0x0F);
                fullHeat_IDU_2E_1.Idu_beep = (response_2e_1[35] >> 4);
            }
            if (lengthDecoder >= 36)
            {
                if (response_2e_1[36] != 255)
                {
                    fullHeat_IDU_2E_1.SetBack_enable = response_2e_1[36] & 0x03;
                    fullHeat_IDU_2E_1.Idu_mpc_enable = (response_2e_1[36] & 0x0C) >> 2;
                    fullHeat_IDU_2E_1.Pm25_choose = (response_2e_1[36] & 0x30) >> 4;
                    fullHeat_IDU_2E_1.Ide_load_alarm_logic = (response_2e_1[36] & 0xC0) >> 6;
                }
            }
            if (lengthDecoder >= 37)
            {
                if (response_2e_1[37] != 255)
                {
                    fullHeat_IDU_2E_1.Heat_standby_opening = (response_2e_1[37] & 0x0F);
                    fullHeat_IDU_2E_1.Shutdown_delay_time = (response_2e_1[37] >> 4);
                }
            }
            if (lengthDecoder >= 38)
            {
                if (response_2e_1[38] != 255)
                {
                    fullHeat_IDU_2E_1.Wire_control_limit = response_2e_1[38] & 0x03;
                    fullHeat_IDU_2E_1.AutoDry_enable = (response_2e_1[38] & 0x0C) >> 2;
                    fullHeat_IDU_2E_1.Ceiling_blowing = (response_2e_1[38] & 0x30) >> 4;
                    fullHeat_IDU_2E_1.Anti_condensation = (response_2e_1[38] & 0xC0) >> 6;
                }
            }
            if (lengthDecoder >= 39)
            {
                if (response_2e_1[39] != 255)
                {
                    fullHeat_IDU_2E_1.Mlink = response_2e_1[39] & 0x03;
                    fullHeat_IDU_2E_1.Idu_cc_sel = (response_2e_1[39] & 0x0C) >> 2;
                    fullHeat_IDU_2E_1.Is_conflic_wind_heat = (response_2e_1[39] & 0x30) >> 4;
                    fullHeat_IDU_2E_1.Idu_heat_recovery_type = (response_2e_1[39] & 0xC0) >> 6;
                }
            }
            if (lengthDecoder >= 40)
            {
                if (response_2e_1[40] != 255)
                {
                    fullHeat_IDU_2E_1.Cool_auto_up_wind = (response_2e_1[40] & 0x0F);
                    fullHeat_IDU_2E_1.Heat_auto_up_wind = (response_2e_1[40] >> 4);
                }
            }
            if (lengthDecoder >= 41)
            {
                fullHeat_IDU_2E_1.Cool_standby = (response_2e_1[41] & 0x0F);
                fullHeat_IDU_2E_1.Heat_standby = (response_2e_1[41] >> 4);
            }
            if (lengthDecoder >= 42)
            {
                // Anti_cold_temp is copied as the raw byte, with no temperature offset applied.
                fullHeat_IDU_2E_1.Anti_cold_temp = response_2e_1[42];
            }
            if (lengthDecoder >= 43)
            {
                if (response_2e_1[43] != 255)
                {
                    fullHeat_IDU_2E_1.Hcho_choose = response_2e_1[43] & 0x03;
                    fullHeat_IDU_2E_1.Link_function_sel = (response_2e_1[43] & 0x0C) >> 2;
                    fullHeat_IDU_2E_1.Pressure_switch_sel = (response_2e_1[43] & 0x30) >> 4;
                    fullHeat_IDU_2E_1.Co2_sensor_sel = (response_2e_1[43] & 0xC0) >> 6;
                }
            }
            if (lengthDecoder >= 44)
            {
                fullHeat_IDU_2E_1.Setback_heat_sel = response_2e_1[44];
            }
            if (lengthDecoder >= 45)
            {
                if (response_2e_1[45] != 255)
                {
                    fullHeat_IDU_2E_1.Human_temp_set = (response_2e_1[45] & 0x0F);
                    fullHeat_IDU_2E_1.Human_time = (response_2e_1[45] >> 4);
                }
            }
            if (lengthDecoder >= 46)
            {
                if (response_2e_1[46] != 255)
                {
                    fullHeat_IDU_2E_1.Electric_temp_close_t2 = (response_2e_1[46] & 0x0F);
                    fullHeat_IDU_2E_1.Electric_temp_open_t1 = (response_2e_1[46] >> 4);
                }
            }
            if (lengthDecoder >= 47)
            {
                if (response_2e_1[47] != 255)
                {
                    fullHeat_IDU_2E_1.Auxh_temp_close_t4 = (response_2e_1[47] & 0x0F);
                    fullHeat_IDU_2E_1.Auxh_temp_open_t3 = (response_2e_1[47] >> 4);
                }
            }
            if (lengthDecoder >= 48)
            {
                // Same temperature coding as the lock temperatures, with 255 kept as is.
                fullHeat_IDU_2E_1.Defend_hot_wind = response_2e_1[48] == 255 ? 255 : (response_2e_1[48] - 80) / 2.0;
            }
            if (lengthDecoder >= 49)
            {
                // Each raw step is 0.05. For example, raw 20 gives 1.0, and 255 is kept as 255.
                fullHeat_IDU_2E_1.Idu_weight_factor = response_2e_1[49] == 255 ? 255 : (response_2e_1[49] * 0.05);
            }
            if (lengthDecoder >= 50)
            {
                fullHeat_IDU_2E_1.Hotel_card_set_temp = response_2e_1[50] == 255 ? 255 : (response_2e_1[50] - 80) / 2.0;
            }
            if (lengthDecoder >= 51)
            {
                fullHeat_IDU_2E_1.Dehumid_standby = response_2e_1[51] & 0x0F;
                fullHeat_IDU_2E_1.Idu_cool_standby = response_2e_1[51] >> 4;
            }
            if (lengthDecoder >= 52)
            {
                fullHeat_IDU_2E_1.High_patio_repair = response_2e_1[52] & 0x0F;
                fullHeat_IDU_2E_1.On_site_correction = response_2e_1[52] >> 4;
            }
            if (lengthDecoder >= 53)
            {
                fullHeat_IDU_2E_1.El_use_heat_cotorl = response_2e_1[53] & 0x03;
                fullHeat_IDU_2E_1.Warmup_temp_T4_PreH = (response_2e_1[53] & 0x0C) >> 2;
                fullHeat_IDU_2E_1.Leave_mode = (response_2e_1[53] & 0x30) >> 4;
                fullHeat_IDU_2E_1.Valve_set = (response_2e_1[53] & 0xC0) >> 6;
            }
            if (lengthDecoder >= 54)
            {
                fullHeat_IDU_2E_1.Independent_swing1 = response_2e_1[54] & 0x03;
                fullHeat_IDU_2E_1.Independent_swing2 = (response_2e_1[54] & 0x0C) >> 2;
                fullHeat_IDU_2E_1.Independent_swing3 = (response_2e_1[54] & 0x30) >> 4;
                fullHeat_IDU_2E_1.Independent_swing4 = (response_2e_1[54] & 0xC0) >> 6;
            }
            if (lengthDecoder >= 55)
            {
                // Both 0 and 255 are stored raw. Any other value gets the (raw − 80) / 2.0
                // temperature decoding, so 100 gives 10.0.
                fullHeat_IDU_2E_1.Electric_temp_DT1_AUX = response_2e_1[55] == 255 || response_2e_1[55] == 0 ? response_2e_1[55] : (response_2e_1[55] - 80) / 2.0;
            }
            if (lengthDecoder >= 56)
            {
                fullHeat_IDU_2E_1.Leave_higt_limit = response_2e_1[56] == 255 || response_2e_1[56] == 0 ? response_2e_1[56] : (response_2e_1[56] - 80) / 2.0;
            }
            if (lengthDecoder >= 57)
            {
                fullHeat_IDU_2E_1.Leave_low_limit = response_2e_1[57] == 255 || response_2e_1[57] == 0 ? response_2e_1[57] : (response_2e_1[57] - 80) / 2.0;
            }
            if (lengthDecoder >= 58)
            {
                fullHeat_IDU_2E_1.Smart_panel_height = response_2e_1[58] & 0x0F;
                fullHeat_IDU_2E_1.Mold_fan_run_time = response_2e_1[58] >> 4;
            }
            if (lengthDecoder >= 59)
            {
                fullHeat_IDU_2E_1.Idu_humidifier_addr = Convert.ToInt32(response_2e_1[59]);
            }
            if (lengthDecoder >= 60)
            {
                fullHeat_IDU_2E_1.Idu_humidifier_num = Convert.ToInt32(response_2e_1[60]);
            }
            if (lengthDecoder >= 61)
            {
                // The raw value is offset by 3, so 2 gives 5. Raw 255 is kept as 255.
                fullHeat_IDU_2E_1.Idu_DT1_Deh = response_2e_1[61] == 255 ? 255 : response_2e_1[61] + 3;
            }
            if (lengthDecoder >= 62)
            {
                fullHeat_IDU_2E_1.Fan_status_point = response_2e_1[62] & 0x03;
                fullHeat_IDU_2E_1.Run_point = (response_2e_1[62] & 0x0C) >> 2;
                fullHeat_IDU_2E_1.Axheat_control = (response_2e_1[62] & 0x30) >> 4;
                fullHeat_IDU_2E_1.Fault_feedback = (response_2e_1[62] & 0xC0) >> 6;
            }
            if (lengthDecoder >= 63)
            {
                fullHeat_IDU_2E_1.Humidify_control_point = response_2e_1[63] & 0x03;
                fullHeat_IDU_2E_1.Unhumidify_control_poInt32 = (response_2e_1[63] & 0x0C) >> 2;
                fullHeat_IDU_2E_1.Warm_control = (response_2e_1[63] & 0x30) >> 4;
                fullHeat_IDU_2E_1.Other_heat_source = (response_2e_1[63] & 0xC0) >> 6;
            }
            if (lengthDecoder >= 64)
            {
                fullHeat_IDU_2E_1.Idu_cool_operation_point = response_2e_1[64] & 0x03;
                fullHeat_IDU_2E_1.Idu_heat_operation_point = (response_2e_1[64] & 0x0C) >> 2;
                fullHeat_IDU_2E_1.Idu_human_status = (response_2e_1[64] & 0x30) >> 4;
                fullHeat_IDU_2E_1.Idu_defrost = (response_2e_1[64] & 0xC0) >> 6;
            }
            if (lengthDecoder >= 65)
            {
                fullHeat_IDU_2E_1.Idu_fresh_air_linkage = response_2e_1[65] & 0x03;
                fullHeat_IDU_2E_1.Dual_heat_source = (response_2e_1[65] & 0x0C) >> 2;
            }
            if (lengthDecoder >= 66)
            {
                fullHeat_IDU_2E_1.Idu_mpc_cool_level = response_2e_1[66] & 0x0F;
                fullHeat_IDU_2E_1.Idu_mpc_heat_level = response_2e_1[66] >> 4;
            }
            if (lengthDecoder >= 67)
            {
                // The raw value maps as raw × 10 + 10, so 5 gives 60. Raw 255 is kept as 255.
                fullHeat_IDU_2E_1.Idu_static_pressure_diff = response_2e_1[67] == 255 ? 255 : response_2e_1[67] * 10 + 10;
            }
            if (lengthDecoder >= 68)
            {
                // Half-steps: raw 45 gives 22.5. There is no sentinel check, so 255 becomes 127.5.
                fullHeat_IDU_2E_1.Idu_oil_return_open = response_2e_1[68] / 2.0;
            }
            if (lengthDecoder >= 69)
            {
                fullHeat_IDU_2E_1.Area_set = response_2e_1[69];
            }
            if (lengthDecoder >= 70)
            {
                fullHeat_IDU_2E_1.Pressure_mode = response_2e_1[70] & 0x03;
                fullHeat_IDU_2E_1.Is_fan_enable = (response_2e_1[70] & 0x0C) >> 2;
                fullHeat_IDU_2E_1.Is_link_function = (response_2e_1[70] & 0x30) >> 4;
                fullHeat_IDU_2E_1.Set_idu_address_way = (response_2e_1[70] & 0xC0) >> 6;
            }
            if (lengthDecoder >= 71)
            {
                fullHeat_IDU_2E_1.Cool_temperature_difference = response_2e_1[71] & 0x0F;
                fullHeat_IDU_2E_1.Heat_temperature_difference = (response_2e_1[71] & 0xF0) >> 4;
            }
            if (lengthDecoder >= 72)
            {
                fullHeat_IDU_2E_1.Remote_off_activate = response_2e_1[72] & 0x03;
                fullHeat_IDU_2E_1.Idu_conflict_setting = (response_2e_1[72] & 0x0C) >> 2;
                fullHeat_IDU_2E_1.Remote_shutdown_status = (response_2e_1[72] & 0x30) >> 4;
                fullHeat_IDU_2E_1.Heating_mode_selection = (response_2e_1[72] & 0xC0) >> 6;
            }
            if (lengthDecoder >= 73)
            {
                fullHeat_IDU_2E_1.Heat_source_delay_set = response_2e_1[73] & 0x0F;
                // Only bits 4–5 of the high nibble are taken for the exhaust fan value, so bits
                // 6–7 are not read.
                fullHeat_IDU_2E_1.Exhaust_fan_interval_start = (response_2e_1[73] & 0x30) >> 4;
            }
            if (lengthDecoder >= 74)
            {
                // The set-temperature upper and lower limits use the same (raw − 80) / 2.0 coding
                // with a 255 sentinel. Byte 75 is the last payload byte this method reads.
                fullHeat_IDU_2E_1.Set_temperature_upper_limit = response_2e_1[74] == 255 ? 255 : (response_2e_1[74] - 80) / 2.0;
            }
            if (lengthDecoder >= 75)
            {
                fullHeat_IDU_2E_1.Set_temperature_lower_limit = response_2e_1[75] == 255 ? 255 : (response_2e_1[75] - 80) / 2.0;
            }

            return fullHeat_IDU_2E_1;
        }

        /// <summary>
        /// Decodes the system page (report 0x2b, page 0x64). It uses the same framing and header
        /// rules as the method above. Its only payload is a 22-byte serial string, which is read
        /// only when the page covers bytes 8–29.
        /// </summary>
        public static SYS_2b Decoder_SYS_2b(byte[] response_2b)
        {
            SYS_2b sys_2b = null;
            if (response_2b == null)
            {
                return sys_2b;
            }
            if (response_2b.Length < 7)
            {
                return null;
            }
            int LEN = response_2b[6] + 10;
            if (response_2b.Length < LEN)
            {
                return null;
            }
            if (response_2b[LEN - 1] != constant.CommandConstants.TailCode)
            {
                return null;
            }
            int REPORT_ADD = response_2b[1];
            int PAGE_NUM = response_2b[7];
            // A page value other than 0x64, or another report address, yields null even for a
            // well-formed frame.
            if (REPORT_ADD != 0x2b || PAGE_NUM != 0x64)
            {
                return sys_2b;
            }
            sys_2b = new SYS_2b();
            int lengthDecoder = response_2b[6] + 6;
            sys_2b.Target_device_address = Convert.ToInt32(response_2b[2]);
            sys_2b.Target_system_address = Convert.ToInt32(response_2b[3] & 0x0F);
            sys_2b.Target_device_type = Convert.ToInt32(response_2b[3] >> 4);
            sys_2b.Original_device_address = Convert.ToInt32(response_2b[4]);
            sys_2b.Original_system_address = Convert.ToInt32(response_2b[5] & 0x0F);
            sys_2b.Original_device_type = Convert.ToInt32(response_2b[5] >> 4);

            sys_2b.Page_length = Convert.ToInt32(response_2b[6]);
            sys_2b.Parameter_page = Convert.ToInt32(response_2b[7]);
            // lengthDecoder >= 29 means the page length is at least 23, so all 22 serial bytes at
            // indices 8–29 are present. With a shorter page, Device_SN is not assigned at all.
            if (lengthDecoder >= 29)
            {
                string sn_str = string.Empty;
                for (int i = 0; i < 22; i++)
                {
                    // Bytes equal to 255 are dropped rather than ending the string, so padding can
                    // appear anywhere. Every other byte becomes one char with the same code value,
                    // so the string can have fewer than 22 characters.
                    if (response_2b[8 + i] == 255)
                    {
                        continue;
                    }
                    else sn_str += Convert.ToChar(response_2b[8 + i]).ToString();
                }
                sys_2b.Device_SN = sn_str;
            }
            return sys_2b;
        }

        /// <summary>
        /// Decodes indoor-unit page 0 of report 0x2a into two 32-bit values. The null check and the
        /// short-frame check are merged into one condition, and so are the length check and the
        /// tail check.
        /// </summary>
        public static IDU_2a_0 Decoder_IDU_2a_0(byte[] response_2a_0)
        {
            IDU_2a_0 iDU_2A_0 = null;
            if (response_2a_0 == null || response_2a_0.Length < 7)
            {
                return null;
            }

            int LEN = response_2a_0[6] + 10;
            if (response_2a_0.Length < LEN || response_2a_0[LEN - 1] != constant.CommandConstants.TailCode)
            {
                return null;
            }

            int REPORT_ADD = response_2a_0[1];
            int PAGE_NUM = response_2a_0[7];
            // Returns null for a valid frame of another report or page.
            if (REPORT_ADD != 0x2a || PAGE_NUM != 0x00)
            {
                return iDU_2A_0;
            }

            iDU_2A_0 = new IDU_2a_0();
            int lengthDecoder = response_2a_0[6] + 6;
            iDU_2A_0.Target_device_address = Convert.ToInt32(response_2a_0[2]);
            iDU_2A_0.Target_system_address = Convert.ToInt32(response_2a_0[3] & 0x0F);
            iDU_2A_0.Target_device_type = Convert.ToInt32(response_2a_0[3] >> 4);
            // The property is spelled with a double underscore (Original__device_address); it is
            // used as it stands in both 0x2a decoders.
            iDU_2A_0.Original__device_address = Convert.ToInt32(response_2a_0[4]);
            iDU_2A_0.Original_system_address = Convert.ToInt32(response_2a_0[5] & 0x0F);
            iDU_2A_0.Original_device_type = Convert.ToInt32(response_2a_0[5] >> 4);
            iDU_2A_0.Page_length = Convert.ToInt32(response_2a_0[6]);
            iDU_2A_0.Parameter_page = Convert.ToInt32(response_2a_0[7]);

            if (lengthDecoder >= 11)
            {
                // Four bytes are combined little-endian, low byte first. For example, bytes 10 27
                // 00 00 (hex) give 0x2710 = 10000.
                iDU_2A_0.Idu_electric = Convert.ToInt32(response_2a_0[8] + response_2a_0[9] * 256 + response_2a_0[10] * 65536 + response_2a_0[11] * 16777216);
            }
            if (lengthDecoder >= 15)
            {
                // Idu_ability uses the same little-endian layout at bytes 12–15 and needs
                // lengthDecoder >= 15, that is, a page length of at least 9.
                iDU_2A_0.Idu_ability = Convert.ToInt32(response_2a_0[12] + response_2a_0[13] * 256 + response_2a_0[14] * 65536 + response_2a_0[15] * 16777216);
            }

            return iDU_2A_0;
        }

        /// <summary>
        /// Decodes indoor-unit page 2 of report 0x2a. Most values are 16-bit little-endian pairs. A
        /// few single bytes use piecewise scales, and 65535 or 255 is kept raw where checked.
        /// </summary>
        public static IDU_2a_2 Decoder_IDU_2a_2(byte[] response_2a_2)
        {
            IDU_2a_2 iDU_2A_2 = null;
            if (response_2a_2 == null || response_2a_2.Length < 7)
            {
                return null;
            }

            int LEN = response_2a_2[6] + 10;
            if (response_2a_2.Length < LEN || response_2a_2[LEN - 1] != constant.CommandConstants.TailCode)
            {
                return null;
            }

            int REPORT_ADD = response_2a_2[1];
            int PAGE_NUM = response_2a_2[7];
            if (REPORT_ADD != 0x2a || PAGE_NUM != 0x02)
            {
                return iDU_2A_2;
            }

            iDU_2A_2 = new IDU_2a_2();
            int lengthDecoder = response_2a_2[6] + 6;
            iDU_2A_2.Target_device_address = Convert.ToInt32(response_2a_2[2]);
            iDU_2A_2.Target_system_address = Convert.ToInt32(response_2a_2[3] & 0x0F);
            iDU_2A_2.Target_device_type = Convert.ToInt32(response_2a_2[3] >> 4);
            iDU_2A_2.Original__device_address = Convert.ToInt32(response_2a_2[4]);
            iDU_2A_2.Original_system_address = Convert.ToInt32(response_2a_2[5] & 0x0F);
            iDU_2A_2.Original_device_type = Convert.ToInt32(response_2a_2[5] >> 4);
            iDU_2A_2.Page_length = Convert.ToInt32(response_2a_2[6]);
            iDU_2A_2.Parameter_page = Convert.ToInt32(response_2a_2[7]);

            if (lengthDecoder >= 9)
            {
                // Two-byte values are low byte first. For example, E8 03 (hex) gives 1000. Each
                // pair is read only when its high byte index is covered by the page length.
                iDU_2A_2.Heat_exchanger_volume = Convert.ToInt32(response_2a_2[8] + response_2a_2[9] * 256);
            }

            if (lengthDecoder >= 11)
            {
                iDU_2A_2.Heat_exchanger_value = Convert.ToInt32(response_2a_2[10] + response_2a_2[11] * 256);
            }

            if (lengthDecoder >= 13)
            {
                iDU_2A_2.Real_time_fan_power = Convert.ToInt32(response_2a_2[12] + response_2a_2[13] * 256);
            }

            if (lengthDecoder >= 15)
            {
                // A pair of 65535 is kept as 65535. Otherwise the value is scaled by 0.001, so
                // 1500 gives 1.5.
                iDU_2A_2.Electronic_exv_cv = response_2a_2[14] + response_2a_2[15] * 256 == 65535 ? 65535 : ((response_2a_2[14] + response_2a_2[15] * 256) * 0.001);
            }

            if (lengthDecoder >= 17)
            {
                iDU_2A_2.Electronic_heat_power = Convert.ToInt32(response_2a_2[16] + response_2a_2[17] * 256);
            }

            if (lengthDecoder >= 18)
            {
                // Each raw step is 0.005, so 200 gives 1.0. Raw 255 is kept as 255.
                iDU_2A_2.Power_consum_percent = response_2a_2[18] == 255 ? 255 : ((double)(response_2a_2[18] * 0.005));
            }

            if (lengthDecoder >= 19)
            {
                int fs = response_2a_2[19];
                // Values 0–100 are taken directly. Values 101–240 map as raw × 5 − 400, so 120
                // gives 200 and 240 gives 800. Raw values 241–255 leave Current_static_pressure
                // unchanged.
                if (fs >= 0 && fs <= 100)
                {
                    iDU_2A_2.Current_static_pressure = Convert.ToInt32(fs);
                }
                if (fs >= 101 && fs <= 240)
                {
                    iDU_2A_2.Current_static_pressure = Convert.ToInt32((fs * 5 - 400));
                }
            }

            if (lengthDecoder >= 21)
            {
                iDU_2A_2.Electronic_exv_cv_max = response_2a_2[20] + response_2a_2[21] * 256 == 65535 ? 65535 : ((response_2a_2[20] + response_2a_2[21] * 256) * 0.001);
            }

            if (lengthDecoder >= 23)
            {
                iDU_2A_2.Idu_enthalpy = response_2a_2[22] + response_2a_2[23] * 256 == 65535 ? 65535 : ((response_2a_2[22] + response_2a_2[23] * 256) * 0.1);
            }

            if (lengthDecoder >= 25)
            {
                iDU_2A_2.Rotate_speed = Convert.ToInt32(response_2a_2[24] + response_2a_2[25] * 256);
            }

            if (lengthDecoder >= 26)
            {
                iDU_2A_2.Air_volume_percentage = response_2a_2[26] == 255 ? 255 : ((double)(response_2a_2[26] * 0.005));
            }

            if (lengthDecoder >= 27)
            {
                int fs_max = response_2a_2[27];
                if (fs_max >= 0 && fs_max <= 100)
                {
                    // This is a three-segment scale: 0–100 → raw × 10 (100 gives 1000), 101–200 →
                    // raw × 50 − 4000 (150 gives 3500), and 201–240 → raw × 100 − 14000 (220 gives
                    // 8000). Raw values above 240 leave Air_volume_max unchanged.
                    iDU_2A_2.Air_volume_max = Convert.ToInt32(fs_max * 10.0);
                }
                if (fs_max >= 101 && fs_max <= 200)
                {
                    iDU_2A_2.Air_volume_max = Convert.ToInt32(fs_max * 50.0 - 4000.0);
                }
                if (fs_max >= 201 && fs_max <= 240)
                {
                    iDU_2A_2.Air_volume_max = Convert.ToInt32(fs_max * 100.0 - 14000.0);
                }
            }

            if (lengthDecoder >= 28)
            {
                int ys = response_2a_2[28];
                if (ys >= 0 && ys <= 100)
                {
                    // Same piecewise scale as Current_static_pressure. For example, 110 gives 150,
                    // and values above 240 leave the property unchanged.
                    iDU_2A_2.Increases_static_pressure = Convert.ToInt32(ys);
                }
                if (ys >= 101 && ys <= 240)
                {
                    iDU_2A_2.Increases_static_pressure = Convert.ToInt32(ys * 5 - 400);
                }
            }

            if (lengthDecoder >= 31)
            {
                // Ka is read from bytes 30–31, and byte 29 is not read by this method. Both
                // branches of the conditional give the same raw number, converted to double.
                iDU_2A_2.Ka = Convert.ToDouble((response_2a_2[30] + response_2a_2[31] * 256) == 65535 ? 65535 : response_2a_2[30] + response_2a_2[31] * 256);
            }

            if (lengthDecoder >= 35)
            {
                // The last term uses a long multiplier, so a high byte of 128 or more does not
                // overflow. All bytes FF give 4294967295, which is kept raw; otherwise the value
                // is scaled by 0.00001, so 100000 gives 1.0.
                long Syy = response_2a_2[32] + response_2a_2[33] * 256 + response_2a_2[34] * 65536 + response_2a_2[35] * 16777216L;
                iDU_2A_2.Idu_computer_power = Syy == 4294967295 ? 4294967295 : (Syy * 0.00001);
            }

            if (lengthDecoder >= 37)
            {
                // The four on/off duration counters are plain 16-bit little-endian values at bytes
                // 36–43, with no scaling or sentinel.
                iDU_2A_2.Idu_cool_power_on_duration = Convert.ToInt32(response_2a_2[36] + response_2a_2[37] * 256);
            }

            if (lengthDecoder >= 39)
            {
                iDU_2A_2.Idu_cool_downtime_duration = Convert.ToInt32(response_2a_2[38] + response_2a_2[39] * 256);
            }

            if (lengthDecoder >= 41)
            {
                iDU_2A_2.Idu_heat_power_on_duration = Convert.ToInt32(response_2a_2[40] + response_2a_2[41] * 256);
            }

            if (lengthDecoder >= 43)
            {
                iDU_2A_2.Idu_heat_downtime_duration = Convert.ToInt32(response_2a_2[42] + response_2a_2[43] * 256);
            }

            // The result has the header always set. Payload properties are set only for the bytes
            // the page length covers.
            return iDU_2A_2;
        }
    }
}
