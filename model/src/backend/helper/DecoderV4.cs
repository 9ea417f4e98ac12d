/*
 * Turns 32-byte V4 ODU reply frames into V4_ODU_C0 and V4_ODU_C1 objects. Each decoder first
 * requires at least 32 bytes and the trailer 0x55 at index 31. It then reads fixed byte offsets,
 * masking and shifting single bits or small groups of bits. Both decoders read the same header
 * layout for addresses, host type, phase, model code and horsepower from bytes 4, 6 and 7. Any
 * exception is logged and turned into null, so a null result can mean short input, a wrong trailer
 * or a failed decode.
 */
using backend.helper;
using backend.model.v4;
using log4net;
using System;

namespace backend.helper
{
    public class DecoderV4
    {
        private static readonly ILog log = LogManager.GetLogger("DecoderV4");

        /// <summary>
        /// V4 ODU 0通讯协议
        /// </summary>
        /// <param name="response_C0"></param>
        /// <returns></returns>
        public static V4_ODU_C0 Decoder_C0(byte[] response_C0)
        {
            try
            {
                V4_ODU_C0 oDU_C0 = null;
                // Shorter input returns null before any index is read, so every index read below
                // exists.
                if (response_C0==null || response_C0.Length <32)
                {
                    return null;
                }
                // A frame without 0x55 at index 31 skips decoding and returns the result, which is
                // still null.
                if (response_C0[31] == 0x55)
                {
                    oDU_C0 = new V4_ODU_C0();

                    // Byte 4 carries two fields: bits 0-1 are the device address (0-3) and bits
                    // 2-5 are the system address (0-15). For example, 0x2D gives device 1 and
                    // system 11.
                    oDU_C0.Device_address = response_C0[4] & 0x03;
                    oDU_C0.System_address = (response_C0[4] & 0x3C) >> 2;
                    // Byte 6 holds the host type in bits 0-2, the phase flag in bit 3 and the
                    // model code in bits 4-7. These ints go into object setters that cast them to
                    // enums.
                    oDU_C0.MasterType = response_C0[6] & 0x07;
                    oDU_C0.Three_phase_source = (response_C0[6]&0x08)>>3;
                    oDU_C0.Odu_diacritical_code =(( response_C0[6] & 0xF0) >> 4);
                    oDU_C0.Horses = response_C0[7];
                    // Byte 8 flags: bit 0 is cool, bit 1 heat, bit 6 forced and bit 7 lock; bits
                    // 2-5 are not read.
                    oDU_C0.Cool_mode = ( response_C0[8] & 0x01) ;
                    oDU_C0.Heat_mode = ((response_C0[8] & 0x02) >> 1);
                    oDU_C0.Mandatory_marking = ((response_C0[8] & 0x40) >> 6);
                    oDU_C0.Lock_marking = ((response_C0[8] & 0x80) >> 7);
                    // Bits 0-2 of byte 9 are the low, middle and high speed flags.
                    oDU_C0.Low_speed = ( response_C0[9] & 0x01 );
                    oDU_C0.Middle_speed = ( ( response_C0[9] & 0x02 ) >> 1 );
                    oDU_C0.High_speed = ((response_C0[9] & 0x04) >> 2);
                    // T4, T3 and T6 use half steps offset by 20. Raw 100 gives 100 / 2 - 20 =
                    // 30.0, so the range is -20 to 107.5.
                    oDU_C0.Odu_T4 = Convert.ToDouble(response_C0[10]) / 2 - 20;
                    oDU_C0.Odu_T3 = Convert.ToDouble(response_C0[11]) / 2-20;
                    oDU_C0.Odu_T6 = Convert.ToDouble(response_C0[12]) / 2 - 20;
                    // Exhaust temperatures use whole steps offset by 20, so raw 120 gives 100.
                    oDU_C0.Compressor1_exhaust_temperature = response_C0[13] - 20;
                    oDU_C0.Compressor2_exhaust_temperature = response_C0[14] - 20;
                    oDU_C0.Compressor3_exhaust_temperature = response_C0[15] - 20;
                    // Bytes 16-22 are copied as raw 0-255 values with no scaling.
                    oDU_C0.Idu_num = response_C0[16];
                    oDU_C0.Compressor1_electricity = response_C0[17];
                    oDU_C0.Compressor2_electricity = response_C0[18];
                    oDU_C0.Compressor3_electricity = response_C0[19];
                    oDU_C0.Compressor_frequency = response_C0[20];
                    oDU_C0.Exv1 = response_C0[21];
                    oDU_C0.Exv2 = response_C0[22];
                    // The bit order in byte 23 is ST1, ST2, SV2, SV1, then SV3 to SV6, so SV2 sits
                    // below SV1.
                    oDU_C0.St1 =  ( response_C0[23] & 0x01);
                    oDU_C0.St2 =  ( (response_C0[23] & 0x02) >> 1) ;
                    oDU_C0.Sv2 =  ( (response_C0[23] & 0x04) >> 2);
                    oDU_C0.Sv1 =  ( (response_C0[23] & 0x08) >> 3);
                    oDU_C0.Sv3 =  ( (response_C0[23] & 0x10) >> 4);
                    oDU_C0.Sv4 =  ( (response_C0[23] & 0x20) >> 5) ;
                    oDU_C0.Sv5 =  ( (response_C0[23] & 0x40) >> 6);
                    oDU_C0.Sv6 =  ( (response_C0[23] & 0x80) >> 7);
                    // Bits 0-2 of byte 24 are compressors 1-3.
                    oDU_C0.Compressor1 =  ( response_C0[24] & 0x01);
                    oDU_C0.Compressor2 =  ( (response_C0[24] & 0x02) >> 1) ;
                    oDU_C0.Compressor3 =  ( (response_C0[24] & 0x04) >> 2);
                    // Bytes 25-28 hold fault flags as 0 or 1. Bits with no field here, such as
                    // bits 0 and 6 of byte 25, are ignored.
                    oDU_C0.Fault_E9 = ( response_C0[25] & 0x02) >> 1;
                    oDU_C0.Fault_H1 = ( response_C0[25] & 0x04) >> 2;
                    oDU_C0.Fault_H0 = ( response_C0[25] & 0x08) >> 3;
                    oDU_C0.Fault_H2 = ( response_C0[25] & 0x10) >> 4;
                    oDU_C0.Fault_H3 = ( response_C0[25] & 0x20) >> 5;
                    oDU_C0.Fault_FF = ( response_C0[25] & 0x80) >> 7;
                    oDU_C0.Fault_E0 = ( response_C0[26] & 0x01) ;
                    oDU_C0.Fault_E1 = ( response_C0[26] & 0x02) >> 1;
                    oDU_C0.Fault_E2 = ((response_C0[26] & 0x04) >> 2);
                    oDU_C0.Fault_E3 = ((response_C0[26] & 0x10) >> 4);
                    oDU_C0.Fault_E6 = ((response_C0[26] & 0x40) >> 6);
                    oDU_C0.Fault_P8 = ( response_C0[27] & 0x01) ;
                    oDU_C0.Fault_P9 = ( response_C0[27] & 0x02) >> 1;
                    oDU_C0.Fault_PA = ((response_C0[27] & 0x04) >> 2);
                    oDU_C0.Fault_PD = ( (response_C0[27] & 0x20) >> 5);
                    oDU_C0.Fault_PE = ( (response_C0[27] & 0x40) >> 6);
                    oDU_C0.Fault_PF = ( (response_C0[27] & 0x80) >> 7);
                    oDU_C0.Fault_P0 = ( response_C0[28] & 0x01) ;
                    oDU_C0.Fault_P1 = ( response_C0[28] & 0x02) >> 1;
                    oDU_C0.Fault_P2 = ( response_C0[28] & 0x04) >> 2;
                    oDU_C0.Fault_P3 = ( response_C0[28] & 0x08) >> 3;
                    oDU_C0.Fault_P4 = ( response_C0[28] & 0x10) >> 4;
                    oDU_C0.Fault_P5 = ( response_C0[28] & 0x20) >> 5;
                    oDU_C0.Fault_P6 = ( response_C0[28] & 0x40) >> 6;
                    oDU_C0.Fault_P7 = ( response_C0[28] & 0x80) >> 7;
                    // Byte 29 is stored as is; byte 30 is not decoded.
                    oDU_C0.Run_need_power = response_C0[29];

             
                }
                return oDU_C0;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as null.
                log.Error(ex, ex);
                return null;
            }
        }

