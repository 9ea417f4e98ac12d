/*
 * Holds one protocol command with its status, protocol version and device type; only Status raises
 * a change notification.
 */
using backend.ViewModel;
using util;


namespace model
{
    public class SystemProtocolCommandEntity : BaseViewModel
    {
        private string _Command;
        private bool _Status;
        private ProtocolVersionEnum _ProtocolVersion;
        private object _DeviceType;

        public string Command { get => _Command; set => _Command = value; }
        public bool Status
        {
            get => _Status; set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }
        public ProtocolVersionEnum ProtocolVersion { get => _ProtocolVersion; set => _ProtocolVersion = value; }
        public object DeviceType
        {
            get => _DeviceType; set
            {
                // ToInt is a util extension whose integer result is cast to DeviceTypeEnum and
                // boxed. The getter therefore returns null before the first set, and a
                // DeviceTypeEnum afterwards for any input ToInt accepts.
                _DeviceType = (DeviceTypeEnum)value.ToInt();
            }
        }

        public SystemProtocolCommandEntity ShallowCopy()
        {
            return (SystemProtocolCommandEntity)this.MemberwiseClone();
        }
    }
}
