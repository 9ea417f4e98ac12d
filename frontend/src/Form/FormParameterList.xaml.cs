/*
 * Drives a WPF parameter page that shows grouped ODU, system, variable, Modbus and Modbus TCP
 * grids above an IDU grid and an ms grid. Data is either refreshed live by a background loop or
 * replayed frame by frame from stored history. The view model raises actions that this control
 * answers. It builds the grouped DataGrids, picks which value columns are visible and sets the
 * star sizes of the layout rows and columns. Zoom buttons then enlarge one area for a while.
 * Loaded chooses live or history mode, and every history frame load goes through ValueChanged
 * under a lock on a pool thread, marshalling UI work through Dispatcher.Invoke.
 */
using backend.model.System;
using constant;
using log4net;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using dal;
using frontend.Controll;
using model;
using handler;
using System.Linq;
using backend.dal;
using backend.dal.modbus;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using util;
using backend.dal.frm;
using dal.v6;
using backend.dal.System;
using frontend.Form.Monitor.ViewModel;

namespace frontend.Form
{
    /// <summary>
    /// FormParameterList.xaml 的交互逻辑
    /// </summary>
    public partial class FormParameterList : UserControl
    {
        /// <summary>
        /// Shared logger for every instance; most catch blocks below log here and then carry on
        /// rather than rethrow, so failures leave the page in whatever state was reached.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger("FormParameterList");
        /// <summary>
        /// Set as DataContext in the constructor. It holds the query lists (oduQueryList,
        /// iduQueryList, msQueryList) and the grouped collections the grids bind to. It also holds
        /// the RefreshView flag that decides whether Loaded rebuilds the grids.
        /// </summary>
        FormParameterListViewModel formParameterListViewModel = new FormParameterListViewModel();
        /// <summary>
        /// Raised by the back button; when no host has subscribed, the click does nothing.
        /// </summary>
        public Action Close;

        /// <summary>
        /// Side-panel controls, at most one per level. LoadDeviceControl creates them on first
        /// request and then reuses them; RefreshControl nulls both so they are built again.
        /// </summary>
        DeviceControll deviceControlAdvanced;
        DeviceControll deviceControlDeveloper;

        /// <summary>
        /// Cancels the history auto-run loop. HistoricalDataAutoRun reads this field on every pass,
        /// so it obeys whichever source the run button created most recently.
        /// </summary>
        CancellationTokenSource autoRunToken;

        /// <summary>
        /// Handle of the auto-run loop; the run button starts a new task only when this is null or
        /// not Running.
        /// </summary>
        Task autoRunTask = null;

        /// <summary>
        /// Level last passed to LoadDeviceControl, kept so RefreshControl can rebuild the same
        /// panel.
        /// </summary>
        LevelType _levelType;

        /// <summary>
        /// Gives minNum and maxNum when the protocol is V8.
        /// </summary>
        ODU_70_0_DAL odu_70_0_DAL = ODU_70_0_DAL.Instance;

        /// <summary>
        /// Gives minNum and maxNum when the protocol is V6.
        /// </summary>
        SYS_E0_DAL sys_E0_DAL = SYS_E0_DAL.Instance;

        FRM_ODU_C0_FF_DAL frm_ODU_C0_FF_DAL = FRM_ODU_C0_FF_DAL.Instance;

        /// <summary>
        /// Supplies the field lists, with their visible flag and Sort order, that decide which IDU
        /// and ms columns are shown.
        /// </summary>
        protected SystemParameter_DAL systemParameter_DAL = SystemParameter_DAL.Instance;

        /// <summary>
        /// Set by a caller before the page loads. Loaded subtracts one and adds the result to the
        /// ODU query list if it is not there yet. For example, 3 becomes entry 2, which then heads
        /// a value column as ODU-2.
        /// </summary>
        public int? oduSkipAddress = null;

        /// <summary>
        /// 保存IDU的数据
        /// </summary>
        DataTable iduDataTable = new DataTable();

        /// <summary>
        /// Cancels the live refresh loop. It is recreated on every Loaded and cancelled on
        /// Unloaded. RefreshDataList reads the field on each pass, so a loop still running from an
        /// earlier load follows the newest source.
        /// </summary>
        CancellationTokenSource tokenSource;

        /// <summary>
        /// Live refresh loop handle; Loaded starts a new task only when none is Running.
        /// </summary>
        Task timerRefreshDataList;

        /// <summary>
        /// 保存中间变量的数据
        /// </summary>
        DataTable middlewareDataTable = new DataTable();

        #region 历史数据相关功能：自动运行、滑动条、前后移动按钮

        /// <summary>
        /// True while history auto-run is on. The run button flips it, and the loop sets it back to
        /// false on the UI thread when it ends.
        /// </summary>
        private Boolean autoRun = false;

        /// <summary>
        /// Becomes true when LoadDeviceControl's queued UI work finishes and false on Unloaded;
        /// RefreshControl rebuilds the panel only while it is true.
        /// </summary>
        private Boolean isOpen = false;
        #endregion

        int autoTestHeight = 0;

        /// <summary>
        /// Inclusive frame range of the loaded history, read in Loaded for the current protocol.
        /// The Enter key accepts values from minNum to maxNum, and the step methods stop at these
        /// bounds.
        /// </summary>
        int minNum = 0;

        int maxNum = 0;

        /// <summary>
        /// Serialises ValueChanged, so frames requested by the Enter key, the step buttons and
        /// auto-run load one after another instead of interleaving their history loads and grid
        /// refreshes.
        /// </summary>
        object lockObj = new object();

        /// <summary>
        /// Wires the view-model actions to the layout and column methods, then hooks the UI events.
        /// No data is read here; grids and data come in Loaded.
        /// </summary>
        public FormParameterList()
        {
            InitializeComponent();
            DataContext = formParameterListViewModel;

            // The view model raises these actions with its current selections. The handlers only
            // change headers, visibility and sizes of grids that LoadDataGridGroup has already
            // built, so they need the grids to exist.
            formParameterListViewModel.ActionOduViewSet += OduColumnsViewSet; //保存ODU的显示colunms视图
            //保存mBus的显示colunms视图
            formParameterListViewModel.ActionModbusViewSet += ModbusViewSet;
            // 保存mBus TCP的显示colunms视图
            formParameterListViewModel.ActionModbusTcpViewSet += ModbusTcpViewSet;

            formParameterListViewModel.ActionGridViewVisible += GridViewVisible;

            formParameterListViewModel.ActionLoadDataGridGroup += LoadDataGridGroup;

            back.MouseUp += Back_MouseUp;
            tab_group.SelectionChanged += Tab_group_SelectionChanged;

            this.Loaded += FormParameterPage_Loaded;

            this.Unloaded += FormParameterList_Unloaded;

            //向前（后）
            btnLeft.MouseLeftButtonDown += (s, e) => AfterFrames();

            // btnLeft, above, moves back one frame through AfterFrames. btnRight moves forward one
            // frame through BeforeFrames, which is the same step auto-run uses.
            btnRight.MouseLeftButtonDown += (s, e) => BeforeFrames();

            // Enter in the frame box jumps straight to the typed frame. A value outside
            // minNum..maxNum, inclusive, only shows a warning. A valid value is loaded on a pool
            // thread, so the UI stays responsive while ValueChanged reads history.
            textMin.KeyDown += (s, e) =>
            {
                if(e.Key == Key.Return)
                {
                    if(textMin.Text.Trim().ToInt() < minNum || textMin.Text.Trim().ToInt() > maxNum)
                    {
                        MsgBox.ShowWarning(TryFindResource("parList_msg_hnitPrint")?.ToString());
                    }
                    else
                    { 
                        // Parsed here on the UI thread, so the task captures a plain int instead
                        // of reading the text box from a pool thread.
                        var typedFrame = textMin.Text.Trim().ToInt();
                        Task.Run(() => ValueChanged(typedFrame));
                    }
                }
            };

            //自动运行
            btnRun.MouseLeftButtonDown += (s, e) =>
             {
                 btnRun.IsEnabled = false;
                 // A click while auto-run is on stops it. Cancelling the token makes
                 // HistoricalDataAutoRun return on its next check, and that exit path also
                 // restores the play icon and clears autoRun.
                 if (autoRun)
                 {
                     autoRun = false;
                     if (autoRunToken != null)
                     {
                         autoRunToken.Cancel();
                     }
                     btnRun.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.play_icon);
                 }
                 else
                 {
                     autoRun = true;
                     // A new source each time auto-run starts, because a cancelled
                     // CancellationTokenSource cannot be reset.
                     autoRunToken = new CancellationTokenSource();
                     btnRun.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.suspend_icon);
                     // If the previous loop is still Running, for example asleep between frames,
                     // no second task starts. That loop reads the autoRunToken field, so it picks
                     // up the fresh token and keeps stepping.
                     if (autoRunTask == null || autoRunTask.Status != TaskStatus.Running)
                     {
                         autoRunTask = new Task(HistoricalDataAutoRun, autoRunToken.Token);
                         autoRunTask.Start();
                     }
                 }
                 btnRun.IsEnabled = true;

             };

