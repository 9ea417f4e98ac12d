/*
 * Decodes one response frame held in a byte array into a model.Ordinary_IDU_2f_0 object, or
 * returns null when the frame is too short, has the wrong closing byte, carries other selector
 * values, or reports a rejected machine mode. The byte at index 6 sets both the expected frame
 * length and the highest index the decoder may read, so every field past the header is filled only
 * when its index is within that bound; otherwise the field keeps the model's default. The mode
 * from index 12 is decoded before the byte at index 11 and then decides how several bytes are
 * read, including power, airflow, serial and tunnel fields. Many values are unpacked from single
 * bits or nibbles, and several are scaled through piecewise ranges instead of being copied.
 */
using System;
using util;

namespace helper
{
    public partial class Decoder
    {
        /// <summary>
        /// Works through the frame in one pass: it validates the header and closing byte, copies
        /// the address fields, then decodes each later index under a length guard so that a short
        /// page never reads past the array. Callers must handle a null result, which covers all
        /// rejected input.
        /// </summary>
        public static model.Ordinary_IDU_2f_0 Decoder_Ordinary_IDU_2f_0(byte[] response_2f_0)
        {
            model.Ordinary_IDU_2f_0 ordinary_IDU_2f_0 = null;
            // Eight bytes are the minimum needed to read the header through index 7, which
            // includes the page length at index 6 and the selector at index 7.
            if (response_2f_0 == null || response_2f_0.Length < 8)
            {
                return null;
            }
            // The required total length is the page length plus 10, and the byte at the last
            // required position must be 85. For example, a page length of 30 requires at least 40
            // bytes, with byte 39 equal to 85. Extra bytes after that position are ignored.
            int num = response_2f_0[6] + 10;
            if (response_2f_0.Length < num || response_2f_0[num - 1] != 85)
            {
                return ordinary_IDU_2f_0;
            }
            // Decoding continues only when byte 1 is 47 and byte 7 is 0. With any other pair the
            // object is never created, so null is returned.
            int num2 = response_2f_0[1];
            int num3 = response_2f_0[7];
            if (num2 == 47 && num3 == 0)
            {
                ordinary_IDU_2f_0 = new model.Ordinary_IDU_2f_0();
                // num4 is the highest index any field may be read from, and it equals the required
                // length minus 4. Because the array holds at least num4 + 4 bytes, each guard
                // below keeps every read in bounds. For example, a page length of 30 gives num4 =
                // 36, so indexes up to 36 are decoded, while the pair at 36 and 37, which needs
                // 37, is skipped.
                int num4 = response_2f_0[6] + 6;
                ordinary_IDU_2f_0.Target_device_address = response_2f_0[2];
                // Index 3 and index 5 each pack two values: the system address in the low nibble
                // and the device type in the high nibble.
                ordinary_IDU_2f_0.Target_system_address = response_2f_0[3] & 0xF;
                ordinary_IDU_2f_0.Target_device_type = response_2f_0[3] >> 4;
                ordinary_IDU_2f_0.Original_device_address = response_2f_0[4];
                ordinary_IDU_2f_0.Original_system_address = response_2f_0[5] & 0xF;
                ordinary_IDU_2f_0.Original_device_type = response_2f_0[5] >> 4;
                ordinary_IDU_2f_0.Page_length = response_2f_0[6];
                ordinary_IDU_2f_0.Parameter_page = response_2f_0[7];
                if (num4 >= 8)
                {
                    ordinary_IDU_2f_0.Idu_major_version = response_2f_0[8];
                }
                if (num4 >= 9)
                {
                    ordinary_IDU_2f_0.Idu_minor_version = response_2f_0[9];
                }
                if (num4 >= 10)
                {
                    ordinary_IDU_2f_0.Idu_machine_type = response_2f_0[10].ToInt();
                }
                // Index 12 is read before index 11 because the mode it holds is passed to
                // Set_Idu_machine_mode below.
                if (num4 >= 12)
                {
                    ordinary_IDU_2f_0.Idu_mode = response_2f_0[12] & 0xF;
                    ordinary_IDU_2f_0.Customization_enabled = (response_2f_0[12] & 0x10) >> 4;
                    ordinary_IDU_2f_0.Is_elec_lock_mode = (response_2f_0[12] & 0x20) >> 5;
                    ordinary_IDU_2f_0.Is_my_home = (response_2f_0[12] & 0x40) >> 6;
                    ordinary_IDU_2f_0.Is_elec_heat = (response_2f_0[12] & 0x80) >> 7;
                }
                // iduMode steers the later branches. Mode 0 decodes power values, mode 1 decodes
                // airflow values, and other modes skip both.
                int iduMode = Convert.ToInt32(ordinary_IDU_2f_0.Idu_mode);
                if (num4 >= 11)
                {
                    // Bit 7 of index 11 is the high bit for the power values at indexes 14 and 15.
                    // The low six bits give the machine mode, which is interpreted together with
                    // the mode.
                    ordinary_IDU_2f_0.Idu_power_higher_bit = (response_2f_0[11] & 0x80) >> 7;
                    ordinary_IDU_2f_0.Set_Idu_machine_mode(iduMode, response_2f_0[11] & 0x3F);
                }
                // For modes 0, 1 and 2, a machine mode of 13 rejects the whole frame and the
                // partly filled object is discarded.
                switch (iduMode)
                {
                    case 0:
                    case 1:
                    case 2:
                        if (Convert.ToInt32(ordinary_IDU_2f_0.Idu_machine_mode) == 13)
                        {
                            return null;
                        }
                        break;
                }
                if (num4 >= 13)
                {
                    ordinary_IDU_2f_0.Idu_protocol_version = response_2f_0[13] & 1;
                    // Masking with 3 and then shifting right by 1 keeps only bit 1, because bit 0
                    // has already been taken as the protocol version.
                    ordinary_IDU_2f_0.Software_platform = (response_2f_0[13] & 3) >> 1;
                    ordinary_IDU_2f_0.Electronic_control_platform = (response_2f_0[13] & 0x78) >> 3;
                }
                if (num4 >= 14)
                {
                    if (iduMode == 0)
                    {
                        // The raw power is the high bit times 256 plus byte 14. Since num4 is at
                        // least 14 here, the high bit has already been decoded as 0 or 1. When it
                        // is 1, the sum is at least 256, no range matches and the power stays
                        // unset. Raw values above 240 also leave it unset.
                        int? num5 = ordinary_IDU_2f_0.Idu_power_higher_bit * 256;
                        int? num6 = response_2f_0[14] + num5;
                        int? num7 = num6;
                        if (num7 >= 0 && num7 <= 200)
                        {
                            // 0 to 200 scales by a tenth, so 150 gives 15.0.
                            ordinary_IDU_2f_0.Idu_actual_power_count = num6 * 0.1;
                        }
                        num7 = num6;
                        if (num7 >= 201 && num7 <= 220)
                        {
                            // 201 to 220 subtracts 180, so 210 gives 30.
                            ordinary_IDU_2f_0.Idu_actual_power_count = num6 - 180;
                        }
                        num7 = num6;
                        if (num7 >= 221 && num7 <= 240)
                        {
                            // 221 to 240 doubles and subtracts 400, so 230 gives 60, which
                            // continues from 40 at 220.
                            ordinary_IDU_2f_0.Idu_actual_power_count = num6 * 2 - 400;
                        }
                    }
                    if (iduMode == 1)
                    {
                        // Only the low seven bits carry the airflow code, because bit 7 is the
                        // tunnel flag decoded below.
                        int? num8 = response_2f_0[14] & 0x7F;
                        int? num9 = num8;
                        if (num9 >= 1 && num9 <= 50)
                        {
                            // Codes 1 to 50 step by 50, so 20 gives 1000 and 50 gives 2500.
                            ordinary_IDU_2f_0.Wind_amount = num8 * 50;
                        }
                        else
                        {
                            num9 = num8;
                            if (num9 >= 51 && num9 <= 100)
                            {
                                // Codes 51 to 100 step by 500, so 51 gives 3000 and 60 gives 7500.
                                ordinary_IDU_2f_0.Wind_amount = num8 * 500 - 22500;
                            }
                            else
                            {
                                // Codes 0 and 101 to 127 are stored unscaled.
                                ordinary_IDU_2f_0.Wind_amount = num8;
                            }
                        }
                        ordinary_IDU_2f_0.Wind_tunnel = (response_2f_0[14] & 0x80) >> 7;
                    }
                }
                if (num4 >= 15)
                {
                    if (iduMode == 0)
                    {
                        // The nameplate values use the same piecewise rules as the actual values
                        // above and share the same high bit from index 11, here applied to byte
                        // 15.
                        int? num10 = ordinary_IDU_2f_0.Idu_power_higher_bit * 256;
                        int? num11 = response_2f_0[15] + num10;
                        int? num12 = num11;
                        if (num12 >= 0 && num12 <= 200)
                        {
                            ordinary_IDU_2f_0.Idu_nameplate_power_count = num11 * 0.1;
                        }
                        num12 = num11;
                        if (num12 >= 201 && num12 <= 220)
                        {
                            ordinary_IDU_2f_0.Idu_nameplate_power_count = num11 - 180;
                        }
                        num12 = num11;
                        if (num12 >= 221 && num12 <= 240)
                        {
                            ordinary_IDU_2f_0.Idu_nameplate_power_count = num11 * 2 - 400;
                        }
                    }
                    if (iduMode == 1)
                    {
                        int? num13 = response_2f_0[15] & 0x7F;
                        int? num14 = num13;
                        if (num14 >= 1 && num14 <= 50)
                        {
                            ordinary_IDU_2f_0.Idu_nameplate_wind_amount = num13 * 50;
                        }
                        else
                        {
                            num14 = num13;
                            if (num14 >= 51 && num14 <= 100)
                            {
                                ordinary_IDU_2f_0.Idu_nameplate_wind_amount = num13 * 500 - 22500;
                            }
                            else
                            {
                                ordinary_IDU_2f_0.Idu_nameplate_wind_amount = num13;
                            }
                        }
                        ordinary_IDU_2f_0.Nameplate_wind_tunnel = (response_2f_0[15] & 0x80) >> 7;
                    }
                }
                if (num4 >= 16)
                {
                    // Each capability is one bit of index 16. Bit 6 is not decoded.
                    ordinary_IDU_2f_0.Is_support_cooling = response_2f_0[16] & 1;
                    ordinary_IDU_2f_0.Is_support_heat = (response_2f_0[16] & 2) >> 1;
                    ordinary_IDU_2f_0.Is_support_xeransis = (response_2f_0[16] & 4) >> 2;
                    ordinary_IDU_2f_0.Is_support_fresh = (response_2f_0[16] & 8) >> 3;
                    ordinary_IDU_2f_0.Is_support_supply_air = (response_2f_0[16] & 0x10) >> 4;
                    ordinary_IDU_2f_0.Is_support_supply_warm = (response_2f_0[16] & 0x20) >> 5;
                    ordinary_IDU_2f_0.Is_support_auto = (response_2f_0[16] & 0x80) >> 7;
                }
                if (num4 >= 17)
                {
                    // A zero unit number stays 0, and any other value is raised by one, so 3 gives
                    // 4.
                    ordinary_IDU_2f_0.Idu_unit_number = ((response_2f_0[17] == 0) ? 0 : (response_2f_0[17] + 1));
                }
                if (num4 >= 21)
                {
                    // In mode 0 the whole byte is the serial. In mode 1 the low nibble is the
                    // serial and the high nibble is the tunnel count. Other modes leave both
                    // unset.
                    if (iduMode == 0)
                    {
                        ordinary_IDU_2f_0.Set_idu_serial(iduMode, response_2f_0[21]);
                    }
                    if (iduMode == 1)
                    {
                        ordinary_IDU_2f_0.Set_idu_serial(iduMode, response_2f_0[21] & 0xF);
                        ordinary_IDU_2f_0.Tunnel_count = response_2f_0[21] >> 4;
                    }
                }
                if (num4 >= 22)
                {
                    // Index 22 packs the EXV type in its low nibble and a fan power unit code in
                    // its high nibble.
                    ordinary_IDU_2f_0.Idu_EXV_type = response_2f_0[22] & 0xF;
                    int num15 = response_2f_0[22] >> 4;
                    // Codes 0 to 5 select a unit of 1, 2, 5, 10, 20 or 50. Any higher code leaves
                    // the unit unset, and the fan powers are then skipped.
                    if (num15 == 0)
                    {
                        ordinary_IDU_2f_0.Idu_fan_power_unit = 1;
                    }
                    else if (num15 == 1)
                    {
                        ordinary_IDU_2f_0.Idu_fan_power_unit = 2;
                    }
                    else if (num15 == 2)
                    {
                        ordinary_IDU_2f_0.Idu_fan_power_unit = 5;
                    }
                    else if (num15 == 3)
                    {
                        ordinary_IDU_2f_0.Idu_fan_power_unit = 10;
                    }
                    else if (num15 == 4)
                    {
                        ordinary_IDU_2f_0.Idu_fan_power_unit = 20;
                    }
                    else if (num15 == 5)
                    {
                        ordinary_IDU_2f_0.Idu_fan_power_unit = 50;
                    }
                    int? num16 = ordinary_IDU_2f_0.Idu_fan_power_unit;
                    // Bytes 18 to 20 are read here, not under their own index guards, because
                    // scaling them needs the unit from index 22. Each byte is multiplied by the
                    // unit, except that 255 is passed through unchanged. For example, unit code 2
                    // with byte 18 equal to 40 gives 200.
                    if (num16.HasValue)
                    {
                        ordinary_IDU_2f_0.Idu_fan_power1 = ((response_2f_0[18] != 255) ? (response_2f_0[18] * ordinary_IDU_2f_0.Idu_fan_power_unit) : 255);
                        ordinary_IDU_2f_0.Idu_fan_power2 = ((response_2f_0[19] != 255) ? (response_2f_0[19] * ordinary_IDU_2f_0.Idu_fan_power_unit) : 255);
                        ordinary_IDU_2f_0.Idu_fan_power3 = ((response_2f_0[20] != 255) ? (response_2f_0[20] * ordinary_IDU_2f_0.Idu_fan_power_unit) : 255);
                    }
                }
                if (num4 >= 23)
                {
                    ordinary_IDU_2f_0.Idu_humidify = response_2f_0[23] & 1;
                    ordinary_IDU_2f_0.Idu_self_cleaning = (response_2f_0[23] & 2) >> 1;
                    // Two bits, 2 and 3, form the windshield value, so it ranges from 0 to 3.
                    ordinary_IDU_2f_0.Idu_windshield = (response_2f_0[23] & 0xC) >> 2;
                    ordinary_IDU_2f_0.Idu_fan_type = (response_2f_0[23] & 0x10) >> 4;
                    ordinary_IDU_2f_0.Idu_support_test = (response_2f_0[23] & 0x20) >> 5;
                    ordinary_IDU_2f_0.V8_support_auto_clean = (response_2f_0[23] & 0x40) >> 6;
                    ordinary_IDU_2f_0.Is_support_heat_water = (response_2f_0[23] & 0x80) >> 7;
                }
                if (num4 >= 24)
                {
                    // The left-right wind bar count comes from the high nibble and the up-down
                    // count from the low nibble.
                    ordinary_IDU_2f_0.Idu_left_right_wind_bar = response_2f_0[24] >> 4;
                    ordinary_IDU_2f_0.Idu_up_down_wind_bar = response_2f_0[24] & 0xF;
                }
                if (num4 >= 25)
                {
                    ordinary_IDU_2f_0.Idu_human_enable = response_2f_0[25] & 1;
                    ordinary_IDU_2f_0.Idu_wifi_enable = (response_2f_0[25] & 2) >> 1;
                    ordinary_IDU_2f_0.Idu_comfortable_wind_enable = (response_2f_0[25] & 4) >> 2;
                    ordinary_IDU_2f_0.Idu_wind_chasing_enable = (response_2f_0[25] & 8) >> 3;
                    ordinary_IDU_2f_0.Idu_wind_shelter_enable = (response_2f_0[25] & 0x10) >> 4;
                    ordinary_IDU_2f_0.Idu_no_wind_feel_enable = (response_2f_0[25] & 0x20) >> 5;
                    ordinary_IDU_2f_0.Idu_wind_strong_feel_enable = (response_2f_0[25] & 0x40) >> 6;
                    ordinary_IDU_2f_0.Idu_wind_3d_enable = (response_2f_0[25] & 0x80) >> 7;
                }
                if (num4 >= 26)
                {
                    ordinary_IDU_2f_0.Idu_digital_num = response_2f_0[26] & 0xF;
                    ordinary_IDU_2f_0.Idu_display_board = (response_2f_0[26] & 0x10) >> 4;
                    ordinary_IDU_2f_0.Idu_smart_eye = (response_2f_0[26] & 0x20) >> 5;
                    ordinary_IDU_2f_0.Idu_light_sensitive = (response_2f_0[26] & 0x40) >> 6;
                    ordinary_IDU_2f_0.Idu_parameter_memory = (response_2f_0[26] & 0x80) >> 7;
                }
                if (num4 >= 27)
                {
                    // Values from 0 to 100 step by 50, so 80 gives 4000. Values from 101 to 200
                    // step by 100 after subtracting 5000, so 150 gives 10000. Values above 200
                    // leave the power unset.
                    if (response_2f_0[27] >= 0 && response_2f_0[27] <= 100)
                    {
                        ordinary_IDU_2f_0.Electric_heating_power = response_2f_0[27] * 50;
                    }
                    if (response_2f_0[27] >= 101 && response_2f_0[27] <= 200)
                    {
                        ordinary_IDU_2f_0.Electric_heating_power = response_2f_0[27] * 100 - 5000;
                    }
                }
                if (num4 >= 28)
                {
                    ordinary_IDU_2f_0.Electric_heating_valid = response_2f_0[28] & 1;
                    ordinary_IDU_2f_0.TVOC_sensor_valid = (response_2f_0[28] & 2) >> 1;
                    ordinary_IDU_2f_0.CO2_sensor_valid = (response_2f_0[28] & 4) >> 2;
                    ordinary_IDU_2f_0.Formaldehyde_sensor_valid = (response_2f_0[28] & 8) >> 3;
                    ordinary_IDU_2f_0.Ele_pro_valid = (response_2f_0[28] & 0x10) >> 4;
                    ordinary_IDU_2f_0.Humidify_valid = (response_2f_0[28] & 0x20) >> 5;
                    ordinary_IDU_2f_0.PM_sensor_valid1 = (response_2f_0[28] & 0x40) >> 6;
                    ordinary_IDU_2f_0.Humidity_sensor_valid = (response_2f_0[28] & 0x80) >> 7;
                }
                if (num4 >= 29)
                {
                    ordinary_IDU_2f_0.Module1_type = response_2f_0[29];
                }
                if (num4 >= 30)
                {
                    ordinary_IDU_2f_0.Module2_type = response_2f_0[30];
                }
                if (num4 >= 31)
                {
                    ordinary_IDU_2f_0.Driver_version = response_2f_0[31];
                }
                if (num4 >= 32)
                {
                    // The low three bits give the extended number, and each of the upper five bits
                    // is a separate flag.
                    ordinary_IDU_2f_0.Extented_num = response_2f_0[32] & 7;
                    ordinary_IDU_2f_0.AutoModeWindSpeelCanSet = (response_2f_0[32] & 8) >> 3;
                    ordinary_IDU_2f_0.Is_dual_heat_source_control = (response_2f_0[32] & 0x10) >> 4;
                    ordinary_IDU_2f_0.Is_heating_water_valve_control = (response_2f_0[32] & 0x20) >> 5;
                    ordinary_IDU_2f_0.Is_support_refrigerant_sensor = (response_2f_0[32] & 0x40) >> 6;
                    ordinary_IDU_2f_0.Is_supports_gas_control = (response_2f_0[32] & 0x80) >> 7;
                }
                // A byte of 255 at index 33 or 34 leaves that group's fields unset instead of
                // decoding them.
                if (num4 >= 33 && response_2f_0[33] != 255)
                {
                    ordinary_IDU_2f_0.Chip_model = response_2f_0[33] & 7;
                    // Bits 3 and 4 give the voltage version, and bits 5 to 7 are not decoded.
                    ordinary_IDU_2f_0.Voltage_version = (response_2f_0[33] & 0x18) >> 3;
                }
                if (num4 >= 34 && response_2f_0[34] != 255)
                {
                    ordinary_IDU_2f_0.Program_main_version = response_2f_0[34] & 0xF;
                    ordinary_IDU_2f_0.Program_sub_version = (response_2f_0[34] & 0xF0) >> 4;
                }
                if (num4 >= 35)
                {
                    ordinary_IDU_2f_0.Software_version = response_2f_0[35];
                }
                // Indexes 36 and 37 form a 16-bit value with the high byte first, so 1 and 2 give
                // 258. The check uses 37 so that both bytes are inside the bound.
                if (num4 >= 37)
                {
                    ordinary_IDU_2f_0.Refrigerant_sensor_manufacturer = response_2f_0[36] * 256 + response_2f_0[37];
                }
                if (num4 >= 38)
                {
                    ordinary_IDU_2f_0.Communication_board_main_version = response_2f_0[38];
                }
                if (num4 >= 39)
                {
                    ordinary_IDU_2f_0.Communication_board_sub_version = response_2f_0[39];
                }
                if (num4 >= 40)
                {
                    ordinary_IDU_2f_0.Refrigerant_sensor_main_version = response_2f_0[40];
                }
                if (num4 >= 41)
                {
                    ordinary_IDU_2f_0.Refrigerant_sensor_sub_version = response_2f_0[41];
                }
                if (num4 >= 42)
                {
                    ordinary_IDU_2f_0.Pump_software_version = response_2f_0[42];
                }
                // The chip ID is decoded the same way from indexes 43 and 44, high byte first.
                if (num4 >= 44)
                {
                    ordinary_IDU_2f_0.Water_pump_chip_ID = response_2f_0[43] * 256 + response_2f_0[44];
                }
            }
            // Reaching this point returns the object built so far, or null when the selector check
            // failed.
            return ordinary_IDU_2f_0;
        }
    }
}
