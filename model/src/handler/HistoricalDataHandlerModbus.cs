/*
 * Replays stored Modbus history into the live point lists. LoadData raises the base load flag,
 * reloads serial Modbus parameters through ModbusMonitorDeviceHandler, stops live monitoring and
 * then runs LoadParamListOriginAction. LoadDataView takes one stored frame and writes its values
 * into the serial point objects, then into the Modbus TCP point objects, setting the caller's time
 * string from the first matched row. GetMonitorTime reports only the serial Modbus time range, and
 * the ODU and IDU online loaders do nothing here.
 */
using backend.dal.modbus;
using model;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using util;
using backend.dal;

namespace handler
{
    public class HistoricalDataHandlerModbus : HistoricalDataBase
    {
        
        private static log4net.ILog log = log4net.LogManager.GetLogger("HistoricalDataHandlerModbus");
        /// <summary>
        /// Created lazily on the first Instance read, without a lock.
        /// </summary>
        private static HistoricalDataHandlerModbus instance;
        public static HistoricalDataHandlerModbus Instance
        {
            get
            {
                if (instance == null) 
                {
                    instance = new HistoricalDataHandlerModbus();
                }
                return instance;
            }
        }

        public HistoricalDataHandlerModbus()
        {
        }

        /// <summary>
        /// Invoked at the end of LoadData, after monitoring is stopped, so subscribers run against
        /// the reloaded parameters; when it is null nothing runs.
        /// </summary>
        public Action LoadParamListOriginAction;

        public override void LoadData()
        {
            try
            {
                // Set before the parameter reload so that loaders reading GetSystemLoadDataTag, as
                // ModbusTcpMonitorDeviceHandler.LoadParameter does, already see it raised.
                systemLoadDataTag = true;
                ModbusMonitorDeviceHandler.Instance.LoadParameter(true);

                StopMonitor?.Invoke();

                LoadParamListOriginAction?.Invoke();
            }
            catch (Exception ex)
            {
                // A failure at any step, including inside the action, is only logged, and the
                // steps after it are skipped.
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
                // Prefers the points held by the live handler, so updated values reach the same
                // objects the handler hands out; a fresh list is read from the database only when
                // the handler has none.
                List<ModbusDevicePointInfo> modbusDevicePoints = ModbusMonitorDeviceHandler.Instance.GetModbusDevicePoints();
                if (modbusDevicePoints == null)
                {
                    modbusDevicePoints = ModbusPointDataDAL.Instance.GetParameterData();
                }

                //Refresh modbus data
                // Each row is matched to a point by the id in column 2; rows whose id has no point
                // are skipped.
                using (SQLiteDataReader dataReader = ModbusPointDataDAL.Instance.GetAnyCol(JsonUtil.ToJson(new { frames })))
                while (dataReader.Read())
                {
                    // A FirstOrDefault search runs for each row, so the cost grows with rows times
                    // points.
                    ModbusDevicePointInfo modbusDeviceInfo = modbusDevicePoints.FirstOrDefault(f => f.Id.Equals(dataReader[2].ToString()));
                    if (modbusDeviceInfo != null)
                    {
                        int count = dataReader.FieldCount;
                        // Seven-column rows carry an error field in column 4 and the time in
                        // column 6; six-column rows have no error field and the time in column 5.
                        // Rows of any other width match a point but change nothing.
                        if (count == 7)
                        {
                            // Example: column 3 = 12.5 with an empty column 4 gives Value 12.5 and
                            // clears ErrorCode; a non-empty column 4 stores the code and leaves
                            // the previous Value.
                            if (dataReader[4].IsEmpty())
                            {
                                modbusDeviceInfo.Value = dataReader[3].ToDouble();
                                modbusDeviceInfo.ErrorCode = null;
                            }
                            else
                            {
                                modbusDeviceInfo.ErrorCode = dataReader[4].ToString();
                            }
                            // Only the first matched row sets the time, and only when the caller
                            // passed an empty string; later rows leave it alone.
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

                //Refresh modbus Tcp data
                List<ModbusDevicePointInfo> modbusTcpDevicePoints = ModbusTcpMonitorDeviceHandler.Instance.GetModbusTcpDevicePoints();
                // Same fallback as for the serial points, using the TCP handler and DAL.
                if (modbusTcpDevicePoints == null)
                {
                    modbusTcpDevicePoints = modbus.ModbusTcpPointDataDAL.Instance.GetParameterData();
                }
                using (SQLiteDataReader tcpDataReader = modbus.ModbusTcpPointDataDAL.Instance.GetAnyCol(JsonUtil.ToJson(new { frames })))
                while (tcpDataReader.Read())
                {
                    // TCP rows are always read with the six-column layout: value in column 3, time
                    // in column 5, no error field.
                    ModbusDevicePointInfo modbusTcpPointInfo = modbusTcpDevicePoints.FirstOrDefault(f => f.Id.Equals(tcpDataReader[2].ToString()));
                    if (modbusTcpPointInfo != null)
                    {
                        modbusTcpPointInfo.Value = tcpDataReader[3].ToDouble();
                        if (string.IsNullOrEmpty(timeString))
                            timeString = Convert.ToDateTime(tcpDataReader[5]).ToString("yyyy-MM-dd HH:mm:ss.fff");
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in either pass is logged; points updated before the failure keep their
                // new values.
                log.Error(ex);
            }
        }

        public override (string, string) GetMonitorTime()
        {
            // Only the serial Modbus table's range is used; TCP history times are not consulted.
            var (timeStampMin, timeStampMax) = ModbusPointDataDAL.Instance.GetMonitorTime();
            string minTimeString = timeStampMin;
            string maxTimeString = timeStampMax;
            return (minTimeString, maxTimeString);
        }
    }
}
