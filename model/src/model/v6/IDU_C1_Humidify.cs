
/*
 * Holds the values of one humidifier record. These are the target and source address pairs, the
 * required capacity, and, for each of eight humidify units, its address, electric-heater state and
 * water state, plus software version, fault code, channel configuration, device type and matched
 * efficiency. Numeric members are nullable, so unset values stay null. The status members are
 * typed object, but every one of their setters casts the incoming value to
 * CommonEnum.CommonOpenEnum, so a reader gets a boxed enum back, never a raw number.
 */
namespace model.v6
{
    /// <summary>
    /// 《第一字节分类为0xc1 且子类为0x26（加湿机）》对应实体类
    /// </summary>
    public class IDU_C1_Humidify : BaseEntity
    {
        /// <summary>
        /// 目标设备低地址
        /// </summary>
        private int? target_low_address;
        /// <summary>
        /// 目标设备高地址
        /// </summary>
        private int? target_high_address;
        /// <summary>
        /// 源设备低地址
        /// </summary>
        private int? original_low_address;
        /// <summary>
        /// 源设备高地址
        /// </summary>
        private int? original_high_address;
        /// <summary>
        /// 所需能力
        /// </summary>
        private double? energyNeed;
        /// <summary>
        /// 加湿单元5的地址
        /// </summary>
        private int? humidify5Address;
        /// <summary>
        /// 加湿单元6的地址
        /// </summary>
        private int? humidify6Address;
        /// <summary>
        /// 加湿单元7的地址
        /// </summary>
        private int? humidify7Address;
        /// <summary>
        /// 加湿单元8的地址
        /// </summary>
        private int? humidify8Address;
        /// <summary>
        /// 电加热五状态
        /// </summary>
        private object ptc5Status;
        /// <summary>
        /// 电加热六状态
        /// </summary>
        private object ptc6Status;
        /// <summary>
        /// 电加热七状态
        /// </summary>
        private object ptc7Status;
        /// <summary>
        /// 电加热八状态
        /// </summary>
        private object ptc8Status;
        /// <summary>
        /// 当前是否有水
        /// </summary>
        private object waterOff5Status;
        /// <summary>
        /// 当前是否有水
        /// </summary>
        private object waterOff6Status;
        /// <summary>
        /// 当前是否有水
        /// </summary>
        private object waterOff7Status;
        /// <summary>
        /// 当前是否有水
        /// </summary>
        private object waterOff8Status;
        /// <summary>
        /// 加湿单元1的地址
        /// </summary>
        private int? humidify1Address;
        /// <summary>
        /// 加湿单元2的地址
        /// </summary>
        private int? humidify2Address;
        /// <summary>
        /// 加湿单元3的地址
        /// </summary>
        private int? humidify3Address;
        /// <summary>
        /// 加湿单元4的地址
        /// </summary>
        private int? humidify4Address;
        /// <summary>
        /// 电加热一状态
        /// </summary>
        private object ptc1Status;
        /// <summary>
        /// 电加热二状态
        /// </summary>
        private object ptc2Status;
        /// <summary>
        /// 电加热三状态
        /// </summary>
        private object ptc3Status;
        /// <summary>
        /// 电加热四状态
        /// </summary>
        private object ptc4Status;
        /// <summary>
        /// 当前是否有水
        /// </summary>
        private object waterOff1Status;
        /// <summary>
        /// 当前是否有水
        /// </summary>
        private object waterOff2Status;
        /// <summary>
        /// 当前是否有水
        /// </summary>
        private object waterOff3Status;
        /// <summary>
        /// 当前是否有水
        /// </summary>
        private object waterOff4Status;
        /// <summary>
        /// 内机软件版本号
        /// </summary>
        private int? iduSoftwareVersion;
        /// <summary>
        /// 室内机故障代码
        /// </summary>
        private int? iduFaultCode;
        /// <summary>
        /// 是否通道配置
        /// </summary>
        private int? isChannelConfig;
        /// <summary>
        /// 室内机设备类型：0x41：风管机、0x42：天花机、0x43：壁挂机（封装接口为用户可见名称）
        /// </summary>
        private int? iduDeviceType;
        /// <summary>
        /// 室内机的匹配能效
        /// </summary>
        private double? iduHp;

