
namespace model.v6
{
    /// <summary>
    /// 《第一字节分类为0xc0》对应实体类
    /// </summary>
    public class IDU_C0 : BaseEntity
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
        /// 故障代码
        /// </summary>
        private string iduFaultCode;
        /// <summary>
        /// 空调的大类
        /// </summary>
        private int? airBigCategory;
        /// <summary>
        /// 空调的小类
        /// </summary>
        private int? airSmallCategory;
        /// <summary>
        /// 机组修订序号
        /// </summary>
        private int? revisionOrder;
        /// <summary>
        /// 是否支持设置延长温度
        /// </summary>
        private object isSetExtendTemperature;
        /// <summary>
        /// 是否支持加氧功能
        /// </summary>
        private object isPlusOxygen;
        /// <summary>
        /// 是否支持新风功能
        /// </summary>
        private object isFresh;
        /// <summary>
        /// 是否摆风
        /// </summary>
        private object isWindSwing;
        /// <summary>
        /// 主副机热切换
        /// </summary>
        private object isAirChange;
        /// <summary>
        /// 电辅助热
        /// </summary>
        private object isElectricAuxiliaryHeat;
        /// <summary>
        /// 冷热型功能区
        /// </summary>
        private object isColdOrHeat;
        /// <summary>
        /// 送风模式
        /// </summary>
        private int? airSupplyMode;
        /// <summary>
        /// 除湿模式
        /// </summary>
        private int? dehumidificationMode;
        /// <summary>
        /// 制热模式
        /// </summary>
        private int? heatingMode;
        /// <summary>
        /// 制冷模式
        /// </summary>
        private int? coolingMode;
        /// <summary>
        /// 自动模式
        /// </summary>
        private int? isAutoMode;
        /// <summary>
        /// 开关机State
        /// </summary>
        private int? power;
        /// <summary>
        /// FullHeatExchanger1FreeCoolingMode=0&FullHeatExchanger1ExhaustMode=0&FullHeatExchanger1BypassMode=0&FullHeatExchanger1HeatExchangeMode=0 无
        /// FullHeatExchanger1FreeCoolingMode=1&FullHeatExchanger1ExhaustMode=0&FullHeatExchanger1BypassMode=0&FullHeatExchanger1HeatExchangeMode=0 自由冷却
        /// FullHeatExchanger1FreeCoolingMode=0&FullHeatExchanger1ExhaustMode=1&FullHeatExchanger1BypassMode=0&FullHeatExchanger1HeatExchangeMode=0 排气
        /// FullHeatExchanger1FreeCoolingMode=0&FullHeatExchanger1ExhaustMode=0&FullHeatExchanger1BypassMode=1&FullHeatExchanger1HeatExchangeMode=0 旁通
        /// FullHeatExchanger1FreeCoolingMode=1&FullHeatExchanger1ExhaustMode=0&FullHeatExchanger1BypassMode=0&FullHeatExchanger1HeatExchangeMode=1换热模式
        /// </summary>
        private int? fullHeatExchangerFreeCoolingMode;
        /// <summary>
        /// These three fields together with fullHeatExchangerFreeCoolingMode form one combined
        /// mode; read all four, because only the combinations in the table above name a mode, and
        /// free cooling with heat exchange both at 1 means heat exchange mode.
        /// </summary>
        private int? fullHeatExchangerExhaustMode;
        private int? fullHeatExchangerBypassMode;
        private int? fullHeatExchangerHeatExchangeMode;
        /// <summary>
        /// 风速高
        /// </summary>
        private object isHighSpeed;
        /// <summary>
        /// 风速中
        /// </summary>
        private object isMiddleSpeed;
        /// <summary>
        /// 风速低
        /// </summary>
        private object isLowSpeed;
        /// <summary>
        /// 风速静
        /// </summary>
        private object isMicroSpeed;
        /// <summary>
        /// 风速自动
        /// </summary>
        private object isAutoSpeed;
        /// <summary>
        /// 设置温度
        /// </summary>
        private double? setTemperature;
        /// <summary>
        /// 室内环境温度
        /// </summary>
        private double? iduT1Temperature;
        /// <summary>
        /// 室内盘管二侧(液管)温度
        /// </summary>
        private double? iduT2Temperature;
        /// <summary>
        /// 内机管道温度（气管）
        /// </summary>
        private double? iduT2bTemperature;
        /// <summary>
        /// 内盘管三通阀温度
        /// </summary>
        private int? iduT3Temperature;
        /// <summary>
        /// SZ 内机组锁摆风
        /// </summary>
        private object isUpDownSwingLock;
        /// <summary>
        /// sf 内机组锁风速
        /// </summary>
        private object isWindSpeedLock;
        /// <summary>
        /// SW 制热锁定
        /// </summary>
        private object heatTemperatureLock;
        /// <summary>
        /// SL 制冷温度锁定
        /// </summary>
        private object coldTemperatureLock;
        /// <summary>
        /// K1 锁闭
        /// </summary>
        private object lockClose;
        /// <summary>
        /// K2 锁解除
        /// </summary>
        private object lockOpen;
        /// <summary>
        /// 外部输入点状态1 不区分开关状态 数据需要低位高位转换后拿大类小类去参数表匹配
        /// </summary>
        private object outsideStatus;
        /// <summary>
        /// 外围风量提高
        /// </summary>
        private object outsideHighWind;
        /// <summary>
        /// 外围风量降低
        /// </summary>
        private object outsideLowWind;
        /// <summary>
        /// 四通阀开
        /// </summary>
        private object fourWayValve;
        /// <summary>
        /// 曲轴箱加热
        /// </summary>
        private object crankcase;
        /// <summary>
        /// 吸氧开
        /// </summary>
        private object oilReturn;
        /// <summary>
        /// 上下摆风角度
        /// </summary>
        private int? swingAngle;
        /// <summary>
        /// 风速档位
        /// </summary>
        private int? windSpeedLevel;
        /// <summary>
        /// 半度值（设备发过来的0.5度数据）
        /// </summary>
        private int? halfTemperature;
        /// <summary>
        /// 节能开关
        /// </summary>
        private object isEconomicRun;
        /// <summary>
        /// 电辅热开关
        /// </summary>
        private object isElectricAuxiliaryHeatSwitch;
        /// <summary>
        /// 自动上下摆风
        /// </summary>
        private object autoUpDownSwing;
        /// <summary>
        /// 自动左右摆风
        /// </summary>
        private object isLeftRightSwing;
        /// <summary>
        /// 自动補水
        /// </summary>
        private object isAddWater;
        /// <summary>
        /// SO 室内机电磁排水泵
        /// </summary>
        private object isDrainPump;
        /// <summary>
        /// 杀菌开关
        /// </summary>
        private object sterilizeSwitch;
        /// <summary>
        /// 工作模式锁定开关
        /// </summary>
        private int? modeLock;
        /// <summary>
        /// These three are the only status flags given an explicit null default, and their setters
        /// assign the value without the enum cast the other flags use.
        /// </summary>
        private object isLockHighSpeed = null;
        private object isLockMiddleSpeed = null;
        private object isLockLowSpeed = null;
        /// <summary>
        /// SX 线控器温度锁定开关
        /// </summary>
        private object isLineControlLock;
        /// <summary>
        /// SZX 遥控温度锁定开关
        /// </summary>
        private object isRemoteControlLock;
        /// <summary>
        /// 室内机的故障码=00 无故障
        /// 第一次：低字节的0位bit 0——零压1（零压1停止压缩机）；
        /// 第二次：低字节的 1位bit1—— 零压2（零压2停止压缩机）；
        /// 第三次：低字节的 2位bit 2—— 零压3（零压3停止压缩机）；
        /// 第四次：低字节的 3位bit3—— 零压4（零压4停止压缩机）；
        /// 第五次：低字节的 4位bit4——室内环温传感器故障（ T1故障仅关闭主机）；
        /// 第六次：低字节的 5位bit 5——室内盘管液侧温度传感器（ T2故障仅关闭主机）；
        /// 第七次：低字节的 6位bit 6—— 室内盘管气侧温度传感器（ T2B故障仅关闭主机）；
        /// 第八次：低字节的 7位bit 7——加氧传感器故障停机；
        /// 第九次：高字节的0位bit 8——室内机与线控器通讯故障；
        /// 十次：高字节的1位bit 9——室内机与线控器通讯故障；
        /// 第十一次：高字节的2位bit 10——室内机之间通讯故障；
        /// 第十二次：高字节的3位bit 11——室内机组地址冲突；
        /// 第十三次：高字节的4位bit 12—— 室内机组缺相故障；
        /// 第十四次：高字节的5位bit 13—— 外风机故障；
        /// 第十五次：高字节的6位bit 14——自动补水故障；
        /// 第十六次：高字节的7位bit 15——置换/FCU风阀通讯故障；
        /// 第一次：低字节的0位bit 0——de-ice /coil防冻模式室内机（停止压缩机）；
        /// 第二次：低字节的 1位bit1——主副切换模式室内机从机停机（停止压缩机）；
        /// 第三次：低字节的 2位bit 2—— Cooling overload protection/cooling anti-cold wind模式室内机（停止压缩机）；
        /// 第四次：低字节的 3位bit3—— 制冷化霜结束后 1分钟内的室内机（停止压缩机）
        /// 第五次：低字节的 4位bit4—— Heating overload protection/cooling anti-hot air模式室内机（停止压缩机）；
        /// 第六次：低字节的 5位bit 5——被强制停机的室内机（停止压缩机）；
        /// 第七次：低字节的 6位bit 6—— 被关闭电子阀的室内机（停止压缩机）；
        /// 第八次：低字节的 7位bit 7——被交直流共机模式判定为压缩机停机的室内机；
        /// 第九次：高字节的0位bit 8——被power控制关闭电子阀的室内机；
        /// 十次：高字节的1位bit 9——被qz_mode控制关闭电子阀的室内机；
        /// 第十一次：高字节的2位bit 10——被SENDABNORMAL 控制关闭电子阀的室内机；
        /// 第十二次：高字节的3位bit 11——暖风功能；
        /// 第十三次：高字节的4位bit 12——暖风功能
        /// 第十四次：高字节的5位bit 13——红外对射
        /// 第十五次：高字节的6位bit 14——制冷补液阀
        /// 第十六次：高字节的7位bit 15——制热补液阀
        /// 第一次：低字节的0位bit 0——线控器通讯断掉；
        /// 第二次：低字节的 1位bit1—— 室内机与外机通讯故障；
        /// 第三次：低字节的 2位bit 2——室内机与主机通讯故障
        /// 第四次：低字节的 3位bit3——室内机与线控器通讯故障；
        /// 第五次：低字节的 4位bit4——室内机通讯线故障
        /// 第六次：低字节的 5位bit 5——室内机与线控器通讯故障
        /// 第七次：低字节的 6位bit 6—— 室内机机组地址冲突
        /// 第八次：低字节的 7位bit 7——主机系统通道数大于6
        /// 第九次：高字节的0位bit 8——PR122室内机待机过程中，室内机判定室内机风机故障导致室内机无法计算主机开启通道数
        /// 第十次：高字节的1位bit 9——避免室内机主动断开冷媒阀门二次提示室内机缺相故障（一拖多场景下往室内机进行部分计算校核）
        /// 室内机向外机发出的故障=00 无故障
        /// 第一次：低字节的0位bit 0——零压1故障（零压1停止压缩机）；
        /// 第二次：低字节的 1位bit1—— 零压2故障（零压2停止压缩机）；
        /// 第三次：低字节的 2位bit 2—— 零压3故障（零压3停止压缩机）；
        /// 第四次：低字节的 3位bit3—— 零压4故障（零压4停止压缩机）；
        /// 第五次：低字节的 4位bit4—— 室内环温传感器故障；
        /// 第六次：低字节的 5位bit 5——室内盘管液侧温度传感器
        /// 第七次：低字节的 6位bit 6—— 室内盘管气侧温度传感器
        /// 第八次：低字节的 7位bit 7——加氧传感器故障
        /// 第九次：高字节的0位bit 8——室内机机组地址冲突；
        /// 十次：高字节的1位bit 9——自动补水故障；
        /// 第十一次：高字节的2位bit 10——置换/FCU风阀通讯故障；
        /// 第十二次：高字节的3位bit 11——主副切换模式室内机从机停机（停止压缩机）；
        /// 第十三次：高字节的4位bit 12—— Cooling overload protection/cooling anti-cold wind模式室内机（停止压缩机）；
        /// 第十四次：高字节的5位bit 13—— 制冷化霜结束后 1分钟内的室内机（停止压缩机
        /// 第十五次：高字节的6位bit 14——被强制停机的室内机（停止压缩机）；
        /// 第十六次：高字节的7位bit 15——暖风功能计算过程中（停止压缩机）；
        /// 第一次：低字节的0位bit 0——温度锁定
        /// 第二次：低字节的 1位bit1——缺相故障
        /// 第三次：低字节的 2位bit 2—— 被power控制关闭电子阀的室内机；
        /// 第四次：低字节的 3位bit3—— 被qz_mode控制关闭电子阀的室内机；
        /// 第五次：低字节的 4位bit4—— 被SENDABNORMAL 控制关闭电子阀的室内机；
        /// 第六次：低字节的 5位bit 5——红外对射
        /// 第七次：低字节的 6位bit 6—— 制冷补液阀
        /// 第八次：低字节的 7位bit 7——制热补液阀
        /// 第九次：高字节的0位bit 8——线控器通讯断掉；
        /// 十次：高字节的1位bit 9——室内机与外机通讯故障
        /// 第十一次：高字节的2位bit 10——室内机与主机通讯故障
        /// 第十二次：高字节的3位bit 11——室内机与线控器通讯故障
        /// 第十三次：高字节的4位bit 12—— 室内机通讯线故障
        /// 第十四次：高字节的5位bit 13——室内机通讯线故障
        /// 第十五次：高字节的6位bit 14——主机系统通道数大于6
        /// 第十六次：高字节的7位bit 15——室内机机组地址冲突
        /// </summary>
        private int? e0;
        /// <summary>
        /// e0 to ef, p0 to pf and n0 to n7 each hold one decoded status value; their order follows
        /// the bit tables in the comments above, so adding or removing a field shifts every later
        /// one.
        /// </summary>
        private int? e1;
        private int? e2;
        private int? e3;
        private int? e4;
        private int? e5;
        private int? e6;
        private int? e7;
        private int? e8;
        private int? e9;
        private int? ea;
        private int? eb;
        private int? ec;
        private int? ed;
        private int? ee;
        private int? ef;
        /// <summary>
        /// 第一次：低字节的0位bit 0——零压1（零压1停止压缩机）；
        ///    第二次：低字节的 1位bit1—— 零压2（零压2停止压缩机）；
        ///    第三次：低字节的 2位bit 2—— 零压3（零压3停止压缩机）；
        ///    第四次：低字节的 3位bit3—— 零压4（零压4停止压缩机）；
        ///    第五次：低字节的 4位bit4—— 室内环温传感器故障（ T1故障仅关闭主机）；
        ///    第六次：低字节的 5位bit 5—— 室内盘管液侧温度传感器（ T2故障仅关闭主机）；
        ///    第七次：低字节的 6位bit 6— 室内盘管气侧温度传感器（ T2B故障仅关闭主机）；
        ///    第八次：低字节的 7位bit 7—— 加氧传感器故障停机；
        ///    第九次：高字节的0位bit 8—— 室内机与线控器通讯故障；
        ///    第十次：高字节的1位bit 9—— 室内机与线控器通讯故障；
        ///    第十一次：高字节的2位bit 10—— 室内机之间通讯故障；
        ///    第十二次：高字节的3位bit 11—— 室内机组地址冲突；
        ///    第十三次：高字节的4位bit 12——室内机组缺相故障；
        ///    第十四次：高字节的5位bit 13—— 外风机故障；
        ///    第十五次：高字节的6位bit 14—— 自动补水故障；
        ///    第十六次：高字节的7位bit 15—— 置换/FCU风阀通讯故障；
        /// </summary>
        private int? p0;
        private int? p1;
        private int? p2;
        private int? p3;
        private int? p4;
        private int? p5;
        private int? p6;
        private int? p7;
        private int? p8;
        private int? p9;
        private int? pa;
        private int? pb;
        private int? pc;
        private int? pd;
        private int? pe;
        private int? pf;
        /// <summary>
        ///    第一次：低字节的0位bit 0—— de-ice /coil防冻模式室内机（停止压缩机）；
        ///    第二次：低字节的 1位bit1—— 主副切换模式室内机从机停机（停止压缩机）；
        ///    第三次：低字节的 2位bit 2—— Cooling overload protection/cooling anti-cold wind模式室内机（停止压缩机）；
        ///    第四次：低字节的 3位bit3—— 制冷化霜结束后 1分钟内的室内机（停止压缩机）
        ///    第五次：低字节的 4位bit4—— Heating overload protection/cooling anti-hot air模式室内机（停止压缩机）；
        ///    第六次：低字节的 5位bit 5—— 被强制停机的室内机（停止压缩机）；
        ///    第七次：低字节的 6位bit 6—— 被关闭电子阀的室内机（停止压缩机）；
        ///    第八次：低字节的 7位bit 7—— 被交直流共机模式判定为压缩机停机的室内机；
        ///    第九次：高字节的0位bit 8—— 被power控制关闭电子阀的室内机；
        ///    第十次：高字节的1位bit 9—— 被qz_mode控制关闭电子阀的室内机；
        ///    第十一次：高字节的2位bit 10—— 被SENDABNORMAL 控制关闭电子阀的室内机；
        ///    第十二次：高字节的3位bit 11—— 暖风功能；
        ///    第十三次：高字节的4位bit 12—— 暖风功能
        ///    第十四次：高字节的5位bit 13—— 红外对射
        ///    第十五次：高字节的6位bit 14—— 制冷补液阀
        ///    第十六次：高字节的7位bit 15—— 制热补液阀
        /// </summary>
        private int? n0;
        private int? n1;
        private int? n2;
        private int? n3;
        private int? n4;
        private int? n5;
        private int? n6;
        private int? n7;
        /// <summary>
        /// 室内机能效
        /// </summary>
        private double? iduHp;
        /// <summary>
        /// 制冷下限
        /// </summary>
        private double? coolTempLowerLimit;
        /// <summary>
        /// 制热上限
        /// </summary>
        private double? heatTempUpperLimit;

