/*
 * Maps protocol command identifiers to groups and to command bytes, in two forms. Raw command
 * bytes are compared for equality against CommandConstants. String keys are tested by substring
 * match against the key_ constants. The predicates sort bytes and keys into Odu and Idu control or
 * query groups, and GetCMDFromKey turns a key into its byte by walking an ordered chain of
 * substring checks. The class holds no state, so its methods can be called in any order; every key
 * method dereferences its argument, so a null key throws NullReferenceException.
 */
using constant;
using model;
using System;

namespace helper
{
    /// <summary>
    /// 命令检查帮助类
    /// </summary>
    public class CommandCheckHelper
    {
        /// <summary>
        /// 判断CMD是否为Odu控制命令
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static bool IsOduControllCMD(byte cmd)
        {
            // Exact byte comparison: only cmd_73 and cmd_74 count as Odu control, and every other
            // byte returns false, including query bytes such as cmd_70.
            return cmd == CommandConstants.cmd_73 || cmd == CommandConstants.cmd_74;
        }
        /// <summary>
        /// 判断CMD是否为Idu控制命令
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static bool IsIduControllCMD(byte cmd)
        {
            // Same exact test for the Idu pair cmd_23 and cmd_24, which pair with key_23 and
            // key_24 in IsIduControllKey.
            return (cmd == CommandConstants.cmd_23 || cmd == CommandConstants.cmd_24);
        }

