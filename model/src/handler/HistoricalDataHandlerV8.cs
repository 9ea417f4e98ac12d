/*
 * Reads stored monitoring records and pushes them into the monitoring views. Each DAL singleton
 * reads one record kind for the current system address and a chosen frame, and the results go to
 * the device service reached through MonitorDeviceServiceImpl. LoadData stops live monitoring,
 * publishes the list of stored systems through SelectSystem, then refreshes the ODU, IDU, Ms and
 * chopping-device online lists. LoadDataView fills system, ODU, IDU, Ms, chopping-device, variable
 * and Modbus point data for one frame and reports that frame's timestamp through a ref string. The
 * loading methods catch and log their own exceptions, so callers never see a failure from them.
 */
using backend.dal.modbus;
using backend.dal;
using backend.dal.Middleware;
using dal;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using util;

namespace handler
{
    /// <summary>
    /// 从数据缓存中获取数据处理
    /// 适用协议版本：V8.0及以上
    /// </summary>
    public class HistoricalDataHandlerV8 : HistoricalDataBase
    {
        /// <summary>
        /// Shared logger that receives every exception caught by the loading methods.
        /// </summary>
        private static ILog log = LogManager.GetLogger("HistoricalDataHandlerV8");

        #region 单例模式实现
        /// <summary>
        /// Created lazily on the first read of Instance; no constructor is declared, so the
        /// implicit public one also lets other code create separate instances.
        /// </summary>
        private static HistoricalDataHandlerV8 instance;

        /// <summary>
        /// 从缓存获取数据实例
        /// </summary>
        public static HistoricalDataHandlerV8 Instance { get => instance ?? (instance = new HistoricalDataHandlerV8()); }
        #endregion

        #region DAL
        /// <summary>
        /// Each field captures its DAL singleton when the handler is constructed, and the same DAL
        /// object is reused for every later load.
        /// </summary>
        private ODU_70_0_DAL odu_70_0_DAL = ODU_70_0_DAL.Instance;
        private ODU_70_200_DAL odu_70_200_DAL = ODU_70_200_DAL.Instance;
        private ODU_7a_0_DAL odu_7a_0_DAL = ODU_7a_0_DAL.Instance;
        private ODU_7a_200_DAL odu_7a_200_DAL = ODU_7a_200_DAL.Instance;
        private ODU_7a_A6_SYS_DAL odu_7A_A6_SYS_DAL = ODU_7a_A6_SYS_DAL.Instance;
        private ODU_7a_A6_DAL odu_7A_A6_DAL = ODU_7a_A6_DAL.Instance;
        private ODU_7a_1_DAL odu_7A_1_DAL = ODU_7a_1_DAL.Instance;
        private ODU_7a_2_0_DAL odu_7A_2_0_DAL = ODU_7a_2_0_DAL.Instance;
        private ODU_71_DAL odu_71_DAL = ODU_71_DAL.Instance;
        private ODU_75_DAL odu_75_DAL = ODU_75_DAL.Instance;
        private ODU_76_DAL odu_76_DAL = ODU_76_DAL.Instance;
        private ODU_7e_1_DAL odu_7e_1_DAL = ODU_7e_1_DAL.Instance;
        private ODU_7f_0_DAL odu_7f_0_DAL = ODU_7f_0_DAL.Instance;
        private Ordinary_IDU_20_0_DAL ordinary_IDU_20_0_DAL = Ordinary_IDU_20_0_DAL.Instance;
        private Ordinary_IDU_2f_0_DAL ordinary_IDU_2f_0_DAL = Ordinary_IDU_2f_0_DAL.Instance;
        private Ordinary_IDU_2e_1_DAL ordinary_IDU_2e_1_DAL = Ordinary_IDU_2e_1_DAL.Instance;
        private FullHeat_IDU_20_0_DAL fullHeat_IDU_20_0_DAL = FullHeat_IDU_20_0_DAL.Instance;
        private FullHeat_IDU_2f_0_DAL fullHeat_IDU_2f_0_DAL = FullHeat_IDU_2f_0_DAL.Instance;
        private FullHeat_IDU_2e_1_DAL fullHeat_IDU_2e_1_DAL = FullHeat_IDU_2e_1_DAL.Instance;
        private IDU_2a_0_DAL idu_2a_0_DAL = IDU_2a_0_DAL.Instance;
        private IDU_2a_2_DAL idu_2a_2_DAL = IDU_2a_2_DAL.Instance;
        private ODU_7a_A6_DAL odu_7a_A6_DAL = ODU_7a_A6_DAL.Instance;
        private Ms_20_1_DAL Ms_20_1_DAL = Ms_20_1_DAL.Instance;
        private CD_20_1_DAL Cd_20_1_DAL = CD_20_1_DAL.Instance;
        private M_2f_0_DAL M_2F_0_DAL = M_2f_0_DAL.Instance;
        private SYS_2B_DAL sYS_2B_DAL = SYS_2B_DAL.Instance;
        #endregion

