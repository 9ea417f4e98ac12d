using System;

namespace model
{
    /// <summary>
    /// The parameter information of one byte or bit field in a device command
    /// </summary>
    public class DeviceCommandParameterInformation
    {
        /// <summary>
        /// The current value
        /// </summary>
        private int _value;

        /// <summary>
        /// The value to send with the next command
        /// </summary>
        public int valueToSet;

        /// <summary>
        /// The address
        /// </summary>
        public int addr;

        /// <summary>
        /// The control config data this parameter belongs to
        /// </summary>
        public ControlDeviceConfigData controlDeviceConfigData;

        /// <summary>
        /// -1 is the default for linked.
        /// </summary>
        public int linked { get; set; } = -1;

        public string cmdMessage { get; set; } = string.Empty;

        /// <summary>
        /// Initializes a new instance with the current protocol version.
        /// </summary>
        public DeviceCommandParameterInformation()
        {
            // The protocol version is captured when the object is created, so it does not follow
            // later version changes.
            protocolVersion = Convert.ToInt32(SystemInfo.Instance.ProtocolVersion);
        }

        public string uid { get; set; }

        public string name { get; set; }

        public int merge { get; set; }

        public int byteofs { get; set; }

        public int bitofs { get; set; }

        public int bitnum { get; set; }

        public string remarks { get; set; }

        public string remarksEn { get; set; }

        public int formula { get; set; }

        public int visible { get; set; }

        /// <summary>
        /// Gets or sets the value; setting it also sets the value to send.
        /// </summary>
        public int values
        {
            get
            {
                return _value;
            }
            // Setting values also resets valueToSet, so any pending send value is overwritten by
            // the current value.
            set
            {
                _value = value;
                valueToSet = value;
            }
        }

        public string option { get; set; }

        public string optionEn { get; set; }

        public int authority { get; set; }

        public int level { get; set; }

        public string zh { get; set; }

        public string en { get; set; }

        /// <summary>
        /// Gets the name in the current language
        /// </summary>
        /// <returns>The English name when the language is English, otherwise the Chinese name</returns>
        public string DisplayName()
        {
            // Any language other than English falls back to the Chinese name.
            if (SystemInfo.Instance.Language == LanguageEnum.EN)
            {
                return en;
            }
            return zh;
        }

        public int page_parameter { get; set; }

        public int protocolVersion { get; set; }

        public string serialPortName { get; set; }

        public string VarConfigFilesUid { get; set; }

        /// <summary>
        /// Create shallow copy
        /// </summary>
        /// <returns>The copy</returns>
        public DeviceCommandParameterInformation ShallowCopy()
        {
            // A shallow copy shares controlDeviceConfigData with the original.
            return (DeviceCommandParameterInformation)this.MemberwiseClone();
        }
    }
}