        /// <summary>
        /// 判断Key是否为Odu控制命令
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool IsOduControllKey(string key)
        {
            // This is a substring test, not equality, so any longer key that embeds key_73 or
            // key_74 also counts as Odu control.
            return (key.Contains(CommandConstants.key_73) || key.Contains(CommandConstants.key_74));
        }
        /// <summary>
        /// 判断Key是否为Idu控制命令
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool IsIduControllKey(string key)
        {
            // Substring test on key_23 or key_24; GetCMDFromKey also checks key_23 before key_24,
            // so a key holding both maps to cmd_23.
            return (key.Contains(CommandConstants.key_23) || key.Contains(CommandConstants.key_24));
        }
        /// <summary>
        /// 判断Key是否为Odu查询命令
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool IsOduQueryKey(string key)
        {
            // These are seven Odu query keys, and GetCMDFromKey covers the same seven. A key
            // passing here maps there to one of cmd_70, cmd_71, cmd_75, cmd_76, cmd_7A, cmd_7E or
            // cmd_7F, unless an earlier branch there matches first.
            return key.Contains(CommandConstants.key_70) ||
                   key.Contains(CommandConstants.key_71) ||
                   key.Contains(CommandConstants.key_75) ||
                   key.Contains(CommandConstants.key_76) ||
                   key.Contains(CommandConstants.key_7A) ||
                   key.Contains(CommandConstants.key_7E) ||
                   key.Contains(CommandConstants.key_7F);
        }
        /// <summary>
        /// 判断Key是否为Idu查询命令
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool IsIduQueryKey(string key)
        {
            // These are five Idu query keys. key_1F and key_2D are not among them, so a key mapped
            // to cmd_1F or cmd_2D counts here only if it also contains one of these five.
            return key.Contains(CommandConstants.key_20) ||
                   key.Contains(CommandConstants.key_2A) ||
                   key.Contains(CommandConstants.key_2B) ||
                   key.Contains(CommandConstants.key_2E) ||
                   key.Contains(CommandConstants.key_2F);
        }
        /// <summary>
        /// 根据key获取CMD
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static byte GetCMDFromKey(string key)
        {
            // The first matching branch wins, so when a key contains more than one key_ constant,
            // the order of this chain decides the byte. For example, key_1F is tested before
            // everything else, and key_2B only after key_2F. Moving a branch can change results
            // for such keys.
            if (key.Contains(CommandConstants.key_1F))
            {
                return CommandConstants.cmd_1F;
            }
            else if (key.Contains(CommandConstants.key_2D))
            {
                return CommandConstants.cmd_2D;
            }
            else if (key.Contains(CommandConstants.key_23))
            {
                return CommandConstants.cmd_23;
            }
            else if (key.Contains(CommandConstants.key_24))
            {
                return CommandConstants.cmd_24;
            }
            else if (key.Contains(CommandConstants.key_73))
            {
                return CommandConstants.cmd_73;
            }
            else if (key.Contains(CommandConstants.key_74))
            {
                return CommandConstants.cmd_74;
            }
            else if (key.Contains(CommandConstants.key_70))
            {
                return CommandConstants.cmd_70;
            }
            else if (key.Contains(CommandConstants.key_71))
            {
                return CommandConstants.cmd_71;
            }
            else if (key.Contains(CommandConstants.key_75))
            {
                return CommandConstants.cmd_75;
            }
            else if (key.Contains(CommandConstants.key_76))
            {
                return CommandConstants.cmd_76;
            }
            else if (key.Contains(CommandConstants.key_7A))
            {
                return CommandConstants.cmd_7A;
            }
            else if (key.Contains(CommandConstants.key_7E))
            {
                return CommandConstants.cmd_7E;
            }
            else if (key.Contains(CommandConstants.key_7F))
            {
                return CommandConstants.cmd_7F;
            }
            else if (key.Contains(CommandConstants.key_20))
            {
                return CommandConstants.cmd_20;
            }
            else if (key.Contains(CommandConstants.key_2A))
            {
                return CommandConstants.cmd_2A;
            }
            else if (key.Contains(CommandConstants.key_2E))
            {
                return CommandConstants.cmd_2E;
            }
            else if (key.Contains(CommandConstants.key_2F))
            {
                return CommandConstants.cmd_2F;
            }
            else if (key.Contains(CommandConstants.key_2B))
            {
                return CommandConstants.cmd_2B;
            }
            else if (key.Contains(CommandConstants.key_C3))
            {
                return CommandConstants.cmd_C3;
            }
            else if (key.Contains(CommandConstants.key_CA))
            {
                return CommandConstants.cmd_CA;
            }
            else if (key.Contains(CommandConstants.key_CB))
            {
                return CommandConstants.cmd_CB;
            }
            else if (key.Contains(CommandConstants.key_CC))
            {
                return CommandConstants.cmd_CC;
            }
            else if (key.Contains(CommandConstants.key_CD))
            {
                return CommandConstants.cmd_CD;
            }
            else if (key.Contains(CommandConstants.key_CE))
            {
                return CommandConstants.cmd_CE;
            }
            else if (key.Contains(CommandConstants.key_B0))
            {
                return CommandConstants.cmd_B0;
            }
            else if (key.Contains(CommandConstants.key_B1))
            {
                return CommandConstants.cmd_B1;
            }
            else if (key.Contains(CommandConstants.key_B2))
            {
                return CommandConstants.cmd_B2;
            }
            else if (key.Contains(CommandConstants.key_B3))
            {
                return CommandConstants.cmd_B3;
            }
            else if (key.Contains(CommandConstants.key_B4))
            {
                return CommandConstants.cmd_B4;
            }
            else if (key.Contains(CommandConstants.key_B5))
            {
                return CommandConstants.cmd_B5;
            }
            else if (key.Contains(CommandConstants.key_B6))
            {
                return CommandConstants.cmd_B6;
            }
            else if (key.Contains(CommandConstants.key_B7))
            {
                return CommandConstants.cmd_B7;
            }
            else if (key.Contains(CommandConstants.key_B8))
            {
                return CommandConstants.cmd_B8;
            }
            else if (key.Contains(CommandConstants.key_B9))
            {
                return CommandConstants.cmd_B9;
            }
            else if (key.Contains(CommandConstants.key_BA))
            {
                return CommandConstants.cmd_BA;
            }
            else if (key.Contains(CommandConstants.key_BB))
            {
                return CommandConstants.cmd_BB;
            }
            else if (key.Contains(CommandConstants.key_E2))
            {
                return CommandConstants.cmd_E2;
            }
            else if (key.Contains(CommandConstants.key_EE))
            {
                return CommandConstants.cmd_EE;
            }
            else if (key.Contains(CommandConstants.key_AF))
            {
                return CommandConstants.cmd_AF;
            }
            else if (key.Contains(CommandConstants.key_F0))
            {
                return CommandConstants.cmd_F0;
            }
            else if (key.Equals("ED") || key.Equals("ED_1"))
            {
                // Unlike every branch above, this one is an exact match, so only "ED" or "ED_1"
                // yield 0xED and a longer key that merely contains ED falls through. Anything
                // matching no branch gets 0x00 below.
                return 0xED;
            }
            else
                return 0x00;
        }
    }
}