        /// <summary>
        /// Sets the base-class flag, stops live monitoring, publishes the stored system numbers,
        /// then loads the three online lists in that order. If reading the system list throws, none
        /// of the online lists is loaded; the flag stays set either way.
        /// </summary>
        public override void LoadData()
        {
            try
            {
                systemLoadDataTag = true;//系统判断是否加载数据标志
                //停止监控
                StopMonitor?.Invoke();
                #region 获取系统类型
                //获取系统数
                List<int> lists = odu_70_0_DAL.GetSystemCount();
                //委托，列出系统
                SelectSystem?.Invoke(lists);
                #endregion

                LoadOduOnline();
                LoadIduOnline();
                LoadMsOnline();


            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Asks the 0x70 DAL which ODU addresses have stored data for the selected system address
        /// and hands that list to the device service; on an exception the service is not updated
        /// and the error is only logged.
        /// </summary>
        public override void LoadOduOnline()
        {
            try
            {
                //odu设备  
                List<int> odu_online_Lists = odu_70_0_DAL.GetOduOnlineCount(SystemInfo.Instance.SystemAddress);
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetOduOnlineLists(odu_online_Lists);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

        }

        /// <summary>
        /// Same flow for IDUs, but the DAL returns OnLineIdu objects instead of plain addresses.
        /// </summary>
        public override void LoadIduOnline()
        {
            try
            {

                //idu设备 
                List<OnLineIdu> idu_online_Lists = ordinary_IDU_20_0_DAL.GetIduOnlineCount(SystemInfo.Instance.SystemAddress);
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetIduOnlineLists(idu_online_Lists);

            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Ms and chopping-device lists share one try, so an exception from the Ms query also skips
        /// the chopping-device update. LoadDataView's middleware and SYS_2B steps read the
        /// practical Ms and CD online lists from the same device service.
        /// </summary>
        public override void LoadMsOnline()
        {
            try
            {

                //Ms执行器 
                List<int> lists = Ms_20_1_DAL.GetMsOnlineCount(SystemInfo.Instance.SystemAddress);
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetMsOnlineLists(lists);


                //切割设备
                lists = Cd_20_1_DAL.GetCdOnlineCount(SystemInfo.Instance.SystemAddress);
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetChoppingDeviceOnlineLists(lists);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// frames selects the stored frame. timeString ends up holding the first timestamp found:
        /// the 0x70 record first, then 0x71 records, then Modbus rows, so the order of the steps
        /// decides which source wins. Any exception aborts the remaining steps, leaving the views
        /// filled only up to that point.
        /// </summary>
        public override void LoadDataView(int frames, ref string timeString)
        {
            try
            {
                // The same anonymous object is serialized to JSON for every DAL query, so all
                // record kinds are read for the same system address and frame.
                var query = new
                {
                    systemAddress = SystemInfo.Instance.SystemAddress,
                    frames = frames
                };

                #region 加载系统视图
                //ODU系统基本信息
                ODU_70_0 odu_70_0 = odu_70_0_DAL.QueryData(query.ToJson());
                // System-level records are keyed by their own stored system address; the 0x70
                // record also goes to the ODU info panel under the low four bits of its device
                // address, e.g. stored address 0x23 gives 0x23 & 0x0f = 3.
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadSystemViewData(odu_70_0, odu_70_0.Original_system_address.ToInt());
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadOduInfo(odu_70_0, odu_70_0.Original_device_address.ToInt() & 0x0f, "70");
                // Assigned unconditionally, so the 0x70 record's creation time replaces whatever
                // the caller passed in.
                timeString = odu_70_0.CreateDateTime.ToString();

                //ODU系统视图信息_变频模块_7A：0x200
                ODU_70_200 odu_70_200 = odu_70_200_DAL.QueryData(query.ToJson());
               MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadSystemViewData(odu_70_200, odu_70_200.Original_system_address.ToInt());

                //ODU系统视图信息_7A：0x00
                ODU_7a_0 odu_7a_0 = odu_7a_0_DAL.QueryData(query.ToJson());
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadSystemViewData(odu_7a_0, odu_7a_0.Original_system_address.ToInt());

                //ODU系统视图信息_7A：0x200
                ODU_7a_200 odu_7a_200 = odu_7a_200_DAL.QueryData(query.ToJson());
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadSystemViewData(odu_7a_200, odu_7a_200.Original_system_address.ToInt());


                //ODU系统视图信息_7A：0x01
                ODU_7a_1 odu_7a_1 = odu_7A_1_DAL.QueryData(query.ToJson());
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadSystemViewData(odu_7a_1, odu_7a_1.Original_system_address.ToInt());

                //ODU系统视图信息_7A:0x02:0
                ODU_7a_2_0 odu_7a_2_0 = odu_7A_2_0_DAL.QueryData(query.ToJson());
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadSystemViewData(odu_7a_2_0, odu_7a_2_0.Original_system_address.ToInt());

                //7A：A6,A7,A8系统视图信息
                ODU_7a_A6_SYS odu_7A_A6_SYS = odu_7A_A6_SYS_DAL.QueryData(query.ToJson());
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadSystemViewData(odu_7A_A6_SYS, odu_7A_A6_SYS.Original_system_address.ToInt());
                #endregion

                #region 加载ODU视图、维修面板、异常事件面板
                //0x71
                List<ODU_71> odu_71_lists = odu_71_DAL.QueryData(query.ToJson());
                foreach (var item in odu_71_lists)
                {
                    // ODU records are keyed by the low nibble of the device address, parsed
                    // through Convert.ToByte, which throws if the text is outside 0-255.
                    // LoadOduInfo gets the same value through ToInt, and its string argument tags
                    // the record kind.
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadOduViewData(item, Convert.ToByte(item.Original_device_address.ToString()) & 0x0f);
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadOduInfo(item, item.Original_device_address.ToInt() & 0x0f, "71");
                    // Used only when the 0x70 record gave no timestamp text; the first 0x71 record
                    // in list order then wins.
                    if (string.IsNullOrEmpty(timeString)) timeString = item.CreateDateTime.ToString();
                }

                //0x75
                List<ODU_75> odu_75_lists = odu_75_DAL.QueryData(query.ToJson());
                foreach (var item in odu_75_lists)
                {
                    // 0x75 records only feed the ODU view, not the info panel; this model's
                    // address property is Original__device_address.
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadOduViewData(item, Convert.ToByte(item.Original__device_address.ToString()) & 0x0f);
                }

                //0x76
                List<ODU_76> odu_76_lists = odu_76_DAL.QueryData(query.ToJson());
                //0x7e
                List<ODU_7e_1> odu_7e_1_lists = odu_7e_1_DAL.QueryData(query.ToJson());
                foreach (var item in odu_7e_1_lists)
                {
                    // 0x7E records go through LoadSystemViewData, but keyed by the masked device
                    // address rather than a system address.
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadSystemViewData(item, Convert.ToByte(item.Original_device_address.ToString()) & 0x0f);
                }

                //0x7f
                List<ODU_7f_0> odu_7f_0_lists = odu_7f_0_DAL.QueryData(query.ToJson());
                foreach (var item in odu_7f_0_lists)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadOduViewData(item, Convert.ToByte(item.Original_device_address.ToString()) & 0x0f);
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadOduInfo(item, item.Original_device_address.ToInt() & 0x0f, "7F");
                }
                #endregion

                #region 加载IDU视图、维修面板、异常事件面板
                //普通IDU——20
                List<Ordinary_IDU_20_0> ordinary_IDU_20_0_lists = ordinary_IDU_20_0_DAL.QueryData(query.ToJson());
                foreach (var item in ordinary_IDU_20_0_lists)
                {
                    // IDU records are keyed by their full device address, with no masking. The
                    // last LoadIduInfo argument is false for ordinary IDUs and true for the
                    // full-heat-recovery IDUs below, while the string names the record kind ("20",
                    // "2F", "2E").
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(item, item.Original_device_address.ToInt());
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduInfo(item, item.Original_device_address.ToInt(), "20", false);
                }

                //普通IDU——2f
                List<Ordinary_IDU_2f_0> ordinary_IDU_2f_0_lists = ordinary_IDU_2f_0_DAL.QueryData(query.ToJson());
                foreach (var item in ordinary_IDU_2f_0_lists)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(item, item.Original_device_address.ToInt());
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduInfo(item, item.Original_device_address.ToInt(), "2F", false);
                }

                //普通IDU——2e
                List<Ordinary_IDU_2e_1> ordinary_IDU_2e_1_lists = ordinary_IDU_2e_1_DAL.QueryData(query.ToJson());
                foreach (var item in ordinary_IDU_2e_1_lists)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(item, item.Original_device_address.ToInt());
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduInfo(item, item.Original_device_address.ToInt(), "2E", false);
                }

                //全热回收IDU——20
                List<FullHeat_IDU_20_0> fullHeat_IDU_20_0_lists = fullHeat_IDU_20_0_DAL.QueryData(query.ToJson());
                foreach (var item in fullHeat_IDU_20_0_lists)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(item, item.Original_device_address.ToInt());
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduInfo(item, item.Original_device_address.ToInt(), "20", true);
                }
                //全热回收IDU——2f
                List<FullHeat_IDU_2f_0> fullHeat_IDU_2f_0_lists = fullHeat_IDU_2f_0_DAL.QueryData(query.ToJson());
                foreach (var item in fullHeat_IDU_2f_0_lists)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(item, item.Original_device_address.ToInt());
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduInfo(item, item.Original_device_address.ToInt(), "2F", true);
                }
                //全热回收IDU——2e
                List<FullHeat_IDU_2e_1> fullHeat_IDU_2e_1_lists = fullHeat_IDU_2e_1_DAL.QueryData(query.ToJson());
                foreach (var item in fullHeat_IDU_2e_1_lists)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(item, item.Original_device_address.ToInt());
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduInfo(item, item.Original_device_address.ToInt(), "2E", true);
                }

                //idu_2a_2
                List<IDU_2a_2> idu_2_2_lists = idu_2a_2_DAL.QueryData(query.ToJson());
                foreach (var item in idu_2_2_lists)
                {
                    // These records only fill the IDU view, not the info panel.
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(item, item.Original__device_address.ToInt());
                }

                // 7A_A6_IDU
                List<ODU_7a_A6_IDU> odu_7a_A6_lists = odu_7a_A6_DAL.QueryData(query.ToJson());
                foreach (ODU_7a_A6_IDU idu in odu_7a_A6_lists)
                {
                    // A6 IDU records are keyed by DeviceAddress instead of
                    // Original_device_address.
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(idu, idu.DeviceAddress.ToInt());
                }

                //根据协议comver,分配信息并填充视图数据
                List<Middleware_2F_0> m_2f_0_lists = M_2F_0_DAL.QueryData(query.ToJson());
                foreach (Middleware_2F_0 item in m_2f_0_lists)
                {
                    // Each middleware record may go to the Ms view, the chopping-device view, both
                    // or neither. This depends only on whether the service's practical Ms and CD
                    // online lists are non-empty at this moment.
                    if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical().Count > 0)
                    {//一旦有Ms_20_1数据上报后,将Ms_20_X_DAL数据不再分配
                        MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadMsViewData(item, item.Original_device_address.ToInt());
                    }
                    if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetCDOnLineLists_Practical().Count > 0)
                    {//一旦有CD_20_1数据上报后,将CD_20_X_DAL数据不再分配
                        MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadChoppingDeviceViewData(item, item.Original_device_address.ToInt());
                    }

                }

                //Ms执行器
                List<Ms_20_1> ms_20_1_lists = Ms_20_1_DAL.QueryData(query.ToJson());
                // These records reach the views after the middleware records, so for a shared
                // address they are passed in last.
                foreach (Ms_20_1 item in ms_20_1_lists)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadMsViewData(item, item.Original_device_address.ToInt());
                }