            // Zoom buttons for the IDU, ODU and ms areas. Each one enlarges its own area and hides
            // the others, and a second click restores the layout.
            btn_zoom_idu.MouseLeftButtonUp += Btn_zoom_idu_MouseLeftButtonUp;
            btn_zoom_odu.MouseLeftButtonUp += Btn_zoom_odu_MouseLeftButtonUp;
            btn_zoom_ms.MouseLeftButtonUp += Btn_zoom_ms_MouseLeftButtonUp;
        }

        /// <summary>
        /// Visibility recorded by GridViewVisible and read by the zoom methods to restore rows when
        /// a zoom is undone. isOdu stands for the whole top area and is true when any of system,
        /// ODU, variable, Modbus or Modbus TCP is shown.
        /// </summary>
        bool isMs = false;
        bool isOdu = false;
        bool isIdu = false;
        /// <summary>
        /// 显示列表
        /// </summary>
        /// <param name="sysVisible"></param>
        /// <param name="oduVisible"></param>
        /// <param name="iduVisible"></param>
        /// <param name="msVisible"></param>
        /// <param name="varVisible">中间变量</param>
        private void GridViewVisible(Boolean sysVisible, Boolean oduVisible, Boolean iduVisible, Boolean msVisible, Boolean varVisible,Boolean mBusVisible, Boolean mBusTcpVisible)
        {
            // Row0 holds the top grid area, Row1 the IDU group and Row2 the ms group, all sized by
            // star ratios. Col0..Col2 split the top area between the system, ODU and variable
            // groups, and Col00/Col11 split it between Modbus and Modbus TCP. The starting values
            // are rows 60/20/20 and columns 20/40/40.
            try
            {
                // The ms columns are rebuilt only when the view model has flagged a refresh. This
                // runs before the dispatcher block because MsDataViewColunmsLoad does its own
                // Dispatcher.Invoke.
                if (msVisible && formParameterListViewModel.RefreshView)
                {
                    MsDataViewColunmsLoad();
                    formParameterListViewModel.RefreshView = false;
                }
                isOdu = sysVisible || oduVisible || varVisible || mBusVisible || mBusTcpVisible ;
                isIdu = iduVisible;
                isMs = msVisible;
                // Element changes are marshalled to the UI thread, and Invoke waits until they are
                // applied, so the view model can raise this action from any thread.
                this.Dispatcher.Invoke(() =>
                {
                    if (isOdu)
                    {
                        dataGrid_grid.Visibility = Visibility.Visible; 
                        btn_zoom_odu.Visibility = Visibility.Visible;
                        Row0.Height = new GridLength(60, GridUnitType.Star);
                        Row1.Height = new GridLength(20, GridUnitType.Star);
                        Row2.Height = new GridLength(20, GridUnitType.Star);
                        Col0.Width = new GridLength(20, GridUnitType.Star);
                        Col1.Width = new GridLength(40, GridUnitType.Star);
                        Col2.Width = new GridLength(40, GridUnitType.Star);

                        // With the system group shown it takes 15 of the width. ODU and variable
                        // split the rest 35/50 when both are shown, or the visible one takes all
                        // 85. When neither is shown, no branch matches and the 20/40/40 defaults
                        // stay.
                        if (sysVisible)
                        {
                            group_system.Visibility = Visibility.Visible;
                            grid_splitter_odu.Visibility = Visibility.Collapsed;
                            grid_splitter_var.Visibility = Visibility.Collapsed;
                            if (oduVisible & varVisible)
                            {
                                grid_splitter_odu.Visibility = Visibility.Visible;
                                grid_splitter_var.Visibility = Visibility.Visible;
                                Col0.Width = new GridLength(15, GridUnitType.Star);
                                Col1.Width = new GridLength(35, GridUnitType.Star);
                                Col2.Width = new GridLength(50, GridUnitType.Star);
                            }
                            if(!oduVisible && varVisible)
                            {
                                grid_splitter_odu.Visibility = Visibility.Visible;
                                grid_splitter_var.Visibility = Visibility.Visible;
                                Col0.Width = new GridLength(15, GridUnitType.Star);
                                Col1.Width = new GridLength(0, GridUnitType.Star);
                                Col2.Width = new GridLength(85, GridUnitType.Star);
                            }
                            if(oduVisible && !varVisible)
                            {
                                grid_splitter_odu.Visibility = Visibility.Visible;
                                grid_splitter_var.Visibility = Visibility.Collapsed;
                                Col0.Width = new GridLength(15, GridUnitType.Star);
                                Col1.Width = new GridLength(85, GridUnitType.Star);
                                Col2.Width = new GridLength(0, GridUnitType.Star);
                            }
                        }
                        else
                        {
                            // Without the system group Col0 drops to 0. ODU and variable split
                            // 40/60, or the visible one takes 100, and the ODU splitter is
                            // collapsed in every case.
                            group_system.Visibility = Visibility.Collapsed;
                            if (oduVisible & varVisible)
                            { 
                                grid_splitter_odu.Visibility = Visibility.Collapsed;
                                grid_splitter_var.Visibility = Visibility.Visible; 
                                Col0.Width = new GridLength(0, GridUnitType.Star);
                                Col1.Width = new GridLength(40, GridUnitType.Star);
                                Col2.Width = new GridLength(60, GridUnitType.Star);
                            }
                            if (!oduVisible & varVisible)
                            {
                                grid_splitter_odu.Visibility = Visibility.Collapsed;
                                grid_splitter_var.Visibility = Visibility.Collapsed;
                                Col0.Width = new GridLength(0, GridUnitType.Star);
                                Col1.Width = new GridLength(0, GridUnitType.Star);
                                Col2.Width = new GridLength(100, GridUnitType.Star);
                            }
                            if (oduVisible && !varVisible)
                            {
                                grid_splitter_odu.Visibility = Visibility.Collapsed;
                                grid_splitter_var.Visibility = Visibility.Collapsed;
                                Col0.Width = new GridLength(0, GridUnitType.Star);
                                Col1.Width = new GridLength(100, GridUnitType.Star);
                                Col2.Width = new GridLength(0, GridUnitType.Star);
                            }
                        }


                        if (oduVisible)
                        {
                            group_odu.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            group_odu.Visibility = Visibility.Collapsed;
                        }


                        // Modbus and Modbus TCP share the second column pair: both give 50/50 with
                        // their splitter, Modbus alone 100/0, TCP alone 0/100, and neither 0/0.
                        // Showing Modbus collapses the ODU and variable splitters set above, so
                        // this block has to run after the column sizing.
                        if(mBusVisible)
                        {
                            Col00.Width = new GridLength(50, GridUnitType.Star);
                            Col11.Width = new GridLength(50, GridUnitType.Star);
                            group_mBus.Visibility = Visibility.Visible;
                            grid_splitter_modbus.Visibility = Visibility.Visible;
                            grid_splitter_odu.Visibility = Visibility.Collapsed;
                            grid_splitter_var.Visibility = Visibility.Collapsed;
                            if (mBusTcpVisible)
                            {
                                group_mBus_tcp.Visibility = Visibility.Visible;                                
                            }
                            else
                            {
                                group_mBus_tcp.Visibility = Visibility.Collapsed;
                                grid_splitter_modbus.Visibility = Visibility.Collapsed;
                                Col00.Width = new GridLength(100, GridUnitType.Star);
                                Col11.Width = new GridLength(0, GridUnitType.Star);
                            }
                        }
                        else
                        {
                            group_mBus.Visibility = Visibility.Collapsed;
                            grid_splitter_modbus.Visibility = Visibility.Collapsed;
                            Col00.Width = new GridLength(0, GridUnitType.Star);
                            Col11.Width = new GridLength(100, GridUnitType.Star);
                            // TCP alone also collapses the ODU zoom button and the IDU and ms
                            // splitters. The IDU and ms blocks below show those splitters again
                            // when their groups are visible.
                            if (mBusTcpVisible)
                            {
                                grid_splitter_odu.Visibility = Visibility.Collapsed;
                                grid_splitter_var.Visibility = Visibility.Collapsed;
                                btn_zoom_odu.Visibility = Visibility.Collapsed;
                                grid_splitter.Visibility = Visibility.Collapsed;
                                grid_splitter_ms.Visibility = Visibility.Collapsed;
                                group_mBus_tcp.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                group_mBus_tcp.Visibility = Visibility.Collapsed;
                                Col00.Width = new GridLength(0, GridUnitType.Star);
                                Col11.Width = new GridLength(0, GridUnitType.Star);
                            }
                        }

  


                        // IDU and ms together keep rows 60/20/20, and IDU without ms zeroes Row2.
                        // With neither, the top area takes the full height. ms without IDU shows
                        // group_ms but keeps its splitter collapsed.
                        if (isIdu)
                        {
                            grid_splitter.Visibility = Visibility.Visible;
                            group_idu.Visibility = Visibility.Visible;
                            if (isMs)
                            {
                                grid_splitter_ms.Visibility = Visibility.Visible;
                                group_ms.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                grid_splitter_ms.Visibility = Visibility.Collapsed;
                                group_ms.Visibility = Visibility.Collapsed;
                                Row2.Height = new GridLength(0, GridUnitType.Star);
                            }
                        }
                        else
                        {
                            grid_splitter.Visibility = Visibility.Collapsed;
                            group_idu.Visibility = Visibility.Collapsed;
                            if (isMs)
                            {
                                grid_splitter_ms.Visibility = Visibility.Collapsed;
                                group_ms.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                grid_splitter_ms.Visibility = Visibility.Collapsed;
                                group_ms.Visibility = Visibility.Collapsed;
                                Row0.Height = new GridLength(100, GridUnitType.Star);
                                Row1.Height = new GridLength(0, GridUnitType.Star);
                                Row2.Height = new GridLength(0, GridUnitType.Star);
                            }
                        }
                    }
                    else
                    {
                        dataGrid_grid.Visibility = Visibility.Collapsed;
                        btn_zoom_odu.Visibility = Visibility.Collapsed;
                        Row0.Height = new GridLength(0, GridUnitType.Star);
                        Row1.Height = new GridLength(60, GridUnitType.Star);
                        Row2.Height = new GridLength(40, GridUnitType.Star);

                        if (isIdu)
                        {
                            grid_splitter.Visibility = Visibility.Visible;
                            group_idu.Visibility = Visibility.Visible;
                            if (isMs)
                            {
                                grid_splitter_ms.Visibility = Visibility.Visible;
                                group_ms.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                grid_splitter_ms.Visibility = Visibility.Collapsed;
                                group_ms.Visibility = Visibility.Collapsed;
                                Row2.Height = new GridLength(0, GridUnitType.Star);
                            }
                        }
                        else
                        {
                            grid_splitter.Visibility = Visibility.Collapsed;
                            group_idu.Visibility = Visibility.Collapsed;
                            if (isMs)
                            {
                                grid_splitter_ms.Visibility = Visibility.Visible;
                                group_ms.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                grid_splitter_ms.Visibility = Visibility.Collapsed;
                                group_ms.Visibility = Visibility.Collapsed;
                                Row1.Height = new GridLength(0, GridUnitType.Star);
                                Row2.Height = new GridLength(0, GridUnitType.Star);
                            }
                        }
                    }
                });
            }
            catch (Exception e)
            {
                // A layout failure is only logged; the elements keep whatever changes were applied
                // before the exception.
                log.Error(e);
            }
        }

        /// <summary>
        /// Tab切换
        /// </summary>
        private void Tab_group_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // While the first tab is selected, the tab_device header uses the accent colour and
            // bold text. The second tab sets it back to black normal text, and any other index
            // leaves it unchanged.
            switch (tab_group.SelectedIndex)
            {
                case 0:
                    tab_device.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                    tab_device.FontWeight = FontWeights.Bold;
                    break;
                case 1:
                    tab_device.Foreground = new SolidColorBrush(Colors.Black);
                    tab_device.FontWeight = FontWeights.Normal;
                    break;
            }

        }

        /// <summary>
        /// 重新加载，根据勾选重新设置显示Columns
        /// </summary>
        /// <param name="lists"></param>
        private void OduColumnsViewSet(List<int> lists)
        {
            // Each ODU grid has column 0 as hidden ParamUid, column 1 as ParamName and columns
            // 2..5 as ParamValue0..3. This method shows one value column per selected ODU, headed
            // ODU-n. For example, lists [1, 3] gives column 2 "ODU-1" and column 3 "ODU-3"
            // visible, with columns 4 and 5 hidden.
            try
            {
                // 选择列表为空
                if (lists.Count == 0)
                {
                    // An empty selection leaves every header and visibility as it was, including
                    // ODU columns shown by an earlier call.
                    return;
                }
                formParameterListViewModel.OduViewColumnsSet(); //设置显示栏
                foreach (UIElement stackPanel in odu_group.Children)
                {
                    if (stackPanel.GetType() == typeof(DataGrid))
                    {
                        DataGrid dataGrid = (DataGrid)stackPanel;
                        // Only grids built for DeviceTypeEnum.ODU carry Tag = true; Modbus
                        // grids have a null Tag and are left alone.
                        if (dataGrid.Tag != null && dataGrid.Tag.Equals(true))
                        {
                            // Resets before applying. Headers of columns 2..4 go back to the
                            // default value title and columns 3..5 are hidden. Column 2 is not
                            // hidden here, so the first value column stays in view.
                            for (int i = 0; i < 3; i++)
                            {
                                dataGrid.Columns[i + 2].Header = TryFindResource("parList_txt_heightValue")?.ToString();
                                dataGrid.Columns[i + 3].Visibility = Visibility.Hidden;
                            }
                            // Selections fill columns from index 2 in list order. A fifth entry
                            // would index past column 5 and throw an ArgumentOutOfRangeException;
                            // the catch logs it after the first four are applied.
                            for (int i = 0; i < lists.Count; i++)
                            {
                                dataGrid.Columns[i + 2].Header = $"ODU-{lists[i]}";
                                dataGrid.Columns[i + 2].Visibility = Visibility.Visible;
                            }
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

        /// <summary>
        /// 重新加载，把区域名改为从站名
        /// </summary>
        /// <param name="id"></param>
        private void ModbusViewSet(int id)
        {
            // Rewrites the name-column header of each Modbus grid. The longer token is replaced
            // first so the hyphen goes with it: a header containing "区域-3" becomes "从站3". A header
            // without either token, such as a configured area name, is left unchanged.
            try
            {
                this.Dispatcher.Invoke(() =>
                {
                    foreach (UIElement stackPanel in mBus_group.Children)
                    {
                        if (stackPanel.GetType() == typeof(DataGrid))
                        {
                            DataGrid dataGrid = (DataGrid)stackPanel;
                            dataGrid.Columns[1].Header = dataGrid.Columns[1].Header.ToString().Replace("区域-", "从站").Replace("区域", "从站");
                        }
                    }
                });
            }
            catch (Exception e)
            {
                log.Error(e);
                log.Error(e.StackTrace);
            }
        }

        /// <summary>
        /// 重新加载，把区域名改为从站名
        /// </summary>
        /// <param name="id"></param>
        private void ModbusTcpViewSet(int id)
        {
            // Same header rewrite as ModbusViewSet, applied to the grids in the Modbus TCP panel.
            try
            {
                this.Dispatcher.Invoke(() =>
                {
                    foreach (UIElement stackPanel in mBus_tcp_group.Children)
                    {
                        if (stackPanel.GetType() == typeof(DataGrid))
                        {
                            DataGrid dataGrid = (DataGrid)stackPanel;
                            dataGrid.Columns[1].Header = dataGrid.Columns[1].Header.ToString().Replace("区域-", "从站").Replace("区域", "从站");
                        }
                    }
                });
            }
            catch (Exception e)
            {
                log.Error(e);
                log.Error(e.StackTrace);
            }
        }

        /// <summary>
        /// 此方法跟协议无关
        /// 参数配置变更后要重新加载，主要是因为显示列要重新配置
        /// </summary>
        public void ParameterRefresh()
        {
            // The view model's data is reinitialised first, so LoadDataGridGroup builds grids from
            // the new groups. The IDU and ms columns are then rebuilt from the current
            // visible-field lists.
            formParameterListViewModel.InitViewData();
            //对应的一些设备数据视图
            LoadDataGridGroup();

            IduDataViewColunmsLoad();

            MsDataViewColunmsLoad();

            // Clearing RefreshView keeps the next Loaded from rebuilding the same grids again;
            // RefreshGridVisibleView is raised on the view model for it to act on.
            formParameterListViewModel.RefreshView = false;

            formParameterListViewModel.RefreshGridVisibleView = true;
        }

        #region 历史数据自动执行任务
        /// <summary>
        /// 自动运行
        /// </summary>
        private void HistoricalDataAutoRun()
        {
            // Runs on its own task. Each pass stops when the token is cancelled or history is no
            // longer loaded; otherwise it advances one frame and sleeps for
            // SystemInfo.Instance.Frequency. At maxNum BeforeFrames does nothing, so the loop
            // idles until it is stopped.
            while (true)
            {
                try
                {
                    //没有历史数据停止运行
                    if (autoRunToken.IsCancellationRequested || !HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag())
                    {
                        // The play icon and autoRun are reset on the UI thread before the loop
                        // returns, so the button's next click starts a new run.
                        this.Dispatcher.Invoke(() =>
                        {
                            btnRun.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.play_icon);
                            autoRun = false;
                        });
                        return;
                    }
                    // BeforeFrames is async void and returns once the load task has started. The
                    // sleep therefore spaces the starts of frame loads, while ValueChanged's lock
                    // keeps the loads themselves from overlapping.
                    BeforeFrames();
                    // An exception anywhere in a pass is swallowed, and the next pass starts at
                    // once without this sleep.
                    Thread.Sleep(SystemInfo.Instance.Frequency);
                }
                catch (Exception)
                {

                }
            }
        }
        #endregion

        /// <summary>
        /// Zoom state for the three areas. After any button click at most one flag is true, because
        /// each click handler clears the other two.
        /// </summary>
        bool isZoom_idu = false;
        bool isZoom_odu = false;
        bool isZoom_ms = false;
        /// <summary>
        /// When zoomed, the IDU row takes the full height and the top area and ms group are hidden.
        /// When unzoomed, rows return to the ratios for the recorded isOdu/isMs. With neither set,
        /// no branch matches, the zoomed rows stay and only the icon changes.
        /// </summary>
        private void IduModuleZoom()
        {
            if (isZoom_idu)
            {
                dataGrid_grid.Visibility = Visibility.Collapsed;
                group_ms.Visibility = Visibility.Collapsed;
                grid_splitter_ms.Visibility = Visibility.Collapsed;
                Row0.Height = new GridLength(0, GridUnitType.Star);
                Row1.Height = new GridLength(100, GridUnitType.Star);
                Row2.Height = new GridLength(0, GridUnitType.Star);

                btn_zoom_idu.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_shrink);
            }
            else
            {
                if (isOdu && isMs)
                {
                    dataGrid_grid.Visibility = Visibility.Visible;
                    group_ms.Visibility = Visibility.Visible;
                    grid_splitter_ms.Visibility = Visibility.Visible;
                    Row0.Height = new GridLength(60, GridUnitType.Star);
                    Row1.Height = new GridLength(20, GridUnitType.Star);
                    Row2.Height = new GridLength(20, GridUnitType.Star);
                }
                if (isOdu && !isMs)
                {
                    dataGrid_grid.Visibility = Visibility.Visible;
                    group_ms.Visibility = Visibility.Collapsed;
                    grid_splitter_ms.Visibility = Visibility.Collapsed;
                    Row0.Height = new GridLength(60, GridUnitType.Star);
                    Row1.Height = new GridLength(40, GridUnitType.Star);
                    Row2.Height = new GridLength(0, GridUnitType.Star);
                }
                if (!isOdu && isMs)
                {
                    dataGrid_grid.Visibility = Visibility.Collapsed;
                    group_ms.Visibility = Visibility.Visible;
                    grid_splitter_ms.Visibility = Visibility.Visible;
                    Row0.Height = new GridLength(0, GridUnitType.Star);
                    Row1.Height = new GridLength(50, GridUnitType.Star);
                    Row2.Height = new GridLength(50, GridUnitType.Star);
                }

                btn_zoom_idu.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_magnify);
            }
        }

        /// <summary>
        /// Toggles IDU zoom and clears the other flags. The icon is set to magnify first, and
        /// IduModuleZoom switches it to shrink when zooming in.
        /// </summary>
        private void Btn_zoom_idu_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isZoom_idu = !isZoom_idu;
            isZoom_odu = false;
            isZoom_ms = false;
            btn_zoom_idu.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_magnify);
            IduModuleZoom();
        }

        /// <summary>
        /// Works like IduModuleZoom for the ms row: zooming gives Row2 the full height. Unzooming
        /// restores from isOdu/isIdu; for example, ms with IDU only gives Row1 and Row2 50/50.
        /// </summary>
        private void MiddlewareModuleZoom()
        {
            if (isZoom_ms)
            {
                dataGrid_grid.Visibility = Visibility.Collapsed;
                group_idu.Visibility = Visibility.Collapsed;
                grid_splitter_ms.Visibility = Visibility.Visible;
                Row0.Height = new GridLength(0, GridUnitType.Star);
                Row1.Height = new GridLength(0, GridUnitType.Star);
                Row2.Height = new GridLength(100, GridUnitType.Star);

                btn_zoom_ms.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_shrink);

            }
            else
            {
                if (isOdu && isIdu)
                {
                    dataGrid_grid.Visibility = Visibility.Visible;
                    group_idu.Visibility = Visibility.Visible;
                    grid_splitter_ms.Visibility = Visibility.Visible;
                    Row0.Height = new GridLength(60, GridUnitType.Star);
                    Row1.Height = new GridLength(20, GridUnitType.Star);
                    Row2.Height = new GridLength(20, GridUnitType.Star);
                }
                if (isOdu && !isIdu)
                {
                    dataGrid_grid.Visibility = Visibility.Visible;
                    group_idu.Visibility = Visibility.Collapsed;
                    grid_splitter_ms.Visibility = Visibility.Collapsed;
                    Row0.Height = new GridLength(60, GridUnitType.Star);
                    Row1.Height = new GridLength(0, GridUnitType.Star);
                    Row2.Height = new GridLength(40, GridUnitType.Star);
                }
                if (!isOdu && isIdu)
                {
                    dataGrid_grid.Visibility = Visibility.Collapsed;
                    group_idu.Visibility = Visibility.Visible;
                    grid_splitter_ms.Visibility = Visibility.Visible;
                    Row0.Height = new GridLength(0, GridUnitType.Star);
                    Row1.Height = new GridLength(50, GridUnitType.Star);
                    Row2.Height = new GridLength(50, GridUnitType.Star);
                }
                btn_zoom_ms.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_magnify);

            }
        }

        /// <summary>
        /// Toggles ms zoom, clears the IDU and ODU flags and resets the ms icon before
        /// MiddlewareModuleZoom decides its final state.
        /// </summary>
        private void Btn_zoom_ms_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isZoom_ms = !isZoom_ms;
            isZoom_odu = false;
            isZoom_idu = false;
            btn_zoom_ms.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_magnify);
            MiddlewareModuleZoom();
        }

        /// <summary>
        /// Toggles ODU zoom, clears the IDU and ms flags and resets the ODU icon before
        /// OduModuleZoom decides its final state.
        /// </summary>
        private void Btn_zoom_odu_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isZoom_odu = !isZoom_odu;
            isZoom_idu = false;
            isZoom_ms = false;
            btn_zoom_odu.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_magnify);
            OduModuleZoom();
        }

        /// <summary>
        /// Zooming hides the IDU and ms groups and zeroes Row1 and Row2. Row0 keeps its current
        /// star value, which then fills the height. Unzooming restores from isIdu/isMs with Row0
        /// back at 60.
        /// </summary>
        private void OduModuleZoom()
        {
            if (isZoom_odu)
            {
                group_idu.Visibility = Visibility.Collapsed;
                group_ms.Visibility = Visibility.Collapsed;
                grid_splitter_ms.Visibility = Visibility.Collapsed;
                Row1.Height = new GridLength(0, GridUnitType.Star);
                Row2.Height = new GridLength(0, GridUnitType.Star);

                btn_zoom_odu.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_shrink);
            }
            else
            {
                if (isIdu && isMs)
                {
                    group_idu.Visibility = Visibility.Visible;
                    group_ms.Visibility = Visibility.Visible;
                    grid_splitter_ms.Visibility = Visibility.Visible;
                    Row0.Height = new GridLength(60, GridUnitType.Star);
                    Row1.Height = new GridLength(20, GridUnitType.Star);
                    Row2.Height = new GridLength(20, GridUnitType.Star);
                }
                if (isIdu && !isMs)
                {
                    group_idu.Visibility = Visibility.Visible;
                    grid_splitter_ms.Visibility = Visibility.Collapsed;
                    Row0.Height = new GridLength(60, GridUnitType.Star);
                    Row1.Height = new GridLength(40, GridUnitType.Star);
                    Row2.Height = new GridLength(0, GridUnitType.Star);
                }
                if (!isIdu && isMs)
                {
                    group_ms.Visibility = Visibility.Visible;
                    group_idu.Visibility = Visibility.Collapsed;
                    grid_splitter_ms.Visibility = Visibility.Collapsed;
                    Row0.Height = new GridLength(60, GridUnitType.Star);
                    Row1.Height = new GridLength(0, GridUnitType.Star);
                    Row2.Height = new GridLength(40, GridUnitType.Star);
                }
                btn_zoom_odu.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_magnify);
            }
        }
        /// <summary>
        /// Toggles the same isZoom_odu flag as the ODU zoom button, so the two buttons share one
        /// zoom state, and applies VarModuleZoom.
        /// </summary>
        private void Btn_zoom_var_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isZoom_odu = !isZoom_odu;
            isZoom_idu = false;
            isZoom_ms = false;
            VarModuleZoom();
        }

        /// <summary>
        /// Same as OduModuleZoom, except that zooming sets Row0 to 100 explicitly; the ODU button's
        /// icon is the one switched.
        /// </summary>
        private void VarModuleZoom()
        {
            if (isZoom_odu)
            {
                group_idu.Visibility = Visibility.Collapsed;
                group_ms.Visibility = Visibility.Collapsed;
                grid_splitter_ms.Visibility = Visibility.Collapsed;
                Row0.Height = new GridLength(100, GridUnitType.Star);
                Row1.Height = new GridLength(0, GridUnitType.Star);
                Row2.Height = new GridLength(0, GridUnitType.Star);
                btn_zoom_odu.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_shrink);
            }
            else
            {
                if (isIdu && isMs)
                {
                    group_idu.Visibility = Visibility.Visible;
                    group_ms.Visibility = Visibility.Visible;
                    grid_splitter_ms.Visibility = Visibility.Visible;
                    Row0.Height = new GridLength(60, GridUnitType.Star);
                    Row1.Height = new GridLength(20, GridUnitType.Star);
                    Row2.Height = new GridLength(20, GridUnitType.Star);
                }
                if (isIdu && !isMs)
                {
                    group_idu.Visibility = Visibility.Visible;
                    grid_splitter_ms.Visibility = Visibility.Collapsed;
                    Row0.Height = new GridLength(60, GridUnitType.Star);
                    Row1.Height = new GridLength(40, GridUnitType.Star);
                    Row2.Height = new GridLength(0, GridUnitType.Star);
                }
                if (!isIdu && isMs)
                {
                    group_ms.Visibility = Visibility.Visible;
                    group_idu.Visibility = Visibility.Collapsed;
                    grid_splitter_ms.Visibility = Visibility.Collapsed;
                    Row0.Height = new GridLength(60, GridUnitType.Star);
                    Row1.Height = new GridLength(0, GridUnitType.Star);
                    Row2.Height = new GridLength(40, GridUnitType.Star);
                }
                btn_zoom_odu.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_magnify);
            }
        }


        /// <summary>
        /// 向后1帧
        /// </summary>
        private async void BeforeFrames()
        {
            // Steps forward one frame. The text box is read inside Dispatcher.Invoke because this
            // also runs from the auto-run task. Nothing loads at or past maxNum; with text 4 and
            // maxNum 20, frame 5 is loaded.
            var frames = minNum;
            var atEnd = false;
            this.Dispatcher.Invoke(() =>
            {
                if (textMin.Text.Trim().ToInt() >= maxNum)
                {
                    atEnd = true;
                    return;
                }
                frames = textMin.Text.Trim().ToInt() + 1;

            });
            if (atEnd)
                return;

            // The load runs on the pool, where ValueChanged takes the lock and marshals its own UI
            // updates.
            await Task.Run(() =>
            {
                ValueChanged(frames);
            });
        }

        /// <summary>
        /// 向前1帧
        /// </summary>
        private async void AfterFrames()
        {
            // Steps back one frame. It reads the text box directly, since it is called here only
            // from the btnLeft handler on the UI thread. It stops at minNum: with minNum 5, text 7
            // loads frame 6 and text 5 does nothing.
            var frames = minNum;

            if (textMin.Text.Trim().ToInt() <= minNum)
                return;
            frames = textMin.Text.Trim().ToInt() - 1;

            await Task.Run(() =>
            {
                ValueChanged(frames);
            });
        }

        /// <summary>
        /// 页面关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormParameterList_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading cancels the live refresh loop and marks the device panel closed; the
            // auto-run token is not touched here.
            if (tokenSource != null)
            {
                tokenSource.Cancel();
            }
            isOpen = false;
        }

        /// <summary>
        /// 刷新控制
        /// </summary>
        public void RefreshControl()
        {
            // Drops both panels so new ones read SystemInfo.Instance.Authority again. The panel
            // for the saved title and level is rebuilt only if it was open.
            deviceControlAdvanced = null;
            deviceControlDeveloper = null;
            controll.Children.Clear();

            if (isOpen)
            {
                LoadDeviceControl(title.Content.ToString(), _levelType);
            }
        }

        /// <summary>
        /// 监测页面
        /// </summary>
        public void LoadDeviceControl(string guideName, LevelType levelType)
        {
            try
            {
                // Title and level are set at once; the rest is queued with BeginInvoke, so the
                // panel appears after the caller returns and isOpen turns true only then.
                title.Content = guideName;
                _levelType = levelType;
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    autoTestHeight = 0;
                    autoTest.Visibility = Visibility.Collapsed;
                    tab_device.Visibility = Visibility.Collapsed;
                    tab_group.SelectedIndex = 0;
                    // The right margin of 310 makes room for the device panel; UnloadDeviceControl
                    // sets it back to 5.
                    layout.Margin = new Thickness(0, 40, 310, 5);

                    // One control per level is created lazily and tagged with its level. A level
                    // other than advanced or developer creates nothing, and the loop below then
                    // hides every existing panel.
                    switch (levelType)
                    {
                        case LevelType.advanced:
                            if (deviceControlAdvanced == null)
                            {
                                deviceControlAdvanced = new DeviceControll(levelType, SystemInfo.Instance.Authority);
                                deviceControlAdvanced.Tag = levelType;
                                controll.Children.Add(deviceControlAdvanced);
                            }
                            break;
                        case LevelType.developer:
                            if (deviceControlDeveloper == null)
                            {
                                deviceControlDeveloper = new DeviceControll(levelType, SystemInfo.Instance.Authority);
                                deviceControlDeveloper.Tag = levelType;
                                controll.Children.Add(deviceControlDeveloper);
                            }
                            break;
                    }
                    // Shows only the panel whose Tag matches. The cast holds because this method
                    // is the one place children are added to controll.
                    foreach (DeviceControll deviceControll in controll.Children)
                    {
                        if ((LevelType)deviceControll.Tag == levelType)
                        {
                            deviceControll.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            deviceControll.Visibility = Visibility.Hidden;
                        }
                    }
                    controll.Visibility = Visibility.Visible;
                    isOpen = true;
                }), null);
            }
            catch (Exception exception)
            {
                log.Error("加载控制失败", exception);
            }

        }

        /// <summary>
        /// 卸载
        /// </summary>
        public void UnloadDeviceControl()
        {
            try
            {
                // Restores the default title and the first tab. It then hides whichever of the
                // device panel or autoTest area is visible and resets the layout margin to 5.
                title.Content = TryFindResource("parList_txt_title")?.ToString();
                tab_group.SelectedIndex = 0;

                if (controll.Visibility == Visibility.Visible)
                {
                    layout.Margin = new Thickness(0, 40, 5, 5);
                    controll.Visibility = Visibility.Collapsed;
                }
                if (autoTest.Visibility == Visibility.Visible)
                {
                    autoTestHeight = 0;
                    autoTest.Visibility = Visibility.Collapsed;
                    tab_device.Visibility = Visibility.Collapsed;
                    layout.Margin = new Thickness(0, 40, 5, 5);
                }

            }
            catch (Exception e)
            {
                log.Error("加载控制失败", e);
            }

        }

        private void FormParameterPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //刷新设备信息表
                deviceControlAdvanced?.RefreshDeviceList();
                deviceControlDeveloper?.RefreshDeviceList();

                if (formParameterListViewModel.RefreshView)
                {
                    //对应的一些设备数据视图
                    LoadDataGridGroup();
                    IduDataViewColunmsLoad();
                    MsDataViewColunmsLoad();
                    formParameterListViewModel.RefreshView = false;

                    formParameterListViewModel.RefreshGridVisibleView = true;
                }

                //初始化线程取消
                tokenSource = new CancellationTokenSource();

                //是否可以加载历史数据
                if (!HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag())
                {
                    // Live mode: any auto-run is cancelled and the slider hidden. The periodic
                    // refresh loop then starts unless one is already Running.
                    if (autoRunToken != null)
                    {
                        autoRunToken.Cancel();
                    }
                    slider_grid.Visibility = Visibility.Hidden;

                    if (timerRefreshDataList == null || timerRefreshDataList.Status != TaskStatus.Running)
                    {
                        timerRefreshDataList = new Task(RefreshDataList, tokenSource.Token);
                        timerRefreshDataList.Start();
                    }
                }
                else
                {
                    // History mode refreshes the data once. The frame range and slider are reset
                    // only when no auto-run is active, so coming back to the page during playback
                    // keeps the current position.
                    formParameterListViewModel.RefreshData();

                    if (autoRunToken == null || autoRunToken.IsCancellationRequested)
                    {
                        switch (SystemInfo.Instance.ProtocolVersion)
                        {

                            case ProtocolVersionEnum.V8:
                                minNum = odu_70_0_DAL.GetMinFrames();
                                maxNum = odu_70_0_DAL.GetMaxFrames();
                                break;
                            case ProtocolVersionEnum.V6:
                                minNum = sys_E0_DAL.GetMinFrames();
                                maxNum = sys_E0_DAL.GetMaxFrames();
                                break;
                            case ProtocolVersionEnum.V4:
                                minNum = V4_ODU_C0_DAL.Instance.GetMinFrames();
                                maxNum = V4_ODU_C0_DAL.Instance.GetMaxFrames();
                                break;
                            // If neither RTU nor TCP Modbus points exist, minNum and maxNum keep
                            // their previous values. For R32 and R134A the values are never set
                            // here.
                            case ProtocolVersionEnum.Modbus:
                                // The Modbus point store is checked first; the Modbus TCP store is
                                // asked only when the first has no points.
                                if(backend.dal.modbus.ModbusPointDataDAL.Instance.IsExistModbusPoint(true))
                                {
                                    var (min, max) = backend.dal.modbus.ModbusPointDataDAL.Instance.GetDataFrames();
                                    minNum = min;
                                    maxNum = max;
                                }
                                else
                                {
                                    if (modbus.ModbusTcpPointDataDAL.Instance.IsExistModbusPoint(true))
                                    {
                                        var (min, max) = modbus.ModbusTcpPointDataDAL.Instance.GetDataFrames();
                                        minNum = min;
                                        maxNum = max;
                                    }
                                }
                                

                                break;
                            case ProtocolVersionEnum.R32:

                                break;
                            case ProtocolVersionEnum.R134A:
                                break;
                        }

                        // The start sits one before minNum so the first forward step loads minNum
                        // itself. minNum 5 and maxNum 20 give text 4 and a slider of 4..20, and
                        // the next step loads 5. With minNum 0 the start stays at 0.
                        int min1 = minNum - 1; // 起始点
                        if (minNum == 0)
                        {
                            min1 = 0;
                        }
                        textMin.Text = min1.ToString();
                        textMax.Content = $"{maxNum}";
                        slider.Minimum = min1;
                        slider.Maximum = maxNum;
                    }

                    // The slider is shown in history mode whether or not the range was reset
                    // above.
                    slider_grid.Visibility = Visibility.Visible;
                }


                //监测页面中单独绑定的设备控制，用来实现单独详情变化，需要等列表加载完成后才计算
                if (oduSkipAddress != null)
                {
                    // The stored value is reduced by one, and the Count check keeps the query list
                    // free of duplicates. This runs after the grids are built, because
                    // OduColumnsViewSet edits their columns.
                    int address = oduSkipAddress.ToInt() - 1;
                    var odu = formParameterListViewModel.oduQueryList.Where(w => w.Equals(address)).ToList();
                    if (odu.Count == 0)
                    {
                        formParameterListViewModel.oduQueryList.Add(address);
                    }
                    OduColumnsViewSet(formParameterListViewModel.oduQueryList);
                    // Hides the device panel and autoTest area and restores the default title.
                    UnloadDeviceControl();
                }
            }
            catch (Exception exception)
            {
                log.Error(exception);
            }
        }

        /// <summary>
        /// 匹配内机列视图
        /// </summary>
        private void IduDataViewColunmsLoad()
        {
            try
            {

                // For every visible field in Sort order, this adds a text column for the table
                // column of the same name, headed by its Caption and bound by name. Fields with no
                // matching column are skipped. Visible fields A (Sort 2) and B (Sort 1) give
                // column B, then A.
                iduDataTable = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduViewData(formParameterListViewModel.iduQueryList);
                var iduParamList = systemParameter_DAL.QueryIduVisibleData();


                // Runs on the calling thread without marshalling; the callers shown here are
                // Loaded and ParameterRefresh.
                idu_dataGrid.Columns.Clear();

                foreach (DataRow row in iduParamList.Select("visible=1").OrderBy(o => o.Field<int>("Sort")))
                {
                    for (int i = 0; i < iduDataTable.Columns.Count; i++)
                    {
                        if (!row["fields"].ToString().Equals(iduDataTable.Columns[i].ColumnName))
                        {
                            continue;
                        }
                        idu_dataGrid.Columns.Add(new DataGridTextColumn()
                        {
                            FontSize = 11,
                            Header = iduDataTable.Columns[i].Caption,
                            Binding = new Binding(iduDataTable.Columns[i].ColumnName)
                        });
                        break;
                    }
                }

                // The grid gets a DataView over the table fetched here. RefreshDataList and
                // ValueChanged never rebind; they only call Items.Refresh on this view.
                idu_dataGrid.ItemsSource = new DataView(iduDataTable);
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// 匹配中间变量列视图
        /// </summary>
        private void MsDataViewColunmsLoad()
        {
            try
            {

                DataTable msParamList = null;
                // Picks the data source from GetMsOnLineLists_Practical. When it has entries, ms
                // view data is paired with the ms field list; otherwise chopping-device data is
                // paired with its own list. Both are fetched before the dispatcher call, so the UI
                // thread only rebuilds columns.
                var msThirdParty = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical();
                if (msThirdParty.Count > 0)
                {
                    middlewareDataTable = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsViewData(formParameterListViewModel.msQueryList);
                    msParamList = systemParameter_DAL.QueryMsVisibleData();
                }
                else
                {
                    middlewareDataTable = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetChoppingDeviceViewData(formParameterListViewModel.msQueryList);
                    msParamList = systemParameter_DAL.QueryChoppingDeviceVisibleData();
                }

                // Marshalled because GridViewVisible calls this outside its own Invoke. Column
                // matching works as it does for the IDU grid.
                this.Dispatcher.Invoke(() =>
                {
                    ms_dataGrid.Columns.Clear();

                    foreach (DataRow row in msParamList.Select("visible=1").OrderBy(o => o.Field<int>("Sort")))
                    {
                        for (int i = 0; i < middlewareDataTable.Columns.Count; i++)
                        {
                            if (!row["fields"].ToString().Equals(middlewareDataTable.Columns[i].ColumnName))
                            {
                                continue;
                            }
                            ms_dataGrid.Columns.Add(new DataGridTextColumn()
                            {
                                FontSize = 11,
                                Header = middlewareDataTable.Columns[i].Caption,
                                Binding = new Binding(middlewareDataTable.Columns[i].ColumnName)
                            });
                            break;
                        }
                    }

                    ms_dataGrid.ItemsSource = new DataView(middlewareDataTable);
                });
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// 实时刷新内机数据，目前使用这种方式刷新因为中间有部分的DC700数据不是直接从Data看的，比如Capacity和EliminationLoad
        /// </summary>
        void RefreshDataList()
        {
            // Live loop on its own task. Each pass refreshes the view model, refetches the IDU and
            // ms tables, redraws both grids and then sleeps for SystemInfo.Instance.Frequency.
            // Cancellation is checked only at the top of a pass, so one sleep can pass after
            // Unloaded before it returns.
            while (true)
            {
                try
                {
                    if (tokenSource.IsCancellationRequested)
                    {
                        return;
                    }
                    //刷新数据
                    formParameterListViewModel.RefreshData();
                    iduDataTable = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduViewData(formParameterListViewModel.iduQueryList);
                    this.Dispatcher.Invoke(() =>
                    {
                        idu_dataGrid.Items.Refresh();
                    });

                    middlewareDataTable = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsViewData(formParameterListViewModel.msQueryList);
                    this.Dispatcher.Invoke(() =>
                    {
                        ms_dataGrid.Items.Refresh();
                    });

                    Thread.Sleep(SystemInfo.Instance.Frequency);
                }
                catch (Exception e)
                {
                    // A failed pass is logged, and the next pass starts at once without sleeping.
                    log.Error(e);
                }
            }
        }

        /// <summary>
        /// 滑动滑块数据刷新
        /// </summary>
        void ValueChanged(int frames)
        {
            try
            {
                // Loads one history frame. It writes the frame number and asks the history service
                // to load that frame, which fills timeString for framesTime. It then refreshes the
                // view model and redraws both grids. It runs on pool threads, so each UI touch
                // goes through Dispatcher.Invoke.
                lock (lockObj)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        // The box is updated first, so the step methods count from this frame even
                        // if the load below throws.
                        textMin.Text = frames.ToString();
                    });

                    string timeString = null;
                    HistoricalDataServiceImpl.Instance.HistoricalDataService.LoadDataView(frames, ref timeString);
                    this.Dispatcher.Invoke(() =>
                    {
                        //A2306-24341  回放时间显示异常
                        framesTime.Content = timeString;
                    });

                    //刷新数据
                    formParameterListViewModel.RefreshData();
                    // GetIduViewData refills the same table in place, so the view bound in
                    // IduDataViewColunmsLoad holds the new rows and Refresh redraws them.
                    iduDataTable = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduViewData(formParameterListViewModel.iduQueryList);
                    this.Dispatcher.Invoke(() =>
                    {
                        idu_dataGrid.Items.Refresh();
                    });
                    this.Dispatcher.Invoke(() =>
                    {
                        ms_dataGrid.Items.Refresh();
                    });
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        private void Back_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Lets the host decide how to close the page.
            Close?.Invoke();
        }

        /// <summary>
        /// 外层分组统一委派创建
        /// </summary>
        private void LoadDataGridGroup()
        {

            try
            {
                // Rebuilds every grouped grid from the view model. History mode reads area names
                // from SQLiteHelper.Db, and live mode reads them from SQLiteHelper.ConfigDb.
                var isHistory = HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag();

                // ODU grids get an empty area list, so each one falls back to the default header
                // with its group key; key 2 gives "<title>-<area>-2".
                IEnumerable<IntermediateVariableAreaEntity> intermediate = new List<IntermediateVariableAreaEntity>();
                odu_group.Children.Clear();
                foreach (var pair in formParameterListViewModel.OduDataGroup)
                {
                    CreateDataGrid(odu_group, pair, 4, DeviceTypeEnum.ODU, intermediate);
                }
                // Has to follow the ODU grid creation, since it edits the value columns of the
                // grids just added.
                OduColumnsViewSet(formParameterListViewModel.oduQueryList);
                intermediate = IntermediateVariableAreaDAL.Instance.QueryData(DeviceTypeEnum.Modbus,
                    isHistory ? helper.SQLiteHelper.Db : helper.SQLiteHelper.ConfigDb);
                mBus_group.Children.Clear();
                foreach (var pair in formParameterListViewModel.ModbusDataGroup)
                {
                    // Modbus groups are skipped entirely unless the protocol is Modbus; the Modbus
                    // TCP groups below are built for any protocol.
                    if (SystemInfo.Instance.ProtocolVersion != ProtocolVersionEnum.Modbus)
                    { continue; }
                    CreateDataGrid(mBus_group, pair, intermediate);
                }
                intermediate = IntermediateVariableAreaDAL.Instance.QueryData(DeviceTypeEnum.Modbus_TCP,
                  isHistory ? helper.SQLiteHelper.Db : helper.SQLiteHelper.ConfigDb);
                mBus_tcp_group.Children.Clear();
                foreach (var pair in formParameterListViewModel.ModbusTcpDataGroup)
                {
                    CreateDataGrid(mBus_tcp_group, pair, intermediate);
                }
            }
            catch (Exception e)
            {
                // Logs only the stack trace; grids already added before the failure stay in their
                // panels.
                log.Error(e.StackTrace.ToString());
            }
        }

        /// <summary>
        /// 创建外机DataGrid，用数据值作为分组
        /// </summary>
        /// <param name="group"></param>
        /// <param name="valuePairs"></param>
        private void CreateDataGrid(StackPanel group, KeyValuePair<int, ObservableCollection<ParamViewBase>> valuePairs, int col, DeviceTypeEnum deviceType, IEnumerable<IntermediateVariableAreaEntity> areaEntity)
        {
            try
            {
                // Builds one read-only grid for a group key. Column 0 is a hidden ParamUid, column
                // 1 is ParamName under the area header, then come ParamValue0..col-1 with only the
                // first visible. With col 4 these are indices 2..5, which OduColumnsViewSet
                // relabels.
                DataGrid dataGrid = new DataGrid();
                if (deviceType == DeviceTypeEnum.ODU)
                {
                    // Tag true marks ODU grids for OduColumnsViewSet; every other grid keeps a
                    // null Tag.
                    dataGrid.Tag = true;
                }

                dataGrid.AutoGenerateColumns = false;
                dataGrid.ColumnHeaderStyle = FindResource("DataGridColumnHeader") as Style;
                dataGrid.RowHeight = 15;
                dataGrid.EnableColumnVirtualization = true;
                dataGrid.EnableRowVirtualization = true;
                dataGrid.Padding = new Thickness(0);
                dataGrid.Background = new SolidColorBrush(Colors.White);
                dataGrid.BorderBrush = ColorConversion.ColorHx16toRGB("EC,EC,EC");
                dataGrid.CanUserSortColumns = false;
                dataGrid.HorizontalGridLinesBrush = ColorConversion.ColorHx16toRGB("CF,CF,CF");
                dataGrid.VerticalGridLinesBrush = ColorConversion.ColorHx16toRGB("CF,CF,CF");
                dataGrid.FontWeight = FontWeights.Normal;
                dataGrid.HeadersVisibility = DataGridHeadersVisibility.Column;
                dataGrid.CanUserReorderColumns = false;
                dataGrid.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                dataGrid.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                dataGrid.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                dataGrid.CanUserAddRows = false;
                dataGrid.CanUserDeleteRows = false;
                dataGrid.CanUserResizeRows = false;
                dataGrid.CanUserResizeColumns = true;
                dataGrid.ColumnHeaderHeight = 22;
                dataGrid.FrozenColumnCount = 1;
                dataGrid.HorizontalAlignment = HorizontalAlignment.Left; //只要靠左，则datagrid可以根据content自动伸展开大小
                dataGrid.Width = Double.NaN;                        //只要靠左，则datagrid可以根据content自动伸展开大小
                dataGrid.AlternationCount = 2;

                dataGrid.Columns.Clear();
                // Binds directly to the group's ObservableCollection, so rows the view model adds
                // or removes appear without rebuilding the grid.
                dataGrid.ItemsSource = valuePairs.Value;

                DataGridTextColumn textColumnUid = new DataGridTextColumn();
                textColumnUid.FontSize = 11;
                textColumnUid.Visibility = Visibility.Hidden;   //隐藏
                textColumnUid.Binding = new Binding("ParamUid");
                dataGrid.Columns.Add(textColumnUid);

                DataGridTextColumn textColumn = new DataGridTextColumn();
                textColumn.FontSize = 11;
                var intermediateArea = areaEntity.FirstOrDefault(f => f.AreaIndex.Equals(valuePairs.Key));
                // The configured area name is used only when an entity with this index exists and
                // its name is non-empty. Otherwise the header is built from two resource strings
                // and the key.
                if (intermediateArea == null || intermediateArea != null && intermediateArea.AreaName.IsEmpty())
                {
                    textColumn.Header = TryFindResource("parList_txt_heightTitle")?.ToString() + $"-{TryFindResource("parSetting_txt_area")?.ToString()}-{valuePairs.Key}";
                }
                else
                {
                    textColumn.Header = intermediateArea.AreaName;
                }
                textColumn.Binding = new Binding("ParamName");
                textColumn.FontWeight = System.Windows.FontWeights.Black;
                textColumn.Width = 100;
                textColumn.MinWidth = 100;
                dataGrid.Columns.Add(textColumn);

                // Value columns bind ParamValue0, ParamValue1 and so on in order; all but the
                // first start hidden.
                for (int i = 0; i < col; i++)
                {
                    textColumn = new DataGridTextColumn();
                    textColumn.FontSize = 11;
                    if (i > 0)
                    {
                        textColumn.Visibility = Visibility.Hidden;
                    }
                    textColumn.Header = TryFindResource("parList_txt_heightValue")?.ToString();
                    textColumn.Binding = new Binding("ParamValue" + i);
                    textColumn.MinWidth = 60;
                    dataGrid.Columns.Add(textColumn);
                }
                group.Children.Add(dataGrid);
            }
            catch (Exception e)
            {
                // A failure is logged and this group's grid is not added; the caller's loop goes
                // on to the next group.
                log.Error(e.StackTrace.ToString());
            }

        }

        /// <summary>
        /// 创建DataGrid，用数据值作为分组
        /// </summary>
        /// <param name="group"></param>
        /// <param name="valuePairs"></param>
        private void CreateDataGrid(StackPanel group, KeyValuePair<string, ObservableCollection<ParamViewBase>> valuePairs, IEnumerable<IntermediateVariableAreaEntity> areaEntity)
        {
            try
            {
                // Same grid setup as the ODU overload, but for string keys. It has one visible
                // value column bound to ParamValue0 and sets no Tag.
                DataGrid dataGrid = new DataGrid();
                dataGrid.AutoGenerateColumns = false;
                dataGrid.ColumnHeaderStyle = FindResource("DataGridColumnHeader") as Style;
                dataGrid.RowHeight = 15;
                dataGrid.EnableColumnVirtualization = true;
                dataGrid.EnableRowVirtualization = true;
                dataGrid.Padding = new Thickness(0);
                dataGrid.Background = new SolidColorBrush(Colors.White);
                dataGrid.BorderBrush = ColorConversion.ColorHx16toRGB("EC,EC,EC");
                dataGrid.CanUserSortColumns = false;
                dataGrid.HorizontalGridLinesBrush = ColorConversion.ColorHx16toRGB("CF,CF,CF");
                dataGrid.VerticalGridLinesBrush = ColorConversion.ColorHx16toRGB("CF,CF,CF");
                dataGrid.FontWeight = FontWeights.Normal;
                dataGrid.HeadersVisibility = DataGridHeadersVisibility.Column;
                dataGrid.CanUserReorderColumns = false;
                dataGrid.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                dataGrid.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                dataGrid.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                dataGrid.CanUserAddRows = false;
                dataGrid.CanUserDeleteRows = false;
                dataGrid.CanUserResizeRows = false;
                dataGrid.CanUserResizeColumns = true;
                dataGrid.ColumnHeaderHeight = 22;
                dataGrid.FrozenColumnCount = 1;
                dataGrid.HorizontalAlignment = HorizontalAlignment.Left; //只要靠左，则datagrid可以根据content自动伸展开大小
                dataGrid.Width = Double.NaN;                        //只要靠左，则datagrid可以根据content自动伸展开大小
                dataGrid.AlternationCount = 2;

                dataGrid.Columns.Clear();
                dataGrid.ItemsSource = valuePairs.Value;

                DataGridTextColumn textColumnUid = new DataGridTextColumn();
                textColumnUid.FontSize = 11;
                textColumnUid.Visibility = Visibility.Hidden;   //隐藏
                textColumnUid.Binding = new Binding("ParamUid");
                dataGrid.Columns.Add(textColumnUid);

                DataGridTextColumn textColumn = new DataGridTextColumn();
                textColumn.FontSize = 11;
                // The area index is the integer after the first '-' in the key, so key "X-3" looks
                // up index 3. A key without '-' throws here, and that group's grid is logged and
                // skipped.
                var intermediateArea = areaEntity.FirstOrDefault(f => f.AreaIndex.Equals(valuePairs.Key.Split('-')[1].ToInt()));
                if (intermediateArea == null || intermediateArea != null && intermediateArea.AreaName.IsEmpty())
                {
                    // The default header keeps the whole key; ModbusViewSet and ModbusTcpViewSet
                    // later rewrite this header text.
                    textColumn.Header = TryFindResource("parList_txt_heightTitle")?.ToString() + "-" + TryFindResource("parSetting_txt_area")?.ToString() + "-" + valuePairs.Key;
                }
                else
                {
                    textColumn.Header = intermediateArea.AreaName;
                }
         
                textColumn.Binding = new Binding("ParamName");
                textColumn.FontWeight = System.Windows.FontWeights.Black;
                textColumn.Width = 100;
                textColumn.MinWidth = 100;
                dataGrid.Columns.Add(textColumn);

                // The loop runs once, giving the single value column ParamValue0, which stays
                // visible.
                for (int i = 0; i < 1; i++)
                {
                    textColumn = new DataGridTextColumn();
                    textColumn.FontSize = 11;
                    if (i > 0)
                    {
                        textColumn.Visibility = Visibility.Hidden;
                    }
                    textColumn.Header = TryFindResource("parList_txt_heightValue")?.ToString();
                    textColumn.Binding = new Binding("ParamValue" + i);
                    textColumn.MinWidth = 60;
                    dataGrid.Columns.Add(textColumn);
                }
                group.Children.Add(dataGrid);
            }
            catch (Exception e)
            {
                log.Error(e.StackTrace.ToString());
            }

        }
    }
}
