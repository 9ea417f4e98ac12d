using System;
using log4net;

namespace model
{
    /// <summary>
    /// The class about the Firmware Upgrade
    /// </summary>
    public class FirmwareInformation
    {
        /// <summary>
        /// The valid_mask
        /// </summary>
        private ushort valid_mask;
        /// <summary>
        /// The unit_main_type
        /// </summary>
        private ushort unit_main_type;
        /// <summary>
        /// The unit_sub_type
        /// </summary>
        private ushort unit_sub_type;
        /// <summary>
        /// The write_times
        /// </summary>
        private uint write_times;
        /// <summary>
        /// The firmware_size
        /// </summary>
        private uint firmware_size;
        /// <summary>
        /// The crc32
        /// </summary>
        private uint crc32;
        /// <summary>
        /// The project_number
        /// </summary>
        private byte[] project_number;
        /// <summary>
        /// The firmware name
        /// </summary>
        private byte[] firmwareName;

        /// <summary>
        /// The Firmware Address
        /// </summary>
        private uint firmware_address;

        /// <summary>
        /// The reserved
        /// </summary>
        private byte[] reserved;

        /// <summary>
        /// The error_info
        /// </summary>
        private ushort error_info;

        /// <summary>
        /// The crc16
        /// </summary>
        private ushort crc16;

        /// <summary>
        /// the FirmwareFilePath
        /// </summary>
        private string firmwareFilePath;

        /// <summary>
        /// The Struct Body Address
        /// </summary>
        private uint struct_body_address;

        /// <summary>
        /// The Struct Body Size
        /// </summary>
        private uint struct_body_size;

        /// <summary>
        /// The Unit Sub Version
        /// </summary>
        private ushort unit_sub_version;

        /// <summary>
        /// The FirmwareContent
        /// </summary>
        private byte[] firmwareContent;

        /// <summary>
        /// Gets or sets the valid mask
        /// </summary>
        /// <value>
        /// The valid mask
        /// </value>
        public ushort Valid_mask { get => valid_mask; set => valid_mask = value; }

        /// <summary>
        /// Gets or sets the unit main type
        /// </summary>
        /// <value>
        /// The unit main type
        /// </value>
        public ushort Unit_main_type { get => unit_main_type; set => unit_main_type = value; }

        /// <summary>
        /// Gets or sets the unit sub type
        /// </summary>
        public ushort Unit_sub_type { get => unit_sub_type; set => unit_sub_type = value; }

        /// <summary>
        /// Gets or sets the write times
        /// </summary>
        public uint Write_times { get => write_times; set => write_times = value; }

        /// <summary>
        /// Gets or sets the firmware size
        /// </summary>
        public uint Firmware_size { get => firmware_size; set => firmware_size = value; }

        /// <summary>
        /// Gets or sets the crc32
        /// </summary>
        public uint Crc32 { get => crc32; set => crc32 = value; }

        /// <summary>
        /// Gets or sets the project number
        /// </summary>
        public byte[] Project_number { get => project_number; set => project_number = value; }

        /// <summary>
        /// Gets or sets the firmware name
        /// </summary>
        public byte[] FirmwareName { get => firmwareName; set => firmwareName = value; }

        /// <summary>
        /// Gets or sets the Firmware Address
        /// </summary>
        public uint Firmware_address { get => firmware_address; set => firmware_address = value; }

        /// <summary>
        /// Gets or sets the reserved
        /// </summary>
        public byte[] Reserved { get => reserved; set => reserved = value; }

        /// <summary>
        /// Gets or sets the error info
        /// </summary>
        public ushort Error_info { get => error_info; set => error_info = value; }

        /// <summary>
        /// Gets or sets the crc16
        /// </summary>
        public ushort Crc16 { get => crc16; set => crc16 = value; }

        /// <summary>
        /// Gets or sets the FirmwareFilePath
        /// </summary>
        public string FirmwareFilePath { get => firmwareFilePath; set => firmwareFilePath = value; }


        /// <summary>
        /// Gets or sets the Struct Body Address
        /// </summary>
        public uint Struct_body_address { get => struct_body_address; set => struct_body_address = value; }

        /// <summary>
        /// Gets or sets the Struct Body Size
        /// </summary>
        public uint Struct_body_size { get => struct_body_size; set => struct_body_size = value; }

        /// <summary>
        /// Gets or sets the Unit Sub Version
        /// </summary>
        public ushort Unit_sub_version { get => unit_sub_version; set => unit_sub_version = value; }

        /// <summary>
        /// Gets or sets the FirmwareContent
        /// </summary>
        public byte[] FirmwareContent { get => firmwareContent; set => firmwareContent = value; }
    }
}
