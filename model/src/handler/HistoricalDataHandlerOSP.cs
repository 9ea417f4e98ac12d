/*
 * Switches the OSP monitor into history mode. LoadData raises the base load flag, stops live
 * monitoring and reloads parameters on the current monitor service, cast to
 * OSPMonitorDeviceHandler. The other overrides do nothing, and GetMonitorTime reports no range as
 * (null, null).
 */
using System;

namespace handler
{
    public class HistoricalDataHandlerOSP : HistoricalDataBase
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger("HistoricalDataHandlerOSP");
        private static HistoricalDataHandlerOSP instance;
        public static HistoricalDataHandlerOSP Instance
        {
            get 
            { 
                if (instance == null) 
                {
                    instance = new HistoricalDataHandlerOSP();
                }
                return instance; 
            }
        }

        public HistoricalDataHandlerOSP()
        {

        }

        public override void LoadData()
        {
            try
            {
                // Unlike the Modbus handler, this one stops monitoring before the parameters are
                // reloaded.
                systemLoadDataTag = true;
                StopMonitor?.Invoke();
                // The as cast yields null when the active service is another handler type; the
                // NullReferenceException from the next line is then caught and logged.
                OSPMonitorDeviceHandler monitor = MonitorDeviceServiceImpl.Instance.MonitorDeviceService as OSPMonitorDeviceHandler;
                monitor.LoadParameter(true);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        public override void LoadOduOnline()
        {
            try
            {
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        public override void LoadIduOnline()
        {
            try
            {
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        public override void LoadDataView(int frames, ref string timeString)
        {
            try
            {
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        public override (string, string) GetMonitorTime()
        {
            return (null, null);
        }
    }
}
