/*
 * Builds 17-byte command frames that start with 0xAA and end with a one-byte checksum followed by
 * 0x55. BuildQueryCommand requests a page with command byte 0xC0. WriteCommand and
 * BuildControlCommandFRM both build the 0xED write frame, which carries a 16-bit parameter address
 * and a 16-bit value, low byte first. The checksum is the two's complement of the sum of the
 * covered bytes, so those bytes plus the checksum total 0 modulo 256. Each method returns a
 * CommandRequest holding the buffer and its length.
 */
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace backend.helper
{
    /// <summary>
    /// FRM编码工具
    /// </summary>
    public class FRMEncoder 
    {
        private static ILog log = LogManager.GetLogger("FRMEncoder");

        public static CommandRequest BuildQueryCommand(byte page)
        {
            
            List<byte> lst = new List<byte> () 
            {
                0xAA, 0XC0, page, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            };
            // Only bytes 1 and 2 are summed, because the rest are zero. Page 1 sums to 0xC1, and
            // (0xC1 ^ 0xFF) + 1 gives checksum 0x3F. Page 0x40 sums to 0x100, which truncates to 0
            // and gives checksum 0.
            byte crcBytes = (byte)((((byte)(lst[1] + lst[2])) ^ 0xFF) + 1);
            lst.Add(crcBytes);
            lst.Add(0x55); 
            CommandRequest cr= new CommandRequest();
            cr.Buffer = lst.ToArray();
            cr.Buffer_len = lst.Count;
            return cr;
        }

       

        /// <summary>
        /// 构造写数据包命令
        /// </summary>
        /// <returns></returns>
        public static CommandRequest WriteCommand(int parameter,int value)
        {
            // Only the low 16 bits of parameter and value are sent, low byte first.
            List<byte> lst = new List<byte>()
            {
                0xAA, 0xED, 0xFF,(byte)(parameter & 0xFF),
                (byte)((parameter >> 8) & 0xFF),
                (byte)(value & 0xFF),
                (byte)((value >> 8) & 0xFF),
                0xFF, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
            };
            // Sums bytes 1-7 (0xED through the second 0xFF) modulo 256. Parameter 0x0102 with
            // value 3 sums to 0x2F1, which truncates to 0xF1 and gives checksum 0x0F.
            byte crcBytes = (byte)((((byte)(lst[1] + lst[2] + lst[3] + lst[4] + lst[5]+lst[6]+lst[7])) ^ 0xFF) + 1);
            lst.Add(crcBytes);
            lst.Add(0x55);
            CommandRequest cr = new CommandRequest();
            cr.Buffer = lst.ToArray();
            cr.Buffer_len = lst.Count;
            return cr;
        }

        /// <summary>
        /// 构造写数据包命令
        /// </summary>
        /// <returns></returns>
        public static CommandRequest BuildControlCommandFRM(string cmdKey,List<DeviceCommandParameterInformation> ControllerData_List)
        {try
            {
                /* 帧结构
                     字节数	内容(byte)	说明
                      1	    0xAA	  帧头
                      1	    0xED	  ACK
                      1	    0xFF	  备用
                      1	    参数地址	1字节参数地址(低)
                      1	    参数地址	1字节参数地址(高)
                      1	    数据值	1字节数值(低字节)
                      1	    数据值	1字节数值(高字节)
                      1	    0xFF	  备用
                      7	    0X00	  备用
                      1	    CRC	      校验和
                      1	    0x55	  帧尾
                 */
                byte[] cmdBuffer = new byte[17];
                int i = 0;
                // Only the first list entry is encoded. An empty list returns 17 zero bytes with
                // Buffer_len 17.
                if (ControllerData_List.Count > 0)
                {
                    //填充数据
                    cmdBuffer[i++] = 0xAA;
                    cmdBuffer[i++] = 0xED;
                    cmdBuffer[i++] = 0xFF;
                    cmdBuffer[i++] = (byte)(ControllerData_List[0].addr & 0xFF);
                    cmdBuffer[i++] = (byte)((ControllerData_List[0].addr>>8) & 0xFF);
                    cmdBuffer[i++] = (byte)(ControllerData_List[0].valueToSet & 0xFF);
                    cmdBuffer[i++] = (byte)((ControllerData_List[0].valueToSet>>8) & 0xFF);
                    cmdBuffer[i++] = 0xFF;
                    for (byte j = 0; j < 7; j++)
                    {
                        cmdBuffer[i++] = 0x00;
                    }

                    //校验
                    byte tmp = 0;
                    // The checksum covers bytes 1-7, as in WriteCommand, and the byte addition
                    // wraps modulo 256.
                    for (int j = 1; j < 8; j++)
                    {
                        tmp += cmdBuffer[j];
                    }

                    tmp = (byte)((tmp ^ 0xFF) + 1);
                    cmdBuffer[i++] = tmp;
                    cmdBuffer[i++] = 0x55;
                }
             
                CommandRequest cr = new CommandRequest();
                cr.Buffer = cmdBuffer;
                cr.Buffer_len = cmdBuffer.Length;
                return cr;


            }
            catch (Exception ex)
            {
                // A null list raises NullReferenceException at Count, and that exception is
                // rethrown here.
                throw ex;
            }
        }
    }
}
