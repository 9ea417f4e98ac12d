/*
 * Replays recorded data for a single FRM unit pair: one outdoor unit and one indoor unit, both at
 * address 0. LoadData first sets systemLoadDataTag and raises StopMonitor, then registers fixed
 * online lists in place of any database lookup. LoadDataView then reads the rows for one frame
 * number from the outdoor and indoor tables and pushes each row to the monitor service. It
 * finishes with LoadVarDataView from the base class. Every public method catches and logs its own
 * exceptions, so a failure leaves whatever was already loaded on screen.
 */
using backend.dal.frm;
using log4net;
using model;
using System;
using System.Collections.Generic;
using util;

namespace handler
{
    public class HistoricalDataHandlerFRM : HistoricalDataBase
    {
        private static ILog log = LogManager.GetLogger("HistoricalDataHandlerFRM");
        private static HistoricalDataHandlerFRM instance;
        /// <summary>
        /// Built on the first read and reused after that; the two DAL fields below are copied from
        /// their own singletons when this instance is constructed.
        /// </summary>
        public static HistoricalDataHandlerFRM Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new HistoricalDataHandlerFRM();
                }
                return instance;
            }
        }

        private FRM_ODU_C0_FF_DAL fRM_ODU_C0_FF_DAL = FRM_ODU_C0_FF_DAL.Instance;
        private FRM_IDU_C0_FE_DAL fRM_IDU_C0_FE_DAL = FRM_IDU_C0_FE_DAL.Instance;

        public override void LoadData()
        {
            try
            {
                systemLoadDataTag = true;
                StopMonitor?.Invoke();

                LoadOduOnline();
                LoadIduOnline();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 加载回看的数据到显示界面
        /// </summary>
        /// <param name="frames"></param>
        public override void LoadDataView(int frames, ref string timeString)
        {
            try
            {
                // The anonymous object is serialized as the query filter, so frames 12 becomes a
                // JSON object with DataFrames set to 12; both tables are filtered by the same
                // value.
                var k = new { DataFrames = frames };
                List<FRM_ODU_C0_FF> fRM_ODU_C0_FFs = fRM_ODU_C0_FF_DAL.QueryData(JsonUtil.ToJson(k));
                foreach (var fRM_ODU_C0_FF in fRM_ODU_C0_FFs)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadOduViewData(fRM_ODU_C0_FF, 0);
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadOduInfo(fRM_ODU_C0_FF, 0,"FF");
                    // Only the first outdoor row fills timeString, and only when the caller passed
                    // it empty; indoor rows never set it.
                    if (string.IsNullOrEmpty(timeString)) timeString = fRM_ODU_C0_FF.CreateDateTime.ToString();
                }

                // Indoor rows are loaded after outdoor rows, so the indoor view is drawn against
                // an outdoor unit already in place.
                List<FRM_IDU_C0_FE> fRM_IDU_C0_FEs = fRM_IDU_C0_FE_DAL.QueryData(JsonUtil.ToJson(k));
                foreach (var fRM_IDU_C0_FE in fRM_IDU_C0_FEs)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(fRM_IDU_C0_FE, 0);
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduInfo(fRM_IDU_C0_FE, 0,"FE",false);
                }

                // Runs last, so it sees timeString as already filled by the outdoor rows, or still
                // empty if there were none.
                LoadVarDataView(frames, ref timeString);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// No time range is recorded for this device family, so both the earliest and latest values
        /// are empty strings.
        /// </summary>
        public override (string, string) GetMonitorTime()
        {
            return (earliestTime:"",latestTime:"");
        }

        public override void LoadIduOnline()
        {
            try
            {
                // The online indoor list is fixed at one unit at address 0, with no database
                // query, which matches the address 0 used in LoadDataView.
                List<OnLineIdu> devices = new List<OnLineIdu>()
                {
                    new OnLineIdu()
                    {
                        Address = 0,
                        IduType = IduTypeEnum.AHU美式风管机
                    }
                };

                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetIduOnlineLists(devices);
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

                // The online outdoor list is fixed at address 0 only.
                List<int> devices = new List<int>()
                {
                    0
                };

                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetOduOnlineLists(devices);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
    }
}
