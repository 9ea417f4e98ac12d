/*
 * Holds plain data for fault analysis: driver sampling configuration values, parameter definition
 * rows, per-device fault text slots and split high/low waveform channel readings, plus five
 * subclasses that add a group number to existing record types. Most values are nullable ints or
 * strings behind hand-written properties with backing fields, so null separates a value never
 * filled from a real zero. The only logic is in FaultInformation, where DeviceType converts
 * whatever is assigned into FaultDeviceTypeEnum and DeviceTypeName is derived from it on each
 * read. Nothing here computes the documented frame arithmetic or checks the documented value
 * ranges; whoever fills the objects supplies those values.
 */
using System;

namespace model.FaultAnalysis
{
    /// <summary>
    /// 驱动器采样信息配置值类
    /// </summary>
    public class DriverInformation
    {
        /// <summary>
        /// 当前故障帧数与前一个故障的正常帧总数之和
        /// </summary>
        int? groupId;
        /// <summary>
        /// Nullable, so a record whose group has not been worked out reads null rather than 0; the
        /// class stores whatever is assigned and computes nothing from frame counts itself.
        /// </summary>
        public int? GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }
        /// <summary>
        /// GroupId+正常帧总数
        /// </summary>
        int? dataFrames;
        /// <summary>
        /// Stored independently of GroupId, so nothing keeps the documented sum in step: if GroupId
        /// changes, DataFrames has to be set again by whoever fills the object. For example,
        /// GroupId 30 with 5 normal frames calls for DataFrames 35.
        /// </summary>
        public int? DataFrames
        {
            get { return dataFrames; }
            set { dataFrames = value; }
        }
        /// <summary>
        /// 故障电机 0：无故障，1：压缩机驱动器故障 2：风机驱动器故障 3:压缩机和风机驱动器同时故障 
        /// </summary>
        int? faultMotor;
        /// <summary>
        /// Only codes 0 to 3 are documented, with 3 marking both drivers at once, but the int?
        /// accepts any value and null means no reading, so code that branches on it needs a default
        /// case.
        /// </summary>
        public int? FaultMotor
        {
            get { return faultMotor; }
            set { faultMotor = value; }
        }
        /// <summary>
        /// 故障总数 u8
        /// </summary>
        int? faultCount;
        /// <summary>
        /// The u8 tag gives 0 to 255 as the range of the raw field; the property itself checks
        /// nothing and would keep a larger or negative number as given.
        /// </summary>
        public int? FaultCount
        {
            get { return faultCount; }
            set { faultCount = value; }
        }
        /// <summary>
        /// 故障码 u16
        /// </summary>
        int? faultCode;
        /// <summary>
        /// A u16 code (0 to 65535) fits in int without sign trouble; FaultMotorCode is a separate
        /// slot, and nothing ties the two codes together.
        /// </summary>
        public int? FaultCode
        {
            get { return faultCode; }
            set { faultCode = value; }
        }

        /// <summary>
        /// 驱动器版本 u32
        /// </summary>
        int? driverVersion;
        /// <summary>
        /// Kept apart from FaultMotorDriverVersion, so one record can carry a driver version and a
        /// different version for the faulted motor's driver.
        /// </summary>
        public int? DriverVersion
        {
            get { return driverVersion; }
            set { driverVersion = value; }
        }
        /// <summary>
        /// 故障电机驱动器版本 u32
        /// </summary>
        int? faultMotorDriverVersion;
        public int? FaultMotorDriverVersion
        {
            get { return faultMotorDriverVersion; }
            set { faultMotorDriverVersion = value; }
        }
        /// <summary>
        /// Has no description of its own; it is stored next to FaultCode and FaultMotor without any
        /// check against either.
        /// </summary>
        int? faultMotorCode;
        public int? FaultMotorCode
        {
            get { return faultMotorCode; }
            set { faultMotorCode = value; }
        }

        /// <summary>
        /// 故障发生时间 u16
        /// </summary>
        int? faultTime;
        /// <summary>
        /// Held as a raw u16 number rather than a DateTime, so any conversion to clock time happens
        /// outside this class.
        /// </summary>
        public int? FaultTime
        {
            get { return faultTime; }
            set { faultTime = value; }
        }
        /// <summary>
        /// 压缩机设定转速 u16
        /// </summary>
        int? compressorSetSpeed;
        /// <summary>
        /// Set speeds for the compressor and the fan sit apart from their running values further
        /// down, and no unit conversion is applied to either.
        /// </summary>
        public int? CompressorSetSpeed
        {
            get { return compressorSetSpeed; }
            set { compressorSetSpeed = value; }
        }
        /// <summary>
        /// 风机设定转速 u16
        /// </summary>
        int? fanSetSpeed;
        public int? FanSetSpeed
        {
            get { return fanSetSpeed; }
            set { fanSetSpeed = value; }
        }

