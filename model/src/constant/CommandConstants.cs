/*
 * Defines the command bytes of a device protocol and a string key for each. Two lookup tables are
 * built from those fields: cmd_dic turns a key into its byte, and cmdByteDic turns a byte back
 * into its key. String lists group keys, some carrying underscore suffixes or a prefix, by
 * controller kind and version. Every member is a public static field set when the class is first
 * used, and the dictionaries copy the field values at that moment.
 */
using System;
using System.Collections.Generic;

namespace constant
{
    public class CommandConstants
    {
        // Model Power Read
        public static byte cmd_1F = 0x1F;
        // Central Control Model
        public static byte cmd_2D = 0x2D;
        // ApplicationMode
        public static byte cmd_20 = 0x20;
        // Time Forced Operation Permission
        public static byte cmd_2A = 0x2A;
        // Control for HP
        public static byte cmd_2B = 0x2B;
        // Fan motor speed rotation
        public static byte cmd_2E = 0x2E;
        // Power On/Off
        public static byte cmd_2F = 0x2F;
        // Air discharge temperature setting start
        public static byte cmd_23 = 0x23;
        // Air discharge temperature setting end
        public static byte cmd_24 = 0x24;
        /// <summary>
        /// Keys mix lower and upper case, and the dictionaries compare strings case-sensitively, so
        /// "2f" resolves but "2F" does not; lookups must use the exact spelling given here.
        /// </summary>
        public static string key_1F = "1f";
        public static string key_2D = "2D";
        public static string key_20 = "20";
        public static string key_2A = "2a";
        public static string key_2B = "2B";
        public static string key_2E = "2e";
        public static string key_2F = "2f";
        public static string key_23 = "23";
        public static string key_24 = "24";
        /// <summary>
        /// 從Middleware發送的查詢命令
        /// </summary>
        public static byte cmd_70 = 0x70;
        // MW 溫度換算
        // Auto Control Permission
        public static byte cmd_71 = 0x71;
        // Retreve Alive
        public static byte cmd_75 = 0x75;
        // Setting Data Retreve (Compressor/EEV Control)
        public static byte cmd_76 = 0x76;
        // External Communication Status
        public static byte cmd_7A = 0x7A;
        /// <summary>
        /// cmd_7E and cmd_7F carry no description, but both are in the two lookup tables, under
        /// "7e" and "7f".
        /// </summary>
        public static byte cmd_7E = 0x7E;
        public static byte cmd_7F = 0x7F;
        // Operation Mode Report
        public static byte cmd_73 = 0x73;
        // Running Status Report
        public static byte cmd_74 = 0x74;

        public static string key_70 = "70";
        public static string key_71 = "71";
        public static string key_75 = "75";
        public static string key_76 = "76";
        public static string key_7A = "7a";
        public static string key_7E = "7e";
        public static string key_7F = "7f";
        public static string key_73 = "73";
        public static string key_74 = "74";

        /// <summary>
        /// 從IDU發送的查詢命令
        /// </summary>
        //Indoor unit head count
        public static byte cmd_C3 = 0xC3;
        //Setting Allow Temperature
        public static byte cmd_CA = 0xCA;
        // Function
        public static byte cmd_CB = 0xCB;
        //Outdoor electricity price unit value
        public static byte cmd_CC = 0xCC;
        //Refrigerant Risk Prevention
        public static byte cmd_CD = 0xCD;
        //Indoor Discharge Permit
        public static byte cmd_CE = 0xCE;

        /// <summary>
        /// These upper-case keys match the entries of iduControllKeysV6 exactly, which lets those
        /// entries be looked up in cmd_dic.
        /// </summary>
        public static string key_C3 = "C3";
        public static string key_CA = "CA";
        public static string key_CB = "CB";
        public static string key_CC = "CC";
        public static string key_CD = "CD";
        public static string key_CE = "CE";

        /// <summary>
        /// 從Middleware發送的查詢命令
        /// </summary>
        // OduController
        public static byte cmd_B0 = 0xB0;
        // OduController
        public static byte cmd_B1 = 0xB1;
        // OduController
        public static byte cmd_B2 = 0xB2;
        // OduController
        public static byte cmd_B3 = 0xB3;
        // OduController
        public static byte cmd_B4 = 0xB4;
        // OduController
        public static byte cmd_B5 = 0xB5;
        // OduController
        public static byte cmd_B6 = 0xB6;
        // OduController
        public static byte cmd_B7 = 0xB7;
        // CcController
        public static byte cmd_B8 = 0xB8;
        // CcController
        public static byte cmd_B9 = 0xB9;
        // CcController
        public static byte cmd_BA = 0xBA;
        // CcController
        public static byte cmd_BB = 0xBB;

