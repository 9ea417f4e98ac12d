/*
 * Loads V4 history for the selected system. LoadData raises the base load flag, stops live
 * monitoring, passes the system addresses found in the C0 table to SelectSystem and then refreshes
 * the online ODU list. LoadDataView reads one frame from the C0 and C1 tables for SystemInfo's
 * current system address, pushes the first record of each into the monitor service and lets the
 * base LoadVarDataView fill in the rest. No IDU online list or time range is produced.
 */
using dal;
using model;
using System;
using System.Collections.Generic;
using backend.dal.modbus;
using System.Data.SQLite;
using util;
using backend.model.v4;

namespace handler
{
    public class HistoricalDataHandlerV4 : HistoricalDataBase
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger("HistoricalDataHandlerV4");
        
        private static HistoricalDataHandlerV4 instance;
        public static HistoricalDataHandlerV4 Instance
        {
            get 
            { 
                if (instance == null) 
                {
                    instance = new HistoricalDataHandlerV4();
                }
                return instance; 
            }
        }

        public HistoricalDataHandlerV4()
        {
        }

        public override void LoadData()
        {
            try
            {
                systemLoadDataTag = true;
                StopMonitor?.Invoke();
                List<int> addresses = V4_ODU_C0_DAL.Instance.GetSystemCount();
                SelectSystem?.Invoke(addresses);
                // Runs after SelectSystem, so the online query uses whatever SystemAddress holds
                // once the subscribers have run.
                LoadOduOnline();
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
                //Refresh odu online
                List<int> addresses = V4_ODU_C0_DAL.Instance.GetOduOnlineCount(SystemInfo.Instance.SystemAddress);
                // The addresses found for that system are handed to the active monitor service.
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetOduOnlineLists(addresses);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        public override void LoadIduOnline()
        {
        }

        public override void LoadDataView(int frames, ref string timeString)
        {
            try
            {
                //Refresh odu data
                var parameterObj = new { systemAddress = SystemInfo.Instance.SystemAddress, frames };
                var v4OduList = V4_ODU_C0_DAL.Instance.QueryData(JsonUtil.ToJson(parameterObj));
                // Only the first record of each query is used; an empty or null result skips that
                // table.
                if (v4OduList?.Count > 0)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadOduViewData(v4OduList[0], v4OduList[0].Device_address.ToInt());
                    // Unlike the Modbus handlers, this overwrites timeString even when the caller
                    // passed one in, and it uses CreateDateTime's default ToString format.
                    timeString = v4OduList[0].CreateDateTime.ToString();
                }
                var v4OduC1DataList = V4_ODU_C1_DAL.Instance.QueryData(JsonUtil.ToJson(parameterObj));
                if (v4OduC1DataList?.Count > 0)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadOduViewData(v4OduC1DataList[0], v4OduC1DataList[0].Device_address.ToInt());
                }

                //Refresh odu and idu data
                LoadVarDataView(frames, ref timeString);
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
