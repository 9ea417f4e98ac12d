using model;

namespace backend.model.SocketModel
{
    /// <summary>
    /// Identifies a monitored device by its serial port, protocol version and system address.
    /// </summary>
    public class MonitorDeviceInfoEntity
    {
        /// <summary>
        /// 串口
        /// </summary>
        public string SerialPortName { get; set; }
        /// <summary>
        /// 协议版本
        /// </summary>
        public ProtocolVersionEnum ProtocolVersion { get; set; }

      
        /// <summary>
        /// 监视ID
        /// </summary>
        public int SystemAddress { get; set; }
    }
}
