/*
 * Decodes indoor-unit reply frames for command 0x20, parameter page 0, into model objects, with
 * one method for ordinary units and one for full-heat units. Both methods check the same header
 * first: the length byte at index 6, the tail code at index length + 9, and device type 0x20 with
 * page 0 at indices 1 and 7. If any check fails they return null. They then copy the header fields
 * and decode each later field only when the declared page length covers that field's highest byte,
 * so a short page leaves the trailing properties unset. Both pass the fault bytes through
 * get_fault to produce Idu_fault.
 */
using System;
using System.Text;

namespace helper
{
    public partial class Decoder
    {


        /// <summary>
        /// Returns null for a null buffer, a buffer under 7 bytes, a buffer shorter than the
        /// declared frame, a wrong tail byte, or a frame that is not device type 0x20 page 0.
        /// Otherwise it returns a filled Ordinary_IDU_20_0. The buffer is only read, never written.
        /// </summary>
        public static model.Ordinary_IDU_20_0 Decoder_Ordinary_IDU_20_0(byte[] response_20_0)
        {
            // Stays null unless every header check below passes, so the single return at the end
            // also serves as the failure result.
            model.Ordinary_IDU_20_0 idu_info = null;

            
            
            //20--->0解码  普通 IDU
            // dat0：页长度信息
            // dat1：参数页信息
            //页长度信息


            if(response_20_0 == null || response_20_0.Length < 7)
            {
                // Index 6 holds the page length, so at least 7 bytes are needed before it can be
                // read.
                return null;
            }

            // The whole frame is the page length plus 10 bytes. For example, a length byte of 20
            // gives a 30-byte frame whose tail code sits at index 29.
            int page_length = response_20_0[6] + 10;
            // Buffers longer than the frame are accepted, and bytes past the tail are never looked
            // at.
            if (response_20_0.Length >= page_length)
            {
                // page_length is at least 10 and the buffer is known to hold it, so indices 1
                // through 7, read next, are always in range.
                if (response_20_0[page_length - 1] == constant.CommandConstants.TailCode)
                {
                    // Byte 1 is the frame's device type and byte 7 its parameter page. Only type
                    // 0x20 page 0 is decoded here, and anything else yields null.
                    int tar_dev_type = response_20_0[1];
                    int para_page_num = response_20_0[7];
                    if (tar_dev_type == 0x20 && para_page_num == 0x00)
                    {

                        idu_info = new model.Ordinary_IDU_20_0();

                        // Highest index that belongs to the parameter page, three below the tail.
                        // With a length byte of 20 it is 26, so fields up to Fan_set_speed are
                        // decoded and everything from index 27 on stays unset. It is always below
                        // page_length - 1, so no later read can pass the checked buffer length.
                        int last_valid_index = (response_20_0[6]) + 6;

                        idu_info.Target_device_address = response_20_0[2];
                        // Bytes 3 and 5 each pack two values: the low nibble is the system address
                        // and the high nibble the device type. For example, 0x2A gives system 10
                        // and type 2.
                        idu_info.Target_system_address = response_20_0[3] & 0b00001111;
                        idu_info.Target_device_type = response_20_0[3] >> 4;
                        idu_info.Original_device_address = response_20_0[4];
                        idu_info.Original_system_address = response_20_0[5] & 0b00001111;
                        idu_info.Original_device_type = response_20_0[5] >> 4;
                        // Page_length keeps the raw length byte. Parameter_page is always 0 here
                        // because of the page check above.
                        idu_info.Page_length = response_20_0[6];
                        idu_info.Parameter_page = response_20_0[7];

                        // Each block below is guarded by the index of its highest byte, so a field
                        // is set only when all of its bytes lie inside the page.
                        if (last_valid_index >= 9)
                        {
                            // The fault code has 9 bits: all of byte 8, plus bit 0 of byte 9 as
                            // bit 8. For example, bytes 0x05, 0x01 give 261. Bits 1-4 of byte 9
                            // form the fault type and bits 5-7 the detail, and all three go to
                            // get_fault.
                            int idu_fault = response_20_0[8] + (response_20_0[9] & 0b00000001) * 256;
                            int fault_type = (response_20_0[9] & 0b00011110) >> 1;
                            int detailed_fault_info = (response_20_0[9] & 0b11100000) >> 5;

                            idu_info.Idu_fault = get_fault(idu_fault, fault_type, detailed_fault_info);
                        }

                        if (last_valid_index >= 11)
                        {
                            // Little-endian 16-bit word taken as unsigned, so it ranges from 0 to
                            // 65535, with no scaling and no marker value.
                            idu_info.Run_power = response_20_0[10] + response_20_0[11] * 256;
                        }

                        if (last_valid_index >= 13)
                        {
                            // A raw 32767 passes through unchanged as a no-value marker. Any other
                            // word is reinterpreted as signed 16-bit and scaled by 0.1. Bytes
                            // 0xFA, 0x00 give 25.0, and bytes 0xF6, 0xFF give 65526, which casts
                            // to -10 and yields -1.0.
                            idu_info.Inner_board_t1 = (response_20_0[12] + response_20_0[13] * 256 == 32767) ? 32767 : ((Int16)(response_20_0[12] + response_20_0[13] * 256) * 0.1);
                        }

                        if (last_valid_index >= 15)
                        {
                            // Same marker check and signed tenth-unit scaling as Inner_board_t1,
                            // on bytes 14-15.
                            idu_info.Ret_temp_t1 = (response_20_0[14] + response_20_0[15] * 256 == 32767) ? 32767 : ((Int16)(response_20_0[14] + response_20_0[15] * 256) * 0.1);
                        }


                        if (last_valid_index >= 17)
                        {
                            // Same decoding again, on bytes 16-17.
                            idu_info.Out_temp_ta = (response_20_0[16] + response_20_0[17] * 256 == 32767) ? 32767 : ((Int16)(response_20_0[16] + response_20_0[17] * 256) * 0.1);
                        }

                        if (last_valid_index >= 19)
                        {
                            // Cast to Int16 with no scaling and no 32767 marker check, so words
                            // from 0x8000 up come out negative.
                            idu_info.Pm25 = (Int16)(response_20_0[18] + response_20_0[19] * 256);
                        }

                        if (last_valid_index >= 21)
                        {
                            idu_info.Co2 = (Int16)(response_20_0[20] + response_20_0[21] * 256);
                        }

                        if (last_valid_index >= 23)
                        {
                            // Decoded the same way as Pm25 and Co2: a raw signed 16-bit word.
                            idu_info.Electronic_ex = (Int16)(response_20_0[22] + response_20_0[23] * 256);

                        }

                        if (last_valid_index >= 24)
                        {
                            // Byte 24 holds the mode in its low five bits (0-31), then three
                            // one-bit flags in bits 5, 6 and 7, each shifted down to 0 or 1.
                            idu_info.Run_mode = response_20_0[24] & 0b00011111;
                            idu_info.Not_calculate_power_need = (response_20_0[24] & 0b00100000) >> 5;
                            idu_info.Is_need_power = (response_20_0[24] & 0b01000000) >> 6;
                            idu_info.Is_auto_mode = (response_20_0[24] & 0b10000000) >> 7;
                        }

                        if (last_valid_index >= 25)
                        {
                            // Speed sits in the low nibble and the auto flag in bit 7. Bits 4-6
                            // are not read.
                            idu_info.Fan_speed = response_20_0[25] & 0b00001111;
                            idu_info.Is_auto_fan = (response_20_0[25] & 0b10000000) >> 7;
                        }

                        if (last_valid_index >= 26)
                        {
                            // Same layout as byte 25, applied to the set speed.
                            idu_info.Fan_set_speed = response_20_0[26] & 0b00001111;
                            idu_info.Is_auto_fan_set = (response_20_0[26] & 0b10000000) >> 7;
                        }

                        if (last_valid_index >= 27)
                        {
                            // One-byte temperatures use half-degree steps offset by 80, computed
                            // as (raw - 80) / 2. So 130 gives 25.0, 80 gives 0 and 0 gives -40. A
                            // raw 0xFF is kept as 255 to mark no value.
                            idu_info.Set_temperature = response_20_0[27] == 0xFF ? 255 : ((response_20_0[27] - 80) / 2d);
                        }

                        if (last_valid_index >= 28)
                        {

                            // Same half-degree encoding and 0xFF marker as Set_temperature.
                            idu_info.Set_auto_cold_temp = response_20_0[28] == 0xFF ? 255 : ((response_20_0[28] - 80) / 2d);
                        }

                        if (last_valid_index >= 29)
                        {
                            idu_info.Set_auto_heat_temp = response_20_0[29] == 0xFF ? 255 : ((response_20_0[29] - 80) / 2d);
                        }

                        if (last_valid_index >= 30)
                        {
                            // When the byte is 0xFF both fields are skipped and keep whatever the
                            // new model object had. Otherwise bits 0-6 give the set value (0-127)
                            // and bit 7 the on flag.
                            if (response_20_0[30] != 0xFF)
                            {
                                idu_info.Humidify_set_value = response_20_0[30]  & 0b01111111;
                                idu_info.Is_open_humidifier = (response_20_0[30] & 0b10000000) >> 7;
                            }
                        }

                        if (last_valid_index >= 31)
                        {
                            if (response_20_0[31] != 0xFF)
                            {
                                // Same 0xFF skip and 7-bit-value-plus-flag layout as byte 30.
                                idu_info.Out_humidify_set_value  = response_20_0[31] & 0b01111111;
                                idu_info.Is_out_humidify_set_on = (response_20_0[31] & 0b10000000) >> 7;
                            }
                        }

                        if (last_valid_index >= 32)
                        {
                            // Bytes 32, 33 and 34 each use the half-degree encoding with offset 80
                            // and the 0xFF marker. For example, 120 gives 20.0.
                            idu_info.Indoor_temp_t2 = response_20_0[32] == 0xFF ? 255 : ((response_20_0[32] - 80) / 2d);
                        }

                        if (last_valid_index >= 33)
                        {
                            idu_info.Indoor_temp_t2b = response_20_0[33] == 0xFF ? 255 : ((response_20_0[33] - 80) / 2d);
                        }

                        if (last_valid_index >= 34)
                        {
                            idu_info.Indoor_temp_t2a = response_20_0[34] == 0xFF ? 255 : ((response_20_0[34] - 80) / 2d);
                        }

                        if (last_valid_index >= 35)
                        {
                            // Stored as the raw byte, 0-255, with no 0xFF check.
                            idu_info.Humidify_value = response_20_0[35];
                        }

                        if (last_valid_index >= 36)
                        {
                            if (response_20_0[36] != 0xFF)
                            {

                                // The low nibble is the up-down swing and the high nibble the
                                // left-right swing. Both are skipped when the byte is 0xFF.
                                idu_info.Up_down_swing = response_20_0[36] & 0b00001111;
                                idu_info.Left_right_swing = response_20_0[36] >> 4;
                            }
                        }


                        if(last_valid_index >= 37)
                        {
                            // Two-bit cold and heat power fields (0-3) sit in bits 0-1 and 2-3.
                            // Four one-bit flags follow in bits 4-7.
                            idu_info.Cold_power = response_20_0[37] & 0b00000011;
                            idu_info.Heat_power = (response_20_0[37] & 0b00001100) >> 2;
                            idu_info.Quick_check = (response_20_0[37] & 0b00010000) >> 4;
                            idu_info.Energy_saving = (response_20_0[37] & 0b00100000) >> 5;
                            idu_info.Defrost_prohibit = (response_20_0[37] & 0b01000000) >> 6;
                            idu_info.Humidify_act = (response_20_0[37] & 0b10000000) >> 7;
                        }


                        if (last_valid_index >= 38)
                        {

                            // Every bit of byte 38 is a separate 0/1 flag, from bit 0 up to bit 7.
                            idu_info.Sterilize = response_20_0[38] & 0b00000001;
                            idu_info.Water_level_switch = (response_20_0[38] & 0b00000010) >> 1;
                            idu_info.Remote_shutdown = (response_20_0[38] & 0b00000100) >> 2;
                            idu_info.Water_pump = (response_20_0[38] & 0b00001000) >> 3;
                            idu_info.Mode_conflict = (response_20_0[38] & 0b00010000) >> 4;
                            idu_info.Information_change2F = (response_20_0[38] & 0b00100000) >> 5;
                            idu_info.Indoor_no_config = (response_20_0[38] & 0b01000000) >> 6;
                            idu_info.Information_change2E = (response_20_0[38] & 0b10000000) >> 7;
                        }

                        if (last_valid_index >= 39)
                        {
                            // Byte 39 is likewise eight independent one-bit flags, with no 0xFF
                            // check.
                            idu_info.Run_ECO = response_20_0[39] & 0b00000001;
                            idu_info.Electric_auxiliary_heating = (response_20_0[39] & 0b00000010) >> 1;
                            idu_info.Self_cleaning_reminder = (response_20_0[39] & 0b00000100) >> 2;
                            idu_info.Sleep_function = (response_20_0[39] & 0b00001000) >> 3;
                            idu_info.Outdoor_V6 = (response_20_0[39] & 0b00010000) >> 4;
                            idu_info.Human_status = (response_20_0[39] & 0b00100000) >> 5;
                            idu_info.Patterns_from_home = (response_20_0[39] & 0b01000000) >> 6;
                            idu_info.Prohibit_use_v8_priority_control = (response_20_0[39] & 0b10000000) >> 7;
                        }

                        if (last_valid_index >= 40)
                        {
                            // The lower five bits are single flags. Types_of_T1 is the 3-bit value
                            // in bits 5-7, ranging 0-7.
                            idu_info.Is_refrigerant_sensor_fault = response_20_0[40] & 1;
                            idu_info.Is_ota = (response_20_0[40] & 0b00000010) >> 1;
                            idu_info.Is_pump_feedback = (response_20_0[40] & 0b00000100) >> 2;
                            idu_info.Bus_mode = (response_20_0[40] & 0b00001000) >> 3;
                            idu_info.Is_rec_sys_id = (response_20_0[40] & 0b00010000) >> 4;
                            idu_info.Types_of_T1 = (response_20_0[40] & 0b11100000) >> 5;

                        }

                        if (last_valid_index >= 41)
                        {
                            // Indoor_power_down takes the low three bits (0-7). Bits 3-7 are
                            // single flags.
                            idu_info.Indoor_power_down = response_20_0[41] & 0b00000111;
                            idu_info.Draining_operation = (response_20_0[41] & 0b00001000) >> 3;
                            idu_info.Meta_state = (response_20_0[41] & 0b00010000) >> 4;
                            idu_info.Anti_freeze = (response_20_0[41] & 0b00100000) >> 5;
                            idu_info.Cold_wind = (response_20_0[41] & 0b01000000) >> 6;
                            idu_info.Refrigerant_leak = (response_20_0[41] & 0b10000000) >> 7;
                        }


                        if(last_valid_index >= 42)
                        {
                            // The high nibble is the dirty-blocking level and the low nibble the
                            // wind information, each 0-15.
                            idu_info.Dirty_blocking_situation = response_20_0[42] >> 4;
                            idu_info.Wind_information = response_20_0[42] & 0b00001111;
                        }


                        if(last_valid_index >= 43)
                        {
                            // Stage sits in the low nibble and type in the high nibble, each 0-15.
                            idu_info.Special_function_stage = response_20_0[43] & 0b00001111;
                            idu_info.Special_function_type = response_20_0[43] >> 4;
                        }

                        if(last_valid_index >= 44)
                        {
                            idu_info.Special_function_remaining_time = response_20_0[44];
                        }

                        if(last_valid_index >= 45)
                        {
                            // Mode occupies bits 0-4 and bits 6-7 hold two flags. Bit 5 is not
                            // read.
                            idu_info.Wire_set_mode = response_20_0[45] & 0b00011111;
                            idu_info.Wire_power = (response_20_0[45] & 0b01000000) >> 6;
                            idu_info.Wire_automatic_mode = (response_20_0[45] & 0b10000000) >> 7;
                        }

                        if(last_valid_index >= 46)
                        {
                            // Each byte carries two swing function values, low nibble first. A
                            // 0xFF byte leaves both unset, and byte 47 below is handled the same
                            // way.
                            if(response_20_0[46] != 0xFF)
                            {
                                idu_info.Inde_swing_func_1 = response_20_0[46] & 0b00001111;
                                idu_info.Inde_swing_func_2 = response_20_0[46] >> 4;

                            }
                        }

                        if(last_valid_index >= 47)
                        {
                            if(response_20_0[47] != 0xFF)
                            {
                                idu_info.Inde_swing_func_3 = response_20_0[47] & 0b00001111;
                                idu_info.Inde_swing_func_4 = response_20_0[47] >> 4;

                            }
                        }

                        if(last_valid_index >= 48)
                        {
                            // Each bit of bytes 48 and 49 is a separate dry-contact state. Byte 49
                            // uses bits 0-5 only.
                            idu_info.Fan_dry_contact = response_20_0[48] & 0b00000001;
                            idu_info.Run_dry_contact = (response_20_0[48] & 0b00000010) >> 1;
                            idu_info.Auxiliary_heat_dry_contact = (response_20_0[48] & 0b00000100) >> 2;
                            idu_info.Fault_dry_contact = (response_20_0[48] & 0b00001000) >> 3;
                            idu_info.Humidifier_dry_contact = (response_20_0[48] & 0b00010000) >> 4;
                            idu_info.Dehumidifier_dry_contact = (response_20_0[48] & 0b00100000) >> 5;
                            idu_info.Warm_up_dry_contact = (response_20_0[48] & 0b01000000) >> 6;
                            idu_info.Other_dry_contact = (response_20_0[48] & 0b10000000) >> 7;
                        }

                        if(last_valid_index >= 49)
                        {
                            idu_info.Cooling_dry_contact = response_20_0[49] & 0b00000001;
                            idu_info.Heating_dry_contact = (response_20_0[49] & 0b00000010) >> 1;
                            idu_info.Human_dry_contact = (response_20_0[49] & 0b00000100) >> 2;
                            idu_info.Sterilization_dry_contact = (response_20_0[49] & 0b00001000) >> 3;
                            idu_info.Fresh_air_dry_contact = (response_20_0[49] & 0b00010000) >> 4;
                            idu_info.Dual_heat_source_heating_dry_contact = (response_20_0[49] & 0b100000) >> 5;

                        }

                        if(last_valid_index >= 50)
                        {
                            // Timed_on, Timed_off and Backup_time_remaining are stored as raw
                            // bytes, 0-255, with no special marker value.
                            idu_info.Timed_on = response_20_0[50];
                        }

                        if(last_valid_index >= 51)
                        {
                            idu_info.Timed_off = response_20_0[51];
                        }

                        if(last_valid_index >= 52)
                        {
                            idu_info.Backup_time_remaining = response_20_0[52];
                        }

                        if(last_valid_index >= 53)
                        {
                            // State sits in the low nibble and type in the high nibble.
                            idu_info.Backup_operation_state = response_20_0[53] & 0b00001111;
                            idu_info.Backup_operation_type = response_20_0[53] >> 4;
                        }

                        if(last_valid_index >= 55)
                        {
                            // Two-byte unsigned count, doubled. Bytes 0x10, 0x00 give 32, and the
                            // maximum result, 131070, fits in an int.
                            idu_info.Idu_run_time = (response_20_0[54] + response_20_0[55] * 256) * 2;
                        }

                        if(last_valid_index >= 56)
                        {
                            // The byte is reinterpreted as signed before dividing, so 0xF6 gives
                            // -1.0 and 0x19 gives 2.5.
                            idu_info.Sh = ((SByte)response_20_0[56]) / 10d; // 8-bit signed integer / 10
                        }


                        if(last_valid_index >= 57)
                        {
                            // 0xFF is kept as 255. Other bytes are multiplied by 20, so 5 gives
                            // 100 and 254 gives 5080.
                            idu_info.Pump_speed = (response_20_0[57] == 0xFF) ? 0XFF : response_20_0[57] * 20;
                        }

                        if(last_valid_index >= 58)
                        {
                            // System_constraint is bit 7 alone, while Infotip keeps the full byte,
                            // including that bit.
                            idu_info.System_constraint = response_20_0[58] >> 7;
                            idu_info.Infotip = response_20_0[58];
                        }

                        if(last_valid_index >= 59)
                        {
                            // Only bits 0-3 of byte 59 are decoded.
                            idu_info.Valve_ground_key = response_20_0[59] & 0b00000001;
                            idu_info.Dual_heat_source_heating = (response_20_0[59] & 0b00000010) >> 1;
                            idu_info.Powerful = (response_20_0[59] & 0b00000100) >> 2;
                            idu_info.Netstat = (response_20_0[59] & 0b00001000) >> 3;
                        }

                        if(last_valid_index >= 61)
                        {
                            // Same 32767 marker and signed 0.1 scaling as the other two-byte
                            // temperatures, on bytes 60-61.
                            idu_info.Idu_temp_t0 = (response_20_0[60] + response_20_0[61] * 256 == 32767) ? 32767 : ((Int16)(response_20_0[60] + response_20_0[61] * 256) * 0.1);
                        }

                        if(last_valid_index >= 62)
                        {
                            // Only bits 0-3 of byte 62 are decoded, each as a 0/1 flag.
                            idu_info.Gas_switch = response_20_0[62] & 0b00000001;
                            idu_info.Differential_pressure_switch = (response_20_0[62] & 0b00000010) >> 1;
                            idu_info.Filter_cleaning_reminder = (response_20_0[62] & 0b00000100) >> 2;
                            idu_info.Co2_sensors_enabled = (response_20_0[62] & 0b00001000) >> 3;
                        }

                        if(last_valid_index >= 65)
                        {
                            // The scale factor is 1, so any word other than the 32767 marker comes
                            // out as its signed 16-bit value. For example, bytes 0x20, 0x03 give
                            // 800.
                            idu_info.Co2_concentration_set_value = response_20_0[64] + response_20_0[65] * 256 == 32767 ? 32767 : ((Int16)(response_20_0[64] + response_20_0[65] * 256) * 1);
                        }


                    }
                }

            }


            // Reached on both success and failure. Null means one of the header checks rejected
            // the buffer.
            return idu_info;
        }


