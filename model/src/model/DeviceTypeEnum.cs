namespace model
{
    /// <summary>
    /// 设备类型
    /// </summary>
    public enum DeviceTypeEnum
    {
        /// <summary>
        /// 外机
        /// </summary>
        ODU = 0,

        /// <summary>
        /// 内机
        /// </summary>
        IDU = 1,
        /// <summary>
        /// 系统
        /// </summary>
       SYS=2,
        /// <summary>
        /// 变量
        /// </summary>
        VAR=3,

        /// <summary>
        /// Modbus is 4 and Modbus_TCP is 5; 6 to 9 are unused before EXP at 10, and COM sits apart
        /// at 99.
        /// </summary>
        Modbus = 4,

        Modbus_TCP = 5,
        /// <summary>
        /// 扩展外机
        /// </summary>
        EXP = 10,

        /// <summary>
        /// MS
        /// </summary>
        Ms = 11,
        
        /// <summary>
        /// ChoppingDevice
        /// </summary>
        ChoppingDevice = 12,
        /// <summary>
        /// 串口/数据源
        /// </summary>
        COM = 99
    }
}