        /// <summary>
        /// 环温 u8
        /// </summary>
        int? ambientTemperature;
        /// <summary>
        /// Marked u8, while the module temperatures further down are marked i8; the property stores
        /// the number as given and applies no sign or offset handling.
        /// </summary>
        public int? AmbientTemperature
        {
            get { return ambientTemperature; }
            set { ambientTemperature = value; }
        }
        /// <summary>
        /// 运行模式 u8
        /// </summary>
        int? runModel;
        /// <summary>
        /// The mode code is stored as a bare int; unlike DeviceType in FaultInformation, no enum or
        /// name lookup exists for it in this class.
        /// </summary>
        public int? RunModel
        {
            get { return runModel; }
            set { runModel = value; }
        }
        /// <summary>
        /// 压缩机运行频率 u16
        /// </summary>
        int? compressorRunFrequency;
        /// <summary>
        /// The frequency is stored as its raw u16 number; it is not converted to any unit or
        /// compared with CompressorSetSpeed here.
        /// </summary>
        public int? CompressorRunFrequency
        {
            get { return compressorRunFrequency; }
            set { compressorRunFrequency = value; }
        }
        /// <summary>
        /// 压缩机运行电流  u16
        /// </summary>
        int? compressorRunElectricity;
        public int? CompressorRunElectricity
        {
            get { return compressorRunElectricity; }
            set { compressorRunElectricity = value; }
        }
        /// <summary>
        /// 压机模块温度 i8
        /// </summary>
        int? compressorModuleTemp;
        /// <summary>
        /// An i8 has a raw range of -128 to 127. Because the property is int?, a negative reading
        /// survives only if whoever fills it sign-extends the byte: raw 0xF6 has to arrive as -10,
        /// not 246.
        /// </summary>
        public int? CompressorModuleTemp
        {
            get { return compressorModuleTemp; }
            set { compressorModuleTemp = value; }
        }

        /// <summary>
        /// 压缩机故障前一个MTD 周期母线电压 u16
        /// </summary>
        int? boforeCompressorFaultVs;
        public int? BoforeCompressorFaultVs
        {
            get { return boforeCompressorFaultVs; }
            set { boforeCompressorFaultVs = value; }
        }
        /// <summary>
        /// 压缩机故障前一个MTD 周期调制比 u8
        /// </summary>
        int? boforeCompressorFaultModulationRate;
        /// <summary>
        /// The u8 ratio is kept as a raw number, so any scaling into a fraction is left to the
        /// reader of the value.
        /// </summary>
        public int? BoforeCompressorFaultModulationRate
        {
            get { return boforeCompressorFaultModulationRate; }
            set { boforeCompressorFaultModulationRate = value; }
        }

        /// <summary>
        /// 风机运行速度 u8
        /// </summary>
        int? fanRunSpeed;
        /// <summary>
        /// Marked u8, while FanSetSpeed is marked u16, so the two fan speeds have different raw
        /// ranges (0 to 255 against 0 to 65535) and need not share a scale.
        /// </summary>
        public int? FanRunSpeed
        {
            get { return fanRunSpeed; }
            set { fanRunSpeed = value; }
        }
        /// <summary>
        /// 风机运行电流 u16
        /// </summary>
        int? fanRunElectricity;
        public int? FanRunElectricity
        {
            get { return fanRunElectricity; }
            set { fanRunElectricity = value; }
        }
        /// <summary>
        /// 风机模块温度 i8
        /// </summary>
        int? fanModuleTemp;
        /// <summary>
        /// The same sign-extension rule as for CompressorModuleTemp applies: raw byte 0xF6 should
        /// be stored as -10.
        /// </summary>
        public int? FanModuleTemp
        {
            get { return fanModuleTemp; }
            set { fanModuleTemp = value; }
        }

        /// <summary>
        /// 风机故障前一个MTD 周期母线电压 u16
        /// </summary>
        int? boforeFanFaultVs;
        /// <summary>
        /// Fan counterpart of BoforeCompressorFaultVs; compressor and fan keep separate pre-fault
        /// voltage and modulation fields because FaultMotor allows either driver, or both, to be
        /// the one at fault.
        /// </summary>
        public int? BoforeFanFaultVs
        {
            get { return boforeFanFaultVs; }
            set { boforeFanFaultVs = value; }
        }
        /// <summary>
        /// 风机故障前一个MTD 周期调制比 u8
        /// </summary>
        int? boforeFanFaultModulationRate;
        public int? BoforeFanFaultModulationRate
        {
            get { return boforeFanFaultModulationRate; }
            set { boforeFanFaultModulationRate = value; }
        }

