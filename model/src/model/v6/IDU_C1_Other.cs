/*
 * Holds one indoor-unit record as plain settable properties on top of BaseEntity, with no logic
 * beyond storage except inside the setters of the object-typed properties. Nullable numeric fields
 * start as null and stay null until assigned. Each object-typed setter converts its incoming value
 * to one fixed enum. Its getter therefore returns that enum boxed as object, and callers must cast
 * to that same enum to use it. No setter reads or changes another field, so the order of
 * assignments does not matter.
 */
using util;

namespace model.v6
{
    /// <summary>
    /// 室内机C1指令-锁定参数设置表
    /// </summary>
    public class IDU_C1_Other : BaseEntity
    {
        /// <summary>
        /// The target and original addresses are split into low and high parts across four
        /// independent nullable fields, and this class never combines them. Combining a pair with
        /// lifted int? arithmetic, for example low + (high &lt;&lt; 8), gives null if either part
        /// is still null.
        /// </summary>
        private int? target_low_address;//对应地址位
        public int? Target_low_address
        {
            get { return target_low_address; }
            set { target_low_address = value; }
        }
        private int? target_high_address;//对应地址位
        public int? Target_high_address
        {
            get { return target_high_address; }
            set { target_high_address = value; }
        }
        private int? original_low_address;//原始数据地址位
        public int? Original_low_address
        {
            get { return original_low_address; }
            set { original_low_address = value; }
        }
        private int? original_high_address;//原始数据地址位
        public int? Original_high_address
        {
            get { return original_high_address; }
            set { original_high_address = value; }
        }
        /// <summary>
        /// EnergyNeed is double? while most other readings here are int?. Integer values widen into
        /// it implicitly, but reading it back into an int needs an explicit conversion.
        /// </summary>
        private double? energyNeed;//节能需求
        public double? EnergyNeed 
        {
            get { return energyNeed; }
            set { energyNeed = value; }
        }
        private int? exv;//EXV
        public int? Exv
        {
            get { return exv; }
            set { exv = value; }
        }
        private int? exv2;//EXV2
        public int? Exv2
        {
            get { return exv2; }
            set { exv2 = value; }
        }

        #region 加湿&净化 

        /// <summary>
        /// The region groups declarations only. HumiditySwitchStatus, HumidityFaultCode and
        /// IsValidForHumidityValue sit after its end, and IsValidForHumidityValue is never
        /// consulted when HumidityValue is read or written.
        /// </summary>
        private int? humidityValue;//加湿量
        public int? HumidityValue
        {
            get { return humidityValue; }
            set { humidityValue = value; }
        }
        /// <summary>
        /// The setter unboxes value straight to CommonEnum.CommonOpenEnum. The assigned object must
        /// be a boxed member of that enum or a box of its exact underlying integral type: null
        /// throws NullReferenceException, and a box of any other numeric type throws
        /// InvalidCastException. The field stays null until the first assignment.
        /// </summary>
        private object isOpenHumidification;//是否开启加湿
        public object IsOpenHumidification
        {
            get { return isOpenHumidification; }
            set 
            {
                isOpenHumidification = (CommonEnum.CommonOpenEnum)value;
            }
        }
        private double? freshTATemperature;//新风TA温度
        public double? FreshTATemperature
        {
            get { return freshTATemperature; }
            set { freshTATemperature = value; }
        }
        private int? oneKeyWater;//加湿桶一键排水设置
        public int? OneKeyWater
        {
            get { return oneKeyWater; }
            set { oneKeyWater = value; }
        }
        private int? humidityPipelineMatch;//加湿管路匹配
        public int? HumidityPipelineMatch
        {
            get { return humidityPipelineMatch; }
            set { humidityPipelineMatch = value; }
        }
        #endregion

        private int? humiditySwitchStatus;//加湿开关状态
        public int? HumiditySwitchStatus
        {
            get { return humiditySwitchStatus; }
            set { humiditySwitchStatus = value; }
        }
        private int? humidityFaultCode;//加湿故障码
        public int? HumidityFaultCode
        {
            get { return humidityFaultCode; }
            set { humidityFaultCode = value; }
        }

        private int? isValidForHumidityValue;//加湿量是否有效
        public int? IsValidForHumidityValue
        {
            get { return isValidForHumidityValue; }
            set { isValidForHumidityValue = value; }
        }

