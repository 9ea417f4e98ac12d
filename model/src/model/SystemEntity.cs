/*
 * Holds the program's working settings in memory: system and single-device addresses, language and
 * units, serial and Modbus RTU port parameters, authority level, protocol version, V6 series
 * choices, polling intervals and debug display size. It does not derive from BaseViewModel, so
 * setting a property raises no change notification. Every setter except OduSeriesV6 stores its
 * value unchecked. Defaults come from the field initializers, so a fresh instance already carries
 * serial settings of 4800 baud, one stop bit and no parity, and a poll timeout of 2000.
 */
using System;
using System.IO.Ports;
using System.Runtime.CompilerServices;

using backend.ViewModel;
using constant;

using util;
using model.enums.v6;

namespace model
{
    //基本选项加载实体
    public class SystemEntity
    {
        /// <summary>
        /// Starts at -1, not 0, and stays -1 until assigned; the three Single_ addresses below use
        /// the same starting value.
        /// </summary>
        private int _SystemAddress = -1;
        private LanguageEnum _Language = LanguageEnum.ZH;
        private UnitEnum _UnitEnum = UnitEnum.Metric;

        //是否轮询中间变量
        private bool _IsPollTheIntermediateVariable = false;

        //是否自动检测命令轮询
        private bool _IsAutoCheckVarCommadPoll = false;

        // 超時設置
        private int _PollTimeOut = 2000;

        // 所有變量顯示命令超時時間
        private int _PollAllVarCommandIntervals = 0;

        /// <summary>
        /// Stored in the units it was set in; the Frequency getter multiplies it by 1000 on the way
        /// out.
        /// </summary>
        private int _Frequenc = 5;
        /// <summary>
        /// Starts at the user authority level, with AuthorityProofOutTime left null until a time is
        /// assigned.
        /// </summary>
        private AuthorityType _Authority = AuthorityType.user;
        private DateTime? _AuthorityProofOutTime = null;
        private bool _IsZENBETECLink;
        private bool _IsSoftdog;
        private IduTypeEnum _IduType = IduTypeEnum.小多联新风机;
        /// <summary>
        /// Defaults to the text "Auto", while PracticalPortName starts empty, so the configured
        /// choice and the port actually in use are held apart.
        /// </summary>
        private string _PortName = "Auto";
        private string _PracticalPortName = string.Empty;
        private int _BaudRate = 4800;
        private StopBits _StopBits = StopBits.One;
        private Parity _Parity = Parity.None;
        private bool _Single_FunctionEnable;
        private bool _Single_AloneLinkIdu;
        private int _Single_SystemAddress = -1;
        private int _Single_OduAddress = -1;
        private int _Single_IduAddress = -1;
        /// <summary>
        /// V8 is the protocol version assumed until another is set.
        /// </summary>
        private ProtocolVersionEnum _ProtocolVersion = ProtocolVersionEnum.V8;
        private int _SystemRunMonitorTime = 0;

        /// <summary>
        /// Nullable so that no chosen series is distinct from every enum member; it is exposed
        /// below through an object-typed property.
        /// </summary>
        private OduSeriesV6Enum? _OduSeriesV6 = null;
        private int _V6SeriesVersions;
        private int _PollingCycleTime = 0;
        private int _CurveSubsection;
        private int _RegisterAddressBit;
        /// <summary>
        /// _CoilAddressBit is given 0 explicitly, while _RegisterAddressBit gets 0 from the int
        /// default, so both start at 0.
        /// </summary>
        private int _CoilAddressBit = 0;
        private bool _ReportToCloud;
        private string _MonitorPortName;
        private string _VarConfigFilesUid;
        private bool _RemoteDeviceDebug = false;
        private int _PollingCycles;

        // modbus 參數
        private string _PortName_RTU = "";
        /// <summary>
        /// The Modbus RTU defaults are an empty port name and 19200 baud, held separately from the
        /// 4800 baud of the main port.
        /// </summary>
        private int _BaudRate_RTU = 19200;
        private bool _ModbusRtuConnectState = false;
        /// <summary>
        /// _isContainModbus and _ModbusRtuConnectState both start false and are only stored here;
        /// nothing in this class links one to the other.
        /// </summary>
        private bool _isContainModbus = false;

