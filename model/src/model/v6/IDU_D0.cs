/*
 * Holds one indoor-unit record as a flat set of settable properties, with no base class and no
 * constructor logic. No setter touches any other field, so the order of assignments does not
 * matter. Nullable numerics and the string start as null, meaning never assigned. CreateDateTime
 * is the only non-nullable value field and starts at DateTime.MinValue. Object-typed properties
 * unbox their input to a fixed enum in the setter, so getters return that enum boxed, and equality
 * checks must use enum members rather than the raw numbers that were assigned.
 */
using System;
using util;

namespace model.v6
{
    /// <summary>
    /// 室内机D0
    /// </summary>
    public class IDU_D0
    {
        /// <summary>
        /// These are the same four split address fields as in IDU_C1_Other. They stay independent,
        /// and lifted arithmetic that combines a low and high part gives null if either part is
        /// unassigned.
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
        /// RunMode is a plain int?, not an enum, while the LineControl mode flags further down are
        /// enums. The two are stored separately, and nothing here keeps them consistent.
        /// </summary>
        private int? runMode;//室内机运行模式
        public int? RunMode
        {
            get { return runMode; }
            set { runMode = value; }
        }

        /// <summary>
        /// EnergyNeedOrMode (int?), IsEnergyNeed (enum flag) and EnergyNeed (double?, declared much
        /// later) are three separate fields. This class does not choose between them or derive one
        /// from another.
        /// </summary>
        private int? energyNeedOrMode;//节能需求或模式
        public int? EnergyNeedOrMode
        {
            get { return energyNeedOrMode; }
            set { energyNeedOrMode = value; }
        }

        private object isEnergyNeed;//是否是节能需求
        public object IsEnergyNeed
        {
            get { return isEnergyNeed; }
            set { isEnergyNeed = (CommonEnum.CommonYesEnum)value; }
        }

        private int? isModeConflict;//模式是否冲突
        public int? IsModeConflict
        {
            get { return isModeConflict; }
            set { isModeConflict = value; }
        }

