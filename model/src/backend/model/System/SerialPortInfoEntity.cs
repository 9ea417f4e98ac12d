/*
 * Bindable serial-port settings: a main port, a monitor port and an RTU port with their baud
 * rates, plus stop bits, parity, data bits, counts and a protocol version. Both port names default
 * to "Auto". The main link defaults to 4800 baud with one stop bit and no parity. The RTU link
 * defaults to an empty port name at 19200 baud. Properties with a backing field raise
 * PropertyChanged, except FinallyTag.
 */
using backend.ViewModel;
using model;
using System.IO.Ports;

namespace backend.model.System
{
    /// <summary>
    /// 串口信息实体
    /// </summary>
    public class SerialPortInfoEntity : BaseViewModel
    {

        private string portName = "Auto";

        public string PortName
        {
            get { return portName; }
            set { portName = value; OnPropertyChanged("PortName"); }
        }

        private int baudRate = 4800;

        public int BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; OnPropertyChanged("BaudRate"); }
        }

        private StopBits stopBits = StopBits.One;

        public StopBits StopBits
        {
            get { return stopBits; }
            set { stopBits = value; OnPropertyChanged("StopBits"); }
        }

        private Parity parity = Parity.None;

        /// <summary>
        /// 校验位
        /// </summary>
        public Parity Parity
        {
            get { return parity; }
            set { parity = value; OnPropertyChanged("Parity"); }
        }

        private string monitorPortName = "Auto";
        /// <summary>
        /// 监视设备串口名称
        /// </summary>
        public string MonitorPortName
        {
            get { return monitorPortName; }
            set { monitorPortName = value; OnPropertyChanged("MonitorPortName"); }
        }

        /// <summary>
        /// DataBits, RegisterNum, CoilNum and ProtocolVersion are plain auto-properties with no
        /// notification; the three ints start at 0.
        /// </summary>
        public int DataBits { get; set; }

        public int RegisterNum { get; set; }

        public int CoilNum { get; set; }

        /// <summary>
        /// 终端上报协议版本
        /// </summary>
        public ProtocolVersionEnum ProtocolVersion { get; set; }

        private int finallyTag;

        public int FinallyTag
        {
            get { return finallyTag; }
            set { finallyTag = value; }
        }


        private string portName_Rtu = "";
        /// <summary>
        /// 485通讯使用的串口号
        /// </summary>
        public string PortName_Rtu
        {
            get { return portName_Rtu; }
            set { portName_Rtu = value; OnPropertyChanged("PortName_Rtu"); }
        }

        private int baudRate_Rtu = 19200;
        /// <summary>
        /// 485通讯波特率
        /// </summary>
        public int BaudRate_Rtu
        {
            get { return baudRate_Rtu; }
            set { baudRate_Rtu = value; OnPropertyChanged("BaudRate_Rtu"); }
        }


    }
}
