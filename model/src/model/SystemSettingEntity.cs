/*
 * Holds one stored settings record keyed by Uid: language and unit codes, refresh and polling
 * intervals, serial and socket connection details, export switches, Modbus addresses, SN-check
 * options and config-file UIDs. Some setters raise a change notification through BaseViewModel and
 * others store silently, so a bound view refreshes only for the notifying ones. The language,
 * unit, serial port, parity, stop bits, socket fields, Modbus port and baud rate and the config
 * UIDs all change without notice. Every value is stored unchecked.
 */
using System;
using System.IO.Ports;

using backend.ViewModel;

namespace model
{
    public class SystemSettingEntity : BaseViewModel
    {

        /// <summary>
        /// An auto-property with no notification; it is 0 until assigned.
        /// </summary>
        public int Uid { get; set; }


        /// <summary>
        /// Language and unit are plain integers here rather than the enums SystemEntity uses.
        /// Nothing in this class converts or range-checks them, so any int is kept.
        /// </summary>
        private int language;
        public Int32 Language
        {
            get { return language; }
            set
            {
                language = value;
            }
        }

        private int unit;
        public Int32 Unit
        {
            get { return unit; }
            set
            {
                unit = value;
            }
        }

        private int refreshDataTime;
        public Int32 RefreshDataTime
        {
            get { return refreshDataTime; }
            set
            {
                refreshDataTime = value;
            }
        }

        private bool pollTheIntermediateVariable;

        /// <summary>
        /// 是否輪詢中間變量
        /// </summary>
        public bool PollTheIntermediateVariable
        {
            get { return pollTheIntermediateVariable; }
            set
            {
                pollTheIntermediateVariable = value;
                // Each OnPropertyChanged call passes the property name as a string literal.
                // Renaming a property without updating its literal leaves bound views listening
                // for a name that no longer fires.
                OnPropertyChanged("PollTheIntermediateVariable");
            }
        }


        private string faultExprotPath;
        public string FaultExprotPath
        {
            get => faultExprotPath;
            set { faultExprotPath = value; }
        }

        /// <summary>
        /// 當前連接設備的串口號
        /// </summary>
        private string serialPortName;
        public string SerialPortName
        {
            get => serialPortName;
            set => serialPortName = value;
        }

        /// <summary>
        /// 串口宩-奇偶校驗
        /// </summary>
        private Parity serialParity;
        /// <summary>
        /// default(Parity) is Parity.None, so an unset record carries no parity, the same as
        /// SystemEntity's default.
        /// </summary>
        public Parity SerialParity
        {
            get => serialParity;
            set => serialParity = value;
        }

        /// <summary>
        /// 串口疝-停止寿
        /// </summary>
        private StopBits serialStopBits;
        /// <summary>
        /// default(StopBits) is StopBits.None, not the StopBits.One used in SystemEntity.
        /// System.IO.Ports.SerialPort rejects StopBits.None with ArgumentOutOfRangeException, so
        /// this value must be set before it is applied to a port.
        /// </summary>
        public StopBits SerialStopBits
        {
            get => serialStopBits;
            set => serialStopBits = value;
        }

        /// <summary>
        /// 連接軟体主机方式(Service/Client)
        /// </summary>
        private String socketServiceHost;
        public String SocketServiceHost
        {
            get => socketServiceHost;
            set => socketServiceHost = value;
        }

        /// <summary>
        /// Socket端口號
        /// </summary>
        private int socketServicePort;
        public int SocketServicePort
        {
            get => socketServicePort;
            set => socketServicePort = value;
        }


        /// <summary>
        /// Set to 0 explicitly, the same as the int default; autoExportTime below is handled the
        /// same way.
        /// </summary>
        private int pollingCycleTime = 0;
        /// <summary>
        /// 定時輪詢週期(單位：分鐘)
        /// </summary>
        public int PollingCycleTime
        {
            get => pollingCycleTime;
            set
            {
                pollingCycleTime = value;
                OnPropertyChanged("PollingCycleTime");
            }
        }

        private int autoExportTime = 0;
        /// <summary>
        /// 自動導出間隔時間（単位：分钟）
        /// </summary>
        public int AutoExportTime
        {
            get => autoExportTime;
            set
            {
                autoExportTime = value;
                OnPropertyChanged("AutoExportTime");
            }
        }

        /// <summary>
        /// 定時數據導出功能開關
        /// </summary>
        private int autoExportSwitch;
        /// <summary>
        /// Stored as an int rather than a bool, so values other than 0 and 1 are accepted and kept.
        /// </summary>
        public int AutoExportSwitch
        {
            get => autoExportSwitch;
            set
            {
                autoExportSwitch = value;
                OnPropertyChanged("AutoExportSwitch");
            }
        }

        /// <summary>
        /// 曲線分段
        /// </summary>
        private int curveSubsection;
        public int CurveSubsection
        {
            get => curveSubsection;
            set
            {
                curveSubsection = value;
                OnPropertyChanged("CurveSubsection");
            }
        }

        #region Modbus
        /// <summary>
        /// 寄存器起始地址，默认为0
        /// </summary>
        private int registerAddressBit;
        public int RegisterAddressBit
        {
            get => registerAddressBit;
            set
            {
                registerAddressBit = value;
                OnPropertyChanged("RegisterAddressBit");
            }
        }

