using System;
using System.Collections.Generic;

namespace handler
{
    public interface HistoricalDataService
    {
        /// <summary>
        /// 加载数据
        /// </summary>
        void LoadData();
        /// <summary>
        /// Callback assigned by the caller; it receives a list of ints.
        /// </summary>
        Action<List<int>> SelectSystem { get; set; }
        /// <summary>
        /// 加载当前系统的外机
        /// </summary>
        void LoadOduOnline();
        /// <summary>
        /// 加载当前系统的内机
        /// </summary>
        void LoadIduOnline();
        /// <summary>
        /// 加载当前系统的MS
        /// </summary>
        void LoadMsOnline();

        /// <summary>
        /// 加载历史数据帧
        /// </summary>
        void LoadDataView(int frames, ref string timeString);

        /// <summary>
        /// Get and set pair for a load-data flag; a later get returns the value last set.
        /// </summary>
        bool GetSystemLoadDataTag();
        void SetSystemLoadDataTag(bool value);

        /// <summary>
        /// Callback with no arguments, assigned by the caller.
        /// </summary>
        Action StopMonitor { get; set; }

        /// <summary>
        /// 获取监控时间
        /// </summary>
        (string,string) GetMonitorTime();
    }
}
