using frontend.Controll;
using frontend.Form.Monitor;
using LightningChartLib.WPF.ChartingMVVM;
using LightningChartLib.WPF.ChartingMVVM.Annotations;
using LightningChartLib.WPF.ChartingMVVM.Axes;
using LightningChartLib.WPF.ChartingMVVM.ChartManager;
using LightningChartLib.WPF.ChartingMVVM.EventMarkers;
using LightningChartLib.WPF.ChartingMVVM.SeriesXY;
using LightningChartLib.WPF.ChartingMVVM.Titles;
using LightningChartLib.WPF.ChartingMVVM.Views;
using LightningChartLib.WPF.ChartingMVVM.Views.ViewXY;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using log4net;

using handler;

using model;


using util;

namespace frontend.Form
{
    public partial class FormParameterCurve : UserControl
    {
        private static ILog log = LogManager.GetLogger("FormParameterCurve");
        /// <summary>
        /// Public hook that FormParameterCurve_Loaded fills the first time the page loads. Invoking
        /// it reloads the parameter panels, re-ticks the stored entities that the panels still
        /// offer and unticks the rest. The null check in the Loaded handler is the only guard
        /// against attaching the handler twice, so anything that resets this field to null gets the
        /// handler attached afresh on the next Loaded.
        /// </summary>
        public Action parameterRefreshEvent;
        /// <summary>
        /// Created by Load only in live mode, so it stays null in historical mode, and RefreshData
        /// treats null the same as a cancelled source. Both background loops read
        /// IsCancellationRequested from this field, and Unload cancels it only when called with
        /// cancelTask true.
        /// </summary>
        private CancellationTokenSource refreshDataTokenSource;
        /// <summary>
        /// The one area-selection band. AreaView creates it when the chart has no band and removes
        /// it on the next click. m_bandRegionSelect_ValuesChanged reads its ValueBegin and ValueEnd
        /// to find the points inside it, and takes the label positions from the event arguments.
        /// </summary>
        private Band bandRegionSelect;
        /// <summary>
        /// A DispatcherTimer raises Tick on the UI thread, which is why DispatcherTimer_Tick can
        /// append points, edit titles and add markers without going through Dispatcher.Invoke.
        /// LoadChart sets the interval and starts it.
        /// </summary>
        private DispatcherTimer dispatcherTimer = new DispatcherTimer();
        private object parameterLock = new object();
        /// <summary>
        /// Modbus RTU and Modbus TCP point lists fetched once in the constructor. In live mode
        /// LoadPointData finds a point by comparing its Id with the parameter's Value and plots 0
        /// when no point matches, so the value shown comes from these objects and not from a base
        /// table.
        /// </summary>
        private List<ModbusDevicePointInfo> modbusDevicePoints;
        private List<ModbusDevicePointInfo> modbusTcpDevicePoints;

        /// <summary>
        /// Live base-data tables, one per device kind. The first five are replaced by
        /// Tree_CheckStatus each time a tree tick changes in live mode, while varTalbe is loaded
        /// once in the constructor. LoadPointData selects the row for one address from them, so
        /// until a tree tick has loaded a table, the devices of that kind get no live value.
        /// </summary>
        private DataTable sysTalbe = null, iduTalbe = null, msTalbe = null, cdTalbe = null, oduTalbe = null,varTalbe=null;
        /// <summary>
        /// Addresses ticked in the device tree, one list per device kind. The IDU list also keeps
        /// the indoor unit type, because LoadPointData chooses the historical table from it. Each
        /// list is crossed with the entity list of the same kind, so two ticked ODU addresses and
        /// three ticked ODU parameters give six series.
        /// </summary>
        private List<int> sysQueryList = new List<int>();
        private List<int> oduQueryList = new List<int>();
        private List<IduInfo> iduQueryList = new List<IduInfo>();
        private List<int> msQueryList = new List<int>();
        private List<int> cdQueryList = new List<int>();
        /// <summary>
        /// Parameters ticked in the property panel, one list per device kind.
        /// ChartProperty_CheckedChange adds and removes entries, parameterRefreshEvent prunes
        /// entries the reloaded panels no longer offer, Unload clears all nine, and RefreshData
        /// enumerates them from its background task. The VAR, EXP and two Modbus lists need no tree
        /// address; they are polled with address 0.
        /// </summary>
        private List<ChartPropertyEntity> sysChartPropertyEntity = new List<ChartPropertyEntity>();
        private List<ChartPropertyEntity> iduChartPropertyEntity = new List<ChartPropertyEntity>();
        private List<ChartPropertyEntity> msChartPropertyEntity = new List<ChartPropertyEntity>();
        private List<ChartPropertyEntity> cdChartPropertyEntity = new List<ChartPropertyEntity>();
        private List<ChartPropertyEntity> oduChartPropertyEntity = new List<ChartPropertyEntity>();
        private List<ChartPropertyEntity> varChartPropertyEntity = new List<ChartPropertyEntity>();
        private List<ChartPropertyEntity> expChartPropertyEntity = new List<ChartPropertyEntity>();
        private List<ChartPropertyEntity> mBusChartPropertyEntity = new List<ChartPropertyEntity>();
        private List<ChartPropertyEntity> mBusTcpChartPropertyEntity = new List<ChartPropertyEntity>();
        private DataTable sysHistoricalData = null;
        private DataTable oduHistoricalData = null;
        private DataTable ordinaryIduHistoricalData = null;
        private DataTable fullHeatIduHistoricalData = null;
        private DataTable dx_IduHistoricalData = null;
        private DataTable cx_IduHistoricalData = null;
        private DataTable cx_Humidify_IduHistoricalData = null;
        private DataTable cx_Hydraulic_IduHistoricalData = null;

        /// <summary>
        /// Singleton data-access objects, one per protocol version and table. LoadPointData picks
        /// one from the protocol version, the device kind and, for indoor units, the unit type.
        /// Each query takes the system address as JSON, and the returned table is then narrowed to
        /// one device with DataTable.Select.
        /// </summary>
        dal.ODU_70_0_DAL odu_70_0_DAL = dal.ODU_70_0_DAL.Instance;
        dal.ODU_71_DAL odu_71_DAL = dal.ODU_71_DAL.Instance;
        dal.Ordinary_IDU_20_0_DAL ordinary_IDU_20_0_DAL = dal.Ordinary_IDU_20_0_DAL.Instance;
        dal.FullHeat_IDU_20_0_DAL fullHeat_IDU_20_0_DAL = dal.FullHeat_IDU_20_0_DAL.Instance;
        backend.dal.Middleware.Ms_20_1_DAL ms_20_1_DAL = backend.dal.Middleware.Ms_20_1_DAL.Instance;
        backend.dal.Middleware.CD_20_1_DAL cd_20_1_DAL = backend.dal.Middleware.CD_20_1_DAL.Instance;
        dal.v6.SYS_E0_DAL sYS_E0_DAL = dal.v6.SYS_E0_DAL.Instance;
        dal.v6.ODU_E1_DAL oDU_E1_DAL = dal.v6.ODU_E1_DAL.Instance;
        dal.v6.IDU_D1x_DAL iDU_D1X_DAL = dal.v6.IDU_D1x_DAL.Instance;
        dal.v6.IDU_C1_Other_DAL iDU_C1_Other_DAL = dal.v6.IDU_C1_Other_DAL.Instance;
        dal.v6.IDU_C1_Humidify_DAL iDU_C1_Humidify_DAL = dal.v6.IDU_C1_Humidify_DAL.Instance;
        dal.v6.IDU_C1_Hydraulic_DAL iDU_C1_Hydraulic_DAL = dal.v6.IDU_C1_Hydraulic_DAL.Instance;
        backend.dal.frm.FRM_ODU_C0_FF_DAL frm_ODU_C0_FF_DAL = backend.dal.frm.FRM_ODU_C0_FF_DAL.Instance;
        backend.dal.frm.FRM_IDU_C0_FE_DAL fRM_IDU_C0_FE_DAL = backend.dal.frm.FRM_IDU_C0_FE_DAL.Instance;
        dal.IntermediateVariableConfigDAL intermediateVariableConfigDAL = dal.IntermediateVariableConfigDAL.Instance;

        /// <summary>
        /// Chart collections this class fills itself: series, axes, the legend box, the cursor and
        /// the annotations. They are exposed through the properties at the end of the class. Some
        /// methods read the chart's own ViewXY collections, such as YAxes, Bands and Annotations,
        /// instead of these fields.
        /// </summary>
        private PointLineSeriesCollection pointLineSeriesList = new PointLineSeriesCollection();
        private AxisXCollection axisXList = new AxisXCollection();
        private AxisYCollection axisYList = new AxisYCollection();
        private LegendBoxXYCollection legendBoxesList = new LegendBoxXYCollection();
        private LineSeriesCursorCollection lineSeriesCursorsList = new LineSeriesCursorCollection();
        private AnnotationXYCollection annotationsList = new AnnotationXYCollection();
        private AxisLayout axisLayout = new AxisLayout();
        private SeriesPoint[] points = new SeriesPoint[1];
        /// <summary>
        /// Read once when the control is built; true means historical mode. Only
        /// DispatcherTimer_Tick uses this cached copy, while every other method asks
        /// GetSystemLoadDataTag again, so a mode change after construction reaches those methods
        /// but not the timer.
        /// </summary>
        private bool isSystemLoadDataTag = HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag();
        /// <summary>
        /// Scratch fields for LoadPointData: rows holds the filtered historical rows,
        /// pointLineSeries the series being worked on, _address the device address as text, axisY
        /// the axis for a new series, row the live base-data row and value the number just read.
        /// They are written inside Dispatcher.Invoke lambdas or on the calling thread and read
        /// right after, and none is reset at the start of a call.
        /// </summary>
        private DataRow[] rows = null;
        private PointLineSeriesEx pointLineSeries = null;
        private string _address = string.Empty;
        private AxisY axisY = null;
        private DataRow row = null;
        private double value = 0;
        /// <summary>
        /// Cleared by the first historical load that returns data, right after that load sets the X
        /// range from its first and last timestamps, so series loaded later keep the range of the
        /// first one. Nothing in this file sets it back to true, Unload included.
        /// </summary>
        private bool isSettingTimer = true;

        /// <summary>
        /// With isRefresh true the chart is built at once through Load; with false this constructor
        /// creates no chart objects, timer or refresh tasks. The remaining steps attach the menu,
        /// tree and panel handlers and then load the variable table and the Modbus point lists.
        /// </summary>
        public FormParameterCurve(bool isRefresh = false)
        {
            InitializeComponent();
            // Setting DataContext to this control lets bindings in its markup resolve to the
            // public collection properties at the end of the class.
            this.DataContext = this;

            back.MouseUp += Back_MouseUp;

            if (isRefresh)
            {
                // Load is async void: LoadChart and the start of the tree load run now, and the
                // rest, including starting the background tasks, resumes on the UI thread only
                // after this constructor has returned. That is why the variable table and Modbus
                // point lists loaded at the end of the constructor are in place before RefreshData
                // first runs.
                Load();
            }
            // Loaded fires each time the control enters the visual tree, so the one-time parts of
            // its handler carry their own guard.
            this.Loaded += FormParameterCurve_Loaded;

            // Tree ticks change which devices are polled and, in device layout, which Y axes
            // exist; panel ticks change which parameters are polled and, in parameter layout,
            // which axes exist. A series needs both a ticked device and a ticked parameter of the
            // same kind, except for variables, expansion parameters and Modbus points, which need
            // only the parameter.
            tree.CheckStatus += Tree_CheckStatus;

            chartProperty.CheckedChange += ChartProperty_CheckedChange;
            chartProperty.ColorChange += ChartProperty_ColorChange;

            menuLegendBoxes.Click += LegendBoxesView;
            menuCursor.Click += CursorView;
            menuArea.Click += AreaView;
            menuScrollmode.Click += scrollmode_Click;
            menuSubsection.Click += YAxesStyle;
            // Shows or hides the titles of the axes already on the chart. Axes built later read
            // the same menu item when they are created, so the setting carries over to new axes.
            menuYaxisTitle.Click += (s, e) => {
                if (menuYaxisTitle.IsChecked == true)
                {
                    foreach (AxisY p in _chart.ViewXY.YAxes)
                    {
                        p.Title.Visible = true;
                    }
                }
                else
                {
                    foreach (AxisY p in _chart.ViewXY.YAxes)
                    {
                        p.Title.Visible = false;
                    }
                }
            };
            //扩展
            menuExtend.Click += (s, e) => {
                // While the menu item is checked both side panels are forced closed. When it is
                // unchecked each call toggles its panel, so a closed panel reopens and an open one
                // closes.
                Sp1_MouseDown(menuExtend.IsChecked.ToBool());
                Sp2_MouseDown(menuExtend.IsChecked.ToBool());
            };
            // Every layout switch first clears all series, axes and selections through
            // Unload(false), because the three layouts tag their Y axes differently and
            // LoadPointData looks axes up by those tags. Parameters therefore have to be ticked
            // again after a switch before curves come back.
            menuType.SelectionChanged += (s, e) => {
                try
                {
                    Unload(false);
                    //蛇形布局
                    if (menuType.SelectedIndex == 2)//蛇形
                    {
                        menuType_num.Visibility = Visibility.Visible;
                        int count;
                        // An unparsable count falls back to 6 and is written into the box, but
                        // unlike MenuType_num_PreviewKeyUp this path neither saves the count to
                        // the settings table nor updates SystemInfo.
                        if (!int.TryParse(menuType_num.Text, out count))
                        {
                            count = 6;
                            menuType_num.Text = "6";
                        }

                        // CreateDefaultAxisY only builds axes while snake mode (index 2) is
                        // selected.
                        _chart.BeginUpdate();

                        CreateDefaultAxisY(count);

                        _chart.EndUpdate();
                    }
                    else
                    {
                        menuType_num.Visibility = Visibility.Collapsed;
                        // Leaving snake mode does not rebuild axes. Later selections create their
                        // own axes through CreateYaxis.
                        axisLayout.YAxesLayout = YAxesLayout.Stacked;
                    }

                }
                catch (Exception ex)
                {
                    log.Error(new Exception(ex.Message, ex));
                }
            };

            menuType_num.PreviewKeyUp += MenuType_num_PreviewKeyUp;

            menuYAutoRange.Click += MenuYAutoRange_Click;
            // The splitters pass no argument, so the default false never forces a collapse and
            // each click simply toggles its panel and shifts the chart margins to match.
            sp1.PreviewMouseDown += (s, e) => {
                Sp1_MouseDown();
            };
            sp2.PreviewMouseDown += (s, e) => {
                Sp2_MouseDown();
            };

            // Loaded once here. In live mode every variable parameter reads its own column from
            // the first row of this table, so all variables share that single row.
            varTalbe = handler.IntermediateVariableHandler.Instance.GetIntermediateVariableDatas();

            modbusDevicePoints = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetModbusDevicePoints();
            modbusTcpDevicePoints = handler.ModbusTcpMonitorDeviceHandler.Instance.GetModbusTcpDevicePoints();
        }

