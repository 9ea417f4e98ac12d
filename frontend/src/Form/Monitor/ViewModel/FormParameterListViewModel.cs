/*
 * Feeds the real-time parameter lists of a WPF monitoring screen. It holds system values,
 * outdoor-unit values grouped by area, and Modbus RTU and Modbus TCP point values grouped by
 * "slave-area" keys, each as an ObservableCollection of ParamViewBase. InitViewData loads the
 * visible-parameter tables, clears every group and calls LoadParamListOrigin, which creates one
 * empty collection per group. RefreshData runs under a lock: it fills each empty collection once,
 * and on later passes only overwrites values in place. New items are added on the UI dispatcher,
 * and grid layout changes go out through the public Action callbacks, mainly ActionGridViewVisible
 * and ActionLoadDataGridGroup.
 */
using backend.dal.modbus;
using backend.model;
using backend.ViewModel;
using dal;
using handler;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using util;

namespace frontend.Form.Monitor.ViewModel
{

    /// <summary>
    /// 监控界面-实时值
    /// </summary>
    public class FormParameterListViewModel : BaseViewModel
    {
        /// <summary>
        /// Shared logger for all instances. Every catch block in this class logs the exception and
        /// does not rethrow it, so failures show only in the log.
        /// </summary>
        private static ILog log = log4net.LogManager.GetLogger("FormParameterListViewModel");
        /// <summary>
        /// Singleton data-access object. InitViewData reads the visible system and outdoor
        /// parameter definitions from it.
        /// </summary>
        protected SystemParameter_DAL systemParameter_DAL = SystemParameter_DAL.Instance;
        #region property
        /// <summary>
        /// 系统参数集合
        /// </summary>
        ObservableCollection<ParamViewBase> sysDatas;
        /// <summary>
        /// 室内机参数结合
        /// </summary>
        ObservableCollection<object> iduDatas;
        /// <summary>
        /// oud参数集合
        /// </summary>
        Dictionary<int, ObservableCollection<ParamViewBase>> oduDataGroup= new Dictionary<int, ObservableCollection<ParamViewBase>>();

        /// <summary>
        /// Outdoor-unit groups keyed by the int "area" value of the outdoor definitions. The getter
        /// hands out the live dictionary, and the setter swaps it without raising any property
        /// change.
        /// </summary>
        public Dictionary<int, ObservableCollection<ParamViewBase>> OduDataGroup
        {
            get { return oduDataGroup; }
            set { oduDataGroup = value; }
        }

        /// <summary>
        /// Experiment-data groups. InitViewData clears this dictionary, but RefreshData neither
        /// reads nor fills it, and it always reports the experiment grid as hidden.
        /// </summary>
        Dictionary<int, ObservableCollection<ParamViewBase>> expDataGroup= new Dictionary<int, ObservableCollection<ParamViewBase>>();


        public Dictionary<int, ObservableCollection<ParamViewBase>> ExpDataGroup
        {
            get { return expDataGroup; }
            set { expDataGroup = value; }
        }

        /// <summary>
        /// Modbus RTU groups keyed "slaveId-area", so slave 3, area 2 gives "3-2".
        /// LoadParamListOrigin creates the keys, and RefreshData only fills keys that already
        /// exist.
        /// </summary>
        Dictionary<string, ObservableCollection<ParamViewBase>> mBusDataGroup= new Dictionary<string, ObservableCollection<ParamViewBase>>();

        public Dictionary<string, ObservableCollection<ParamViewBase>> ModbusDataGroup
        {
            get { return mBusDataGroup; }
            set { mBusDataGroup = value; }
        }

        /// <summary>
        /// Modbus TCP groups with the same "slaveId-area" keys. LoadParamListOrigin creates them
        /// only when the protocol is Modbus, so under any other protocol this dictionary stays
        /// empty after InitViewData and the TCP grid is reported hidden.
        /// </summary>
        Dictionary<string, ObservableCollection<ParamViewBase>> mBusTcpDataGroup= new Dictionary<string, ObservableCollection<ParamViewBase>>();

        public Dictionary<string, ObservableCollection<ParamViewBase>> ModbusTcpDataGroup
        {
            get { return mBusTcpDataGroup; }
            set { mBusTcpDataGroup = value; }
        }

        /// <summary>
        /// 指定室外机查询集合
        /// </summary>
        public List<int> oduQueryList = new List<int>();

        /// <summary>
        /// 指定室内机查询集合
        /// </summary>
        public List<int> iduQueryList = new List<int>();

