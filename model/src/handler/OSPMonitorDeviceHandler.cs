namespace handler
{
    /// <summary>
    /// OSP monitor, the partner of service.OSPSerialPortServiceHandler (0x7F 0x16 framing). The
    /// files show no OSP request layout, so it keeps the base behaviour: parameters, views and
    /// online lists; HistoricalDataHandlerOSP reloads its parameters.
    /// </summary>
    public class OSPMonitorDeviceHandler : MonitorDeviceBase
    {
        private static OSPMonitorDeviceHandler instance;

        public static OSPMonitorDeviceHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OSPMonitorDeviceHandler();
                }
                return instance;
            }
        }
    }
}
