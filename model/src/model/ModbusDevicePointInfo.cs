/*
 * Describes one Modbus point to read or write, extending ParametersInfoEntity: slave id, register
 * address and optional bit, an optional factor and the function code, the connection target,
 * collect mode, fault code and formula, plus the current value. Value and CollectMode raise
 * OnPropertyChanged when set, so listeners see those changes, while the other setters store
 * silently. ParametersSlavedName is a read-only label computed from DeviceName, the slave id and
 * the inherited ParametersName.
 */
namespace model
{
    /// <summary>  
    /// ModbusDevicePointInfo
    /// </summary>    
    public class ModbusDevicePointInfo : ParametersInfoEntity
    {
        private string id;
        /// <summary>
        /// ID
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        private int slavedId;
        /// <summary>
        /// Modbus站ID
        /// </summary>
        public int SlavedId
        {
            get { return slavedId; }
            set { slavedId = value; }
        }
        private int registerAddress;
        /// <summary>
        /// 寄存器地址
        /// </summary>
        public int RegisterAddress
        {
            get { return registerAddress; }
            set { registerAddress = value; }
        }
        /// <summary>
        /// Nullable, so a point can leave the bit unset; the class does not check the bit's range.
        /// </summary>
        private int? registerAddressBit;
        /// <summary>
        /// 寄存器地址中的位
        /// </summary>
        public int? RegisterAddressBit
        {
            get { return registerAddressBit; }
            set { registerAddressBit = value; }
        }
        /// <summary>
        /// Factor is only stored; nothing in this class applies it to Value.
        /// </summary>
        private double? factor;
        /// <summary>
        /// 系数
        /// </summary>
        public double? Factor
        {
            get { return factor; }
            set { factor = value; }
        }
        private int functionCode;
        /// <summary>
        /// 功能码
        /// </summary>
        public int FunctionCode
        {
            get { return functionCode; }
            set { functionCode = value; }
        }
        private double? value;
        /// <summary>
        /// 值
        /// </summary>
        public double? Value
        {
            get { return value; }
            set
            {
                // The field is assigned before the notification, so a listener that reads Value in
                // its handler sees the new value.
                this.value = value;
                OnPropertyChanged("Value");
            }
        }
        private string parametersSlavedName;
        /// <summary>
        /// 参数名称和从站(在General中设置)
        /// </summary>
        public string ParametersSlavedName
        {
            get
            {
                // The label is rebuilt on every read and written into the field, so it follows the
                // current DeviceName, slave id and ParametersName. For example, DeviceName "PLC",
                // slave 3 and ParametersName "Temp" give "PLC-从站3-Temp", and a null DeviceName
                // gives "从站3-Temp".
                if (DeviceName != null)
                {
                    parametersSlavedName = string.Format("{0}-从站{1}-{2}", DeviceName, slavedId, ParametersName);
                }
                else
                {
                    parametersSlavedName = string.Format("从站{0}-{1}", slavedId, ParametersName);
                }
                return parametersSlavedName;
            }
        }
        private string ip;
        /// <summary>
        /// IP/地址,串口填：port 如串口COM4，则该字段填入4
        /// </summary>
        public string Ip
        {
            get { return ip; }
            set { ip = value; }
        }
        private int? port;
        /// <summary>
        /// TCP/UDP端口，串口波特率
        /// </summary>
        public int? Port
        {
            get { return port; }
            set { port = value; }
        }
        private string deviceName;
        /// <summary>
        /// 读取设备名称
        /// </summary>
        public string DeviceName
        {
            get { return deviceName; }
            set { deviceName = value; }
        }
        private int? collectMode;
        /// <summary>
        /// (0周期性读取)(1写)(2命令除外的所有命令(只读取),只取该设备对应的点位表) (3命令读取)(4命令写入)
        /// </summary>
        public int? CollectMode
        {
            get { return collectMode; }
            set
            {
                // As with Value, the new mode is stored before OnPropertyChanged runs.
                collectMode = value;
                OnPropertyChanged("CollectMode");
            }
        }
        private string errorCode;
        /// <summary>
        /// 故障代码
        /// </summary>
        public string ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }
        private string formula;
        /// <summary>
        /// 计算公式
        /// </summary>
        public string Formula
        {
            get { return formula; }
            set { formula = value; }
        }
    }
}