        public int? Target_low_address { get => target_low_address; set => target_low_address = value; }
        public int? Target_high_address { get => target_high_address; set => target_high_address = value; }
        public int? Original_low_address { get => original_low_address; set => original_low_address = value; }
        public int? Original_high_address { get => original_high_address; set => original_high_address = value; }
        public int? AirBigCategory { get => airBigCategory; set => airBigCategory = value; }
        public int? AirSmallCategory { get => airSmallCategory; set => airSmallCategory = value; }
        public int? RevisionOrder { get => revisionOrder; set => revisionOrder = value; }
        /// <summary>
        /// Every setter of this kind unboxes to CommonYesEnum, so the assigned value must be that
        /// exact enum type or null; a plain int or another enum throws InvalidCastException.
        /// </summary>
        public object IsSetExtendTemperature { get => isSetExtendTemperature; set => isSetExtendTemperature = (CommonEnum.CommonYesEnum)value; }
        public object IsPlusOxygen { get => isPlusOxygen; set => isPlusOxygen = (CommonEnum.CommonYesEnum)value; }
        public object IsFresh { get => isFresh; set => isFresh = (CommonEnum.CommonYesEnum)value; }
        public object IsWindSwing { get => isWindSwing; set => isWindSwing = (CommonEnum.CommonYesEnum)value; }
        public object IsAirChange { get => isAirChange; set => isAirChange = (CommonEnum.CommonYesEnum)value; }
        public object IsElectricAuxiliaryHeat { get => isElectricAuxiliaryHeat; set => isElectricAuxiliaryHeat = (CommonEnum.CommonYesEnum)value; }
        public object IsColdOrHeat { get => isColdOrHeat; set => isColdOrHeat = (CommonEnum.CommonYesEnum)value; }
        public int? AirSupplyMode { get => airSupplyMode; set => airSupplyMode = value; }
        public int? DehumidificationMode { get => dehumidificationMode; set => dehumidificationMode = value; }
        public int? HeatingMode { get => heatingMode; set => heatingMode = value; }
        public int? CoolingMode { get => coolingMode; set => coolingMode = value; }
        public int? IsAutoMode { get => isAutoMode; set => isAutoMode = value; }
        public int? Power { get => power; set => power = value; }
        public int? FullHeatExchangerFreeCoolingMode { get => fullHeatExchangerFreeCoolingMode; set => fullHeatExchangerFreeCoolingMode = value; }
        public int? FullHeatExchangerExhaustMode { get => fullHeatExchangerExhaustMode; set => fullHeatExchangerExhaustMode = value; }
        public int? FullHeatExchangerBypassMode { get => fullHeatExchangerBypassMode; set => fullHeatExchangerBypassMode = value; }
        public int? FullHeatExchangerHeatExchangeMode { get => fullHeatExchangerHeatExchangeMode; set => fullHeatExchangerHeatExchangeMode = value; }
        public object IsHighSpeed { get => isHighSpeed; set => isHighSpeed = (CommonEnum.CommonYesEnum)value; }
        public object IsMiddleSpeed { get => isMiddleSpeed; set => isMiddleSpeed = (CommonEnum.CommonYesEnum)value; }
        public object IsLowSpeed { get => isLowSpeed; set => isLowSpeed = (CommonEnum.CommonYesEnum)value; }
        public object IsMicroSpeed { get => isMicroSpeed; set => isMicroSpeed = (CommonEnum.CommonYesEnum)value; }
        public object IsAutoSpeed { get => isAutoSpeed; set => isAutoSpeed = (CommonEnum.CommonYesEnum)value; }
        public double? SetTemperature { get => setTemperature; set => setTemperature = value; }
        public double? IduT1Temperature { get => iduT1Temperature; set => iduT1Temperature = value; }
        public double? IduT2Temperature { get => iduT2Temperature; set => iduT2Temperature = value; }
        public double? IduT2bTemperature { get => iduT2bTemperature; set => iduT2bTemperature = value; }
        public int? IduT3Temperature { get => iduT3Temperature; set => iduT3Temperature = value; }
        /// <summary>
        /// The lock flags unbox to LockEnum, and the same exact-type rule applies: any other boxed
        /// type throws on assignment.
        /// </summary>
        public object IsUpDownSwingLock { get => isUpDownSwingLock; set => isUpDownSwingLock = (LockEnum)value; }
        public object IsWindSpeedLock { get => isWindSpeedLock; set => isWindSpeedLock = (LockEnum)value; }
        public object HeatTemperatureLock { get => heatTemperatureLock; set => heatTemperatureLock = (LockEnum)value; }
        public object ColdTemperatureLock { get => coldTemperatureLock; set => coldTemperatureLock = (LockEnum)value; }
        public object LockClose { get => lockClose; set => lockClose = (LockEnum)value; }
        public object LockOpen { get => lockOpen; set => lockOpen = (LockEnum)value; }
        /// <summary>
        /// OutsideStatus and the switch flags below unbox to SwitchEnum, not CommonYesEnum, so
        /// these must not be set from the yes/no enum.
        /// </summary>
        public object OutsideStatus { get => outsideStatus; set => outsideStatus = (SwitchEnum)value; }
        public object OutsideHighWind { get => outsideHighWind; set => outsideHighWind = (CommonEnum.CommonYesEnum)value; }
        public object OutsideLowWind { get => outsideLowWind; set => outsideLowWind = (CommonEnum.CommonYesEnum)value; }
        public object FourWayValve { get => fourWayValve; set => fourWayValve = (CommonEnum.CommonYesEnum)value; }
        public object Crankcase { get => crankcase; set => crankcase = (CommonEnum.CommonYesEnum)value; }
        public object OilReturn { get => oilReturn; set => oilReturn = (CommonEnum.CommonYesEnum)value; }
        public int? SwingAngle { get => swingAngle; set => swingAngle = value; }
        public int? WindSpeedLevel { get => windSpeedLevel; set => windSpeedLevel = value; }
        /// <summary>
        /// Stored as the raw half-degree value the device sends, not yet converted to degrees.
        /// </summary>
        public int? HalfTemperature { get => halfTemperature; set => halfTemperature = value; }
        public object IsEconomicRun { get => isEconomicRun; set => isEconomicRun = (SwitchEnum)value; }
        public object IsElectricAuxiliaryHeatSwitch { get => isElectricAuxiliaryHeatSwitch; set => isElectricAuxiliaryHeatSwitch = (SwitchEnum)value; }
        public object AutoUpDownSwing { get => autoUpDownSwing; set => autoUpDownSwing = (SwitchEnum)value; }
        public object IsLeftRightSwing { get => isLeftRightSwing; set => isLeftRightSwing = (SwitchEnum)value; }
        public object IsAddWater { get => isAddWater; set => isAddWater = (SwitchEnum)value; }
        public object IsDrainPump { get => isDrainPump; set => isDrainPump = (SwitchEnum)value; }
        public object SterilizeSwitch { get => sterilizeSwitch; set => sterilizeSwitch = (SwitchEnum)value; }
        public int? ModeLock { get => modeLock; set => modeLock = value; }
        public object IsLineControlLock { get => isLineControlLock; set => isLineControlLock = (LockEnum)value; }
        public object IsRemoteControlLock { get => isRemoteControlLock; set => isRemoteControlLock = (LockEnum)value; }
        public int? E0 { get => e0; set => e0 = value; }
        public int? E1 { get => e1; set => e1 = value; }
        public int? E2 { get => e2; set => e2 = value; }
        public int? E3 { get => e3; set => e3 = value; }
        public int? E4 { get => e4; set => e4 = value; }
        public int? E5 { get => e5; set => e5 = value; }
        public int? E6 { get => e6; set => e6 = value; }
        public int? E7 { get => e7; set => e7 = value; }
        public int? E8 { get => e8; set => e8 = value; }
        public int? E9 { get => e9; set => e9 = value; }
        public int? Ea { get => ea; set => ea = value; }
        public int? Eb { get => eb; set => eb = value; }
        public int? Ec { get => ec; set => ec = value; }
        public int? Ed { get => ed; set => ed = value; }
        public int? Ee { get => ee; set => ee = value; }
        public int? Ef { get => ef; set => ef = value; }
        public int? P0 { get => p0; set => p0 = value; }
        public int? P1 { get => p1; set => p1 = value; }
        public int? P2 { get => p2; set => p2 = value; }
        public int? P3 { get => p3; set => p3 = value; }
        public int? P4 { get => p4; set => p4 = value; }
        public int? P5 { get => p5; set => p5 = value; }
        public int? P6 { get => p6; set => p6 = value; }
        public int? P7 { get => p7; set => p7 = value; }
        public int? P8 { get => p8; set => p8 = value; }
        public int? P9 { get => p9; set => p9 = value; }
        public int? Pa { get => pa; set => pa = value; }
        public int? Pb { get => pb; set => pb = value; }
        public int? Pc { get => pc; set => pc = value; }
        public int? Pd { get => pd; set => pd = value; }
        public int? Pe { get => pe; set => pe = value; }
        public int? Pf { get => pf; set => pf = value; }
        public int? N0 { get => n0; set => n0 = value; }
        public int? N1 { get => n1; set => n1 = value; }
        public int? N2 { get => n2; set => n2 = value; }
        public int? N3 { get => n3; set => n3 = value; }
        public int? N4 { get => n4; set => n4 = value; }
        public int? N5 { get => n5; set => n5 = value; }
        public int? N6 { get => n6; set => n6 = value; }
        public int? N7 { get => n7; set => n7 = value; }
        public double? IduHp { get => iduHp; set => iduHp = value; }
        public double? CoolTempLowerLimit { get => coolTempLowerLimit; set => coolTempLowerLimit = value; }
        public double? HeatTempUpperLimit { get => heatTempUpperLimit; set => heatTempUpperLimit = value; }
        /// <summary>
        /// These setters skip the enum cast, so any object is accepted and stored unchanged.
        /// </summary>
        public object IsLockHighSpeed { get => isLockHighSpeed; set => isLockHighSpeed = value; }
        public object IsLockMiddleSpeed { get => isLockMiddleSpeed; set => isLockMiddleSpeed = value; }
        public object IsLockLowSpeed { get => isLockLowSpeed; set => isLockLowSpeed = value; }
        /// <summary>
        /// Held as text here, while IDU_C1_Humidify stores its fault code as an int.
        /// </summary>
        public string IduFaultCode { get => iduFaultCode; set => iduFaultCode = value; }
    }
}
