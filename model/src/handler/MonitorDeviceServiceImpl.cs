/*
 * Holds one shared instance carrying a swappable monitor-device service, which starts as the V8
 * handler; callers read it through MonitorDeviceService and replace it through the write-only
 * SetMonitorDeviceService.
 */
using System;

namespace handler
{
    /// <summary>
    /// 监测设备处理服务
    /// </summary>
    public class MonitorDeviceServiceImpl
    {
        private static MonitorDeviceServiceImpl instance;
        private static readonly object _Lock = new Object();

        // 使用 V8 监测设备处理服务
        private MonitorDeviceService _MonitorDeviceService = V8MonitorDeviceHandler.Instance;

        public static MonitorDeviceServiceImpl Instance
        {
            get
            {
                // The outer check skips locking once the instance exists; the inner check stops
                // two threads that both passed it from each creating one.
                if (instance == null)
                {
                    lock (_Lock)
                    {
                        if (instance == null)
                        {
                            instance = new MonitorDeviceServiceImpl();
                        }
                    }
                }
                return instance;
            }
        }

        public MonitorDeviceService MonitorDeviceService
        {
            get
            {
                return _MonitorDeviceService;
            }
        }

        public MonitorDeviceService SetMonitorDeviceService
        {
            set
            {
                // Every later read of MonitorDeviceService on the shared instance returns this
                // value.
                _MonitorDeviceService = value;
            }
        }
    }
}