        /// <summary>
        /// Y轴范围自动调整
        /// </summary>
        private void MenuYAutoRange_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                foreach (PointLineSeriesEx lineSeries in pointLineSeriesList)
                {
                    // Axes are matched by comparing the axis tag with the series YAxis number.
                    // Only snake-mode axes use numeric tags.
                    AxisY axisY = axisYList.FirstOrDefault(w => w.Tag.Equals(lineSeries.YAxis));
                    if (axisY != null)
                    {
                        // The minimum ignores points at X = 0, while the maximum includes every
                        // point. An empty series makes Min throw, the exception is logged, and the
                        // remaining series are skipped.
                        double min = lineSeries.Points.Where(w => w.X > 0).Min(m => m.Y);
                        double max = lineSeries.Points.Max(m => m.Y);
                        double newMin = axisY.Minimum;
                        double newMax = axisY.Maximum;
                        // The range is only ever widened, never narrowed, and gets a 10% margin.
                        // For example, a current range of 0..100 with data 20..120 becomes 0..132.
                        if (axisY.Minimum >= min)
                        {
                            // Math.Abs keeps the margin pointing outward for negative data: a
                            // minimum of -50 gives -55, not -45, and a maximum of -10 gives -9.
                            newMin = min - Math.Abs(min * 0.1);
                        }
                        if (axisY.Maximum <= max)
                        {
                            newMax = max + Math.Abs(max * 0.1);
                        }
                        axisY.SetRange(newMin, newMax);
                    }
                }
            }
            catch (Exception ee)
            {
                log.Error(ee.StackTrace);
            }
        }

        /// <summary>
        /// Runs on key release in the segment count box and acts only on Enter. A changed count
        /// rebuilds the snake axes and is then stored both in the settings table and in SystemInfo,
        /// which LoadChart reads to fill the box and build axes next time. Outside snake layout the
        /// count is still saved, but Unload clears the chart and CreateDefaultAxisY builds nothing.
        /// </summary>
        private void MenuType_num_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Return))
                {
                    // Any non-digit restores the stored subsection count and does not apply it.
                    if (Regex.IsMatch(menuType_num.Text, @"\D"))
                    {
                        menuType_num.Text = SystemInfo.Instance.CurveSubsection.ToString();
                        return;
                    }
                    int count;
                    // The digit check lets an empty box and an over-long number through, and
                    // TryParse then fails on both, so "" and "99999999999" both become 6. A count
                    // of 0 passes both checks; CreateDefaultAxisY then adds no axes, and 0 is
                    // still saved.
                    if (!int.TryParse(menuType_num.Text.Trim(), out count))
                    {
                        count = 6;
                        menuType_num.Text = "6";
                    }

                    // An unchanged count is skipped, so the chart is not rebuilt and the setting
                    // is not saved again.
                    if (SystemInfo.Instance.CurveSubsection == count)
                    {
                        return;
                    }

                    // Rebuilding the axes clears every series and selection first. false keeps the
                    // background refresh tasks running.
                    Unload(false);

                    _chart.BeginUpdate();

                    CreateDefaultAxisY(count);

                    _chart.EndUpdate();

                    // The table is written before SystemInfo changes. If that write throws, the
                    // catch leaves SystemInfo at the old count while the chart already shows the
                    // new one, so pressing Enter again rebuilds and retries the save.
                    dal.SystemSetting_DAL.Instance.SetCurveSubsection(count);
                    SystemInfo.Instance.CurveSubsection = count;
                }
            }
            catch (Exception ee)
            {
                log.Error(ee.StackTrace);
            }
        }

        /// <summary>
        /// X of the most recent plotted point, in X axis units. Historical loads leave it at the
        /// timestamp of the last record they plotted, and in live mode the timer overwrites it with
        /// the current time on every tick.
        /// </summary>
        private double _previoustX = 0;

        /// <summary>
        /// Live mode only. Each tick appends the latest ValueNum of every series at the current
        /// time and scrolls the X axis to that time. In historical mode nothing is appended.
        /// </summary>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (!isSystemLoadDataTag)
                {
                    // DateTimeToAxisValue converts the wall clock into this axis's units, so each
                    // point's X is the moment the tick ran, not the moment RefreshData read the
                    // value.
                    this._previoustX = _chart.ViewXY.XAxes[0].DateTimeToAxisValue(DateTime.Now);
                }

                //遍历添加数据
                foreach (PointLineSeriesEx pointLineSeries in pointLineSeriesList)
                {
                    if (isSystemLoadDataTag)
                    {
                        break;
                    }

                    // A single shared one-element array is reused for every series. AddPoints
                    // copies the points in, so reusing it is sound.
                    points[0].X = this._previoustX;
                    // ValueNum holds whatever LoadPointData stored last. When no newer reading has
                    // arrived since the previous tick, the same value is appended again, so the
                    // curve draws a flat step rather than a gap.
                    points[0].Y = pointLineSeries.ValueNum;
                    pointLineSeries.AddPoints(points, false);

                    // While the cursor or area band owns the series titles, the live value must
                    // not overwrite the statistics shown there.
                    if (menuCursor.IsChecked == false && menuArea.IsChecked == false)
                    {
                        // T1 is the device and parameter label built in CreatePointLineSeries and
                        // ValueString already carries the unit, so a series labelled "ODU-2:Temp"
                        // reading 25 with unit "A" shows "ODU-2:Temp：25A".
                        pointLineSeries.Title.Text = string.Format("{0}：{1}", pointLineSeries.T1, pointLineSeries.ValueString);
                    }

                    if (menuMarker.IsChecked == true)
                    {
                        // A marker is added for each tick that is out of range, so a long
                        // excursion adds one marker per second.
                        if (pointLineSeries.ValueNum < pointLineSeries.MinValue || pointLineSeries.ValueNum > pointLineSeries.MaxValue)
                        {
                            // AddMarker receives the same X as the point just appended, so the
                            // marker sits on that sample.
                            AddMarker(pointLineSeries, _previoustX);
                        }
                    }

                    // This is inside the loop, so with no series the axis does not scroll at all.
                    axisXList[0].ScrollPosition = this._previoustX;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Runs on every Loaded. It attaches the refresh handler only the first time, then, for the
        /// Modbus protocol version, closes the device tree and opens the intermediate-variable or
        /// Modbus panel, and finally shows or hides the Ms and ChoppingDevice panels from the
        /// online lists at that moment.
        /// </summary>
        private void FormParameterCurve_Loaded(object sender, RoutedEventArgs e)
        {
            if (parameterRefreshEvent == null)
            {
                // The handler is subscribed only once, even though Loaded fires on every re-entry
                // to the page.
                parameterRefreshEvent += () =>
                {
                    try
                    {
                        // This reloads the parameter panels, then re-ticks entries that are still
                        // offered and unselects those that no longer exist.
                        chartProperty.LoadView();

                        bool exist; //集合中属性值是否存在在新数据中
                        // With three entries i runs 1, 2, 3 and reads indexes 2, 1 and 0, so
                        // removing the entry just read never shifts an index still to be visited.
                        // The same pattern repeats for each of the lists below.
                        int count = sysChartPropertyEntity.Count;
                        // The loop walks backwards because ChartProperty_CheckedChange(false, ...)
                        // removes from the list being walked.
                        for (int i = 1; i <= count; i++)
                        {
                            exist = false;
                            foreach (ChartPropertyItem chartPropertyItem in chartProperty.sys_panel.Children)
                            {
                                if (chartPropertyItem.Value.Equals(sysChartPropertyEntity[count - i].Value))
                                {
                                    exist = true;
                                    chartPropertyItem.IsCheckStatus = true;
                                    break;
                                }
                            }
                            if (!exist)
                            {
                                // Passing false takes the same path as a user untick: the entity
                                // leaves its list, its parameter-layout axis is removed, and every
                                // series with that field is disposed.
                                ChartProperty_CheckedChange(false, sysChartPropertyEntity[count - i]);
                            }
                        }

                        count = oduChartPropertyEntity.Count;
                        for (int i = 1; i <= count; i++)
                        {
                            exist = false;
                            foreach (ChartPropertyItem chartPropertyItem in chartProperty.odu_panel.Children)
                            {
                                if (chartPropertyItem.Value.Equals(oduChartPropertyEntity[count - i].Value))
                                {
                                    exist = true;
                                    chartPropertyItem.IsCheckStatus = true;
                                    break;
                                }
                            }
                            if (!exist)
                            {
                                ChartProperty_CheckedChange(false, oduChartPropertyEntity[count - i]);
                            }
                        }

                        count = iduChartPropertyEntity.Count;
                        for (int i = 1; i <= count; i++)
                        {
                            exist = false;
                            foreach (ChartPropertyItem chartPropertyItem in chartProperty.idu_panel.Children)
                            {
                                if (chartPropertyItem.Value.Equals(iduChartPropertyEntity[count - i].Value))
                                {
                                    exist = true;
                                    chartPropertyItem.IsCheckStatus = true;
                                    break;
                                }
                            }
                            if (!exist)
                            {
                                ChartProperty_CheckedChange(false, iduChartPropertyEntity[count - i]);
                            }
                        }

                        count = msChartPropertyEntity.Count;
                        for (int i = 1; i <= count; i++)
                        {
                            exist = false;
                            foreach (ChartPropertyItem chartPropertyItem in chartProperty.ms_panel.Children)
                            {
                                if (chartPropertyItem.Value.Equals(msChartPropertyEntity[count - i].Value))
                                {
                                    exist = true;
                                    chartPropertyItem.IsCheckStatus = true;
                                    break;
                                }
                            }
                            if (!exist)
                            {
                                ChartProperty_CheckedChange(false, msChartPropertyEntity[count - i]);
                            }
                        }

                        count = cdChartPropertyEntity.Count;
                        for (int i = 1; i <= count; i++)
                        {
                            exist = false;
                            // CD entries are looked up in ms_panel.
                            foreach (ChartPropertyItem chartPropertyItem in chartProperty.ms_panel.Children)
                            {
                                if (chartPropertyItem.Value.Equals(cdChartPropertyEntity[count - i].Value))
                                {
                                    exist = true;
                                    chartPropertyItem.IsCheckStatus = true;
                                    break;
                                }
                            }
                            if (!exist)
                            {
                                ChartProperty_CheckedChange(false, cdChartPropertyEntity[count - i]);
                            }
                        }

                        count = varChartPropertyEntity.Count;
                        for (int i = 1; i <= count; i++)
                        {
                            exist = false;
                            foreach (ChartPropertyItem chartPropertyItem in chartProperty.var_panel.Children)
                            {
                                if (chartPropertyItem.Value.Equals(varChartPropertyEntity[count - i].Value))
                                {
                                    exist = true;
                                    chartPropertyItem.IsCheckStatus = true;
                                    break;
                                }
                            }
                            if (!exist)
                            {
                                ChartProperty_CheckedChange(false, varChartPropertyEntity[count - i]);
                            }
                        }

                        count = expChartPropertyEntity.Count;
                        for (int i = 1; i <= count; i++)
                        {
                            exist = false;
                            // EXP entries are looked up in var_panel.
                            foreach (ChartPropertyItem chartPropertyItem in chartProperty.var_panel.Children)
                            {
                                if (chartPropertyItem.Value.Equals(expChartPropertyEntity[count - i].Value))
                                {
                                    exist = true;
                                    chartPropertyItem.IsCheckStatus = true;
                                    break;
                                }
                            }
                            if (!exist)
                            {
                                ChartProperty_CheckedChange(false, expChartPropertyEntity[count - i]);
                            }
                        }

                        count = mBusChartPropertyEntity.Count;
                        for (int i = 1; i <= count; i++)
                        {
                            exist = false;
                            foreach (ChartPropertyItem chartPropertyItem in chartProperty.mBus_panel.Children)
                            {
                                if (chartPropertyItem.Value.Equals(mBusChartPropertyEntity[count - i].Value))
                                {
                                    exist = true;
                                    chartPropertyItem.IsCheckStatus = true;
                                    break;
                                }
                            }
                            if (!exist)
                            {
                                ChartProperty_CheckedChange(false, mBusChartPropertyEntity[count - i]);
                            }
                        }

                        count = mBusTcpChartPropertyEntity.Count;
                        for (int i = 1; i <= count; i++)
                        {
                            exist = false;
                            foreach (ChartPropertyItem chartPropertyItem in chartProperty.mBus_tcp_panel.Children)
                            {
                                if (chartPropertyItem.Value.Equals(mBusTcpChartPropertyEntity[count - i].Value))
                                {
                                    exist = true;
                                    chartPropertyItem.IsCheckStatus = true;
                                    break;
                                }
                            }
                            if (!exist)
                            {
                                ChartProperty_CheckedChange(false, mBusTcpChartPropertyEntity[count - i]);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                };
            }

            if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
            {
                // Under V10 the device tree is forced closed, and the intermediate-variable panel
                // opens first.
                Sp1_MouseDown(true);
                chartProperty.Var_header_MouseUp(null, null);
            }

            // A Modbus RTU panel takes priority over Modbus TCP when both have points.
            if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus && backend.dal.modbus.ModbusPointDataDAL.Instance.IsExistModbusPoint(HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag()))
            {
                Sp1_MouseDown(true);
                chartProperty.MBus_header_MouseUp(null, null);

            }
            else if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus && modbus.ModbusTcpPointDataDAL.Instance.IsExistModbusPoint(HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag()))
            {
                Sp1_MouseDown(true);
                chartProperty.MBus_tcp_header_MouseUp(null, null);
            }

            // Panel visibility is set here on each Loaded from the online lists at that moment;
            // nothing else in this file changes it while the page stays open.
            if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical().Count > 0)
            {
                chartProperty.MiddlewareIsVisible(DeviceTypeEnum.Ms, true);
            }
            else
            {
                chartProperty.MiddlewareIsVisible(DeviceTypeEnum.Ms, false);
            }

            if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetCDOnLineLists_Practical().Count > 0)
            {
                chartProperty.MiddlewareIsVisible(DeviceTypeEnum.ChoppingDevice, true);
            }
            else
            {
                chartProperty.MiddlewareIsVisible(DeviceTypeEnum.ChoppingDevice, false);
            }
        }

        #region 系统设备 及 历史数据查看

        /// <summary>
        /// 隐藏性能参数面板
        /// </summary>
        private void Sp2_MouseDown(bool visible = false)
        {
            // visible == true forces the panel to collapse, regardless of its current state.
            if (property.Visibility == Visibility.Visible || visible)
            {
                property.Visibility = Visibility.Collapsed;
                // The splitter's right margin tracks the property panel: 225 while the panel is
                // open, so the splitter sits at the panel's left edge, and 5 while it is closed.
                sp2.Margin = new Thickness(0, 0, 5, 0);
                if (tree.Visibility == Visibility.Visible)
                {
                    // The chart margins follow the side-panel widths: 160 = tree 151 + splitter 9,
                    // and 233 = property 225 + splitter 8. Under V10 the left margin is 0 because
                    // the tree is never shown.
                    _chart.Margin = new Thickness(160, 0, 13, 0);
                }
                else
                {
                    _chart.Margin = new Thickness(9, 0, 13, 0);
                    if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                    {
                        _chart.Margin = new Thickness(0, 0, 13, 0);
                    }
                }
                sp2_img.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.shrink_left);
            }
            else
            {
                property.Visibility = Visibility.Visible;
                sp2.Margin = new Thickness(0, 0, 225, 0);
                if (tree.Visibility == Visibility.Visible)
                {
                    _chart.Margin = new Thickness(160, 0, 233, 0);
                }
                else
                {
                    _chart.Margin = new Thickness(9, 0, 233, 0);
                    if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                    {
                        _chart.Margin = new Thickness(0, 0, 233, 0);
                    }
                }
                sp2_img.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.shrink_right);
            }
        }
        /// <summary>
        /// 隐藏设备列表面板
        /// </summary>
        private void Sp1_MouseDown(bool visible = false)
        {
            // visible == true forces the tree to collapse, regardless of its current state.
            if (tree.Visibility == Visibility.Visible || visible)
            {
                tree.Visibility = Visibility.Collapsed;
                // The tree splitter moves to the left edge while the tree is closed and to 151,
                // the tree's width, while it is open, as set in the other branch.
                sp1.Margin = new Thickness(0, 0, 0, 0);
                if (property.Visibility == Visibility.Visible)
                {
                    _chart.Margin = new Thickness(9, 0, 233, 0);
                    if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                    {
                        _chart.Margin = new Thickness(0, 0, 233, 0);
                    }
                }
                else
                {
                    _chart.Margin = new Thickness(9, 0, 4, 0);
                    if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                    {
                        _chart.Margin = new Thickness(0, 0, 4, 0);
                    }
                }
                sp1_img.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.shrink_right);
            }
            else
            {
                tree.Visibility = Visibility.Visible;
                sp1.Margin = new Thickness(151, 0, 0, 0);
                if (property.Visibility == Visibility.Visible)
                {
                    _chart.Margin = new Thickness(160, 0, 233, 0);
                    if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                    {
                        _chart.Margin = new Thickness(0, 0, 233, 0);
                    }
                }
                else
                {
                    _chart.Margin = new Thickness(160, 0, 4, 0);
                    if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                    {
                        _chart.Margin = new Thickness(0, 0, 4, 0);
                    }
                }
                sp1_img.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.shrink_left);
            }
            // Under V10 the tree and its splitter are always hidden, whatever the branch above
            // decided.
            if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
            {
                tree.Visibility = Visibility.Collapsed;
                sp1_img.Visibility = Visibility.Collapsed;
                sp1.Visibility = Visibility.Collapsed;
            }
        }


        #endregion

        #region Y轴样式
        /// <summary>
        /// CreateDefaultAxisY calls this handler with null arguments right after building segments,
        /// so the new segments get the layout the menu asks for; the handler therefore reads only
        /// menu state and never sender or e. Unchecked gives the Layered layout, where every Y axis
        /// spans the full plot height.
        /// </summary>
        private void YAxesStyle(object sender, RoutedEventArgs e)
        {
            try
            {
                // Segmented layout is only used in snake mode. The other modes stack their axes.
                if (menuSubsection.IsChecked == true && !menuType.SelectedIndex.Equals(2))
                {
                    axisLayout.YAxesLayout = YAxesLayout.Stacked;
                }
                if (menuSubsection.IsChecked == true && menuType.SelectedIndex.Equals(2))
                {
                    axisLayout.YAxesLayout = YAxesLayout.Segmented;
                }
                if (menuSubsection.IsChecked == false)
                {
                    axisLayout.YAxesLayout = YAxesLayout.Layered;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        #endregion

        #region 区域
        /// <summary>
        /// Toggles the area-selection band. While it exists, dragging it overwrites each series
        /// title with the minimum, maximum and average of the points inside it, and the live tick
        /// leaves titles alone because it checks the area menu item.
        /// </summary>
        private void AreaView(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_chart.ViewXY.YAxes.Count == 0)
                {
                    return;
                }
                // The presence of a band is the on/off state of area selection. The band starts
                // over the middle third of the visible X range.
                if (_chart.ViewXY.Bands.Count == 0)
                {
                    bandRegionSelect = new Band(_chart.ViewXY, _chart.ViewXY.XAxes[0], _chart.ViewXY.YAxes[0]);
                    //Band Behind 设为 True | 此时Annotation 将出现在band的上面
                    bandRegionSelect.Behind = true;
                    // Binding to the X axis makes ValueBegin and ValueEnd X axis values, so the
                    // band spans the full plot height and is dragged along time.
                    bandRegionSelect.Binding = AxisBinding.XAxis;
                    bandRegionSelect.BorderWidth = 2;
                    bandRegionSelect.BorderColor = System.Windows.Media.Colors.White;
                    bandRegionSelect.Highlight = Highlight.None;
                    bandRegionSelect.ShowInLegendBox = false;
                    bandRegionSelect.Title.Visible = true;
                    bandRegionSelect.Title.Text = "";
                    bandRegionSelect.Title.Color = System.Windows.Media.Colors.White;
                    bandRegionSelect.Title.AutoPlacement = false;
                    // For example, an axis range of 0..3600 gives a band from 1200 to 2400.
                    double xWid = _chart.ViewXY.XAxes[0].Maximum - _chart.ViewXY.XAxes[0].Minimum;
                    bandRegionSelect.ValueBegin = _chart.ViewXY.XAxes[0].Minimum + xWid / 3.0;
                    bandRegionSelect.ValueEnd = _chart.ViewXY.XAxes[0].Minimum + xWid / 3.0 * 2.0;

                    // The handler recomputes statistics and moves the two date labels each time
                    // the band is moved or resized.
                    bandRegionSelect.ValuesChanged += m_bandRegionSelect_ValuesChanged;
                    _chart.ViewXY.Bands.Add(bandRegionSelect);
                }
                else
                {
                    // Removing the band leaves each series title showing its last statistics until
                    // the live tick rewrites it, which it does again once both the area and cursor
                    // menu items are unchecked.
                    _chart.ViewXY.Bands[0].ValuesChanged -= m_bandRegionSelect_ValuesChanged;
                    _chart.ViewXY.Bands.Clear();
                    // Annotations 1 and 2 are the band's begin and end labels, and 0 is the cursor
                    // label. This needs CreateAnnotation to have run, otherwise indexing throws.
                    _chart.ViewXY.Annotations[1].Visible = false;
                    _chart.ViewXY.Annotations[2].Visible = false;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        #endregion

        #region 游标
        /// <summary>
        /// Shows or hides the single cursor built in LoadChart and moves it to the middle of the
        /// visible range. Cursor moves raise PositionChanged, whose handler writes each series'
        /// value at the cursor into its title, and while the cursor menu item is checked the live
        /// tick stops overwriting those titles.
        /// </summary>
        private void CursorView(object sender, RoutedEventArgs e)
        {
            try
            {
                //初始化单条记录游标
                _chart.ViewXY.LineSeriesCursors[0].Visible = !_chart.ViewXY.LineSeriesCursors[0].Visible;
                // The cursor is placed at the middle of the current X range each time it is
                // toggled.
                _chart.ViewXY.LineSeriesCursors[0].ValueAtXAxis = (_chart.ViewXY.XAxes[0].Maximum - _chart.ViewXY.XAxes[0].Minimum) / 2 + _chart.ViewXY.XAxes[0].Minimum;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        #endregion

        #region 图例
        private void LegendBoxesView(object sender, RoutedEventArgs e)
        {
            try
            {
                // The legend visibility is toggled instead of set from the checkbox, so the two
                // stay in step only while every change comes through this handler.
                legendBoxesList[0].Visible = !legendBoxesList[0].Visible;
                if (menuLegendBoxes.IsChecked.Value)
                {
                    // Turning the legend on also returns it to the bottom right corner and clears
                    // any offset it had, while turning it off leaves position and offset as they
                    // were.
                    legendBoxesList[0].Position = LegendBoxPositionXY.RightBottom;
                    legendBoxesList[0].Offset = new PointIntXY(0, 0);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        #endregion


        /// <summary>
        /// Recolours every series whose field equals the changed parameter, on all ticked devices
        /// at once, including lines that CreatePointLineSeries had given a random colour because
        /// another device already showed the same field.
        /// </summary>
        private void ChartProperty_ColorChange(bool isCheck, ChartPropertyEntity propertyEntity)
        {
            foreach (var series in pointLineSeriesList)
            {
                // Series are matched by their exact field name.
                if (propertyEntity.Value.Equals(((PointLineSeriesEx)series).Fields))
                {
                    series.LineStyle.Color = propertyEntity.Colors.Color;
                }
            }
        }

        /// <summary>
        /// Applies a tick or untick from the property panel. A tick stores the entity in the list
        /// for its device kind, adds a Y axis in parameter layout and, in historical mode, loads
        /// history at once; an untick removes the entity and disposes its series and, in parameter
        /// layout, its axis.
        /// </summary>
        private void ChartProperty_CheckedChange(bool isCheck, ChartPropertyEntity propertyEntity)
        {
            try
            {
                // This lock is not the one RefreshData takes (lock(this)), so it does not exclude
                // the background refresh.
                lock (parameterLock)
                {
                    //选中
                    if (isCheck)
                    {
                        // Nothing here checks for duplicates, so an entity ticked twice is stored
                        // twice and polled twice, although LoadPointData finds the existing series
                        // by its tag and draws no second line. A DeviceType without a case is not
                        // stored but still reaches CreateYaxis and LoadHistoricalData.
                        switch (propertyEntity.DeviceType)
                        {
                            case DeviceTypeEnum.ODU:
                                oduChartPropertyEntity.Add(propertyEntity);
                                break;
                            case DeviceTypeEnum.IDU:
                                iduChartPropertyEntity.Add(propertyEntity);
                                break;
                            case DeviceTypeEnum.Ms:
                                msChartPropertyEntity.Add(propertyEntity);
                                break;
                            case DeviceTypeEnum.ChoppingDevice:
                                cdChartPropertyEntity.Add(propertyEntity);
                                break;
                            case DeviceTypeEnum.SYS:
                                sysChartPropertyEntity.Add(propertyEntity);
                                break;
                            case DeviceTypeEnum.VAR:
                                varChartPropertyEntity.Add(propertyEntity);
                                break;
                            case DeviceTypeEnum.EXP:
                                expChartPropertyEntity.Add(propertyEntity);
                                break;
                            case DeviceTypeEnum.Modbus://MODBUS设备
                                mBusChartPropertyEntity.Add(propertyEntity);
                                break;
                            case DeviceTypeEnum.Modbus_TCP://MODBUSTCP
                                mBusTcpChartPropertyEntity.Add(propertyEntity);
                                break;
                        }

                        // Per-parameter axes exist only in parameter mode. Device mode creates its
                        // axes per device, and snake mode uses fixed segments.
                        if (menuType.SelectedIndex.Equals(0))
                        {
                            CreateYaxis(propertyEntity);
                        }

                        // In live mode LoadHistoricalData does nothing, and the RefreshData loop
                        // picks up the new entity instead.
                        LoadHistoricalData();
                    }
                    else  //取消选中
                    {
                        switch (propertyEntity.DeviceType)
                        {
                            case DeviceTypeEnum.ODU:
                                // First() throws if the entity was never added. The exception is
                                // logged and the series is left in place.
                                oduChartPropertyEntity.Remove(oduChartPropertyEntity.Where(w => w.Value.Equals(propertyEntity.Value)).First());
                                break;
                            case DeviceTypeEnum.IDU:
                                iduChartPropertyEntity.Remove(iduChartPropertyEntity.Where(w => w.Value.Equals(propertyEntity.Value)).First());
                                break;
                            case DeviceTypeEnum.Ms:
                                msChartPropertyEntity.Remove(msChartPropertyEntity.Where(w => w.Value.Equals(propertyEntity.Value)).First());
                                break;
                            case DeviceTypeEnum.ChoppingDevice:
                                cdChartPropertyEntity.Remove(cdChartPropertyEntity.Where(w => w.Value.Equals(propertyEntity.Value)).First());
                                break;
                            case DeviceTypeEnum.SYS:
                                sysChartPropertyEntity.Remove(sysChartPropertyEntity.Where(w => w.Value.Equals(propertyEntity.Value)).First());
                                break;
                            case DeviceTypeEnum.VAR:
                                varChartPropertyEntity.Remove(varChartPropertyEntity.Where(w => w.Value.Equals(propertyEntity.Value)).First());
                                break;
                            case DeviceTypeEnum.EXP:
                                expChartPropertyEntity.Remove(expChartPropertyEntity.Where(w => w.Value.Equals(propertyEntity.Value)).First());
                                break;
                            case DeviceTypeEnum.Modbus://MODBUS设备
                                mBusChartPropertyEntity.Remove(mBusChartPropertyEntity.Where(w => w.Value.Equals(propertyEntity.Value)).First());
                                break;
                            case DeviceTypeEnum.Modbus_TCP://MODBUS_TCP
                                mBusTcpChartPropertyEntity.Remove(mBusTcpChartPropertyEntity.Where(w => w.Value.Equals(propertyEntity.Value)).First());
                                break;
                        }

                        if (menuType.SelectedIndex.Equals(0))
                        {
                            // RemoveYaxis also disposes series bound to this field, so in
                            // parameter layout the query below usually finds nothing left; in
                            // device and snake layouts it is what removes the lines. Either way
                            // the series for this field go on every ticked device at once.
                            RemoveYaxis(propertyEntity.Value);
                        }

                        // Series are matched by their exact field name.
                        var series = pointLineSeriesList.Where(x => propertyEntity.Value.Equals(((PointLineSeriesEx)x).Fields)).ToList();
                        foreach (var serie in series)
                        {
                            pointLineSeriesList.Remove(serie);
                            serie.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.StackTrace);
                log.Error(ex);
            }
        }

        /// <summary>
        /// The entity is a ChartPropertyEntity in parameter mode, or a JSON string {"Value": "..."}
        /// in device mode.
        /// </summary>
        private void CreateYaxis<T>(T entity)
        {
            // Each caller checks the layout first: ChartProperty_CheckedChange calls it only in
            // parameter layout with a ChartPropertyEntity, and Tree_CheckStatus only in device
            // layout with a JSON string, which is why the branches below can assume the matching
            // argument shape.
            try
            {
                _chart.BeginUpdate();

                AxisY axisY = new AxisY(_chart.ViewXY);
                if (menuType.SelectedIndex.Equals(0))
                {
                    // The as casts give null when a parameter-layout call passes anything other
                    // than a ChartPropertyEntity; the resulting NullReferenceException is logged
                    // by the catch and no axis is added.
                    axisY.Title.Text = (entity as ChartPropertyEntity).Name;
                    axisY.Tag = (entity as ChartPropertyEntity).Value;
                    // The parameter's own MinValue and MaxValue become the axis range. They are
                    // the same limits the live tick compares against when placing markers, so a
                    // value that raises a marker is drawn outside the visible range until the axis
                    // is changed.
                    axisY.SetRange((entity as ChartPropertyEntity).MinValue, (entity as ChartPropertyEntity).MaxValue);
                }
                if (menuType.SelectedIndex.Equals(1))
                {
                    // ToString on the JSON string returns the string itself, which
                    // JsonUtil.ToJObject parses. The title and tag become a value such as "ODU-2",
                    // the same form LoadPointData builds from the device kind and address.
                    var j = JsonUtil.ToJObject(entity.ToString());
                    axisY.Title.Text = j["Value"].ToString();
                    axisY.Tag = j["Value"].ToString();
                    // Device axes have a fixed range of 0..500, because they mix parameters of
                    // different units.
                    axisY.SetRange(0, 500);
                }
                axisY.Title.Angle = 90; //偏转角度

                axisY.Title.Font = new WpfFont("Segoe UI", 13, false, false);
                axisY.AutoFormatLabels = true;
                axisY.AutoDivSpacing = true;
                axisY.AutoDivSeparationPercent = 5;
                //隐藏网格和标尺
                axisY.MajorGrid.Visible = false;
                axisY.MinorGrid.Visible = false;
                if (menuYaxisTitle.IsChecked == true)
                {
                    axisY.Title.Visible = true;
                }
                else
                {
                    axisY.Title.Visible = false;
                }
                ////Y轴双击事件
                axisY.MouseDoubleClick += AxisY_MouseDoubleClick;
                axisYList.Add(axisY);

                // Annotations are rebuilt against the first Y axis every time an axis is added.
                CreateAnnotation();

                _chart.EndUpdate();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        //Y轴双击事件
        private void AxisY_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Opens a dialog prefilled with the axis range and its segment height, then applies
            // the new range and shares the remaining height evenly among the other segments.
            try
            {
                AxisY axisY = (AxisY)sender;
                _chart.BeginUpdate();

                FormParameterCurveInput google = new FormParameterCurveInput(menuType.SelectedIndex);
                // This is only meaningful with segmented layout, because it indexes
                // axisLayout.Segments.
                int segmentIndex = axisY.SegmentIndex;//当前范围所占高度比例

                google.txt_min.Text = axisY.Minimum.ToString();
                google.txt_max.Text = axisY.Maximum.ToString();
                google.txt_area1.Text = axisLayout.Segments[segmentIndex].Height.ToString();

                if (google.ShowDialog() == true)
                {
                    double a = Convert.ToDouble(google.txt_min.Text);
                    double b = Convert.ToDouble(google.txt_max.Text);
                    axisY.SetRange(a, b);
                    //修改当前坐标轴布局的值
                    axisLayout.Segments[segmentIndex].Height = Convert.ToDouble(google.txt_area1.Text);
                    //剩余高度给各个坐标分
                    double count = (100 - Convert.ToDouble(google.txt_area1.Text)) / (axisLayout.Segments.Count - 1);
                    //修改剩余坐标的高度比重
                    for (int i = 0; i < axisLayout.Segments.Count; i++)
                    {
                        if (!i.Equals(segmentIndex))
                        {
                            // For example, with four segments and a new height of 40, the other
                            // three each get (100 - 40) / 3 = 20. With a single segment the
                            // division is by zero, which in double arithmetic yields infinity or
                            // NaN rather than an exception, and no other segment receives it.
                            axisLayout.Segments[i].Height = count;
                        }
                    }
                }
                _chart.EndUpdate();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                _chart.EndUpdate();
            }
        }

        /// <summary>
        /// Removes the axis whose tag equals value, together with series whose label starts with
        /// value and a colon or whose field equals value. The two tests let one helper serve
        /// device-layout tags such as "ODU-2" and parameter-layout field names.
        /// </summary>
        private void RemoveYaxis(string value)
        {
            try
            {
                // Removing from YAxes while enumerating it throws after the first match. The catch
                // logs it, so only the first matching axis is removed.
                foreach (AxisY axisY in _chart.ViewXY.YAxes)
                {
                    // Tags are compared as text, so snake axes with integer tags compare as "1",
                    // "2" and so on.
                    if (axisY.Tag.ToString().Equals(value))
                    {
                        _chart.BeginUpdate();
                        _chart.ViewXY.YAxes.Remove(axisY);

                        // A device tag such as "ODU-2" matches labels beginning "ODU-2:", and a
                        // field such as "Temp" matches series whose Fields is "Temp". Each match
                        // gets its own BeginUpdate and EndUpdate pair.
                        var series = pointLineSeriesList.Where(x => ((PointLineSeriesEx)x).T1.StartsWith(value + ":") || value.Equals(((PointLineSeriesEx)x).Fields)).ToList();
                        foreach (var serie in series)
                        {
                            pointLineSeriesList.Remove(serie);
                            serie.Dispose();
                        }
                        _chart.EndUpdate();
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Applies a tick or untick from the device tree. A tick adds the address to the list for
        /// its kind, opens that kind's parameter panel and, in device layout, adds an axis tagged
        /// "&lt;kind&gt;-&lt;address&gt;"; an untick removes the address and disposes that device's
        /// series, and in device layout its axis.
        /// </summary>
        private void Tree_CheckStatus(DeviceTypeEnum deviceType, int address, bool check, IduTypeEnum? iduType)
        {
            // "<DeviceType>-<address>", for example "ODU-2", is the device-mode axis tag.
            string value = $"{deviceType.ToString()}-{address}";
            switch (deviceType)
            {
                case DeviceTypeEnum.ODU:
                    if (check)
                    {
                        // The list accepts duplicates, so an address ticked twice is polled twice,
                        // but the series tag still keeps one line per address and field.
                        oduQueryList.Add(address);
                        chartProperty.Odu_header_MouseUp(null, null);
                    }
                    else
                    {
                        // First() throws when the address was never added; this method has no
                        // catch of its own, so the exception goes back to whatever raised
                        // CheckStatus.
                        oduQueryList.Remove(oduQueryList.Where(w => w == address).First());
                        // Removal matches the T1 prefix built in CreatePointLineSeries, including
                        // the ":" separator.
                        var series = pointLineSeriesList.Where(x => ((PointLineSeriesEx)x).T1.StartsWith($"ODU-{address.ToString()}:")).ToList();
                        foreach (PointLineSeries serie in series)
                        {
                            pointLineSeriesList.Remove(serie);
                            serie.Dispose();
                        }
                    }
                    break;
                case DeviceTypeEnum.IDU:
                    if (check)
                    {
                        iduQueryList.Add(new IduInfo { Address = address, IduType = iduType });
                        chartProperty.Idu_header_MouseUp(null, null);
                    }
                    else
                    {
                        // Only the first IDU entry with this address is removed, whatever its unit
                        // type.
                        iduQueryList.Remove(iduQueryList.Where(w => w.Address == address).First());
                        var series = pointLineSeriesList.Where(x => ((PointLineSeriesEx)x).T1.StartsWith($"IDU-{address.ToString()}:")).ToList();
                        foreach (PointLineSeries serie in series)
                        {
                            pointLineSeriesList.Remove(serie);
                            serie.Dispose();
                        }
                    }
                    break;
                case DeviceTypeEnum.Ms:
                    if (check)
                    {
                        msQueryList.Add(address);
                        chartProperty.Ms_header_MouseUp(null, null);
                    }
                    else
                    {
                        // List.Remove returns false for an absent address instead of throwing, so
                        // the Ms and ChoppingDevice branches tolerate an untick of an address that
                        // was never ticked, unlike the ODU, IDU and SYS branches.
                        msQueryList.Remove(address);
                        var series = pointLineSeriesList.Where(x => ((PointLineSeriesEx)x).T1.StartsWith($"MS-{address.ToString()}:")).ToList();
                        foreach (PointLineSeries serie in series)
                        {
                            pointLineSeriesList.Remove(serie);
                            serie.Dispose();
                        }
                    }
                    break;
                case DeviceTypeEnum.ChoppingDevice:
                    if (check)
                    {
                        cdQueryList.Add(address);
                        chartProperty.Cd_header_MouseUp(null, null);
                    }
                    else
                    {
                        cdQueryList.Remove(address);
                        // CD series are titled "Device-", as set in CreatePointLineSeries.
                        var series = pointLineSeriesList.Where(x => ((PointLineSeriesEx)x).T1.StartsWith($"Device-{address.ToString()}:")).ToList();
                        foreach (PointLineSeries serie in series)
                        {
                            pointLineSeriesList.Remove(serie);
                            serie.Dispose();
                        }
                    }
                    break;
                case DeviceTypeEnum.SYS:
                    if (check)
                    {
                        sysQueryList.Add(address);
                        chartProperty.Sys_header_MouseUp(null, null);
                    }
                    else
                    {
                        sysQueryList.Remove(sysQueryList.Where(w => w == address).First());
                        var series = pointLineSeriesList.Where(x => ((PointLineSeriesEx)x).T1.StartsWith($"SYS-{address.ToString()}:")).ToList();
                        foreach (PointLineSeries serie in series)
                        {
                            pointLineSeriesList.Remove(serie);
                            serie.Dispose();
                        }
                    }
                    break;
            }

            if (check)
            {
                if (menuType.SelectedIndex.Equals(1))
                {
                    // The tag is wrapped as JSON because CreateYaxis reads device-layout titles
                    // through JsonUtil.ToJObject; for an ODU at address 2 this passes an object
                    // whose Value is "ODU-2".
                    CreateYaxis(JsonUtil.ToJson(new { Value = value }));
                }
            }
            else
            {
                if (menuType.SelectedIndex.Equals(1))
                {
                    RemoveYaxis(value);
                }
            }

            // History is loaded only when a device is added. The base tables are refreshed for
            // every live change.
            if (HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag())
            {
                if (check)
                {
                    LoadHistoricalData();
                }
            }
            else
            {
                // Each live tree change replaces all five tables, not only the one for the kind
                // that changed, so readings for devices ticked earlier are reloaded as well.
                // varTalbe is not among them.
                sysTalbe = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetSysBaseData();
                iduTalbe = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduBaseData();
                msTalbe = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsBaseData();
                cdTalbe = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetCDBaseData();
                oduTalbe = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduBaseData();
            }
        }


        #region 加载  关闭
        /// <summary>
        /// 页面卸载
        /// </summary>
        public void Unload(bool cancelTask = true)
        {
            // The X position is reset so the next live point starts from the current time again.
            _previoustX = 0;
            if (cancelTask)
            {
                // The refresh tasks are cancelled only when the page is left, not when the layout
                // is rebuilt.
                refreshDataTokenSource?.Cancel();
            }
            pointLineSeriesList.Clear();
            // Only the chart's axes are cleared here; the segment list in AxisLayoutSegmented
            // stays until CreateDefaultAxisY clears it.
            _chart.ViewXY.YAxes.Clear();
            tree.SysSelect(false);
            tree.OduSelectAll(false);
            tree.IduSelectAll(false);
            chartProperty.CancelSelect();

            sysChartPropertyEntity.Clear();
            iduChartPropertyEntity.Clear();
            msChartPropertyEntity.Clear();
            cdChartPropertyEntity.Clear();
            oduChartPropertyEntity.Clear();
            expChartPropertyEntity.Clear();
            varChartPropertyEntity.Clear();
            mBusChartPropertyEntity.Clear();
            mBusTcpChartPropertyEntity.Clear();
        }

        /// <summary>
        /// 加载方法
        /// </summary>
        private async void Load()
        {
            // LoadChart runs first on the calling thread, so the chart, the X axis, the cursor and
            // the timer exist before the tree and panel are filled.
            LoadChart();

            // The tree and the property panel load off the UI thread before the refresh tasks
            // start.
            await Task.Run(() =>
            {
                tree.Load(true);
                chartProperty.LoadView();
            });

            if (!HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag())
            {
                // Both loops below read this field on every pass rather than keeping their own
                // token, so cancelling whichever source the field holds at that moment stops them.
                refreshDataTokenSource = new CancellationTokenSource();
                //主机刷新
                Task.Run(() =>
                {
                    while (true)
                    {
                        if (refreshDataTokenSource.IsCancellationRequested)
                        {
                            return;
                        }
                        // The tree refreshes every 3 seconds. Cancellation is checked before the
                        // sleep, so the loop can run one more time after cancel.
                        Thread.Sleep(3000);
                        tree.RefreshODU();
                        tree.RefreshIDU();
                        tree.RefreshMiddleware();
                    }
                }, refreshDataTokenSource.Token);

                Task.Run(() =>
                {
                    // RefreshData runs its own endless loop on this thread and returns only when
                    // the source is cancelled or null.
                    RefreshData();
                }, refreshDataTokenSource.Token);
            }
        }
        #endregion
        #region 历史数据查询

        /// <summary>
        /// 加载历史数据
        /// </summary>
        private void LoadHistoricalData()
        {
            // Runs from tree and panel events on the UI thread, where the Dispatcher.Invoke calls
            // inside LoadPointData execute straight away. Pairs that already have a series are
            // skipped inside LoadPointData, so calling this after every tick only fills the new
            // pairs; for example, two ODU parameters and three ODU addresses give six calls and at
            // most six series.
            try
            {
                if (HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag())
                {
                    //更新SYS数据
                    if (sysChartPropertyEntity.Count > 0 && sysQueryList.Count > 0)
                    {
                        foreach (ChartPropertyEntity entity in sysChartPropertyEntity)
                        {
                            foreach (int address in sysQueryList)
                            {
                                LoadPointData(entity, new CommonInfo { Address = address }, DeviceTypeEnum.SYS);
                            }
                        }
                    }
                    //更新ODU数据
                    if (oduChartPropertyEntity.Count > 0 && oduQueryList.Count > 0)
                    {
                        foreach (ChartPropertyEntity entity in oduChartPropertyEntity)
                        {
                            foreach (int address in oduQueryList)
                            {
                                LoadPointData(entity, new CommonInfo { Address = address }, DeviceTypeEnum.ODU);
                            }
                        }
                    }
                    //更新IDU数据
                    if (iduChartPropertyEntity.Count > 0 && iduQueryList.Count > 0)
                    {
                        foreach (ChartPropertyEntity entity in iduChartPropertyEntity)
                        {
                            foreach (IduInfo iduInfo in iduQueryList)
                            {
                                LoadPointData(entity, iduInfo, DeviceTypeEnum.IDU);
                            }
                        }
                    }
                    //更新MS数据
                    if (msChartPropertyEntity.Count > 0 && msQueryList.Count > 0)
                    {
                        foreach (ChartPropertyEntity entity in msChartPropertyEntity)
                        {
                            foreach (int address in msQueryList)
                            {
                                LoadPointData(entity, new CommonInfo { Address = address }, DeviceTypeEnum.Ms);
                            }
                        }
                    }
                    //更新CD数据
                    if (cdChartPropertyEntity.Count > 0 && cdQueryList.Count > 0)
                    {
                        foreach (ChartPropertyEntity entity in cdChartPropertyEntity)
                        {
                            foreach (int address in cdQueryList)
                            {
                                LoadPointData(entity, new CommonInfo { Address = address }, DeviceTypeEnum.ChoppingDevice);
                            }
                        }
                    }
                    //更新中间变量数据
                    if (varChartPropertyEntity.Count > 0)
                    {
                        foreach (ChartPropertyEntity entity in varChartPropertyEntity)
                        {
                            // Variables, Modbus and expansion points have no device address, so 0
                            // is used. Their tag is "0" followed by the field.
                            LoadPointData(entity, new CommonInfo { Address = 0 }, DeviceTypeEnum.VAR);
                        }
                    }
                    //更新MODBUS设备数据
                    if (mBusChartPropertyEntity.Count > 0)
                    {
                        foreach (ChartPropertyEntity entity in mBusChartPropertyEntity)
                        {
                            LoadPointData(entity, new CommonInfo { Address = 0 }, DeviceTypeEnum.Modbus);
                        }
                    }
                    //更新MODBUS_TCP设备数据
                    if (mBusTcpChartPropertyEntity.Count > 0)
                    {
                        foreach (ChartPropertyEntity entity in mBusTcpChartPropertyEntity)
                        {
                            LoadPointData(entity, new CommonInfo { Address = 0 }, DeviceTypeEnum.Modbus_TCP);
                        }
                    }
                    //扩展参数
                    if (expChartPropertyEntity.Count > 0)
                    {
                        foreach (ChartPropertyEntity entity in expChartPropertyEntity)
                        {
                            LoadPointData(entity, new CommonInfo { Address = 0 }, DeviceTypeEnum.EXP);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }



        /// <summary>
        /// 刷新数据监听
        /// </summary> 
        private void RefreshData()
        {
            // This loop polls continuously, with only a 10 ms sleep. It enumerates the entity
            // lists while the UI thread changes them, and the resulting exceptions are caught and
            // logged.
            while (true)
            {
                if (refreshDataTokenSource == null || refreshDataTokenSource.IsCancellationRequested)
                {
                    return;
                }
                try
                {
                    lock (this)
                    {
                        //更新SYS数据
                        foreach (ChartPropertyEntity entity in sysChartPropertyEntity)
                        {
                            foreach (int address in sysQueryList)
                            {
                                LoadPointData(entity, new CommonInfo { Address = address }, DeviceTypeEnum.SYS);
                            }
                        }
                        //更新IDU数据
                        foreach (ChartPropertyEntity entity in iduChartPropertyEntity)
                        {
                            foreach (IduInfo info in iduQueryList)
                            {
                                LoadPointData(entity, info, DeviceTypeEnum.IDU);
                            }
                        }
                        //更新MS数据
                        foreach (ChartPropertyEntity entity in msChartPropertyEntity)
                        {
                            foreach (int address in msQueryList)
                            {
                                LoadPointData(entity, new CommonInfo { Address = address }, DeviceTypeEnum.Ms);
                            }
                        }
                        //更新CD数据
                        foreach (ChartPropertyEntity entity in cdChartPropertyEntity)
                        {
                            foreach (int address in cdQueryList)
                            {
                                LoadPointData(entity, new CommonInfo { Address = address }, DeviceTypeEnum.ChoppingDevice);
                            }
                        }
                        //更新ODU数据
                        foreach (ChartPropertyEntity entity in oduChartPropertyEntity)
                        {
                            foreach (int address in oduQueryList)
                            {
                                LoadPointData(entity, new CommonInfo { Address = address }, DeviceTypeEnum.ODU);
                            }
                        }
                        //更新中间变量数据
                        foreach (ChartPropertyEntity entity in varChartPropertyEntity)
                        {
                            LoadPointData(entity, new CommonInfo { Address = 0 }, DeviceTypeEnum.VAR);
                        }
                        //更新扩展变量数据
                        foreach (ChartPropertyEntity entity in expChartPropertyEntity)
                        {
                            LoadPointData(entity, new CommonInfo { Address = 0 }, DeviceTypeEnum.EXP);
                        }
                        //MODBUS
                        foreach (ChartPropertyEntity entity in mBusChartPropertyEntity)
                        {
                            LoadPointData(entity, new CommonInfo { Address = 0 }, DeviceTypeEnum.Modbus);
                        }
                        //MODBUSTCP
                        foreach (ChartPropertyEntity entity in mBusTcpChartPropertyEntity)
                        {
                            LoadPointData(entity, new CommonInfo { Address = 0 }, DeviceTypeEnum.Modbus_TCP);
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
                // Every pass calls LoadPointData once per address and parameter pair, so with this
                // 10 ms pause values are refreshed far more often than the one-second tick plots
                // them. Each call also waits on the UI thread through Dispatcher.Invoke.
                Thread.Sleep(10);
            }
        }



        /// <summary>
        /// 获取数据
        /// </summary>
        private void LoadPointData(ChartPropertyEntity chartProperty, CommonInfo commonInfo, DeviceTypeEnum deviceType)
        {
            // Works in two phases. If no series exists yet for this address and field, one is
            // created on the Y axis the layout calls for and, in historical mode, filled with the
            // stored records. Then, in live mode, the newest reading is taken from the base tables
            // or Modbus point lists and stored on the series for DispatcherTimer_Tick to plot.
            try
            {
                // isSample is true in historical mode; together with isSettingTimer it gates the
                // one-time X range set from the first loaded records.
                bool isSample = HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag();
                string Original_address = string.Empty;
                // Only V8 and V6 name an address column. Every filter that uses Original_address
                // sits inside a V8 or V6 check, and the V4 ODU query uses its own device_address
                // column, so the empty name never reaches a filter.
                switch (SystemInfo.Instance.ProtocolVersion)
                {
                    //当前协议版本
                    case ProtocolVersionEnum.V8:
                        //老协议
                        Original_address = "Original_device_address";
                        break;
                    case ProtocolVersionEnum.V6:
                        //新协议
                        Original_address = "Original_low_address";
                        break;
                }
                _address = commonInfo.Address.ToString();

                // LoadPointData runs on the background RefreshData task, so every read or change
                // of chart collections is marshalled to the UI thread. Results go through the
                // shared fields pointLineSeries, axisY, value and _previoustX, so the method
                // assumes one caller at a time.
                Dispatcher.Invoke(() =>
                {
                    // Series are keyed by device address concatenated with the parameter field
                    // name. For example, address 3 and field "T1" give the tag "3T1". The same
                    // string is used by CreatePointLineSeries, so the two must stay in step.
                    pointLineSeries = (PointLineSeriesEx)pointLineSeriesList.FirstOrDefault(w => w.Tag.ToString().Equals(_address + chartProperty.Value));
                });

                // A series is created and filled from history only the first time a given address
                // and parameter pair is seen. After that, only the live value below is updated.
                if (pointLineSeries == null)
                {
                    // Creation runs entirely on the UI thread: the axis lookup, the search for
                    // another series showing the same field, and CreatePointLineSeries, which adds
                    // the new series to the chart.
                    Dispatcher.Invoke(() =>
                    {
                        if (menuType.SelectedIndex.Equals(0))
                        {
                            // In parameter mode each parameter has its own Y axis tagged with its
                            // field name. First() throws if CreateYaxis has not yet added that
                            // axis.
                            axisY = axisYList.Where(w => w.Tag.ToString().Equals(chartProperty.Value)).First();
                        }

                        if (menuType.SelectedIndex.Equals(1))
                        {
                            // In device mode the axis tag is "<DeviceType>-<address>", which
                            // matches the value built in Tree_CheckStatus.
                            axisY = axisYList.Where(w => w.Tag.ToString().Equals(deviceType.ToString() + "-" + this._address)).First();
                        }

                        if (menuType.SelectedIndex.Equals(2))
                        {
                            // In snake mode the axis tag is the segment number 1..count. A
                            // parameter whose YAxis segment does not exist falls back to segment
                            // 1.
                            if (axisYList.Where(w => w.Tag.ToInt().Equals(chartProperty.YAxis)).Count() == 0)
                            {
                                axisY = axisYList.Where(w => w.Tag.ToInt().Equals(1)).First();
                            }
                            else
                            {
                                axisY = axisYList.Where(w => w.Tag.ToInt().Equals(chartProperty.YAxis)).First();
                            }
                        }

                        //判断是否有和选中相同属性值的线
                        var series = pointLineSeriesList.FirstOrDefault(w => w.Tag.ToString().Contains(chartProperty.Value));

                        // isSame is true when any existing tag contains this field, for instance
                        // the same field already plotted for another device, and it makes the new
                        // line take a random colour. If CreatePointLineSeries fails it returns the
                        // pointLineSeries field, still null here, so the later steps throw, the
                        // exception is logged, and the next RefreshData pass tries again.
                        pointLineSeries = CreatePointLineSeries(_address, chartProperty, deviceType, axisY, chartProperty.MinValue, chartProperty.MaxValue, series != null);
                    });

                    // Every historical query receives the same JSON built from the configured
                    // system address; the device is then picked out of the returned table with
                    // DataTable.Select and a filter string.
                    var systemInfo = new { systemAddress = SystemInfo.Instance.SystemAddress };

                    //SYS     -     数据查询
                    if (model.DeviceTypeEnum.SYS == deviceType)
                    {
                        //1.0
                        if (model.SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6)
                        {
                            // System rows are matched by original address 128 plus the device
                            // address. For example, system 2 is selected with the value 130.
                            rows = sYS_E0_DAL.QueryHistoricalData(JsonUtil.ToJson(systemInfo))?.Select(string.Format("{0}='{1}'", Original_address, 128 + commonInfo.Address));
                        }
                        //0.0
                        if (model.SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8)
                        {
                            // V8 system data comes from odu_70_0_DAL, filtered with the same
                            // offset as the V6 system query above.
                            rows = odu_70_0_DAL.QueryHistoricalData(JsonUtil.ToJson(systemInfo))?.Select(string.Format("{0}='{1}'", Original_address, 128 + commonInfo.Address));
                        }
                    }
                    //ODU     -     数据查询
                    if (model.DeviceTypeEnum.ODU == deviceType)
                    {
                        //1.0
                        if (model.SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6)
                        {
                            // Outdoor units are offset by 129 instead of 128. For example, ODU 0
                            // is selected with the value 129.
                            rows = oDU_E1_DAL.QueryHistoricalData(JsonUtil.ToJson(systemInfo))?.Select(string.Format("{0}='{1}'", Original_address, 129 + commonInfo.Address));
                        }
                        //0.0
                        if (model.SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8)
                        {
                            rows = odu_71_DAL.QueryHistoricalData(JsonUtil.ToJson(systemInfo))?.Select(string.Format("{0}='{1}'", Original_address, 129 + commonInfo.Address));
                        }
                        //4.0
                        if (model.SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V4)
                        {
                            // V4 uses a plain device_address column with no offset.
                            // Original_address is only set for V0 and V1.
                            rows = dal.V4_ODU_C0_DAL.Instance.QueryHistoricalData(JsonUtil.ToJson(systemInfo))?.Select(string.Format("device_address='{0}'", commonInfo.Address));
                        }
                    }
                    //IDU     -     数据查询
                    if (model.DeviceTypeEnum.IDU == deviceType)
                    {
                        //0.0
                        if (model.SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8)
                        {
                            // A null IduType does not equal 全热交换器, so an indoor unit with no type
                            // reads the ordinary table.
                            if (model.IduTypeEnum.全热交换器.Equals(((IduInfo)commonInfo).IduType))
                            {
                                rows = fullHeat_IDU_20_0_DAL.QueryHistoricalData(JsonUtil.ToJson(systemInfo))?.Select(string.Format("{0}='{1}'", Original_address, commonInfo.Address));
                            }
                            else
                            {
                                rows = ordinary_IDU_20_0_DAL.QueryHistoricalData(JsonUtil.ToJson(systemInfo))?.Select(string.Format("{0}='{1}'", Original_address, commonInfo.Address));
                            }
                        }
                        //1.0
                        if (model.SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6)
                        {

                            // A null IduType falls to the default case, as does any type other
                            // than 加湿器 and 高温水力模块.
                            switch (((IduInfo)commonInfo).IduType)
                            {
                                case model.IduTypeEnum.加湿器:
                                    rows = iDU_C1_Humidify_DAL.QueryHistoricalData(JsonUtil.ToJson(systemInfo))?.Select(string.Format("{0}='{1}'", Original_address, commonInfo.Address));
                                    break;
                                case model.IduTypeEnum.高温水力模块:
                                    rows = iDU_C1_Hydraulic_DAL.QueryHistoricalData(JsonUtil.ToJson(systemInfo))?.Select(string.Format("{0}='{1}'", Original_address, commonInfo.Address));
                                    break;
                                default:
                                    rows = iDU_C1_Other_DAL.QueryHistoricalData(JsonUtil.ToJson(systemInfo))?.Select(string.Format("{0}='{1}'", Original_address, commonInfo.Address));
                                    break;
                            }

                            // If the type-specific table has no rows for this indoor unit, the
                            // query falls back to the D1x table.
                            if (rows == null || rows.Count() == 0)
                            {
                                // The fallback keeps the same address filter and only swaps the
                                // table.
                                rows = iDU_D1X_DAL.QueryHistoricalData(JsonUtil.ToJson(systemInfo))?.Select(string.Format("{0}='{1}'", Original_address, commonInfo.Address));
                            }


                        }
                    }


                    //MODBUS     -     数据查询
                    if (model.DeviceTypeEnum.Modbus == deviceType)
                    {
                        // Modbus history is queried per point, keyed by the parameter's Value, and
                        // comes back as typed records rather than DataRows; the device address
                        // plays no part.
                        var records = backend.dal.modbus.ModbusPointDataDAL.Instance.QueryHistoricalData(chartProperty.Value);
                        if (records != null)
                        {
                            //初始化画布
                            if (isSettingTimer && isSample)
                            {
                                Dispatcher.Invoke(() =>
                                {
                                    // This assumes the records are in time order. records[0]
                                    // throws on an empty list, and the outer catch then logs it.
                                    axisXList[0].SetRange(axisXList[0].DateTimeToAxisValue(DateTime.Parse(records[0].CreateDateTime.ToString())), axisXList[0].DateTimeToAxisValue(DateTime.Parse(records[records.Count - 1].CreateDateTime.ToString())));
                                });
                                isSettingTimer = false;
                            }
                            // This local array shadows the points field used by
                            // DispatcherTimer_Tick, so the history buffer and the one-element tick
                            // buffer never share storage.
                            SeriesPoint[] points = new SeriesPoint[records.Count];
                            for (int i = 0; i < records.Count; i++)
                            {
                                double _xValue = 0;
                                // Each record makes its own Dispatcher.Invoke round trip. From the
                                // UI thread, as in historical mode, the call runs inline; from the
                                // background loop it waits for the UI thread every time.
                                Dispatcher.Invoke(() =>
                                {
                                    _xValue = axisXList[0].DateTimeToAxisValue(DateTime.Parse(records[i].CreateDateTime.ToString()));
                                    value = Math.Round(Convert.ToDouble(records[i].Value), 2);
                                    // _previoustX tracks the last plotted X, and the live timer
                                    // continues from it.
                                    points[i].X = _previoustX = _xValue;
                                    points[i].Y = value;
                                });
                            }
                            Dispatcher.Invoke(() =>
                            {
                                // Assigning Points replaces the series data with the full history
                                // in one step, discarding anything appended before.
                                pointLineSeries.Points = points;
                            });
                        }
                    }


                    //MODBUS_TCP     -     数据查询
                    if (model.DeviceTypeEnum.Modbus_TCP == deviceType)
                    {
                        // Same steps as the Modbus RTU branch, run against the Modbus TCP history.
                        var records = modbus.ModbusTcpPointDataDAL.Instance.QueryHistoricalData(chartProperty.Value);
                        if (records != null)
                        {
                            //初始化画布
                            if (isSettingTimer && isSample)
                            {
                                Dispatcher.Invoke(() =>
                                {
                                    axisXList[0].SetRange(axisXList[0].DateTimeToAxisValue(DateTime.Parse(records[0].CreateDateTime.ToString())), axisXList[0].DateTimeToAxisValue(DateTime.Parse(records[records.Count - 1].CreateDateTime.ToString())));
                                });
                                isSettingTimer = false;
                            }

                            SeriesPoint[] points = new SeriesPoint[records.Count];
                            for (int i = 0; i < records.Count; i++)
                            {
                                double _xValue = 0;
                                Dispatcher.Invoke(() =>
                                {
                                    _xValue = axisXList[0].DateTimeToAxisValue(DateTime.Parse(records[i].CreateDateTime.ToString()));
                                    value = Math.Round(Convert.ToDouble(records[i].Value), 2);
                                    points[i].X = _previoustX = _xValue;
                                    points[i].Y = value;
                                });
                            }
                            Dispatcher.Invoke(() =>
                            {
                                pointLineSeries.Points = points;
                            });
                        }
                    }


                    //MS     -     数据查询
                    if (model.DeviceTypeEnum.Ms == deviceType)
                    {
                        //0.0
                        if (model.SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8)
                        {
                            rows = ms_20_1_DAL.QueryHistoricalData(JsonUtil.ToJson(systemInfo))?.Select(string.Format("{0}='{1}'", Original_address, commonInfo.Address));
                        }
                    }
                    //CD     -      数据查询
                    if (model.DeviceTypeEnum.ChoppingDevice == deviceType)
                    {
                        //0.0
                        if (model.SystemInfo.Instance.ProtocolVersion == model.ProtocolVersionEnum.V8)
                        {
                            rows = cd_20_1_DAL.QueryHistoricalData(JsonUtil.ToJson(systemInfo))?.Select(string.Format("{0}='{1}'", Original_address, commonInfo.Address));
                        }
                    }

                    //数据查询
                    if (rows != null && rows.Length > 0)
                    {
                        // This path serves the SYS, ODU, IDU, MS and CD rows. Its exceptions are
                        // caught here, so a bad row is logged and the method still reaches the
                        // live step below.
                        try
                        {
                            //ODU  IDU    SYS  ( v1.0 v0.0 )
                            //修改曲线数据集合  |  IDU会折行 此处会执行多次
                            //初始化画布
                            if (isSettingTimer && isSample)
                            {
                                Dispatcher.Invoke(() =>
                                {
                                    axisXList[0].SetRange(axisXList[0].DateTimeToAxisValue(DateTime.Parse(rows[0]["CreateDateTime"].ToString())), axisXList[0].DateTimeToAxisValue(DateTime.Parse(rows[rows.Length - 1]["CreateDateTime"].ToString())));
                                });
                                isSettingTimer = false;
                            }

                            SeriesPoint[] points = new SeriesPoint[rows.Length];
                            for (int i = 0; i < rows.Length; i++)
                            {
                                double _xValue = 0;
                                Dispatcher.Invoke(() =>
                                {
                                    // Each row's time is converted on the UI thread and written
                                    // both into the point and into _previoustX, so after the loop
                                    // _previoustX holds the last row's time.
                                    _xValue = axisXList[0].DateTimeToAxisValue(DateTime.Parse(rows[i]["CreateDateTime"].ToString()));

                                    // An empty cell is drawn as 0, while an empty string carries
                                    // the previous value forward.
                                    if (rows[i][chartProperty.Value].IsEmpty())
                                    {
                                        value = 0;
                                    }
                                    else if (rows[i][chartProperty.Value].ToString().Length == 0)
                                    {
                                        int k = 0;
                                        // A value that is present but renders as an empty string
                                        // is replaced by the nearest earlier non-empty value in
                                        // the same column. The loop pre-increments k, so after it
                                        // exits rows[i - k] is the matching row. If no earlier row is
                                        // non-empty, the index goes below zero and throws, which
                                        // the outer catch logs, and the whole series update is
                                        // skipped.
                                        while (rows[i - ++k][chartProperty.Value].ToString().Length == 0)
                                        { }
                                        double.TryParse(rows[i - k][chartProperty.Value].ToString(), out value);
                                    }
                                    else
                                    {
                                        // double.TryParse sets value to 0 when the text is not a
                                        // number, so an unparsable cell is plotted as 0 rather
                                        // than skipped.
                                        double.TryParse(rows[i][chartProperty.Value].ToString(), out value);
                                    }

                                    points[i].X = _previoustX = _xValue;
                                    points[i].Y = value;
                                });
                            }
                            Dispatcher.Invoke(() =>
                            {
                                pointLineSeries.Points = points;
                            });
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex);
                        }
                    }
                }

                // Live mode reads the latest value from the cached base tables, which
                // Tree_CheckStatus refreshes on each tree change.
                if (!HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag())
                {
                    switch (deviceType)
                    {
                        case model.DeviceTypeEnum.SYS:
                            // sysTalbe, iduTalbe, msTalbe and cdTalbe are not null-guarded. Until
                            // a tree check loads them, this throws and the outer catch logs it.
                            row = sysTalbe.Select(string.Format("sys='{0}'", commonInfo.Address))?.FirstOrDefault();
                            break;
                        case model.DeviceTypeEnum.ODU:
                            // Only this lookup is null-guarded; with no ODU table, row becomes
                            // null and the reading code below keeps the previous ValueNum.
                            row = oduTalbe?.Select(string.Format("odu='{0}'", commonInfo.Address))?.FirstOrDefault();
                            break;
                        case model.DeviceTypeEnum.IDU:
                            row = iduTalbe.Select(string.Format("idu='{0}'", commonInfo.Address))?.FirstOrDefault();
                            break;
                        case model.DeviceTypeEnum.Ms:
                            row = msTalbe.Select(string.Format("address='{0}'", commonInfo.Address))?.FirstOrDefault();
                            break;
                        case model.DeviceTypeEnum.ChoppingDevice:
                            row = cdTalbe.Select(string.Format("address='{0}'", commonInfo.Address))?.FirstOrDefault();
                            break;
                        case model.DeviceTypeEnum.VAR:
                            // Select() with no filter returns every row, and only the first one is
                            // used for every variable.
                            row = varTalbe.Select()?.FirstOrDefault();
                            break;
                        case model.DeviceTypeEnum.Modbus:
                            // Modbus points take their value from the point list loaded once in
                            // the constructor. They return early because they have no table row.
                            var modbusPoint = modbusDevicePoints.FirstOrDefault(f => f.Id.Equals(chartProperty.Value));
                            // An Id that matches no point plots 0 rather than keeping the previous
                            // value, unlike the table path below, which keeps the last value when
                            // no row is found.
                            if (modbusPoint == null)
                            {
                                value = 0;
                            }
                            else
                            {
                                value = modbusPoint.Value.Value;
                            }
                            // The unit is appended with no space, so 21.5 with unit "A" shows as
                            // "21.5A".
                            this.pointLineSeries.ValueString = value.ToString() + chartProperty.Unit;
                            this.pointLineSeries.ValueNum = value;
                            // Returning here skips the table-row parsing below, which does not
                            // apply to Modbus points.
                            return;
                        case model.DeviceTypeEnum.Modbus_TCP:
                            var modbusTcpPoint = modbusTcpDevicePoints.FirstOrDefault(f => f.Id.Equals(chartProperty.Value));
                            if (modbusTcpPoint == null)
                            {
                                value = 0;
                            }
                            else
                            {
                                value = modbusTcpPoint.Value.Value;
                            }
                            this.pointLineSeries.ValueString = value.ToString() + chartProperty.Unit;
                            this.pointLineSeries.ValueNum = value;
                            return;
                    }
                    // The loop runs once. A read that throws is passed on to the outer catch,
                    // which logs it.
                    while (true)
                    {
                        try
                        {
                            // When no row is found, the previous ValueNum is reused so the line
                            // stays flat instead of dropping.
                            if (row == null)
                            {
                                double.TryParse(pointLineSeries.ValueNum.ToString(), out value);
                            }
                            else
                            {
                                // A column missing from the row's table also plots as 0, so a
                                // parameter the current table does not carry draws a line along
                                // zero.
                                if (row.Table.Columns.Contains(chartProperty.Value))
                                {
                                    int index = row.Table.Columns.IndexOf(chartProperty.Value);
                                    object data = row[index];

                                    // The markers "--" and "" count as no reading and are plotted
                                    // as 0.
                                    if ("--".Equals(data.ToString()) || "".Equals(data.ToString()) || data == null)
                                    {
                                        value = 0;
                                    }
                                    else
                                    {
                                        double.TryParse(data.ToString(), out value);
                                    }
                                }
                                else
                                {
                                    value = 0;
                                }
                            }
                            break;
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }


                    // The series keeps only the latest value. DispatcherTimer_Tick appends it as a
                    // point once per second.
                    this.pointLineSeries.ValueString = value.ToString() + chartProperty.Unit;
                    this.pointLineSeries.ValueNum = value;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 创建图表控件线
        /// </summary>
        private PointLineSeriesEx CreatePointLineSeries(string address, ChartPropertyEntity entity, DeviceTypeEnum deviceType, AxisY axisY, double minValue, double maxValue, bool isSame)
        {
            try
            {
                // Each call makes a new Random. Calls that come close together can produce the
                // same colour.
                PointLineSeriesEx pointLineSeries = new PointLineSeriesEx(viewXY, axisXList[0], axisY);
                // Random.Next(0, 255) excludes its upper bound, so each colour channel ends up
                // between 0 and 254.
                Random ran = new Random();
                pointLineSeries.Tag = address + entity.Value;
                pointLineSeries.DeviceType = deviceType;
                // Fields is the exact key used by recolouring, unticking and RemoveYaxis, while
                // YAxis is the snake segment that SetPointLineStyle reads and may change.
                pointLineSeries.Fields = entity.Value;
                pointLineSeries.YAxis = entity.YAxis;
                // MinValue and MaxValue are the limits DispatcherTimer_Tick compares each live
                // value against when markers are turned on.
                pointLineSeries.MinValue = minValue;
                pointLineSeries.MaxValue = maxValue;

                _chart.BeginUpdate();

                // When isSame is set, a random colour replaces the configured one.
                pointLineSeries.LineStyle.Color = (isSame) ? System.Windows.Media.Color.FromRgb(Convert.ToByte(ran.Next(0, 255)), Convert.ToByte(ran.Next(0, 255)), Convert.ToByte(ran.Next(0, 255))) : entity.Colors.Color;
                // The label built below becomes T1; the live tick, the cursor and the band handler
                // all put it in front of their own value text when they rewrite the title.
                string enlish = string.Empty;
                switch (deviceType)
                {
                    case model.DeviceTypeEnum.ODU:
                        // The T1 prefixes here, up to the ":", are what the tree removal code
                        // matches.
                        enlish = "ODU-" + address + ":" + entity.Name;
                        break;
                    case model.DeviceTypeEnum.IDU:
                        enlish = "IDU-" + address + ":" + entity.Name;
                        break;
                    case model.DeviceTypeEnum.Ms:
                        enlish = "MS-" + address + ":" + entity.Name;
                        break;
                    case model.DeviceTypeEnum.ChoppingDevice:
                        enlish = "Device-" + address + ":" + entity.Name;
                        break;
                    case model.DeviceTypeEnum.SYS:
                        enlish = "SYS-" + address + ":" + entity.Name;
                        break;
                    case model.DeviceTypeEnum.VAR:
                        // Variables get a fixed prefix and no address, Modbus points use their
                        // name alone, and EXP leaves the label empty, so the tree removal, which
                        // matches on "<kind>-<address>:", never selects these series; they are
                        // removed by field when their parameter is unticked, or by Unload.
                        enlish = "中间变量-" + entity.Name;
                        break;
                    case DeviceTypeEnum.Modbus:
                        enlish = entity.Name ?? "";
                        break;
                    case DeviceTypeEnum.Modbus_TCP:
                        enlish = entity.Name ?? "";
                        break;
                    case model.DeviceTypeEnum.EXP:
                        break;
                }
                pointLineSeries.T1 = enlish;
                pointLineSeries.Title.Text = pointLineSeries.T1;
                pointLineSeries.Unit = entity.Unit;
                pointLineSeries.LineStyle.Pattern = LinePattern.Solid;


                //线双击事件
                pointLineSeries.MouseDoubleClick += (s, e) =>
                {
                    PointLineSeriesEx point = (PointLineSeriesEx)s;
                    // Double-clicking the line opens the same style dialog as double-clicking its
                    // legend title, without the highlight check.
                    SetPointLineStyle(point);
                };

                pointLineSeriesList.Add(pointLineSeries);

                _chart.EndUpdate();

                return pointLineSeries;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            // Reached only after an exception. The name here refers to the class field, because
            // the local of the same name is scoped to the try block, so the caller gets whatever
            // the field holds.
            return pointLineSeries;
        }

        /// <summary>
        /// 修改线样式
        /// </summary>
        private void SetPointLineStyle(PointLineSeriesEx point)
        {
            // Opens the style dialog for one series and applies the chosen colour and pattern. If
            // the chosen segment differs from the series' YAxis, the series is moved to that snake
            // axis, the choice is saved through SystemParameter_DAL.UpdateYAxis, and the matching
            // panel item gets the new YAxis.
            try
            {
                FormParameterCurveLineStyle google = new FormParameterCurveLineStyle(menuType.SelectedIndex);

                int newAxisY;//Y轴下标
                // YAxis is the snake segment number the dialog starts on; Convert.ToInt32 turns it
                // into the integer the dialog compares with its result.
                int oldAxisY = Convert.ToInt32(point.YAxis);//点击的Y轴下标

                google.solidColorBrush = new System.Windows.Media.SolidColorBrush(point.LineStyle.Color);
                // The pattern travels as the integer value of its enum and is cast back after the
                // dialog, so the dialog's value has to match a LinePattern member.
                google.LineSytle = Convert.ToInt32(point.LineStyle.Pattern);
                google.YAxisArea = oldAxisY;

                if (google.ShowDialog() == true)
                {
                    point.LineStyle.Color = google.solidColorBrush.Color;
                    point.LineStyle.Pattern = (LinePattern)google.LineSytle;

                    //判断Y轴是否改变
                    if (!oldAxisY.Equals(google.YAxisArea))
                    {
                        newAxisY = google.YAxisArea;
                        // The series is removed and re-added so the chart rebinds it to the new Y
                        // axis.
                        pointLineSeriesList.Remove(point);
                        //取出Y轴
                        AxisY axisY;
                        if (axisYList.Where(w => w.Tag.ToInt().Equals(newAxisY)).Count() == 0)
                        {
                            // An unknown segment number falls back to axis 1, and that fallback is
                            // what gets saved.
                            axisY = _chart.ViewXY.YAxes.Where(w => w.Tag.ToInt().Equals(1)).First();
                            newAxisY = 1;
                        }
                        else
                        {
                            axisY = _chart.ViewXY.YAxes.Where(w => w.Tag.ToInt().Equals(newAxisY)).First();
                        }

                        point.YAxis = newAxisY;

                        #region  数据集合初始化
                        PointLineSeriesEx pointLineSeries = new PointLineSeriesEx(_chart.ViewXY, _chart.ViewXY.XAxes[0], axisY);
                        // Only the axis index of the temporary series is kept, and the existing
                        // series object is re-added.
                        point.AssignYAxisIndex = pointLineSeries.AssignYAxisIndex;
                        pointLineSeries = point;

                        pointLineSeriesList.Add(pointLineSeries);
                        #endregion

                        // The new axis is saved, so later sessions place this field on the same
                        // segment.
                        dal.SystemParameter_DAL.Instance.UpdateYAxis(point.Fields, newAxisY, point.DeviceType);

                        // The ODU, IDU, SYS, VAR and both Modbus panels are searched by exact
                        // field name, and every matching item in that panel receives the new
                        // segment.
                        switch (point.DeviceType)
                        {
                            case DeviceTypeEnum.ODU:
                                foreach (var item in chartProperty.odu_panel.Children)
                                {
                                    ChartPropertyItem item2 = (ChartPropertyItem)item;
                                    if (item2.Value.Equals(point.Fields))
                                    {
                                        item2.YAxis = newAxisY;
                                    }
                                }
                                break;
                            case DeviceTypeEnum.IDU:
                                foreach (var item in chartProperty.idu_panel.Children)
                                {
                                    ChartPropertyItem item2 = (ChartPropertyItem)item;
                                    if (item2.Value.Equals(point.Fields))
                                    {
                                        item2.YAxis = newAxisY;
                                    }
                                }
                                break;
                            case DeviceTypeEnum.SYS:
                                foreach (var item in chartProperty.sys_panel.Children)
                                {
                                    ChartPropertyItem item2 = (ChartPropertyItem)item;
                                    if (item2.Value.Equals(point.Fields))
                                    {
                                        item2.YAxis = newAxisY;
                                    }
                                }
                                break;
                            case DeviceTypeEnum.VAR:
                                foreach (var item in chartProperty.var_panel.Children)
                                {
                                    ChartPropertyItem item2 = (ChartPropertyItem)item;
                                    if (item2.Value.Equals(point.Fields))
                                    {
                                        item2.YAxis = newAxisY;
                                    }
                                }
                                break;
                            case DeviceTypeEnum.Modbus:
                                foreach (var item in chartProperty.mBus_panel.Children)
                                {
                                    ChartPropertyItem item2 = (ChartPropertyItem)item;
                                    if (item2.Value.Equals(point.Fields))
                                    {
                                        item2.YAxis = newAxisY;
                                    }
                                }
                                break;
                            case DeviceTypeEnum.Modbus_TCP:
                                foreach (var item in chartProperty.mBus_tcp_panel.Children)
                                {
                                    ChartPropertyItem item2 = (ChartPropertyItem)item;
                                    if (item2.Value.Equals(point.Fields))
                                    {
                                        item2.YAxis = newAxisY;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 加载图表控件
        /// </summary>
        private void LoadChart()
        {
            // Builds the parts of the chart that do not depend on selections: background and
            // renderer, one legend box, one DateTime X axis covering the next hour, one hidden
            // cursor, snake axes if that layout is active, and the one-second plotting timer.
            try
            {
                //内存回收
                ChartManager chartManager = new ChartManager() { MemoryGarbageCollecting = true };

                //屏蔽刷新
                _chart.BeginUpdate();

                //Set chart title
                _chart.Title.Text = "";
                //Set chart background color 
                _chart.ChartBackground.Color = System.Windows.Media.Colors.Black;

                //Initialize renderer.
                _chart.ChartRenderOptions.DeviceType = RendererDeviceType.GPU_DX;
                _chart.ChartRenderOptions.LineAAType2D = LineAntiAliasingType.Normal;

                ////// RectangleFill style can be used to change graph's background
                _chart.ViewXY.GraphBackground.GradientFill = GradientFill.Solid;
                _chart.ViewXY.GraphBackground.Style = RectFillStyle.None;

                //Data population of the chart triggers events continuously for every data point.
                //It is usually practical to freeze the chart refresh -> BeginUpdate.
                //Later refreshing can be re-enabled by EndUpdate().

                _chart.ViewXY.DropOldSeriesData = false;

                //Y轴图例
                #region
                var legendBox = new LegendBoxXY()
                {
                    Visible = true,
                    Position = LegendBoxPositionXY.RightBottom,
                    Layout = LegendBoxLayout.Vertical,
                    ScrollBarVisibility = LegendBoxBase.LegendBoxScrollBarVisibility.IfNeeded,
                    MoveFromSeriesTitle = false,
                    Height = 350,
                    Width = 250,
                };
                // The legend title double-click opens the style dialog only when the clicked
                // series is highlighted at that moment, and the whole exchange runs between
                // BeginUpdate and EndUpdate.
                legendBox.SeriesTitleMouseDoubleClick += (s, e) =>
                {
                    _chart.BeginUpdate();

                    PointLineSeriesEx point = (PointLineSeriesEx)((SeriesTitleUserActionEventArgs)e.OriginalSource).Series;
                    if (point.IsHighlighted())
                    {
                        //弹出修改线样式窗口
                        SetPointLineStyle(point);
                    }

                    _chart.EndUpdate();
                };


                legendBoxesList.Add(legendBox);

                #endregion

                //设置缩放时X轴的变化方向
                _chart.ViewXY.ZoomPanOptions.RightToLeftZoomAction = RightToLeftZoomActionXY.Extend;

                //X轴设置
                var axisX = new AxisX();
                // The DateTime value type is what gives meaning to DateTimeToAxisValue and
                // TimeString on this axis, and every X value in this class is produced through
                // them.
                axisX.ValueType = AxisValueType.DateTime;
                axisX.AutoFormatLabels = true;
                axisX.MajorGrid.Pattern = LinePattern.Solid;
                axisX.MajorGrid.Color = Color.FromRgb(88, 69, 51);
                axisX.LabelsAngle = 0;
                // The major division is 3600 axis units, meaning one hour when the axis counts in
                // seconds.
                axisX.MajorDiv = 3600;
                axisX.Title.Visible = false;
                axisX.Title.Text = "Time";

                // Adding the axis first lets axisXList[0] refer to it. The range below runs from
                // now to an hour ahead; the first historical load with data replaces it with the
                // span of its records.
                axisXList.Add(axisX);
                //以当前时间为基准 向后60分钟
                axisX.SetRange(axisXList[0].DateTimeToAxisValue(DateTime.Now), axisXList[0].DateTimeToAxisValue(DateTime.Now.AddMinutes(60)));


                //实时数据和历史数据曲线展示的时间定位不同
                if (HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag())
                {
                    // History labels include the date, while live labels show only the time of day
                    // with milliseconds. ScrollMode None keeps the range fixed at the span set
                    // from the data, and disabling the scroll menu item keeps the user from
                    // switching scrolling on.
                    axisX.LabelsTimeFormat = "yyyy-MM-dd\nHH:mm:ss:fff";
                    axisX.ScrollMode = XAxisScrollMode.None;
                    Dispatcher.Invoke(() =>
                    {
                        menuScrollmode.IsEnabled = false;
                    });
                }
                else
                {
                    // In live mode Scrolling lets the ScrollPosition set by each tick move the
                    // visible window along with the newest point.
                    axisX.ScrollMode = XAxisScrollMode.Scrolling;

                    axisX.LabelsTimeFormat = "HH:mm:ss:fff";
                    Dispatcher.Invoke(() =>
                    {
                        menuScrollmode.IsEnabled = true;
                    });
                }

                #region 曲线游标
                var singleLineSeriesCursor = new LineSeriesCursor();
                singleLineSeriesCursor.Visible = false;
                // PositionChanged fires as the cursor is dragged, and its handler writes each
                // series' value at the cursor into that series' title.
                singleLineSeriesCursor.PositionChanged += cursor_PositionChanged;
                // SnapToPoints makes the cursor jump to the nearest data point.
                singleLineSeriesCursor.ValueAtXAxis = 1;
                singleLineSeriesCursor.LineStyle.Color = Color.FromArgb(150, 255, 0, 0);
                singleLineSeriesCursor.SnapToPoints = true;
                singleLineSeriesCursor.TrackPoint.Color1 = System.Windows.Media.Colors.Transparent;
                singleLineSeriesCursor.TrackPoint.Shape = Shape.Rectangle;
                singleLineSeriesCursor.TrackPoint.Width = 9;
                singleLineSeriesCursor.TrackPoint.Height = 9;
                lineSeriesCursorsList.Add(singleLineSeriesCursor);
                #endregion

                // The box shows the stored count even outside snake layout, so switching to snake
                // layout later reads it from here.
                menuType_num.Text = SystemInfo.Instance.CurveSubsection.ToString();

                //释放
                _chart.EndUpdate();

                // This runs after EndUpdate, and it only builds axes if snake mode is already
                // selected.
                CreateDefaultAxisY(SystemInfo.Instance.CurveSubsection);

                //图表刷新定时器
                dispatcherTimer.Interval = TimeSpan.FromSeconds(1);
                dispatcherTimer.Tick += DispatcherTimer_Tick;
                // The one-second tick sets the live sampling rate of the curves.
                dispatcherTimer.Start();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 创建默认 Y轴
        /// </summary>
        private void CreateDefaultAxisY(int count)
        {
            // Builds count axes tagged 1 to count, one per layout segment, so LoadPointData and
            // SetPointLineStyle can find a segment by its number; then applies the layout and
            // rebuilds annotations against the first axis. Outside snake layout it does nothing.
            try
            {
                // Segments 1 to 6 use these titles. Higher segments are numbered from 1 upwards,
                // so segment 7 is titled "1".
                string[] titles = { "其它", "温度", "压力", "能力", "电压", "电流" };
                if (menuType.SelectedIndex.Equals(2))
                {
                    // Only the segment list is cleared here. The callers clear the axes first
                    // through Unload, or none exist yet when LoadChart calls it, so axes and
                    // segments line up by index.
                    AxisLayoutSegmented.Segments.Clear();
                    for (int i = 1; i <= count; i++)
                    {
                        AxisY axisY = new AxisY();
                        //Y轴最大最小值设置
                        axisY.SetRange(0, 100);
                        //y轴标题颜色设置
                        var color = DefaultColors.SeriesForBlackBackgroundWpf[2 % DefaultColors.SeriesForBlackBackgroundWpf.Length];
                        // The integer tag is what snake-layout lookups compare through ToInt,
                        // which is why segment numbers start at 1 rather than 0.
                        axisY.Tag = i;
                        axisY.Title.Text = i > 6 ? (i - 6).ToString() : titles[i - 1];
                        axisY.Title.Angle = -90; //偏转角度
                        // The palette index is the constant 2 % Length, so every segment title
                        // gets the same colour.
                        axisY.Title.Color = ChartTools.CalcGradient(color, Colors.White, 50);
                        axisY.Title.Visible = menuYaxisTitle.IsChecked.ToBool();
                        //Y轴标题双击事件
                        axisY.Title.MouseDoubleClick += AxisY_Title_MouseDoubleClick;
                        //隐藏 
                        axisY.Units.Visible = false;
                        //隐藏网格
                        axisY.MajorGrid.Visible = false;
                        axisY.MinorGrid.Visible = false;
                        axisY.MajorGrid.Pattern = LinePattern.Solid;
                        axisY.AutoDivSeparationPercent = 0;

                        //Y轴双击事件
                        axisY.MouseDoubleClick += AxisY_MouseDoubleClick;

                        axisYList.Add(axisY);

                        // Integer division is used. For example, count 7 gives height 14 for each
                        // segment, and the remainder is not assigned.
                        AxisLayoutSegmented.Segments.Add(new YAxisSegment(AxisLayoutSegmented) { Height = 100 / count });
                        // SegmentIndex ties the axis to its segment. AxisY_MouseDoubleClick relies
                        // on it.
                        axisY.SegmentIndex = AxisLayoutSegmented.Segments.Count - 1;

                    }

                    //Y轴拆分方式
                    YAxesStyle(null, null);

                    // CreateAnnotation needs axisYList[0], which exists only once the loop has
                    // added at least one axis.
                    CreateAnnotation();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.StackTrace, ex);
            }
        }

        /// <summary> 
        /// Y轴标题双击事件
        /// </summary>
        private void AxisY_Title_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Renames a segment title from an input box; an empty answer keeps the old title. The
            // new text lives only on this axis, so rebuilding the segments restores the default
            // titles.
            try
            {
                AxisYTitle title = (AxisYTitle)sender;
                string value = MsgBox.ShowInput("请输入标题名称", title.Text);
                // A null result from the input box throws here, and the exception is logged.
                if (value.Length > 0)
                {
                    title.Text = value;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// 面积改变事件
        /// </summary>
        private void m_bandRegionSelect_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            // Runs as the band is moved or resized: for each series it finds the points inside the
            // band, writes their minimum, maximum and average into the title, and then moves the
            // two date labels to the band edges.
            try
            {
                // Rendering is suppressed for this event, and the Begin/EndUpdate pair redraws
                // once at the end.
                e.CancelRendering = true;
                _chart.BeginUpdate();

                #region 计算表述面积选中区域 MIN MAX AVG
                foreach (PointLineSeriesEx s in pointLineSeriesList)
                {
                    // The X and Y arrays are parallel, so the index range found on X selects the
                    // same points on Y.
                    double[] xValues = s.GetXValues();
                    double[] yValues = s.GetYValues();

                    //选中区域的值区间
                    double selectBegin = bandRegionSelect.ValueBegin;
                    double selectEnd = bandRegionSelect.ValueEnd;

                    // For example, X values 10, 20, 30, 40 with a band from 15 to 35 give
                    // indexBegin 1 and indexEnd 2, so Count is 2 and the statistics cover 20 and
                    // 30. Both searches assume X values rise with the index.
                    int totalCount = xValues.Length;
                    int indexBegin = 0;
                    int indexEnd = 0;

                    //开始数据点下标
                    for (int i = 0; i < totalCount; i++)
                    {
                        if (xValues[i] >= selectBegin)
                        {
                            indexBegin = i;
                            break;
                        }
                    }
                    //结束数据点下标
                    for (int i = totalCount - 1; i >= 0; i--)
                    {
                        if (xValues[i] <= selectEnd)
                        {
                            indexEnd = i;
                            break;
                        }
                    }
                    // If the band holds no points, Count is 0 or less and the previous statistics
                    // stay. A series with no points gives indexBegin = indexEnd = 0, so Count = 1
                    // on an empty array, and the copy throws.
                    int Count = indexEnd + 1 - indexBegin;

                    //选中区域内值
                    if (Count > 0)
                    {
                        // Array.Copy takes Count values starting at indexBegin, and Min, Max and
                        // Average then run over that slice only.
                        double[] yDataInRange = new double[Count];
                        Array.Copy(yValues, indexBegin, yDataInRange, 0, Count);
                        // Figures are formatted with two decimals, for example "Min:20.00
                        // Max:30.00 Avg:25.00".
                        s.ValueString = "Min:" + yDataInRange.Min().ToString("0.00") + " Max:" + yDataInRange.Max().ToString("0.00") + " Avg:" + yDataInRange.Average().ToString("0.00");
                        s.Title.Text = s.T1 + "：" + s.ValueString;
                    }
                }
                #endregion

                //Y标注线
                if (_chart.ViewXY.Annotations.Count > 0)
                {
                    // These indexes need the three annotations from CreateAnnotation; the Count
                    // check above only rules out an empty collection.
                    AnnotationXY annotation1 = _chart.ViewXY.Annotations[1];
                    AnnotationXY annotation2 = _chart.ViewXY.Annotations[2];

                    if (_chart.ViewXY.Bands.Count > 0)
                    {
                        // The labels are anchored at the bottom edge of the plot area, converted
                        // to a value on the first Y axis.
                        float defaultY = (float)_chart.ViewXY.GetMarginsRect(true).Bottom;
                        _chart.ViewXY.YAxes[0].CoordToValue(defaultY, out double yValue, true);

                        annotation1.TargetAxisValues.X = e.NewBeginValue;
                        annotation2.TargetAxisValues.X = e.NewEndValue;

                        annotation1.TargetAxisValues.Y = annotation2.TargetAxisValues.Y = yValue;
                        // The labels show the band edges as dates to the second, taken from the
                        // event's new values.
                        annotation1.Text = _chart.ViewXY.XAxes[0].TimeString(e.NewBeginValue, "yyyy-MM-dd HH:mm:ss");
                        annotation2.Text = _chart.ViewXY.XAxes[0].TimeString(e.NewEndValue, "yyyy-MM-dd HH:mm:ss");

                        annotation1.Visible = annotation2.Visible = true;
                    }
                }

                _chart.EndUpdate();
            }
            catch (Exception ex)
            {
                log.Error("area:", ex);
                _chart.EndUpdate();
            }
        }

        /// <summary>
        /// 游标移动事件
        /// </summary>
        private void cursor_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            // UpdateCursorResult brackets its own updates with BeginUpdate and EndUpdate.
            e.CancelRendering = true;
            UpdateCursorResult();
        }

        #region 创建标注线
        /// <summary>
        /// 创建-标注线
        /// </summary>
        private void CreateAnnotation()
        {
            try
            {
                // Exactly three annotations are kept: 0 is the cursor time, and 1 and 2 are the
                // band begin and end. The offsets place 1 to the left and 0 and 2 to the right.
                annotationsList.Clear();

                for (int i = 0; i < 3; i++) //创建3个标注线
                {
                    // This requires at least one Y axis, otherwise axisYList[0] throws and the
                    // exception is logged.
                    AnnotationXY annotationXY = new AnnotationXY(_chart.ViewXY, axisXList[0], axisYList[0]);
                    annotationXY.Style = AnnotationStyle.AnchorCallout;
                    annotationXY.LocationCoordinateSystem = CoordinateSystem.AxisValues;
                    AnnotationXY annotation = annotationXY;
                    annotation.Sizing = AnnotationXYSizing.AutomaticResizing;

                    annotation.TextStyle.Font = new WpfFont("Lucida Console", 13, false, false);
                    annotation.TextStyle.Color = System.Windows.Media.Colors.Black;
                    annotation.AllowTargetMove = false;
                    annotation.Fill.Color = System.Windows.Media.Colors.White;
                    annotation.Fill.GradientColor = System.Windows.Media.Color.FromRgb(15, 240, 15);
                    annotation.BorderVisible = false;
                    // All three start hidden; AreaView, the band handler and UpdateCursorResult
                    // decide when each one shows.
                    annotation.Visible = false;
                    annotation.LocationRelativeOffset.Y = -50;

                    if (i == 0)
                    {
                        annotation.LocationRelativeOffset.X = 100;
                    }
                    if (i == 1)
                    {
                        annotation.LocationRelativeOffset.X = -100;
                    }
                    if (i == 2)
                    {
                        annotation.LocationRelativeOffset.X = 100;
                    }

                    annotationsList.Add(annotation);
                }


            }
            catch (Exception ex)
            {
                log.Error(new Exception(ex.Message, ex));
            }
        }

        /// <summary>
        /// 更新标注线
        /// </summary>
        private void UpdateCursorResult()
        {
            // Writes each series' value at the cursor X into its title and, while the cursor is
            // visible, moves annotation 0 to the bottom of the plot at the cursor time.
            _chart.BeginUpdate();
            // Only the first cursor is used, and LoadChart adds exactly one.
            LineSeriesCursor singleLineSeriesCursor = lineSeriesCursorsList[0];
            double yv = 0;
            int i = 1;
            bool retVal;
            // Each series title is hidden from the plot area here, and nothing in this file shows
            // it again; only the title text keeps changing.
            foreach (PointLineSeriesEx series in pointLineSeriesList)
            {
                //隐藏折线标题
                series.Title.Visible = false;
                retVal = false;
                retVal = SolveValueAccurate(series, singleLineSeriesCursor.ValueAtXAxis, out yv);
                if (retVal)
                {
                    // The value is not formatted: history points were rounded to two decimals when
                    // loaded, while live points carry the value as read.
                    series.ValueString = yv + series.Unit;
                }
                else
                {
                    // "--" appears when no value can be solved at the cursor X, for example when
                    // the cursor lies outside the data the series holds.
                    series.ValueString = "--" + series.Unit;
                }

                series.Title.Text = series.T1 + "：" + series.ValueString;
                i += 1;
            }

            //创建垂直提示线
            if (_chart.ViewXY.Annotations.Count > 0)
            {
                AnnotationXY mouseHint2 = _chart.ViewXY.Annotations[0];
                if (singleLineSeriesCursor.Visible)
                {
                    float defaultY = (float)_chart.ViewXY.GetMarginsRect(true).Bottom;
                    // The anchor sits at the bottom edge of the plot area, converted to a value on
                    // the first Y axis, the same placement the band labels use.
                    _chart.ViewXY.YAxes[0].CoordToValue(defaultY, out yv, true);

                    mouseHint2.TargetAxisValues.X = singleLineSeriesCursor.ValueAtXAxis;
                    mouseHint2.TargetAxisValues.Y = yv;

                    mouseHint2.Text = _chart.ViewXY.XAxes[0].TimeString(singleLineSeriesCursor.ValueAtXAxis, "yyyy-MM-dd HH:mm:ss");
                    mouseHint2.Visible = true;
                }
                else
                {
                    mouseHint2.Visible = false;
                }
            }

            _chart.EndUpdate();
        }

        /// <summary>
        /// 取值
        /// </summary>
        private bool SolveValueAccurate(PointLineSeries series, double xValue, out double yValue)
        {
            //y轴
            AxisY axisY = _chart.ViewXY.YAxes[series.AssignYAxisIndex];
            // yValue starts at 0 so the out parameter is assigned even when solving fails.
            yValue = 0;
            // The nearest stored point's Y value is reported, not an interpolated value.
            LineSeriesValueSolveResult lvr = series.SolveYValueAtXValue(xValue);
            if (lvr.SolveStatus == LineSeriesSolveStatus.Success)
            {
                yValue = series.Points[lvr.NearestDataPointIndex].Y;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 曲线越限标记
        /// </summary>
        /// <param name="ownerSeries"></param>
        /// <param name="x"></param>
        private void AddMarker(PointLineSeriesBase ownerSeries, double x)
        {
            try
            {
                // Markers are owned by the series and are discarded when the series is disposed.
                SeriesEventMarker em = new SeriesEventMarker(ownerSeries);
                em.Label.Visible = false;
                em.VerticalPosition = SeriesEventMarkerVerticalPosition.CenterOfSeries;
                em.HorizontalPosition = SeriesEventMarkerHorizontalPosition.Left;
                em.Symbol.Shape = SeriesMarkerPointShape.FilledCircle;
                em.Symbol.Color1 = System.Windows.Media.Colors.Red;
                em.Symbol.BorderColor = System.Windows.Media.Colors.White;
                em.Symbol.BorderWidth = 0.5;
                em.Symbol.Width = 8;
                em.Symbol.Height = 8;
                em.XValue = x;
                ownerSeries.SeriesEventMarkers.Add(em);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        #endregion

        #endregion

        #region 页面关闭
        /// <summary>
        /// Set by whoever hosts the page; releasing the mouse on the back element invokes it, and
        /// while it is null the click does nothing.
        /// </summary>
        public Action Close;
        private void Back_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Close?.Invoke();//页面关闭触发
        }
        #endregion

        private void scrollmode_Click(object sender, RoutedEventArgs e)
        {
            if (menuScrollmode.IsChecked == true)
            {
                // Scrolling keeps the latest point in view. None lets the user pan freely.
                axisXList[0].ScrollMode = XAxisScrollMode.Scrolling;
            }
            else
            {
                axisXList[0].ScrollMode = XAxisScrollMode.None;
            }
        }


        #region 页面属性
        /// <summary>
        /// These properties expose the collections this class fills. Each setter replaces the
        /// backing field that every method here uses, so a collection assigned from outside becomes
        /// the one series, axes and annotations are added to.
        /// </summary>
        public PointLineSeriesCollection PointLineSeriesList
        {
            get { return pointLineSeriesList; }
            set { pointLineSeriesList = value; }
        }
        public AxisXCollection AxisXList
        {
            get { return axisXList; }
            set { axisXList = value; }
        }
        public AxisYCollection AxisYList
        {
            get { return axisYList; }
            set { axisYList = value; }
        }
        public LegendBoxXYCollection LegendBoxesList
        {
            get { return legendBoxesList; }
            set { legendBoxesList = value; }
        }
        public LineSeriesCursorCollection LineSeriesCursorsList
        {
            get { return lineSeriesCursorsList; }
            set { lineSeriesCursorsList = value; }
        }
        public AnnotationXYCollection AnnotationsList
        {
            get { return annotationsList; }
            set { annotationsList = value; }
        }
        /// <summary>
        /// Named for snake layout, but it is the only layout object in this class, and YAxesStyle
        /// also sets it to Stacked or Layered for the other cases.
        /// </summary>
        public AxisLayout AxisLayoutSegmented
        {
            get { return axisLayout; }
            set { axisLayout = value; }
        }
        #endregion
    }
}
