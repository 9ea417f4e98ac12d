/*
 * Defines two plain data holders for device upgrade records, one per record kind named by the
 * class suffix. Each carries the target and original device and system addresses, data length, sub
 * code, device main and sub types and an error code. Only Upgrade_41_08 adds a current firmware
 * version string. Every field is nullable, so a field that is never filled stays null rather than
 * zero, and the properties store and return values unchanged.
 */
namespace model
{
    /// <summary>
    /// Wraps explicit backing fields in pass-through properties. Nothing here validates ranges, so
    /// a caller must check for null before using any value.
    /// </summary>
    public class Upgrade_41_08
    {
        private int? target_device_address;
        private int? target_system_address;
        private int? original_device_address;
        private int? original_system_address;
        private int? data_length;
        private int? sub_code;
        private int? device_main_type;
        private int? device_sub_type;
        private string current_firmware_version;
        private int? errorCode;

        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }
        public int? Data_length { get => data_length; set => data_length = value; }
        public int? Sub_code { get => sub_code; set => sub_code = value; }
        public int? Device_main_type { get => device_main_type; set => device_main_type = value; }
        public int? Device_sub_type { get => device_sub_type; set => device_sub_type = value; }
        /// <summary>
        /// The firmware version is kept exactly as set, including null, and Upgrade_41_0D has no
        /// such member.
        /// </summary>
        public string Current_firmware_version { get => current_firmware_version; set => current_firmware_version = value; }
        public int? ErrorCode { get => errorCode; set => errorCode = value; }
    }
    /// <summary>
    /// Mirrors Upgrade_41_08 member for member except for the firmware version, so code that copies
    /// between them must skip that property.
    /// </summary>
    public class Upgrade_41_0D
    {
        private int? target_device_address;
        private int? target_system_address;
        private int? original_device_address;
        private int? original_system_address;
        private int? data_length;
        private int? sub_code;
        private int? device_main_type;
        private int? device_sub_type;
        private int? errorCode;

        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }
        public int? Data_length { get => data_length; set => data_length = value; }
        public int? Sub_code { get => sub_code; set => sub_code = value; }
        public int? Device_main_type { get => device_main_type; set => device_main_type = value; }
        public int? Device_sub_type { get => device_sub_type; set => device_sub_type = value; }
        public int? ErrorCode { get => errorCode; set => errorCode = value; }
    }
}