        /// <summary>
        /// DetectTemperature is int?, unlike FreshTATemperature and IduT2aTemperature, which are
        /// double?, so a fractional reading cannot be held here.
        /// </summary>
        private int? detectTemperature;//室内温度检测值
        public int? DetectTemperature
        {
            get { return detectTemperature; }
            set { detectTemperature = value; }
        }

        /// <summary>
        /// This setter follows the same unboxing rule as IsOpenHumidification but targets
        /// CommonEnum.CommonYesEnum. The same rule covers every later property that casts to
        /// CommonYesEnum.
        /// </summary>
        private object isHumidity;//是否能加湿
        public object IsHumidity
        {
            get { return isHumidity; }
            set { isHumidity = (CommonEnum.CommonYesEnum)value; }   
        }

        private object isRemoteShutdown;//远程关机
        public object IsRemoteShutdown
        {
            get { return isRemoteShutdown; }
            set { isRemoteShutdown = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// Reading this back yields a boxed enums.v6.FanSpeedTypeEnum, not the raw number that was
        /// assigned. Assigning a boxed 2 and later calling Equals against a boxed 2 returns false,
        /// because the boxed types differ; compare against enum members instead.
        /// </summary>
        private object iduFanSpeedType;//FAN速度挡位
        public object IduFanSpeedType
        {
            get { return iduFanSpeedType; }
            set { iduFanSpeedType = (enums.v6.FanSpeedTypeEnum)value; }
        }

        private double? autoModeHeatTemperature;//自动模式制热温度
        public double? AutoModeHeatTemperature
        {
            get { return autoModeHeatTemperature; }
            set { autoModeHeatTemperature = value; }
        }

        /// <summary>
        /// The five LineControl mode flags are separate fields. Setting one to yes does not clear
        /// the others, so several can read as set at the same time.
        /// </summary>
        private object lineControlAirSupplyMode;//送风运行模式
        public object LineControlAirSupplyMode
        {
            get { return lineControlAirSupplyMode; }
            set { lineControlAirSupplyMode = (CommonEnum.CommonYesEnum)value; }
        }

        private object lineControlDryMode;//除湿运行模式
        public object LineControlDryMode
        {
            get { return lineControlDryMode; }
            set { lineControlDryMode = (CommonEnum.CommonYesEnum)value; }
        }

        private object lineControlHeatMode;//制热运行模式
        public object LineControlHeatMode
        {
            get { return lineControlHeatMode; }
            set { lineControlHeatMode = (CommonEnum.CommonYesEnum)value; }
        }

        private object lineControlColdMode;//制冷运行模式
        public object LineControlColdMode
        {
            get { return lineControlColdMode; }
            set { lineControlColdMode = (CommonEnum.CommonYesEnum)value; }
        }

        private object lineControlAutoMode;// 自动运行模式
        public object LineControlAutoMode
        {
            get { return lineControlAutoMode; }
            set { lineControlAutoMode = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// Unlike the mode flags above, power unboxes to SwitchEnum, so it reads back as a
        /// different enum type than its neighbours. IDU_D0's property of the same name holds
        /// CommonYesEnum instead.
        /// </summary>
        private object lineControlPower;//运行开关
        public object LineControlPower
        {
            get { return lineControlPower; }
            set { lineControlPower = (SwitchEnum)value; }
        }

        /// <summary>
        /// These five heat exchanger mode flags follow the same independent yes/no pattern as the
        /// LineControl flags, and nothing keeps them mutually exclusive.
        /// </summary>
        private object lineFullHeatExchangerAirSupplyMode;//送风运行模式
        public object LineFullHeatExchangerAirSupplyMode
        {
            get { return lineFullHeatExchangerAirSupplyMode; }
            set { lineFullHeatExchangerAirSupplyMode = (CommonEnum.CommonYesEnum)value; }
        }

        private object lineFullHeatExchangerExhaustMode;//排气运行模式
        public object LineFullHeatExchangerExhaustMode
        {
            get { return lineFullHeatExchangerExhaustMode; }
            set { lineFullHeatExchangerExhaustMode = (CommonEnum.CommonYesEnum)value; }
        }

        private object lineFullHeatExchangerBypassMode;//旁通运行模式
        public object LineFullHeatExchangerBypassMode
        {
            get { return lineFullHeatExchangerBypassMode; }
            set { lineFullHeatExchangerBypassMode = (CommonEnum.CommonYesEnum)value; }
        }

        private object lineFullHeatExchangerHeatExchangeMode;//换热运行模式
        public object LineFullHeatExchangerHeatExchangeMode
        {
            get { return lineFullHeatExchangerHeatExchangeMode; }
            set { lineFullHeatExchangerHeatExchangeMode = (CommonEnum.CommonYesEnum)value; }
        }

        private object lineFullHeatExchangerAutomaticMode;//自动运行模式
        public object LineFullHeatExchangerAutomaticMode
        {
            get { return lineFullHeatExchangerAutomaticMode; }
            set { lineFullHeatExchangerAutomaticMode = (CommonEnum.CommonYesEnum)value; }
        }

        private double? iduT2aTemperature;//室内机换热器盘管温度
        public double? IduT2aTemperature
        {
            get { return iduT2aTemperature; }
            set { iduT2aTemperature = value; }
        }

        private int? iduSoftwareVersion;//软件版本
        public int? IduSoftwareVersion 
        {
            get { return iduSoftwareVersion; }
            set { iduSoftwareVersion = value; }
        }

        private object fanDeviceType;//电机类型
        public object FanDeviceType
        {
            get { return fanDeviceType; }
            set { fanDeviceType = (FanTypeEnum)value; }
        }

        /// <summary>
        /// Sleep enable is CommonOpenEnum here but CommonYesEnum in IDU_D0. Boxed results from the
        /// two classes never compare equal with Equals, even when they carry the same number.
        /// </summary>
        private object isEnableSleep;//睡眠功能启用
        public object IsEnableSleep
        {
            get { return isEnableSleep; }
            set { isEnableSleep = (CommonEnum.CommonOpenEnum)value; }
        }

        private object isLineControlLock;//线控器锁开关
        public object IsLineControlLock
        {
            get { return isLineControlLock; }
            set { isLineControlLock = (LockEnum)value; }   
        }

        /// <summary>
        /// The stored type is enums.v6.IduBigTypeEnum, so the getter returns that enum boxed as
        /// object rather than a number.
        /// </summary>
        private object protocolVersion;//协议版本号
        public object ProtocolVersion
        {
            get { return protocolVersion; }
            set { protocolVersion = (enums.v6.IduBigTypeEnum)value; }   
        }

        /// <summary>
        /// DcWindSpeed is a plain int? kept apart from IduFanSpeedType, and neither one is derived
        /// from the other.
        /// </summary>
        private int? dcWindSpeed;//直流风速(EC)
        public int? DcWindSpeed
        {
            get { return dcWindSpeed; }
            set { dcWindSpeed = value; }
        }


        /// <summary>
        /// Both half-range values are int?, so a fractional degree cannot be stored in them.
        /// </summary>
        private int? heatHalfTemperature;//制热半程(℃)
        public int? HeatHalfTemperature
        {
            get { return heatHalfTemperature; }
            set { heatHalfTemperature = value; }
        }
        private int? coldHalfTemperature;//制冷半程(℃)
        public int? ColdHalfTemperature
        {
            get { return coldHalfTemperature; }
            set { coldHalfTemperature = value; }
        }

        private int? bigMatchGroup;//大管家匹配组
        public int? BigMatchGroup
        {
            get { return bigMatchGroup; }
            set { bigMatchGroup = value; }
        }

        private int? iduDeviceGroupNum;//室内机组数
        public int? IduDeviceGroupNum
        {
            get { return iduDeviceGroupNum; }
            set { iduDeviceGroupNum = value; }
        }

        private object iduDeviceType;//室内机类型
        public object IduDeviceType
        {
            get { return iduDeviceType; }
            // This is the only setter here that does not unbox directly. It runs value through
            // util's ToInt extension and casts that result to IduTypeEnum, so which inputs it
            // accepts, including null, depends on ToInt rather than on unboxing rules.
            set { iduDeviceType = (IduTypeEnum)value.ToInt(); }
        }

        /// <summary>
        /// IduHp is double?, so fractional horsepower figures are stored without rounding.
        /// </summary>
        private double? iduHp;//室内机HP数
        public double? IduHp
        {
            get { return iduHp; }
            set { iduHp = value; }
        }
        /// <summary>
        /// The cooling lower limit and heating upper limit are stored independently. Nothing here
        /// checks them against each other or against any set temperature.
        /// </summary>
        private double? coolTempLowerLimit;//制冷温度下线
        public double? CoolTempLowerLimit
        {
            get { return coolTempLowerLimit; }
            set { coolTempLowerLimit = value; }
        }
        private double? heatTempUpperLimit;//制热温度上线
        public double? HeatTempUpperLimit
        {
            get { return heatTempUpperLimit; }
            set { heatTempUpperLimit = value; }
        }
    }
}