        private object isAutoMode;//是否自动模式
        public object IsAutoMode
        {
            get { return isAutoMode; }
            set { isAutoMode = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// The explicit null initializers equal the default for object fields, so these flags
        /// behave exactly like IsAutoSpeed, which has none. Each setter unboxes to
        /// CommonEnum.CommonYesEnum: assigning null throws NullReferenceException, and a box of a
        /// numeric type other than the enum's underlying type throws InvalidCastException. The six
        /// speed flags are independent, so more than one can read as yes at once.
        /// </summary>
        private object isMicroSpeed = null;//风速-微风（仅新风模块可设定）
        public object IsMicroSpeed
        {
            get { return isMicroSpeed; }
            set { isMicroSpeed = (CommonEnum.CommonYesEnum)value; }
        }
        private object isLowSpeed = null;//风速-低风
        public object IsLowSpeed
        {
            get { return isLowSpeed; }
            set { isLowSpeed = (CommonEnum.CommonYesEnum)value; }
        }
        private object isMiddleSpeed = null;//风速-中速
        public object IsMiddleSpeed
        {
            get { return isMiddleSpeed; }
            set { isMiddleSpeed = (CommonEnum.CommonYesEnum)value; }
        }
        private object isHighSpeed = null;//风速-高风
        public object IsHighSpeed
        {
            get { return isHighSpeed; }
            set { isHighSpeed = (CommonEnum.CommonYesEnum)value; }
        }
        private object isSuperSpeed = null;//风速-超高风（仅新风模块可设定）
        public object IsSuperSpeed
        {
            get { return isSuperSpeed; }
            set { isSuperSpeed = (CommonEnum.CommonYesEnum)value; }
        }
        private object isAutoSpeed;//风速--自动
        public object IsAutoSpeed
        {
            get { return isAutoSpeed; }
            set { isAutoSpeed = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// WindSpeedLevel is a numeric level stored alongside the six speed flags, and it is not
        /// computed from them.
        /// </summary>
        private int? windSpeedLevel;//风扇挡位
        public int? WindSpeedLevel
        {
            get { return windSpeedLevel; }
            set { windSpeedLevel = value; }
        }

        /// <summary>
        /// SetTemperature is double? while HalfTemperature is int?, so only the former can carry a
        /// fractional degree.
        /// </summary>
        private double? setTemperature;//设定温度
        public double? SetTemperature
        {
            get { return setTemperature; }
            set { setTemperature = value; }
        }

        private int? halfTemperature;//半程设定温度
        public int? HalfTemperature
        {
            get { return halfTemperature; }
            set { halfTemperature = value; }
        }

        /// <summary>
        /// The temperature readings alternate with the numbered humidifier fields only in
        /// declaration order. Nothing links, for example, IduT2Temperature to Humidify1Address.
        /// </summary>
        private double? iduT1Temperature;//室内环温
        public double? IduT1Temperature
        {
            get { return iduT1Temperature; }
            set { iduT1Temperature = value; }
        }

        /// <summary>
        /// Humidify1Address through Humidify8Address are eight separate int? fields rather than an
        /// array. They are not declared together: 1 to 4 sit here and 5 to 8 appear much later.
        /// Code that handles every bucket must name each property.
        /// </summary>
        private int? humidify1Address;//加湿桶1液位报警
        public int? Humidify1Address
        {
            get { return humidify1Address; }
            set { humidify1Address = value; }
        }

        private double? iduT2Temperature;//室内机换热器分液管温度
        public double? IduT2Temperature
        {
            get { return iduT2Temperature; }   
            set { iduT2Temperature = value; }
        }

        private int? humidify2Address;//加湿桶2液位报警
        public int? Humidify2Address
        {
            get { return humidify2Address; }
            set { humidify2Address = value; }
        }

        private double? iduT2bTemperature;//室内机换热器气体管温度
        public double? IduT2bTemperature
        {
            get { return iduT2bTemperature; }
            set { iduT2bTemperature = value; }
        }

        private int? humidify3Address;//加湿桶3液位报警
        public int? Humidify3Address
        {
            get { return humidify3Address; }
            set { humidify3Address = value; }
        }

        private double? iduT2aTemperature;//室内机换热器盘管温度
        public double? IduT2aTemperature
        {
            get { return iduT2aTemperature; }
            set { iduT2aTemperature = value; }
        }

        private int? humidify4Address;//加湿桶4液位报警
        public int? Humidify4Address
        {
            get { return humidify4Address; }
            set { humidify4Address = value; }
        }

        /// <summary>
        /// The four switches from here to IsLeftRightSwing unbox to SwitchEnum rather than
        /// CommonYesEnum, so their getters return SwitchEnum members, and assigning a boxed
        /// CommonYesEnum value is subject to the same unboxing rules.
        /// </summary>
        private object isEconomicRun;//节能运行
        public object IsEconomicRun
        {
            get { return isEconomicRun; }
            set { isEconomicRun = (SwitchEnum)value; }
        }

        private object isElectricAuxiliaryHeatSwitch;//电辅热开关
        public object IsElectricAuxiliaryHeatSwitch
        {
            get { return isElectricAuxiliaryHeatSwitch; }
            set { isElectricAuxiliaryHeatSwitch = (SwitchEnum)value; }
        }

        private object autoUpDownSwing;//上下摆风自动
        public object AutoUpDownSwing
        {
            get { return autoUpDownSwing; }
            set { autoUpDownSwing = (SwitchEnum)value; }
        }

        private object isLeftRightSwing;//左右摆风
        public object IsLeftRightSwing
        {
            get { return isLeftRightSwing; }
            set { isLeftRightSwing = (SwitchEnum)value; }
        }

        /// <summary>
        /// SwingAngle is stored separately from AutoUpDownSwing and IsLeftRightSwing, and turning
        /// either swing switch off does not clear it.
        /// </summary>
        private int? swingAngle;//风摆风角度
        public int? SwingAngle
        {
            get { return swingAngle; }
            set { swingAngle = value; }
        }

        private int? infoChange;//信达变化
        public int? InfoChange
        {
            get { return infoChange; }
            set { infoChange = value; }
        }

        private int? humanSenseTime;//人体感应时间
        public int? HumanSenseTime
        {
            get { return humanSenseTime; }
            set { humanSenseTime = value; }
        }

        private object isRefrigerantLeakage;//冷媒泄漏
        public object IsRefrigerantLeakage
        {
            get { return isRefrigerantLeakage; }
            set { isRefrigerantLeakage = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// This setter unboxes to WindInformationeEnum, so the getter returns that enum type rather
        /// than one of the Common enums.
        /// </summary>
        private object windAndHuman;//风感
        public object WindAndHuman
        {
            get { return windAndHuman; }
            set { windAndHuman = (WindInformationeEnum)value; }
        }

        private object isDirtyWall;//脏脏壁
        public object IsDirtyWall
        {
            get { return isDirtyWall; }
            set { isDirtyWall = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// This property is CommonYesEnum here while IDU_C1_Other's IsEnableSleep is
        /// CommonOpenEnum. Boxed results from the two classes never compare equal with Equals, even
        /// when they hold the same number.
        /// </summary>
        private object isEnableSleep;//睡眠功能启用（1:启用（室温）)有线线控使用
        public object IsEnableSleep
        {
            get { return isEnableSleep; }
            set { isEnableSleep = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// Ptc1Status to Ptc8Status are eight independent CommonOpenEnum fields in two blocks of
        /// four. The second block comes after the frequency lock limits, so code that scans all
        /// eight must cover both blocks.
        /// </summary>
        private object ptc1Status;// Ptc1 状态
        public object Ptc1Status
        {
            get { return ptc1Status; }
            set { ptc1Status = (CommonEnum.CommonOpenEnum)value; }
        }

        private object ptc2Status;// Ptc2 状态
        public object Ptc2Status
        {
            get { return ptc2Status; }
            set { ptc2Status = (CommonEnum.CommonOpenEnum)value; }
        }

        private object ptc3Status;// Ptc3 状态
        public object Ptc3Status
        {
            get { return ptc3Status; }
            set { ptc3Status = (CommonEnum.CommonOpenEnum)value; }
        }

        private object ptc4Status;// Ptc4 状态
        public object Ptc4Status
        {
            get { return ptc4Status; }
            set { ptc4Status = (CommonEnum.CommonOpenEnum)value; }
        }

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
        /// LineControlPower unboxes to CommonYesEnum here, whereas the same-named property in
        /// IDU_C1_Other unboxes to SwitchEnum. The two getters therefore return different enum
        /// types for the same property name.
        /// </summary>
        private object lineControlPower;//运行开关
        public object LineControlPower
        {
            get { return lineControlPower; }
            set { lineControlPower = (CommonEnum.CommonYesEnum)value; }
        }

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

        /// <summary>
        /// Like the Ptc fields, WaterOff1Status to WaterOff8Status are independent CommonOpenEnum
        /// fields split into two blocks of four, with 5 to 8 declared near the end.
        /// </summary>
        private object waterOff1Status;// 加湿桶1禁止加湿时段状态
        public object WaterOff1Status
        {
            get { return waterOff1Status; }
            set { waterOff1Status = (CommonEnum.CommonOpenEnum)value; }
        }

        private object waterOff2Status;// 加湿桶2禁止加湿时段状态
        public object WaterOff2Status
        {
            get { return waterOff2Status; }
            set { waterOff2Status = (CommonEnum.CommonOpenEnum)value; }
        }

        private object waterOff3Status;// 加湿桶3禁止加湿时段状态
        public object WaterOff3Status
        {
            get { return waterOff3Status; }
            set { waterOff3Status = (CommonEnum.CommonOpenEnum)value; }
        }

        private object waterOff4Status;// 加湿桶4禁止加湿时段状态
        public object WaterOff4Status
        {
            get { return waterOff4Status; }
            set { waterOff4Status = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// IduFaultCode is a string, unlike HumidityFaultCode, which is int?. Before assignment it
        /// is null, not an empty string.
        /// </summary>
        private string iduFaultCode;//室内机故障代码
        public string IduFaultCode
        {
            get { return iduFaultCode; }
            set { iduFaultCode = value; }
        }

        private int? exv;//EXV
        public int? Exv
        {
            get { return exv; }
            set { exv = value; }
        }

        /// <summary>
        /// This flag is a CommonYesEnum yes/no value, and nothing in this class reads it to change
        /// how other fields are stored.
        /// </summary>
        private object isChannelConfig;//通道配置
        public object IsChannelConfig
        {
            get { return isChannelConfig; }
            set { isChannelConfig = (CommonEnum.CommonYesEnum)value; }
        }

        private double? energyNeed;//节能需求
        public double? EnergyNeed
        {
            get { return energyNeed; }
            set { energyNeed = value; }
        }

        private double? autoModeHeatTemperature;//自动模式制热温度
        public double? AutoModeHeatTemperature
        {
            get { return autoModeHeatTemperature; }
            set { autoModeHeatTemperature = value; }
        }

        private int? humidify5Address;//加湿桶5液位
        public int? Humidify5Address
        {
            get { return humidify5Address; }
            set { humidify5Address = value; }
        }

        /// <summary>
        /// TempRadixPoint is kept on its own. No property here adds it to IduT1Temperature or to
        /// any other temperature.
        /// </summary>
        private double? tempRadixPoint;//温度小数
        public double? TempRadixPoint
        {
            get { return tempRadixPoint; }
            set { tempRadixPoint = value; }
        }

        /// <summary>
        /// AirQuality and SelfClean unbox to the model.enums.v6 enums, so they read back as those
        /// types rather than as the Common enums used elsewhere.
        /// </summary>
        private object airQuality;//室内空气质量
        public object AirQuality
        {
            get { return airQuality; }
            set { airQuality = (model.enums.v6.AirQualityEnum)value; }
        }

        private object selfClean;//自清洁
        public object SelfClean
        {
            get { return selfClean; }
            set { selfClean = (model.enums.v6.SelfCleanEnum)value; }
        }

        private int? humidify6Address;//加湿桶6液位
        public int? Humidify6Address
        {
            get { return humidify6Address; }
            set { humidify6Address = value; }
        }

        private object sterilizeSwitch;//杀菌开关
        public object SterilizeSwitch
        {
            get { return sterilizeSwitch; }
            set { sterilizeSwitch = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// HumiditySwitch, HumiditySwitchStatus and IsOpenHumidification are independent, and
        /// setting one does not update the others.
        /// </summary>
        private int? humiditySwitch;//加湿开关
        public int? HumiditySwitch
        {
            get { return humiditySwitch; }
            set { humiditySwitch = value; }
        }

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

        private int? humidityPipelineMatch;//加湿管路匹配
        public int? HumidityPipelineMatch
        {
            get { return humidityPipelineMatch; }
            set { humidityPipelineMatch = value; }
        }

        private int? oneKeyWater;//加湿桶一键排水设置
        public int? OneKeyWater
        {
            get { return oneKeyWater; }
            set { oneKeyWater = value; }
        }

        private object isRemoteShutdown;//远程关机
        public object IsRemoteShutdown
        {
            get { return isRemoteShutdown; }
            set { isRemoteShutdown = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// IsRefrigerantSignal is an int? even though it has the Is prefix, while
        /// IsRefrigerantLeakage above is an enum flag. This one holds a number and reads back
        /// unchanged.
        /// </summary>
        private int? isRefrigerantSignal;//冷媒信号
        public int? IsRefrigerantSignal
        {
            get { return isRefrigerantSignal; }
            set { isRefrigerantSignal = value; }
        }

        private int? humidify7Address;//加湿桶7液位
        public int? Humidify7Address
        {
            get { return humidify7Address; }
            set { humidify7Address = value; }
        }

        /// <summary>
        /// DetectTemperature is int?, unlike IduT1Temperature, which is double?, so the two cannot
        /// hold the same precision.
        /// </summary>
        private int? detectTemperature;//室内温度检测值
        public int? DetectTemperature
        {
            get { return detectTemperature; }
            set { detectTemperature = value; }
        }

        /// <summary>
        /// The frequency gear and the four lock limits are plain int? values. Nothing here enforces
        /// Minus &lt;= Plus, so LockSpeedMinus 5 with LockSpeedPlus 3 is stored exactly as given.
        /// </summary>
        private int? lockFrequencyGear;//锁定频率档位
        public int? LockFrequencyGear
        {
            get { return lockFrequencyGear; }
            set { lockFrequencyGear = value; }
        }

        private int? humidify8Address;//加湿桶8液位
        public int? Humidify8Address
        {
            get { return humidify8Address; }
            set { humidify8Address = value; }
        }

        private double? freshTATemperature;//新风TA温度
        public double? FreshTATemperature
        {
            get { return freshTATemperature; }
            set { freshTATemperature = value; }
        }

        private int? lockSpeedPlus;//锁定线控器风速上限
        public int? LockSpeedPlus
        {
            get { return lockSpeedPlus; }
            set { lockSpeedPlus = value; }
        }

        private int? lockSpeedMinus;//锁定线控器风速下限
        public int? LockSpeedMinus
        {
            get { return lockSpeedMinus; }
            set { lockSpeedMinus = value; }
        }

        private int? lockFrequencyPlus;// 锁定线控器频率上限
        public int? LockFrequencyPlus
        {
            get { return lockFrequencyPlus; }
            set { lockFrequencyPlus = value; }
        }

        private int? lockFrequencyMinus;//锁定线控器频率下限
        public int? LockFrequencyMinus
        {
            get { return lockFrequencyMinus; }
            set { lockFrequencyMinus = value; }
        }

        private object ptc5Status;// Ptc5 状态
        public object Ptc5Status
        {
            get { return ptc5Status; }
            set { ptc5Status = (CommonEnum.CommonOpenEnum)value; }
        }

        private object ptc6Status;// Ptc6 状态
        public object Ptc6Status
        {
            get { return ptc6Status; }
            set { ptc6Status = (CommonEnum.CommonOpenEnum)value; }
        }

        private object ptc7Status;// Ptc7 状态
        public object Ptc7Status
        {
            get { return ptc7Status; }
            set { ptc7Status = (CommonEnum.CommonOpenEnum)value; }
        }

        private object ptc8Status;// Ptc8 状态
        public object Ptc8Status
        {
            get { return ptc8Status; }
            set { ptc8Status = (CommonEnum.CommonOpenEnum)value; }
        }

        private object waterOff5Status;// 加湿桶5禁止加湿时段状态
        public object WaterOff5Status
        {
            get { return waterOff5Status; }
            set { waterOff5Status = (CommonEnum.CommonOpenEnum)value; }
        }

        private object waterOff6Status;// 加湿桶6禁止加湿时段状态
        public object WaterOff6Status
        {
            get { return waterOff6Status; }
            set { waterOff6Status = (CommonEnum.CommonOpenEnum)value; }
        }

        private object waterOff7Status;// 加湿桶7禁止加湿时段状态
        public object WaterOff7Status
        {
            get { return waterOff7Status; }
            set { waterOff7Status = (CommonEnum.CommonOpenEnum)value; }
        }

        private object waterOff8Status;// 加湿桶8禁止加湿时段状态
        public object WaterOff8Status
        {
            get { return waterOff8Status; }
            set { waterOff8Status = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// HumidityValue and IsOpenHumidification match IDU_C1_Other's properties in name and enum
        /// type. Assigning one class's getter result to the other's setter passes the boxed
        /// CommonOpenEnum through its unboxing cast unchanged.
        /// </summary>
        private int? humidityValue;//加湿量
        public int? HumidityValue
        {
            get { return humidityValue; }
            set { humidityValue = value; }
        }

        private object isOpenHumidification;//是否开启加湿
        public object IsOpenHumidification
        {
            get { return isOpenHumidification; }
            set { isOpenHumidification = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// Unlike every other value-type field here, this one is not nullable. An unassigned
        /// instance reports DateTime.MinValue rather than null, so a check for a missing time must
        /// compare against that value.
        /// </summary>
        private DateTime createDateTime;//产生时间
        public DateTime CreateDateTime
        {
            get { return createDateTime; }
            set { createDateTime = value; }
        }

        /// <summary>
        /// DataFrames is stored as given, and nothing in this class computes it from or checks it
        /// against the other fields.
        /// </summary>
        private int? dataFrames;//数据帧和
        public int? DataFrames
        {
            get { return dataFrames; }
            set { dataFrames = value; }
        }
    }
}
