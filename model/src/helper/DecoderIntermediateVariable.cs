/*
 * Decodes a raw response frame into display values for a list of configured intermediate
 * variables, and returns new entities that copy each configuration and carry the decoded Value.
 * The last 0x55 byte marks the end of the data, and the configuration is grouped by Bitnum. Each
 * group is read at offset 2 + Bitnum plus a running shift, which grows by one for each decoded
 * 2-byte value and by three for each 4-byte value. A group with one entry holds a number, a hex or
 * version string, or a fault code; entries sharing a Bitnum are single bits of one byte. get_fault
 * turns fault words into text through appendFault and get_fault_main_code.
 */
using NPOI.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using backend.model;
using helper;

namespace helper
{
    public class DecoderIntermediateVariable
    {
        private static readonly ILog log = LogManager.GetLogger(nameof(DecoderIntermediateVariable));

        /// <summary>
        /// Returns null for a response under 6 bytes, a null or empty configuration, a frame with
        /// no 0x55, or any exception, which is logged. A variable is left out without error when
        /// its bytes would reach the end marker or its Bytes value is not handled.
        /// </summary>
        public static List<IntermediateVariableConfigEntity> Decoder_IntermediateVariable(byte[] response, List<IntermediateVariableConfigEntity> data)
        {
            try
            {
                if (response == null || response.Length < 6)
                {
                    return null;
                }
                if (data==null||data.Count==0)
                {
                    return null;
                }
                List<IntermediateVariableConfigEntity> result = null;
                int stop = 0;
                // stop is overwritten on each match, so it ends at the last 0x55. If there is
                // none, stop stays 0 and the check below rejects the frame, because byte 0 is then
                // not 0x55.
                for (int i = 0; i < response.Length; i++)
                {
                    //获取response的停止符
                    if (response[i] == 0x55)
                    {
                        stop = i;
                    }
                }
                //按实际的停止符的位置进行判断
                if (response.Length < stop || response[stop] != 0x55)
                    return null;
                result = new List<IntermediateVariableConfigEntity>();
                // Data begins at index 2. start also absorbs the extra width of multi-byte values,
                // so Bitnum counts fields rather than bytes. A 2-byte field at Bitnum 0 takes
                // bytes 2 and 3 and moves start to 3, so a field at Bitnum 1 then reads byte 4.
                var start = 2;
                // GroupBy keeps groups in the order their Bitnum first appears in data. The start
                // shift only reaches groups handled afterwards, so the order of the configuration
                // list decides which fields are displaced.
                var iVEnliost = data.GroupBy(x => x.Bitnum).ToList();
                foreach (var iVEntitys in iVEnliost)
                {
                    //一个顺序只有一个
                    if (iVEntitys.Count() == 1)
                    {
                        foreach (var item in iVEntitys)
                        {
                            // A fresh entity receives the settings, so the caller's configuration
                            // objects are left unchanged and only Value is decoded here.
                            IntermediateVariableConfigEntity paramerterFormat = new IntermediateVariableConfigEntity();
                            paramerterFormat.Keys = item.Keys;
                            paramerterFormat.ParametersName = item.ParametersName;
                            paramerterFormat.ParametersPage = item.ParametersPage;
                            paramerterFormat.Sort = item.Sort;
                            paramerterFormat.IsVisible = item.IsVisible;
                            paramerterFormat.DecoderSequence = item.DecoderSequence;
                            paramerterFormat.IsErrorField = item.IsErrorField;
                            paramerterFormat.DataType = item.DataType;
                            paramerterFormat.Enums = item.Enums;
                            if (item.Bytes == 1)
                            {
                                // A 1-byte value needs its byte before the stop index,
                                // otherwise the variable is silently left out.
                                if (stop > (start + item.Bitnum))
                                {
                                    double character = 0;
                                    if (item.IsUint)
                                    {
                                        character = response[start + item.Bitnum];
                                    }
                                    else
                                    {
                                        // Signed values reinterpret the byte as sbyte, so 0xFF
                                        // becomes -1 before any formula is applied.
                                        character = (sbyte)response[start + item.Bitnum];
                                    }
                                    // A formula is evaluated after every letter x in it is
                                    // replaced with the decoded number's text; for example, x*0.1
                                    // with 25 becomes 25*0.1. Without a formula, the number's own
                                    // text is used.
                                    paramerterFormat.Value = string.IsNullOrEmpty(item.Formula) ? character.ToString() : FormulaComputeHelper.Compute(item.Formula.Replace("x", character.ToString()));
                                    if (item.DataType == 308)
                                    {
                                        // Type 308 discards the formula result and shows the raw
                                        // byte in lowercase hex without padding, so 10 gives 0xa.
                                        paramerterFormat.Value = "0x" + Convert.ToString(response[start + item.Bitnum], 16);
                                    }
                                    result.Add(paramerterFormat);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else if (item.Bytes == 2)
                            {
                                // Both bytes must lie before the stop index.
                                if (stop > start + item.Bitnum + 1)
                                {
                                    double character = 0;
                                    string fault = string.Empty;
                                    if (item.IsErrorField)
                                    {
                                        // The first byte packs three fields: bit 0 is the ninth
                                        // bit of the main code (the second byte holds the low
                                        // eight), bits 1-4 are the segmentation and bits 5-7 the
                                        // number. For example, 0x42 0x05 gives main code 5,
                                        // segmentation 1 and number 2, which get_fault renders as
                                        // 2A41.
                                        int fault_main_code = (response[start + item.Bitnum] & 0x01) * 0x100 + response[start + item.Bitnum + 1];
                                        int fault_segmentation = (response[start + item.Bitnum] & 0x1E) >> 1;
                                        int fault_number = (response[start + item.Bitnum] & 0xE0) >> 5;
                                        fault = get_fault(fault_main_code, fault_segmentation, fault_number);
                                    }
                                    else
                                    {
                                        if (item.IsUint)
                                        {
                                            // Words are big-endian by default, while types 207
                                            // (unsigned) and 208 (signed) read them little-endian.
                                            // For example, 0x01 0x02 gives 258 by default and 513
                                            // for 207.
                                            character = (UInt16)(response[start + item.Bitnum] * 256 + response[start + item.Bitnum + 1]);
                                            if (item.DataType == 207)
                                            {
                                                character = (UInt16)(response[start + item.Bitnum] + response[start + item.Bitnum + 1] * 256);
                                            }
                                        }
                                        else
                                        {
                                            // The Int16 cast makes 0xFF 0xFE read as -2.
                                            character = (Int16)(response[start + item.Bitnum] * 256 + response[start + item.Bitnum + 1]);
                                            if (item.DataType == 208)
                                            {
                                                character = (Int16)(response[start + item.Bitnum] + response[start + item.Bitnum + 1] * 256);
                                            }
                                        }
                                    }
                                    paramerterFormat.Value = item.IsErrorField ? fault : string.IsNullOrEmpty(item.Formula) ? character.ToString() : FormulaComputeHelper.Compute(item.Formula.Replace("x", character.ToString()));
                                    if (item.DataType == 309)
                                    {
                                        // Type 309 always shows the big-endian word in hex, even
                                        // when the value was read little-endian. It also replaces
                                        // any fault text.
                                        paramerterFormat.Value = "0x" + Convert.ToString((UInt16)(response[start + item.Bitnum] * 256 + response[start + item.Bitnum + 1]), 16).ToString();
                                    }
                                    result.Add(paramerterFormat);
                                    // The word takes one byte more than Bitnum accounts for, so
                                    // later groups shift by one. start does not move when the
                                    // field is skipped.
                                    start += 1;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else if (item.Bytes == 4)
                            {
                                if (stop > start + item.Bitnum + 3)
                                {
                                    double character = 0;
                                    if (item.IsUint)
                                    {
                                        // The four bytes are combined big-endian, most significant
                                        // first.
                                        character = (UInt32)(response[start + item.Bitnum] * 256 * 256 * 256
                                            + response[start + item.Bitnum + 1] * 256 * 256
                                            + response[start + item.Bitnum + 2] * 256
                                            + response[start + item.Bitnum + 3]);
                                    }
                                    else
                                    {
                                        character = response[start + item.Bitnum] * 256 * 256 * 256
                                            + response[start + item.Bitnum + 1] * 256 * 256
                                            + response[start + item.Bitnum + 2] * 256
                                            + response[start + item.Bitnum + 3];
                                    }
                                    paramerterFormat.Value = string.IsNullOrEmpty(item.Formula) ? character.ToString() : FormulaComputeHelper.Compute(item.Formula.Replace("x", character.ToString()));
                                    if (item.DataType == 310)
                                    {
                                        paramerterFormat.Value = "0x" + Convert.ToString((UInt32)(response[start + item.Bitnum] * 256 * 256 * 256
                                            + response[start + item.Bitnum + 1] * 256 * 256
                                            + response[start + item.Bitnum + 2] * 256
                                            + response[start + item.Bitnum + 3]), 16).ToString();
                                    }
                                    if (item.DataType == 311)
                                    {
                                        // Type 311 ignores the number and shows each byte in
                                        // decimal as a version, so bytes 1, 2, 0, 7 give V1.2.0.7.
                                        paramerterFormat.Value = "V" + response[start + item.Bitnum].ToString()
                                            + "." + response[start + item.Bitnum + 1].ToString()
                                            + "." + response[start + item.Bitnum + 2].ToString()
                                            + "." + response[start + item.Bitnum + 3].ToString() + "";
                                    }
                                    result.Add(paramerterFormat);

                                    // Adds the three extra bytes of the 4-byte field to the shift
                                    // for later groups.
                                    start += 3;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }
                        continue;
                    }
                    //一个顺序无多个
                    if (iVEntitys.Count() > 1)
                    {
                        foreach (var item in iVEntitys)
                        {
                            // Bit flags all read the same byte at start + Bitnum and never move
                            // start, since they share one position.
                            if (stop > start + item.Bitnum)
                            {
                                // Only the display fields are copied here; DataType, Enums,
                                // DecoderSequence and IsErrorField are not carried into the
                                // result.
                                IntermediateVariableConfigEntity paramerterFormat = new IntermediateVariableConfigEntity();
                                paramerterFormat.Keys = item.Keys;
                                paramerterFormat.ParametersName = item.ParametersName;
                                paramerterFormat.ParametersPage = item.ParametersPage;
                                paramerterFormat.Sort = item.Sort;
                                paramerterFormat.IsVisible = item.IsVisible;
                                if (item.Bytes == 1)
                                {
                                    byte b1 = response[start + item.Bitnum];
                                    // The binary text is padded to 8 digits, most significant
                                    // first, then reversed so that Bitofs 0 is the lowest bit.
                                    // Type 202 keeps the unreversed order, making Bitofs 0 the
                                    // highest bit. For 0x05, Bitofs 0 gives 1 and Bitofs 1 gives
                                    // 0, while with 202 Bitofs 0 gives 0.
                                    string char1 = Convert.ToString(b1, 2).PadLeft(8, '0');
                                    string arraychar1 = new string(char1.Reverse().ToArray());
                                    if (item.DataType == 202)
                                    {
                                        arraychar1 = new string(char1.ToArray());
                                    }
                                    // A Bitofs above 7 throws here, and the catch then logs it and
                                    // returns null for the whole decode.
                                    string str1 = arraychar1[item.Bitofs].ToString();
                                    paramerterFormat.Value = string.IsNullOrEmpty(item.Formula) ? str1 : FormulaComputeHelper.Compute(item.Formula.Replace("x", str1));
                                    result.Add(paramerterFormat);
                                }
                                else
                                {
                                    continue;
                                }

                            }
                            else
                            {
                                continue;
                            }

                        }
                    }

                }

                return result;
            }
            catch (Exception e)
            {
                log.Error("Decoder_IntermediateVariable：" + e.Message.ToString());
                return null;
            }
        }

        /// <summary>
        /// Splits main codes 1-260 into bands of 20 with the letters A, b, C, E, F, H, L, J, n, P,
        /// r, t and U, and passes the code's position within its band (1-20) to appendFault. Code 0
        /// gives "0" and codes above 260 give null. For example, 45 falls in band C as position 5.
        /// </summary>
        public static string get_fault(int fault_main_code, int fault_segmentation, int fault_number)
        {
            string fault = null;
            if (fault_main_code == 0)
            {
                fault = "0";
            }
            else if (fault_main_code >= 1 && fault_main_code <= 20)
            {
                fault = appendFault(fault_main_code, fault_segmentation, fault_number, "A");
            }
            else if (fault_main_code >= 21 && fault_main_code <= 40)
            {
                fault = appendFault(fault_main_code - 20, fault_segmentation, fault_number, "b");
            }
            else if (fault_main_code >= 41 && fault_main_code <= 60)
            {
                fault = appendFault(fault_main_code - 40, fault_segmentation, fault_number, "C");
            }
            else if (fault_main_code >= 61 && fault_main_code <= 80)
            {
                fault = appendFault(fault_main_code - 60, fault_segmentation, fault_number, "E");
            }
            else if (fault_main_code >= 80 && fault_main_code <= 100)
            {
                // Code 80 matches the E band first, as position 20, so this branch only receives
                // 81-100.
                fault = appendFault(fault_main_code - 80, fault_segmentation, fault_number, "F");
            }
            else if (fault_main_code >= 101 && fault_main_code <= 120)
            {
                fault = appendFault(fault_main_code - 100, fault_segmentation, fault_number, "H");
            }
            else if (fault_main_code >= 121 && fault_main_code <= 140)
            {
                fault = appendFault(fault_main_code - 120, fault_segmentation, fault_number, "L");
            }
            else if (fault_main_code >= 141 && fault_main_code <= 160)
            {
                fault = appendFault(fault_main_code - 140, fault_segmentation, fault_number, "J");
            }
            else if (fault_main_code >= 161 && fault_main_code <= 180)
            {
                fault = appendFault(fault_main_code - 160, fault_segmentation, fault_number, "n");
            }
            else if (fault_main_code >= 181 && fault_main_code <= 200)
            {
                fault = appendFault(fault_main_code - 180, fault_segmentation, fault_number, "P");
            }
            else if (fault_main_code >= 201 && fault_main_code <= 220)
            {
                fault = appendFault(fault_main_code - 200, fault_segmentation, fault_number, "r");
            }
            else if (fault_main_code >= 221 && fault_main_code <= 240)
            {
                fault = appendFault(fault_main_code - 220, fault_segmentation, fault_number, "t");
            }
            else if (fault_main_code >= 241 && fault_main_code <= 260)
            {
                fault = appendFault(fault_main_code - 240, fault_segmentation, fault_number, "U");
            }
            return fault;
        }

        /// <summary>
        /// Builds number, then prefix, then main-code symbol, then segmentation, dropping the
        /// number and the segmentation when they are 0. For example, (3, 0, 0, "b") gives b2.
        /// Appending to the initial null string starts from empty text.
        /// </summary>
        private static string appendFault(int fault_main_code, int fault_segmentation, int fault_number, string prefix)
        {
            string fault = null;
            if (fault_number > 0)
            {
                fault = fault_number.ToString();
            }
            fault += (prefix + get_fault_main_code(fault_main_code));
            if (fault_segmentation > 0)
            {
                fault += fault_segmentation.ToString();
            }
            return fault;
        }

        /// <summary>
        /// Positions 1-16 become one uppercase hex digit of the position minus one (1 gives 0, 11
        /// gives A, 16 gives F). Positions 17-20 become H, L, P and U, and anything else returns
        /// null.
        /// </summary>
        private static string get_fault_main_code(int fault_main_code)
        {
            string str = null;
            if (fault_main_code >= 1 && fault_main_code <= 16)
            {
                str = Convert.ToString(fault_main_code - 1, 16).ToUpper();
            }
            switch (fault_main_code)
            {
                case 17:
                    str = "H";
                    break;
                case 18:
                    str = "L";
                    break;
                case 19:
                    str = "P";
                    break;
                case 20:
                    str = "U";
                    break;
                default:
                    break;
            }
            return str;
        }
    }
}
