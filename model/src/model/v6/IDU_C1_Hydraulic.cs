
/*
 * Holds the values of one hydraulic-module record. These are the target and source address pairs,
 * required capacity, remote shutdown and lock settings, temperature limits and presets, software
 * version, wired group number, device type and matched efficiency. Numeric members are nullable
 * and stored as set. The two lock members are typed object, but their setters cast the value to
 * global::enums.LockSwitchEnum.
 */
namespace model.v6
{
    /// <summary>
    /// 《第一字节分类为0xc1 且子类为0x24（缸管机:水力模块）》对应实体类
    /// </summary>
    public class IDU_C1_Hydraulic : BaseEntity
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
        /// 远程关机1生效，0不生效
        /// </summary>
        private int? isRemoteShutdown;
        /// <summary>
        /// 强制预热温度
        /// </summary>
        private double? adoptWarmUpTemperature;
        /// <summary>
        /// 锁定制冷温度下限
        /// </summary>
        private double? lockColdTemperatureDownLimit;
        /// <summary>
        /// 内机软件版本号
        /// </summary>
        private int? iduSoftwareVersion;
        /// <summary>
        /// 锁定制热状态（SW）
        /// </summary>
        private object heatingLock;
        /// <summary>
        /// 锁定热水状态（SR）
        /// </summary>
        private object hotWaterLock;
        /// <summary>
        /// 线控群控号
        /// </summary>
        private int? lineControlGroup;
        /// <summary>
        /// 室内机设备类型：0x41：风管机、0x42：天花机、0x43：壁挂机（封装接口为用户可见名称）
        /// </summary>
        private int? iduDeviceType;
        /// <summary>
        /// 室内机的匹配能效
        /// </summary>
        private double? iduHp;
        /// <summary>
        /// 热水设置水温（强制文本显示“---”）
        /// </summary>
        private double? setHotWaterTemperature;
        /// <summary>
        /// 锁定制热温度上限
        /// </summary>
        private double? lockHeatTemperatureUpLimit;

        public int? Target_low_address { get => target_low_address; set => target_low_address = value; }
        public int? Target_high_address { get => target_high_address; set => target_high_address = value; }
        public int? Original_low_address { get => original_low_address; set => original_low_address = value; }
        public int? Original_high_address { get => original_high_address; set => original_high_address = value; }
        public double? EnergyNeed { get => energyNeed; set => energyNeed = value; }
        /// <summary>
        /// IsRemoteShutdown stores the raw integer, and no check restricts it to the two documented
        /// values.
        /// </summary>
        public int? IsRemoteShutdown { get => isRemoteShutdown; set => isRemoteShutdown = value; }
        public double? AdoptWarmUpTemperature { get => adoptWarmUpTemperature; set => adoptWarmUpTemperature = value; }
        public double? LockColdTemperatureDownLimit { get => lockColdTemperatureDownLimit; set => lockColdTemperatureDownLimit = value; }
        public int? IduSoftwareVersion { get => iduSoftwareVersion; set => iduSoftwareVersion = value; }
        /// <summary>
        /// The global:: prefix makes the cast resolve to the top-level enums namespace rather than
        /// to a name reachable from model.v6. The unboxing accepts a boxed LockSwitchEnum or a
        /// boxed value of its underlying integral type, and null throws NullReferenceException.
        /// IDU_C0 uses LockEnum for its locks, so lock values from the two classes are of different
        /// enum types.
        /// </summary>
        public object HeatingLock { get => heatingLock; set => heatingLock = (global::enums.LockSwitchEnum)value; }
        public object HotWaterLock { get => hotWaterLock; set => hotWaterLock = (global::enums.LockSwitchEnum)value; }
        public int? LineControlGroup { get => lineControlGroup; set => lineControlGroup = value; }
        /// <summary>
        /// As in IDU_C1_Humidify, the device type goes through util.Extensions.ToInt rather than
        /// being stored directly.
        /// </summary>
        public int? IduDeviceType { get => iduDeviceType; set => iduDeviceType = util.Extensions.ToInt(value); }
        public double? IduHp { get => iduHp; set => iduHp = value; }
        /// <summary>
        /// The hot water setpoint is stored as a nullable double, and the text shown for it is
        /// decided outside this class.
        /// </summary>
        public double? SetHotWaterTemperature { get => setHotWaterTemperature; set => setHotWaterTemperature = value; }
        public double? LockHeatTemperatureUpLimit { get => lockHeatTemperatureUpLimit; set => lockHeatTemperatureUpLimit = value; }
    }
}