        /// <summary>
        /// 線圈起始地址，默认为0
        /// </summary>
        private int coilAddressBit;
        public int CoilAddressBit
        {
            get => coilAddressBit;
            set
            {
                coilAddressBit = value;
                OnPropertyChanged("CoilAddressBit");
            }
        }
        #endregion

        /// <summary>
        /// 主動上報雲
        /// 0默認上報 1不上報
        /// </summary>
        private int reportToCloud;
        /// <summary>
        /// This is an int here, while SystemEntity.ReportToCloud is a bool; nothing in this class
        /// maps one to the other.
        /// </summary>
        public int ReportToCloud
        {
            get => reportToCloud;
            set
            {
                reportToCloud = value;
                OnPropertyChanged("ReportToCloud");
            }
        }

        /// <summary>
        /// 数据导出-按页导出
        /// </summary>
        private int varDataExportByPage;
        public int VarDataExportByPage
        {
            get => varDataExportByPage;
            set
            {
                varDataExportByPage = value;
                OnPropertyChanged("VarDataExportByPage");
            }
        }

        /// <summary>
        /// 数据导出-全部
        /// </summary>
        private int varDataExportAll;
        public int VarDataExportAll
        {
            get => varDataExportAll;
            set
            {
                varDataExportAll = value;
                OnPropertyChanged("VarDataExportAll");
            }
        }

        /// <summary>
        /// 變量表配置文件Uid
        /// </summary>
        private string varConfigFilesUid;
        public string VarConfigFilesUid
        {
            get => varConfigFilesUid;
            set => varConfigFilesUid = value;
        }

        /// <summary>
        /// 拓展功能表配置文件Uid
        /// </summary>
        private string expConfigFilesUid;
        public string ExpConfigFilesUid
        {
            get => expConfigFilesUid;
            set => expConfigFilesUid = value;
        }



        private string socketServiceHostName;
        /// <summary>
        /// SocketServiceHostName is stored separately from SocketServiceHost, and nothing ties one
        /// to the other.
        /// </summary>
        public String SocketServiceHostName
        {
            get => socketServiceHostName;
            set => socketServiceHostName = value;
        }


        /// <summary>
        /// 是否啟用 SN 碼校驗
        /// </summary>
        private int uutVerify;
        /// <summary>
        /// An int like AutoExportSwitch. UUTVerifyContent is stored independently and is not
        /// cleared when this value changes.
        /// </summary>
        public int UUTVerify
        {
            get => uutVerify;
            set
            {
                uutVerify = value;
                OnPropertyChanged("UUTVerify");
            }
        }

        private string uutVerifyContent;
        public string UUTVerifyContent
        {
            get => uutVerifyContent;
            set
            {
                uutVerifyContent = value;
                OnPropertyChanged("UUTVerifyContent");
            }
        }

        /// <summary>
        /// Modbus rtu 通信端口
        /// </summary>
        private string portName_Rtu;
        public string PortName_Rtu
        {
            get => portName_Rtu;
            set => portName_Rtu = value;
        }

        /// <summary>
        /// modbus通信波特率
        /// </summary>
        private int baudRate_Rtu;
        /// <summary>
        /// This field has no initializer, so an unset record holds 0 baud, unlike SystemEntity's
        /// 19200.
        /// </summary>
        public int BaudRate_Rtu
        {
            get => baudRate_Rtu;
            set => baudRate_Rtu = value;
        }

        /// <summary>
        /// 自动检测命令轮询
        /// </summary>
        private bool autoCheckCommandPoll;
        public bool AutoCheckCommandPoll 
        {
            get => autoCheckCommandPoll;
            set
            {
                autoCheckCommandPoll = value;
                OnPropertyChanged("AutoCheckCommandPoll");
            }
        }


        /// <summary>
        /// 一次性获取所有所有变量显示命令超时时间(单位:秒)
        /// </summary>
        private int collectAllCommandIntervals;
        /// <summary>
        /// This value is in seconds, while SerialTimeOut below is in milliseconds. Mixing them up
        /// shifts the delay by a factor of 1000: for example, 3 seconds read as milliseconds
        /// becomes 3 ms.
        /// </summary>
        public int CollectAllCommandIntervals
        {
            get => collectAllCommandIntervals;
            set 
            {
                collectAllCommandIntervals = value;
                OnPropertyChanged("CollectAllCommandIntervals");
            }
        }

        /// <summary>
        /// 串口运行超时时间(单位:毫秒)
        /// </summary>
        private int serialTimeOut;
        public int SerialTimeOut
        {
            get => serialTimeOut;
            set
            {
                serialTimeOut = value;
                OnPropertyChanged("SerialTimeOut");
            }
        }

        /// <summary>
        /// 輪詢週期
        /// </summary>
        private int pollingCycles;
        /// <summary>
        /// Notifies like PollingCycleTime, but the two are separate values and nothing here keeps
        /// them consistent.
        /// </summary>
        public int PollingCycles
        {
            get => pollingCycles;
            set
            {
                pollingCycles = value;
                OnPropertyChanged("PollingCycles");
            }
        }
    }
}
