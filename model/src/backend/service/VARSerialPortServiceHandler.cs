/*
 * Gives the program one lazily created VAR serial-port service built on SerialPortServiceBaseImpl.
 * This class keeps its own static instance field, so the object it returns is separate from the
 * one FRMSerialPortServiceHandler hands out. The private constructor leaves Instance as the only
 * way to obtain it.
 */
using log4net;
using util;

namespace backend.service
{
    public class VARSerialPortServiceHandler : SerialPortServiceBaseImpl
    {
        private static log4net.ILog log = LogManager.GetLogger("VARSerialPortServiceHandler");
        private static VARSerialPortServiceHandler instance;
        public static VARSerialPortServiceHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new VARSerialPortServiceHandler();
                }
                return instance;
            }
        }
        private VARSerialPortServiceHandler() : base()
        { }
    }
}
