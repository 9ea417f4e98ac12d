/*
 * Replays recorded monitoring data for the current system address, frame by frame, into the
 * monitor display. LoadData sets systemLoadDataTag, raises StopMonitor, and passes the systems
 * that have recorded data to SelectSystem. It then loads the online outdoor and indoor lists for
 * SystemInfo's current address. LoadDataView queries each system, outdoor and indoor table for one
 * frame and hands the rows to MonitorDeviceService. It then runs the base variable view and copies
 * recorded Modbus point values onto the point objects. timeString is passed by reference through
 * these steps, and the first source that sets it fixes the time shown.
 */
using backend.dal.modbus;
using log4net;
using model;
using model.v6;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using util;
using dal.v6;

namespace handler
{
    public class HistoricalDataHandlerV6 : HistoricalDataBase
    {
        private static ILog log = LogManager.GetLogger("HistoricalDataHandlerV6");
        private static HistoricalDataHandlerV6 instance;
        /// <summary>
        /// Built on the first read and reused after that; the DAL fields below are taken from their
        /// singletons when the instance is constructed.
        /// </summary>
        public static HistoricalDataHandlerV6 Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new HistoricalDataHandlerV6();
                }
                return instance;
            }
        }


        private SYS_E0_DAL sys_E0_DAL = SYS_E0_DAL.Instance;
        private SYS_E3_DAL sys_E3_DAL = SYS_E3_DAL.Instance;
        private SYS_EA_DAL sys_EA_DAL = SYS_EA_DAL.Instance;
        private ODU_E1_DAL odu_E1_DAL = ODU_E1_DAL.Instance;
        private IDU_C0_DAL idu_C0_DAL = IDU_C0_DAL.Instance;
        private IDU_C1_Humidify_DAL iDU_C1_Humidify_DAL = IDU_C1_Humidify_DAL.Instance;
        private IDU_C1_Hydraulic_DAL iDU_C1_Hydraulic_DAL = IDU_C1_Hydraulic_DAL.Instance;
        private IDU_C1_Other_DAL iDU_C1_Other_DAL = IDU_C1_Other_DAL.Instance;
        private IDU_D0_DAL idu_D0_DAL = IDU_D0_DAL.Instance;
        private IDU_D1x_DAL idu_D1x_DAL = IDU_D1x_DAL.Instance;
        private IDU_D2_FullHeat_DAL idu_D2_FullHeat_DAL = IDU_D2_FullHeat_DAL.Instance;
        private IDU_D2_Humidify_DAL idu_D2_Humidify_DAL = IDU_D2_Humidify_DAL.Instance;
        private IDU_D2_Hydraulic_DAL idu_D2_Hydraulic_DAL = IDU_D2_Hydraulic_DAL.Instance;
        private IDU_D2_Other_DAL idu_D2_Other_DAL = IDU_D2_Other_DAL.Instance;
        private MS_D8_DAL ms_D8_DAL = MS_D8_DAL.Instance;

        public override void LoadData()
        {
            try
            {
                systemLoadDataTag = true;
                StopMonitor?.Invoke();

                // 就是查询有那些系统有数据
                List<int> systemCount = sys_E0_DAL.GetSystemCount();
                SelectSystem?.Invoke(systemCount);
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
                // A single filter, made of the current system address and the frame number, is
                // serialized once per table and reused for every query below.
                var query = new { systemAddress = SystemInfo.Instance.SystemAddress, frames };
                List<SYS_E0> sys_E0s = sys_E0_DAL.QueryData(JsonUtil.ToJson(query));
                // For the three system-level tables only the first row is shown; any later rows
                // for the same frame are ignored.
                if (sys_E0s?.Count > 0)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadSystemViewData(sys_E0s[0], sys_E0s[0].Original_low_address.ToInt());
                    // This assignment runs even when timeString already holds a value, so a system
                    // E0 row overrides the caller's value; the later sources only fill an empty
                    // one.
                    timeString = sys_E0s[0].CreateDateTime.ToString();
                }

                List<SYS_E3> sys_E3s= sys_E3_DAL.QueryData(JsonUtil.ToJson(query));
                if (sys_E3s?.Count > 0)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadSystemViewData(sys_E3s[0], sys_E3s[0].Original_low_address.ToInt());
                }
                List<SYS_EA> sys_EAs = sys_EA_DAL.QueryData(JsonUtil.ToJson(query));
                if (sys_EAs?.Count > 0)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadSystemViewData(sys_EAs[0], sys_EAs[0].Original_low_address.ToInt());
                }
                List<ODU_E1> odu_E1s = odu_E1_DAL.QueryData(JsonUtil.ToJson(query));
                foreach (var odu_E1 in odu_E1s)
                {
                    // The outdoor address is the low four bits of Original_low_address, so 0x12
                    // (18) gives 2. Convert.ToByte throws for values above 255, and the outer
                    // catch then stops all remaining loading.
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadOduViewData(odu_E1, (Convert.ToByte(odu_E1.Original_low_address.ToString()) & 0x0f));
                    if (string.IsNullOrEmpty(timeString)) timeString = odu_E1.CreateDateTime.ToString();
                }

                // Every indoor table is loaded row by row, with each row keyed by its own
                // Original_low_address; the tables are loaded in the order written here.
                List<IDU_D0> idu_D0s = idu_D0_DAL.QueryData(JsonUtil.ToJson(query));
                foreach (var idu_D0 in idu_D0s)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(idu_D0, idu_D0.Original_low_address.ToInt());
                }

                List<IDU_D1x> idu_D1xs = idu_D1x_DAL.QueryData(JsonUtil.ToJson(query));
                foreach (var idu_D1x in idu_D1xs)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(idu_D1x, idu_D1x.Original_low_address.ToInt());
                }

                List<IDU_C0> idu_C0s = idu_C0_DAL.QueryData(JsonUtil.ToJson(query));
                foreach (var idu_C0 in idu_C0s)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(idu_C0, idu_C0.Original_low_address.ToInt());
                }

                List<IDU_C1_Humidify> idu_C1_Humidifys = iDU_C1_Humidify_DAL.QueryData(JsonUtil.ToJson(query));
                foreach (var idu_C1_Humidify in idu_C1_Humidifys)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(idu_C1_Humidify, idu_C1_Humidify.Original_low_address.ToInt());
                }
                List<IDU_C1_Hydraulic> idu_C1_Hydraulics = iDU_C1_Hydraulic_DAL.QueryData(JsonUtil.ToJson(query));
                foreach (var idu_C1_Hydraulic in idu_C1_Hydraulics)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(idu_C1_Hydraulic, idu_C1_Hydraulic.Original_low_address.ToInt());
                }
                List<IDU_C1_Other> idu_C1_Others = iDU_C1_Other_DAL.QueryData(JsonUtil.ToJson(query));
                foreach (var idu_C1_Other in idu_C1_Others)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(idu_C1_Other, idu_C1_Other.Original_low_address.ToInt());
                }
                List<MS_D8> ms_D8s = ms_D8_DAL.QueryData(JsonUtil.ToJson(query));
                foreach (var ms_D8 in ms_D8s)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(ms_D8, ms_D8.Original_low_address.ToInt());
                }

                List<IDU_D2_FullHeat> idu_D2_FullHeats = idu_D2_FullHeat_DAL.QueryData(JsonUtil.ToJson(query));
                foreach (var idu_D2_FullHeat in idu_D2_FullHeats)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(idu_D2_FullHeat, idu_D2_FullHeat.Original_low_address.ToInt());
                }
                List<IDU_D2_Humidify> idu_D2_Humidifys = idu_D2_Humidify_DAL.QueryData(JsonUtil.ToJson(query));
                foreach (var idu_D2_Humidify in idu_D2_Humidifys)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(idu_D2_Humidify, idu_D2_Humidify.Original_low_address.ToInt());
                }
                List<IDU_D2_Hydraulic> idu_D2_Hydraulics = idu_D2_Hydraulic_DAL.QueryData(JsonUtil.ToJson(query));
                foreach (var idu_D2_Hydraulic in idu_D2_Hydraulics)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(idu_D2_Hydraulic, idu_D2_Hydraulic.Original_low_address.ToInt());
                }
                List<IDU_D2_Other> idu_D2_Others = idu_D2_Other_DAL.QueryData(JsonUtil.ToJson(query));
                foreach (var idu_D2_Other in idu_D2_Others)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(idu_D2_Other, idu_D2_Other.Original_low_address.ToInt());
                }

                // Runs after all device tables and before the Modbus points, so it only sets
                // timeString when no system, outdoor or earlier row did.
                LoadVarDataView(frames, ref timeString);

                // The cached point list from the live Modbus handler is used when it exists; only
                // when it is null is the list loaded from the DAL.
                var modbusDevicePoints = ModbusMonitorDeviceHandler.Instance.GetModbusDevicePoints();
                if (modbusDevicePoints == null)
                {
                    modbusDevicePoints = ModbusPointDataDAL.Instance.GetParameterData(true);
                }

                // The reader is disposed when the loop ends, including when an exception leaves it
                // early.
                using (SQLiteDataReader dataReader = ModbusPointDataDAL.Instance.GetAnyCol(JsonUtil.ToJson(new { frames })))
                while (dataReader.Read())
                {
                    // Column 2 holds the point id, compared as a string; each row does a linear
                    // search, and rows with no matching point are skipped.
                    ModbusDevicePointInfo modbusDevicePointInfo = modbusDevicePoints.FirstOrDefault(f => f.Id.Equals(dataReader[2].ToString()));
                    if (modbusDevicePointInfo != null)
                    {
                        var fieldCount = dataReader.FieldCount;
                        // Seven columns means the row carries an error column at index 4 and the
                        // time at index 6.
                        if (fieldCount == 7)
                        {
                            // An empty error column stores the value from column 3 and clears any
                            // earlier error code. A filled one sets only the error code, so the
                            // point keeps its previous value.
                            if (dataReader[4].IsEmpty())
                            {
                                modbusDevicePointInfo.Value = dataReader[3].ToDouble();
                                modbusDevicePointInfo.ErrorCode = null;
                            }
                            else
                            {
                                modbusDevicePointInfo.ErrorCode = dataReader[4].ToString();
                            }
                            if (string.IsNullOrEmpty(timeString)) 
                            {
                                // The time is formatted to milliseconds, for example 2-digit hour,
                                // minute, second and a three-digit fraction, and is taken only
                                // from the first row that reaches here while timeString is empty.
                                timeString = Convert.ToDateTime(dataReader[6]).ToString("yyyy-MM-dd HH:mm:ss.fff");
                            }
                        }
                        // Six columns means there is no error column: the value is in column 3,
                        // the time in column 5, and the existing ErrorCode is left unchanged. Rows
                        // with any other column count leave the point untouched.
                        if (fieldCount == 6)
                        {
                            modbusDevicePointInfo.Value = dataReader[3].ToDouble();
                            if (string.IsNullOrEmpty(timeString)) 
                            {
                                timeString = Convert.ToDateTime(dataReader[5]).ToString("yyyy-MM-dd HH:mm:ss.fff");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        public override (string, string) GetMonitorTime()
        {
            // The time range comes from the system E0 table's recorded times.
            var (earliestTime, latestTime) = SYS_E0_DAL.Instance.GetMonitorTime();
            return (earliestTime, latestTime);
        }

        public override void LoadIduOnline()
        {
            try
            {
                // The online lists are read only for the system currently selected in SystemInfo,
                // so a change of SystemAddress needs these loads to run again.
                List<OnLineIdu> devices = sys_E0_DAL.GetIduOnlineCount(SystemInfo.Instance.SystemAddress);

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

                List<int> devices = sys_E0_DAL.GetOduOnlineCount(SystemInfo.Instance.SystemAddress);

                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetOduOnlineLists(devices);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
    }
}
