/*
 * Holds one flat record of indoor-unit readings, flags and settings as get/set properties on a
 * BaseEntity subclass, with no logic beyond storing and returning each value. Numbers use nullable
 * ints and doubles, so a value never assigned reads back as null rather than zero. Flags,
 * air-quality levels and the fresh-air type are Object properties whose setters unbox to
 * CommonEnum.CommonYesEnum, AirQuality2Enum or FullHeatFanTypeEnum, so each getter returns either
 * null or a boxed enum. No property reads or updates another, so assignments can come in any
 * order, but an enum-backed property cannot be cleared once set, because its setter throws on
 * null.
 */
using model.enums.v6;

using System;

namespace model.v6
{ 
    /// <summary>
    /// 室内机参数实体类-新风全热交换机型
    /// </summary>
    public class IDU_D2_FullHeat : BaseEntity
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
        /// All four addresses are nullable ints passed through unchanged. Null means the value has
        /// not been filled in.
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
        /// <summary>
        /// The high and low target addresses are separate properties, and nothing here combines
        /// them into one value, so a caller that needs both must read both and handle either being
        /// null.
        /// </summary>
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
        /// This is stored as read. Nothing in this class compares it with the number of fields
        /// actually populated.
        /// </summary>
        private int? contentLength;
    
        /// <summary>
        /// Setting this neither resizes nor validates anything else in the object, so a length of 0
        /// can sit alongside fully populated properties.
        /// </summary>
        public int? ContentLength
        {
            get
            {
                return this.contentLength;
            }
            set
            {
                this.contentLength = value;
            }
        }
    
        /// <summary>
        /// To copy from the enum-typed IduDeviceType of IDU_D1x, unbox the source to its enum and
        /// cast it to int. That unboxing throws if the source is still null, so check for null
        /// first and assign null straight through.
        /// </summary>
        private int? iduDeviceType;
    
        /// <summary>
        /// Here the device type is a plain nullable int, not the enum-typed Object used by IDU_D1x
        /// and IDU_D2_Hydraulic. Code that copies between these classes must convert it.
        /// </summary>
        public int? IduDeviceType
        {
            get
            {
                return this.iduDeviceType;
            }
            set
            {
                this.iduDeviceType = value;
            }
        }
    
        private string iduFaultCode;
    
        /// <summary>
        /// The fault code is kept as a string and may be null or empty. No format is enforced.
        /// </summary>
        public string IduFaultCode
        {
            get
            {
                return this.iduFaultCode;
            }
            // Null and an empty string are both accepted and kept distinct, so a reader testing
            // for "no fault" has to handle both.
            set
            {
                this.iduFaultCode = value;
            }
        }
    
        /// <summary>
        /// The run mode is a raw nullable int rather than an enum, so a value such as 7 or -1 is
        /// stored unchanged and nothing here maps it to a named mode.
        /// </summary>
        private int? runMode;
    
        public int? RunMode
        {
            get
            {
                return this.runMode;
            }
            set
            {
                this.runMode = value;
            }
        }
    
        private Object isAutoMode;
    