                //切割设备
                List<ChoppingDevice_20_0> cd_20_0_lists = Cd_20_1_DAL.QueryData(query.ToJson());
                foreach (ChoppingDevice_20_0 item in cd_20_0_lists)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadChoppingDeviceViewData(item, item.Original_device_address.ToInt());
                }
                //SYS_2B
                List<SYS_2b> sys_2b_lists = sYS_2B_DAL.QueryData(query.ToJson());
                // SYS_2B records are split by Original_device_type: type 1 goes to the ODU view
                // with the masked address, type 0 to the IDU view with the full address, and type
                // 2 to the Ms and chopping-device views under the same non-empty checks as the
                // middleware records. Any other type is ignored.
                foreach (SYS_2b item in sys_2b_lists.Where(w => w.Original_device_type.Equals(1)))
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadOduViewData(item, Convert.ToByte(item.Original_device_address.ToString()) & 0x0f);
                }
                // 加载室内机
                foreach (SYS_2b item in sys_2b_lists.Where(w => w.Original_device_type.Equals(0)))
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadIduViewData(item, item.Original_device_address.ToInt());
                }
                // 加载模式导向模块、切割设备
                foreach (SYS_2b item in sys_2b_lists.Where(w => w.Original_device_type.Equals(2)))
                {
                    if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical().Count > 0)
                    {//一旦有Ms_20_1数据上报后,将Ms_20_X_DAL数据不再分配
                        MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadMsViewData(item, item.Original_device_address.ToInt());
                    }
                    if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetCDOnLineLists_Practical().Count > 0)
                    {//一旦有CD_20_1数据上报后,将CD_20_X_DAL数据不再分配
                        MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadChoppingDeviceViewData(item, item.Original_device_address.ToInt());
                    }
                }

                // Receives the same frame and the timestamp by reference, after all device records
                // are loaded.
                LoadVarDataView(frames, ref timeString);
                //会调数据
                List<ModbusDevicePointInfo> modbusDevicePoints = ModbusMonitorDeviceHandler.Instance.GetModbusDevicePoints();
                // Prefers the point list cached by ModbusMonitorDeviceHandler; only when that
                // returns null is the list read from the database.
                if (modbusDevicePoints == null)
                {
                    //当数据缓存不存在时，从数据库获取一次数据
                    modbusDevicePoints = ModbusPointDataDAL.Instance.GetParameterData(true);
                }
                // The query is filtered only by frames, and the using block disposes the reader
                // even if a row conversion throws.
                using (DbDataReader dataReader2 = ModbusPointDataDAL.Instance.GetAnyCol(util.JsonUtil.ToJson(new { frames })))
                {
                // 执行SELECT查询并遍历结果

                while (dataReader2.Read())
                {
                    // Column 2 holds the point Id, compared as a string against each point's Id in
                    // a linear search; rows with no matching point are skipped.
                    ModbusDevicePointInfo modbusDevicePointInfo = modbusDevicePoints.FirstOrDefault(f => f.Id.Equals(dataReader2[2].ToString()));
                    if (modbusDevicePointInfo != null)
                    {
                        int fieldCount = dataReader2.FieldCount;
                        // Two row layouts are accepted. With 7 columns, column 3 holds the value,
                        // column 4 an error code and column 6 the timestamp; with 6 columns,
                        // column 3 holds the value and column 5 the timestamp. Rows with any other
                        // column count change nothing.
                        if (fieldCount == 7)
                        {
                            // When column 4 carries text, only ErrorCode is set and Value keeps
                            // what it had before this row; an empty column 4 stores the value and
                            // clears the error code.
                            if (dataReader2[4].IsEmpty())
                            {
                                modbusDevicePointInfo.Value = dataReader2[3].ToDouble();
                                modbusDevicePointInfo.ErrorCode = null;
                            }
                            else
                            {
                                //里面是异常编码(目前已不用异常编码字段,新变量处理)
                                modbusDevicePointInfo.ErrorCode = dataReader2[4].ToString();
                            }
                            // Taken from the first matching row only if no earlier source set a
                            // timestamp, and formatted with milliseconds.
                            if (string.IsNullOrEmpty(timeString)) { timeString = Convert.ToDateTime(dataReader2[6]).ToString("yyyy-MM-dd HH:mm:ss.fff"); }
                        }
                        if (fieldCount == 6)
                        {
                            modbusDevicePointInfo.Value = dataReader2[3].ToDouble();
                            if (string.IsNullOrEmpty(timeString)) { timeString = Convert.ToDateTime(dataReader2[5]).ToString("yyyy-MM-dd HH:mm:ss.fff"); }
                        }
                    }
                }
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Only logged; the caller gets no signal that the frame was loaded partially.
                log.Error(ex);
            }
        }

        /// <summary>
        /// Returns the earliest and the latest monitoring time stored with the recorded data.
        /// </summary>
        public override (string, string) GetMonitorTime()
        {
            // Reads both times from the 0x70 DAL singleton directly rather than through the
            // instance field, and returns them in the same order, without catching exceptions.
            var tuple= ODU_70_0_DAL.Instance.GetMonitorTime();
            string utcMonitorTime = tuple.Item1;
            string monitorTime=tuple.Item2; 
            return (utcMonitorTime, monitorTime);
        }
    }
}
