/*
 * Holds one indoor-unit record of temperature, pressure, frequency, valve, pump and power values
 * as get/set properties on a BaseEntity subclass, with no logic beyond storing each value. Numeric
 * values are nullable ints and doubles that read as null until assigned. IduDeviceType converts
 * its input with Convert.ToInt32 before casting to model.IduTypeEnum. IsEnergyNeed, Fan_ipm and
 * the four pump properties instead unbox directly to CommonYesEnum or CommonOpenEnum. No property
 * reads or sets another, so assignments can come in any order.
 */
using model.enums.v6;
using System;

namespace model.v6
{
    public class IDU_D2_Hydraulic : BaseEntity
    {
        /// <summary>
        /// These four address fields have no range check and hold null until their properties are
        /// assigned. The low and high parts are never combined here.
        /// </summary>
        private int? target_low_address;
        private int? target_high_address;
        private int? original_low_address;
        private int? original_high_address;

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
        /// The content length is kept as assigned and is not compared with the number of populated
        /// properties.
        /// </summary>
        private int? contentLength;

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
        /// After any successful set this holds a boxed model.IduTypeEnum, not the raw input, so the
        /// getter never returns the byte, long or string that was assigned.
        /// </summary>
        private Object iduDeviceType;

        /// <summary>
        /// This is the only enum setter in these classes that converts rather than unboxes. It
        /// accepts any IConvertible value, such as a byte, long or numeric string. Null becomes 0
        /// through Convert.ToInt32, and a non-numeric string throws FormatException.
        /// </summary>
        public Object IduDeviceType
        {
            // A null assignment stores (IduTypeEnum)0 rather than null, so a null read here means
            // only that the setter has never run.
            get
            {
                return this.iduDeviceType;
            }
            // Convert.ToInt32 rounds a double to the nearest integer, with ties going to the even
            // number. So 3.7 stores member 4 and 2.5 stores member 2. A long outside the int
            // range, such as 5000000000, throws OverflowException and leaves the previous value in
            // place.
            set
            {
                // The value is not range-checked, so a number with no named IduTypeEnum member is
                // stored as-is. For example, assigning 99 stores (IduTypeEnum)99.
                this.iduDeviceType = (model.IduTypeEnum)(System.Convert.ToInt32(value));
            }
        }
    
        private string iduFaultCode;
    
        /// <summary>
        /// The fault code string is stored as given, and null and empty stay distinct.
        /// </summary>
        public string IduFaultCode
        {
            get
            {
                return this.iduFaultCode;
            }
            set
            {
                this.iduFaultCode = value;
            }
        }
    
        /// <summary>
        /// Set-point temperatures and pressures are nullable doubles stored without scaling or
        /// limits.
        /// </summary>
        private double? setTwoutsWaterTemperature;
    
        /// <summary>
        /// None of these temperatures is checked against another. SetTwoutsWaterTemperature and
        /// SetTwoutTemperature below are separate fields, so assigning 45 to one leaves the other
        /// null.
        /// </summary>
        public double? SetTwoutsWaterTemperature
        {
            get
            {
                return this.setTwoutsWaterTemperature;
            }
            set
            {
                this.setTwoutsWaterTemperature = value;
            }
        }
    
        private double? setTasRoomTemperature;
    
        public double? SetTasRoomTemperature
        {
            get
            {
                return this.setTasRoomTemperature;
            }
            set
            {
                this.setTasRoomTemperature = value;
            }
        }
    
        private double? setTtanksWaterBoxTemperature;
    
        public double? SetTtanksWaterBoxTemperature
        {
            get
            {
                return this.setTtanksWaterBoxTemperature;
            }
            set
            {
                this.setTtanksWaterBoxTemperature = value;
            }
        }
    
        /// <summary>
        /// SetPcPressure and SetPePressure are independent, and the class does not require one to
        /// exceed the other.
        /// </summary>
        private double? setPcPressure;
    
        public double? SetPcPressure
        {
            get
            {
                return this.setPcPressure;
            }
            set
            {
                this.setPcPressure = value;
            }
        }
    
        private double? setPePressure;
    
        public double? SetPePressure
        {
            get
            {
                return this.setPePressure;
            }
            set
            {
                this.setPePressure = value;
            }
        }
    
        private double? setTcTemperature;
    
        public double? SetTcTemperature
        {
            get
            {
                return this.setTcTemperature;
            }
            set
            {
                this.setTcTemperature = value;
            }
        }
    
        private double? setTeTemperature;
    
        public double? SetTeTemperature
        {
            get
            {
                return this.setTeTemperature;
            }
            set
            {
                this.setTeTemperature = value;
            }
        }
    
        private double? setT7cTemperature;
    
        public double? SetT7cTemperature
        {
            get
            {
                return this.setT7cTemperature;
            }
            set
            {
                this.setT7cTemperature = value;
            }
        }
    
        private double? setT7Temperature;
    
        public double? SetT7Temperature
        {
            get
            {
                return this.setT7Temperature;
            }
            set
            {
                this.setT7Temperature = value;
            }
        }
    
        private double? iduT3Temperature;
    
        public double? IduT3Temperature
        {
            get
            {
                return this.iduT3Temperature;
            }
            set
            {
                this.iduT3Temperature = value;
            }
        }
    
        private double? setT2aTemperature;
    
        public double? SetT2aTemperature
        {
            get
            {
                return this.setT2aTemperature;
            }
            set
            {
                this.setT2aTemperature = value;
            }
        }
    
        private double? setTfTemperature;
    
        public double? SetTfTemperature
        {
            get
            {
                return this.setTfTemperature;
            }
            set
            {
                this.setTfTemperature = value;
            }
        }
    
