/*
 * Entity derived from BaseEntity for one parameter page: target and original device and system
 * addressing, page length and number, three MS_PS readings, an Exv1 min-sign flag and two average
 * heating temperatures. All members are nullable values behind pass-through properties, except
 * Major_MS_Exv1MinSign, whose setter converts its input to CommonYesEnum.
 */
using static model.CommonEnum;
using util;

namespace model
{
    public class ODU_70_2 : BaseEntity
    {
        /// <summary>
        /// These header fields are nullable ints, so an address or page value that was never filled
        /// in stays null instead of reading as zero.
        /// </summary>
        private int? target_device_address;
        private int? target_system_address;
        private int? target_device_type;
        private int? original_device_address;
        private int? original_system_address;
        private int? original_device_type;
        private int? page_length;
        private int? parameter_page;
        /// <summary>
        /// The readings are double? so fractional values fit and a missing reading is null.
        /// </summary>
        private double? major_MS_PS1;
        private double? major_MS_PS3;
        private double? major_MS_PS2;
        /// <summary>
        /// Typed as object, but within this class it is written only through the property setter
        /// below, which stores a CommonYesEnum.
        /// </summary>
        private object major_MS_Exv1MinSign;
        private double? t1_avg_heating;
        private double? t2a_avg_heating;

        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }
        public int? Target_device_type { get => target_device_type; set => target_device_type = value; }
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }
        public int? Original_device_type { get => original_device_type; set => original_device_type = value; }
        public int? Page_length { get => page_length; set => page_length = value; }
        public int? Parameter_page { get => parameter_page; set => parameter_page = value; }
        public double? Major_MS_PS1 { get => major_MS_PS1; set => major_MS_PS1 = value; }
        public double? Major_MS_PS3 { get => major_MS_PS3; set => major_MS_PS3 = value; }
        public double? Major_MS_PS2 { get => major_MS_PS2; set => major_MS_PS2 = value; }
        /// <summary>
        /// The assigned value goes through ToInt and is then cast to CommonYesEnum, so the getter
        /// returns a boxed enum rather than the original object; for example, assigning the string
        /// "1" would store (CommonYesEnum)1, and an int with no named member is still stored
        /// because enum casts do not check range.
        /// </summary>
        public object Major_MS_Exv1MinSign { get => major_MS_Exv1MinSign; set => major_MS_Exv1MinSign = (CommonYesEnum)(value.ToInt()); }
        public double? T1_avg_heating { get => t1_avg_heating; set => t1_avg_heating = value; }
        public double? T2a_avg_heating { get => t2a_avg_heating; set => t2a_avg_heating = value; }
    }
}