        /// <summary>
        /// V4 ODU 1通讯协议
        /// </summary>
        /// <param name="response_C1"></param>
        /// <returns></returns>
        public static V4_ODU_C1 Decoder_C1(byte[] response_C1)
        {
            try
            {
                V4_ODU_C1 oDU_C1 = null;
                // Uses the same length and trailer checks as Decoder_C0.
                if (response_C1 == null || response_C1.Length < 32)
                {
                    return null;
                }
                if (response_C1[31] == 0x55)
                {
                    oDU_C1 = new V4_ODU_C1();
                    // Header fields use the same offsets and masks as Decoder_C0, but V4_ODU_C1
                    // stores host type and phase as plain ints.
                    oDU_C1.Device_address = response_C1[4] & 0x03;
                    oDU_C1.System_address = (response_C1[4] & 0x3C) >> 2;
                    oDU_C1.MasterType = response_C1[6] & 0x07;
                    oDU_C1.Three_phase_source = (response_C1[6] & 0x08) >> 3;
                    oDU_C1.Odu_diacritical_code = ((response_C1[6] & 0xF0) >> 4);
                    oDU_C1.Horses = response_C1[7];
                    // If any of bytes 8-11 is 0xFF, Active_electric_energy is left null.
                    if (response_C1[8] != 0xFF
                        && response_C1[9] != 0xFF
                        && response_C1[10] != 0xFF
                        && response_C1[11] != 0xFF)
                    {
                        // Energy is read as hex digits, high byte first, with a point after the
                        // second byte. Bytes 8-11 of 0x78, 0x56, 0x34, 0x12 build "1234.5678",
                        // which parses to 1234.5678.
                        string electricity_str = response_C1[11].ToString("X2").PadLeft(2, '0')
                        + response_C1[10].ToString("X2").PadLeft(2, '0') + "." 
                        + response_C1[9].ToString("X2").PadLeft(2, '0') + response_C1[8].ToString("X2").PadLeft(2, '0');




                        oDU_C1.Active_electric_energy = Convert.ToDouble(electricity_str); ;
                    }



                }
                return oDU_C1;
            }
            catch (Exception ex)
            {
                log.Error(ex,ex);
                return null;
            }
        }

    }
}
