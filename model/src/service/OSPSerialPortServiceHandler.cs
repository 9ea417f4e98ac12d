/*
 * Implements the OSP serial-port handler. Send writes a prepared command frame to the inherited
 * port. ReceivedResponse reads whatever bytes are waiting and assembles them into frames that
 * begin with 0x7F and carry a length byte after a 0x7F 0x16 pair, passing each finished frame
 * through BuildCommandResponse into receiveQueue. The buffers, counters and queue are inherited
 * fields kept across calls, so one frame can span several reads.
 */
using backend.dal;
using helper;
using log4net;
using System;
using System.IO.Ports;
using static backend.service.SerialPortServiceBaseImpl;

namespace service
{
    /// <summary>
    /// OSP协议处理器
    /// </summary>
    public class OSPSerialPortServiceHandler : backend.service.SerialPortServiceBaseImpl
    {
        private static OSPSerialPortServiceHandler instance;
        /// <summary>
        /// Created on the first read of Instance and reused afterwards; the constructor is public,
        /// so other instances can still exist.
        /// </summary>
        public static OSPSerialPortServiceHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OSPSerialPortServiceHandler();
                }
                return instance;
            }
        }
        static readonly ILog log = LogManager.GetLogger("CROSerialPortServiceHandler");
        public OSPSerialPortServiceHandler() { }
        /// <summary>
        /// OSP发送
        /// </summary>
        public void Send(byte[] commandMessage)
        {
            try
            {
                // Write errors are swallowed, so a caller gets no sign that the frame was not
                // sent.
                serialPort.Write(commandMessage, 0, commandMessage.Length);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 接受响应
        /// </summary>
        public override void ReceivedResponse(SerialPort serialPort)
        {
            try
            {
                if (serialPort != null)
                {
                    //清空原缓存数据
                    Array.Clear(raw_buffer, 0, raw_buffer.Length);
                    //接受缓冲区数据
                    receive_raw_length = serialPort.Read(raw_buffer, 0, this.serialPort.BytesToRead);
                    //判断是否读取到数据
                    if (receive_raw_length <= 0) return;
                    for (int i = 0; i < receive_raw_length; i++)
                    {
                        //将byte数组缓冲区数据赋值给接受缓冲区
                        receive_buffer[receive_length++] = raw_buffer[i];
                        //防止溢出处理
                        if (receive_length > 1024)
                        {
                            Array.Clear(receive_buffer, 0, receive_buffer.Length);
                            receive_length = 0;
                            // Past 1024 bytes, everything collected is dropped and the rest of
                            // this read is skipped rather than carried over.
                            break;
                        }
                        //OSP包头检查
                        if ((receive_length > 0 && receive_buffer[0] != 0x7f))
                        {
                            //清空原缓存数据
                            Array.Clear(receive_buffer, 0, receive_buffer.Length);
                            // Until a 0x7F sits at index 0, each byte is discarded as soon as it
                            // arrives, so collection restarts at the next header byte.
                            receive_length = 0;
                        }
                        //读取最大长度
                        else if (receive_length > 2 && receive_buffer[receive_length - 3] == 0x7F && receive_buffer[receive_length - 2] == 0x16)
                        {
                            // The low seven bits of the byte after 0x7F 0x16 give the payload
                            // size, and five more bytes make the whole frame. For example, 7F 16
                            // 85 gives 0x85 & 0x7F = 5, so the frame ends at 10 bytes.
                            int length = receive_buffer[receive_length - 1] & 0x7F;
                            receive_length_max = length + 5;
                        }
                        //读取数据达到最大长度
                        else if (receive_length == receive_length_max)
                        {//接收一帧数据
                            log.DebugFormat(receiveQueue.Count + " RX is {0}", BitConverter.ToString(receive_buffer, 0, receive_length).Replace("-", " ").ToUpper());
                            Console.WriteLine(string.Format("{0}：{1} RX is {2}", DateTime.Now.ToString("HH:mm:ss:fff"), receiveQueue.Count, BitConverter.ToString(receive_buffer, 0, receive_length).Replace("-", " ").ToUpper()));
                            //复制数据
                            byte[] receiveMessage = new byte[receive_length_max];
                            // The copy is exactly receive_length_max bytes long, because this
                            // branch runs only when receive_length equals that value.
                            Array.Copy(receive_buffer, 0, receiveMessage, 0, receive_length);
                            receiveQueue.Enqueue(BuildCommandResponse(receiveMessage));
                            //清空缓冲区
                            Array.Copy(receive_buffer, receive_length, receive_buffer, 0, receive_buffer.Length - receive_length);
                            receive_length = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Read bytes from serial port failed.", ex);
            }
        }
    }
}