        public static string key_B0 = "B0";
        public static string key_B1 = "B1";
        public static string key_B2 = "B2";
        public static string key_B3 = "B3";
        public static string key_B4 = "B4";
        public static string key_B5 = "B5";
        public static string key_B6 = "B6";
        public static string key_B7 = "B7";
        public static string key_B8 = "B8";
        public static string key_B9 = "B9";
        public static string key_BA = "BA";
        public static string key_BB = "BB";
        /// <summary>
        /// 從IDU發送的查詢命令
        /// </summary>
        //Silence Mode Status
        public static byte cmd_E2 = 0xE2;
        /// <summary>
        /// cmd_EE pairs with key_EE, and both E2 and EE are listed in oduControllKeysV6.
        /// </summary>
        public static byte cmd_EE = 0xEE;
        public static string key_E2 = "E2";
        public static string key_EE = "EE";
        /// <summary>
        /// 從IDU發送的查詢命令
        /// </summary>
        //Indoor machine height setting, air volume level, temperature compensation, EXV opening ratio
        public static string key_ED = "ED";
        /// <summary>
        /// 聯動命令
        /// </summary>
        // 探測請求
        public static byte cmd_41 = 0x41;// 這個是查詢設備是否存在的指令，不是查詢設備狀態的指令
        /// <summary>
        /// Neither lookup table lists the sub-command bytes, so they can only be reached through
        /// these fields, not through a key.
        /// </summary>
        public static byte sub_cmd_01 = 0x01;
        public static byte sub_cmd_02 = 0x02;
        public static byte sub_cmd_03 = 0x03;
        public static byte sub_cmd_04 = 0x04;
        public static byte sub_cmd_05 = 0x05;
        // 周圍牆的空氣清淨機命令，添加于1.2.6版本
        public static byte cmd_AF = 0xAF;
        /// <summary>
        /// 聯動命令
        /// </summary>
        // 探測請求6.0
        public static byte cmd_F0 = 0xF0;
        public static byte sub_cmd_07 = 0x07;
        // 聯動 1.2.5版本添加
        public static byte sub_cmd_09 = 0x14;
        public static byte sub_cmd_0D = 0x0D;
        // 只用7.0的耐候機空氣 2022-12
        public static byte sub_cmd_08 = 0x08;
        // OTA處理命令-當前是否可升級 EC版更新
        public static byte cmd_ED = 0xED;
        /// <summary>
        /// key_AF and key_F0 are the two entries of oduControllKeysV4, and both resolve in cmd_dic.
        /// </summary>
        public static string key_AF = "AF";
        public static string key_F0 = "F0";