        /// <summary>
        /// Addresses are kept as separate low and high parts. Nothing here combines them, so code
        /// that needs one address must join the two itself.
        /// </summary>
        public int? Target_low_address { get => target_low_address; set => target_low_address = value; }
        public int? Target_high_address { get => target_high_address; set => target_high_address = value; }
        public int? Original_low_address { get => original_low_address; set => original_low_address = value; }
        public int? Original_high_address { get => original_high_address; set => original_high_address = value; }
        public double? EnergyNeed { get => energyNeed; set => energyNeed = value; }
        /// <summary>
        /// Units 5 to 8 are declared before units 1 to 4 throughout the class. Each unit number
        /// ties one address, one Ptc status and one WaterOff status together across three property
        /// groups.
        /// </summary>
        public int? Humidify5Address { get => humidify5Address; set => humidify5Address = value; }
        public int? Humidify6Address { get => humidify6Address; set => humidify6Address = value; }
        public int? Humidify7Address { get => humidify7Address; set => humidify7Address = value; }
        public int? Humidify8Address { get => humidify8Address; set => humidify8Address = value; }
        /// <summary>
        /// The setter unboxes value into CommonEnum.CommonOpenEnum and accepts a boxed enum of that
        /// type or a boxed value of its underlying integral type. Null throws
        /// NullReferenceException, and any other boxed type throws InvalidCastException, leaving
        /// the field unchanged. The same rule applies to every Ptc and WaterOff setter below.
        /// </summary>
        public object Ptc5Status { get => ptc5Status; set => ptc5Status = (CommonEnum.CommonOpenEnum)value; }
        public object Ptc6Status { get => ptc6Status; set => ptc6Status = (CommonEnum.CommonOpenEnum)value; }
        public object Ptc7Status { get => ptc7Status; set => ptc7Status = (CommonEnum.CommonOpenEnum)value; }
        public object Ptc8Status { get => ptc8Status; set => ptc8Status = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// WaterOff statuses use the same CommonOpenEnum as the heater states rather than a
        /// separate type, so readers interpret water presence through that enum's values.
        /// </summary>
        public object WaterOff5Status { get => waterOff5Status; set => waterOff5Status = (CommonEnum.CommonOpenEnum)value; }
        public object WaterOff6Status { get => waterOff6Status; set => waterOff6Status = (CommonEnum.CommonOpenEnum)value; }
        public object WaterOff7Status { get => waterOff7Status; set => waterOff7Status = (CommonEnum.CommonOpenEnum)value; }
        public object WaterOff8Status { get => waterOff8Status; set => waterOff8Status = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// Units 1 to 4 follow the same address, Ptc and WaterOff pattern as units 5 to 8 above.
        /// </summary>
        public int? Humidify1Address { get => humidify1Address; set => humidify1Address = value; }
        public int? Humidify2Address { get => humidify2Address; set => humidify2Address = value; }
        public int? Humidify3Address { get => humidify3Address; set => humidify3Address = value; }
        public int? Humidify4Address { get => humidify4Address; set => humidify4Address = value; }
        public object Ptc1Status { get => ptc1Status; set => ptc1Status = (CommonEnum.CommonOpenEnum)value; }
        public object Ptc2Status { get => ptc2Status; set => ptc2Status = (CommonEnum.CommonOpenEnum)value; }
        public object Ptc3Status { get => ptc3Status; set => ptc3Status = (CommonEnum.CommonOpenEnum)value; }
        public object Ptc4Status { get => ptc4Status; set => ptc4Status = (CommonEnum.CommonOpenEnum)value; }
        public object WaterOff1Status { get => waterOff1Status; set => waterOff1Status = (CommonEnum.CommonOpenEnum)value; }
        public object WaterOff2Status { get => waterOff2Status; set => waterOff2Status = (CommonEnum.CommonOpenEnum)value; }
        public object WaterOff3Status { get => waterOff3Status; set => waterOff3Status = (CommonEnum.CommonOpenEnum)value; }
        public object WaterOff4Status { get => waterOff4Status; set => waterOff4Status = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// The software version is kept as one integer exactly as set, and this class does no
        /// formatting.
        /// </summary>
        public int? IduSoftwareVersion { get => iduSoftwareVersion; set => iduSoftwareVersion = value; }
        /// <summary>
        /// Unlike IDU_C0, where the fault code is a string, here it is a nullable integer, so code
        /// handling both classes cannot treat the two members alike.
        /// </summary>
        public int? IduFaultCode { get => iduFaultCode; set => iduFaultCode = value; }
        public int? IsChannelConfig { get => isChannelConfig; set => isChannelConfig = value; }
        /// <summary>
        /// Unlike the other numeric setters, this one passes value through util.Extensions.ToInt
        /// before storing. The stored number is therefore whatever that helper returns for value,
        /// including for null.
        /// </summary>
        public int? IduDeviceType { get => iduDeviceType; set => iduDeviceType = util.Extensions.ToInt(value); }
        /// <summary>
        /// IduHp is a double, so fractional values are kept as set.
        /// </summary>
        public double? IduHp { get => iduHp; set => iduHp = value; }
    }
}
