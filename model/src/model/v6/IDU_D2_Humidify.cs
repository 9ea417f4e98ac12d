/*
 * Stores one indoor-unit record for a unit with eight numbered humidifier slots, as plain get/set
 * properties on a BaseEntity subclass. Each slot N has an int? address and two Object status
 * properties, PtcNStatus and WaterOffNStatus, whose setters unbox to CommonEnum.CommonOpenEnum, so
 * their getters return null or a boxed CommonOpenEnum. The slots are separate named properties
 * rather than an array, so code that walks them has to name each of the twenty-four in turn. No
 * property sets or checks another.
 */
using model.enums.v6;

using System;

namespace model.v6
{ 
    /// <summary>
    /// 室内机参数实体类-加湿机型
    /// </summary>
    public class IDU_D2_Humidify : BaseEntity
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
        /// The four address properties carry no range check. A value such as -1 or 70000 is stored
        /// unchanged, and null marks the value as not yet set.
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
        /// The content length is stored as assigned, and nothing in this class checks it against
        /// how many slots are filled.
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
        /// This is stored as a nullable int, as in IDU_D2_FullHeat, rather than as an enum.
        /// </summary>
        private int? iduDeviceType;
    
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
        /// Null and an empty string are both stored as given and stay distinct.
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
        /// The addresses come in numbered slots from 1 to 8, and slot N pairs with PtcNStatus and
        /// WaterOffNStatus by number. Slots 5 to 8 are declared after the status fields for slots 1
        /// to 4.
        /// </summary>
        private int? humidify1Address;
    
        public int? Humidify1Address
        {
            get
            {
                return this.humidify1Address;
            }
            set
            {
                this.humidify1Address = value;
            }
        }
    
        /// <summary>
        /// Each address is independent. Assigning Humidify2Address = 5 does not touch Ptc2Status or
        /// WaterOff2Status, which stay null until they are assigned themselves.
        /// </summary>
        private int? humidify2Address;
    
        public int? Humidify2Address
        {
            get
            {
                return this.humidify2Address;
            }
            set
            {
                this.humidify2Address = value;
            }
        }
    
        private int? humidify3Address;
    
        public int? Humidify3Address
        {
            get
            {
                return this.humidify3Address;
            }
            set
            {
                this.humidify3Address = value;
            }
        }
    
        /// <summary>
        /// The status fields for slots 1 to 4 come right after these four addresses, so the first
        /// block is grouped by kind of value rather than by slot.
        /// </summary>
        private int? humidify4Address;
    
        public int? Humidify4Address
        {
            get
            {
                return this.humidify4Address;
            }
            set
            {
                this.humidify4Address = value;
            }
        }
    
        /// <summary>
        /// The PTC status for slot 1 starts as null, and the getter never substitutes a default
        /// open or closed value.
        /// </summary>
        private Object ptc1Status;
    