        /// <summary>
        /// HeadCode and TailCode are outside both lookup tables.
        /// </summary>
        public static byte HeadCode = 0xaa;
        public static byte TailCode = 0X55;
        // 廣州MODBUS控制器的狀態碼 8.0
        public static List<string> oduControllKeysV8 = new List<string>
        {
                "73_0",
                "73_1",
                "74_0",
                "74_1",
                "2D",
                "2B_1",
                "2B_7",
                "2B_9"
        };
        /// <summary>
        /// Entries such as "23_0" join a command key to an underscore suffix, and "MS23_100" in the
        /// next list adds a prefix as well. Neither form is a key of cmd_dic as written.
        /// </summary>
        public static List<string> iduControllKeysV8 = new List<string>
        {
                "23_0",
                "23_1",
                "24_0",
                "24_1"
        };
        public static List<string> msControllKeysV8 = new List<string>
        {
                "MS23_100",
                "MS23_1"
        };
        // 廣州MODBUS控制器的狀態碼 6.0
        public static List<string> oduControllKeysV6 = new List<string>
        {
                "E2",
                "EE"
        };
        /// <summary>
        /// Every entry here is a bare key present in cmd_dic, so each one resolves directly to its
        /// command byte.
        /// </summary>
        public static List<string> iduControllKeysV6 = new List<string>
        {
                "C3",
                "CA",
                "CB",
                "CC",
                "CD",
                "CE",
                "B0",
                "B1",
                "B2",
                "B3",
                "B4",
                "B5",
                "B6",
                "B7",
                "B8",
                "B9",
                "BA",
                "BB"
        };
        // 廣州MODBUS控制器的狀態碼 FRM
        public static List<string> oduControllKeysFRM = new List<string>
        {
                "ED_1"
        };
        // 廣州MODBUS控制器的狀態碼 4.0
        public static List<string> oduControllKeysV4 = new List<string>
        {
                "AF",
                "F0"
        };
        /// <summary>
        /// Maps key to command byte for 40 pairs. It is filled once at type initialization, so
        /// assigning a cmd_ or key_ field later leaves it unchanged. A duplicate key would throw
        /// during initialization, making the whole class unusable. The indexer throws on an unknown
        /// key, and TryGetValue does not.
        /// </summary>
        public static Dictionary<string, Byte> cmd_dic = new Dictionary<string, Byte>
        {
                {key_2B, cmd_2B },
                {key_2D, cmd_2D },
                {key_20, cmd_20 },
                {key_2A, cmd_2A },
                {key_2E, cmd_2E },
                {key_2F, cmd_2F },
                {key_23, cmd_23 },
                {key_24, cmd_24 },
                {key_70, cmd_70 },
                {key_71, cmd_71 },
                {key_75, cmd_75 },
                {key_76, cmd_76 },
                {key_7A, cmd_7A },
                {key_7E, cmd_7E },
                {key_7F, cmd_7F },
                {key_73, cmd_73 },
                {key_74, cmd_74 },
                {key_C3, cmd_C3 },
                {key_CA, cmd_CA },
                {key_CB, cmd_CB },
                {key_CC, cmd_CC },
                {key_CD, cmd_CD },
                {key_CE, cmd_CE },
                {key_B0, cmd_B0 },
                {key_B1, cmd_B1 },
                {key_B2, cmd_B2 },
                {key_B3, cmd_B3 },
                {key_B4, cmd_B4 },
                {key_B5, cmd_B5 },
                {key_B6, cmd_B6 },
                {key_B7, cmd_B7 },
                {key_B8, cmd_B8 },
                {key_B9, cmd_B9 },
                {key_BA, cmd_BA },
                {key_BB, cmd_BB },
                {key_E2, cmd_E2 },
                {key_EE, cmd_EE },
                {key_ED, cmd_ED },
                {key_AF, cmd_AF },
                {key_F0, cmd_F0 }
        };
        /// <summary>
        /// Maps byte back to key for 39 pairs, the same as cmd_dic minus the ED pair. Each byte
        /// must appear only once, or initialization throws. The indexer throws on a byte that is
        /// not listed.
        /// </summary>
        public static Dictionary<byte, string> cmdByteDic = new Dictionary<byte, string>
        {
                {cmd_2D,key_2D },
                {cmd_20,key_20 },
                {cmd_2A,key_2A },
                {cmd_2E, key_2E },
                {cmd_2B, key_2B },
                {cmd_2F, key_2F },
                {cmd_23, key_23 },
                {cmd_24, key_24 },
                {cmd_70, key_70 },
                {cmd_71, key_71 },
                {cmd_75, key_75 },
                {cmd_76, key_76 },
                {cmd_7A, key_7A },
                {cmd_7E, key_7E },
                {cmd_7F, key_7F },
                {cmd_73, key_73 },
                {cmd_74, key_74 },
                {cmd_C3, key_C3 },
                {cmd_CA, key_CA },
                {cmd_CB, key_CB },
                {cmd_CC, key_CC },
                {cmd_CD, key_CD },
                {cmd_CE, key_CE },
                {cmd_B0, key_B0 },
                {cmd_B1, key_B1 },
                {cmd_B2, key_B2 },
                {cmd_B3, key_B3 },
                {cmd_B4, key_B4 },
                {cmd_B5, key_B5 },
                {cmd_B6, key_B6 },
                {cmd_B7, key_B7 },
                {cmd_B8, key_B8 },
                {cmd_B9, key_B9 },
                {cmd_BA, key_BA },
                {cmd_BB, key_BB },
                {cmd_E2, key_E2 },
                {cmd_EE, key_EE },
                {cmd_AF, key_AF },
                {cmd_F0, key_F0 }
        };
    }
}
