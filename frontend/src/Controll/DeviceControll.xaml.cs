/*
 * Hosts a tabbed panel for sending control commands to devices in ODU, IDU, MS, Modbus RTU, Modbus
 * TCP and EXP groups, each group shown through its own ControllItem field. The parameterized
 * constructor wires the events, then calls LoadView to create the ODU, IDU, MS and Modbus
 * controllers that fit SystemInfo.Instance.ProtocolVersion, then calls LoadDeviceList to fill them
 * with online addresses from MonitorDeviceServiceImpl. SwitchTab stores the visible tab in
 * curSelectType. The search box and UnifiedSendCommand both read curSelectType to choose which
 * controller to act on. UnifiedSendCommand collects the chosen values, queues them on
 * ControlDeviceHandler or sends Modbus points, and ends with a single message box.
 */
using backend;
using backend.dal;
using backend.dal.modbus;
using constant;
using Controll;
using diagnosis_analysis;
using modbus;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using model;
using handler;

namespace frontend.Controll
{
    /// <summary>
    /// DeviceControll.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceControll : UserControl
    {
        /// <summary>
        /// Shared logger for the catch blocks in OnSearch, LoadView, LoadDeviceList and
        /// UnifiedSendCommand. The catch in SearchBox_TextChanged does not use it.
        /// </summary>
        private readonly static log4net.ILog log = log4net.LogManager.GetLogger("DeviceControll");

        /// <summary>
        /// 当前选中的类型
        /// </summary>
        private DeviceType curSelectType = DeviceType.odu;
        /// <summary>
        /// Placeholder text for the search box, and also a marker: whenever the box text equals it,
        /// OnSearch treats the search as having no filter. The parameterless constructor leaves it
        /// as string.Empty.
        /// </summary>
        private string searchNoticeStr = string.Empty;
        /// <summary>
        /// ODU控制对象
        /// </summary>
        private ControllItem controllDeviceODU;
        /// <summary>
        /// IDU控制对象
        /// </summary>
        private ControllItem controllDeviceIDU;

        /// <summary>
        /// modbus控制对象
        /// </summary>
        private ControllItem controllDeviceModbusRtu;
        /// <summary>
        /// modbuTcp控制对象
        /// </summary>
        private ControllItem controllDeviceModbusTcp;
        /// <summary>
        /// MS控制对象
        /// </summary>
        private ControllItem controllDeviceMS;

        /// <summary>
        /// EXP控制对象
        /// </summary>
        private ControllItem controllDeviceEXP;

        /// <summary>
        /// 当前等级
        /// </summary>
        private LevelType curLevelType;

        /// <summary>
        /// 初始化DeviceControll实例
        /// </summary>
        public DeviceControll()
        {
            // Builds only the XAML tree. No handlers are wired, no tab is selected, and every
            // controller field stays null, so searching and sending do nothing useful on an
            // instance made this way.
            InitializeComponent();
        }

        /// <summary>
        /// 初始化DeviceControll实例
        /// </summary>
        public DeviceControll(
            LevelType level = LevelType.advanced,
            AuthorityType authority = AuthorityType.user
            )
        {
            // The order below matters: the fields are set first, then the handlers are wired, and
            // the view and device lists are loaded last.
            InitializeComponent();
            // TryFindResource returns null when the key is missing, so the null-conditional
            // ToString can leave searchNoticeStr null.
            searchNoticeStr = TryFindResource("controllControl_txt_search")?.ToString();
            // Writes a static value, so each instance built with this constructor overwrites the
            // authority for every other reader of AuthorityConstants.curAuthority.
            AuthorityConstants.curAuthority = authority;
            // Must be set before LoadView, because every ControllItem created there receives
            // curLevelType when it is constructed.
            curLevelType = level;
            // The unified checkbox decides whether OKButton is enabled, and OKButton starts the
            // send.
            UnifiedControl.Click += OnUnifiedClick;
            OKButton.Click += UnifiedSendCommand;
            // Typing only re-runs the search once the box is cleared. Any other search waits for
            // the Return key in PreviewKeyUp.
            SearchBox.TextChanged += SearchBox_TextChanged;
            SearchBox.PreviewKeyUp += SearchBox_PreviewKeyUp;
            // Focus handlers hide the placeholder while the user edits and put it back when the
            // box is left empty.
            SearchBox.GotFocus += OnTextEnter;
            SearchBox.LostFocus += OnTextLeave;

            // Each tab header label selects its group on MouseUp. There is no check that the group
            // has a controller, so a click on a tab with no ControllItem still selects it.
            lab_odu.MouseUp += (s, e) => { SwitchTab(DeviceType.odu); };
            lab_idu.MouseUp += (s, e) => { SwitchTab(DeviceType.idu); };
            lab_modbusRtu.MouseUp += (s, e) => { SwitchTab(DeviceType.modbus); };
            lab_modbusTcp.MouseUp += (s, e) => { SwitchTab(DeviceType.modbus_tcp); };
            lab_ms.MouseUp += (s, e) => { SwitchTab(DeviceType.ms); };
            lab_exp.MouseUp += (s, e) => { SwitchTab(DeviceType.exp); };

            // Setting Text here raises TextChanged, but a non-empty placeholder trims to a length
            // above zero, so no search runs at start-up.
            SetSearchNotice();
            // LoadView must run before LoadDeviceList. Otherwise the controller fields are still
            // null and every ?.LoadDeviceList call is skipped.
            LoadView();
            LoadDeviceList();
        }

        /// <summary>
        /// 文本监听事件
        /// </summary>
        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any exception thrown while reacting to a text change is discarded without logging.
            try
            {
                // Runs only when the text is empty or whitespace. A whitespace-only text such as "
                // " is not equal to the placeholder, so OnSearch filters the current tab by that
                // whitespace key.
                if (SearchBox.Text.Trim().Length <= 0)
                {
                    OnSearch();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 键盘监听事件
        /// </summary>
        private void SearchBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // PreviewKeyUp fires for every key, so everything except Return is ignored here.
            if (e.Key != Key.Return) { return; }

            OnSearch();
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void RefreshDeviceList()
        {
            // The MS tab header counts as having content when either the MS list or the CD list
            // has entries. LoadDeviceList uses the same two lists as its fallback pair.
            if (
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical().Count > 0
                || MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetCDOnLineLists_Practical().Count > 0
                )
            {
                // Shows the MS tab header.
                item_ms.Visibility = Visibility.Visible;
            }
            else
            {
                // Otherwise hides the MS tab content panel.
                msTab.Visibility = Visibility.Hidden;
            }

            // Fetches the online lists again and pushes them into the existing controllers.
            LoadDeviceList();
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void OnUnifiedClick(object sender, RoutedEventArgs e)
        {
            // The checkbox state goes to every controller that exists. Controllers that LoadView
            // never created are skipped by ?.
            bool b = UnifiedControl.IsChecked.Value;
            controllDeviceODU?.OnUnified(b);
            controllDeviceIDU?.OnUnified(b);
            controllDeviceModbusRtu?.OnUnified(b);
            controllDeviceModbusTcp?.OnUnified(b);
            controllDeviceMS?.OnUnified(b);
            controllDeviceEXP?.OnUnified(b);
            // OKButton is enabled only while the unified checkbox is checked, so a send can only
            // start from that state.
            OKButton.IsEnabled = b;
        }

        /// <summary>
        /// 进入搜索框
        /// </summary>
        private void OnTextEnter(object sender, EventArgs e)
        {
            // Clears only the exact placeholder, so text the user typed earlier survives a new
            // focus.
            if (SearchBox.Text == searchNoticeStr)
            {
                SearchBox.Text = "";
            }
        }

        /// <summary>
        /// 离开搜索框
        /// </summary>
        private void OnTextLeave(object sender, EventArgs e)
        {
            // Restores the placeholder only for an exactly empty box. Whitespace-only text stays
            // as it is.
            if (SearchBox.Text == "")
            {
                SetSearchNotice();
            }
        }

        /// <summary>
        /// 设置搜索框为搜索提示
        /// </summary>
        private void SetSearchNotice()
        {
            // The grey brush marks placeholder text. The focus handlers never change the colour;
            // only OnSearch turns it black when a real key is searched.
            SearchBox.Text = searchNoticeStr;
            SearchBox.Foreground = new SolidColorBrush(Color.FromRgb(134, 134, 134));
        }

        /// <summary>
        /// 搜索
        /// </summary>
        private void OnSearch()
        {
            try
            {
                // Reads the raw text without trimming, so leading or trailing spaces become part
                // of the search key.
                string sKey = SearchBox.Text;
                // The placeholder means no filter, so every existing controller is reset with an
                // empty key, whichever tab is selected.
                if (sKey == searchNoticeStr)
                {
                    controllDeviceIDU?.OnSearch("");
                    controllDeviceODU?.OnSearch("");
                    controllDeviceModbusRtu?.OnSearch("");
                    controllDeviceModbusTcp?.OnSearch("");
                    controllDeviceMS?.OnSearch("");
                    controllDeviceEXP?.OnSearch("");
                }
                else
                {
                    // Real text is shown in black from here on.
                    SearchBox.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                    // Only the visible tab's controller is filtered, and the other tabs keep their
                    // previous filter. A curSelectType of choppingDevice matches no case, so no
                    // controller is searched.
                    switch (curSelectType)
                    {
                        case DeviceType.idu:
                            {
                                controllDeviceIDU?.OnSearch(sKey);
                                break;
                            }
                        case DeviceType.odu:
                            {
                                controllDeviceODU?.OnSearch(sKey);
                                break;
                            }
                        case DeviceType.modbus:
                            {
                                controllDeviceModbusRtu?.OnSearch(sKey);
                                break;
                            }
                        case DeviceType.ms:
                            {
                                controllDeviceMS?.OnSearch(sKey);
                                break;
                            }
                        case DeviceType.modbus_tcp:
                            {
                                controllDeviceModbusTcp?.OnSearch(sKey);
                                break;
                            }
                        case DeviceType.exp:
                            {
                                controllDeviceEXP?.OnSearch(sKey);
                                break;
                            }
                    }
                }
            }
            catch (Exception exception)
            {
                // Search failures are logged and not shown to the user.
                log.Error(exception);
            }
        }

        /// <summary>
        /// 根据配置文件加载界面
        /// </summary>
        private void LoadView()
        {
            try
            {
                // Protocols V8, V6 and V4 get the ODU, IDU and MS controllers, and the ODU tab is
                // selected first.
                if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8
                    || SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6
                    || SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V4)
                {
                    item_odu.Visibility = Visibility.Visible;
                    item_idu.Visibility = Visibility.Visible;
                    // SwitchTab only changes visuals and curSelectType, so calling it before the
                    // controllers exist is harmless.
                    SwitchTab(DeviceType.odu);

                    // idu加载控制对象
                    controllDeviceIDU = new ControllItem(curLevelType, DeviceType.idu);
                    IDUWrapPanel.Children.Add(controllDeviceIDU);

                    // odu加载控制对象
                    controllDeviceODU = new ControllItem(curLevelType, DeviceType.odu);
                    ODUWrapPanel.Children.Add(controllDeviceODU);

                    // ms加载控制对象
                    controllDeviceMS = new ControllItem(curLevelType, DeviceType.ms);
                    msWrapPanel.Children.Add(controllDeviceMS);
                }

                // Under the Modbus protocol, the TCP tab appears only when the TCP point DAL
                // returns at least one control entry. A null or empty list leaves the TCP
                // controller null.
                if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                {
                    var tcpControllList = ModbusTcpPointDataDAL.Instance.GetControllDataList();
                    if (tcpControllList != null && tcpControllList.Count > 0)
                    {
                        item_modbusTcp.Visibility = Visibility.Visible;
                        controllDeviceModbusTcp = new ControllItem(curLevelType, DeviceType.modbus_tcp);
                        mBus_Tcp_WrapPanel.Children.Add(controllDeviceModbusTcp);
                        // This selects the TCP tab that was just added.
                        SwitchTab(DeviceType.modbus_tcp);
                    }
                }

                // The RTU check covers Modbus, V8 and V6 but not V4. It runs last, so when RTU
                // points exist the RTU tab ends up selected over ODU or TCP. For example, V8 with
                // RTU points creates the ODU, IDU, MS and RTU controllers and opens on RTU.
                if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus
                    || SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8
                    || SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6)
                {
                    var rtuControllList = ModbusPointDataDAL.Instance.GetControllDataList();
                    if (rtuControllList != null && rtuControllList.Count > 0)
                    {
                        item_modbusRtu.Visibility = Visibility.Visible;
                        controllDeviceModbusRtu = new ControllItem(curLevelType, DeviceType.modbus);
                        mBusWrapPanel.Children.Add(controllDeviceModbusRtu);
                        SwitchTab(DeviceType.modbus);
                    }
                }

            }
            catch (Exception exception)
            {
                // Exceptions are logged. Controllers created before the failure stay attached and
                // usable.
                log.Error(exception);
            }
        }

        /// <summary>
        /// 加载设备列表
        /// </summary>
        public void LoadDeviceList()
        {
            try
            {
                // Each list is rebuilt on every call, so controllers always receive a full
                // snapshot rather than additions to an earlier one.
                List<int> oduAddressLists = new List<int>();
                List<int> iduAddressLists = new List<int>();
                List<int> msAddressLists;
                List<int> curAddressIndexs = new List<int>();

                for (int i = 0; i < 64; i++)
                {
                    curAddressIndexs.Add(i);
                }

                // ODU addresses come straight from the service as integers. The service's list
                // replaces the empty list built above.
                oduAddressLists = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists();
                // IDU entries are objects, so only their Address values are copied into
                // iduAddressLists below.
                var iduLists = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineLists_Practical();

                for (int i = 0; i < iduLists.Count; i++)
                {
                    iduAddressLists.Add(iduLists[i].Address);
                }
                // Both calls pass the device type together with the addresses, and ?. skips a
                // controller that LoadView did not create.
                controllDeviceIDU?.LoadDeviceList(iduAddressLists, DeviceType.idu);
                controllDeviceODU?.LoadDeviceList(oduAddressLists, DeviceType.odu);
                // MS addresses fall back to the CD list when the MS list is empty. For example, MS
                // returning zero entries and CD returning two gives the MS controller those two
                // addresses.
                msAddressLists = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical();

                if (msAddressLists.Count <= 0)
                {
                    msAddressLists = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetCDOnLineLists_Practical();

                }
                controllDeviceMS?.LoadDeviceList(msAddressLists, DeviceType.ms);
            }
            catch (Exception exception)
            {
                // A failure at any step leaves the later controllers holding their previous lists.
                log.Error(exception);
            }
        }

        /// <summary>
        /// 切换Tab
        /// </summary>
        private void SwitchTab(DeviceType deviceType)
        {
            // Resets all six tabs to hidden and unhighlighted first, so at most one tab is
            // highlighted after this call. A type that matches none of the branches below leaves
            // every tab hidden.
            OnTabChange();

            if (deviceType == DeviceType.odu)
            {
                ODUTab.Visibility = Visibility.Visible;
                // The selected tab gets a bold label in the accent colour and a white header
                // background. OnTabChange's grey background marks the tabs that are not selected.
                lab_odu.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                lab_odu.FontWeight = FontWeights.Bold;
                item_odu.Background = new SolidColorBrush(Colors.White);
            }

            if (deviceType == DeviceType.idu)
            {
                IDUTab.Visibility = Visibility.Visible;
                lab_idu.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                lab_idu.FontWeight = FontWeights.Bold;
                item_idu.Background = new SolidColorBrush(Colors.White);
            }

            if (deviceType == DeviceType.modbus)
            {
                mBusTab.Visibility = Visibility.Visible;
                lab_modbusRtu.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                lab_modbusRtu.FontWeight = FontWeights.Bold;
                item_modbusRtu.Background = new SolidColorBrush(Colors.White);
            }

            if (deviceType == DeviceType.modbus_tcp)
            {
                mBus_Tcp_Tab.Visibility = Visibility.Visible;
                lab_modbusTcp.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                lab_modbusTcp.FontWeight = FontWeights.Bold;
                item_modbusTcp.Background = new SolidColorBrush(Colors.White);
            }

            // choppingDevice shares the MS tab, but curSelectType stores choppingDevice itself,
            // not ms.
            if (deviceType == DeviceType.ms || deviceType == DeviceType.choppingDevice)
            {
                msTab.Visibility = Visibility.Visible;
                lab_ms.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                lab_ms.FontWeight = FontWeights.Bold;
                item_ms.Background = new SolidColorBrush(Colors.White);
            }

            if (deviceType == DeviceType.exp)
            {
                expTab.Visibility = Visibility.Visible;
                lab_exp.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                lab_exp.FontWeight = FontWeights.Bold;
                item_exp.Background = new SolidColorBrush(Colors.White);
            }

            // Stored last. OnSearch and UnifiedSendCommand read this value to pick the controller
            // they act on.
            curSelectType = deviceType;
        }

        /// <summary>
        /// Tab切换
        /// </summary>
        private void OnTabChange()
        {
            // Each tab group gets the same four resets: content hidden, black label, normal weight
            // and grey header background.
            ODUTab.Visibility = Visibility.Hidden;
            lab_odu.Foreground = new SolidColorBrush(Colors.Black);
            lab_odu.FontWeight = FontWeights.Normal;
            item_odu.Background = new SolidColorBrush(Color.FromRgb(237, 237, 237));

            IDUTab.Visibility = Visibility.Hidden;
            lab_idu.Foreground = new SolidColorBrush(Colors.Black);
            lab_idu.FontWeight = FontWeights.Normal;
            item_idu.Background = new SolidColorBrush(Color.FromRgb(237, 237, 237));

            mBusTab.Visibility = Visibility.Hidden;
            lab_modbusRtu.Foreground = new SolidColorBrush(Colors.Black);
            lab_modbusRtu.FontWeight = FontWeights.Normal;
            item_modbusRtu.Background = new SolidColorBrush(Color.FromRgb(237, 237, 237));

            mBus_Tcp_Tab.Visibility = Visibility.Hidden;
            lab_modbusTcp.Foreground = new SolidColorBrush(Colors.Black);
            lab_modbusTcp.FontWeight = FontWeights.Normal;
            item_modbusTcp.Background = new SolidColorBrush(Color.FromRgb(237, 237, 237));

            msTab.Visibility = Visibility.Hidden;
            lab_ms.Foreground = new SolidColorBrush(Colors.Black);
            lab_ms.FontWeight = FontWeights.Normal;
            item_ms.Background = new SolidColorBrush(Color.FromRgb(237, 237, 237));

            expTab.Visibility = Visibility.Hidden;
            lab_exp.Foreground = new SolidColorBrush(Colors.Black);
            lab_exp.FontWeight = FontWeights.Normal;
            item_exp.Background = new SolidColorBrush(Color.FromRgb(237, 237, 237));
        }

        /// <summary>
        /// 下发命令
        /// </summary>
        private async void UnifiedSendCommand(object sender, RoutedEventArgs e)
        {
            // Has three phases: it collects values from the combo boxes, sends to each selected
            // device of the current tab, and then shows a single result message. The method is
            // async void, so the surrounding try block is what keeps an error from escaping the
            // click handler.
            try
            {
                ControllItem curHandlerObj = null;
                string errText = string.Empty;
                // b records that a send branch actually reached a device. isValue records that at
                // least one control value was chosen, and Modbus RTU, MS and TCP set it up front.
                bool b = false;
                bool isValue = false;
                DataTable dataTable = null;
                List<ControllComboBox> list;

                // The snapshot is used only for choosing the handler. The later branches read
                // curSelectType directly.
                DeviceType curType = curSelectType;
                switch (curType)
                {
                    case DeviceType.idu:
                        {
                            curHandlerObj = controllDeviceIDU;
                            break;
                        }
                    case DeviceType.modbus:
                        {
                            curHandlerObj = controllDeviceModbusRtu;
                            isValue = true;
                            break;
                        }
                    case DeviceType.ms:
                        {
                            curHandlerObj = controllDeviceMS;
                            isValue = true;
                            break;
                        }
                    case DeviceType.modbus_tcp:
                        {
                            curHandlerObj = controllDeviceModbusTcp;
                            isValue = true;
                            break;
                        }
                    // ODU, EXP and choppingDevice all fall into this case and use the ODU
                    // controller.
                    default:
                        {
                            curHandlerObj = controllDeviceODU;
                            break;
                        }
                }

                // Only V6 loads the full IDU data table. The V6 IDU branch below uses it to fill
                // the C3 fields that are not chosen from each unit's current state.
                if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6)
                {
                    dataTable = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduAllData();
                }

                // Empties the handler's pending values, so this send starts only with what
                // SetControllValue adds below.
                ControlDeviceHandler.Instance.ClearDataSetList();

                // Starts as an empty list so the V6 loop below always has a list to walk, even
                // though Modbus RTU never fills it.
                list = new List<ControllComboBox>();

                // Modbus RTU reads its values from text boxes further down, so it skips the combo
                // boxes. Modbus TCP still walks them here.
                if (curSelectType != DeviceType.modbus)
                {
                    list = curHandlerObj.GetComboList();
                    foreach (ControllComboBox box in list)
                    {
                        DeviceCommandParameterInformation sendInfo = box.GetDBObj();
                        // C3 boxes are not queued here. A chosen C3 only marks that a value
                        // exists, and the V6 IDU branch later builds C3 for each unit.
                        if (sendInfo.controlDeviceConfigData.key.Equals("C3"))
                        {
                            if (box.IsChoose())
                            {
                                isValue = true;
                            }
                            continue;
                        }
                        else
                        {
                            if (box.IsChoose())
                            {
                                // One invalid value stops the whole send with no message. Values
                                // already queued for earlier boxes stay in the handler until the
                                // next ClearDataSetList.
                                if (!box.CheckIsValue())
                                {
                                    return;
                                }
                                sendInfo.valueToSet = box.GetCurValue();
                                ControlDeviceHandler.Instance.SetControllValue(sendInfo);
                                isValue = true;
                            }
                            continue;
                        }
                    }
                }

                // When nothing was chosen, no device is contacted and the hint4 message explains
                // why.
                if (!isValue)
                {
                    MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_hint4")?.ToString());
                    return;
                }

                if (curSelectType == DeviceType.odu)
                {
                    // Every selected ODU gets one OnControll call with the system address. errText
                    // is passed by reference, and if it is non-empty at the end it is shown
                    // instead of the success message.
                    List<MultiCbxBaseData> selectIdos = controllDeviceODU.GetSelectDevice();
                    if (selectIdos != null && selectIdos.Count > 0)
                    {
                        foreach (MultiCbxBaseData box in selectIdos)
                        {
                            ControlDeviceHandler.Instance.OnControll(box.ID, SystemInfo.Instance.SystemAddress, ref errText);
                        }
                        // b becomes true only when at least one device was selected. With no
                        // selection, the final message is hint3.
                        b = true;
                    }
                }

                if (curSelectType == DeviceType.idu)
                {
                    List<MultiCbxBaseData> sbIdus = controllDeviceIDU.GetSelectDevice();
                    if (sbIdus != null && sbIdus.Count > 0)
                    {
                        foreach (MultiCbxBaseData box in sbIdus)
                        {
                            if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6)
                            {
                                DeviceCommandParameterInformation info = null;
                                // selBool is declared inside the unit loop, so it starts false for
                                // each IDU. It becomes true once a chosen C3 with linked == 0 has
                                // written the mode indices.
                                bool selBool = false;
                                // For each selected indoor unit under V6, the C3 parameter is
                                // rebuilt before sending. A chosen C3 takes its group value from
                                // the box; an unchosen one is filled from that unit's current row
                                // in dataTable.
                                foreach (ControllComboBox sendochatBox in list)
                                {

                                    if (sendochatBox.GetDBObj().controlDeviceConfigData.key.Equals("C3"))
                                    {
                                        info = sendochatBox.GetDBObj();
                                        if (sendochatBox.IsChoose())
                                        {
                                            if (!sendochatBox.CheckIsValue())
                                            {
                                                return;
                                            }
                                            int groupChoose = sendochatBox.GetCurValue();
                                            // For linked 0 with a positive group value, indices 0
                                            // to 4 are cleared and index 5 is set to 1. Because
                                            // selBool is then true, the unit's saved mode is not
                                            // restored.
                                            if (info.linked == 0 && groupChoose > 0)
                                            {
                                                for (int j = 0; j < 5; j++)
                                                {
                                                    info.controlDeviceConfigData.myDev_list[j].valueToSet = 0;
                                                }
                                                info.controlDeviceConfigData.myDev_list[5].valueToSet = 1;
                                                selBool = true;
                                            }
                                            // For linked 1 with a positive group value, index 9 is
                                            // set according to the parameter name, and index 10 is
                                            // always cleared afterwards.
                                            if (info.linked == 1 && groupChoose > 0)
                                            {
                                                if (info.name.Equals("低风档"))
                                                {
                                                    info.controlDeviceConfigData.myDev_list[9].valueToSet = 2;
                                                }
                                                if (info.name.Equals("中风档"))
                                                {
                                                    info.controlDeviceConfigData.myDev_list[9].valueToSet = 3;
                                                }
                                                if (info.name.Equals("高风档"))
                                                {
                                                    info.controlDeviceConfigData.myDev_list[9].valueToSet = 5;
                                                }
                                                if (info.name.Equals("7档风风挡"))
                                                {
                                                    // The 7-step name writes one index chosen by range.
                                                    // A value of 1 or 2 sets index 8 to 2, a value of 3
                                                    // or 4 sets index 7 to 4, and 5 or more sets index 6
                                                    // to 7.
                                                    if(groupChoose <3)
                                                    {
                                                        info.controlDeviceConfigData.myDev_list[8].valueToSet = 2;
                                                    }
                                                    if (groupChoose >2 && groupChoose<5)
                                                    {
                                                        info.controlDeviceConfigData.myDev_list[7].valueToSet = 4;
                                                    }
                                                    if (groupChoose > 4)
                                                    {
                                                        info.controlDeviceConfigData.myDev_list[6].valueToSet = 7;
                                                    }
                                                }
                                                info.controlDeviceConfigData.myDev_list[10].valueToSet = 0;
                                            }
                                            // A chosen C3 always carries the chosen value itself
                                            // as well, in addition to the index fields written
                                            // above.
                                            info.valueToSet = groupChoose;
                                        }
                                        else
                                        {
                                            int curToIdu = sendochatBox.GetCurValue();
                                            // dataTable is filled only under V6, and this block
                                            // is reached only under V6, so the lookup has data.
                                            // The row is matched on the idu column as text. If no
                                            // row matches, FirstOrDefault gives null.
                                            DataRow curIduInfo = dataTable.Select(string.Format("idu='{0}'", box.ID)).FirstOrDefault();

                                            // An unchosen C3 with linked 0 restores the saved
                                            // mode, but only when no chosen C3 has already written
                                            // the mode for this unit.
                                            if (info.linked == 0)
                                            {
                                                if (!selBool)
                                                {
                                                    string oldRunMode = curIduInfo["RunMode"].ToString();
                                                    // Each known RunMode text sets its own index among 0
                                                    // to 3, plus index 5. For example, 制冷 sets index 3
                                                    // and index 5 to 1.
                                                    switch (oldRunMode)
                                                    {
                                                        case "送风":
                                                            info.controlDeviceConfigData.myDev_list[0].valueToSet = 1;
                                                             info.controlDeviceConfigData.myDev_list[5].valueToSet =1;
                                                            break;
                                                        case "制冷":
                                                            info.controlDeviceConfigData.myDev_list[3].valueToSet = 1;
                                                            info.controlDeviceConfigData.myDev_list[5].valueToSet = 1;
                                                            break;
                                                        case "制热":
                                                            info.controlDeviceConfigData.myDev_list[2].valueToSet = 1;
                                                            info.controlDeviceConfigData.myDev_list[5].valueToSet = 1;
                                                            break;
                                                        case "除湿":
                                                            info.controlDeviceConfigData.myDev_list[1].valueToSet = 1;
                                                            info.controlDeviceConfigData.myDev_list[5].valueToSet = 1;
                                                            break;
                                                        default:
                                                            // An unrecognised mode clears only index 5. Indices
                                                            // 0 to 3 keep whatever value they held before.
                                                            info.controlDeviceConfigData.myDev_list[5].valueToSet = 0;
                                                            break;
                                                    }

                                                    // Any IsAutoMode text other than exactly "NO" counts
                                                    // as auto, which sets index 4 and forces index 5 to
                                                    // 1.
                                                    if (curIduInfo["IsAutoMode"].ToString() == "NO")
                                                    {
                                                        info.controlDeviceConfigData.myDev_list[4].valueToSet = 0;
                                                    }
                                                    else
                                                    {
                                                        info.controlDeviceConfigData.myDev_list[4].valueToSet = 1;
                                                        info.controlDeviceConfigData.myDev_list[5].valueToSet = 1;
                                                    }
                                                }
                                            }

                                            if (info.name.Equals("设定温度"))
                                            {
                                                // An empty value becomes 0. Otherwise the first two
                                                // characters are parsed, so "26.5" gives 26.
                                                info.controlDeviceConfigData.myDev_list[11].valueToSet = Convert.ToInt32(string.IsNullOrEmpty(curIduInfo["setTemperature"].ToString()) ? "0" : curIduInfo["setTemperature"].ToString().Substring(0, 2));
                                            }

                                            if (info.name.Equals("经济运行"))
                                            {
                                                // Only the exact text 开 gives 1, and every other
                                                // value gives 0. The same rule applies to the two
                                                // switches below.
                                                info.controlDeviceConfigData.myDev_list[14].valueToSet = curIduInfo["isEconomicRun"].ToString().Equals("开") ? 1 : 0;
                                            }
                                            if (info.name.Equals("电辅热加热"))
                                            {
                                                info.controlDeviceConfigData.myDev_list[15].valueToSet = curIduInfo["isElectricAuxiliaryHeatSwitch"].ToString().Equals("开") ? 1 : 0;
                                            }
                                            if (info.name.Equals("上下自动摇摆"))
                                            {
                                                info.controlDeviceConfigData.myDev_list[16].valueToSet = curIduInfo["autoUpDownSwing"].ToString().Equals("开") ? 1 : 0;
                                            }
                                            if (info.name.Equals("摇摆角度"))
                                            {
                                                // An empty cell becomes 0. Otherwise the cell object
                                                // itself goes to Convert.ToInt32, unlike the
                                                // two-character cut used for the temperature.
                                                info.controlDeviceConfigData.myDev_list[18].valueToSet = Convert.ToInt32(string.IsNullOrEmpty(curIduInfo["swingAngle"].ToString()) ? 0 : curIduInfo["swingAngle"]);
                                            }
                                            if (info.name.Equals("集控器标志"))
                                            {
                                                // This name is always sent as 0, whatever the unit's
                                                // data holds.
                                                info.controlDeviceConfigData.myDev_list[20].valueToSet = 0;
                                            }
                                            if (info.name.Equals("设定温度半度标志"))
                                            {
                                                // Uses the same empty-means-zero conversion as the
                                                // swing angle.
                                                info.controlDeviceConfigData.myDev_list[21].valueToSet = Convert.ToInt32(string.IsNullOrEmpty(curIduInfo["HalfTemperature"].ToString()) ? 0 : curIduInfo["HalfTemperature"]);
                                            }
                                        }
                                    }
                                }
                                // Queued once per unit, after the loop, using the last C3
                                // parameter seen in list.
                                ControlDeviceHandler.Instance.SetControllValue(info);
                            }
                            // Every selected IDU is controlled, whether or not the protocol is V6.
                            ControlDeviceHandler.Instance.OnControll(box.ID, SystemInfo.Instance.SystemAddress, ref errText);
                        }
                        b = true;
                    }
                }

                if (curSelectType == DeviceType.ms)
                {
                    List<MultiCbxBaseData> selectMss = controllDeviceMS.GetSelectDevice();
                    if (selectMss != null && selectMss.Count > 0)
                    {
                        foreach (MultiCbxBaseData box in selectMss)
                        {
                            // MS devices go through the same per-device OnControll call as ODU.
                            ControlDeviceHandler.Instance.OnControll(box.ID, SystemInfo.Instance.SystemAddress, ref errText);
                        }
                        b = true;
                    }
                }

                if (curSelectType == DeviceType.modbus)
                {
                    // Only chosen text boxes are sent. Each box supplies its own point info, which
                    // carries the value that is sent.
                    List<ControllTextBox> mBusList = curHandlerObj.GetmBusList();
                    List<ModbusDevicePointInfo> pointInfos = new List<ModbusDevicePointInfo>();

                    foreach (ControllTextBox box in mBusList)
                    {
                        if (box.IsChoose())
                        {
                            pointInfos.Add(box.ModbusDevicePointInfo);
                        }
                    }
                    // The send runs on a worker thread so the UI stays responsive. The await then
                    // continues back on the UI thread, where the record saves and message boxes
                    // run.
                    await Task.Run(()=>ModbusMonitorDeviceHandler.Instance.SendCommands(pointInfos));
                    // The empty check comes after the send. With no chosen points errText gets a
                    // message, no record is saved, and b is still true, so that text is shown.
                    if (pointInfos.Count == 0)
                    {
                        errText = "请输入控制项";
                    }
                    else
                    {
                        List<DeviceControlRecordInfo> list2 = new List<DeviceControlRecordInfo>();
                        foreach (ModbusDevicePointInfo info in pointInfos)
                        {
                            DeviceControlRecordInfo recordInfo = new DeviceControlRecordInfo();
                            recordInfo.CommandName = info.ParametersName;
                            recordInfo.CommandValue = info.Value.ToString();
                            recordInfo.CommandType = "本地";
                            recordInfo.UserId = Session.Instance.UserId;
                            recordInfo.SerialPort = SystemInfo.Instance.PracticalPortName;
                            recordInfo.CreateDateTime = DateTime.Now;

                            list2.Add(recordInfo);
                            DeviceControlRecordDAL.Instance.Save(recordInfo);
                        }
                    }
                    b = true;
                }

                if (curSelectType == DeviceType.modbus_tcp)
                {
                    // Follows the same flow as RTU, but uses the TCP handler and the TCP text-box
                    // list.
                    List<ControllTextBox> mBusList = curHandlerObj.GetmBusTcpList();
                    List<ModbusDevicePointInfo> pointInfos = new List<ModbusDevicePointInfo>();

                    foreach (ControllTextBox box in mBusList)
                    {
                        if (box.IsChoose())
                        {
                            pointInfos.Add(box.ModbusDevicePointInfo);
                        }
                    }
                    await Task.Run(()=> ModbusTcpMonitorDeviceHandler.Instance.SendCommands(pointInfos));
                    if (pointInfos.Count == 0)
                    {
                        errText = "请输入控制项";
                    }
                    else
                    {
                        List<DeviceControlRecordInfo> list3 = new List<DeviceControlRecordInfo>();
                        foreach (ModbusDevicePointInfo info in pointInfos)
                        {
                            // Unlike the RTU records, TCP records also store the device type and
                            // the slave id.
                            DeviceControlRecordInfo recordInfo = new DeviceControlRecordInfo();

                            recordInfo.CommandName = info.ParametersName;
                            recordInfo.CommandValue = info.Value.ToString();
                            recordInfo.CommandType = "本地控制";
                            recordInfo.DeviceType = "MODBUS";
                            recordInfo.DeviceAddress = info.SlavedId;
                            recordInfo.UserId = Session.Instance.UserId;
                            recordInfo.SerialPort = SystemInfo.Instance.PracticalPortName;
                            recordInfo.CreateDateTime = DateTime.Now;

                            list3.Add(recordInfo);
                            DeviceControlRecordDAL.Instance.Save(recordInfo);
                        }
                    }

                    b = true;
                }

                // hint3 means no branch reached a device, for example an empty selection or the
                // EXP tab. Otherwise an empty errText gives the success message, and a non-empty
                // errText is shown as it is.
                if (!b)
                {
                    MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_hint3")?.ToString());
                }
                else
                {
                    if (string.IsNullOrEmpty(errText))
                    {
                        MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_sendOk")?.ToString());
                    }
                    else
                    {
                        MsgBox.ShowMessage(errText);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception ends the send with a generic warning and a log entry. Sends that
                // already happened are not rolled back.
                MsgBox.ShowWarning("命令下发失败!");
                log.Error(exception);
            }
        }
    }
}
