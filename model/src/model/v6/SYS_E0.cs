/*
 * Holds one parsed system-level record: the shared address and length header, running mode and
 * stage values, online and error flags for four blocks, configuration and test settings, several
 * protection signals, and its own collection time and frame count. Like ODU_E1, and unlike
 * IDU_D2_Other, it does not derive from BaseEntity. Enumerated settings are stored as object, and
 * each setter casts the incoming value to a specific enum type, so the stored type differs per
 * property. Plain settings are nullable integers, and the eight block flags are non-nullable
 * bools.
 */
using model.enums.v6;
using model.v6;
using System;
using static model.CommonEnum;

namespace model.v6
{
    public class SYS_E0
    {
        /// <summary>
        /// 地址段低
        /// </summary>
        private Nullable<int> target_low_address;
        public Nullable<int> Target_low_address { get => target_low_address; set => target_low_address = value; }
        /// <summary>
        /// 地址段下高
        /// </summary>
        private Nullable<int> target_high_address;
        public Nullable<int> Target_high_address { get => target_high_address; set => target_high_address = value; }
        /// <summary>
        /// 源高段低
        /// </summary>
        private Nullable<int> original_low_address;
        public Nullable<int> Original_low_address { get => original_low_address; set => original_low_address = value; }
        /// <summary>
        /// 源高段高
        /// </summary>
        private Nullable<int> original_high_address;
        public Nullable<int> Original_high_address {  get=>original_high_address;   set=>original_high_address=value; }
        /// <summary>
        /// 长度
        /// </summary>
        private Nullable<int> contentLength;
        public Nullable<int> ContentLength { get => contentLength; set => contentLength = value; }
        /// <summary>
        /// 运行模式
        /// </summary>
        private object runningMode;
        /// <summary>
        /// The setter casts to OduRunModeEnum, so only values that cast accepts are stored;
        /// anything else throws and leaves the previous mode. The getter returns the cast result as
        /// object, which is null before the first write.
        /// </summary>
        public object RunningMode { get => runningMode; set => runningMode = (model.enums.v6.OduRunModeEnum)value; }
        /// <summary>
        /// preheating
        /// </summary>
        private Nullable<int> preheating;
        /// <summary>
        /// Preheating, oil return and defrosting are plain nullable integers, not cast values, so
        /// any int is kept as given.
        /// </summary>
        public Nullable<int> Preheating { get => preheating; set => preheating = value; }
        /// <summary>
        /// the oil return
        /// </summary>
        private Nullable<int> oilReturn;
        public Nullable<int> OilReturn { get => oilReturn; set => oilReturn = value; }
        /// <summary>
        /// Defrosting
        /// </summary>
        private Nullable<int> defrosting;
        public Nullable<int> Defrosting { get => defrosting; set => defrosting = value; }
        /// <summary>
        /// block one 
        /// </summary>
        private bool is_odu_online_0;
        /// <summary>
        /// The four online flags and four error flags are plain bool, not nullable. Each reads
        /// false until assigned, so an unset block cannot be told apart from one reported as
        /// offline or without error. Suffixes 0 to 3 match blocks one to four in the comments.
        /// </summary>
        public bool Is_odu_online_0 { get => is_odu_online_0; set => is_odu_online_0 = value; }
        /// <summary>
        /// block two
        /// </summary>
        private bool is_odu_online_1;
        public bool Is_odu_online_1 { get => is_odu_online_1; set => is_odu_online_1 = value; }
        /// <summary>
        /// block three
        /// </summary>
        private bool is_odu_online_2;
        public bool Is_odu_online_2 { get => is_odu_online_2; set => is_odu_online_2 = value; }
        /// <summary>
        /// block four
        /// </summary>
        private bool is_odu_online_3;
        public bool Is_odu_online_3 { get => is_odu_online_3; set => is_odu_online_3 = value; }
        /// <summary>
        /// block one
        /// </summary>
        private bool is_odu_error_0;
        /// <summary>
        /// Error flags are independent of the online flags: nothing here clears an error when a
        /// block goes offline, or the reverse.
        /// </summary>
        public bool Is_odu_error_0 { get => is_odu_error_0; set => is_odu_error_0 = value; }
        /// <summary>
        /// block two
        /// </summary>
        private bool is_odu_error_1;
        public bool Is_odu_error_1 { get => is_odu_error_1; set => is_odu_error_1 = value; }
        /// <summary>
        /// block three
        /// </summary>
        private bool is_odu_error_2;
        public bool Is_odu_error_2 { get => is_odu_error_2; set => is_odu_error_2 = value; }
        /// <summary>
        /// block four
        /// </summary>
        private bool is_odu_error_3;
        public bool Is_odu_error_3 { get => is_odu_error_3; set => is_odu_error_3 = value; }
        /// <summary>
        /// 室外机类型
        /// </summary>
        private object oduDeviceType;
        /// <summary>
        /// Cast to OduTypeEnum on write, the same pattern as RunningMode but with its own target
        /// type, so each property checks its input against its own type.
        /// </summary>
        public object OduDeviceType { get => oduDeviceType; set => oduDeviceType = (model.enums.v6.OduTypeEnum)value; }
        /// <summary>
        /// 热回收机指示灯
        /// </summary>
        private Nullable<int> heatRecoveryMachine;
        public Nullable<int> HeatRecoveryMachine { get => heatRecoveryMachine; set => heatRecoveryMachine = value; }
        /// <summary>
        /// 自动模式情况下是否制热
        /// </summary>
        private Nullable<int> isAutoModel;
        public Nullable<int> IsAutoModel { get => isAutoModel; set => isAutoModel = value; }
        /// <summary>
        ///新型热回收
        /// </summary>
        private Nullable<int> newHeatRecoveryMachine;
        public Nullable<int> NewHeatRecoveryMachine { get=>newHeatRecoveryMachine;   set=>newHeatRecoveryMachine=value; }