        // debug顯示行數
        private int _Debug_show_rows = 100;


        public int SystemAddress
        {
            get { return _SystemAddress; }
            set
            {
                _SystemAddress = value;
            }
        }

        public LanguageEnum Language
        {
            get { return _Language; }
            set
            {
                _Language = value;
            }
        }

        public UnitEnum Unit
        {
            get { return _UnitEnum; }
            set { _UnitEnum = value; }
        }

        public int Frequency
        {
            // The getter and setter are asymmetric: the setter stores the raw number and the
            // getter returns it times 1000. The default 5 reads as 5000. Writing that read value
            // back stores 5000, and the next read gives 5000000. Values above 2147483 overflow int
            // when multiplied.
            get { return _Frequenc * 1000; }
            set { _Frequenc = value; }
        }

        public string PortName
        {
            get { return _PortName; }
            set { _PortName = value; }
        }

        /// <summary>
        /// 當前系統的串口
        /// </summary>
        public string PracticalPortName
        {
            get => _PracticalPortName;
            set => _PracticalPortName = value;
        }

        public int BaudRate
        {
            get { return _BaudRate; }
            set { _BaudRate = value; }
        }

        public StopBits StopBits
        {
            get => _StopBits;
            set { _StopBits = value; }
        }

        public Parity Parity
        {
            get => _Parity;
            set { _Parity = value; }
        }

        public DateTime? AuthorityProofOutTime
        {
            get { return _AuthorityProofOutTime; }
            set
            {
                _AuthorityProofOutTime = value;
            }
        }

        public AuthorityType Authority
        {
            get { return _Authority; }
            set
            {
                _Authority = value;
            }
        }

        public bool IsZENBETECLink
        {
            get { return _IsZENBETECLink; }
            set
            {
                _IsZENBETECLink = value;
            }
        }

        public bool IsSoftdog
        {
            get { return _IsSoftdog; }
            set { _IsSoftdog = value; }
        }

        public IduTypeEnum IduType
        {
            get { return _IduType; }
            set { _IduType = value; }
        }

        public bool Single_FunctionEnable
        {
            get { return _Single_FunctionEnable; }
            set { _Single_FunctionEnable = value; }
        }

        public bool Single_AloneLinkIdu
        {
            get { return _Single_AloneLinkIdu; }
            set { _Single_AloneLinkIdu = value; }
        }

        public int Single_SystemAddress
        {
            get { return _Single_SystemAddress; }
            set
            {
                _Single_SystemAddress = value;
            }
        }

        public int Single_OduAddress
        {
            get { return _Single_OduAddress; }
            set
            {
                _Single_OduAddress = value;
            }
        }

        public int Single_IduAddress
        {
            get { return _Single_IduAddress; }
            set
            {
                _Single_IduAddress = value;
            }
        }

        public ProtocolVersionEnum ProtocolVersion
        {
            get { return _ProtocolVersion; }
            set { _ProtocolVersion = value; }
        }

        /// <summary>
        /// 系統運行監控時長（單位分鐘）
        /// 默認0為不開啟
        /// </summary>
        public int SystemRunMonitorTime
        {
            get { return _SystemRunMonitorTime; }
            set { _SystemRunMonitorTime = value; }
        }
        #region 系統特殊變量

        /// <summary>
        /// V6 系列外機類型
        /// </summary>
        public object OduSeriesV6
        {
            // Returns the nullable field boxed, so readers get either null or a boxed
            // OduSeriesV6Enum.
            get { return _OduSeriesV6; }
            set
            {
                // IsEmpty is a util extension, and when it reports the value empty the series is
                // cleared. Otherwise the value is unboxed to OduSeriesV6Enum. That works for a
                // boxed enum value or its underlying integral type and throws InvalidCastException
                // for anything else, such as a string.
                if (value.IsEmpty())
                {
                    _OduSeriesV6 = null;
                }
                else
                    _OduSeriesV6 = (OduSeriesV6Enum)value;
            }
        }

