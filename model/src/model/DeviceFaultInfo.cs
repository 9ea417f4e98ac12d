/*
 * View-model record of one device fault: serial port, fault name, code and byte, device and system
 * addresses held as strings, device type, time and parameters page. Each setter stores the value
 * and raises OnPropertyChanged with the property's name so bound views refresh, except
 * ParametersPage.
 */
using System;
using backend.ViewModel;

namespace model
{
    /// <summary>
    /// This class is used to handle the device fault information
    /// </summary>
    public class DeviceFaultInfo : BaseViewModel
    {
        // serial port
        private string serialport;
        /// <summary>
        /// The name passed to OnPropertyChanged keeps the lower-case p of Serialport, so bindings
        /// must use that exact spelling.
        /// </summary>
        public string  Serialport { get => serialport; set { serialport = value; this.OnPropertyChanged("Serialport"); } }

        // the fault name
        private string faultName;

        public string FaultName
        {
            get{ return this.faultName; }
            set { this.faultName = value; this.OnPropertyChanged("FaultName"); }
        }

        // the fault code
        private string faultCode;

        public string FaultCode
        {
            get { return this.faultCode; }
            set { this.faultCode = value; this.OnPropertyChanged("FaultCode"); }
        }

        // the fault byte
        private string faultByte;

        public string FaultByte
        {
            get { return this.faultByte; }
            set { this.faultByte = value; this.OnPropertyChanged("FaultByte"); }
        }

        // device address
        private string deviceAddress;

        public string DeviceAddress
        {
            get { return this.deviceAddress; }
            set { this.deviceAddress = value; this.OnPropertyChanged("DeviceAddress"); }
        }

        // system address
        private string systemAddress;

        public string SystemAddress
        {
            get { return this.systemAddress; }
            set { this.systemAddress = value; this.OnPropertyChanged("SystemAddress"); }
        }

        // device type
        private object deviceType;

        public object DeviceType
        {
            get {

                // A null field yields null; otherwise the boxed value is unboxed to
                // DeviceTypeEnum, which works only for a DeviceTypeEnum or its underlying integer
                // type and throws InvalidCastException for anything else.
                if (this.deviceType == null)
                {
                    return null;
                }
                return (DeviceTypeEnum)this.deviceType;
            }
            set { this.deviceType = value; this.OnPropertyChanged("DeviceType"); }
        }

        // time
        private DateTime faultDateTime;

        public DateTime FaultDateTime
        {
            get { return this.faultDateTime; }
            set { this.faultDateTime = value; this.OnPropertyChanged("FaultDateTime"); }
        }

        // parametersPage
        private int parametersPage;

        /// <summary>
        /// Unlike the other properties, this setter raises no change notification, so a bound view
        /// does not see updates made after binding.
        /// </summary>
        public int ParametersPage
        {
            get { return this.parametersPage; }
            set { this.parametersPage = value; }
        }

    }
}