        /// <summary>
        /// Uses the same frame checks and header layout as the ordinary decoder, but the bytes from
        /// index 10 on follow a different map: outdoor temperature first, then air quality levels,
        /// filter and sensor life flags, and a total use time. Returns null on the same failures.
        /// </summary>
        public static model.FullHeat_IDU_20_0 Decoder_FullHeat_IDU_20_0(byte[] response_20_0)
        {
            model.FullHeat_IDU_20_0 idu_info = null;
            
            //20--->0解码  全热 IDU
            // dat0：页长度信息
            // dat1：参数页信息
            //页长度信息


            if (response_20_0 == null || response_20_0.Length < 7)
            {
                return null;
            }

            // Frame length and tail position are worked out as in the ordinary decoder: length
            // byte plus 10, with the tail at length + 9.
            int page_length = response_20_0[6] + 10;
            if (response_20_0.Length >= page_length)
            {
                if (response_20_0[page_length - 1] == constant.CommandConstants.TailCode)
                {
                    // Only device type 0x20 with parameter page 0 is decoded, so a page 0 reply
                    // from this decoder never carries a different page number.
                    int tar_dev_type = response_20_0[1];
                    int para_page_num = response_20_0[7];
                    if (tar_dev_type == 0x20 && para_page_num == 0x00)
                    {

                        idu_info = new model.FullHeat_IDU_20_0();

                        // With a length byte of 30 this is 36, the highest index this method
                        // reads, so every field below is filled. Shorter pages leave the trailing
                        // fields unset.
                        int last_valid_index = (response_20_0[6]) + 6;

                        idu_info.Target_device_address = response_20_0[2];
                        idu_info.Target_system_address = response_20_0[3] & 0b00001111;
                        idu_info.Target_device_type = response_20_0[3] >> 4;
                        idu_info.Original_device_address = response_20_0[4];
                        idu_info.Original_system_address = response_20_0[5] & 0b00001111;
                        idu_info.Original_device_type = response_20_0[5] >> 4;
                        // Parameter_page is always 0 here, for the same reason as in the ordinary
                        // decoder.
                        idu_info.Page_length = response_20_0[6];
                        idu_info.Parameter_page = response_20_0[7];

                        if (last_valid_index >= 9)
                        {
                            // Fault bytes 8-9 are split exactly as for ordinary units (9-bit code,
                            // 4-bit type, 3-bit detail) before going to get_fault.
                            int idu_fault = response_20_0[8] + (response_20_0[9] & 0b00000001) * 256;
                            int fault_type = (response_20_0[9] & 0b00011110) >> 1;
                            int detailed_fault_info = (response_20_0[9] & 0b11100000) >> 5;

                            idu_info.Idu_fault = get_fault(idu_fault, fault_type, detailed_fault_info);
                        }


                        if (last_valid_index >= 11)
                        {
                            // Bytes 10-11 hold the outdoor temperature here, using the 32767
                            // marker and signed 0.1 scaling. Bytes 0x2C, 0x01 give 300, which
                            // becomes 30.0.
                            idu_info.Outdoor_temp = (response_20_0[10] + response_20_0[11] * 256 == 32767) ? 32767 : ((Int16)(response_20_0[10] + response_20_0[11] * 256) * 0.1);
                        }

                        if (last_valid_index >= 13)
                        {
                            // Bytes 12-17 decode the same three temperatures, in the same way, as
                            // the ordinary decoder.
                            idu_info.Inner_board_t1 = (response_20_0[12] + response_20_0[13] * 256 == 32767) ? 32767 : ((Int16)(response_20_0[12] + response_20_0[13] * 256) * 0.1);
                        }

                        if (last_valid_index >= 15)
                        {
                            idu_info.Ret_temp_t1 = (response_20_0[14] + response_20_0[15] * 256 == 32767) ? 32767 : ((Int16)(response_20_0[14] + response_20_0[15] * 256) * 0.1);
                        }


                        if (last_valid_index >= 17)
                        {
                            idu_info.Out_temp_ta = (response_20_0[16] + response_20_0[17] * 256 == 32767) ? 32767 : ((Int16)(response_20_0[16] + response_20_0[17] * 256) * 0.1);
                        }

                        if (last_valid_index >= 19)
                        {
                            // PM2.5 and CO2 are raw signed 16-bit words with no scaling, as in the
                            // ordinary decoder.
                            idu_info.Pm25 = (Int16)(response_20_0[18] + response_20_0[19] * 256);
                        }

                        if (last_valid_index >= 21)
                        {
                            idu_info.Co2 = (Int16)(response_20_0[20] + response_20_0[21] * 256);
                        }

                        if (last_valid_index >= 23)
                        {
                            // Also a raw signed 16-bit word, with no scaling and no marker check.
                            idu_info.Formalidehyde_concentration = (Int16)(response_20_0[22] + response_20_0[23] * 256);

                        }


                        if (last_valid_index >= 24)
                        {
                            // Bytes 24-26 share the ordinary decoder's bit layout for mode, fan
                            // speed and set fan speed.
                            idu_info.Run_mode = response_20_0[24] & 0b00011111;
                            idu_info.Not_calculate_power_need = (response_20_0[24] & 0b00100000) >> 5;
                            idu_info.Is_need_power = (response_20_0[24] & 0b01000000) >> 6;
                            idu_info.Is_auto_mode = (response_20_0[24] & 0b10000000) >> 7;
                        }

                        if (last_valid_index >= 25)
                        {
                            idu_info.Fan_speed = response_20_0[25] & 0b00001111;
                            idu_info.Is_auto_fan = (response_20_0[25] & 0b10000000) >> 7;
                        }

                        if (last_valid_index >= 26)
                        {
                            idu_info.Fan_set_speed = response_20_0[26] & 0b00001111;
                            idu_info.Is_auto_fan_set = (response_20_0[26] & 0b10000000) >> 7;
                        }

                        if (last_valid_index >= 27)
                        {
                            // Index 27 holds a raw humidity byte here, stored unchanged, where the
                            // ordinary decoder reads a set temperature.
                            idu_info.Humidify_value = response_20_0[27];
                        }

                        if (last_valid_index >= 28)
                        {

                            // Half-degree encoding with offset 80 and the 0xFF marker. For
                            // example, 100 gives 10.0.
                            idu_info.Tc_temp = response_20_0[28] == 0xFF ? 255 : ((response_20_0[28] - 80) / 2d);
                        }

                        if (last_valid_index >= 29)
                        {
                        
                            // Two four-bit levels share this byte: air quality in the low nibble
                            // and the PM2.5 level in the high nibble. For example, 0x31 gives 1
                            // and 3.
                            idu_info.Air_quality = response_20_0[29] & 0b00001111;
                            idu_info.Pm25_concentration = response_20_0[29] >> 4;
                        }

                        if (last_valid_index >= 30)
                        {

                            // Same nibble split: CO2 level low, formaldehyde level high, each
                            // 0-15.
                            idu_info.Co2_concentration = response_20_0[30] & 0b00001111;
                            idu_info.Hcho_concentration = response_20_0[30] >> 4;
                        }



                        if(last_valid_index >= 31)
                        {

                            // There is no 0xFF check here. Every bit of byte 31 is a one-bit flag,
                            // so a 0xFF byte sets all eight to 1.
                            idu_info.Is_anti_freeze = response_20_0[31] & 0b00000001;
                            idu_info.Is_condensation = (response_20_0[31] & 0b00000010) >> 1;
                            idu_info.Is_open_humidifier = (response_20_0[31] & 0b00000100) >> 2;
                            idu_info.Is_open_elec_heating = (response_20_0[31] & 0b00001000) >> 3;
                            idu_info.Is_open_dirt_catcher = (response_20_0[31] & 0b00010000) >> 4;
                            idu_info.Is_open_diff_pressure = (response_20_0[31] & 0b00100000) >> 5;
                            idu_info.Is_replace_high_efficiency_filter = (response_20_0[31] & 0b01000000) >> 6;
                            idu_info.Is_clean_low_efficiency_filter = (response_20_0[31] & 0b10000000) >> 7;
                        }


                        if(last_valid_index >= 32)
                        {
                            // Byte 32 is eight independent one-bit flags, from bit 0 to bit 7.
                            idu_info.Linkage = response_20_0[32] & 0b00000001;
                            idu_info.Sleep = (response_20_0[32] & 0b00000010) >>  1;
                            idu_info.Energy_save = (response_20_0[32] & 0b00000100) >> 2;
                            idu_info.Warm_up = (response_20_0[32] & 0b00001000) >>  3;
                            idu_info.Positive_pressure = (response_20_0[32] & 0b00010000) >> 4;
                            idu_info.Idu_2f_info_changed = (response_20_0[32] & 0b00100000) >> 5;
                            idu_info.Idu_no_odu_config = (response_20_0[32] & 0b01000000) >> 6;
                            idu_info.Idu_2e_info_changed = (response_20_0[32] & 0b10000000) >> 7;
                        }

                        if(last_valid_index >= 33)
                        {
                            // Bits 0-2 are life flags and the high nibble is the filter dirt
                            // depth, 0-15. Bit 3 is not read.
                            idu_info.Pm25_use_life = response_20_0[33] & 0b00000001;
                            idu_info.C02_use_life = (response_20_0[33] & 0b00000010) >> 1;
                            idu_info.Hcho_use_life = (response_20_0[33] & 0b00000100) >> 2;
                            idu_info.Filter_dirty_deep = response_20_0[33] >> 4;
                        }

                        if(last_valid_index >= 35)
                        {
                            // The 65535 marker is tested before doubling, so it is stored as 65535
                            // rather than 131070. Other values are doubled, so bytes 0x64, 0x00
                            // give 200.
                            idu_info.Idu_total_use_time = response_20_0[34] + response_20_0[35] * 256 == 65535 ? 65535 : (response_20_0[34] + response_20_0[35] * 256) * 2;
                        }

                        if(last_valid_index >= 36)
                        {
                            // Only bits 0-5 are decoded, and bits 6 and 7 are ignored.
                            idu_info.Bus_way = response_20_0[36] & 0b00000001;
                            idu_info.Is_received_id = (response_20_0[36] & 0b00000010) >> 1;
                            idu_info.Is_remote_turn_on = (response_20_0[36] & 0b00000100) >> 2;
                            idu_info.Is_fan_gate_on = (response_20_0[36] & 0b00001000) >> 3;
                            idu_info.PreventColdWind = (response_20_0[36] & 0b00010000) >> 4;
                            idu_info.PreventHeatWind = (response_20_0[36] & 0b00100000) >> 5;
                        }

                    }
                }

            }
          



            // Null unless the frame passed every header check.
            return idu_info;
        }


    }
}
