/*
 * Holds one indoor unit's parameter set as a mutable record derived from BaseEntity, with no logic
 * beyond storing and returning values. Numeric settings are nullable ints or doubles passed
 * straight through, so null means the value was never set. Every flag, lock and type setting is
 * typed as Object but its setter unboxes the value to a specific enum and stores the result boxed
 * again, so reads give either null or that enum. Properties are independent, share no state and
 * may be set in any order.
 */
using model.enums.v6;

using System;

namespace model.v6
{
    /// <summary>
    /// 室内机参数实体类-26机型
    /// </summary>
    public class IDU_D1x : BaseEntity
    {
        /// <summary>
        /// 系统
        /// </summary>
        private int? target_low_address;
        /// <summary>
        /// 小机
        /// </summary>
        private int? target_high_address;
        /// <summary>
        /// 网关
        /// </summary>
        private int? original_low_address;
        /// <summary>
        /// 大地址
        /// </summary>
        private int? original_high_address;
        /// <summary>
        /// The four address properties form a target pair and an original pair, each split into low
        /// and high; values are kept exactly as given, with no range check and no link between the
        /// halves.
        /// </summary>
        public int? Target_low_address
        {
            get
            {
                return this.target_low_address;
            }
            set
            {
                this.target_low_address = value;
            }
        }
        public int? Target_high_address
        {
            get
            {
                return this.target_high_address;
            }
            set
            {
                this.target_high_address = value;
            }
        }
        public int? Original_low_address
        {
            get
            {
                return this.original_low_address;
            }
            set
            {
                this.original_low_address = value;
            }
        }
        public int? Original_high_address
        {
            get
            {
                return this.original_high_address;
            }
            set
            {
                this.original_high_address = value;
            }
        }
        /// <summary>
        /// 系统系列
        /// </summary>
        private Object iduType = null;

        /// <summary>
        /// Stays null until IduDeviceType is assigned, so readers must handle null as well as an
        /// IduTypeEnum value.
        /// </summary>
        private Object iduDeviceType;
    
        public Object IduDeviceType
        {
            get
            {
                return this.iduDeviceType;
            }
            set
            {
                // The cast is an unboxing conversion, so it succeeds only for a boxed IduTypeEnum
                // or a boxed value of the enum's underlying type; a string or other type throws
                // InvalidCastException, and null throws NullReferenceException, so once set this
                // property cannot be cleared back to null.
                this.iduDeviceType = (IduTypeEnum)value;
            }
        }
    
        private Object fanDeviceType;

        /// <summary>
        /// 风机类型
        /// </summary>
        public Object FanDeviceType
        {
            get
            {
                return this.fanDeviceType;
            }
            set
            {
                // Same unboxing rule as IduDeviceType, but against FanTypeEnum; passing an
                // IduTypeEnum here throws even though both arrive as Object.
                this.fanDeviceType = (FanTypeEnum)value;
            }
        }
    
        private int? myHome;
    
        /// <summary>
        /// Plain pass-through; null marks an unset value, not zero.
        /// </summary>
        public int? MyHome
        {
            get
            {
                return this.myHome;
            }
            set
            {
                this.myHome = value;
            }
        }
    
        private double? iduHp;
    
        /// <summary>
        /// Stored as a double, so fractional values such as 1.5 are kept without rounding.
        /// </summary>
        public double? IduHp
        {
            get
            {
                return this.iduHp;
            }
            set
            {
                this.iduHp = value;
            }
        }
    
        private int? iduDeviceGroupNum;
    
        /// <summary>
        /// Any integer is accepted, including zero or negative values.
        /// </summary>
        public int? IduDeviceGroupNum
        {
            get
            {
                return this.iduDeviceGroupNum;
            }
            set
            {
                this.iduDeviceGroupNum = value;
            }
        }
    
        private double? lockColdTemperatureDownLimit;
    
        /// <summary>
        /// Nothing ties this lower limit to LockHeatTemperatureUpLimit, so a caller can store a
        /// down limit above the up limit and the object will keep both.
        /// </summary>
        public double? LockColdTemperatureDownLimit
        {
            get
            {
                return this.lockColdTemperatureDownLimit;
            }
            set
            {
                this.lockColdTemperatureDownLimit = value;
            }
        }
    
        private double? lockHeatTemperatureUpLimit;
    
        public double? LockHeatTemperatureUpLimit
        {
            get
            {
                return this.lockHeatTemperatureUpLimit;
            }
            set
            {
                this.lockHeatTemperatureUpLimit = value;
            }
        }
    
        /// <summary>
        /// No access modifier, so this field is private by the C# default, like the explicitly
        /// private fields around it.
        /// </summary>
        Object isLockHighSpeed;
    