        private double? setTwinTemperature;
    
        public double? SetTwinTemperature
        {
            get
            {
                return this.setTwinTemperature;
            }
            set
            {
                this.setTwinTemperature = value;
            }
        }
    
        private double? setTwoutTemperature;
    
        public double? SetTwoutTemperature
        {
            get
            {
                return this.setTwoutTemperature;
            }
            set
            {
                this.setTwoutTemperature = value;
            }
        }
    
        /// <summary>
        /// SetTtankTemperature is a separate field from SetTtanksWaterBoxTemperature above, and the
        /// two are never kept in step.
        /// </summary>
        private double? setTtankTemperature;
    
        public double? SetTtankTemperature
        {
            get
            {
                return this.setTtankTemperature;
            }
            set
            {
                this.setTtankTemperature = value;
            }
        }
    
        /// <summary>
        /// Frequency and valve positions are nullable ints stored as given.
        /// </summary>
        private int? setFrequency;
    
        public int? SetFrequency
        {
            get
            {
                return this.setFrequency;
            }
            set
            {
                this.setFrequency = value;
            }
        }
    
        private int? exv;
    
        public int? Exv
        {
            get
            {
                return this.exv;
            }
            set
            {
                this.exv = value;
            }
        }
    
        private int? exv2;
    
        public int? Exv2
        {
            get
            {
                return this.exv2;
            }
            set
            {
                this.exv2 = value;
            }
        }
    
        /// <summary>
        /// EnergyNeed holds the numeric value, while IsEnergyNeed holds the flag. Setting one does
        /// not update the other.
        /// </summary>
        private double? energyNeed;
    
        public double? EnergyNeed
        {
            get
            {
                return this.energyNeed;
            }
            set
            {
                this.energyNeed = value;
            }
        }
    
        /// <summary>
        /// The run mode is a raw int?, so a value with no named mode, such as 9, is stored
        /// unchanged.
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
    
        private Object isEnergyNeed;
    
        public Object IsEnergyNeed
        {
            get
            {
                // The getter returns null until the property is set, and otherwise a boxed
                // CommonYesEnum. A null assignment throws before the field changes, so the
                // previous value is kept.
                return this.isEnergyNeed;
            }
            set
            {
                // This is a direct unboxing cast, unlike IduDeviceType above, so null or a
                // differently typed number throws.
                this.isEnergyNeed = (model.CommonEnum.CommonYesEnum)value;
            }
        }
    
        /// <summary>
        /// HeatingCapacity is a double? and ElectricPower below is an int?, and neither is derived
        /// from the other. A fractional power figure needs an explicit cast, and (int)1.9 truncates
        /// to 1.
        /// </summary>
        private double? heatingCapacity;
    
        public double? HeatingCapacity
        {
            get
            {
                return this.heatingCapacity;
            }
            set
            {
                this.heatingCapacity = value;
            }
        }
    
        private int? electricPower;
    
        public int? ElectricPower
        {
            get
            {
                return this.electricPower;
            }
            set
            {
                this.electricPower = value;
            }
        }
    
        private Object fan_ipm;
    
        public Object Fan_ipm
        {
            get
            {
                return this.fan_ipm;
            }
            set
            {
                // This unboxes to CommonOpenEnum, which is the same rule used by the pump
                // properties below.
                this.fan_ipm = (model.CommonEnum.CommonOpenEnum)value;
            }
        }
    
        /// <summary>
        /// The valve values are plain ints, not CommonOpenEnum, so any integer is accepted.
        /// </summary>
        private int? sv1;
    
        public int? Sv1
        {
            get
            {
                return this.sv1;
            }
            set
            {
                this.sv1 = value;
            }
        }
    
        private int? sv2;
    
        public int? Sv2
        {
            get
            {
                return this.sv2;
            }
            set
            {
                this.sv2 = value;
            }
        }
    
        /// <summary>
        /// Sv1 to Sv3 are three separate fields. No code here treats them as a group or checks how
        /// many are non-null.
        /// </summary>
        private int? sv3;
    
        public int? Sv3
        {
            get
            {
                return this.sv3;
            }
            set
            {
                this.sv3 = value;
            }
        }
    
        private Object pumpo;
    
        public Object Pumpo
        {
            // Compare the boxed value with Equals, not ==, because == on Object compares
            // references and two boxes of the same CommonOpenEnum value are different objects.
            get
            {
                return this.pumpo;
            }
            set
            {
                // This is an unboxing cast, so a boxed CommonOpenEnum or its exact underlying
                // integer type is required and null throws. The same applies to Pumpd, Pumps and
                // Pumpc.
                this.pumpo = (model.CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object pumpd;
    
        public Object Pumpd
        {
            get
            {
                return this.pumpd;
            }
            set
            {
                this.pumpd = (model.CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object pumps;
    
        public Object Pumps
        {
            get
            {
                return this.pumps;
            }
            set
            {
                this.pumps = (model.CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object pumpc;
    
        public Object Pumpc
        {
            get
            {
                return this.pumpc;
            }
            set
            {
                this.pumpc = (model.CommonEnum.CommonOpenEnum)value;
            }
        }
    
        /// <summary>
        /// The info-change value has no link to any other property, so changing a temperature or
        /// pump state does not set it.
        /// </summary>
        private int? infoChange;
    
        /// <summary>
        /// This is stored as a nullable int with no interpretation applied in this class.
        /// </summary>
        public int? InfoChange
        {
            get
            {
                return this.infoChange;
            }
            set
            {
                this.infoChange = value;
            }
        }
    }
}
