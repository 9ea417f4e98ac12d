/*
 * Seven data holders describe upgrade messages field by field. Each repeats the same eight
 * nullable header values (target and original device and system addresses, data length, sub code,
 * device main and sub type) plus an ErrorCode, and adds at most two fields of its own. Every field
 * starts as null, so a consumer can tell a value that was never filled from a real zero. The
 * classes share no state and run no logic. Properties pass values straight through without range
 * or consistency checks, so nothing ties Data_length to the fields actually set.
 */
namespace model
{
    /// <summary>
    /// Adds a firmware content length and a load-frame length to the common header. Both are int?,
    /// so lengths above int.MaxValue (2147483647) cannot be held here.
    /// </summary>
    public class Upgrade_41_01
    {
        /// <summary>
        /// The header block from here to device_sub_type is repeated word for word in every class
        /// in this file. The classes share no base type, so a change to one header field has to be
        /// made in all seven.
        /// </summary>
        int? target_device_address = null;
        int? target_system_address = null;
        int? original_device_address = null;
        int? original_system_address = null;
        int? data_length = null;
        int? sub_code = null;
        int? device_main_type = null;
        int? device_sub_type = null;
        int? firmware_content_length = null;
        int? load_firmware_frame_length = null;

        /// <summary>
        /// This field has no initializer, unlike the fields above, but a nullable int still
        /// defaults to null, so it behaves the same until assigned.
        /// </summary>
        int? errorCode;