        /// <summary>
        ///T2B
        /// </summary>
        private Nullable<double> t2b;
        /// <summary>
        /// T2b and the environment temperature below are doubles, while ExhaustTemperature is an
        /// integer, so only the doubles keep fractional degrees.
        /// </summary>
        public Nullable<double> T2b { get => t2b; set => t2b = value; }
        /// <summary>
        ///number_Of_Active_Inside_Device
        /// </summary>
        private Nullable<int> numberOfActiveInsideDevice;
        /// <summary>
        /// The active indoor-unit count is a nullable integer, and null means it was not assigned,
        /// not that there are zero units.
        /// </summary>
        public Nullable<int> NumberOfActiveInsideDevice { get => numberOfActiveInsideDevice; set => numberOfActiveInsideDevice = value; }
        /// <summary>
        ///odu_device_operating_energy_needs
        /// </summary>
        private Nullable<int> oduDeviceOperatingEnergyNeeds;
        public Nullable<int> OduDeviceOperatingEnergyNeeds { get => oduDeviceOperatingEnergyNeeds; set => oduDeviceOperatingEnergyNeeds = value; }
        /// <summary>
        ///exhaust_temperature
        /// </summary>
        private Nullable<int> exhaustTemperature;
        public Nullable<int> ExhaustTemperature { get => exhaustTemperature; set => exhaustTemperature = value; }
        /// <summary>
        ///室外机环境温度
        /// </summary>
        private Nullable<double> oduDeviceEnvironmentTemp;
        public Nullable<double> OduDeviceEnvironmentTemp { get => oduDeviceEnvironmentTemp; set => oduDeviceEnvironmentTemp = value; }
        /// <summary>
        ///preferred_of_mode
        /// </summary>
        private object preferredOfMode;
        /// <summary>
        /// Cast to ModePriorityV6Enum on write. PreferredOfModelFlag below is a separate plain
        /// integer that is neither set nor checked when this property changes.
        /// </summary>
        public object PreferredOfMode { get => preferredOfMode; set => preferredOfMode = (model.enums.v6.ModePriorityV6Enum)value; }
        /// <summary>
        /// the prohibit_heating
        /// </summary>
        private object prohibitHeating;
        /// <summary>
        /// ProhibitHeating and ProhibitRefrigeration cast to separate types, ForbidHeatingEnum and
        /// ForbidCoolingEnum respectively, and each is read back as object.
        /// </summary>
        public object ProhibitHeating { get => prohibitHeating; set => prohibitHeating = (model.enums.v6.ForbidHeatingEnum)value; }
        /// <summary>
        ///prohibit_Refrigeration
        /// </summary>
        private object prohibitRefrigeration;
        public object ProhibitRefrigeration{ get=>prohibitRefrigeration;  set=>prohibitRefrigeration= (model.enums.v6.ForbidCoolingEnum)value; }
        /// <summary>
        ///preferred 标志位
        /// </summary>
        private Nullable<int> preferredOfModelFlag;
        public Nullable<int> PreferredOfModelFlag { get=>preferredOfModelFlag;   set=>preferredOfModelFlag=value; }
        /// <summary>
        ///过热度 11
        /// </summary>
        private object degreeOfSuperheatLevel;
        /// <summary>
        /// OverHeatEnum is named without a namespace prefix and resolves through the file's using
        /// directives. The setter casts to it like the other enumerated settings.
        /// </summary>
        public object DegreeOfSuperheatLevel { get => degreeOfSuperheatLevel; set => degreeOfSuperheatLevel = (OverHeatEnum)value; }
        /// <summary>
        ///功能设定 12
        /// </summary>
        private Nullable<int> normalControl;
        public Nullable<int> NormalControl { get => normalControl; set => normalControl = value; }
        /// <summary>
        /// 机组除霜强度
        /// </summary>
        private object defrostingLevel;
        /// <summary>
        /// Cast to DefrostingEnum on write. A value that cast rejects throws, and the old level
        /// stays.
        /// </summary>
        public object DefrostingLevel { get => defrostingLevel; set => defrostingLevel = (model.enums.v6.DefrostingEnum)value; }
        /// <summary>
        ///IsShowModelConflict
        /// </summary>
        private Nullable<int> isShowModelConflict;
        /// <summary>
        /// Despite the Is prefix, this is a nullable integer rather than a bool, so it can hold
        /// null or any int.
        /// </summary>
        public Nullable<int> IsShowModelConflict { get => isShowModelConflict; set => isShowModelConflict = value; }
        /// <summary>
        /// odu_device_super_config
        /// </summary>
        private     object oduDeviceSuperConfig;
        /// <summary>
        /// Unlike the settings that cast to types qualified with model.enums.v6, this one casts to
        /// CommonEnum.CommonYesEnum.
        /// </summary>
        public object OduDeviceSuperConfig { get => oduDeviceSuperConfig; set => oduDeviceSuperConfig = (CommonEnum.CommonYesEnum)value; }
        /// <summary>
        ///ODU控制模式
        /// </summary>
        private object insideDeviceElectronicAdjustWay;
        /// <summary>
        /// Cast to ExpansionValveRegulationEnum. OpenIduElectronicAdjustWay below is a separate
        /// plain integer and is not kept in step with it.
        /// </summary>
        public object InsideDeviceElectronicAdjustWay { get => insideDeviceElectronicAdjustWay; set => insideDeviceElectronicAdjustWay = (model.enums.v6.ExpansionValveRegulationEnum)value; }
        /// <summary>
        ///Open IDU Electronic Adjust Way
        /// </summary>
        private  Nullable<int> openIduElectronicAdjustWay;
        public Nullable<int> OpenIduElectronicAdjustWay { get => openIduElectronicAdjustWay; set => openIduElectronicAdjustWay = value; }
        /// <summary>
        ///New Protocol
        /// </summary>
        private Nullable<int> newProtocol;
        /// <summary>
        /// NewProtocol, IduControlWay, IduReceiveAutoModel, IduEnergyNeedDependent and BackupRun
        /// are plain nullable integers with no range check, so any int is stored unchanged.
        /// </summary>
        public Nullable<int> NewProtocol { get => newProtocol; set => newProtocol = value; }
        /// <summary>
        ///IDU Control Way
        /// </summary>
        private Nullable<int> iduControlWay;
        public Nullable<int> IduControlWay { get => iduControlWay; set => iduControlWay = value; }
        /// <summary>
        ///IDU Receive Auto utilization
        /// </summary>
        private Nullable<int> iduReceiveAutoModel;
        public Nullable<int> IduReceiveAutoModel { get => iduReceiveAutoModel; set => iduReceiveAutoModel = value; }
        /// <summary>
        ///IDU Energy Need Dependent
        /// </summary>
        private Nullable<int> iduEnergyNeedDependent;
        public Nullable<int> IduEnergyNeedDependent { get => iduEnergyNeedDependent; set => iduEnergyNeedDependent = value; }
        /// <summary>
        ///Backup Run Use
        /// </summary>
        private Nullable<int> backupRun;
        public Nullable<int> BackupRun{ get=>backupRun;  set=>backupRun=value; }
        /// <summary>
        ///Heating test
        /// </summary>
        private Nullable<int> heatingTest;
        /// <summary>
        /// The heating and refrigeration test values are independent integers, and nothing here
        /// stops both from being set at once.
        /// </summary>
        public Nullable<int> HeatingTest { get => heatingTest; set => heatingTest = value; }
        /// <summary>
        ///refrigeration_test
        /// </summary>
        private Nullable<int> refrigerationTest;
        public Nullable<int> RefrigerationTest { get => refrigerationTest; set => refrigerationTest = value; }
        /// <summary>
        // IDU VIP 有效地址
        /// </summary>
        private Nullable<int> iduVipAddress;
        public Nullable<int> IduVipAddress { get => iduVipAddress; set => iduVipAddress = value; }
        /// <summary>
        /// superHeating_Or_Cooling
        /// </summary>
        private Nullable<int> superHeatingOrCooling;
        public Nullable<int> SuperHeatingOrCooling { get => superHeatingOrCooling; set => superHeatingOrCooling = value; }
        /// <summary>
        /// the model_stage
        /// </summary>
        private Nullable<int> modelStage;
        /// <summary>
        /// ModelStage is a plain integer, while ModelType below casts to ModeTypeEnum. Setting one
        /// does not change the other.
        /// </summary>
        public Nullable<int> ModelStage { get => modelStage; set => modelStage = value; }
        /// <summary>
        /// the model_stage 运行模式
        /// </summary>
        private object modelType;
        public object ModelType { get => modelType; set => modelType = (model.enums.v6.ModeTypeEnum)value; }
        /// <summary>
        /// 防凝露信号
        /// </summary>
        private  Nullable<int> antiCondensationSignal;
        /// <summary>
        /// The signals from here on are plain nullable integers. Each is null until assigned and
        /// stored exactly as given.
        /// </summary>
        public Nullable<int> AntiCondensationSignal{ get => antiCondensationSignal; set => antiCondensationSignal = value; }
        /// <summary>
        /// 制冷剂散热保护信号
        /// </summary>
        private Nullable<int> refrigerantHeatDissipationProtectionSignal;
        public Nullable<int> RefrigerantHeatDissipationProtectionSignal { get=>refrigerantHeatDissipationProtectionSignal;   set=>refrigerantHeatDissipationProtectionSignal=value; }
        /// <summary>
        /// 能力下调to
        /// </summary>
        private Nullable<int> abilityDownSignal;
              public Nullable<int> AbilityDownSignal { get=>abilityDownSignal;  set=>abilityDownSignal= value; }
        /// <summary>
        /// 水力模块关闭信号
        /// </summary>
        private Nullable<int> shutdownOfHydraulicModuleSignal;
        /// <summary>
        /// Shutdown and start of the hydraulic module are two separate values, so both can hold a
        /// set state at once; nothing here keeps them exclusive.
        /// </summary>
        public Nullable<int> ShutdownOfHydraulicModuleSignal { get=>shutdownOfHydraulicModuleSignal;  set =>shutdownOfHydraulicModuleSignal= value; }
        /// <summary>
        /// 水力模块开启信号--ODU ok
        /// </summary>
        private Nullable<int> startOfHydraulicModuleSignal;
        public Nullable<int> StartOfHydraulicModuleSignal { get => startOfHydraulicModuleSignal; set => startOfHydraulicModuleSignal = value; }
        /// <summary>
        /// ODU自动清扫信号
        /// </summary>
        private  Nullable<int> oduAutoClean;
        public Nullable<int> OduAutoClean{ get=>oduAutoClean;  set=>oduAutoClean= value; }   
        /// <summary>
        ///采集数据时间
        /// </summary>
        private DateTime createDateTime;
        /// <summary>
        /// Reads DateTime.MinValue until assigned, because DateTime is a value type and this field
        /// is not nullable.
        /// </summary>
        public DateTime CreateDateTime { get => createDateTime; set => createDateTime = value; }

        /// <summary>
        /// Null until assigned, and no other property here reads or derives it.
        /// </summary>
        private Nullable<int> dataFrames;
        public Nullable<int> DataFrames { get => dataFrames; set => dataFrames = value; }

    }
}