        /// <summary>
        /// V6 系統版本  0 or 1, 用於變量表顯示    変数版本0:365   変数版本1:R410A/266
        /// 默認0
        /// </summary>
        public int V6SeriesVersions
        {
            get => _V6SeriesVersions;
            set
            {
                _V6SeriesVersions = value;
            }
        }
        #endregion

        #region 輪詢的中間變量
        public bool IsPollTheIntermediateVariable
        {
            get => _IsPollTheIntermediateVariable;
            set
            {
                _IsPollTheIntermediateVariable = value;
            }
        }

        /// <summary>
        /// 輪詢週期時間（分鐘）
        /// </summary>
        public int PollingCycleTime
        {
            get => _PollingCycleTime;
            set => _PollingCycleTime = value;
        }
        #endregion

        /// <summary>
        /// 曲線分段
        /// </summary>
        public int CurveSubsection
        {
            get => _CurveSubsection;
            set => _CurveSubsection = value;
        }


        #region Modbus

        /// <summary>
        /// 寄存器起始地址，默认为0
        /// </summary>
        public int RegisterAddressBit
        {
            get => _RegisterAddressBit;
            set => _RegisterAddressBit = value;
        }

        /// <summary>
        /// 線圈起始地址，默认为0
        /// </summary>
        public int CoilAddressBit
        {
            get => _CoilAddressBit;
            set => _CoilAddressBit = value;
        }
        #endregion

        #region 新風機
        public bool ReportToCloud
        {
            get => _ReportToCloud;
            set => _ReportToCloud = value;
        }
        /// <summary>
        /// 電源板串口
        /// </summary>
        public string MonitorPortName
        {
            get => _MonitorPortName;
            set => _MonitorPortName = value;
        }

        /// <summary>
        /// 新風機專用，當前的變量表UID
        /// </summary>
        public string VarConfigFilesUid
        {
            get => _VarConfigFilesUid;
            set => _VarConfigFilesUid = value;
        }
        #endregion

        #region 遠控器
        public bool RemoteDeviceDebug
        {
            get => _RemoteDeviceDebug;
            set => _RemoteDeviceDebug = value;
        }
        #endregion

        #region modbus
        public string PortName_RTU
        {
            get => _PortName_RTU;
            set => _PortName_RTU = value;
        }

        public int BaudRate_RTU
        {
            get => _BaudRate_RTU;
            set => _BaudRate_RTU = value;
        }

        /// <summary>
        /// Modbus Rtu 連接狀態
        /// </summary>
        public bool ModbusRtuConnectState
        {
            get => _ModbusRtuConnectState;
            set { _ModbusRtuConnectState = value; }
        }

        /// <summary>
        /// 包含 modbus 協議
        /// </summary>
        public bool IsContainModbus
        {
            get => _isContainModbus;
            set => _isContainModbus = value;
        }
        #endregion


        #region 基本參數設置

        /// <summary>
        /// 是否自动检测命令轮询
        /// </summary>
        public bool IsAutoCheckVarCommadPoll
        {
            get => _IsAutoCheckVarCommadPoll;
            set => _IsAutoCheckVarCommadPoll = value;
        }

        /// <summary>
        /// 串口超时
        /// </summary>
        public int PollTimeOut
        {
            // Holds 2000 until set; any int, including 0 or a negative value, is stored as is.
            get => _PollTimeOut;
            set => _PollTimeOut = value;
        }
        /// <summary>
        /// 从设备端获取所有变量显示命令超时时间
        /// </summary>
        public int PollAllVarCommandIntervals
        {
            get => _PollAllVarCommandIntervals;
            set => _PollAllVarCommandIntervals = value;
        }

        /// <summary>
        /// 調試顯示行數
        /// </summary>
        public int Debug_Show_Rows
        {
            // Starts at 100 rows, with no lower or upper bound applied.
            get => _Debug_show_rows;
            set => _Debug_show_rows = value;
        }

        /// <summary>
        /// 輪詢週期
        /// </summary>
        public int PollingCycles
        {
            get => _PollingCycles;
            set => _PollingCycles = value;
        }
        #endregion
    }
}
