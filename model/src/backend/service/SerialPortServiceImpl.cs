/*
 * Lazily creates one shared holder that hands out the active SerialPortService. Instance uses
 * double-checked locking on locker so that only one object is built, even when several threads
 * access it first at once. The service starts as SerialPortServiceHandler.Instance, and the
 * write-only SetSerialPortService replaces it for every later reader.
 */
using service;

namespace backend.service
{
    public class SerialPortServiceImpl
    {
        private static SerialPortServiceImpl instance;
        private SerialPortService _SerialPortService = SerialPortServiceHandler.Instance;

        private SerialPortServiceImpl() { }
         private static readonly object locker = new object();
        public static SerialPortServiceImpl Instance
        { 
            get 
            { 
                if(instance==null)
                {
                    lock (locker)
                    {
                        if (instance == null)
                        {
                            instance = new SerialPortServiceImpl();
                        }
                    }
                }
                    
                return instance; 
            } 
        }

        public SerialPortService SerialPortService { get { return _SerialPortService; } }

        public SerialPortService SetSerialPortService { 
            set { _SerialPortService = value; } 
        }
    }
}