        /// <summary>
        /// Every property is a plain pass-through: setting null clears the value, and any int,
        /// including a negative one, is stored as is.
        /// </summary>
        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }
        /// <summary>
        /// Data_length is independent of the other fields; nothing recomputes it when a payload
        /// field changes.
        /// </summary>
        public int? Data_length { get => data_length; set => data_length = value; }
        public int? Sub_code { get => sub_code; set => sub_code = value; }
        public int? Device_main_type { get => device_main_type; set => device_main_type = value; }
        public int? Device_sub_type { get => device_sub_type; set => device_sub_type = value; }
        public int? Firmware_content_length { get => firmware_content_length; set => firmware_content_length = value; }
        public int? Load_firmware_frame_length { get => load_firmware_frame_length; set => load_firmware_frame_length = value; }
        /// <summary>
        /// ErrorCode sits outside the header block in every class, and nothing in these classes
        /// sets it, so a null ErrorCode only means nothing has written it.
        /// </summary>
        public int? ErrorCode { get => errorCode; set => errorCode = value; }
    }

    /// <summary>
    /// Same header as Upgrade_41_01, but with a load-frame number in place of the firmware content
    /// length, so a frame number and frame length are held together.
    /// </summary>
    public class Upgrade_41_02
    {
        int? target_device_address = null;
        int? target_system_address = null;
        int? original_device_address = null;
        int? original_system_address = null;
        int? data_length = null;
        int? sub_code = null;
        int? device_main_type = null;
        int? device_sub_type = null;
        int? load_firmware_frame_number = null;
        int? load_firmware_frame_length = null;

        int? errorCode;

        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }
        public int? Data_length { get => data_length; set => data_length = value; }
        public int? Sub_code { get => sub_code; set => sub_code = value; }
        public int? Device_main_type { get => device_main_type; set => device_main_type = value; }
        public int? Device_sub_type { get => device_sub_type; set => device_sub_type = value; }
        /// <summary>
        /// Kept separate from Load_firmware_frame_length; neither value bounds or checks the other.
        /// </summary>
        public int? Load_firmware_frame_number { get => load_firmware_frame_number; set => load_firmware_frame_number = value; }
        public int? Load_firmware_frame_length { get => load_firmware_frame_length; set => load_firmware_frame_length = value; }
        public int? ErrorCode { get => errorCode; set => errorCode = value; }
    }

    /// <summary>
    /// Carries a firmware CRC32 besides the header.
    /// </summary>
    public class Upgrade_41_03
    {
        int? target_device_address = null;
        int? target_system_address = null;
        int? original_device_address = null;
        int? original_system_address = null;
        int? data_length = null;
        int? sub_code = null;
        int? device_main_type = null;
        int? device_sub_type = null;
        /// <summary>
        /// This is uint? rather than int? so the full 32-bit checksum range fits. A CRC such as
        /// 0x80000000 is 2147483648, one past int.MaxValue, and would wrap negative in an int.
        /// </summary>
        uint? firmware_check_crc32 = null;

        int? errorCode;

        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }
        public int? Data_length { get => data_length; set => data_length = value; }
        public int? Sub_code { get => sub_code; set => sub_code = value; }
        public int? Device_main_type { get => device_main_type; set => device_main_type = value; }
        public int? Device_sub_type { get => device_sub_type; set => device_sub_type = value; }
        /// <summary>
        /// Because the property is uint?, an int-typed checksum needs an explicit cast before it
        /// can be assigned here.
        /// </summary>
        public uint? Firmware_check_crc32 { get => firmware_check_crc32; set => firmware_check_crc32 = value; }
        public int? ErrorCode { get => errorCode; set => errorCode = value; }
    }

    /// <summary>
    /// Holds the header and ErrorCode only; it is the one class of the seven with no extra field.
    /// </summary>
    public class Upgrade_41_04
    {
        int? target_device_address = null;
        int? target_system_address = null;
        int? original_device_address = null;
        int? original_system_address = null;
        int? data_length = null;
        int? sub_code = null;
        int? device_main_type = null;
        int? device_sub_type = null;

        int? errorCode;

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

    /// <summary>
    /// Adds an upgrade status value to the header; like the other fields it stays null until a
    /// caller sets it.
    /// </summary>
    public class Upgrade_41_05
    {
        int? target_device_address = null;
        int? target_system_address = null;
        int? original_device_address = null;
        int? original_system_address = null;
        int? data_length = null;
        int? sub_code = null;
        int? device_main_type = null;
        int? device_sub_type = null;
        int? upgrade_status = null;

        int? errorCode;

        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }
        public int? Data_length { get => data_length; set => data_length = value; }
        public int? Sub_code { get => sub_code; set => sub_code = value; }
        public int? Device_main_type { get => device_main_type; set => device_main_type = value; }
        public int? Device_sub_type { get => device_sub_type; set => device_sub_type = value; }
        public int? Upgrade_status { get => upgrade_status; set => upgrade_status = value; }
        public int? ErrorCode { get => errorCode; set => errorCode = value; }
    }

    /// <summary>
    /// Adds an upgrade type value. Its property is declared after ErrorCode, which changes nothing
    /// for callers because they access it by name.
    /// </summary>
    public class Upgrade_41_09
    {
        int? target_device_address = null;
        int? target_system_address = null;
        int? original_device_address = null;
        int? original_system_address = null;
        int? data_length = null;
        int? sub_code = null;
        int? device_main_type = null;
        int? device_sub_type = null;
        int? upgrade_type = null;

        int? errorCode;

        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }
        public int? Data_length { get => data_length; set => data_length = value; }
        public int? Sub_code { get => sub_code; set => sub_code = value; }
        public int? Device_main_type { get => device_main_type; set => device_main_type = value; }
        public int? Device_sub_type { get => device_sub_type; set => device_sub_type = value; }
        public int? ErrorCode { get => errorCode; set => errorCode = value; }
        public int? Upgrade_type { get => upgrade_type; set => upgrade_type = value; }
    }

    /// <summary>
    /// Adds an is_upgrade value held as int? rather than bool?, so any integer can be stored, not
    /// only 0 or 1.
    /// </summary>
    public class Upgrade_41_07
    {
        int? target_device_address = null;
        int? target_system_address = null;
        int? original_device_address = null;
        int? original_system_address = null;
        int? data_length = null;
        int? sub_code = null;
        int? device_main_type = null;
        int? device_sub_type = null;
        int? is_upgrade = null;

        int? errorCode;

        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }
        public int? Data_length { get => data_length; set => data_length = value; }
        public int? Sub_code { get => sub_code; set => sub_code = value; }
        public int? Device_main_type { get => device_main_type; set => device_main_type = value; }
        public int? Device_sub_type { get => device_sub_type; set => device_sub_type = value; }
        public int? Is_upgrade { get => is_upgrade; set => is_upgrade = value; }
        public int? ErrorCode { get => errorCode; set => errorCode = value; }
    }
}
