/*
 * Supplies VAR history with a fixed single-unit layout plus serial Modbus points. LoadData raises
 * the base load flag, stops live monitoring and declares one outdoor unit and one indoor unit,
 * both at address 0. LoadDataView first lets the base LoadVarDataView fill in the unit data, then
 * applies one stored Modbus frame to the serial point objects. GetMonitorTime returns two empty
 * strings rather than a range.
 */
using backend.dal.modbus;
using model;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using util;

namespace handler
{
    public class HistoricalDataHandlerVar : HistoricalDataBase
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger("HistoricalDataHandlerVar");

        private static HistoricalDataHandlerVar instance;
        public static HistoricalDataHandlerVar Instance
        {
            get 
            { 
                if (instance == null) 
                {
                    instance = new HistoricalDataHandlerVar();
                }
                
                return instance;
            }
        }
        public HistoricalDataHandlerVar()
        {
        }

        public override void LoadData()
        {
            try
            {
                systemLoadDataTag = true;
                StopMonitor?.Invoke();
                // The ODU list is set before the IDU list; LoadOduOnline catches its own
                // exceptions, so LoadIduOnline still runs when it fails.
                LoadOduOnline();
                LoadIduOnline();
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
                List<int> addresses = new List<int>() { 0 };
                // The list is fixed rather than read from storage, so address 0 is always reported
                // online.
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetOduOnlineLists(addresses);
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
                // A single indoor unit at address 0 with type IduTypeEnum.AHU美式风管机, set regardless
                // of the stored data.
                List<OnLineIdu>onLineIdu = new List<OnLineIdu>() { new OnLineIdu() { Address = 0, IduType = IduTypeEnum.AHU美式风管机 } };

                //Refresh idu online
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetIduOnlineLists(onLineIdu);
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
                //Refresh odu and idu data
                LoadVarDataView(frames, ref timeString);

                //Refresh modbus data
                List<ModbusDevicePointInfo> modbusDevicePoints = ModbusMonitorDeviceHandler.Instance.GetModbusDevicePoints();
                // Falls back to the database point list when the live handler has none.
                if (modbusDevicePoints == null)
                {
                    modbusDevicePoints = ModbusPointDataDAL.Instance.GetParameterData();
                }
                using (SQLiteDataReader dataReader = ModbusPointDataDAL.Instance.GetAnyCol(JsonUtil.ToJson(new { frames })))
                while (dataReader.Read())
                {
                    // Rows are matched to points by the id in column 2; rows with no matching
                    // point are skipped.
                    ModbusDevicePointInfo modbusDeviceInfo = modbusDevicePoints.FirstOrDefault(f => f.Id.Equals(dataReader[2].ToString()));
                    if (modbusDeviceInfo != null)
                    {
                        int count = dataReader.FieldCount;
                        // Seven-column rows hold an error field in column 4 and the time in column
                        // 6; six-column rows have no error field and the time in column 5. An
                        // empty error field stores column 3 as Value and clears ErrorCode;
                        // otherwise only ErrorCode changes.
                        if (count == 7)
                        {
                            if (dataReader[4].IsEmpty())
                            {
                                modbusDeviceInfo.Value = dataReader[3].ToDouble();
                                modbusDeviceInfo.ErrorCode = null;
                            }
                            else
                            {
                                modbusDeviceInfo.ErrorCode = dataReader[4].ToString();
                            }
                            if (string.IsNullOrEmpty(timeString))
                            {
                                timeString = Convert.ToDateTime(dataReader[6]).ToString("yyyy-MM-dd HH:mm:ss.fff");
                            }
                        }
                        if (count == 6)
                        {
                            modbusDeviceInfo.Value = dataReader[3].ToDouble();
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
                // Failures are only logged; values already written stay in place.
                log.Error(ex);
            }
        }

        public override (string, string) GetMonitorTime()
        {
            return ("", "");
        }
    }
}