        public Object IsAutoMode
        {
            // The getter returns null before the first successful set and the boxed CommonYesEnum
            // after it. Compare it with Equals rather than ==, because == on two Object values
            // compares references, and two separate boxes of the same enum value are different
            // objects.
            get
            {
                return this.isAutoMode;
            }
            set
            {
                // This is an unboxing cast to CommonYesEnum. Only a boxed CommonYesEnum or its
                // exact underlying integer type is accepted, and null throws
                // NullReferenceException.
                this.isAutoMode = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        /// <summary>
        /// The level and the raw speed values below are independent nullable ints. Setting one
        /// never updates another.
        /// </summary>
        private int? windSpeedLevel;
    
        public int? WindSpeedLevel
        {
            get
            {
                return this.windSpeedLevel;
            }
            set
            {
                this.windSpeedLevel = value;
            }
        }
    
        private int? windSpeed3;
    
        public int? WindSpeed3
        {
            get
            {
                return this.windSpeed3;
            }
            set
            {
                this.windSpeed3 = value;
            }
        }
    
        private Object isAutoSpeed;
    
        /// <summary>
        /// IsAutoSpeed and WindSpeedLevel are not tied together. Setting this flag to its yes value
        /// leaves a stored level such as 3 in place, so readers must check the flag themselves.
        /// </summary>
        public Object IsAutoSpeed
        {
            get
            {
                return this.isAutoSpeed;
            }
            set
            {
                this.isAutoSpeed = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        /// <summary>
        /// The per-fan speed values are stored separately for each fan and each speed-step count.
        /// No cross-check is made between them.
        /// </summary>
        private int? fan1Run3WindSpeed;
    
        public int? Fan1Run3WindSpeed
        {
            get
            {
                return this.fan1Run3WindSpeed;
            }
            set
            {
                this.fan1Run3WindSpeed = value;
            }
        }
    
        /// <summary>
        /// Fan1Run3WindSpeed and Fan1Run7WindSpeed are separate fields. Assigning one leaves the
        /// other null if it was never set, so a reader must pick the one it needs and check it for
        /// null.
        /// </summary>
        private int? fan1Run7WindSpeed;
    
        public int? Fan1Run7WindSpeed
        {
            get
            {
                return this.fan1Run7WindSpeed;
            }
            set
            {
                this.fan1Run7WindSpeed = value;
            }
        }
    
        private int? fan2Run3WindSpeed;
    
        public int? Fan2Run3WindSpeed
        {
            get
            {
                return this.fan2Run3WindSpeed;
            }
            set
            {
                this.fan2Run3WindSpeed = value;
            }
        }
    
        private int? fan2Run7WindSpeed;
    
        public int? Fan2Run7WindSpeed
        {
            get
            {
                return this.fan2Run7WindSpeed;
            }
            set
            {
                this.fan2Run7WindSpeed = value;
            }
        }
    
        /// <summary>
        /// H1Humidity is an int? and is separate from HumidityValue further down, which is a
        /// double?. Assigning one never changes the other.
        /// </summary>
        private int? h1Humidity;
    
        public int? H1Humidity
        {
            get
            {
                return this.h1Humidity;
            }
            set
            {
                this.h1Humidity = value;
            }
        }
    
        /// <summary>
        /// Temperatures are nullable doubles stored unscaled, exactly as assigned. Any unit
        /// conversion must happen before they are set.
        /// </summary>
        private double? tcTemperature;
    
        public double? TcTemperature
        {
            get
            {
                return this.tcTemperature;
            }
            set
            {
                this.tcTemperature = value;
            }
        }
    
        private double? t4Temperature;
    
        public double? T4Temperature
        {
            get
            {
                return this.t4Temperature;
            }
            set
            {
                this.t4Temperature = value;
            }
        }
    
        private double? t1Temperature;
    
        public double? T1Temperature
        {
            get
            {
                return this.t1Temperature;
            }
            set
            {
                this.t1Temperature = value;
            }
        }
    
        /// <summary>
        /// Sensor readings are nullable. Null means no reading was assigned, which is not the same
        /// as a reading of zero.
        /// </summary>
        private int? pm25Value;
    
        public int? Pm25Value
        {
            get
            {
                return this.pm25Value;
            }
            set
            {
                this.pm25Value = value;
            }
        }
    
        /// <summary>
        /// Co2Value is an int?, so a fractional figure needs an explicit cast before it is
        /// assigned. For example, (int)412.7 truncates to 412.
        /// </summary>
        private int? co2Value;
    
        public int? Co2Value
        {
            get
            {
                return this.co2Value;
            }
            set
            {
                this.co2Value = value;
            }
        }
    
        /// <summary>
        /// Because this is a double?, an integer reading converts implicitly, so assigning 45 reads
        /// back as 45.0. H1Humidity would keep the same 45 as an int.
        /// </summary>
        private double? humidityValue;
    
        public double? HumidityValue
        {
            get
            {
                return this.humidityValue;
            }
            set
            {
                this.humidityValue = value;
            }
        }
    
        /// <summary>
        /// This numeric reading is independent of IduHchoLevel below. The class never derives a
        /// level from a value such as 30.
        /// </summary>
        private int? ch2oValue;
    
        public int? Ch2oValue
        {
            get
            {
                return this.ch2oValue;
            }
            set
            {
                this.ch2oValue = value;
            }
        }
    
        /// <summary>
        /// The overall air quality is not computed from the four per-pollutant levels below. Each
        /// one is set on its own.
        /// </summary>
        private Object airQuality;
    
        public Object AirQuality
        {
            get
            {
                return this.airQuality;
            }
            set
            {
                // This is an unboxing cast to AirQuality2Enum. The same enum is shared by the
                // overall quality and each per-pollutant level below, so all of them accept the
                // same boxed values and throw on null.
                this.airQuality = (model.enums.v6.AirQuality2Enum)value;
            }
        }
    
        /// <summary>
        /// This level is separate from Pm25Value above. Storing a reading of 80 there leaves this
        /// property untouched, and still null if it was never set.
        /// </summary>
        private Object iduPm25Level;
    
        public Object IduPm25Level
        {
            get
            {
                return this.iduPm25Level;
            }
            set
            {
                this.iduPm25Level = (model.enums.v6.AirQuality2Enum)value;
            }
        }
    
        private Object iduCo2Level;

        public Object IduCo2Level
        {
            get
            {
                return this.iduCo2Level;
            }
            set
            {
                this.iduCo2Level = (model.enums.v6.AirQuality2Enum)value;
            }
        }
    
        private Object iduHchoLevel;

        public Object IduHchoLevel
        {
            get
            {
                return this.iduHchoLevel;
            }
            set
            {
                this.iduHchoLevel = (model.enums.v6.AirQuality2Enum)value;
            }
        }
    
        /// <summary>
        /// No numeric TVOC reading property exists, so this level, together with HasTvocSensor and
        /// IsTvocUseLife, is all the class stores about TVOC.
        /// </summary>
        private Object iduTvocLevel;

        public Object IduTvocLevel
        {
            get
            {
                return this.iduTvocLevel;
            }
            set
            {
                this.iduTvocLevel = (model.enums.v6.AirQuality2Enum)value;
            }
        }
    
        private Object isFrozenStatus;

        public Object IsFrozenStatus
        {
            get
            {
                return this.isFrozenStatus;
            }
            set
            {
                // This setter and every CommonYesEnum flag that follows unbox directly. A boxed
                // value of a different integer width, such as a byte, throws InvalidCastException.
                this.isFrozenStatus = (CommonEnum.CommonYesEnum)value;
            }
        }

        private Object isCondensationStatus;

        public Object IsCondensationStatus
        {
            get
            {
                return this.isCondensationStatus;
            }
            set
            {
                this.isCondensationStatus = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isOpenHumidification;

        public Object IsOpenHumidification
        {
            get
            {
                return this.isOpenHumidification;
            }
            set
            {
                this.isOpenHumidification = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        /// <summary>
        /// This switch flag and IsElectricAuxiliaryHeat further down are two unrelated fields.
        /// Setting one to its yes value leaves the other as it was, including null.
        /// </summary>
        private Object isElectricAuxiliaryHeatSwitch;

        public Object IsElectricAuxiliaryHeatSwitch
        {
            get
            {
                return this.isElectricAuxiliaryHeatSwitch;
            }
            set
            {
                this.isElectricAuxiliaryHeatSwitch = (CommonEnum.CommonYesEnum)value;
            }
        }

        /// <summary>
        /// IsRemoveDust is distinct from HasRemoveDust, which is declared later. The two are stored
        /// and set independently.
        /// </summary>
        private Object isRemoveDust;
    
        public Object IsRemoveDust
        {
            get
            {
                return this.isRemoveDust;
            }
            set
            {
                this.isRemoveDust = (CommonEnum.CommonYesEnum)value;
            }
        }

        /// <summary>
        /// IsReplaceHighFilter and IsCleanLowFilter are separate flags, and both can hold the yes
        /// value at once, because nothing here makes them exclusive.
        /// </summary>
        private Object isReplaceHighFilter;
    
        public Object IsReplaceHighFilter
        {
            get
            {
                return this.isReplaceHighFilter;
            }
            set
            {
                this.isReplaceHighFilter = (CommonEnum.CommonYesEnum)value;
            }
        }

        private Object isCleanLowFilter;
    
        public Object IsCleanLowFilter
        {
            get
            {
                return this.isCleanLowFilter;
            }
            set
            {
                this.isCleanLowFilter = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isLinkage;

        public Object IsLinkage
        {
            get
            {
                return this.isLinkage;
            }
            set
            {
                this.isLinkage = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isEnableSleep;

        public Object IsEnableSleep
        {
            get
            {
                return this.isEnableSleep;
            }
            set
            {
                this.isEnableSleep = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isEconomicRun;

        public Object IsEconomicRun
        {
            get
            {
                return this.isEconomicRun;
            }
            set
            {
                this.isEconomicRun = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isPreHeat;

        public Object IsPreHeat
        {
            get
            {
                return this.isPreHeat;
            }
            set
            {
                this.isPreHeat = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isPressure;
    
        public Object IsPressure
        {
            get
            {
                return this.isPressure;
            }
            set
            {
                this.isPressure = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isElectricAuxiliaryHeat;
    
        public Object IsElectricAuxiliaryHeat
        {
            get
            {
                return this.isElectricAuxiliaryHeat;
            }
            set
            {
                this.isElectricAuxiliaryHeat = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        /// <summary>
        /// The Has flags record whether a sensor is present, while the matching level properties
        /// hold its reading. Nothing links the two, so a level can be set while its Has flag is
        /// null.
        /// </summary>
        private Object hasTvocSensor;

        public Object HasTvocSensor
        {
            get
            {
                return this.hasTvocSensor;
            }
            set
            {
                this.hasTvocSensor = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        /// <summary>
        /// A HasCo2Sensor value of yes does not require Co2Value or IduCo2Level to be non-null, so
        /// readers should check each of those for null themselves.
        /// </summary>
        private Object hasCo2Sensor;

        public Object HasCo2Sensor
        {
            get
            {
                return this.hasCo2Sensor;
            }
            set
            {
                this.hasCo2Sensor = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object hasHchoSensor;

        public Object HasHchoSensor
        {
            get
            {
                return this.hasHchoSensor;
            }
            set
            {
                this.hasHchoSensor = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object hasRemoveDust;

        public Object HasRemoveDust
        {
            get
            {
                return this.hasRemoveDust;
            }
            set
            {
                this.hasRemoveDust = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        /// <summary>
        /// IsHumidity sits among the sensor-presence flags but is its own field. It is separate
        /// from HasHumiditySensor, H1Humidity and HumidityValue, and none of them is derived from
        /// it.
        /// </summary>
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
    
        private Object hasPm25Sensor;
    
        public Object HasPm25Sensor
        {
            get
            {
                return this.hasPm25Sensor;
            }
            set
            {
                this.hasPm25Sensor = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object hasHumiditySensor;

        public Object HasHumiditySensor
        {
            get
            {
                return this.hasHumiditySensor;
            }
            set
            {
                this.hasHumiditySensor = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        /// <summary>
        /// The UseLife flags are independent of the sensor presence flags and are set separately.
        /// </summary>
        private Object isPm25UseLife;

        public Object IsPm25UseLife
        {
            get
            {
                return this.isPm25UseLife;
            }
            set
            {
                this.isPm25UseLife = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isCo2UseLife;

        public Object IsCo2UseLife
        {
            get
            {
                return this.isCo2UseLife;
            }
            set
            {
                this.isCo2UseLife = (CommonEnum.CommonYesEnum)value;
            }
        }

        private Object isHchoUseLife;

        public Object IsHchoUseLife
        {
            get
            {
                return this.isHchoUseLife;
            }
            set
            {
                this.isHchoUseLife = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object isTvocUseLife;

        public Object IsTvocUseLife
        {
            get
            {
                return this.isTvocUseLife;
            }
            set
            {
                this.isTvocUseLife = (CommonEnum.CommonYesEnum)value;
            }
        }
    
        private Object freshAirType;

        public Object FreshAirType
        {
            // The getter returns null until the property is set, and otherwise a boxed
            // FullHeatFanTypeEnum. That value can be unboxed to the enum or to its underlying
            // integer type.
            get
            {
                return this.freshAirType;
            }
            set
            {
                // This unboxes to FullHeatFanTypeEnum, which is a different enum from the
                // FanTypeEnum used by IDU_D1x.
                this.freshAirType = (model.enums.v6.FullHeatFanTypeEnum)value;
            }
        }
    
        /// <summary>
        /// The software version is a plain nullable int with no format or range applied. A value of
        /// 0 and null are distinct, and null means it was never assigned.
        /// </summary>
        private int? iduSoftwareVersion;
    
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
    }
}