        public Object IsLockHighSpeed
        {
            get
            {
                return this.isLockHighSpeed;
            }
            set
            {
                // The high, middle and low speed locks are three separate fields with no shared
                // state; setting one never changes the others.
                this.isLockHighSpeed = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        Object isLockMiddleSpeed;

        public Object IsLockMiddleSpeed
        {
            get
            {
                return this.isLockMiddleSpeed;
            }
            set
            {
                this.isLockMiddleSpeed = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isLockLowSpeed;
    
        public Object IsLockLowSpeed
        {
            get
            {
                return this.isLockLowSpeed;
            }
            set
            {
                this.isLockLowSpeed = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private int? dcWindSpeed;
    
        /// <summary>
        /// An integer speed value, unlike the three speed locks, which are yes/no enums.
        /// </summary>
        public int? DcWindSpeed
        {
            get
            {
                return this.dcWindSpeed;
            }
            set
            {
                this.dcWindSpeed = value;
            }
        }
        private Object isLineControlLock;
    
        /// <summary>
        /// Like every CommonYesEnum flag here, reads return null until first set, and a later null
        /// assignment throws instead of clearing it.
        /// </summary>
        public Object IsLineControlLock
        {
            get
            {
                return this.isLineControlLock;
            }
            set
            {
                this.isLineControlLock = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isRemoteControlLock;
    
        public Object IsRemoteControlLock
        {
            get
            {
                return this.isRemoteControlLock;
            }
            set
            {
                this.isRemoteControlLock = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isUpDownSwingLock;
    
        /// <summary>
        /// Only the up-down swing lock lives in this block; IsAloneSwing further down is a
        /// separate, unrelated flag.
        /// </summary>
        public Object IsUpDownSwingLock
        {
            get
            {
                return this.isUpDownSwingLock;
            }
            set
            {
                this.isUpDownSwingLock = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private int? modeLock;
    
        /// <summary>
        /// Held as a nullable int rather than an enum, so any integer is accepted and no cast can
        /// fail on assignment.
        /// </summary>
        public int? ModeLock
        {
            get
            {
                return this.modeLock;
            }
            set
            {
                this.modeLock = value;
            }
        }

        /// <summary>
        /// Declared ahead of the LockClose property, but each of LockOpen and LockClose reads and
        /// writes the field with its own name; the interleaved layout does not cross them.
        /// </summary>
        private Object lockOpen;
    
        public Object LockClose
        {
            get
            {
                return this.lockClose;
            }
            set
            {
                // Writes lockClose, the field declared after this property.
                this.lockClose = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object lockClose;
    
        public Object LockOpen
        {
            get
            {
                return this.lockOpen;
            }
            set
            {
                this.lockOpen = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private int? staticPress;
    
        /// <summary>
        /// Passed through unchanged with no unit conversion or bounds.
        /// </summary>
        public int? StaticPress
        {
            get
            {
                return this.staticPress;
            }
            set
            {
                this.staticPress = value;
            }
        }
    
        private int? iduSoftwareVersion;
    
        /// <summary>
        /// Stored as a single integer, so any structured version is up to the caller to encode.
        /// </summary>
        public int? IduSoftwareVersion
        {
            get
            {
                return this.iduSoftwareVersion;
            }
            set
            {
                this.iduSoftwareVersion = value;
            }
        }
    
        /// <summary>
        /// Implicitly private; its setter names FanSpeedTypeEnum by full namespace, though the
        /// using directive at the top already imports that namespace.
        /// </summary>
        Object iduFanSpeedType;

        public Object IduFanSpeedType
        {
            get
            {
                return this.iduFanSpeedType;
            }
            set
            {
                this.iduFanSpeedType = (model.enums.v6.FanSpeedTypeEnum)value;
            }
        }
    
        /// <summary>
        /// Backed by iduType, declared near the top with an explicit null initializer that matches
        /// the default; this casts to IduBigTypeEnum, a different enum from the IduTypeEnum used by
        /// IduDeviceType.
        /// </summary>
        public Object IduType
        {
            get
            {
                return this.iduType;
            }
            set
            {
                // A boxed IduTypeEnum passed here fails the unboxing cast, so callers must pick
                // the enum matching the property.
                this.iduType = (model.enums.v6.IduBigTypeEnum)value;
            }
        }
    
        private Object isSelfClean;

        /// <summary>
        /// From here through IsHumidity each feature flag follows one pattern: an Object field, a
        /// getter returning it boxed, and a setter requiring a boxed CommonYesEnum.
        /// </summary>
        public Object IsSelfClean
        {
            get
            {
                return this.isSelfClean;
            }
            set
            {
                this.isSelfClean = (CommonEnum.CommonYesEnum)value;
            }
        }

        private Object isDirtyCheck;
    
        public Object IsDirtyCheck
        {
            get
            {
                return this.isDirtyCheck;
            }
            set
            {
                this.isDirtyCheck = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isHumiditySensor;
    
        public Object IsHumiditySensor
        {
            get
            {
                return this.isHumiditySensor;
            }
            set
            {
                this.isHumiditySensor = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isSetLight;
    
        public Object IsSetLight
        {
            get
            {
                return this.isSetLight;
            }
            set
            {
                this.isSetLight = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isSleep;
    
        public Object IsSleep
        {
            get
            {
                return this.isSleep;
            }
            set
            {
                this.isSleep = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isBuzzer;
    
        public Object IsBuzzer
        {
            get
            {
                return this.isBuzzer;
            }
            set
            {
                this.isBuzzer = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        /// <summary>
        /// Unboxing is checked at assignment, so a wrong type surfaces at the setter call rather
        /// than when the value is later read.
        /// </summary>
        private Object isHumanSensor;
    
        public Object IsHumanSensor
        {
            get
            {
                return this.isHumanSensor;
            }
            set
            {
                this.isHumanSensor = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isTakeWithYou;
    
        public Object IsTakeWithYou
        {
            get
            {
                return this.isTakeWithYou;
            }
            set
            {
                this.isTakeWithYou = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isRefreshing;
    
        public Object IsRefreshing
        {
            get
            {
                return this.isRefreshing;
            }
            set
            {
                this.isRefreshing = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isSmartEye;
    
        public Object IsSmartEye
        {
            get
            {
                return this.isSmartEye;
            }
            set
            {
                this.isSmartEye = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        /// <summary>
        /// Independent of IsSevenWind and the other flags; no setter here checks combinations of
        /// features.
        /// </summary>
        private Object isSubFive;

        public Object IsSubFive
        {
            get
            {
                return this.isSubFive;
            }
            set
            {
                this.isSubFive = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isSevenWind;
    
        public Object IsSevenWind
        {
            get
            {
                return this.isSevenWind;
            }
            set
            {
                this.isSevenWind = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isDownMemory;
    
        public Object IsDownMemory
        {
            get
            {
                return this.isDownMemory;
            }
            set
            {
                this.isDownMemory = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isAloneSwing;
    
        public Object IsAloneSwing
        {
            get
            {
                return this.isAloneSwing;
            }
            set
            {
                this.isAloneSwing = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isFiveAngle;
    
        public Object IsFiveAngle
        {
            get
            {
                return this.isFiveAngle;
            }
            set
            {
                this.isFiveAngle = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isElectricHeat;

        public Object IsElectricHeat
        {
            get
            {
                return this.isElectricHeat;
            }
            set
            {
                this.isElectricHeat = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isPanel;
    
        /// <summary>
        /// Starts null like the other flags, so a null read means never set, not a no value.
        /// </summary>
        public Object IsPanel
        {
            get
            {
                return this.isPanel;
            }
            set
            {
                this.isPanel = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isHumidity;
    
        public Object IsHumidity
        {
            get
            {
                return this.isHumidity;
            }
            set
            {
                this.isHumidity = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private int? protocolVersion;
    
        /// <summary>
        /// Kept as a raw integer with no validation against any list of supported versions.
        /// </summary>
        public int? ProtocolVersion
        {
            get
            {
                return this.protocolVersion;
            }
            set
            {
                this.protocolVersion = value;
            }
        }

        private double? setHotWaterTemperature;
    
        /// <summary>
        /// Unlike the cooling and heating lock limits, this is a target setpoint; it is stored
        /// without range checks.
        /// </summary>
        public double? SetHotWaterTemperature
        {
            get
            {
                return this.setHotWaterTemperature;
            }
            set
            {
                this.setHotWaterTemperature = value;
            }
        }
    
        private Object heatingLock;
    
        public Object HeatingLock
        {
            get
            {
                return this.heatingLock;
            }
            set
            {
                // The global:: prefix starts lookup at the root namespace; inside model.v6 a bare
                // enums would resolve to model.enums first, so the prefix makes it pick the
                // top-level enums.LockSwitchEnum.
                this.heatingLock = (global::enums.LockSwitchEnum)value;
            }
        }
    
        private Object hotWaterLock;
    
        public Object HotWaterLock
        {
            get
            {
                return this.hotWaterLock;
            }
            set
            {
                // Same LockSwitchEnum unboxing as HeatingLock; the two locks are stored separately
                // and never affect each other.
                this.hotWaterLock = (global::enums.LockSwitchEnum)value;
            }
        }

        private double? adoptWarmUpTemperature;
    
        /// <summary>
        /// A nullable double passed through as given; null means no value has been set.
        /// </summary>
        public double? AdoptWarmUpTemperature
        {
            get
            {
                return this.adoptWarmUpTemperature;
            }
            set
            {
                this.adoptWarmUpTemperature = value;
            }
        }
    }
}
