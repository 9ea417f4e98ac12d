/*
 * Holds serial port settings, using System.IO.Ports types for stop bits, parity and handshake.
 * Defaults are 4800 baud, 8 data bits, one stop bit, no parity and no handshake. PortName starts
 * null and ReadTimeout starts at 0. Handshake and RtsEnable are set without OnPropertyChanged, so
 * a bound view won't refresh when they change.
 */
using backend.ViewModel;

namespace model
{
    public class SerialPortConfig: BaseViewModel
    {
        string portName;

        int baudRate=4800;

        int dataBits=8;

        
        System.IO.Ports.StopBits stopBits=System.IO.Ports.StopBits.One;

        
        System.IO.Ports.Parity parity=System.IO.Ports.Parity.None;


            
        int readTimeout;
        System.IO.Ports.Handshake handshake=System.IO.Ports.Handshake.None;

        bool rtsEnable;

        public string PortName { get => portName; set { portName = value; OnPropertyChanged("PortName"); } }

        public int BaudRate { get => baudRate; set { baudRate = value; OnPropertyChanged("BaudRate"); } }

        public int DataBits { get => dataBits; set { dataBits = value; OnPropertyChanged("DataBits"); } }

        public System.IO.Ports.StopBits StopBits { get => stopBits; set { stopBits = value; OnPropertyChanged("StopBits"); } }

        public int ReadTimeout { get => readTimeout; set { readTimeout = value; OnPropertyChanged("ReadTimeout"); } }

        public System.IO.Ports.Parity Parity { get => parity; set { parity = value; OnPropertyChanged("Parity"); } }

        public System.IO.Ports.Handshake Handshake { get => handshake; set => handshake = value; }

        public bool RtsEnable { get => rtsEnable; set => rtsEnable = value; }
    }
}
