/*
 * Holds one command entry with its protocol version, serial port name, config-file UID and send
 * and receive counters. Only Status, Receive and Send raise change notifications through
 * BaseViewModel, so a bound view refreshes on those three. Changes to the other properties go
 * unnoticed until something rereads them.
 */
using backend.ViewModel;

namespace model
{
    public class IntermediateVariableProtocolCommandEntity : BaseViewModel
    {
        private string _Command;
        private bool _Status;
        private int _ProtocolVersion;
        private string _SerialPortName;
        private int _Receive;
        private int _Send;
        private string _VarConfigFilesUid;

        public string Command { get => _Command; set => _Command = value; }
        public bool Status
        {
            get => _Status; set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }
        public int ProtocolVersion { get => _ProtocolVersion; set => _ProtocolVersion = value; }

        /// <summary>
        /// 串口名称
        /// </summary>
        public string SerialPortName { get => _SerialPortName; set => _SerialPortName = value; }

        /// <summary>
        /// 接收次数
        /// </summary>
        public int Receive
        {
            get => _Receive;
            set
            {
                _Receive = value;
                OnPropertyChanged("Receive");
            }
        }

        /// <summary>
        /// 发送次数
        /// </summary>
        public int Send
        {
            get => _Send;
            set
            {
                _Send = value;
                OnPropertyChanged("Send");
            }
        }

        public string VarConfigFilesUid { get => _VarConfigFilesUid; set => _VarConfigFilesUid = value; }

        /// <summary>
        /// MemberwiseClone copies each field, including those of BaseViewModel. Every field
        /// declared here is a value type or a string, so reassigning a property on the copy leaves
        /// the original's value unchanged.
        /// </summary>
        public IntermediateVariableProtocolCommandEntity ShallowCopy()
        {
            return (IntermediateVariableProtocolCommandEntity)this.MemberwiseClone();
        }
    }
}
