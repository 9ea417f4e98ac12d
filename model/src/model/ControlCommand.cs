using System.Collections.Generic;
using handler;
using helper;

namespace model
{
    /// <summary>
    /// The control command excuted by controllers
    /// </summary>
    internal class ControlCommand
    {
        /// <summary>
        /// The target device address of cmd 
        /// </summary>
        private int targetDevcieAddress;

        /// <summary>
        /// The target device System Address of cmd 
        /// </summary>
        private int targetSystemAddress;

        /// <summary>
        /// Whether the cmd is an outdoor unit control command or not.
        /// </summary>
        private bool isOdu;

        /// <summary>
        /// The cmd
        /// </summary>
        private byte cmd;

        /// <summary>
        /// The read key 
        /// </summary>
        private string key;

        /// <summary>
        /// The page parameter
        /// </summary>
        private int page_parameter;

        /// <summary>
        /// The list of ControlDeviceConfigData,which contains the control command infomation
        /// </summary>
        private List<ControlDeviceConfigData> controlDeviceConfigDataList;

        /// <summary>
        /// Initializes a new instance of the ControlCommand class.
        /// </summary>
        /// <param name="targetDevcieAddress">device address</param>
        /// <param name="targetSystemAddress">device System address</param>
        public ControlCommand(int targetDevcieAddress, int targetSystemAddress)
        {
            // Addresses are stored as given, with no range check.
            this.TargetDevcieAddress = targetDevcieAddress;
            this.TargetSystemAddress = targetSystemAddress;
            this.ControlDeviceConfigDataList = new List<ControlDeviceConfigData>();
        }

        /// <summary>
        /// the target device address of cmd 
        /// </summary>
        public int TargetDevcieAddress
        {
            get
            {
                return targetDevcieAddress;
            }

            set
            {
                targetDevcieAddress = value;
            }
        }

        /// <summary>
        /// the target device System Address of cmd 
        /// </summary>
        public int TargetSystemAddress
        {
            get
            {
                return targetSystemAddress;
            }

            set
            {
                targetSystemAddress = value;
            }
        }


        /// <summary>
        /// Gets or sets the Page 
        /// </summary>
        /// <value>
        /// The Page 
        /// </value>
        public int Page_parameter
        {
            get
            {
                return page_parameter;
            }

            set
            {
                page_parameter = value;
            }
        }

        /// <summary>
        /// The cmd
        /// </summary>
        public byte Cmd { get => cmd; set => cmd = value; }

        /// <summary>
        /// Whether the cmd is an outdoor unit control command
        /// </summary>
        public bool IsOdu { get => isOdu; set => isOdu = value; }

        /// <summary>
        /// The read key
        /// </summary>
        public string Key { get => key; set => key = value; }

        /// <summary>
        /// The list of ControlDeviceConfigData,which contains the control command infomation
        /// </summary>
        internal List<ControlDeviceConfigData> ControlDeviceConfigDataList { get => controlDeviceConfigDataList; set => controlDeviceConfigDataList = value; }

        /// <summary>
        /// Add ControlDeviceConfigData into the ControlDeviceConfigDataList
        /// IsOdu will initial after adding the first item
        /// </summary>
        /// <param name="data">The data.</param>
        public void AddData(ControlDeviceConfigData data)
        {
            // Cmd, Key and IsOdu are taken only from the first item added, and later items do not
            // change them.
            if (this.ControlDeviceConfigDataList.Count == 0)
            {
                // All items in one command are expected to share the same cmd and key.
                this.Cmd = data.cmd;
                this.Key = data.key;
                this.IsOdu = helper.CommandCheckHelper.IsOduControllCMD(data.cmd);
            }
            this.ControlDeviceConfigDataList.Add(data);
            // Unlike Cmd and Key, Page_parameter is overwritten by every add, so the last item
            // wins.
            this.Page_parameter = data.page_parameter;
        }
    }
}
