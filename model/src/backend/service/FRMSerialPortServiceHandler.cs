/*
 * Gives the program one lazily created FRM serial-port service. All of its behaviour is inherited
 * from SerialPortServiceBaseImpl. Because the constructor is private, callers can reach it only
 * through Instance, which builds it on first access and returns that same object on every later
 * access.
 */
using log4net;
using util;

namespace backend.service
{
    public class FRMSerialPortServiceHandler : SerialPortServiceBaseImpl
    {
        private static log4net.ILog log = LogManager.GetLogger("FRMSerialPortServiceHandler");
        private static FRMSerialPortServiceHandler instance;
        public static FRMSerialPortServiceHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FRMSerialPortServiceHandler();
                }
                return instance;
            }
        }
        private FRMSerialPortServiceHandler() : base()
        {
        }
    }
}