        /// <summary>
        /// 故障瞬时电压 u16
        /// </summary>
        int? faultVoltage;
        /// <summary>
        /// The instantaneous value sits beside the 10 s maximum and minimum; the class keeps no
        /// ordering among the three numbers.
        /// </summary>
        public int? FaultVoltage
        {
            get { return faultVoltage; }
            set { faultVoltage = value; }
        }
        /// <summary>
        /// 故障10s内母线电压最大值 u16
        /// </summary>
        int? fault10sVoltageMax;
        /// <summary>
        /// The maximum and minimum over the 10 s window are stored separately; nothing checks that
        /// Min is not above Max, so a swapped pair is kept as given.
        /// </summary>
        public int? Fault10sVoltageMax
        {
            get { return fault10sVoltageMax; }
            set { fault10sVoltageMax = value; }
        }
        /// <summary>
        /// 故障10s内母线电压最小值 u16
        /// </summary>
        int? fault10sVoltageMin;
        public int? Fault10sVoltageMin
        {
            get { return fault10sVoltageMin; }
            set { fault10sVoltageMin = value; }
        }
        /// <summary>
        /// 故障MTD周期谐波 u16
        /// </summary>
        int? poweRharmonic;
        /// <summary>
        /// The mixed capitalisation is the public name as written, so anything that binds by
        /// property name has to use PoweRharmonic exactly.
        /// </summary>
        public int? PoweRharmonic
        {
            get { return poweRharmonic; }
            set { poweRharmonic = value; }
        }
        /// <summary>
        /// 故障1s内最大电流 u16
        /// </summary>
        int? fault1sElectricityMax;
        public int? Fault1sElectricityMax
        {
            get { return fault1sElectricityMax; }
            set { fault1sElectricityMax = value; }
        }
        /// <summary>
        /// 故障10ms内最大电流 u16
        /// </summary>
        int? fault10msElectricityMax;
        /// <summary>
        /// The 10 ms and 1 s current peaks are separate fields; neither is derived from the other
        /// here.
        /// </summary>
        public int? Fault10msElectricityMax
        {
            get { return fault10msElectricityMax; }
            set { fault10msElectricityMax = value; }
        }
        /// <summary>
        /// 故障数据采样周期 u16
        /// </summary>
        int? faultDataSamplingPeriod;
        /// <summary>
        /// Stored as given; nothing in this class uses it to scale FaultTime or any waveform value.
        /// </summary>
        public int? FaultDataSamplingPeriod
        {
            get { return faultDataSamplingPeriod; }
            set { faultDataSamplingPeriod = value; }
        }
        /// <summary>
        /// 当最大频率夹角在60度至120度之间，记录电机启动转速 u16 
        /// </summary>
        int? faultmotorStartSpeed;
        /// <summary>
        /// Filled only under the angle condition in its description, so null can mean the condition
        /// did not hold or that the value was never read, and the class cannot tell which.
        /// </summary>
        public int? FaultMotorStartSpeed
        {
            get { return faultmotorStartSpeed; }
            set { faultmotorStartSpeed = value; }
        }
    }
    /// <summary>
    /// 故障分析类
    /// </summary>
    public class FaultAnalysisParameter
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        public int Uid { get; set; }
        /// <summary>
        /// 属性字段
        /// </summary>
        public string Fields { get; set; }
        /// <summary>
        /// 属性名称
        /// </summary>
        public string ParametersName { get; set; }
        /// <summary>
        /// 中文
        /// </summary>
        public string Cn { get; set; }
        /// <summary>
        /// 英文
        /// </summary>
        public string En { get; set; }
        /// <summary>
        /// 0.索引 1.驱动器采样信息配置 2.故障数据波形轨迹 3.实时数据监视4.故障数据分析参数配置
        /// </summary>
        public int Type { get; set; }
    }
    /// <summary>
    /// 故障信息
    /// </summary>
    public class FaultInformation
    {
        /// <summary>
        /// Has no description; it is held as int?, like the group and frame numbers in the other
        /// classes, and is not derived from anything here.
        /// </summary>
        int? groupFrames;
        public int? GroupFrames
        {
            get { return groupFrames; }
            set { groupFrames = value; }
        }
        /// <summary>
        /// 故障数量
        /// </summary>
        int? faultNumber;
        /// <summary>
        /// The count is not tied to how many DevicesFault slots are filled; setting FaultNumber to
        /// 3 leaves all 68 slots as they were.
        /// </summary>
        public int? FaultNumber
        {
            get { return faultNumber; }
            set { faultNumber = value; }
        }
        /// <summary>
        /// 协议类型
        /// </summary>
        string protocolType;
        /// <summary>
        /// Free text; no list of accepted protocol values is enforced.
        /// </summary>
        public string ProtocolType
        {
            get { return protocolType; }
            set { protocolType = value; }
        }
        /// <summary>
        /// A non-nullable enum field, so before any assignment it holds the enum's zero value and
        /// DeviceType never reads null.
        /// </summary>
        FaultDeviceTypeEnum deviceType;
        /// <summary>
        /// Typed as object so callers can assign a boxed int, a long, a numeric string or the enum
        /// itself. Convert.ToInt32 turns the value into an int, and the cast accepts any int,
        /// whether or not the enum defines it. Assigning null stores 0, 2.5 rounds to 2, "abc"
        /// throws FormatException and a long beyond the int range throws OverflowException. Reading
        /// returns the boxed enum, not the value that was passed in.
        /// </summary>
        public object DeviceType
        {
            get { return deviceType; }
            set { deviceType = (FaultDeviceTypeEnum)Convert.ToInt32(value); }
        }
        /// <summary>
        /// Recomputed on every read from the current deviceType through
        /// SystemCommon.GetDescription, so it follows later DeviceType assignments; with no setter,
        /// it cannot be assigned directly.
        /// </summary>
        public string DeviceTypeName
        {
            get
            {
                return util.SystemCommon.GetDescription(deviceType);
            }
        }

        /// <summary>
        /// Starts the 68 numbered string slots, DevicesFault1 to DevicesFault68, each with its own
        /// field and plain get/set. No array or indexer covers them, so code that walks them has to
        /// name each property or reach it by reflection.
        /// </summary>
        string devicesFault1;
        public string DevicesFault1
        {
            get { return devicesFault1; }
            set { devicesFault1 = value; }
        }

        string devicesFault2;
        public string DevicesFault2
        {
            get { return devicesFault2; }
            set { devicesFault2 = value; }
        }

        string devicesFault3;
        public string DevicesFault3
        {
            get { return devicesFault3; }
            set { devicesFault3 = value; }
        }

        string devicesFault4;
        public string DevicesFault4
        {
            get { return devicesFault4; }
            set { devicesFault4 = value; }
        }

        string devicesFault5;
        public string DevicesFault5
        {
            get { return devicesFault5; }
            set { devicesFault5 = value; }
        }

        string devicesFault6;
        public string DevicesFault6
        {
            get { return devicesFault6; }
            set { devicesFault6 = value; }
        }

        string devicesFault7;
        public string DevicesFault7
        {
            get { return devicesFault7; }
            set { devicesFault7 = value; }
        }

        /// <summary>
        /// Each slot is independent: changing one leaves its neighbours untouched, and an unset
        /// slot reads null, not an empty string.
        /// </summary>
        string devicesFault8;
        public string DevicesFault8
        {
            get { return devicesFault8; }
            set { devicesFault8 = value; }
        }

        string devicesFault9;
        public string DevicesFault9
        {
            get { return devicesFault9; }
            set { devicesFault9 = value; }
        }

        string devicesFault10;
        public string DevicesFault10
        {
            get { return devicesFault10; }
            set { devicesFault10 = value; }
        }

        string devicesFault11;
        public string DevicesFault11
        {
            get { return devicesFault11; }
            set { devicesFault11 = value; }
        }

        string devicesFault12;
        public string DevicesFault12
        {
            get { return devicesFault12; }
            set { devicesFault12 = value; }
        }

        string devicesFault13;
        public string DevicesFault13
        {
            get { return devicesFault13; }
            set { devicesFault13 = value; }
        }

        string devicesFault14;
        public string DevicesFault14
        {
            get { return devicesFault14; }
            set { devicesFault14 = value; }
        }

        /// <summary>
        /// Numbering starts at 1 with no zero slot, and each backing field carries the same number
        /// as its property, such as devicesFault15 behind DevicesFault15.
        /// </summary>
        string devicesFault15;
        public string DevicesFault15
        {
            get { return devicesFault15; }
            set { devicesFault15 = value; }
        }

        string devicesFault16;
        public string DevicesFault16
        {
            get { return devicesFault16; }
            set { devicesFault16 = value; }
        }

        string devicesFault17;
        public string DevicesFault17
        {
            get { return devicesFault17; }
            set { devicesFault17 = value; }
        }

        string devicesFault18;
        public string DevicesFault18
        {
            get { return devicesFault18; }
            set { devicesFault18 = value; }
        }

        string devicesFault19;
        public string DevicesFault19
        {
            get { return devicesFault19; }
            set { devicesFault19 = value; }
        }

        string devicesFault20;
        public string DevicesFault20
        {
            get { return devicesFault20; }
            set { devicesFault20 = value; }
        }

        string devicesFault21;
        public string DevicesFault21
        {
            get { return devicesFault21; }
            set { devicesFault21 = value; }
        }

        string devicesFault22;
        public string DevicesFault22
        {
            get { return devicesFault22; }
            set { devicesFault22 = value; }
        }

        string devicesFault23;
        public string DevicesFault23
        {
            get { return devicesFault23; }
            set { devicesFault23 = value; }
        }

        string devicesFault24;
        public string DevicesFault24
        {
            get { return devicesFault24; }
            set { devicesFault24 = value; }
        }

        string devicesFault25;
        public string DevicesFault25
        {
            get { return devicesFault25; }
            set { devicesFault25 = value; }
        }

        string devicesFault26;
        public string DevicesFault26
        {
            get { return devicesFault26; }
            set { devicesFault26 = value; }
        }

        string devicesFault27;
        public string DevicesFault27
        {
            get { return devicesFault27; }
            set { devicesFault27 = value; }
        }

        string devicesFault28;
        public string DevicesFault28
        {
            get { return devicesFault28; }
            set { devicesFault28 = value; }
        }

        string devicesFault29;
        public string DevicesFault29
        {
            get { return devicesFault29; }
            set { devicesFault29 = value; }
        }

        string devicesFault30;
        public string DevicesFault30
        {
            get { return devicesFault30; }
            set { devicesFault30 = value; }
        }

        string devicesFault31;
        public string DevicesFault31
        {
            get { return devicesFault31; }
            set { devicesFault31 = value; }
        }

        string devicesFault32;
        public string DevicesFault32
        {
            get { return devicesFault32; }
            set { devicesFault32 = value; }
        }

        string devicesFault33;
        public string DevicesFault33
        {
            get { return devicesFault33; }
            set { devicesFault33 = value; }
        }

        string devicesFault34;
        public string DevicesFault34
        {
            get { return devicesFault34; }
            set { devicesFault34 = value; }
        }

        /// <summary>
        /// Being strings, the slots accept any text; nothing ties their content to DeviceType,
        /// ProtocolType or FaultNumber.
        /// </summary>
        string devicesFault35;
        public string DevicesFault35
        {
            get { return devicesFault35; }
            set { devicesFault35 = value; }
        }

        string devicesFault36;
        public string DevicesFault36
        {
            get { return devicesFault36; }
            set { devicesFault36 = value; }
        }

        string devicesFault37;
        public string DevicesFault37
        {
            get { return devicesFault37; }
            set { devicesFault37 = value; }
        }

        string devicesFault38;
        public string DevicesFault38
        {
            get { return devicesFault38; }
            set { devicesFault38 = value; }
        }

        string devicesFault39;
        public string DevicesFault39
        {
            get { return devicesFault39; }
            set { devicesFault39 = value; }
        }

        string devicesFault40;
        public string DevicesFault40
        {
            get { return devicesFault40; }
            set { devicesFault40 = value; }
        }

        string devicesFault41;
        public string DevicesFault41
        {
            get { return devicesFault41; }
            set { devicesFault41 = value; }
        }

        string devicesFault42;
        public string DevicesFault42
        {
            get { return devicesFault42; }
            set { devicesFault42 = value; }
        }

        string devicesFault43;
        public string DevicesFault43
        {
            get { return devicesFault43; }
            set { devicesFault43 = value; }
        }

        string devicesFault44;
        public string DevicesFault44
        {
            get { return devicesFault44; }
            set { devicesFault44 = value; }
        }

        string devicesFault45;
        public string DevicesFault45
        {
            get { return devicesFault45; }
            set { devicesFault45 = value; }
        }

        string devicesFault46;
        public string DevicesFault46
        {
            get { return devicesFault46; }
            set { devicesFault46 = value; }
        }

        string devicesFault47;
        public string DevicesFault47
        {
            get { return devicesFault47; }
            set { devicesFault47 = value; }
        }

        string devicesFault48;
        public string DevicesFault48
        {
            get { return devicesFault48; }
            set { devicesFault48 = value; }
        }

        string devicesFault49;
        public string DevicesFault49
        {
            get { return devicesFault49; }
            set { devicesFault49 = value; }
        }

        string devicesFault50;
        public string DevicesFault50
        {
            get { return devicesFault50; }
            set { devicesFault50 = value; }
        }

        string devicesFault51;
        public string DevicesFault51
        {
            get { return devicesFault51; }
            set { devicesFault51 = value; }
        }

        string devicesFault52;
        public string DevicesFault52
        {
            get { return devicesFault52; }
            set { devicesFault52 = value; }
        }

        string devicesFault53;
        public string DevicesFault53
        {
            get { return devicesFault53; }
            set { devicesFault53 = value; }
        }

        string devicesFault54;
        public string DevicesFault54
        {
            get { return devicesFault54; }
            set { devicesFault54 = value; }
        }

        string devicesFault55;
        public string DevicesFault55
        {
            get { return devicesFault55; }
            set { devicesFault55 = value; }
        }

        string devicesFault56;
        public string DevicesFault56
        {
            get { return devicesFault56; }
            set { devicesFault56 = value; }
        }

        string devicesFault57;
        public string DevicesFault57
        {
            get { return devicesFault57; }
            set { devicesFault57 = value; }
        }

        string devicesFault58;
        public string DevicesFault58
        {
            get { return devicesFault58; }
            set { devicesFault58 = value; }
        }

        string devicesFault59;
        public string DevicesFault59
        {
            get { return devicesFault59; }
            set { devicesFault59 = value; }
        }

        string devicesFault60;
        public string DevicesFault60
        {
            get { return devicesFault60; }
            set { devicesFault60 = value; }
        }

        string devicesFault61;
        public string DevicesFault61
        {
            get { return devicesFault61; }
            set { devicesFault61 = value; }
        }

        string devicesFault62;
        public string DevicesFault62
        {
            get { return devicesFault62; }
            set { devicesFault62 = value; }
        }

        string devicesFault63;
        public string DevicesFault63
        {
            get { return devicesFault63; }
            set { devicesFault63 = value; }
        }

        string devicesFault64;
        public string DevicesFault64
        {
            get { return devicesFault64; }
            set { devicesFault64 = value; }
        }

        string devicesFault65;
        public string DevicesFault65
        {
            get { return devicesFault65; }
            set { devicesFault65 = value; }
        }

        string devicesFault66;
        public string DevicesFault66
        {
            get { return devicesFault66; }
            set { devicesFault66 = value; }
        }

        string devicesFault67;
        public string DevicesFault67
        {
            get { return devicesFault67; }
            set { devicesFault67 = value; }
        }

        /// <summary>
        /// The highest slot; this class has no room for a sixty-ninth entry.
        /// </summary>
        string devicesFault68;
        public string DevicesFault68
        {
            get { return devicesFault68; }
            set { devicesFault68 = value; }
        }
    }
    /// <summary>
    /// 故障波形数据
    /// </summary>
    public class FaultWaveformData
    {
        /// <summary>
        /// 当前故障帧数与前一个故障的正常帧总数之和
        /// </summary>
        int? groupId;
        /// <summary>
        /// Shares the description of DriverInformation.GroupId and is held as int?, so a waveform
        /// row without a group reads null.
        /// </summary>
        public int? GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }
        /// <summary>
        /// GroupId+10
        /// </summary>
        int? dataFrames;
        /// <summary>
        /// Unlike DriverInformation.DataFrames, the documented offset here is a fixed 10, so
        /// GroupId 30 gives DataFrames 40; the setter stores whatever it is given and neither
        /// computes nor checks this.
        /// </summary>
        public int? DataFrames
        {
            get { return dataFrames; }
            set { dataFrames = value; }
        }
        /// <summary>
        /// 采集速度通道1 高八位 全热I IPM温度
        /// </summary>
        int? celerityChannel1_H;
        /// <summary>
        /// Each channel is split into a high-byte and a low-byte property; read as one 16-bit
        /// value, they combine as H * 256 + L, so H = 1 and L = 44 give 300. The class never joins
        /// them, so both halves must be set, and a null in either half leaves that reading
        /// incomplete.
        /// </summary>
        public int? CelerityChannel1_H
        {
            get { return celerityChannel1_H; }
            set { celerityChannel1_H = value; }
        }
        /// <summary>
        /// 采集速度通道1 低八位 全热I IPM温度
        /// </summary>
        int? celerityChannel1_L;
        /// <summary>
        /// A low byte spans 0 to 255; when halves are combined, a larger value spills into the high
        /// half, so L = 300 with H = 0 reads the same as H = 1 with L = 44.
        /// </summary>
        public int? CelerityChannel1_L
        {
            get { return celerityChannel1_L; }
            set { celerityChannel1_L = value; }
        }
        /// <summary>
        /// 采集速度通道2 高八位,全热II IPM温度
        /// </summary>
        int? celerityChannel2_H;
        public int? CelerityChannel2_H
        {
            get { return celerityChannel2_H; }
            set { celerityChannel2_H = value; }
        }
        /// <summary>
        /// 采集速度通道2 低八位,全热II IPM温度
        /// </summary>
        int? celerityChannel2_L;
        public int? CelerityChannel2_L
        {
            get { return celerityChannel2_L; }
            set { celerityChannel2_L = value; }
        }
        /// <summary>
        /// 采集速度通道3 高八位
        /// </summary>
        int? celerityChannel3_H;
        public int? CelerityChannel3_H
        {
            get { return celerityChannel3_H; }
            set { celerityChannel3_H = value; }
        }
        /// <summary>
        /// 采集速度通道3 低八位
        /// </summary>
        int? celerityChannel3_L;
        public int? CelerityChannel3_L
        {
            get { return celerityChannel3_L; }
            set { celerityChannel3_L = value; }
        }
        /// <summary>
        /// 采集速度通道4 高八位
        /// </summary>
        int? celerityChannel4_H;
        public int? CelerityChannel4_H
        {
            get { return celerityChannel4_H; }
            set { celerityChannel4_H = value; }
        }
        /// <summary>
        /// 采集速度通道4 低八位
        /// </summary>
        int? celerityChannel4_L;
        public int? CelerityChannel4_L
        {
            get { return celerityChannel4_L; }
            set { celerityChannel4_L = value; }
        }
        /// <summary>
        /// 采集慢速通道1 高八位
        /// </summary>
        int? slowChannel1_H;
        /// <summary>
        /// The slow channels use the same high/low byte split as the fast ones: four channels of
        /// two halves each, which makes sixteen byte properties before the X_ set begins.
        /// </summary>
        public int? SlowChannel1_H
        {
            get { return slowChannel1_H; }
            set { slowChannel1_H = value; }
        }
        /// <summary>
        /// 采集慢速通道1 低八位
        /// </summary>
        int? slowChannel1_L;
        public int? SlowChannel1_L
        {
            get { return slowChannel1_L; }
            set { slowChannel1_L = value; }
        }
        /// <summary>
        /// 采集慢速通道2 高八位
        /// </summary>
        int? slowChannel2_H;
        public int? SlowChannel2_H
        {
            get { return slowChannel2_H; }
            set { slowChannel2_H = value; }
        }
        /// <summary>
        /// 采集慢速通道2 低八位
        /// </summary>
        int? slowChannel2_L;
        public int? SlowChannel2_L
        {
            get { return slowChannel2_L; }
            set { slowChannel2_L = value; }
        }
        /// <summary>
        /// 采集慢速通道3 高八位
        /// </summary>
        int? slowChannel3_H;
        public int? SlowChannel3_H
        {
            get { return slowChannel3_H; }
            set { slowChannel3_H = value; }
        }
        /// <summary>
        /// 采集慢速通道3 低八位
        /// </summary>
        int? slowChannel3_L;
        public int? SlowChannel3_L
        {
            get { return slowChannel3_L; }
            set { slowChannel3_L = value; }
        }
        /// <summary>
        /// 采集慢速通道4 高八位
        /// </summary>
        int? slowChannel4_H;
        public int? SlowChannel4_H
        {
            get { return slowChannel4_H; }
            set { slowChannel4_H = value; }
        }
        /// <summary>
        /// 采集慢速通道4 低八位
        /// </summary>
        int? slowChannel4_L;
        public int? SlowChannel4_L
        {
            get { return slowChannel4_L; }
            set { slowChannel4_L = value; }
        }
        /// <summary>
        /// 采集速度通道1 高八位 全热I IPM温度 X_ 前
        /// </summary>
        int? x_celerityChannel1_H;
        /// <summary>
        /// The X_ properties repeat all sixteen channel halves one for one, so a record holds two
        /// complete sets side by side; each X_ property pairs with the unprefixed property for the
        /// same channel and half.
        /// </summary>
        public int? X_CelerityChannel1_H
        {
            get { return x_celerityChannel1_H; }
            set { x_celerityChannel1_H = value; }
        }
        /// <summary>
        /// 采集速度通道1 低八位 全热I IPM温度 X_ 前
        /// </summary>
        int? x_celerityChannel1_L;
        public int? X_CelerityChannel1_L
        {
            get { return x_celerityChannel1_L; }
            set { x_celerityChannel1_L = value; }
        }
        /// <summary>
        /// 采集速度通道2 高八位,全热II IPM温度 X_ 前
        /// </summary>
        int? x_celerityChannel2_H;
        public int? X_CelerityChannel2_H
        {
            get { return x_celerityChannel2_H; }
            set { x_celerityChannel2_H = value; }
        }
        /// <summary>
        /// 采集速度通道2 低八位,全热II IPM温度 X_ 前
        /// </summary>
        int? x_celerityChannel2_L;
        public int? X_CelerityChannel2_L
        {
            get { return x_celerityChannel2_L; }
            set { x_celerityChannel2_L = value; }
        }
        /// <summary>
        /// 采集速度通道3 高八位,X_ 前
        /// </summary>
        int? x_celerityChannel3_H;
        public int? X_CelerityChannel3_H
        {
            get { return x_celerityChannel3_H; }
            set { x_celerityChannel3_H = value; }
        }
        /// <summary>
        /// 采集速度通道3 低八位,X_ 前
        /// </summary>
        int? x_celerityChannel3_L;
        public int? X_CelerityChannel3_L
        {
            get { return x_celerityChannel3_L; }
            set { x_celerityChannel3_L = value; }
        }
        /// <summary>
        /// 采集速度通道4 高八位,X_ 前
        /// </summary>
        int? x_celerityChannel4_H;
        public int? X_CelerityChannel4_H
        {
            get { return x_celerityChannel4_H; }
            set { x_celerityChannel4_H = value; }
        }
        /// <summary>
        /// 采集速度通道4 低八位,X_ 前
        /// </summary>
        int? x_celerityChannel4_L;
        public int? X_CelerityChannel4_L
        {
            get { return x_celerityChannel4_L; }
            set { x_celerityChannel4_L = value; }
        }
        /// <summary>
        /// 采集慢速通道1 高八位,X_ 前
        /// </summary>
        int? x_slowChannel1_H;
        /// <summary>
        /// The H * 256 + L combination applies within the X_ set as well; joining X_SlowChannel1_H
        /// with the unprefixed SlowChannel1_L would mix halves from the two sets.
        /// </summary>
        public int? X_SlowChannel1_H
        {
            get { return x_slowChannel1_H; }
            set { x_slowChannel1_H = value; }
        }
        /// <summary>
        /// 采集慢速通道1 低八位,X_ 前
        /// </summary>
        int? x_slowChannel1_L;
        public int? X_SlowChannel1_L
        {
            get { return x_slowChannel1_L; }
            set { x_slowChannel1_L = value; }
        }
        /// <summary>
        /// 采集慢速通道2 高八位,X_ 前
        /// </summary>
        int? x_slowChannel2_H;
        public int? X_SlowChannel2_H
        {
            get { return x_slowChannel2_H; }
            set { x_slowChannel2_H = value; }
        }
        /// <summary>
        /// 采集慢速通道2 低八位,X_ 前
        /// </summary>
        int? x_slowChannel2_L;
        public int? X_SlowChannel2_L
        {
            get { return x_slowChannel2_L; }
            set { x_slowChannel2_L = value; }
        }
        /// <summary>
        /// 采集慢速通道3 高八位,X_ 前
        /// </summary>
        int? x_slowChannel3_H;
        public int? X_SlowChannel3_H
        {
            get { return x_slowChannel3_H; }
            set { x_slowChannel3_H = value; }
        }
        /// <summary>
        /// 采集慢速通道3 低八位,X_ 前
        /// </summary>
        int? x_slowChannel3_L;
        public int? X_SlowChannel3_L
        {
            get { return x_slowChannel3_L; }
            set { x_slowChannel3_L = value; }
        }
        /// <summary>
        /// 采集慢速通道4 高八位,X_ 前
        /// </summary>
        int? x_slowChannel4_H;
        public int? X_SlowChannel4_H
        {
            get { return x_slowChannel4_H; }
            set { x_slowChannel4_H = value; }
        }
        /// <summary>
        /// 采集慢速通道4 低八位,X_ 前
        /// </summary>
        int? x_slowChannel4_L;
        /// <summary>
        /// Last of the 34 properties in this class: GroupId, DataFrames and 32 channel halves.
        /// </summary>
        public int? X_SlowChannel4_L
        {
            get { return x_slowChannel4_L; }
            set { x_slowChannel4_L = value; }
        }
    }
    /// <summary>
    /// Adds one non-nullable GroupId to the inherited FullHeat_IDU_20_0 members; unlike the int?
    /// GroupId in DriverInformation and FaultWaveformData, an unset value here reads 0, which
    /// cannot be told apart from group 0.
    /// </summary>
    public class Fault_FullHeat_IDU_20 : FullHeat_IDU_20_0
    {
        public int GroupId { get; set; }
    }
    /// <summary>
    /// Extends ODU_70_0 with the same single int GroupId and no other members or behaviour.
    /// </summary>
    public class Fault_ODU_70 : ODU_70_0
    {
        public int GroupId { get; set; }
    }
    /// <summary>
    /// Extends ODU_70_200 the same way; because GroupId is declared separately on each of the five
    /// subclasses rather than on a shared base, a change to its type has to be repeated in every
    /// one.
    /// </summary>
    public class Fault_ODU_70_200 : ODU_70_200
    {
        public int GroupId { get; set; }
    }
    /// <summary>
    /// ODU_71 gets the same GroupId; the subclass adds no logic, so everything inherited reads
    /// exactly as the base type defines it.
    /// </summary>
    public class Fault_ODU_71 : ODU_71
    {
        public int GroupId { get; set; }
    }
    /// <summary>
    /// Extends Ordinary_IDU_20_0 the same way; code that lists properties by reflection on this
    /// type sees GroupId together with every public property of the base.
    /// </summary>
    public class Fault_Ordinary_IDU_20 : Ordinary_IDU_20_0
    {
        public int GroupId { get; set; }
    }
}
