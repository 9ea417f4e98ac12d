using System;
using backend.ViewModel;

namespace model
{
    /// <summary>
    /// Controll record info about the control command parameter send from pc to device
    /// </summary>
    public class DeviceControlRecordInfo : BaseViewModel
    {
        /// <summary>
        /// The parameter key
        /// </summary>
        private string commandName;

        /// <summary>
        /// The parameter commandValue
        /// </summary>
        private string commandValue;

        /// <summary>
        /// The parameter commandType,whether it is from location or remote control
        /// </summary>
        private string commandType;

        /// <summary>
        /// The serial port
        /// </summary>
        private string serialPort;

        /// <summary>
        /// The user id
        /// </summary>
        private string userId;

        /// <summary>
        /// SNMP IP
        /// </summary>
        private string ip;

        /// <summary>
        /// SNMP port
        /// </summary>
        private string port;

        /// <summary>
        /// The device type
        /// </summary>
        private string deviceType;

        /// <summary>
        /// The device address
        /// </summary>
        private int? deviceAddress;

        /// <summary>
        /// The System address
        /// </summary>
        private int? systemAddress;
        /// <summary>
        /// The creation date time
        /// </summary>
        private DateTime createDateTime;

        /// <summary>
        /// Each setter raises change notification with the matching property name, so renaming a
        /// property needs the string updated too.
        /// </summary>
        public string CommandName { get => commandName; set { commandName = value; OnPropertyChanged("CommandName"); } }
        public string CommandValue { get => commandValue; set { commandValue = value; OnPropertyChanged("CommandValue"); } }
        public string CommandType { get => commandType; set { commandType = value; OnPropertyChanged("CommandType"); } }
        public string SerialPort { get => serialPort; set { serialPort = value; OnPropertyChanged("SerialPort"); } }
        public string Ip { get => ip; set { ip = value; OnPropertyChanged("Ip"); } }
        public string Port { get => port; set { port = value; OnPropertyChanged("Port"); } }
        public DateTime CreateDateTime { get => createDateTime; set { createDateTime = value; OnPropertyChanged("CreateDateTime"); } }
        public string UserId { get => userId; set { userId = value; OnPropertyChanged("UserId"); } }
        public string DeviceType { get => deviceType; set { deviceType = value; OnPropertyChanged("DeviceType"); } }
        /// <summary>
        /// The addresses are nullable so that entries without a device address can be recorded.
        /// </summary>
        public int? DeviceAddress { get => deviceAddress; set { deviceAddress = value; OnPropertyChanged("DeviceAddress"); } }
        public int? SystemAddress { get => systemAddress; set { systemAddress = value; OnPropertyChanged("SystemAddress"); } }
    }
}