        /// <summary>
        /// Addresses passed to both GetMsViewData and GetChoppingDeviceViewData. SelectDevice
        /// replaces its contents when the Ms dialog is confirmed.
        /// </summary>
        public List<int> msQueryList = new List<int>();
        /// <summary>
        /// 系统参数集合
        /// </summary>
        public ObservableCollection<ParamViewBase> SysDatas
        {
            get
            {
                return sysDatas;
            }
            set
            {
                // InitViewData resets the backing field to null directly, which skips this
                // notification. The next RefreshData then sees null and rebuilds the collection
                // through this setter, which does notify.
                sysDatas = value;
                OnPropertyChanged("SysDatas");
            }
        }
        /// <summary>
        /// 室内机参数结合
        /// </summary>
        public ObservableCollection<object> IduDatas
        {
            get
            {
                return iduDatas;
            }
            set
            {
                iduDatas = value;
                OnPropertyChanged("IduDatas");
            }
        }

        /// <summary>
        /// Bound to SelectDevice in the constructor. Its parameter is a DeviceTypeEnum value given
        /// as a number.
        /// </summary>
        public DelegateCommands SelectDeviceCommand { get; set; } = new DelegateCommands();

        /// <summary>
        /// Set to true by InitViewData and when Ms or chopping devices first come online under V8.
        /// No code in this class sets it back to false.
        /// </summary>
        public bool RefreshView { get; set; } = true;

        /// <summary>
        /// Called after the ODU address dialog is confirmed, with the updated oduQueryList.
        /// </summary>
        public Action<List<int>> ActionOduViewSet;

        /// <summary>
        /// Called once for each Modbus RTU group when its items are first built, with that group's
        /// slave id.
        /// </summary>
        public Action<int> ActionModbusViewSet;

        /// <summary>
        /// Called once for each Modbus TCP group when its items are first built, with that group's
        /// slave id.
        /// </summary>
        public Action<int> ActionModbusTcpViewSet;

        /// <summary>
        /// Run on the UI dispatcher after grid visibility has been recomputed, and after each
        /// reload triggered by the monitor service.
        /// </summary>
        public Action ActionLoadDataGridGroup;

        /// <summary>
        /// Receives seven visibility flags in this order: system, outdoor, indoor, Ms, experiment,
        /// Modbus RTU, Modbus TCP.
        /// </summary>
        public Action<bool,bool,bool,bool,bool,bool,bool> ActionGridViewVisible;

        /// <summary>
        /// When true, the next RefreshData recomputes grid visibility, reports it and clears this
        /// flag. Within this class it is set only when Ms or chopping devices first come online
        /// under V8.
        /// </summary>
        public bool RefreshGridVisibleView { get; set; }
        #endregion property

        #region field
        /// <summary>
        /// Visible system parameter definitions. RefreshData matches each row's "fields" value to a
        /// column of the system view data, and the system grid counts as visible only with at least
        /// two rows here.
        /// </summary>
        DataTable sysParamList;         // 常规参数
        /// <summary>
        /// Visible outdoor definitions, read through their fields, area, sort, visible,
        /// protocolVersion and HiLightTag columns. LoadParamListOrigin and RefreshData both derive
        /// the area groups from it, so InitViewData must load it first.
        /// </summary>
        DataTable oduParamList;         // 室外机参数

        /// <summary>
        /// Held for the whole of RefreshData, so two refreshes cannot interleave their updates.
        /// </summary>
        private object myLock = new object();
        /// <summary>
        /// Cleared by LoadParamListOrigin and set once Ms or chopping devices are seen online. This
        /// way the visibility refresh they trigger happens only once per reload.
        /// </summary>
        bool isLoadMiddleware = false;
        private List<string> removePage = new List<string>();
        private Dictionary<string, ObservableCollection<ParamViewBase>> removePageParam = new Dictionary<string, ObservableCollection<ParamViewBase>>();
        #endregion field

        /// <summary>
        /// Wires the command and subscribes InitViewData to two handlers' reload events, so either
        /// event rebuilds every group. These subscriptions are made per instance and are not
        /// removed in this class.
        /// </summary>
        public FormParameterListViewModel()
        {
            SelectDeviceCommand.ExecuteparameterCommand = new Action<object>(SelectDevice);

            IntermediateVariableHandler.Instance.LoadParamListOriginAction += () => { InitViewData(); };

            HistoricalDataHandlerModbus.Instance.LoadParamListOriginAction += () => { InitViewData(); };
        }

