using System;
using System.IO.Ports;
using model;
using util;


namespace service
{
    /// <summary>
    /// This interface covers two connection paths. OpenConnection/CloseConnection form one pair and
    /// OpenSerialPortRtu/CloseConnectionRtu form the other, so close with the call that matches the
    /// open.
    /// </summary>
    public interface SerialPortService
    {
        /// <summary>
        /// 打开机组通讯串口连接 支持 modbus协议
        /// </summary>
        /// <param name="serialPortConfig"></param>
        /// <param name="msg"></param>
        void OpenConnection(SerialPortConfig serialPortConfig, ref string msg, bool isModbus = false);

        /// <summary>
        /// 关闭机组通讯串口连接
        /// </summary>
        void CloseConnection();

        /// <summary>
        /// 打开机组通讯串口连接
        /// </summary>
        /// <param name="serialPortConfig"></param>
        /// <param name="msg"></param>
        bool OpenSerialPortRtu(SerialPortConfig serialPortConfig, ref string msg);

        /// <summary>
        /// 关闭机组通讯串口连接
        /// </summary>
        void CloseConnectionRtu();

        /// <summary>
        /// 向机组下发指令
        /// </summary>
        /// <param name="command"></param>
        void SendCommand(byte[] command, bool isControl = false);

        /// <summary>
        /// This overload sends a JSON command text instead of raw bytes and takes the same
        /// isControl flag.
        /// </summary>
        void SendCommand(string cmdJson, bool isControl = false);

        /// <summary>
        /// 收到的响应信息
        /// </summary>
        /// <returns></returns>
        CommandResponse GetCommandResponse();

        /// <summary>
        /// 清空机组发指令消息队列
        /// </summary>
        void DisposeSendQueue();

        /// <summary>
        /// 清空机组收消息队列
        /// </summary>
        void DisposeReceiveQueue();

        /// <summary>
        /// 设置发指令间隔
        /// </summary>
        /// <param name="time"></param>
        void SetDelay(int time);

        /// <summary>
        /// 外部构造CommandResponse对象后加入接收队列
        /// </summary>
        /// <param name="commandResponse"></param>
        void AddReceiveQueue(CommandResponse commandResponse);

        /// <summary>
        /// 串口连接状态事件
        /// </summary>
        event Action<string, bool> ConnectionStausAction;
        /// <summary>
        /// This exposes the underlying port object directly, so callers can use it without going
        /// through the send queue.
        /// </summary>
        SerialPort GetSerialPort();
        /// <summary>
        /// This is a second port, separate from the port that GetSerialPort returns.
        /// </summary>
        SerialPort GetMonitorSerialPort();
        /// <summary>
        /// This event carries a single text argument, unlike ConnectionStausAction, which also
        /// passes a bool.
        /// </summary>
        event Action<string> SerialPortMessageAction;
    }
}
