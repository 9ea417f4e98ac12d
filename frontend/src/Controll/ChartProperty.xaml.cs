/*
 * Shows chartable parameters in eight groups: system, ODU, IDU, MS, chopping device, variable,
 * Modbus RTU and Modbus TCP. Each group has a header, a select-all check box, a scroll viewer and
 * a stack panel of ChartPropertyItem rows. LoadView runs the DAL queries and builds the rows on
 * the UI thread, and each row's CheckedChange and ColorChange events are re-raised through this
 * control's own events. Clicking a header closes every group and opens only that one. The Loaded
 * handler and LoadView both decide which group canvases show, from the protocol version and from
 * whether Modbus points exist for the current load data tag.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using dal;
using model;
using handler;
using util;
using log4net;
using backend.dal.modbus;
using modbus;

namespace frontend.Controll
{
    /// <summary>
    /// ChartProperty.xaml 的交互逻辑
    /// </summary>
    public partial class ChartProperty : UserControl
    {
        /// <summary>
        /// Every handler in the class catches its exceptions and logs them here instead of
        /// rethrowing, so a failed step never reaches the WPF dispatcher.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("ChartProperty");
        /// <summary>
        /// SelectStatus is the only code that takes this lock, so it keeps select-all passes from
        /// overlapping one another; it does not guard the panel rebuilds in LoadView.
        /// </summary>
        private readonly object parameterLock = new object();
        /// <summary>
        /// 系统参数Dal
        /// </summary>
        readonly SystemParameter_DAL systemParameter_DAL = SystemParameter_DAL.Instance;
        /// <summary>
        /// Raised when any row created by LoadView changes its check state; the flag and entity
        /// from the row are passed on unchanged.
        /// </summary>
        public event ChartPropertyItem.ChartPropertyItemEvent CheckedChange;
        /// <summary>
        /// Raised when any row created by LoadView changes its colour, with the same pass-through
        /// arguments as CheckedChange.
        /// </summary>
        public event ChartPropertyItem.ChartPropertyItemEvent ColorChange;

        /// <summary>
        /// Only wires event handlers. No rows exist until the host calls LoadView.
        /// </summary>
        public ChartProperty(){
            InitializeComponent();

            // Each header's MouseUp opens its own group and closes all the others (see
            // SetVisibility).
            sys_header.MouseUp += Sys_header_MouseUp;
            odu_header.MouseUp += Odu_header_MouseUp;
            idu_header.MouseUp += Idu_header_MouseUp;
            ms_header.MouseUp += Ms_header_MouseUp;
            cd_header.MouseUp += Cd_header_MouseUp;
            var_header.MouseUp += Var_header_MouseUp;
            mBus_header.MouseUp += MBus_header_MouseUp;
            mBus_tcp_header.MouseUp += MBus_tcp_header_MouseUp;

            // Click fires only on user interaction; setting IsChecked from code does not run these
            // select-all handlers.
            sys_ck.Click += Sys_ck_Click;
            odu_ck.Click += Odu_ck_Click;
            idu_ck.Click += Idu_ck_Click;
            ms_ck.Click += Ms_ck_Click;
            cd_ck.Click += Cd_ck_Click;
            var_ck.Click += Var_ck_Click;
            // The Modbus handlers are named Modbus_* while their controls use the mBus_* prefix.
            mBus_ck.Click += Modbus_ck_Click;
            mBus_tcp_ck.Click += Modbus_tcp_ck_Click;
            Loaded += ChartProperty_Loaded;
        }

        /// <summary>
        /// IsChecked is a nullable bool; ToBool turns it into the target state applied to every row
        /// in the group.
        /// </summary>
        private void Var_ck_Click(object sender, RoutedEventArgs e){
            try{
                SelectStatus(var_panel,var_ck.IsChecked.ToBool());
            }catch (System.Exception ex){
                log.Error(ex.StackTrace,ex);
            }
        }

        /// <summary>
        /// Same as the variable handler, applied to the IDU panel.
        /// </summary>
        private void Idu_ck_Click(object sender, RoutedEventArgs e){
            try{
                SelectStatus(idu_panel, idu_ck.IsChecked.ToBool());
            }catch (System.Exception ex){
                log.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Same pattern for the MS panel.
        /// </summary>
        private void Ms_ck_Click(object sender, RoutedEventArgs e){
            try{
                SelectStatus(ms_panel, ms_ck.IsChecked.ToBool());
            }catch (System.Exception ex){
                log.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Same pattern for the chopping-device panel.
        /// </summary>
        private void Cd_ck_Click(object sender, RoutedEventArgs e){
            try{
                SelectStatus(cd_panel, cd_ck.IsChecked.ToBool());
            }catch (System.Exception ex){
                log.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Same pattern for the ODU panel.
        /// </summary>
        private void Odu_ck_Click(object sender, RoutedEventArgs e){
            try{
                SelectStatus(odu_panel, odu_ck.IsChecked.ToBool());
            }catch (System.Exception ex){
                log.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Same pattern for the Modbus RTU panel.
        /// </summary>
        private void Modbus_ck_Click(object sender, RoutedEventArgs e){
            try{
                SelectStatus(mBus_panel, mBus_ck.IsChecked.ToBool());
            }catch (System.Exception ex){
                log.Error(ex.StackTrace, ex);
            }
        }
        /// <summary>
        /// Same pattern for the Modbus TCP panel.
        /// </summary>
        private void Modbus_tcp_ck_Click(object sender, RoutedEventArgs e){
            try{
                SelectStatus(mBus_tcp_panel, mBus_tcp_ck.IsChecked.ToBool());
            }catch (System.Exception ex){
                log.Error(ex.StackTrace, ex);
            }
        }
        /// <summary>
        /// Unlike the other group handlers, this one disables its check box for the length of the
        /// pass.
        /// </summary>
        private void Sys_ck_Click(object sender, RoutedEventArgs e){
            try{
                // SelectStatus catches its own exceptions, so the re-enable on the next line runs
                // even when a row fails.
                sys_ck.IsEnabled = false;
                SelectStatus(sys_panel, sys_ck.IsChecked.ToBool());
                sys_ck.IsEnabled = true;
            }catch (System.Exception ex){
                log.Error(ex.StackTrace, ex);
            }
        }
        /// <summary>
        /// Calls AllSelect with the same status on each child of the panel, in child order.
        /// </summary>
        private void SelectStatus(StackPanel panel, bool status){
            try{
                lock (parameterLock){
                    foreach(var c in panel.Children){
                        // A child that is not a ChartPropertyItem gives null here. The call on the
                        // next line then throws, and the loop stops at that child, leaving later
                        // rows unchanged. The exception is logged below.
                        var pItem = c as ChartPropertyItem;
                        pItem.AllSelect(status);
                    }                    
                }
            }catch (System.Exception ex){
                log.Error(ex.StackTrace, ex);
            }
        }
        /// <summary>
        /// Can run more than once, since WPF raises Loaded each time the control re-enters the
        /// visual tree. It only ever sets the Modbus canvases to Visible, so a group shown on an
        /// earlier load stays shown.
        /// </summary>
        void ChartProperty_Loaded(object sender, RoutedEventArgs e){
            // In the Modbus protocol the system, ODU, IDU and MS groups are hidden; the
            // chopping-device and variable groups stay.
            if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus){
                // Collapsing a canvas removes that group's header from layout entirely, so its
                // rows cannot be opened.
                sys_canvas.Visibility = Visibility.Collapsed;
                odu_canvas.Visibility = Visibility.Collapsed;
                idu_canvas.Visibility = Visibility.Collapsed;
                ms_canvas.Visibility = Visibility.Collapsed;

                // The TCP group can only be shown under Modbus, and only when points exist for the
                // current load data tag.
                if (ModbusTcpPointDataDAL.Instance.IsExistModbusPoint(HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag()))
                {
                    // This is the only place in the class that makes the TCP canvas visible;
                    // LoadView can collapse it again.
                    mBus_tcp_canvas.Visibility = Visibility.Visible;
                }
            }
            // The RTU check is outside the Modbus branch, so it applies to every protocol version.
            if (backend.dal.modbus.ModbusPointDataDAL.Instance.IsExistModbusPoint(HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag()))
            {
                // LoadView collapses this canvas again if the RTU parameter query returns null.
                mBus_canvas.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// May be called from a worker thread. The DAL queries run on the caller's thread, and
        /// every UI change goes through the synchronous Dispatcher.Invoke. One call per row lets
        /// the UI render between rows. A single catch covers the whole build, so a failure part-way
        /// leaves earlier groups filled and later ones empty.
        /// </summary>
        public void LoadView(){
            try{
                // Clears the old items first so a repeated load never stacks duplicates.
                this.Dispatcher.Invoke(() => {
                    sys_panel.Children.Clear();
                    odu_panel.Children.Clear();
                    idu_panel.Children.Clear();
                    ms_panel.Children.Clear();
                    cd_panel.Children.Clear();
                    var_panel.Children.Clear();
                    mBus_panel.Children.Clear();
                    mBus_tcp_panel.Children.Clear();
                });
                // All seven queries finish before any row is built.
                var sysParas = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.SYS,false);
                var oduParas = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU, false);
                var iduParas = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU, false);
                var csDustSensorParas = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.Ms, false);
                var csTemperSensorParas = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ChoppingDevice, false);
                // The RTU and TCP point sets are both looked up with the current system load data
                // tag, the same key the Loaded handler uses for its visibility checks.
                var mBusParas = backend.dal.modbus.ModbusPointDataDAL.Instance.GetParameterData(HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag());
                var mBusTcpParas = ModbusTcpPointDataDAL.Instance.GetParameterData(HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag());

                #region--系统参数--
                // A null list skips the group and leaves its panel empty after the clear above.
                // Unlike the Modbus groups, the group's canvas visibility is not changed.
                if (sysParas != null){
                    // Only rows whose ChartVisible equals the long value 1 become items. ToList
                    // fixes the filtered set before any dispatch happens.
                    foreach (var item in sysParas.Where(w => w.ChartVisible.Equals(1L)).ToList()){
                        // Each lambda captures that iteration's row. Invoke blocks until the row
                        // is added, so rows appear in the order the query returned them.
                        this.Dispatcher.Invoke(() => {
                            var pItem = new ChartPropertyItem();
                            pItem.YAxis = item.YAxisArea;

                            // The field name is used as a resource key for the display text. When
                            // no resource matches, Text is null.
                            pItem.Text = this.TryFindResource(item.Fields)?.ToString();
                            // Value carries the row's key: the field name here, and the point Id
                            // in the Modbus groups.
                            pItem.Value = item.Fields;
                            // The stored colour is a hex string, which ColorConversion turns into
                            // the row's colour.
                            pItem.Color = ColorConversion.ColorHx16toRGB(item.Colors);
                            pItem.DeviceType = DeviceTypeEnum.SYS;
                            pItem.MaxValue = item.MaxValue;
                            pItem.MinValue = item.MinValue;
                            // Metric gives the metric label; any other unit setting gives the
                            // imperial label.
                            pItem.Unit = SystemInfo.Instance.Unit == UnitEnum.Metric
                                ? item.Metric : item.Imperial;
                            // Both handlers just re-raise to this control's subscribers, so the
                            // host never subscribes to individual rows.
                            pItem.CheckedChange += PropertyItem_CheckedChange;
                            pItem.ColorChange += PropertyItem_ColorChange;
                            sys_panel.Children.Add(pItem);
                        });
                    }
                }
                #endregion--系统参数--

                #region--odu参数--
                // Built the same way as the system rows, differing only in source list, DeviceType
                // and target panel.
                if (oduParas != null){
                    foreach (var item in oduParas.Where(w => w.ChartVisible.Equals(1L)).ToList()){
                        this.Dispatcher.Invoke(() => {
                            var pItem = new ChartPropertyItem();
                            pItem.YAxis = item.YAxisArea;

                            pItem.Text = this.TryFindResource(item.Fields)?.ToString();
                            pItem.Value = item.Fields;
                            pItem.Color = ColorConversion.ColorHx16toRGB(item.Colors);
                            pItem.DeviceType = DeviceTypeEnum.ODU;
                            pItem.MaxValue = item.MaxValue;
                            pItem.MinValue = item.MinValue;
                            pItem.Unit = SystemInfo.Instance.Unit == UnitEnum.Metric
                                ? item.Metric : item.Imperial;
                            pItem.CheckedChange += PropertyItem_CheckedChange;
                            pItem.ColorChange += PropertyItem_ColorChange;
                            odu_panel.Children.Add(pItem);
                        });
                    }
                }

                #endregion--odu参数--

                #region--idu参数--

                // Same build again for IDU rows.
                if (iduParas != null){
                    foreach (var item in iduParas.Where(w => w.ChartVisible.Equals(1L)).ToList()){
                        this.Dispatcher.Invoke(() => {
                            var pItem = new ChartPropertyItem();
                            pItem.YAxis = item.YAxisArea;

                            pItem.Text = this.TryFindResource(item.Fields)?.ToString();
                            pItem.Value = item.Fields;
                            pItem.Color = ColorConversion.ColorHx16toRGB(item.Colors);
                            pItem.DeviceType = DeviceTypeEnum.IDU;
                            pItem.MaxValue = item.MaxValue;
                            pItem.MinValue = item.MinValue;
                            pItem.Unit = SystemInfo.Instance.Unit == UnitEnum.Metric
                                ? item.Metric : item.Imperial;
                            pItem.CheckedChange += PropertyItem_CheckedChange;
                            pItem.ColorChange += PropertyItem_ColorChange;
                            idu_panel.Children.Add(pItem);
                        });
                    }
                }

                #endregion--idu参数--

                #region--水泵参数--

                // Despite the region title, this block fills the MS group (ms panel).
                if (csDustSensorParas != null){
                    // Same build, tagged DeviceType.Ms.
                    foreach (var item in csDustSensorParas.Where(w => w.ChartVisible.Equals(1L)).ToList()){
                        this.Dispatcher.Invoke(() => {
                            var pItem = new ChartPropertyItem();
                            pItem.YAxis = item.YAxisArea;

                            pItem.Text = this.TryFindResource(item.Fields)?.ToString();
                            pItem.Value = item.Fields;
                            pItem.Color = ColorConversion.ColorHx16toRGB(item.Colors);
                            pItem.DeviceType = DeviceTypeEnum.Ms;
                            pItem.MaxValue = item.MaxValue;
                            pItem.MinValue = item.MinValue;
                            pItem.Unit = SystemInfo.Instance.Unit == UnitEnum.Metric
                                ? item.Metric : item.Imperial;
                            pItem.CheckedChange += PropertyItem_CheckedChange;
                            pItem.ColorChange += PropertyItem_ColorChange;
                            ms_panel.Children.Add(pItem);
                        });
                    }
                }

                #endregion--水泵参数--

                #region--中间件--

                // Despite the region title, this block fills the chopping-device group (cd
                // panel).
                if (csTemperSensorParas != null){
                    // Same build, tagged DeviceType.ChoppingDevice.
                    foreach (var item in csTemperSensorParas.Where(w => w.ChartVisible.Equals(1L)).ToList()){
                        this.Dispatcher.Invoke(() => {
                            var pItem = new ChartPropertyItem();
                            pItem.YAxis = item.YAxisArea;

                            pItem.Text = this.TryFindResource(item.Fields)?.ToString();
                            pItem.Value = item.Fields;
                            pItem.Color = ColorConversion.ColorHx16toRGB(item.Colors);
                            pItem.DeviceType = DeviceTypeEnum.ChoppingDevice;
                            pItem.MaxValue = item.MaxValue;
                            pItem.MinValue = item.MinValue;
                            pItem.Unit = SystemInfo.Instance.Unit == UnitEnum.Metric
                                ? item.Metric : item.Imperial;
                            pItem.CheckedChange += PropertyItem_CheckedChange;
                            pItem.ColorChange += PropertyItem_ColorChange;
                            cd_panel.Children.Add(pItem);
                        });
                    }
                }

                #endregion--中间件--


                #region--modbusRTU--
                if (mBusParas != null){
                    // There is no ToList here, so the filter is evaluated lazily while the rows
                    // are dispatched one at a time.
                    foreach (var item in mBusParas.Where(w => w.ChartVisible.Equals(1L))){
                        this.Dispatcher.Invoke(() => {
                            var pItem = new ChartPropertyItem();
                            pItem.YAxis = item.YAxisArea;

                            // With DeviceName "Pump", SlavedId 3 and ParametersName "Flow", the
                            // text is "Pump-从站3-Flow"; with an empty name it is "从站3-Flow". These
                            // rows skip the resource lookup.
                            if (!item.DeviceName.IsEmpty()){
                                pItem.Text = item.DeviceName + "-从站" + item.SlavedId + "-" + item.ParametersName;
                            }else{
                                pItem.Text = "从站" + item.SlavedId + "-" + item.ParametersName;
                            }

                            // Modbus rows are keyed by point Id, not field name.
                            pItem.Value = item.Id;
                            pItem.Color = ColorConversion.ColorHx16toRGB(item.Colors);
                            // Separates RTU rows from TCP rows, which otherwise carry the same
                            // kind of data.
                            pItem.DeviceType = DeviceTypeEnum.Modbus;
                            pItem.MaxValue = item.MaxValue;
                            pItem.MinValue = item.MinValue;
                            pItem.Unit = SystemInfo.Instance.Unit == UnitEnum.Metric
                                ? item.Metric : item.Imperial;
                            pItem.CheckedChange += PropertyItem_CheckedChange;
                            pItem.ColorChange += PropertyItem_ColorChange;
                            mBus_panel.Children.Add(pItem);
                        });
                    }
                }
                else{
                    // A null RTU result hides the whole group, overriding the Visible state the
                    // Loaded handler may have set.
                    this.Dispatcher.Invoke(() => {
                        mBus_canvas.Visibility = Visibility.Collapsed;
                    });
                }

                #endregion--modbusRTU--

                #region--modbusTCP--
                // Same build as RTU, except for DeviceType.Modbus_TCP and the TCP panel.
                if (mBusTcpParas != null){
                    foreach (var item in mBusTcpParas.Where(w => w.ChartVisible.Equals(1L))){
                        this.Dispatcher.Invoke(() => {
                            var pItem = new ChartPropertyItem();
                            pItem.YAxis = item.YAxisArea;

                            if (!item.DeviceName.IsEmpty()){
                                pItem.Text = item.DeviceName + "-从站" + item.SlavedId + "-" + item.ParametersName;
                            }else{
                                pItem.Text = "从站" + item.SlavedId + "-" + item.ParametersName;
                            }

                            pItem.Value = item.Id;
                            pItem.Color = ColorConversion.ColorHx16toRGB(item.Colors);
                            pItem.DeviceType = DeviceTypeEnum.Modbus_TCP;
                            pItem.MaxValue = item.MaxValue;
                            pItem.MinValue = item.MinValue;
                            pItem.Unit = SystemInfo.Instance.Unit == UnitEnum.Metric
                                ? item.Metric : item.Imperial;
                            pItem.CheckedChange += PropertyItem_CheckedChange;
                            pItem.ColorChange += PropertyItem_ColorChange;
                            mBus_tcp_panel.Children.Add(pItem);
                        });
                    }
                }
                else{
                    // A null TCP result hides the TCP group in the same way.
                    this.Dispatcher.Invoke(() => {
                        mBus_tcp_canvas.Visibility = Visibility.Collapsed;
                    });
                }

                #endregion--modbusTCP--
            }catch (System.Exception ex){
                // Only the exception is logged here, with no stack-trace message, and rows already
                // added stay in place.
                log.Error(ex);
            }
        }

        /// <summary>
        /// If no one is subscribed, the change is dropped without error.
        /// </summary>
        private void PropertyItem_ColorChange(bool isCheck, ChartPropertyEntity propertyEntity){
            ColorChange?.Invoke(isCheck, propertyEntity);
        }

        /// <summary>
        /// Pass-through like the colour handler.
        /// </summary>
        private void PropertyItem_CheckedChange(bool isCheck, ChartPropertyEntity propertyEntity){
            CheckedChange?.Invoke(isCheck, propertyEntity);
        }

        /// <summary>
        /// Puts every group into its closed look: grey header, scroll viewer Hidden (its space is
        /// kept in layout), header shifted to margin 25 and check box collapsed. Each header
        /// handler calls this first, so only one group is open at a time.
        /// </summary>
        private void SetVisibility(){
            // The grey (67,67,67) marks a closed header; an open one uses blue (0,145,215).
            sys_header.Foreground = new SolidColorBrush(Color.FromRgb(67, 67, 67));
            sys_sv.Visibility = Visibility.Hidden;

            odu_header.Foreground = new SolidColorBrush(Color.FromRgb(67, 67, 67));
            odu_sv.Visibility = Visibility.Hidden;

            idu_header.Foreground = new SolidColorBrush(Color.FromRgb(67, 67, 67));
            idu_sv.Visibility = Visibility.Hidden;

            ms_header.Foreground = new SolidColorBrush(Color.FromRgb(67, 67, 67));
            ms_sv.Visibility = Visibility.Hidden;

            cd_header.Foreground = new SolidColorBrush(Color.FromRgb(67, 67, 67));
            cd_sv.Visibility = Visibility.Hidden;

            var_header.Foreground = new SolidColorBrush(Color.FromRgb(67, 67, 67));
            var_sv.Visibility = Visibility.Hidden;

            mBus_header.Foreground = new SolidColorBrush(Color.FromRgb(67, 67, 67));
            mBus_sv.Visibility = Visibility.Hidden;

            mBus_tcp_header.Foreground = new SolidColorBrush(Color.FromRgb(67, 67, 67));
            mBus_tcp_sv.Visibility = Visibility.Hidden;

            // A closed header moves right to 25 while its check box is collapsed; an open header
            // returns to 15 with the check box shown.
            sys_header.Margin = new Thickness(25, 0, 0, 0);
            sys_ck.Visibility = Visibility.Collapsed;

            odu_header.Margin = new Thickness(25, 0, 0, 0);
            odu_ck.Visibility = Visibility.Collapsed;

            idu_header.Margin = new Thickness(25, 0, 0, 0);
            idu_ck.Visibility = Visibility.Collapsed;

            ms_header.Margin = new Thickness(25, 0, 0, 0);
            ms_ck.Visibility = Visibility.Collapsed;

            cd_header.Margin = new Thickness(25, 0, 0, 0);
            cd_ck.Visibility = Visibility.Collapsed;

            var_header.Margin = new Thickness(25, 0, 0, 0);
            var_ck.Visibility = Visibility.Collapsed;

            // exp_header and exp_ck are reset here too, though no handler in this class opens
            // them.
            exp_header.Margin = new Thickness(25, 0, 0, 0);
            exp_ck.Visibility = Visibility.Collapsed;

            // The closed Modbus headers get 15 on both sides instead of the 25 left margin the
            // other groups use.
            mBus_header.Margin = new Thickness(15, 0, 15, 0);
            mBus_ck.Visibility = Visibility.Collapsed;

            mBus_tcp_header.Margin = new Thickness(15, 0, 15, 0);
            mBus_tcp_ck.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Resets all groups, then opens the system group: blue header, visible rows, margin 15 and
        /// the select-all box shown.
        /// </summary>
        public void Sys_header_MouseUp(object sender, MouseButtonEventArgs e){
            SetVisibility();
            sys_header.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
            sys_sv.Visibility = Visibility.Visible;

            sys_header.Margin = new Thickness(15, 0, 0, 0);
            sys_ck.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same opening step for ODU.
        /// </summary>
        public void Odu_header_MouseUp(object sender, MouseButtonEventArgs e){
            SetVisibility();
            odu_header.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
            odu_sv.Visibility = Visibility.Visible;

            odu_header.Margin = new Thickness(15, 0, 0, 0);
            odu_ck.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same opening step for IDU.
        /// </summary>
        public void Idu_header_MouseUp(object sender, MouseButtonEventArgs e){
            SetVisibility();
            idu_header.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
            idu_sv.Visibility = Visibility.Visible;

            idu_header.Margin = new Thickness(15, 0, 0, 0);
            idu_ck.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same opening step for MS.
        /// </summary>
        public void Ms_header_MouseUp(object sender, MouseButtonEventArgs e){
            SetVisibility();
            ms_header.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
            ms_sv.Visibility = Visibility.Visible;

            ms_header.Margin = new Thickness(15, 0, 0, 0);
            ms_ck.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same opening step for the chopping-device group.
        /// </summary>
        public void Cd_header_MouseUp(object sender, MouseButtonEventArgs e){
            SetVisibility();
            cd_header.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
            cd_sv.Visibility = Visibility.Visible;

            cd_header.Margin = new Thickness(15, 0, 0, 0);
            cd_ck.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same opening step for the variable group.
        /// </summary>
        public void Var_header_MouseUp(object sender, MouseButtonEventArgs e){
            SetVisibility();
            var_header.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
            var_sv.Visibility = Visibility.Visible;

            var_header.Margin = new Thickness(15, 0, 0, 0);
            var_ck.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same opening step for Modbus RTU. It sets margin 15 only on the left, which differs from
        /// this header's closed margin.
        /// </summary>
        public void MBus_header_MouseUp(object sender, MouseButtonEventArgs e){
            SetVisibility();
            mBus_header.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
            mBus_sv.Visibility = Visibility.Visible;

            mBus_header.Margin = new Thickness(15, 0, 0, 0);
            mBus_ck.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Same opening step for Modbus TCP.
        /// </summary>
        public void MBus_tcp_header_MouseUp(object sender, MouseButtonEventArgs e){
            SetVisibility();
            mBus_tcp_header.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
            mBus_tcp_sv.Visibility = Visibility.Visible;

            mBus_tcp_header.Margin = new Thickness(15, 0, 0, 0);
            mBus_tcp_ck.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Clears the check state of items in the listed groups; the MS and chopping-device
        /// groups are not in this list and keep their state.
        /// </summary>
        public void CancelSelect(){
            // The explicit cast in foreach throws on any child that is not a ChartPropertyItem.
            // Nothing here catches it, so it reaches the caller and leaves later panels unchanged.
            foreach (ChartPropertyItem item in sys_panel.Children){
                item.IsCheckStatus = false;
            }

            foreach (ChartPropertyItem item in odu_panel.Children){
                item.IsCheckStatus = false;
            }

            foreach (ChartPropertyItem item in idu_panel.Children){
                item.IsCheckStatus = false;
            }

            foreach (ChartPropertyItem item in var_panel.Children){
                item.IsCheckStatus = false;
            }

            foreach (ChartPropertyItem item in mBus_panel.Children){
                item.IsCheckStatus = false;
            }

            foreach (ChartPropertyItem item in mBus_tcp_panel.Children)
            {
                item.IsCheckStatus = false;
            }
        }

        /// <summary>
        /// Shows or hides the MS or chopping-device group header by device type; other device types are ignored.
        /// </summary>
        public void MiddlewareIsVisible(DeviceTypeEnum deviceType, bool isVisible){
            // Hiding collapses the header canvas and hides the rows.
            if (deviceType == DeviceTypeEnum.Ms && !isVisible){
                ms_canvas.Visibility = Visibility.Collapsed;
                ms_sv.Visibility = Visibility.Hidden;
            }

            if (deviceType == DeviceTypeEnum.ChoppingDevice && !isVisible){
                cd_canvas.Visibility = Visibility.Collapsed;
                cd_sv.Visibility = Visibility.Hidden;
            }

            // Using & on two bools gives the same result as && but evaluates both sides. Showing
            // restores only the canvas, so the rows stay hidden until the header is clicked.
            if (deviceType == DeviceTypeEnum.Ms & isVisible){
                ms_canvas.Visibility = Visibility.Visible;
            }

            if (deviceType == DeviceTypeEnum.ChoppingDevice & isVisible){
                cd_canvas.Visibility = Visibility.Visible;
            }
        }
    }
}