        /// <summary>
        /// 初始化显示参数
        /// </summary>
        public void LoadParamListOrigin()
        {
            try
            {
                // Resets Ms and chopping-device detection, so the next V8 refresh can again
                // trigger a one-time visibility update.
                isLoadMiddleware = false;
                // Under Modbus only the TCP point groups are created; under any other protocol the
                // outdoor area groups are created instead. Dictionary.Add throws on an existing
                // key, so the dictionaries must be empty first, which InitViewData ensures.
                // Otherwise the exception is logged and the remaining groups are not created.
                if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                {
                    var list = modbus.ModbusTcpPointDataDAL.Instance.GetParameterData(handler.HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag());
                    // Keeps only points whose IsVisible equals 1 as a long, then groups them by
                    // slave. Each slave's points are grouped again by area, so each slave-area
                    // pair gets exactly one key.
                    var temp = list?.Where(w => w.IsVisible.Equals(1L)).GroupBy(g => g.SlavedId);
                    if(temp != null)
                    {
                        foreach (var item in temp)
                        {
                            // Ordering by area before grouping adds each slave's keys in ascending
                            // area order.
                            var temp1 = item.OrderBy(o=>o.Area).GroupBy(g => g.Area);
                            foreach (var item1 in temp1)
                            {
                                mBusTcpDataGroup.Add($"{item.Key}-{item1.Key}", new ObservableCollection<ParamViewBase>());//modbus
                            }
                        }
                    }
                }
                else
                {
                    // DataTable.Select applies the filter string, and Field<int> needs area to be
                    // a non-null int column. Ascending area order fills oduDataGroup in that
                    // order, so rows with areas 2, 1, 2 yield keys 1 then 2.
                    foreach (var item in oduParamList?.Select("visible='1' and protocolVersion <> -1").OrderBy(o => o.Field<int>("area")).GroupBy(g => g.Field<int>("area")))
                    {
                        oduDataGroup.Add(item.Key, new ObservableCollection<ParamViewBase>());//室外机
                    }
                }

                // Modbus RTU groups are created under every protocol, using the same visibility,
                // slave and area grouping as the TCP groups.
                var list1 = backend.dal.modbus.ModbusPointDataDAL.Instance.GetParameterData(handler.HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag());
                var temp2 = list1?.Where(w => w.IsVisible.Equals(1L)).GroupBy(g => g.SlavedId);
                if(temp2 != null)
                {
                    foreach (var item in temp2)
                    {
                        var temp3 = item.OrderBy(o => o.Area).GroupBy(g => g.Area);
                        foreach (var item1 in temp3)
                        {
                            mBusDataGroup.Add($"{item.Key}-{item1.Key}", new ObservableCollection<ParamViewBase>());//modbus
                        }
                    }
                }

                // Subscribing only while the event is empty keeps repeated reloads from stacking
                // handlers. This method runs on every InitViewData, including the one this handler
                // itself triggers. If any other subscriber is already attached, this handler is
                // not added.
                if (handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadParamListOriginAction == null)
                {
                    handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadParamListOriginAction += () =>
                    {
                        InitViewData();
                        // The reload itself runs on the raising thread; only the grid-group
                        // callback is marshalled to the UI thread.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            ActionLoadDataGridGroup?.Invoke();
                        });
                    };
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// Opens the address dialog for the device type given by the command parameter, pre-filled
        /// with the current list. Only a confirmed dialog replaces the list, only the ODU case
        /// notifies the view, and any other type value does nothing.
        /// </summary>
        private void SelectDevice(object parameter)
        {
            try
            {
                var deviceType =Convert.ToInt32(parameter);
                FormParameterListSelectAddress s = null;
                switch ((DeviceTypeEnum)deviceType)
                {
                    case DeviceTypeEnum.ODU:
                        s = new FormParameterListSelectAddress(DeviceTypeEnum.ODU, oduQueryList);
                        if (s.ShowDialog() == true)
                        {
                            oduQueryList.Clear();
                            // Each entry is read with Value, so a null address throws after the
                            // list was cleared; the exception is logged and the list keeps only
                            // the entries added before it.
                            foreach (int? item in s.addressList)
                            {
                                var temp = item.Value;
                                oduQueryList.Add(temp);
                            }
                            ActionOduViewSet?.Invoke(oduQueryList);
                        }
                        break;
                    case DeviceTypeEnum.IDU:
                        s = new FormParameterListSelectAddress(DeviceTypeEnum.IDU, iduQueryList);
                        if (s.ShowDialog() == true)
                        {
                            iduQueryList.Clear();
                            foreach (int? item in s.addressList)
                            {
                                var temp = item.Value;
                                iduQueryList.Add(temp);
                            }
                        }
                        break;
                    case DeviceTypeEnum.Ms:
                        s = new FormParameterListSelectAddress(DeviceTypeEnum.Ms, msQueryList);
                        if (s.ShowDialog() == true)
                        {
                            msQueryList.Clear();
                            foreach (int? item in s.addressList)
                            {
                                var temp = item.Value;
                                msQueryList.Add(temp);
                            }
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                log.Error(e.StackTrace);
            }
        }

        /// <summary>
        /// 刷新数量至显示列表
        /// </summary>
        public void RefreshData()
        {
            try
            {
                lock (myLock)
                {
                    ParamViewBase pView;
                    bool sysVisibleView = false;        // 系统参数列表可见
                    bool oduVisibleView = false;        // 室外机参数可见
                    bool iduVisibleView = false;        // 室内机参数可见
                    bool msVisibleView = false;         // 中间变量可见
                    bool ExpVisibleView = false;        // 实验数据可见
                    bool modbusVisibleView = false;     // Modbus可见
                    bool modbusTcpVisibleView = false;     // Modbus可见
                    bool Syslock = HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag();
                    Dictionary<int, bool> msCollVis = new Dictionary<int, bool>();

                    #region 准备数据
                    // 系统参数
                    if (sysParamList.Rows.Count < 2)
                    {
                        // A single definition row, or none, keeps the system grid hidden; two or
                        // more rows make it visible.
                        sysVisibleView = false;
                    }
                    else
                    {
                        sysVisibleView = true;
                    }

                    // 系统参数集合
                    DataTable sysTable = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetSystemViewData().Copy();
                    // On the first pass SysDatas is built from scratch. Items follow sysParamList
                    // order, each matched to the system column named by its fields value, and
                    // definitions with no matching column are skipped. One item is added for each
                    // definition and each table row, holding that row's value in ParamValue0.
                    if (SysDatas == null)
                    {
                        SysDatas = new ObservableCollection<ParamViewBase>();
                        for (var i = 0; i < sysTable.Rows.Count; i++)
                        {
                            foreach (DataRow item1 in sysParamList.Rows)
                            {
                                for (int j = 0; j < sysTable.Columns.Count; j++)
                                {
                                    if (item1["fields"].ToString().Equals(sysTable.Columns[j].ColumnName))
                                    {
                                        pView = new ParamViewBase();
                                        pView.ParamUid = sysTable.Columns[j].ColumnName;
                                        pView.ParamName = sysTable.Columns[j].Caption;
                                        pView.ParamValue0 = sysTable.Rows[i][sysTable.Columns[j].ColumnName].ToString();
                                        pView.ParamHiLight = item1["HiLightTag"].ToBool();

                                        // Invoke blocks until the UI thread has added the item, so
                                        // the lambda captures the pView just built, before the
                                        // loop reassigns the variable. It also keeps every change
                                        // to the collection on the dispatcher thread.
                                        Application.Current.Dispatcher.Invoke(() =>
                                        {
                                            SysDatas.Add(pView);
                                        });
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Later passes keep the existing items and only overwrite their values,
                        // matched by column name.
                        RefreshData(sysTable, SysDatas);
                    }

                    // 室外机参数集合
                    DataTable oduTable = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduViewData(oduQueryList).Copy();
                    // Areas come from the definitions rather than from oduDataGroup, and each
                    // area's rows are selected again with the same filter; area 2, for example,
                    // selects every visible definition with area=2.
                    foreach (var item in oduParamList?.Select("visible='1' and protocolVersion <> -1").OrderBy(o => o.Field<int>("area")).GroupBy(g => g.Field<int>("area")))
                    {
                        var rows = oduParamList.Select($"area={item.Key} and visible=1 and protocolVersion <> -1");
                        // Areas with no group are skipped. Groups come from
                        // LoadParamListOrigin, which fills oduDataGroup only when the protocol is
                        // not Modbus TCP.
                        if (!oduDataGroup.ContainsKey(item.Key))
                        {
                            continue;
                        }
                        var viewBases = oduDataGroup[item.Key];
                        // Builds the area's items on the first pass; otherwise updates their
                        // values by column name.
                        OduDataLoad(viewBases, oduTable, rows);
                    }

                    // 室内机参数集合
                    DataTable iduTable = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduViewData(iduQueryList).Copy();
                    // The indoor grid counts as visible only when the indoor table has more than
                    // one column. Its data is not copied into any collection here.
                    if (iduTable != null && iduTable.Columns.Count > 1)
                    {
                        iduVisibleView = true;
                    }
                    else
                    {
                        iduVisibleView = false;
                    }

                    // Ms and chopping-device data are checked only under V8. Their tables decide
                    // visibility but are not loaded into any collection here.
                    if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8)
                    {
                        // 中间变量集合
                        DataTable msTable = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsViewData(msQueryList).Copy();
                        DataTable choppingDeviceTable = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetChoppingDeviceViewData(msQueryList).Copy();

                        // The first time after a reload that either online list is non-empty, a
                        // visibility refresh is requested for this same pass. isLoadMiddleware
                        // stops it from repeating on later passes.
                        if (!isLoadMiddleware && (handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical().Count > 0 || handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetCDOnLineLists_Practical().Count > 0))
                        {
                            RefreshGridVisibleView = true;
                            isLoadMiddleware = true;
                            RefreshView = true;
                        }

                        // Ms is visible when the Ms table has more than one column and at least
                        // one Ms is online. Failing that, the same test is applied to the
                        // chopping-device table and its online list.
                        if (msTable != null && msTable.Columns.Count > 1 && handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical().Count > 0)
                        {
                            msVisibleView = true;
                        }
                        else
                        {
                            if (choppingDeviceTable != null && choppingDeviceTable.Columns.Count > 1 && handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetCDOnLineLists_Practical().Count > 0)
                            {
                                msVisibleView = true;
                            }
                            else
                            {
                                msVisibleView = false;
                            }
                        }
                    }

                    // Modbus RTU points are processed under V8, Modbus and V6; any other protocol
                    // version skips them.
                    if((SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8)
                    || (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                    || (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6))
                    {
                        {
                            List<ModbusDevicePointInfo> modbusPointInfo = handler.ModbusMonitorDeviceHandler.Instance.GetModbusDevicePoints();
                            if (modbusPointInfo != null && modbusPointInfo.Count > 0)
                            {
                                // This flag comes from the RTU port name or IsContainModbus, but a
                                // visibility refresh in the same pass overwrites it from the group
                                // count.
                                if (!string.IsNullOrEmpty(SystemInfo.Instance.PortName_RTU) || SystemInfo.Instance.IsContainModbus)
                                {
                                    modbusVisibleView = true;
                                }
                                // Points are regrouped by slave and area to rebuild the keys made
                                // by LoadParamListOrigin. Groups without a key are ignored, so a
                                // new slave or area appears only after InitViewData.
                                var list1 = modbusPointInfo.GroupBy(g => g.SlavedId);
                                foreach (var item in list1)
                                {
                                    var list2 = item?.Where(w => w.IsVisible.Equals(1L)).OrderBy(o => o.Area).GroupBy(g => g.Area);
                                    foreach (var item1 in list2)
                                    {
                                        if (mBusDataGroup.ContainsKey($"{item.Key}-{item1.Key}"))
                                        {
                                            var viewBases = mBusDataGroup[$"{item.Key}-{item1.Key}"];
                                            // An empty group is built once, in Sort order. Each
                                            // value shows the point's ErrorCode when that is
                                            // non-empty, otherwise its Value. Every area group
                                            // holds at least one point, so lastSlaveId always ends
                                            // as this group's slave id, never -1.
                                            if (viewBases.Count <= 0)
                                            {
                                                int lastSlaveId = -1;
                                                foreach (var item2 in item1.OrderBy(o => o.Sort))
                                                {
                                                    lastSlaveId = item2.SlavedId;
                                                    pView = new ParamViewBase();
                                                    pView.ParamUid = item2.Id.ToString();
                                                    pView.ParamName = item2.ParametersName.ToString();
                                                    pView.ParamValue0 = !item2.ErrorCode.IsEmpty() ? item2.ErrorCode : item2.Value.ToString();
                                                    pView.ParamHiLight = item2.HiLightTag.ToBool();
                                                    Application.Current.Dispatcher.Invoke(() =>
                                                    {
                                                        viewBases.Add(pView);
                                                    });
                                                }
                                                this.ActionModbusViewSet?.Invoke(lastSlaveId);
                                            }
                                            else
                                            {
                                                // Later passes update values by matching ParamUid to
                                                // the point Id as text. Points with no matching item
                                                // are skipped, and each lookup scans the whole
                                                // collection.
                                                foreach (var sortList in item1)
                                                {
                                                    var modbusParamViewBase = viewBases.FirstOrDefault(w => w.ParamUid.Equals((sortList.Id).ToString()));
                                                    if(modbusParamViewBase != null)
                                                    {
                                                        modbusParamViewBase.ParamValue0 = !sortList.ErrorCode.IsEmpty() ? sortList.ErrorCode : sortList.Value.ToString();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Modbus TCP points are processed only under Modbus, in the same way as RTU
                    // points, except that ErrorCode is not consulted and the raw Value is always
                    // shown.
                    if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                    {
                        List<ModbusDevicePointInfo> modbusTcpPointInfo = handler.ModbusTcpMonitorDeviceHandler.Instance.GetModbusTcpDevicePoints();
                        if (modbusTcpPointInfo !=null && modbusTcpPointInfo.Count >0)
                        {
                            var list1 = modbusTcpPointInfo.GroupBy(g => g.SlavedId);
                            foreach (var item in list1)
                            {
                                var list2 = item?.Where(w => w.IsVisible.Equals(1L)).OrderBy(o => o.Area).GroupBy(g => g.Area);
                                foreach (var item1 in list2)
                                {
                                    if (mBusTcpDataGroup.ContainsKey($"{item.Key}-{item1.Key}"))
                                    {
                                        var viewBases = mBusTcpDataGroup[$"{item.Key}-{item1.Key}"];
                                        if (viewBases.Count <= 0)
                                        {
                                            int lastSlaveId = -1;
                                            foreach (var item2 in item1.OrderBy(o => o.Sort))
                                            {
                                                lastSlaveId = item2.SlavedId;
                                                pView = new ParamViewBase();
                                                pView.ParamUid = item2.Id.ToString();
                                                pView.ParamName = item2.ParametersName.ToString();
                                                pView.ParamValue0 = item2.Value.ToString();
                                                pView.ParamHiLight = item2.HiLightTag.ToBool();
                                                Application.Current.Dispatcher.Invoke(() =>
                                                {
                                                    viewBases.Add(pView);
                                                });
                                            }
                                            this.ActionModbusTcpViewSet?.Invoke(lastSlaveId);
                                        }
                                        else
                                        {
                                            foreach (var sortList in item1)
                                            {
                                                var modbusParamViewBase = viewBases.FirstOrDefault(w => w.ParamUid.Equals((sortList.Id).ToString()));
                                                if (modbusParamViewBase != null)
                                                {
                                                    modbusParamViewBase.ParamValue0 = sortList.Value.ToString();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion 准备数据

                    // Visibility is reported only when requested. The outdoor, Modbus RTU and
                    // Modbus TCP flags are then taken from whether their dictionaries hold any
                    // group, and the experiment flag stays false.
                    if (RefreshGridVisibleView)
                    {
                        if (oduDataGroup.Count > 0)
                        {
                            oduVisibleView = true;
                        }
                        else
                        {
                            oduVisibleView = false;
                        }
                        if (ModbusDataGroup.Count>0)
                        {
                            modbusVisibleView = true;
                        }
                        else
                        {
                            modbusVisibleView = false;
                        }
                        if (ModbusTcpDataGroup.Count>0)
                        {
                            modbusTcpVisibleView = true;
                        }
                        else
                        {
                            modbusTcpVisibleView = false;
                        }
                        // The flags go out in the order the callback expects. The request is
                        // cleared before the grid groups are reloaded on the UI thread, and the
                        // lock is still held while that runs.
                        ActionGridViewVisible?.Invoke(sysVisibleView, oduVisibleView, iduVisibleView, msVisibleView, ExpVisibleView, modbusVisibleView, modbusTcpVisibleView);
                        RefreshGridVisibleView = false;
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            ActionLoadDataGridGroup?.Invoke();
                        });
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }

        }

        /// <summary>
        /// 刷新数据至显示列表
        /// </summary>
        private void RefreshData(DataTable dataTable, ObservableCollection<ParamViewBase> paramViewBases)
        {
            try
            {
                // A missing collection is left alone. Items are never added here, only updated.
                if(paramViewBases == null)
                {
                    return;
                }
                ParamViewBase pView;
                #region 启停状态特殊处理
                // An empty table clears all four value slots of every item. A table with rows
                // clears nothing, so slots beyond its row count keep older values: after a
                // three-row table and then a two-row table, ParamValue2 keeps the third row's
                // value.
                if (dataTable.Rows.Count == 0)
                {
                    foreach (var item in paramViewBases)
                    {
                        item.ParamValue0 = "";
                        item.ParamValue1 = "";
                        item.ParamValue2 = "";
                        item.ParamValue3 = "";
                    }
                }
                #endregion
                // Row i goes to slot i, so row 0 fills ParamValue0 and also sets ParamException1.
                // Rows after the fourth are ignored, as are columns whose name matches no item's
                // ParamUid.
                for (var i = 0; i < dataTable.Rows.Count; i++)
                {
                    for (int j = 0; j < dataTable.Columns.Count; j++)
                    {
                        pView= paramViewBases.FirstOrDefault(w=>w.ParamUid.Equals(dataTable.Columns[j].ColumnName));
                        if(pView != null)
                        {
                            switch (i)
                            {
                                case 0:
                                    pView.ParamValue0 = dataTable.Rows[i][j].ToString();
                                    pView.ParamException1 = true;
                                    break;
                                case 1:
                                    pView.ParamValue1 = dataTable.Rows[i][j].ToString();
                                    break;
                                case 2:
                                    pView.ParamValue2 = dataTable.Rows[i][j].ToString();
                                    break;
                                case 3:
                                    pView.ParamValue3 = dataTable.Rows[i][j].ToString();
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e.StackTrace);
                log.Error(e);
            }

        }

        /// <summary>
        /// 刷新中间变量
        /// </summary>
        /// <param name="viewBases"></param>
        /// <param name="dataTable"></param>
        /// <param name="variableConfigEntities"></param>
        private void RefreshDataVar(ObservableCollection<ParamViewBase> viewBases, DataTable dataTable, List<IntermediateVariableConfigEntity> variableConfigEntities)
        {
            try
            {
                ParamViewBase pView;

                // Builds items in config order when the collection is null or empty; otherwise
                // RefreshData updates their values.
                if (viewBases == null || viewBases.Count == 0)
                {
                    foreach (IntermediateVariableConfigEntity item1 in variableConfigEntities)
                    {
                        for (int j = 0; j < dataTable.Columns.Count; j++)
                        {
                            if (item1.Keys.ToString().Equals(dataTable.Columns[j].ColumnName))
                            {
                                // The label is the alias, or ParametersName when the alias is
                                // empty, plus the unit for the current unit system in parentheses
                                // when that unit is not blank. Name "P" with metric unit "m" gives
                                // "P(m)"; a blank unit gives just "P".
                                string name = item1.Alias.IsEmpty() ? item1.ParametersName : item1.Alias;
                                string tempUnit = SystemInfo.Instance.Unit == UnitEnum.Imperial ? item1.Imperial : item1.Metric;
                                string unitstr = tempUnit.Trim().Length > 0 ? "(" + tempUnit + ")" : "";
                                pView = new ParamViewBase();
                                pView.ParamUid = item1.Keys;
                                pView.ParamName = name + unitstr;
                                pView.ParamHiLight = Convert.ToBoolean(item1.HiLightTag);
                                // Each row overwrites ParamValue0, so the item keeps the last
                                // row's value.
                                for (var i = 0; i < dataTable.Rows.Count; i++)
                                {
                                    pView.ParamValue0 = dataTable.Rows[i][item1.Keys].ToString();
                                }
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    viewBases.Add(pView);
                                });
                                // Stops at the first matching column, so each config entry yields
                                // at most one item.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    RefreshData(dataTable, viewBases);
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// Builds an area's outdoor items on first use; otherwise hands off to RefreshData. Items
        /// follow the definitions' sort column, each named by the matching column's caption, with
        /// values from up to four rows. Unlike RefreshData, this first build leaves ParamException1
        /// unset.
        /// </summary>
        private void OduDataLoad(ObservableCollection<ParamViewBase> viewBases ,DataTable oduTable, DataRow[] rows)
        {
            try
            {
                ParamViewBase pView;
                if (viewBases == null || viewBases.Count == 0)
                {
                    foreach (DataRow item1 in rows.OrderBy(o=>o.Field<int>("sort")))
                    {
                        for (int j = 0; j < oduTable.Columns.Count; j++)
                        {
                            if (item1["fields"].ToString().Equals(oduTable.Columns[j].ColumnName))
                            {
                                pView = new ParamViewBase();
                                pView.ParamUid = oduTable.Columns[j].ColumnName;
                                pView.ParamName = oduTable.Columns[j].Caption;
                                pView.ParamHiLight = item1["HiLightTag"].ToBool();
                                // Rows after the fourth fall to the default case and are dropped,
                                // matching the four slots that RefreshData fills.
                                for (var i = 0; i < oduTable.Rows.Count; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            pView.ParamValue0 = oduTable.Rows[i][oduTable.Columns[j].ColumnName].ToString();
                                            break;
                                        case 1:
                                            pView.ParamValue1 = oduTable.Rows[i][oduTable.Columns[j].ColumnName].ToString();
                                            break;
                                        case 2:
                                            pView.ParamValue2 = oduTable.Rows[i][oduTable.Columns[j].ColumnName].ToString();
                                            break;
                                        case 3:
                                            pView.ParamValue3 = oduTable.Rows[i][oduTable.Columns[j].ColumnName].ToString();
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    viewBases.Add(pView);
                                });
                                // Only the first matching column is used for each definition.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    RefreshData(oduTable, viewBases);
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// 刷新实验数据
        /// </summary>
        /// <param name="viewBases"></param>
        /// <param name="experimentData"></param>
        /// <param name="experimentParam"></param>
        private void ExpDataLoad(ObservableCollection<ParamViewBase> viewBases, DataTable experimentData, List<ParametersInfoEntity> experimentParam)
        {
            try
            {
                ParamViewBase pView;
                // Uses the same build-or-update pattern: items follow experimentParam order, are
                // matched on Fields, are named by Alias, and keep the last row's value in
                // ParamValue0.
                if (viewBases == null || viewBases.Count == 0)
                {
                    foreach (ParametersInfoEntity item1 in experimentParam)
                    {
                        for (int j = 0; j < experimentData.Columns.Count; j++)
                        {
                            if (item1.Fields.Equals(experimentData.Columns[j].ColumnName))
                            {
                                string unitstr = SystemInfo.Instance.Unit == UnitEnum.Imperial ? item1.Imperial : item1.Metric;
                                pView = new ParamViewBase();
                                pView.ParamUid = experimentData.Columns[j].ColumnName;
                                pView.ParamName = item1.Alias;
                                pView.ParamHiLight = item1.HiLightTag.ToBool();
                                for (var i = 0; i < experimentData.Rows.Count; i++)
                                {
                                    pView.ParamValue0 = experimentData.Rows[i][experimentData.Columns[j].ColumnName].ToString();
                                }
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    viewBases.Add(pView);
                                });
                                break;
                            }
                        }
                    }
                }
                else
                {
                    RefreshData(experimentData, viewBases);
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// Performs a full reload: it reads both definition tables, drops every built item and
        /// recreates empty groups, so the next RefreshData rebuilds all collections. It must run
        /// before RefreshData, which reads both tables. Both constructor subscriptions and the
        /// monitor service handler call it.
        /// </summary>
        public void InitViewData()
        {
            try
            {
                sysParamList = systemParameter_DAL.QuerySystemVisibleData(true);
                oduParamList = systemParameter_DAL.QueryOduVisibleData();
                // Setting the field instead of the property raises no change. RefreshData's null
                // check then rebuilds SysDatas.
                sysDatas = null;
                oduDataGroup.Clear();
                expDataGroup.Clear();
                mBusDataGroup.Clear();
                mBusTcpDataGroup.Clear();
                // The groups must be cleared before this call, because it adds keys with
                // Dictionary.Add.
                LoadParamListOrigin();
                RefreshView = true;
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// Blanks all four value slots of every outdoor item and turns off its highlight, without
        /// removing any items. RefreshData restores the values on its next pass but never sets
        /// ParamHiLight, so highlighting stays off until InitViewData rebuilds the groups.
        /// </summary>
        public void OduViewColumnsSet()
        {
            try
            {
                if(oduDataGroup != null)
                {
                    foreach (var item in oduDataGroup)
                    {
                        foreach (var item1 in item.Value)
                        {
                            item1.ParamValue0 = "";
                            item1.ParamValue1 = "";
                            item1.ParamValue2 = "";
                            item1.ParamValue3 = "";
                            item1.ParamHiLight = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                log.Error(e.StackTrace);
            }
        }



    }
}