        public Object Ptc1Status
        {
            // Compare the returned boxed value with Equals rather than ==, because == on two
            // Object values compares references.
            get
            {
                return this.ptc1Status;
            }
            set
            {
                // This is an unboxing cast to CommonOpenEnum, which is not CommonYesEnum. A boxed
                // CommonYesEnum throws InvalidCastException even if its numeric value matches.
                // Null also throws.
                this.ptc1Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        /// <summary>
        /// A value read from one slot's getter can be assigned straight to another slot's setter,
        /// as in Ptc2Status = Ptc1Status, because it already holds the exact enum type. If
        /// Ptc1Status is still null, that assignment throws.
        /// </summary>
        private Object ptc2Status;
    
        public Object Ptc2Status
        {
            get
            {
                return this.ptc2Status;
            }
            set
            {
                this.ptc2Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object ptc3Status;
    
        public Object Ptc3Status
        {
            get
            {
                return this.ptc3Status;
            }
            set
            {
                this.ptc3Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object ptc4Status;

        public Object Ptc4Status
        {
            get
            {
                return this.ptc4Status;
            }
            set
            {
                this.ptc4Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        /// <summary>
        /// A slot's water-off status is stored apart from its PTC status. The class does not
        /// require both to be set together, so a slot can have one null and the other filled.
        /// </summary>
        private Object waterOff1Status;

        public Object WaterOff1Status
        {
            get
            {
                return this.waterOff1Status;
            }
            set
            {
                // This follows the same CommonOpenEnum unboxing rule as the PTC status setters.
                this.waterOff1Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object waterOff2Status;

        public Object WaterOff2Status
        {
            get
            {
                return this.waterOff2Status;
            }
            set
            {
                this.waterOff2Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object waterOff3Status;
    
        public Object WaterOff3Status
        {
            get
            {
                return this.waterOff3Status;
            }
            set
            {
                this.waterOff3Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object waterOff4Status;

        public Object WaterOff4Status
        {
            get
            {
                return this.waterOff4Status;
            }
            set
            {
                this.waterOff4Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        /// <summary>
        /// These are slots 5 to 8. Their status properties are declared further down, after these
        /// address properties.
        /// </summary>
        private int? humidify5Address;
    
        public int? Humidify5Address
        {
            get
            {
                return this.humidify5Address;
            }
            set
            {
                this.humidify5Address = value;
            }
        }
    
        private int? humidify6Address;

        public int? Humidify6Address
        {
            get
            {
                return this.humidify6Address;
            }
            set
            {
                this.humidify6Address = value;
            }
        }
    
        private int? humidify7Address;

        public int? Humidify7Address
        {
            get
            {
                return this.humidify7Address;
            }
            set
            {
                this.humidify7Address = value;
            }
        }
    
        /// <summary>
        /// This is the last address slot. Nothing here counts how many of the eight addresses are
        /// non-null, so a caller that needs that number must check each property.
        /// </summary>
        private int? humidify8Address;

        public int? Humidify8Address
        {
            get
            {
                return this.humidify8Address;
            }
            set
            {
                this.humidify8Address = value;
            }
        }
    
        private Object ptc5Status;

        public Object Ptc5Status
        {
            get
            {
                return this.ptc5Status;
            }
            set
            {
                // This uses the same CommonOpenEnum unboxing as PTC slots 1 to 4.
                this.ptc5Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object ptc6Status;
    
        public Object Ptc6Status
        {
            get
            {
                return this.ptc6Status;
            }
            set
            {
                this.ptc6Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object ptc7Status;
    
        public Object Ptc7Status
        {
            get
            {
                return this.ptc7Status;
            }
            set
            {
                this.ptc7Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object ptc8Status;
    
        public Object Ptc8Status
        {
            get
            {
                return this.ptc8Status;
            }
            set
            {
                this.ptc8Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        /// <summary>
        /// Water-off status for slots 5 to 8 follows the same pattern as slots 1 to 4. Another slot
        /// would need its own address, PTC and water-off field and property written out by hand.
        /// </summary>
        private Object waterOff5Status;

        public Object WaterOff5Status
        {
            get
            {
                return this.waterOff5Status;
            }
            set
            {
                this.waterOff5Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object waterOff6Status;

        public Object WaterOff6Status
        {
            get
            {
                return this.waterOff6Status;
            }
            set
            {
                this.waterOff6Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object waterOff7Status;

        public Object WaterOff7Status
        {
            get
            {
                return this.waterOff7Status;
            }
            set
            {
                this.waterOff7Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    
        private Object waterOff8Status;

        public Object WaterOff8Status
        {
            get
            {
                return this.waterOff8Status;
            }
            // As with every status setter here, assigning null throws, so once slot 8 has a status
            // it cannot be returned to the unset state through this property.
            set
            {
                this.waterOff8Status = (CommonEnum.CommonOpenEnum)value;
            }
        }
    }
}
