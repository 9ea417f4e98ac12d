/*
 * Collects the findings of a cooling-capacity diagnosis, one slot per finding, with no logic of
 * its own. A slot typed as a single ResultEntity holds at most one result, while a
 * List<ResultEntity> slot can hold several. Every slot starts as null, so a finding that was never
 * set differs from an empty list, and each slot must be null-checked before use. Nothing in the
 * class ties related slots together, so keeping mutually exclusive findings consistent is left to
 * the code that fills it. RunCoolingTestNeedTime is the only member that is neither a ResultEntity
 * nor a list of them.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace diagnosis_analysis.model
{
    public class CoolingCapacityDiagnosisResult
    {
        /// <summary>
        /// Backs IduInDehumidificationMode, whose property and summary sit much further down;
        /// renaming this field means changing that property too.
        /// </summary>
        private List<ResultEntity> iduInDehumidificationMode;
        /// <summary>
        /// Idu过滤网脏堵
        /// </summary>
        private List<ResultEntity> iduFilterDirtyPlugging;
        public List<ResultEntity> IduFilterDirtyPlugging
        {
            // Returns the stored list, not a copy, so an Add through this property changes the
            // result directly. While the list is unset the getter returns null, and an Add would
            // throw NullReferenceException.
            get { return iduFilterDirtyPlugging; }
            set { iduFilterDirtyPlugging = value; }
        }

        /// <summary>
        /// Kept apart from SysIduRunLowWind below; assigning one list does not fill the other.
        /// </summary>
        private List<ResultEntity> iduRunLowWindLevel;


        public List<ResultEntity> IduRunLowWindLevel
        {
            get { return iduRunLowWindLevel; }
            set { iduRunLowWindLevel = value; }
        }
        /// <summary>
        /// IDU超负荷运行
        /// </summary>
        private ResultEntity isRunIduOverload;
        /// <summary>
        /// A single ResultEntity rather than a list, so a second assignment replaces the first
        /// instead of adding to it.
        /// </summary>
        public ResultEntity IsRunIduOverload
        {
            get { return isRunIduOverload; }
            set { isRunIduOverload = value; }
        }
        /// <summary>
        /// IDU不制冷
        /// </summary>
        private List<ResultEntity> iduRunUnCoolMode;
        /// <summary>
        /// IduRunUnCoolMode and IduFrequentlyTempReaches are independent lists; an entry in one
        /// says nothing about the other.
        /// </summary>
        public List<ResultEntity> IduRunUnCoolMode
        {
            get { return iduRunUnCoolMode; }
            set { iduRunUnCoolMode = value; }
        }
        /// <summary>
        /// IDU频繁达到设定温度并停止运行
        /// </summary>
        private List<ResultEntity> iduFrequentlyTempReaches;
        public List<ResultEntity> IduFrequentlyTempReaches
        {
            get { return iduFrequentlyTempReaches; }
            set { iduFrequentlyTempReaches = value; }
        }
        /// <summary>
        /// 室外机能力限制开启
        /// </summary>
        private List<ResultEntity> oduLimitPowerEnable;
        /// <summary>
        /// Each outdoor-side list from here down to OduDirtyBlocking is separate, so one result
        /// object can carry several outdoor findings at once.
        /// </summary>
        public List<ResultEntity> OduLimitPowerEnable
        {
            get { return oduLimitPowerEnable; }
            set { oduLimitPowerEnable = value; }
        }

        /// <summary>
        /// 室外机散热不良
        /// </summary>
        private List<ResultEntity> oduPoorHeatDissipation;
        public List<ResultEntity> OduPoorHeatDissipation
        {
            get { return oduPoorHeatDissipation; }
            set { oduPoorHeatDissipation = value; }
        }
        /// <summary>
        /// 室外机热岛效应
        /// </summary>
        private List<ResultEntity> oduheatIslandeffect;
        /// <summary>
        /// The property name OduheatIslandeffect keeps the field's casing, and code that refers to
        /// it must use that exact spelling.
        /// </summary>
        public List<ResultEntity> OduheatIslandeffect
        {
            get { return oduheatIslandeffect; }
            set { oduheatIslandeffect = value; }
        }

        /// <summary>
        /// 室外机冷凝器脏堵
        /// </summary>
        private List<ResultEntity> oduDirtyBlocking;
        public List<ResultEntity> OduDirtyBlocking
        {
            get { return oduDirtyBlocking; }
            set { oduDirtyBlocking = value; }
        }
        /// <summary>
        /// 机组冷媒不足
        /// </summary>
        private ResultEntity isSystemLacksrRefrigerant;
        /// <summary>
        /// IsSystemLacksrRefrigerant, IsSystemMultipleRefrigerant, IsSystemNonRefrigerantResult and
        /// IsSystemNormalRefrigerantResult are independent slots. Nothing here stops more than one
        /// of them from being non-null at once.
        /// </summary>
        public ResultEntity IsSystemLacksrRefrigerant
        {
            get { return isSystemLacksrRefrigerant; }
            set { isSystemLacksrRefrigerant = value; }
        }
        /// <summary>
        /// 机组冷媒过量
        /// </summary>
        private ResultEntity isSystemMultipleRefrigerant;
        public ResultEntity IsSystemMultipleRefrigerant
        {
            get { return isSystemMultipleRefrigerant; }
            set { isSystemMultipleRefrigerant = value; }
        }
        /// <summary>
        /// 异常运行-未充冷媒
        /// </summary>
        private ResultEntity isSystemNonRefrigerantResult;
        public ResultEntity IsSystemNonRefrigerantResult
        {
            get { return isSystemNonRefrigerantResult; }
            set { isSystemNonRefrigerantResult = value; }
        }
        /// <summary>
        /// 机组冷媒正常
        /// </summary>
        private ResultEntity isSystemNormalRefrigerantResult;
        public ResultEntity IsSystemNormalRefrigerantResult
        {
            get { return isSystemNormalRefrigerantResult; }
            set { isSystemNormalRefrigerantResult = value; }
        }
        /// <summary>
        /// 历史数据不支持
        /// </summary>
        private ResultEntity isNotSupportHistory;
        /// <summary>
        /// IsNotSupportHistory and IsNotSupportReal are separate slots. Neither is derived from the
        /// other or from any AppData flag.
        /// </summary>
        public ResultEntity IsNotSupportHistory
        {
            get { return isNotSupportHistory; }
            set { isNotSupportHistory = value; }
        }
        /// <summary>
        /// 实时数据不支持
        /// </summary>
        private ResultEntity isNotSupportReal;
        public ResultEntity IsNotSupportReal
        {
            get { return isNotSupportReal; }
            set { isNotSupportReal = value; }
        }
        /// <summary>
        /// 室外机蒸发温度过高
        /// </summary>
        private List<ResultEntity> isOduEvaporationTempHigh;
        /// <summary>
        /// Despite the Is prefix this is a list, unlike many Is members, so a reader must test its
        /// Count rather than read a single value.
        /// </summary>
        public List<ResultEntity> IsOduEvaporationTempHigh
        {
            get { return isOduEvaporationTempHigh; }
            set { isOduEvaporationTempHigh = value; }
        }
        /// <summary>
        /// 室外机供电电压过低
        /// </summary>
        private List<ResultEntity> oduLowVoltageEnable;
        /// <summary>
        /// Holds results, not a voltage; the voltage readings live on OduInformation, and nothing
        /// here refers to them.
        /// </summary>
        public List<ResultEntity> OduLowVoltageEnable
        {
            get { return oduLowVoltageEnable; }
            set { oduLowVoltageEnable = value; }
        }

        /// <summary>
        /// Has no summary. It is a separate list from AllIduLossPressure, PartIduLossPressure and
        /// SingleIduLossPressure and is not filled from them here.
        /// </summary>
        private List<ResultEntity> oduLossPressure;
        public List<ResultEntity> OduLossPressure
        {
            get { return oduLossPressure; }
            set { oduLossPressure = value; }
        }

        /// <summary>
        /// IDU处于除湿模式
        /// </summary>

        public List<ResultEntity> IduInDehumidificationMode
        {
            get { return iduInDehumidificationMode; }
            set { iduInDehumidificationMode = value; }
        }

        private List<ResultEntity> iduHighPressureLoss;
        public List<ResultEntity> IduHighPressureLoss
        {
            // Like the other lists, IduHighPressureLoss keeps entries in the order the filling
            // code adds them, because List<T> preserves insertion order.
            get { return iduHighPressureLoss; }
            set { iduHighPressureLoss = value; }
        }
        /// <summary>
        /// Idu主控器位置不合理
        /// </summary>
        private List<ResultEntity> iduControllerLocationIrrational;
        public List<ResultEntity> IduControllerLocationIrrational
        {
            get { return iduControllerLocationIrrational; }
            set { iduControllerLocationIrrational = value; }
        }
        /// <summary>
        /// IDU冷气旁通
        /// </summary>
        private List<ResultEntity> iduSupplyAndReturnAirShortcut;
        public List<ResultEntity> IduSupplyAndReturnAirShortcut
        {
            get { return iduSupplyAndReturnAirShortcut; }
            set { iduSupplyAndReturnAirShortcut = value; }
        }
        /// <summary>
        /// 机组能力充足
        /// </summary>
        private ResultEntity isSystemAbilityEnough;
        /// <summary>
        /// IsSystemAbilityEnough is a single result, while IsIduAbilityEnough below is a list; the
        /// two are set independently.
        /// </summary>
        public ResultEntity IsSystemAbilityEnough
        {
            get { return isSystemAbilityEnough; }
            set { isSystemAbilityEnough = value; }
        }
        /// <summary>
        /// IDU能力充足
        /// </summary>
        private List<ResultEntity> isIduAbilityEnough;
        public List<ResultEntity> IsIduAbilityEnough
        {
            get { return isIduAbilityEnough; }
            set { isIduAbilityEnough = value; }
        }
        /// <summary>
        /// Separate from IduFilterDirtyPlugging at the top; an entry added to one does not appear
        /// in the other.
        /// </summary>
        private List<ResultEntity> sysIduFilterDirty;

        public List<ResultEntity> SysIduFilterDirty
        {
            get { return sysIduFilterDirty; }
            set { sysIduFilterDirty = value; }
        }

        private List<ResultEntity> sysIduRunLowWind;

        public List<ResultEntity> SysIduRunLowWind
        {
            get { return sysIduRunLowWind; }
            set { sysIduRunLowWind = value; }
        }

        /// <summary>
        /// IDU无故障和联动关系且能力不足
        /// </summary>
        private List<ResultEntity> isIduAbilityNotEnoughNoReason;
        /// <summary>
        /// This is a list, while its system counterpart IsSysAbilityNotEnoughNoReason below is a
        /// single ResultEntity. A reader checking both must handle the two shapes.
        /// </summary>
        public List<ResultEntity> IsIduAbilityNotEnoughNoReason
        {
            get { return isIduAbilityNotEnoughNoReason; }
            set { isIduAbilityNotEnoughNoReason = value; }
        }
        /// <summary>
        /// 机组无故障和联动关系且能力不足
        /// </summary>
        private ResultEntity isSysAbilityNotEnoughNoReason;
        public ResultEntity IsSysAbilityNotEnoughNoReason
        {
            get { return isSysAbilityNotEnoughNoReason; }
            set { isSysAbilityNotEnoughNoReason = value; }
        }
        /// <summary>
        /// Idu冷媒不足
        /// </summary>
        private List<ResultEntity> isIduLacksrRefrigerant;
        /// <summary>
        /// This Idu-level list is separate from the single system-level IsSystemLacksrRefrigerant
        /// above; filling one leaves the other unchanged.
        /// </summary>
        public List<ResultEntity> IsIduLacksrRefrigerant
        {
            get { return isIduLacksrRefrigerant; }
            set { isIduLacksrRefrigerant = value; }
        }
        /// <summary>
        /// Idu的室内机T2b传感器异常
        /// </summary>
        private List<ResultEntity> iduT2bSensorExcption;
        /// <summary>
        /// Each sensor finding (T1, T2, T2a, T2b) has its own list and nothing merges them, so a
        /// reader wanting every sensor finding must read all four.
        /// </summary>
        public List<ResultEntity> IduT2bSensorExcption
        {
            get { return iduT2bSensorExcption; }
            set { iduT2bSensorExcption = value; }
        }

        /// <summary>
        /// Idu的室内机T2a传感器异常
        /// </summary>
        private List<ResultEntity> iduT2aSensorExcption;
        public List<ResultEntity> IduT2aSensorExcption
        {
            get { return iduT2aSensorExcption; }
            set { iduT2aSensorExcption = value; }
        }


        /// <summary>
        /// Idu只有风故障
        /// </summary>
        private List<ResultEntity> iduWindOnly;
        public List<ResultEntity> IduWindOnly
        {
            get { return iduWindOnly; }
            set { iduWindOnly = value; }
        }

        /// <summary>
        /// Idu的室内机的模式之间冲突
        /// </summary>
        private List<ResultEntity> iduModeConflict;
        /// <summary>
        /// The matching reading is IduInformation.Indoor_runMode_conflict. This slot holds results
        /// only, and nothing here copies that value across.
        /// </summary>
        public List<ResultEntity> IduModeConflict
        {
            get { return iduModeConflict; }
            set { iduModeConflict = value; }
        }


        /// <summary>
        /// Odu因静音导致制冷效果不良
        /// </summary>
        private List<ResultEntity> oduSilent;
        /// <summary>
        /// Likewise, the switch reading is OduInformation.Odu_silent. This list holds results only
        /// and is not set from that reading here.
        /// </summary>
        public List<ResultEntity> OduSilent
        {
            get { return oduSilent; }
            set { oduSilent = value; }
        }
        /// <summary>
        /// Idu节流组件未打开
        /// </summary>
        private List<ResultEntity> iduExvLeaks;
        public List<ResultEntity> IduExvLeaks
        {
            get { return iduExvLeaks; }
            set { iduExvLeaks = value; }
        }

        /// <summary>
        /// Odu未开阀
        /// </summary>
        private List<ResultEntity> oduNotOpenValve;
        public List<ResultEntity> OduNotOpenValve
        {
            get { return oduNotOpenValve; }
            set { oduNotOpenValve = value; }
        }

        /// <summary>
        /// 系统数据可被诊断
        /// </summary>
        private ResultEntity isSystemDiagnosis;
        /// <summary>
        /// IsSystemDiagnosis and IsIduDiagnosis are single results at different scopes. Neither is
        /// computed from the per-Idu lists.
        /// </summary>
        public ResultEntity IsSystemDiagnosis
        {
            get { return isSystemDiagnosis; }
            set { isSystemDiagnosis = value; }
        }

        /// <summary>
        /// Idu数据可被诊断
        /// </summary>
        private ResultEntity isIduDiagnosis;
        public ResultEntity IsIduDiagnosis
        {
            get { return isIduDiagnosis; }
            set { isIduDiagnosis = value; }
        }

        /// <summary>
        /// IDU传感器t1-异常
        /// </summary>
        private List<ResultEntity> iduT1SensorExcption;
        public List<ResultEntity> IduT1SensorExcption
        {
            get { return iduT1SensorExcption; }
            set { iduT1SensorExcption = value; }
        }

        /// <summary>
        /// IDU传感器t2-异常
        /// </summary>
        private List<ResultEntity> iduT2SensorExcption;
        public List<ResultEntity> IduT2SensorExcption
        {
            get { return iduT2SensorExcption; }
            set { iduT2SensorExcption = value; }
        }

        /// <summary>
        /// 管径不一致，能力衰减
        /// </summary>
        private ResultEntity systemPipelinesInconsistent;
        /// <summary>
        /// A single ResultEntity for the whole system, unlike the lists around it.
        /// </summary>
        public ResultEntity SystemPipelinesInconsistent
        {
            get { return systemPipelinesInconsistent; }
            set { systemPipelinesInconsistent = value; }
        }

        

        /// <summary>
        /// 室外机截止阀未打开
        /// </summary>
        private ResultEntity oduStopValveNotOpen;
        /// <summary>
        /// OduStopValveNotOpen is a single result, while OduNotOpenValve above is a list; the two
        /// are distinct members and are set independently.
        /// </summary>
        public ResultEntity OduStopValveNotOpen
        {
            get { return oduStopValveNotOpen; }
            set { oduStopValveNotOpen = value; }
        }

        

        /// <summary>
        /// 系统选型不符合
        /// </summary>
        private List<ResultEntity> systemSelectionIsInappropriate;
        /// <summary>
        /// A list even though it sits among system-scope members, so more than one entry can be
        /// recorded.
        /// </summary>
        public List<ResultEntity> SystemSelectionIsInappropriate
        {
            get { return systemSelectionIsInappropriate; }
            set { systemSelectionIsInappropriate = value; }
        }
        /// <summary>
        /// 所有Idu无投入数量大于大室内机个数的一半
        /// </summary>
        private List<ResultEntity> allIduLossPressure;
        /// <summary>
        /// AllIduLossPressure, PartIduLossPressure and SingleIduLossPressure are three separate
        /// lists. Nothing in this class makes them mutually exclusive, so a caller can fill more
        /// than one.
        /// </summary>
        public List<ResultEntity> AllIduLossPressure
        {
            get { return allIduLossPressure; }
            set { allIduLossPressure = value; }
        }

        /// <summary>
        /// 多台Idu无投入数量小于等于大室内机个数的一半
        /// </summary>
        private List<ResultEntity> partIduLossPressure;
        public List<ResultEntity> PartIduLossPressure
        {
            get { return partIduLossPressure; }
            set { partIduLossPressure = value; }
        }

        /// <summary>
        /// 只有一台Idu且它无投入
        /// </summary>
        private List<ResultEntity> singleIduLossPressure;
        public List<ResultEntity> SingleIduLossPressure
        {
            get { return singleIduLossPressure; }
            set { singleIduLossPressure = value; }
        }
        /// <summary>
        /// OduToIdu阻塞
        /// </summary>
        private List<ResultEntity> oduToIduBlocking;
        /// <summary>
        /// OduToIduBlocking is its own list and is not combined with the three loss-pressure lists
        /// above.
        /// </summary>
        public List<ResultEntity> OduToIduBlocking
        {
            get { return oduToIduBlocking; }
            set { oduToIduBlocking = value; }
        }
        /// <summary>
        /// OduHadFault
        /// </summary>
        private List<ResultEntity> oduHadFault;
        /// <summary>
        /// OduHadFault and IduHadFault are kept as separate lists, one per unit side. Neither is
        /// derived from the sensor or status lists above.
        /// </summary>
        public List<ResultEntity> OduHadFault
        {
            get { return oduHadFault; }
            set { oduHadFault = value; }
        }

        /// <summary>
        /// IduHadFault
        /// </summary>
        private List<ResultEntity> iduHadFault;
        public List<ResultEntity> IduHadFault
        {
            get { return iduHadFault; }
            set { iduHadFault = value; }
        }

        /// <summary>
        /// 系统无异常
        /// </summary>
        private ResultEntity isSystemNoException;

        /// <summary>
        /// IsSystemNoException, IsHistorySystemNoException and IsRealTimeSystemNoException are
        /// three unrelated slots; setting one neither sets nor clears the others.
        /// </summary>
        public ResultEntity IsSystemNoException
        {
            get { return isSystemNoException; }
            set { isSystemNoException = value; }
        }

        /// <summary>
        /// Idu的数据被接收到
        /// </summary>
        private ResultEntity isDeviceDataAvailable;
        /// <summary>
        /// A single result, not a list, so it cannot hold separate entries for several devices.
        /// </summary>
        public ResultEntity IsDeviceDataAvailable
        {
            get { return isDeviceDataAvailable; }
            set { isDeviceDataAvailable = value; }
        }

        /// <summary>
        /// 需要运行制冷测试的最小时间
        /// </summary>
        private Int32? runCoolingTestNeedTime;
        /// <summary>
        /// An Int32? whose unit this class does not fix. Null means the value was never assigned,
        /// which differs from an assigned zero.
        /// </summary>
        public Int32? RunCoolingTestNeedTime
        {
            get { return runCoolingTestNeedTime; }
            set { runCoolingTestNeedTime = value; }
        }

        /// <summary>
        /// 系统已稳定
        /// </summary>
        private ResultEntity isSystemStable;
        /// <summary>
        /// Stored as given; this class does not derive stability from any other member.
        /// </summary>
        public ResultEntity IsSystemStable
        {
            get { return isSystemStable; }
            set { isSystemStable = value; }
        }

        /// <summary>
        /// 系统无异常-历史
        /// </summary>
        private ResultEntity isHistorySystemNoException;
        public ResultEntity IsHistorySystemNoException
        {
            get { return isHistorySystemNoException; }
            set { isHistorySystemNoException = value; }
        }

        /// <summary>
        /// 系统无异常-实时
        /// </summary>
        private ResultEntity isRealTimeSystemNoException;
        public ResultEntity IsRealTimeSystemNoException
        {
            get { return isRealTimeSystemNoException; }
            set { isRealTimeSystemNoException = value; }
        }

        /// <summary>
        /// 回风温度高于设定温度
        /// </summary>
        private List<ResultEntity> isRealTimeReturnTempHighAndSystemNoException;

        /// <summary>
        /// A list despite the Is prefix, and independent of IsRealTimeSystemNoException despite the
        /// shared part of the name.
        /// </summary>
        public List<ResultEntity> IsRealTimeReturnTempHighAndSystemNoException
        {
            get { return isRealTimeReturnTempHighAndSystemNoException; }
            set { isRealTimeReturnTempHighAndSystemNoException = value; }
        }

       

        /// <summary>
        /// 是否有室外环境温度
        /// </summary>
        private ResultEntity t4Available;
        /// <summary>
        /// A ResultEntity rather than a Boolean, so availability is reported as a result object
        /// that readers must null-check.
        /// </summary>
        public ResultEntity T4Available
        {
            get { return t4Available; }
            set { t4Available = value; }
        }

        /// <summary>
        /// The last finding slot. A new finding is added as another field-and-property pair like
        /// this one; nothing else in the class needs registering.
        /// </summary>
        private List<ResultEntity> iduRunEco;
        public List<ResultEntity> IduRunEco
        {
            get { return iduRunEco; }
            set { iduRunEco = value; }
        }
    }

}
