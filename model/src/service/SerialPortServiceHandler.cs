/*
 * Supplies a shared, lazily created instance of the base serial-port service that adds only its
 * own logger and no frame handling of its own.
 */
using backend.dal;
using helper;
using log4net;
using System.IO.Ports;
using System.Security.Cryptography;
using static backend.service.SerialPortServiceBaseImpl;

namespace service
{
    /// <summary>
    /// 整机协议
    /// </summary>
    public class SerialPortServiceHandler : backend.service.SerialPortServiceBaseImpl
    {
        private static SerialPortServiceHandler instance;
        public static SerialPortServiceHandler Instance
        {
            get
            {
                // Built on the first read of Instance and returned on every later read; the public
                // constructor still permits separate instances.
                if (instance == null)
                {
                    instance = new SerialPortServiceHandler();
                }
                return instance;
            }
        }
        static readonly ILog log = LogManager.GetLogger("SerialPortServiceHandler");
        public SerialPortServiceHandler() { }
    }
}
