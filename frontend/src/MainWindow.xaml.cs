/*
 * Runs the main window of the monitoring tool. It is a borderless shell that shows one cached view
 * at a time in home_viewPage, opens drop-down menus from the nav icons, and starts or stops device
 * monitoring. The constructor wires every control to its handler. MainWindow_Loaded centers the
 * window, starts a clock loop and preselects the stored protocol; that combo change runs
 * SetHandler, which swaps the monitor, history and serial service implementations held in shared
 * singletons. OpenMonitor probes serial ports or Modbus links on a worker task, uses GetSystem to
 * find systems, and can be cancelled from the loading overlay through openMonitorTaskTokenSource.
 * StopMonitor and Close_MouseUp tear these links down, and every code-driven change to the system
 * combo is wrapped in isClick so CtuSsytem ignores it.
 */
using backend.dal.modbus;
using backend.dal.System;
using backend.model.System;
using backend.service;
using backend.util;
using constant;
using dal;
using frontend.Controll;
using frontend.Form;
using frontend.Form.Data;
using frontend.Form.Monitor;
using frontend.Form.Setting;
using frontend.Properties;
using handler;
using helper;
using log4net;
using Microsoft.Win32;
using model;
using modbus;
using Newtonsoft.Json;
using NPOI.SS.Formula.Functions;
using service;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using util;

namespace frontend
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Window source captured in SourceInitialized. ResizeWindow sends its native message to
        /// this handle, so a resize drag only works once the window has a handle.
        /// </summary>
        private HwndSource _HwndSource;

        /// <summary>
        /// Restored (non-maximized) size used by SetWindowSize. It starts at 1366 by 768 and is
        /// overwritten with the actual size whenever the pointer moves over a resize handle, so
        /// leaving maximized returns to the last dragged size.
        /// </summary>
        private double window_Height = 768;
        private double window_Width = 1366;

        private new static ILog log = LogManager.GetLogger("MainWindow");

        /// <summary>
        /// Win32 SendMessage import, used only by ResizeWindow to hand a resize drag over to the
        /// system.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// True while the window fills the work area. It blocks DragMove, hides the resize handles
        /// and chooses the branch SetWindowSize takes.
        /// </summary>
        private bool isWindowMax = false;
        /// <summary>
        /// Set by IsMoveForm and checked by MoveForm before it calls DragMove.
        /// </summary>
        private bool isMoveForm = false;
        /// <summary>
        /// Last connection status drawn in the status label. It starts false, so an initial false
        /// report from the serial service changes nothing on screen.
        /// </summary>
        private bool serialPortConnectionStaus = false;


        private DateTime autoExportDateTime = new DateTime();


        /// <summary>
        /// Both are shared singletons, so the upgrade state read here is the same state other parts
        /// of the program see and change.
        /// </summary>
        private FirmwareUpgradeHandler firmwareUpgradeHandler = FirmwareUpgradeHandler.Instance;
        private CommonDAL commonDAL = CommonDAL.Instance;


        /// <summary>
        /// Every view below is created once and reused, so its state survives switching between
        /// views; OpenView only changes which instance sits in home_viewPage.
        /// </summary>
        private FormSystemCycleDiagram formSystemCycleDiagram = new FormSystemCycleDiagram();

        private FormParameterList formParameterList = new FormParameterList();
        private FormSystemStatus formSystemStatus = new FormSystemStatus();
        private FormFirmwareUpgrade formFirmwareUpgrade = new FormFirmwareUpgrade();
        private FormFaultCodeManage formFaultCodeManage = new FormFaultCodeManage();
        private FormFaultDiagnosis formFaultDiagnosis = new FormFaultDiagnosis();
        private FormFaultAnalysis formFaultAnalysis = new FormFaultAnalysis();
        private FormRefrigerantSystemDiagram formRefrigerantSystemDiagram = new FormRefrigerantSystemDiagram();
        private FormDeviceControlRecord formDeviceControlRecord = new FormDeviceControlRecord();

        // 系统设置
        private FormSystemSetting formSystemSetting = new FormSystemSetting();

        /// <summary>
        /// Built on demand by ShowParameterCurve and set back to null when the protocol, the data
        /// source or the monitoring run changes, so the next open builds a fresh curve view.
        /// </summary>
        private FormParameterCurve formParameterCurve;
        private SerialPortServiceImpl serialPortServiceImpl = SerialPortServiceImpl.Instance;
        /// <summary>
        /// Counts quick presses on the logo. The clickTime timer resets it to zero when 150 ms pass
        /// between a release and the next press.
        /// </summary>
        private int clickCount = 0;
        private System.Timers.Timer clickTime = new System.Timers.Timer() { Interval = 150, Enabled = false };
        /// <summary>
        /// Once the hidden control group has been shown, the logo handlers return at once and stop
        /// counting.
        /// </summary>
        private bool controlVisible = false;

        /// <summary>
        /// Raised around every code-driven change to combox_selectSystem, so the SelectionChanged
        /// handler (CtuSsytem) returns early instead of switching systems.
        /// </summary>
        private bool isClick = false;
        private bool cutProtocol = false;
        /// <summary>
        /// While true, the protocol combo handler returns without switching; the handler's finally
        /// block resets it to false after every change it handles.
        /// </summary>
        private bool sProtocol = false;

        /// <summary>
        /// System addresses that answered during the last GetSystem probe, in ascending order from
        /// 0 to 7.
        /// </summary>
        private List<int> systemList = new();
        /// <summary>
        /// Recreated by each OpenMonitor run. The loading overlay's cancel action cancels it, and
        /// the probe loops check it before each port and each address.
        /// </summary>
        private CancellationTokenSource openMonitorTaskTokenSource;

        /// <summary>
        /// Only wires event handlers; no port is opened and no data is loaded until
        /// MainWindow_Loaded and the monitor buttons run.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // The handle source only exists once the window source is initialized, which is why it
            // is captured in this event and not in the constructor body.
            this.SourceInitialized += (sender, _) =>
            {
                //获取窗体句柄
                _HwndSource = PresentationSource.FromVisual((Visual)sender) as HwndSource;
            };


            // Only the bottom, right and bottom-right handles are wired. Pressing one starts a
            // native resize in that direction, and moving over one sets the matching cursor.
            size_Bottom.PreviewMouseDown += ResizeRectangle_PreviewMouseDown;
            size_Right.PreviewMouseDown += ResizeRectangle_PreviewMouseDown;
            size_BottomRight.PreviewMouseDown += ResizeRectangle_PreviewMouseDown;

            size_Bottom.MouseMove += ResizeRectangle_MouseMove;
            size_Right.MouseMove += ResizeRectangle_MouseMove;
            size_BottomRight.MouseMove += ResizeRectangle_MouseMove;

            // Restores the arrow cursor that the move handler set while the pointer was over a
            // handle.
            size_Bottom.MouseLeave += (s, e) => { this.Cursor = Cursors.Arrow; };
            size_Right.MouseLeave += (s, e) => { this.Cursor = Cursors.Arrow; };
            size_BottomRight.MouseLeave += (s, e) => { this.Cursor = Cursors.Arrow; };


            // 指南针
            guide.MouseLeftButtonUp += Guide_MouseUp;
            guide.MouseEnter += Guide_MouseEnter;
            guide.MouseLeave += Guide_MouseLeave;

            guide_border.MouseLeftButtonUp += Guide_MouseUp;
            guide_border.MouseEnter += Guide_MouseEnter;
            guide_border.MouseLeave += Guide_MouseLeave;

            Loaded += MainWindow_Loaded;
            // Environment.Exit ends the whole process, including the endless clock loop and any
            // other worker threads started from this window.
            Closed += (s, e) =>
            {
                Environment.Exit(0);

            };
            // 最小化
            min.MouseLeftButtonUp += Min_MouseUp;
            // 窗口调整
            max.MouseLeftButtonUp += Max_MouseUp;
            // 关闭
            close.MouseLeftButtonUp += Close_MouseUp;

            // 打开监测
            img_openMonitor.MouseLeftButtonUp += OpenMonitor;
            // The image and the text of each monitor button share one handler, so clicking either
            // does the same thing.
            text_openMonitor.MouseLeftButtonUp += OpenMonitor;
            // 停止监测
            img_stopMonitor.MouseLeftButtonUp += StopMonitor;
            text_stopMonitor.MouseLeftButtonUp += StopMonitor;

            // Double-clicking the window with the left button toggles between maximized and
            // restored, exactly like the max button.
            win.MouseDoubleClick += (s, e) =>
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    Max_MouseUp(null, null);
                }
            };
            // Both entering and leaving set isMoveForm to the opposite of isWindowMax, so a left
            // press anywhere on the window drags it whenever it is not maximized.
            win.MouseEnter += IsMoveForm;
            win.MouseLeave += IsMoveForm;
            win.MouseLeftButtonDown += MoveForm;

            // 选择系统
            selectSysImg.MouseLeftButtonUp += (s, e) =>
            {
                // The arrow image next to the system combo only opens its drop-down; the choice
                // itself is handled by SelectionChanged.
                combox_selectSystem.IsDropDownOpen = true;
            };
            // The four menu navs open their drop-down menus, while the debug and helper navs open
            // their screens directly.
            nav_monitor.MouseLeftButtonUp += Nav_MouseUp;
            nav_diagnose.MouseLeftButtonUp += Nav_MouseUp;
            nav_setting.MouseLeftButtonUp += Nav_MouseUp;
            nav_data.MouseLeftButtonUp += Nav_MouseUp;
            nav_debug.MouseLeftButtonUp += Nav_debug_MouseUp;
            nav_helper.MouseLeftButtonUp += (s, e) => { ShowAboutUs(); };
            // The button on the serial error panel hides that panel and goes straight to the
            // system settings view, where the port can be changed.
            button_setSerialPort.Click += (s, e) =>
            {
                grid_serialPort_error.Visibility = Visibility.Hidden;
                ShowSystemSetting();
            };

            // Leaving any drop-down menu grid hides all four, so at most one menu is ever visible.
            grid_menu_monitor.MouseLeave += Grid_menu_MouseLeave;
            grid_menu_diagnose.MouseLeave += Grid_menu_MouseLeave;
            grid_menu_setting.MouseLeave += Grid_menu_MouseLeave;
            grid_menu_data.MouseLeave += Grid_menu_MouseLeave;



            // Both user picks and code changes arrive here; CtuSsytem returns early while isClick
            // is set.
            combox_selectSystem.SelectionChanged += (s, e) =>
            {
                CtuSsytem(e);  // 切换系统
            };

            // Maps the combo index to a protocol: 0 is V8, 1 V6, 2 V4 and 3 Modbus, the inverse of
            // SetSelectProtocol. Code that sets SelectedIndex (SelectSerialPort, ShowLoadData,
            // OpenMonitor, the parameter settings dialog) also lands here, so each of those
            // switches the service implementations through SetHandler.
            combox_selectProtocol.SelectionChanged += (s, e) =>
            {
                try
                {
                    if (sProtocol)
                    {
                        return;
                    }

                    cutProtocol = true;
                    switch (this.combox_selectProtocol.SelectedIndex)
                    {
                        case 0:
                            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;
                            break;
                        case 1:
                            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V6;
                            break;
                        case 2:
                            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V4;
                            break;
                        case 3:
                            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.Modbus;
                            break;
                    }

                    // Stores the choice through SerialPortInfoDAL. SelectSerialPort reads it back
                    // with GetFinallyTag on the next start to preselect the same protocol.
                    SerialPortInfoDAL.Instance.SetFinallyTag();
                    // Installs the services and parameter configuration for the new protocol. Any
                    // exception on this path is swallowed, and sProtocol still resets in finally.
                    SetHandler();
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    sProtocol = false;
                }
            };
            // Like the system selector, the arrow image only opens the protocol drop-down.
            selectProtocol.MouseLeftButtonUp += (s, e) =>
            {
                combox_selectProtocol.IsDropDownOpen = true;
            };

            // System.Timers.Timer raises Elapsed on a thread-pool thread. This handler only
            // touches the counter and the timer, never a UI element.
            clickTime.Elapsed += (s, e) =>
            {
                clickCount = 0;
                clickTime.Stop();
            };

            // Logo
            logo.PreviewMouseLeftButtonDown += (s, e) =>
            {
                if (controlVisible)
                {
                    return;
                }

                clickTime.Stop();
                clickCount++;
                if (clickCount >= 5)
                {
                    controll_group.Visibility = Visibility.Visible;
                    controlVisible = true;
                }
                
            };
            logo.PreviewMouseLeftButtonUp += (s, e) =>
            {
                if (controlVisible)
                {
                    return;
                }

                // Arming the reset timer on release means the gap that is measured runs from a
                // release to the next press.
                clickTime.Start();
            };



            #region 系统状态
            // 参数列表
            menu_parameterList.MouseUp += (s, e) =>
            {
                // Opening the list from the menu also unloads any device control panel, so it
                // shows the plain parameter list.
                ShowParameterList();
            };
            // 标准控制
            menu_standardControll.MouseUp += (s, e) =>
            {
                ShowDeviceControll(s);
            };
            // 高级控制
            menu_advancedControll.MouseUp += (s, e) =>
            {
                ShowDeviceControll(s);
            };
            // 系统状态
            menu_systemStatus.MouseUp += (s, e) =>
            {
                // The menu label is passed as sender, and because it is not null ShowSystemStatus
                // skips LoadView; only a null sender reloads the status view.
                ShowSystemStatus(s);
            };
            // 参数曲线
            menu_parameterCurve.MouseUp += (s, e) =>
            {
                ShowParameterCurve();
            };
            // 系统图
            menu_systemDiagram.MouseUp += (s, e) =>
            {
                // Two diagrams live under the monitor menu: the refrigerant system diagram here
                // and the cycle diagram on the next entry.
                ShowSystemDiagram();
            };
            menu_systemDiagram2.MouseUp += (s, e) =>
            {
                ShowSystemDiagram2();
            };

            #endregion 系统状态


            #region 故障诊断
            // 故障码管理
            menu_faultCodeManage.MouseUp += (s, e) =>
            {
                ShowFaultCodeManage();
            };
            // 故障诊断
            menu_faultDiagnosis.MouseUp += (s, e) =>
            {
                ShowFaultDiagnosis();
            };

            #endregion 故障诊断

            #region 系统设置
            // 系统设置
            menu_systemSetting.MouseUp += (s, e) =>
            {
                ShowSystemSetting();
            };
            // 参数设置
            menu_parameterSetting.MouseUp += (s, e) =>
            {
                ShowParameterSetting();
            };
            // 开发者设置
            menu_devSetting.MouseUp += (s, e) =>
            {
                ShowDeveloperSetting();
            };

            #endregion 系统设置
            #region 数据管理
            // 数据导出
            menu_exportData.MouseUp += (s, e) =>
            {
                // Export, save and load are separate dialogs; save and load change the
                // SQLiteHelper data path that the rest of the program reads.
                ShowExportData();
            };
            // 数据保存
            menu_saveData.MouseUp += (s, e) =>
            {
                ShowSaveData();
            };
            // 数据打开
            menu_loadData.MouseUp += (s, e) =>
            {
                ShowLoadData();
            };
            // 数据分析
            menu_dataAnalysis.MouseUp += (s, e) =>
            {
                ShowFaultDataAnalysis();
            };
            // 控制记录
            menu_deviceControlRecord.MouseUp += (s, e) =>
            {
                // Control records is a cached view, like the diagnosis screens, and closes back to
                // system status.
                ShowDeviceControlRecord();
            };
            #endregion 数据管理


            #region 固件升级
            // The notification can arrive from a worker thread, so the warning is shown through
            // the dispatcher.
            firmwareUpgradeHandler.UpgradeNotifications += () =>
            {
                Dispatcher.Invoke(() =>
                {
                    MsgBox.ShowWarning(this.TryFindResource("main_msg_upgradeTask")?.ToString(), true);
                });
            };



            #endregion 固件升级


            // 监听串口断开状态
            serialPortServiceImpl.SerialPortService.ConnectionStausAction += SerialPortConnectionStatus;


            // Both the bell and its red dot open the notification dialog.
            inform.PreviewMouseLeftButtonUp += (s, e) =>
            {
                OpenNotifyWindow();
            };
            ellipse_inform.PreviewMouseLeftButtonUp += (s, e) =>
            {
                OpenNotifyWindow();
            };



            // Cancelling the overlay cancels the current OpenMonitor token. For Modbus the serial
            // and Modbus connections are also closed right away instead of waiting for the probe
            // loop to reach its next token check.
            loading.CancelAction += () =>
            {
                openMonitorTaskTokenSource?.Cancel();
                if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                {
                    serialPortServiceImpl.SerialPortService.CloseConnection();
                    ModbusHelper.Instance.CloseConnection();
                }
            };
        }

        private void OpenNotifyWindow()
        {
            try
            {
                // The unread dot is hidden before the dialog opens, so it stays hidden after the
                // modal dialog closes; errors from the dialog are swallowed.
                ellipse_inform.Visibility = Visibility.Collapsed;
                var formNotify = new FormNotify();
                formNotify.ShowDialog();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 监听串口连接状态
        /// </summary>
        /// <param name="name"></param>
        /// <param name="status"></param>
        private void SerialPortConnectionStatus(string name, bool status)
        {
            // Reports that repeat the current status are dropped, so the label only repaints on a
            // real change.
            if (serialPortConnectionStaus == status)
            {
                return;
            }

            // Called by the serial service, which can run off the UI thread, so the label update
            // goes through Dispatcher.Invoke. The field is updated after the invoke returns.
            Dispatcher.Invoke(() =>
            {
                // An empty or null name clears the port label; StopMonitor passes an empty name
                // with false when a Modbus run ends.
                text_linkCom.Content = string.IsNullOrEmpty(name) ? "" : name;
                if (status)
                {
                    lb_serialPortStatus.Background = new SolidColorBrush(Colors.LawnGreen);
                }
                else
                {
                    lb_serialPortStatus.Background = new SolidColorBrush(Colors.Red);
                }
            });

            serialPortConnectionStaus = status;
        }

        /// <summary>
        /// 设置远程
        /// </summary>
        /// <param name="v"></param>
        private void SetRemote(bool v)
        {
            // Enables or disables the monitor buttons and both selectors as one group; Invoke lets
            // any thread call it.
            Dispatcher.Invoke(() =>
            {
                img_openMonitor.IsEnabled = v;
                text_openMonitor.IsEnabled = v;
                img_stopMonitor.IsEnabled = v;
                text_stopMonitor.IsEnabled = v;
                combox_selectSystem.IsEnabled = v;
                selectSysImg.IsEnabled = v;
                combox_selectProtocol.IsEnabled = v;
                selectProtocol.IsEnabled = v;
            });
        }

        /// <summary>
        /// 读取故障数据
        /// </summary>
        private async void ShowFaultDataAnalysis()
        {
            // Menus are hidden before the modal file dialog so none is left open behind it.
            HiddenMenu();

            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "*.txt|*.txt";
            openFileDialog.Title = this.TryFindResource("main_txt_openFile")?.ToString();
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // The text file is parsed on a worker thread while the loading overlay runs. The view
            // opens only if ReadFaultTxt reports success; otherwise a warning is shown.
            var isOk = false;
            loading.SetText = "Loading";
            loading.Visibility = Visibility.Visible;
            loading.Start();
            await Task.Run(() =>
            {
                isOk = FaultAnalysisHandler.Instance.ReadFaultTxt(openFileDialog.FileName);
            });
            loading.Visibility = Visibility.Collapsed;
            loading.Stop();
            if (isOk)
            {
                // The ??= operator attaches the close callback only the first time this cached
                // view is opened, so repeated opens don't chain extra callbacks.
                formFaultAnalysis.Close ??= () => { CloseView(formFaultAnalysis); };
                if (!OpenView(formFaultAnalysis)) return;
                // The data nav is highlighted only after OpenView succeeds, because OpenView has
                // just reset every nav icon to normal.
                nav_data.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_data_s2x);
            }
            else
                MsgBox.ShowWarning(this.TryFindResource("main_msg_hint")?.ToString(), true);
        }

        /// <summary>
        /// 关于我们
        /// </summary>
        private void ShowAboutUs()
        {
            HiddenMenu();
            // FormAboutUs is modal, so the help icon shows its selected image only while the
            // dialog is open and returns to normal right after.
            nav_helper.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_help_s2x);
            var formAboutUs = new FormAboutUs();
            formAboutUs.ShowDialog();

            nav_helper.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_help2x);
        }


        /// <summary>
        /// 故障码管理
        /// </summary>
        private void ShowFaultCodeManage()
        {
            // Same pattern as the other cached views: attach the close callback once, hide the
            // menus, swap the view in, and highlight the diagnose icon only if OpenView returned
            // true.
            formFaultCodeManage.Close ??= () => { CloseView(formFaultCodeManage); };
            HiddenMenu();
            if (!OpenView(formFaultCodeManage))
            {
                return;
            }
            nav_diagnose.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_diagnosis_s2x);
        }

        /// <summary>
        /// 故障诊断
        /// </summary>
        private void ShowFaultDiagnosis()
        {
            formFaultDiagnosis.Close ??= () => { CloseView(formFaultDiagnosis); };
            HiddenMenu();
            if (!OpenView(formFaultDiagnosis))
            {
                return;
            }
            nav_diagnose.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_diagnosis_s2x);
        }

        /// <summary>
        /// 开发者设置
        /// </summary>
        private void ShowDeveloperSetting()
        {
            HiddenMenu();
            // Developer settings open in a fresh modal dialog each time and leave the current view
            // in place.
            nav_setting.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_set_s2x);
            var formDeveloperSetting = new FormDeveloperSetting();
            // ShowDialog returns a nullable bool, and .Value reads it; only a true result rebuilds
            // the parameter list controls.
            if (formDeveloperSetting.ShowDialog().Value)
            {
                formParameterList?.RefreshControl();
            }
            nav_setting.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_set2x);
        }

        /// <summary>
        /// 打开数据
        /// </summary>
        private void ShowLoadData()
        {
            try
            {
                // Loading a history file is refused while live monitoring runs, because the chosen
                // file replaces the SQLiteHelper data path that the live run writes through.
                if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus())
                {
                    MsgBox.ShowWarning(this.TryFindResource("main_msg_loadHistData")?.ToString());
                    return;
                }

                HiddenMenu();
                // 清除旧数据
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.ClearOldData(false);

                // The dialog starts in the folder of the last loaded database. With none stored,
                // it starts in Database\<protocol> under the application folder, for example
                // ...\Database\V8 while V8 is selected.
                var lastFolderPath = MiscDataDAL.Instance.GetPropertyData("LastDataBaseFolderPath");
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Filter = "*.db|*.db";
                openFileDialog.Title = this.TryFindResource("main_txt_fileDialgTitle")?.ToString();
                if (string.IsNullOrEmpty(lastFolderPath))
                {
                    openFileDialog.InitialDirectory = string.Format("{0}Database\\{1}", AppDomain.CurrentDomain.BaseDirectory, SystemInfo.Instance.ProtocolVersion);
                }
                else
                {
                    openFileDialog.InitialDirectory = lastFolderPath;
                }
                if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                var filePath = openFileDialog.FileName;
                // From here on, SQLiteHelper.Db reads the chosen file, and that file's folder is
                // stored for the next load.
                SQLiteHelper.SetDataFilePath = filePath;
                MiscDataDAL.Instance.Update("LastDataBaseFolderPath", Path.GetDirectoryName(filePath));

                // A file with a Common table stores its protocol as an integer. The value is cast
                // to the enum and pushed into the combo, which fires the protocol handler and runs
                // SetHandler for that protocol.
                if (SQLiteHelper.Db.Exists("select 1 from sqlite_master WHERE name = 'Common'"))
                {
                    var table = SQLiteHelper.Db.GetTable("select value from Common WHERE Property = 'ProtocolVersion'");
                    if (table.Rows.Count > 0)
                    {
                        SystemInfo.Instance.ProtocolVersion = (ProtocolVersionEnum)table.Rows[0]["value"].ToInt();
                        SetSelectProtocol(SystemInfo.Instance.ProtocolVersion);
                    }
                }

                // Callbacks are attached only once. The history service later calls SelectSystem
                // with the system addresses found in the file, and StopMonitor with null
                // arguments.
                HistoricalDataServiceImpl.Instance.HistoricalDataService.StopMonitor ??= () => { StopMonitor(null, null); };

                // Mirrors the live flow in GetSystem. It fills the combo with one entry per
                // address; with several systems the user picks one and a cancel falls back to the
                // first, and with exactly one that system is selected. Each combo change is
                // wrapped in isClick so CtuSsytem doesn't react.
                HistoricalDataServiceImpl.Instance.HistoricalDataService.SelectSystem ??= (count) =>
                    {
                        Dispatcher.Invoke(() =>
                        {
                            isClick = true;
                            combox_selectSystem.Items.Clear();
                            isClick = false;
                        });

                        foreach (var item in count)
                        {
                            Dispatcher.Invoke(() =>
                            {
                                combox_selectSystem.Items.Add($"{this.TryFindResource("main_txt_system")?.ToString()}-{item}");
                            });
                        }

                        if (count.Count > 1)
                        {
                            Dispatcher.Invoke(() =>
                            {

                                FormSelectSystem formSelectSystem = new FormSelectSystem(count);
                                var result = formSelectSystem.ShowDialog();
                                if (result == false)
                                {
                                    SystemInfo.Instance.SystemAddress = count[0];
                                    isClick = true;
                                    combox_selectSystem.SelectedIndex = 0;
                                    isClick = false;
                                }
                                else
                                {
                                    isClick = true;
                                    combox_selectSystem.SelectedValue = $"{this.TryFindResource("main_txt_system")?.ToString()}-{SystemInfo.Instance.SystemAddress}";
                                    isClick = false;
                                }

                            });
                        }
                        else if (count.Count == 1)
                        {
                            SystemInfo.Instance.SystemAddress = count[0];
                            Dispatcher.Invoke(() =>
                            {
                                isClick = true;
                                combox_selectSystem.SelectedIndex = 0;
                                isClick = false;
                            });
                        }
                    };

                // The load tag is set only after the protocol switch above, because SetHandler
                // clears it; set earlier, it would be undone.
                formParameterCurve = null;
                HistoricalDataServiceImpl.Instance.HistoricalDataService.SetSystemLoadDataTag(true);
                // LoadData reads the chosen file through the installed history service, then the
                // table and field setup runs against the same file.
                HistoricalDataServiceImpl.Instance.HistoricalDataService.LoadData();
                HistoricalDataServiceImpl.Instance.CreateTableAndAddFiled();
                // Start and end times come from the history service. If either is empty, both are
                // read instead from properties stored in the file.
                var monitorTime = HistoricalDataServiceImpl.Instance.HistoricalDataService.GetMonitorTime();
                string startMonitorTime = monitorTime.Item1;
                var endMonitorTime = monitorTime.Item2;
                if (startMonitorTime.IsEmpty() || endMonitorTime.IsEmpty())
                {
                    startMonitorTime = SQLiteHelper.GetPropertyValue("StartMonitorTime");
                    endMonitorTime = SQLiteHelper.GetPropertyValue("EndMonitorTime");
                }

                // A 100 ms pause on the UI thread comes before the parameter list opens on the
                // loaded data.
                Thread.Sleep(100);
                ShowParameterList();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private async void ShowSaveData()
        {
            try
            {
                // Kept so the previous database path can be restored if the chosen file holds
                // tables that don't match the current protocol.
                var oldConnect = SQLiteHelper.GetConnectPath();
                HiddenMenu();
                var openFileDialog = new System.Windows.Forms.SaveFileDialog();
                openFileDialog.Filter = "*.db|*.db";
                openFileDialog.Title = this.TryFindResource("main_txt_fileDialgTitle")?.ToString();
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The save flag is raised for the length of the save and cleared in finally
                    // whatever happens.
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetSaveDataStatus(true);
                    var length = openFileDialog.FileName.Length;

                    // The timestamp is inserted three characters before the end, which is just
                    // before .db. Choosing run.db gives "run", then a yyyy-MM-dd HH-mm-ss stamp,
                    // then ".db", with no separator.
                    var dataPath = openFileDialog.FileName.Insert(length - 3, DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss"));
                    SQLiteHelper.SetDataFilePath = dataPath;
                    // A new file is created empty and the using block closes its handle at once.
                    // It then gets base tables for V8 or V6 on a worker thread; for V4 and Modbus
                    // it stays empty.
                    if (!File.Exists(dataPath))
                    {
                        using (File.Create(dataPath))
                        {
                        }
                        await Task.Run(() =>
                            {
                                switch (SystemInfo.Instance.ProtocolVersion)
                                {
                                    case ProtocolVersionEnum.V8:
                                        DatabaseUtil.CreateBaseDataV8();
                                        break;
                                    case ProtocolVersionEnum.V6:
                                        DatabaseUtil.CreateBaseDataV6();
                                        break;
                                    default:
                                        break;
                                }
                            }
                        );
                    }
                    else
                    {

                        // The name carries a timestamp to the second, so this branch is reached
                        // only when that exact file already exists. The old path is restored and a
                        // warning shown unless the file has the table for the current protocol
                        // (SYS_E0 for V6, FRM_ODU_C0_FF for V8); an ODU_70_0 table triggers the
                        // restore in either case.
                        if (!((commonDAL.QueryTabelExist("SYS_E0") && SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6) ||
                            (commonDAL.QueryTabelExist("FRM_ODU_C0_FF") && SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8)) ||
                            commonDAL.QueryTabelExist("ODU_70_0"))
                        {
                            SQLiteHelper.SetDataFilePath = oldConnect;
                            MsgBox.ShowWarning(this.TryFindResource("main_txt_fileName")?.ToString());
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetSaveDataStatus(false);
            }
        }

        /// <summary>
        /// 设置通讯版本
        /// </summary>
        /// <param name="protocolVersion"></param>
        private void SetSelectProtocol(ProtocolVersionEnum protocolVersion)
        {
            // Inverse of the protocol combo mapping. Changing SelectedIndex raises
            // SelectionChanged, so this also switches the handlers unless that index is already
            // selected; any other value leaves the combo as it is.
            switch (protocolVersion)
            {
                case ProtocolVersionEnum.V8:
                    combox_selectProtocol.SelectedIndex = 0;
                    break;

                case ProtocolVersionEnum.V6:
                    combox_selectProtocol.SelectedIndex = 1;
                    break;

                case ProtocolVersionEnum.V4:
                    combox_selectProtocol.SelectedIndex = 2; break;

                case ProtocolVersionEnum.Modbus:
                    combox_selectProtocol.SelectedIndex = 3; break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 数据导出
        /// </summary>
        private void ShowExportData()
        {
            // Export runs in its own modal dialog, and the data icon stays highlighted only while
            // the dialog is open.
            HiddenMenu();
            nav_data.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_data_s2x);
            var formDataExport = new FormDataExport();
            formDataExport.ShowDialog();
            nav_data.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_data2x);
        }

        /// <summary>
        /// 系统图
        /// </summary>
        private void ShowSystemDiagram()
        {
            try
            {
                // Failures while opening a diagram are logged, and the current view stays as
                // OpenView left it.
                formRefrigerantSystemDiagram.Close ??= () => { CloseView(formRefrigerantSystemDiagram); };
                HiddenMenu();
                if (!OpenView(formRefrigerantSystemDiagram))
                {
                    return;
                }
                nav_monitor.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_monitor_s2x);
            }
            catch (Exception ex)
            {
                log.Error("打开系统图失败", ex);
            }
        }

        /// <summary>
        /// 控制记录
        /// </summary>
        private void ShowDeviceControlRecord()
        {
            formDeviceControlRecord.Close ??= () => { CloseView(formDeviceControlRecord); };
            HiddenMenu();
            if (!OpenView(formDeviceControlRecord))
            {
                return;
            }
            nav_data.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_data_s2x);
        }

        /// <summary>
        /// 系统循环图
        /// </summary>
        private void ShowSystemDiagram2()
        {
            try
            {
                // Attaches the close callback once, the same as ??= elsewhere.
                if (formSystemCycleDiagram.Close == null)
                {
                    formSystemCycleDiagram.Close = () => { CloseView(formSystemCycleDiagram); };
                }

                HiddenMenu();
                if (!OpenView(formSystemCycleDiagram))
                {
                    return;
                }
                nav_monitor.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_monitor_s2x);
            }
            catch (Exception ex)
            {
                log.Error("打开系统循环图失败", ex);
            }
        }

        /// <summary>
        /// 参数曲线
        /// </summary>
        private void ShowParameterCurve()
        {
            try
            {
                // The curve view is the only one built on demand; it is created again on the first
                // open after each reset to null.
                if (formParameterCurve == null)
                {
                    formParameterCurve = new FormParameterCurve(true);
                    if (formParameterCurve.Close == null)
                    {
                        formParameterCurve.Close = () => { CloseView(formParameterCurve); };
                    }
                }

                HiddenMenu();
                if (!OpenView(formParameterCurve))
                {
                    return;
                }
                nav_monitor.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_monitor_s2x);
            }
            catch (Exception ex)
            {
                log.Error("打开曲线失败", ex);
            }
        }

        private void Nav_debug_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Firmware upgrade is offered only for V8 and V6. Modbus and V4 show a notice and
                // return before any view changes.
                if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus ||
                    SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V4)
                {
                    MsgBox.ShowInformation("不支持OTA升级", true);
                    return;
                }

                if (formFirmwareUpgrade.Close == null)
                {
                    formFirmwareUpgrade.Close = () => { CloseView(formFirmwareUpgrade); };
                }

                HiddenMenu();
                // The debug nav uses its own selected image, home_icon_upgrade_1, and SetMenuImage
                // resets it to home_icon_upgrade_0.
                if (!OpenView(formFirmwareUpgrade))
                {
                    return;
                }
                HiddenMenu();
                nav_debug.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_upgrade_1);

            }
            catch (Exception ex)
            {
                log.Error("打开固件升级失败", ex);
            }
        }

        /// <summary>
        /// 查询并选择版本
        /// </summary>
        private void SelectSerialPort()
        {
            // Reads the stored last choice and selects its protocol in the combo. The resulting
            // SelectionChanged runs SetHandler, which is how the services are set up at startup.
            var obj = SerialPortInfoDAL.Instance.GetFinallyTag();
            SetSelectProtocol(obj.ProtocolVersion);
        }
        /// <summary>
        /// 系统设置
        /// </summary>
        private void ShowSystemSetting()
        {
            // System settings is a cached view, so whatever is edited there stays on the same
            // instance between visits.
            formSystemSetting.Close ??= () => { CloseView(formSystemSetting); };
            HiddenMenu();
            if (!OpenView(formSystemSetting))
            {
                return;
            }
            nav_setting.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_set_s2x);
        }
        /// <summary>
        /// 参数设置
        /// </summary>
        private void ShowParameterSetting()
        {
            try
            {
                HiddenMenu();
                nav_setting.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_set_s2x);
                // A new dialog is built on each open. Its SelectProtocolVersion event moves the
                // combo, which switches the handlers through the protocol combo handler.
                var formParameterSetting = new FormParameterSetting();
                formParameterSetting.SelectProtocolVersion += (s) => { SetSelectProtocol(s); };
                formParameterSetting.ShowDialog();
                // After the modal dialog closes, its flags decide what to refresh. Chart
                // visibility changes refresh the curve and the list parameters; loading
                // intermediate variables rebuilds the list controls.
                if (formParameterSetting.isModifyChartVisible)
                {
                    formParameterCurve?.parameterRefreshEvent?.Invoke();
                    formParameterList?.ParameterRefresh();
                }
                if (formParameterSetting.isLoadIntermediateVariable)
                {
                    formParameterList?.RefreshControl();
                }

                nav_setting.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_set2x);

            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 选择系统
        /// </summary>
        /// <param name="e"></param>
        private void CtuSsytem(SelectionChangedEventArgs e)
        {
            try
            {
                // Code-driven selection changes are ignored.
                if (isClick) return;
                var obj = ((ComboBox)e.Source).SelectedValue?.ToString();
                // Only the final character of the entry text is parsed, so an entry ending in -3
                // gives address 3. A null selection throws here, and the exception ends in the
                // catch below.
                SystemInfo.Instance.SystemAddress = (obj.Substring(obj.Length - 1, 1)).ToInt();
                // In history mode the Odu and Idu online data are reloaded from the file for the
                // new address. The curve view is dropped so it is rebuilt, and the parameter list
                // opens.
                if (HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag())
                {
                    formParameterCurve = null;
                    HistoricalDataServiceImpl.Instance.HistoricalDataService.LoadOduOnline();
                    HistoricalDataServiceImpl.Instance.HistoricalDataService.LoadIduOnline();
                    System.Windows.Forms.Application.DoEvents();
                    ShowParameterList();
                }
                else
                {
                    // 在线监控
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StopTxThread(true);
                    Thread.Sleep(1000);
                    System.Windows.Forms.Application.DoEvents();

                    MsgBox.ShowInformation(this.TryFindResource("main_msg_systemCut")?.ToString());
                    ShowSystemStatus(null);
                    serialPortServiceImpl.SerialPortService.DisposeReceiveQueue();
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StartTxThread(false);
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void Grid_menu_MouseLeave(object sender, MouseEventArgs e)
        {
            HiddenMenu();
        }

        private void Nav_MouseUp(object sender, MouseButtonEventArgs e)
        {
            HiddenMenu();
            var nav_Name = (sender as Image).Name;
            switch (nav_Name)
            {
                case "nav_monitor":
                    this.grid_menu_monitor.Visibility = Visibility.Visible;
                    break;

                case "nav_setting":
                    this.grid_menu_setting.Visibility = Visibility.Visible;
                    break;

                case "nav_data":
                    this.grid_menu_data.Visibility = Visibility.Visible;
                    break;

                case "nav_diagnose":
                    this.grid_menu_diagnose.Visibility = Visibility.Visible;
                    break;
            }
        }

        private void HiddenMenu()
        {
            grid_menu_monitor.Visibility = Visibility.Hidden;
            grid_menu_setting.Visibility = Visibility.Hidden;
            grid_menu_data.Visibility = Visibility.Hidden;
            grid_menu_diagnose.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Every view switch goes through here. Nav icons are reset to their normal images, the
        /// host panel is emptied, pending UI messages are pumped with DoEvents, and then the view
        /// is added. Callers highlight their nav icon only when this returns true.
        /// </summary>
        private bool OpenView(UIElement uIElement)
        {
            try
            {
                SetMenuImage();
                home_viewPage.Children.Clear();
                System.Windows.Forms.Application.DoEvents();
                home_viewPage.Children.Add(uIElement);
                return true;
            }
            catch (Exception ex)
            {
                // On an exception the view is still added and false is returned, so callers skip
                // their icon highlight and follow-up work.
                home_viewPage.Children.Add(uIElement);
                return false;
            }
        }
        /// <summary>
        /// The argument is ignored: closing any view returns to system status, with a non-null
        /// sender so LoadView doesn't run again.
        /// </summary>
        private void CloseView(UIElement uIElement)
        {
            ShowSystemStatus(new object());
        }

        /// <summary>
        /// 系统状态 
        /// </summary>
        /// <param name="sender"></param>
        private void ShowSystemStatus(object sender)
        {
            try
            {
                HiddenMenu();
                if (!OpenView(formSystemStatus))
                {
                    return;
                }
                // A null sender marks a fresh start (monitoring opened, system or protocol
                // switched) and reloads the view; any other sender just shows it.
                if (sender == null)
                {
                    formSystemStatus.LoadView();
                }
                // Attached once: the status view can jump to the parameter list focused on the
                // address it reports.
                formSystemStatus.oduSkipEvent ??= (address) =>
                {
                    OpenParameterList(address);
                };
                nav_monitor.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_monitor_s2x);
            }
            catch (Exception ex)
            {
                log.Error("打开系统概览图失败", ex);
            }
        }


        /// <summary>
        /// 设备控制
        /// </summary>
        /// <param name="sender"></param>
        private void ShowDeviceControll(object sender)
        {
            try
            {
                // The sender must be the Label itself, and its name chooses the level: standard
                // control loads the advanced level and advanced control the developer level. The
                // label text is passed along.
                Label label = (Label)sender;
                if (OpenParameterList())
                {
                    if (label.Name.Equals("menu_standardControll"))
                    {
                        formParameterList.LoadDeviceControl(label.Content.ToString(), LevelType.advanced);
                    }

                    if (label.Name.Equals("menu_advancedControll"))
                    {
                        formParameterList.LoadDeviceControl(label.Content.ToString(), LevelType.developer);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("打开参数列表标准控制错误", ex);
            }
        }

        /// <summary>
        /// With no address, oduSkipAddress is set to null, so the list opens with no jump target.
        /// ShowSystemStatus passes the address reported by the status view.
        /// </summary>
        private bool OpenParameterList(int? address = null)
        {
            try
            {
                formParameterList.Close ??= () => { CloseView(formParameterList); };
                HiddenMenu();
                if (!OpenView(formParameterList))
                {
                    return false;
                }

                formParameterList.oduSkipAddress = address;

                nav_monitor.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_monitor_s2x);

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 参数列表
        /// </summary>
        private void ShowParameterList()
        {

            try
            {
                if (OpenParameterList())
                {
                    // Opens the plain list by removing any device control panel loaded earlier.
                    formParameterList.UnloadDeviceControl();
                }

            }
            catch (Exception ex)
            {
                log.Error("打开参数列表错误", ex);
            }
        }

        #region 指南针
        private void Guide_MouseLeave(object sender, MouseEventArgs e)
        {
            guide_border.Background = System.Windows.Media.Brushes.Transparent;
        }

        /// <summary>
        /// Hover highlight for the guide's close area; leaving it makes the background transparent
        /// again.
        /// </summary>
        private void Guide_MouseEnter(object sender, MouseEventArgs e)
        {
            guide_border.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 145, 215));
        }

        /// <summary>
        /// Clicking the guide hides it; MainWindow_Loaded also collapses it after about three
        /// seconds.
        /// </summary>
        private void Guide_MouseUp(object sender, MouseButtonEventArgs e)
        {
            grid_guide.Visibility = Visibility.Hidden;
        } 
        #endregion

        // 移动窗口
        private void MoveForm(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, which is why this handler is on
            // MouseLeftButtonDown; it never runs while the window is maximized.
            if (isMoveForm && !isWindowMax)
            {
                DragMove();
            }
        }

        // 是否按下鼠标可以移动窗体
        private void IsMoveForm(object sender, MouseEventArgs e)
        {
            if (!isWindowMax)
            {
                isMoveForm = true;


            }
            else
            {
                isMoveForm = false;
            }
        }

        /// <summary>
        /// true shows the open button with its on image and the stop button with its off image;
        /// false does the reverse. Invoke lets worker code call it.
        /// </summary>
        private void SetMonitorButtonStatus(bool status)
        {

            Dispatcher.Invoke(() =>
            {
                if (status)
                {
                    img_openMonitor.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_button_icon_on2x);
                    img_stopMonitor.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_button_icon_off2x);
                }
                else
                {
                    img_openMonitor.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_button_icon_off2x);
                    img_stopMonitor.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_button_icon_on2x);
                }
            });

        }

        /// <summary>
        /// 停止监控
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StopMonitor(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // 加载数据
                var isLoadData = HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag();
                if (!isLoadData)
                {
                    var endMonitorTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");// 结束监测时间
                    SQLiteHelper.SetPropertyValue("EndMonitorTime", endMonitorTime);
                }
                if (!MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus())
                {
                    return;
                }

                // A running upgrade must be cancelled first, and declining leaves monitoring
                // running. The one-second sleep gives the cancel time to take effect before the
                // links close.
                if (firmwareUpgradeHandler.GetUpgradeStatus())
                {
                    if (MsgBox.ShowYesAndNo(this.TryFindResource("main_msg_upgradeTaskCancel")?.ToString()))
                    {
                        firmwareUpgradeHandler.CancelTask();
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        return;
                    }
                }

                // Teardown order: buttons and status flags first, then transports. Modbus closes
                // the RTU and TCP links, clears the port label and stops both transmit threads;
                // other protocols stop the transmit thread, close the serial port and stop the
                // Modbus transmit thread.
                SetMonitorButtonStatus(false);
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetMonitorStatus(false);

                SystemInfo.Instance.ModbusRtuConnectState = false;
                SystemInfo.Instance.SystemRunMonitorTime = 0;
                if(SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                {
                    ModbusHelper.Instance.CloseConnection();
                    ModbusHelper.Instance.CloseTcpConnection();
                    SerialPortConnectionStatus("", false);
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StopTxThread(true);
                    ModbusTcpMonitorDeviceHandler.Instance.StopTxThread(true);
                }
                else
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StopTxThread(true);
                    serialPortServiceImpl.SerialPortService.CloseConnection();
                    ModbusHelper.Instance.CloseConnection();
                    ModbusMonitorDeviceHandler.Instance.StopTxThread(true);
                }
                // For every protocol the upgrade is cancelled and stopped, the actual port name
                // cleared and the curve view unloaded.
                firmwareUpgradeHandler.CancelTask();
                firmwareUpgradeHandler.StopUpgradeFirmware();
                SystemInfo.Instance.PracticalPortName = string.Empty;
                formParameterCurve?.Unload(true);

                // Protocol selection, which OpenMonitor disables for the length of a run, is
                // enabled again.
                Dispatcher.Invoke(() =>
                {
                    selectProtocol.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.System_icon_open_2x);
                    selectProtocol.IsEnabled = true;
                    combox_selectProtocol.IsEnabled = true;
                });

            }
            catch (Exception ex)
            {
                log.Error("Stop the monitor function failed.", ex);
            }
        }

        /// <summary>
        /// 监控
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void OpenMonitor(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var startMonitorTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");


                // Nothing happens if monitoring is already running.
                if (!MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus())
                {
                    bool isSaveDataToHistoryDatabase = false;
                    // In history mode the user must confirm leaving the loaded file, and declining
                    // aborts. Next they choose whether data goes into the history database; if so,
                    // Modbus point data from the loaded file is copied into the config database.
                    // Either way, settings, parameter configuration and intermediate variables are
                    // reloaded from the config database.
                    if (HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag())
                    {
                        if (!MsgBox.ShowYesAndNo(this.TryFindResource("main_msg_hint2")?.ToString()))
                        {
                            return;
                        }
                        HistoricalDataServiceImpl.Instance.HistoricalDataService.SetSystemLoadDataTag(false);

                        isSaveDataToHistoryDatabase = MsgBox.ShowYesAndNo(this.TryFindResource("main_msg_hint3")?.ToString());
                        if (isSaveDataToHistoryDatabase)
                        {
                            var pointInfos = ModbusPointDataDAL.Instance.GetModbusDevicePointData(SQLiteHelper.Db);
                            if (pointInfos != null)
                            {
                                backend.dal.ParamConfigDAL.Instance.ExportOrImportModbusDevicePoint(pointInfos, true, dbHelper: SQLiteHelper.ConfigDb);
                            }
                        }

                        SystemSettingEntity settingEntity = SystemSetting_DAL.Instance.GetSystemSettingInfo(SQLiteHelper.ConfigDb);
                        SystemInfo.Instance.VarConfigFilesUid = settingEntity.VarConfigFilesUid;
                        DeviceParameterConfigHandler.Init(SystemInfo.Instance.ProtocolVersion);
                        MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadParameter(true);
                        IntermediateVariableHandler.Instance.InitIntermediateVariableConfig(true, false);
                        MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadParamListOriginAction?.Invoke();
                        formParameterList?.RefreshControl();
                        formParameterList?.ParameterRefresh();
                    }

                    SetMonitorButtonStatus(true);

                    // false means busy: the overlay appears and the nav and monitor buttons are
                    // disabled until ShowLoading(true) in finally.
                    ShowLoading(false);
                    // 隐藏连接错误页面
                    grid_serialPort_error.Visibility = Visibility.Hidden;
                    // A new token for each run; the overlay's cancel action cancels whichever
                    // token is current.
                    openMonitorTaskTokenSource = new CancellationTokenSource();
                    SystemInfo.Instance.ModbusRtuConnectState = false;
                    var isOpen = false;
                    var isModbusRtuOpen = false;
                    var isModbusTcpOpen = false;
                    // Baud rate, stop bits and parity come from SystemInfo, filled by SetHandler
                    // from the stored port entry. Data bits are fixed at 8 and the read timeout at
                    // 3000 ms.
                    var config = new SerialPortConfig
                    {
                        BaudRate = SystemInfo.Instance.BaudRate,
                        DataBits = 8,
                        StopBits = SystemInfo.Instance.StopBits,
                        Parity = SystemInfo.Instance.Parity,
                        ReadTimeout = 3000
                    };
                    // Collects one message per failed port; they are shown together if no port
                    // connects.
                    StringBuilder errMsg = new StringBuilder();


                    // V4, V6 and V8 probing runs on a worker thread so the overlay stays
                    // responsive; the loop reaches the UI only through Dispatcher.Invoke.
                    if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6 ||
                        SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8 ||
                        SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V4)
                    {
                        await Task.Run(() =>
                        {
                            string msg = null;


                            if (SystemInfo.Instance.PortName.Equals("Auto"))
                            {
                                // Auto tries every port name in descending string order. For
                                // example, COM1, COM3 and COM10 are tried as COM3, COM10, COM1.
                                var ports = SerialPort.GetPortNames().OrderByDescending(o => o).ToArray();

                                foreach (var port in ports)
                                {
                                    // Cancellation is checked before each port. The exception
                                    // leaves the task and reaches OpenMonitor's
                                    // OperationCanceledException handler through the await.
                                    openMonitorTaskTokenSource.Token.ThrowIfCancellationRequested();
                                    config.PortName = port;
                                    serialPortServiceImpl.SerialPortService.OpenConnection(config, ref msg, false);

                                    // The device service can report a protocol other than the one
                                    // selected. In that case SystemInfo is updated and the combo
                                    // moved to match.
                                    var v = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetProtocolVersion(SystemInfo.Instance.ProtocolVersion);
                                    if (SystemInfo.Instance.ProtocolVersion != v)
                                    {
                                        SystemInfo.Instance.ProtocolVersion = v;
                                        Dispatcher.Invoke(() =>
                                        {
                                            SetSelectProtocol(SystemInfo.Instance.ProtocolVersion);
                                        });
                                    }

                                    isOpen = GetSystem(config, ref msg);

                                    // A failed probe flips V8 to V6 or V6 to V8 (V4 stays as it
                                    // is) and retries once. A second failure records the message,
                                    // closes the port and moves on to the next one.
                                    if (!isOpen)
                                    {
                                        if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8)
                                        {
                                            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V6;
                                        }
                                        else if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6)
                                        {
                                            SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;
                                        }
                                        Dispatcher.Invoke(() =>
                                        {
                                            SetSelectProtocol(SystemInfo.Instance.ProtocolVersion);
                                        });
                                        isOpen = GetSystem(config, ref msg);
                                        if (!isOpen)
                                        {
                                            if (!string.IsNullOrEmpty(msg))
                                            {
                                                errMsg.Append(msg + ";" + "\r\n");
                                            }
                                            serialPortServiceImpl.SerialPortService.CloseConnection();
                                            continue;
                                        }
                                    }


                                    // The first port that yields a system ends the scan and is
                                    // stored as PracticalPortName.
                                    if (isOpen)
                                    {
                                        SystemInfo.Instance.PracticalPortName = port;
                                        break;
                                    }

                                }
                            }
                            else
                            {
                                // A fixed port goes through the same detect, probe and single
                                // retry, but there is no other port to fall back to.
                                config.PortName = SystemInfo.Instance.PortName;
                                SystemInfo.Instance.PracticalPortName = SystemInfo.Instance.PortName;
                                serialPortServiceImpl.SerialPortService.OpenConnection(config, ref msg, false);
                                var v = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetProtocolVersion(SystemInfo.Instance.ProtocolVersion);
                                if (SystemInfo.Instance.ProtocolVersion != v)
                                {
                                    SystemInfo.Instance.ProtocolVersion = v;
                                    Dispatcher.Invoke(() =>
                                    {
                                        SetSelectProtocol(SystemInfo.Instance.ProtocolVersion);
                                    });
                                }
                                isOpen = GetSystem(config, ref msg);
                                if (!isOpen)
                                {
                                    if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8)
                                    {
                                        SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V6;
                                    }
                                    else if(SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6)
                                    {
                                        SystemInfo.Instance.ProtocolVersion = ProtocolVersionEnum.V8;
                                    }
                                    Dispatcher.Invoke(() =>
                                    {
                                        SetSelectProtocol(SystemInfo.Instance.ProtocolVersion);
                                    });
                                    isOpen = GetSystem(config, ref msg);
                                    if (!isOpen)
                                    {
                                        if (!string.IsNullOrEmpty(msg))
                                        {
                                            errMsg.Append(msg + ";" + "\r\n");
                                        }
                                        serialPortServiceImpl.SerialPortService.CloseConnection();
                                    }

                                }
                            }


                            // Once a link is found, a JSON write of FUNC.DATETIME carrying the
                            // current local time is sent, and one second is allowed before
                            // monitoring starts.
                            if (isOpen)
                            {
                                var json = "{\"key\":\"FUNC.DATETIME\",\"ope\":\"w\",\"value\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + "\"}";
                                SerialPortServiceImpl.Instance.SerialPortService.SendCommand(json, true);
                                Thread.Sleep(1000);
                            }
                        });

                    }

                    if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                    {
                        // Both point tables are read first. With neither RTU nor TCP points
                        // configured there is nothing to poll, so the run stops with a warning and
                        // the overlay is hidden.
                        var modbusDevicePointInfos = ModbusPointDataDAL.Instance.GetParameterData(false);
                        var modbusTcpDevicePointInfos = ModbusTcpPointDataDAL.Instance.GetParameterData(false);
                        if ((modbusDevicePointInfos.Count <= 0) && (!(modbusTcpDevicePointInfos.Count > 0)))
                        {
                            SetMonitorButtonStatus(false);
                            ShowLoading(true);
                            MsgBox.ShowWarning("未配置点位表");
                            return;
                        }

                        await Task.Run(() =>
                        {
                            string msg = null;

                            // RTU is tried only when RTU points exist. A port counts as connected
                            // when GetOduOnlineInfo(0) returns at least one entry; otherwise the
                            // serial and Modbus connections are closed before the next port.
                            if (modbusDevicePointInfos != null && modbusDevicePointInfos.Count > 0)
                            {
                                if (SystemInfo.Instance.PortName.Equals("Auto"))
                                {
                                    var ports = SerialPort.GetPortNames().OrderByDescending(o => o).ToArray();

                                    foreach (var port in ports)
                                    {
                                        openMonitorTaskTokenSource.Token.ThrowIfCancellationRequested();
                                        config.PortName = port;
                                        serialPortServiceImpl.SerialPortService.OpenConnection(config, ref msg, true);
                                        var onlineInfo = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnlineInfo(0);
                                        if (onlineInfo != null && onlineInfo.Count > 0)
                                        {
                                            isOpen = true;
                                            isModbusRtuOpen = true;
                                            break;
                                        }
                                        else
                                        {
                                            serialPortServiceImpl.SerialPortService.CloseConnection();
                                            ModbusHelper.Instance.CloseConnection();
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    config.PortName = SystemInfo.Instance.PortName;
                                    SystemInfo.Instance.PracticalPortName = SystemInfo.Instance.PortName;
                                    serialPortServiceImpl.SerialPortService.OpenConnection(config, ref msg, true);
                                    var onlineInfo = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnlineInfo(0);

                                    // For a fixed port, cancellation is checked after the query,
                                    // so a cancel during the query still stops the run here.
                                    openMonitorTaskTokenSource.Token.ThrowIfCancellationRequested();

                                    if (onlineInfo != null && onlineInfo.Count > 0)
                                    {
                                        isOpen = true;
                                        isModbusRtuOpen = true;
                                    }
                                    else
                                    {
                                        serialPortServiceImpl.SerialPortService.CloseConnection();
                                        ModbusHelper.Instance.CloseConnection();
                                    }
                                }
                            }

                            openMonitorTaskTokenSource.Token.ThrowIfCancellationRequested();

                            // TCP is checked independently of RTU, so either link alone sets
                            // isOpen, and both can run together.
                            if (modbusTcpDevicePointInfos != null && modbusTcpDevicePointInfos.Count > 0)
                            {
                                var onlineInfo = ModbusTcpMonitorDeviceHandler.Instance.GetOduOnlineInfo(0);
                                if (onlineInfo != null && onlineInfo.Count > 0)
                                {
                                    isOpen = true;
                                    isModbusTcpOpen = true;
                                }
                            }
                        });
                    }

                    HistoricalDataServiceImpl.Instance.IsImportConfig = false;
                    if (isOpen)
                    {
                        // Unless the user chose to save into the loaded history database,
                        // SQLiteHelper is disposed and a new base database is created for this
                        // protocol and port. On failure an error is shown, the buttons reset, the
                        // links closed and the method returns.
                        if (!isSaveDataToHistoryDatabase)
                        {
                            SQLiteHelper.Dispose();
                            if (!DatabaseUtil.CreateBaseData(SystemInfo.Instance.ProtocolVersion, config.PortName))
                            {
                                Dispatcher.Invoke(() =>
                                {
                                    MsgBox.ShowError("Create the database file failed ,for details please check the error log");

                                });
                                this.SetMonitorButtonStatus(false);
                                serialPortServiceImpl.SerialPortService.CloseConnection();
                                ModbusHelper.Instance.CloseConnection();
                                return;
                            }
                        }

                        // Monitoring is flagged and the run counter reset before the transmit
                        // threads start. For Modbus, the RTU and TCP threads each start only if
                        // their link opened; every other protocol starts the device thread.
                        MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetMonitorStatus(true);
                        SystemInfo.Instance.SystemRunMonitorTime = 0;
                        if(SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus && isModbusRtuOpen)
                        {
                            MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StartTxThread(false);
                        }
                        if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus && isModbusTcpOpen)
                        {
                            ModbusTcpMonitorDeviceHandler.Instance.StartTxThread(false);
                        }
                        if(SystemInfo.Instance.ProtocolVersion != ProtocolVersionEnum.Modbus)
                        {
                            MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StartTxThread(false);
                        }
                        // ModbusRtuConnectState was reset to false at the start of this run. If it
                        // was set during the probe, the Modbus handler's transmit thread runs as
                        // well.
                        if (SystemInfo.Instance.ModbusRtuConnectState)
                        {
                            ModbusMonitorDeviceHandler.Instance.StartTxThread();
                        }
                        // Firmware upgrade handling starts with monitoring and is stopped again by
                        // StopMonitor.
                        firmwareUpgradeHandler.StartUpgradeFirmware();

                        // Modbus lands on the parameter list and the other protocols on system
                        // status. Protocol selection stays disabled until StopMonitor.
                        Dispatcher.Invoke(() =>
                        {
                            if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                            {
                                ShowParameterList();
                            }
                            else
                            {
                                ShowSystemStatus(null);
                            }

                            selectProtocol.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.System_icon_open_2x);
                            selectProtocol.IsEnabled = false;
                            combox_selectProtocol.IsEnabled = false;
                        });
                    }
                    else
                    {
                        // Failure shows the collected per-port messages above the generic
                        // connection message and reveals the serial error panel with its settings
                        // button.
                        SetMonitorButtonStatus(false);
                        Dispatcher.Invoke(() =>
                        {
                            MsgBox.ShowWarning(errMsg + "\r\n\r\n" + this.TryFindResource("main_msg_connectionFail")?.ToString());
                            grid_serialPort_error.Visibility = Visibility.Visible;
                        });
                    }

                    // The curve view is unloaded and dropped on both success and failure, so the
                    // next open builds one for the new data.
                    Dispatcher.Invoke(() =>
                    {
                        formParameterCurve?.Unload(true);
                        formParameterCurve = null;
                    });


                    ShowLoading(true);
                }
            }
            catch (OperationCanceledException)
            {
                // A cancel from the overlay closes the serial port and resets the buttons; finally
                // hides the overlay in every case.
                serialPortServiceImpl.SerialPortService.CloseConnection();
                SetMonitorButtonStatus(false);
            }
            catch (Exception ex)
            {
                log.Error("Connect the serial port failed.", ex);
                SetMonitorButtonStatus(false);
            }
            finally
            {
                ShowLoading(true);
            }
        }


        /// <summary>
        /// GetSystem
        /// </summary>
        /// <param name="config"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool GetSystem(SerialPortConfig config, ref string msg)
        {
            try
            {
                // Runs on the probe worker thread, so combo changes go through the dispatcher and
                // are wrapped in isClick.
                systemList?.Clear();
                Dispatcher.Invoke(() =>
                {
                    isClick = true;
                    combox_selectSystem.Items?.Clear();
                    isClick = false;
                });

                // A non-empty msg, such as an error left by OpenConnection, fails the probe at
                // once.
                if (!string.IsNullOrEmpty(msg))
                {
                    return false;
                }
                else
                {
                    // Single mode targets one configured system. An address of -1 disables that
                    // unit kind, 0 scans every address, and n picks address n-1.
                    if (SystemInfo.Instance.Single_FunctionEnable)
                    {
                        var odu = SystemInfo.Instance.Single_OduAddress != -1;
                        var idu = SystemInfo.Instance.Single_IduAddress != -1;
                        var isSelect = false;
                        List<int> oduList = new List<int>();
                        List<OnLineIdu> iduList = new List<OnLineIdu>();
                        // Unless Single_AloneLinkIdu is set, the system itself must answer first;
                        // otherwise the port is closed and the probe fails.
                        if (!SystemInfo.Instance.Single_AloneLinkIdu)
                        {
                            if (!MonitorDeviceServiceImpl.Instance.MonitorDeviceService.QuerySystemInfo(SystemInfo.Instance.Single_SystemAddress))
                            {
                                serialPortServiceImpl.SerialPortService.CloseConnection();
                                return false;
                            }
                        }

                        if (odu)
                        {
                            if (SystemInfo.Instance.Single_OduAddress == 0)
                            {
                                // An Odu scan tries addresses 0 to 3. A fixed Odu address, for
                                // example 2, adds index 1 without any connect check.
                                for (int i = 0; i < 4; i++)
                                {
                                    openMonitorTaskTokenSource.Token.ThrowIfCancellationRequested();
                                    if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.ConnectOdu(SystemInfo.Instance.Single_SystemAddress, i))
                                    {
                                        oduList.Add(i);
                                    }
                                }
                            }
                            else
                            {

                                oduList.Add(SystemInfo.Instance.Single_OduAddress - 1);
                            }
                            MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetOduList(oduList);
                            isSelect = oduList.Count > 0;
                        }

                        if (idu)
                        {
                            if (SystemInfo.Instance.Single_IduAddress == 0)
                            {
                                // An Idu scan covers addresses 0 to 63; a fixed Idu address is
                                // added only if ConnectIdu succeeds on it.
                                for (int i = 0; i < 64; i++)
                                {
                                    openMonitorTaskTokenSource.Token.ThrowIfCancellationRequested();
                                    if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.ConnectIdu(SystemInfo.Instance.Single_SystemAddress, i))
                                    {
                                        iduList.Add(new OnLineIdu { Address = i });
                                    }
                                }
                            }
                            else
                            {

                                if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.ConnectIdu(SystemInfo.Instance.Single_SystemAddress, SystemInfo.Instance.Single_IduAddress - 1))
                                {
                                    iduList.Add(new OnLineIdu { Address = SystemInfo.Instance.Single_IduAddress - 1 });
                                }
                            }
                            MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetIduList(iduList);
                            isSelect = isSelect || iduList.Count > 0;
                        }

                        // Success needs at least one Odu or Idu. The configured system then
                        // becomes the only combo entry and the SystemAddress. If nothing answered,
                        // or neither kind was enabled, control falls through to close the port and
                        // return false.
                        if (isSelect)
                        {
                            var systemstr = $"{this.TryFindResource("main_txt_system")?.ToString()}-{SystemInfo.Instance.Single_SystemAddress}";
                            Dispatcher.Invoke(() =>
                            {
                                combox_selectSystem.Items.Add(systemstr);
                                isClick = true;
                                combox_selectSystem.SelectedValue = systemstr;
                                isClick = false;
                            });
                            SystemInfo.Instance.SystemAddress = SystemInfo.Instance.Single_SystemAddress;
                            return true;
                        }

                    }
                    else
                    {
                        // Normal mode probes system addresses 0 to 7 with QuerySystemInfo,
                        // checking for cancellation before each one.
                        for (var i = 0; i < 8; i++)
                        {
                            openMonitorTaskTokenSource.Token.ThrowIfCancellationRequested();
                            if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.QuerySystemInfo(i))
                            {
                                systemList.Add(i);
                            }

                        }

                        foreach (var item in systemList)
                        {

                            Dispatcher.Invoke(() =>
                            {
                                combox_selectSystem.Items.Add($"{this.TryFindResource("main_txt_system")?.ToString()}-{item}");
                            });


                        }
                        // With several systems the user picks one in FormSelectSystem. A false
                        // result falls back to the first one found; any other result selects the
                        // entry matching SystemAddress after the dialog. Example: with systems 1
                        // and 4 found and the dialog cancelled, the address is 1.
                        if (systemList.Count > 1)
                        {
                            Dispatcher.Invoke(() =>
                            {
                                FormSelectSystem formSelectSystem = new FormSelectSystem(systemList);
                                var result = formSelectSystem.ShowDialog();
                                if (result == false)
                                {
                                    SystemInfo.Instance.SystemAddress = systemList[0];
                                    isClick = true;
                                    combox_selectSystem.SelectedIndex = 0;
                                    isClick = false;
                                }
                                else
                                {
                                    isClick = true;
                                    combox_selectSystem.SelectedValue = $"{this.TryFindResource("main_txt_system")?.ToString()}-{SystemInfo.Instance.SystemAddress}";
                                    isClick = false;
                                }

                            });
                            return true;
                        }
                        else if (systemList.Count == 1)
                        {
                            // A single answering system is selected without asking.
                            SystemInfo.Instance.SystemAddress = systemList[0];
                            Dispatcher.Invoke(() =>
                            {
                                isClick = true;
                                combox_selectSystem.SelectedIndex = 0;
                                isClick = false;
                            });
                            return true;
                        }
                    }
                }


                // Reached when no system answered or single mode found no unit. The port is closed
                // so the caller can try the next one.
                serialPortServiceImpl.SerialPortService.CloseConnection();
                return false;
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation is passed on so the caller's port loop stops instead of treating it
                // as an ordinary failed port.
                throw ex;
            }
            catch (Exception ex)
            {
                log.Error("get system error", ex);
                return false;
            }

        }

        #region 窗口处理
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Close_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // During an upgrade the user confirms cancelling it. On yes, the task is
                // cancelled, given a second, stopped, the serial port closed and the application
                // shut down without the usual close prompt.
                if (firmwareUpgradeHandler.GetUpgradeStatus())
                {
                    if (MsgBox.ShowYesAndNo(this.TryFindResource("main_msg_upgradeTaskCancel")?.ToString()))
                    {
                        firmwareUpgradeHandler.CancelTask();
                        Thread.Sleep(1000);
                        firmwareUpgradeHandler.StopUpgradeFirmware();
                        serialPortServiceImpl.SerialPortService.CloseConnection();
                        System.Windows.Application.Current.Shutdown();
                        this.Close();

                    }
                    else
                    {
                        return;
                    }
                }

                if (!MsgBox.ShowYesAndNo(this.TryFindResource("main_msg_sysClose")?.ToString()))
                {
                    return;

                }

                // While monitoring, the end time is stored, Modbus closes its connection, transmit
                // stops and the save panel is shown before the port closes and the application
                // shuts down; the Closed handler then exits the process.
                var isMonitor = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus();
                if (isMonitor)
                {
                    var endMonitorTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    SQLiteHelper.SetPropertyValue("EndMonitorTime", endMonitorTime);
                    if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                    {
                        ModbusHelper.Instance.CloseConnection();
                    }
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StopTxThread(true);
                    grid_save.Visibility = Visibility.Visible;

                    serialPortServiceImpl.SerialPortService.CloseConnection();
                    System.Windows.Application.Current.Shutdown();
                    this.Close();
                }
                else
                {
                    serialPortServiceImpl.SerialPortService.CloseConnection();
                    System.Windows.Application.Current.Shutdown();
                    this.Close();
                }




            }
            catch (Exception ex)
            {
                log.Error("Close_MouseUp", ex);
            }


        }

        /// <summary>
        /// 窗口调整
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Max_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Toggles the state and resizes. The resize handles are hidden while maximized and
            // shown again on restore.
            isWindowMax = !isWindowMax;
            SetWindowSize(isWindowMax);
            if (isWindowMax)
            {
                size_Bottom.Visibility = Visibility.Collapsed;
                size_BottomRight.Visibility = Visibility.Collapsed;
                size_Right.Visibility = Visibility.Collapsed;
            }
            else
            {
                size_Bottom.Visibility = Visibility.Visible;
                size_BottomRight.Visibility = Visibility.Visible;
                size_Right.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 窗口最小化处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Min_MouseUp(object sender, MouseButtonEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        #endregion

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Centers the window at its restored size before anything else runs.
                SetWindowSize(false);


                // Hides the guide overlay after about three seconds; only the third one-second
                // wait changes anything.
                Task.Run(() =>
                {
                    for (int i = 0; i < 3; i++)
                    {
                        Thread.Sleep(1000);
                        if (i == 2)
                        {
                            Dispatcher.Invoke(new Action(() =>
                            {
                                grid_guide.Visibility = Visibility.Collapsed;
                            }));

                        }
                    }
                });

                // Endless loop, roughly once a second, for the life of the process. It updates the
                // date, time and zone labels, adds one to SystemRunMonitorTime per pass while
                // monitoring, and when authority has expired drops it back to user on the UI
                // thread and rebuilds the parameter list controls.
                Task.Run(() =>
                {
                    while (true)
                    {
                        var date = DateTime.Now.ToString("yyyy-MM-dd");
                        var time = DateTime.Now.ToString("HH:mm:ss");     
                        // The pattern is greedy, so it takes the display name from its start
                        // through its last closing parenthesis; for "(UTC+01:00) Zone Name" it
                        // gives "(UTC+01:00)".
                        var utc = Regex.Match(TimeZoneInfo.Local.DisplayName, @"\(*.+\)").Value;
                        Dispatcher.Invoke(() =>
                        {
                            text_date.Content = date ?? "";
                            text_utc.Content = utc ?? "";
                            text_time.Content = time ?? "";
                        });

                        if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus())
                        {
                            SystemInfo.Instance.SystemRunMonitorTime++;
                        }
                        // Clearing the expiry time means the reset runs once for each expiry.
                        if (SystemInfo.Instance.AuthorityProofOutTime!= null && DateTime.Now >= SystemInfo.Instance.AuthorityProofOutTime)
                        {
                            Dispatcher.Invoke(() =>
                            {
                                formParameterList?.RefreshControl();
                                SystemInfo.Instance.AuthorityProofOutTime = null;
                                SystemInfo.Instance.Authority = AuthorityType.user;
                            });
                        }

                        Thread.Sleep(999);
                    }
                });
                // Preselects the stored protocol, which installs the matching services through the
                // combo handler.
                SelectSerialPort();
            }
            catch (Exception ex)
            {
                log.Error("start load configuation filed.", ex);
            }
        }

        /// <summary>
        /// 设置窗口大小
        /// </summary>
        /// <param name="isMax"></param>
        private void SetWindowSize(bool isMax)
        {
            // Maximize fills the work area from its top-left corner, and restore centers the
            // stored size. Example: a 1920 by 1040 working area with the default 1366 by 768 gives
            // Left 277 and Top 136.
            if (isMax)
            {
                max.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_shrink);
                Top = 0;
                Left = 0;
                Width = SystemParameters.WorkArea.Width;
                Height = SystemParameters.WorkArea.Height;

            }
            else
            {
                max.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_open2x);
                double y = Convert.ToDouble(System.Windows.Forms.SystemInformation.WorkingArea.Height);
                double x = Convert.ToDouble(System.Windows.Forms.SystemInformation.WorkingArea.Width);

                double hg = window_Height;
                double wg = window_Width;
                double mid_width = (x / 2.0) - (wg / 2.0);
                double mid_height = (y / 2.0) - (hg / 2.0);
                Top = mid_height;
                Left = mid_width;
                Width = wg;
                Height = hg;
            }
        }

        /// <summary>
        /// Hover colors for menu labels; Menu_MouseLeave puts back black text on white.
        /// </summary>
        private void Menu_MouseEnter(object sender, MouseEventArgs e)
        {
            var obj = (Label)sender;
            obj.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 145, 215));
            obj.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(207, 207, 207));
        }

        /// <summary>
        /// 仅作菜单栏使用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Menu_MouseLeave(object sender, MouseEventArgs e)
        {
            var obj = (Label)sender;
            obj.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
            obj.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
        }

        /// <summary>
        /// 设置菜单按钮图片
        /// </summary>
        private void SetMenuImage()
        {
            // Resets every nav icon to its normal image; callers then set the selected image on
            // the one they opened.
            nav_monitor.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_monitor2x);
            nav_diagnose.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_diagnosis2x);
            nav_debug.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_upgrade_0);
            nav_data.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_data2x);
            nav_setting.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_set2x);
            nav_helper.Source = global::ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.home_icon_help2x);
        }
        /// <summary>
        /// status true means idle: the overlay is hidden and the navigation and monitor buttons are
        /// enabled. false shows the overlay with the loading text and disables them. Invoke makes
        /// it callable from worker code.
        /// </summary>
        private void ShowLoading(bool status)
        {
            Dispatcher.Invoke(() =>
            {
                if (status)
                {
                    loading.Visibility = Visibility.Collapsed;
                    loading.Stop();
                }
                else
                {
                    loading.SetText = this.TryFindResource("main_txt_loading").ToString(); ;
                    loading.Visibility = Visibility.Visible;
                    loading.Start();
                }

                nav_monitor.IsEnabled = status;
                nav_diagnose.IsEnabled = status;
                nav_debug.IsEnabled = status;
                nav_data.IsEnabled = status;
                nav_setting.IsEnabled = status;
                nav_helper.IsEnabled = status;
                img_openMonitor.IsEnabled = status;
                text_openMonitor.IsEnabled = status;
                img_stopMonitor.IsEnabled = status;
                text_stopMonitor.IsEnabled = status;
            });
        }
        private void SetHandler()
        {
            try
            {
                // Switching protocol leaves history mode and empties the system combo under
                // isClick.
                if (HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag())
                {
                    HistoricalDataServiceImpl.Instance.HistoricalDataService.SetSystemLoadDataTag(false);
                }
                isClick = true;
                combox_selectSystem.Items.Clear();
                isClick = false;

                List<SerialPortInfoEntity> list = SerialPortInfoDAL.Instance.GetAllData(SQLiteHelper.ConfigDb);
                // The status handler is removed before the switch and added back inside each case,
                // so repeated switches don't add duplicate subscriptions.
                serialPortServiceImpl.SerialPortService.ConnectionStausAction -= SerialPortConnectionStatus;
                switch (SystemInfo.Instance.ProtocolVersion)
                {
                    // Each case installs the monitor, history and serial implementations for its
                    // protocol and copies port, baud rate, stop bits and parity from the first
                    // stored entry for that protocol. With no such entry, FirstOrDefault returns
                    // null and the dereference throws into the catch below.
                    case ProtocolVersionEnum.Modbus:
                        MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = ModbusMonitorDeviceHandler.Instance;
                        HistoricalDataServiceImpl.Instance.SetHistoricalDataService = HistoricalDataHandlerModbus.Instance;
                        serialPortServiceImpl.SetSerialPortService = SerialPortServiceHandler.Instance;
                        serialPortServiceImpl.SerialPortService.ConnectionStausAction += SerialPortConnectionStatus;
                        SystemInfo.Instance.OduSeriesV6 = null;
                        SystemInfo.Instance.VarConfigFilesUid = "";
                        var modbus = list.FirstOrDefault(w => w.ProtocolVersion.Equals(SystemInfo.Instance.ProtocolVersion));
                        SystemInfo.Instance.PortName = modbus.PortName;
                        SystemInfo.Instance.BaudRate = modbus.BaudRate;
                        SystemInfo.Instance.StopBits = modbus.StopBits;
                        SystemInfo.Instance.Parity = modbus.Parity;
                        // Modbus also takes RegisterNum and CoilNum from its entry, and clears
                        // OduSeriesV6 and VarConfigFilesUid.
                        SystemInfo.Instance.RegisterAddressBit = modbus.RegisterNum;
                        SystemInfo.Instance.CoilAddressBit = modbus.CoilNum;
                        break;
                    case ProtocolVersionEnum.V4:
                        MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = V4MonitorDeviceHandler.Instance;
                        HistoricalDataServiceImpl.Instance.SetHistoricalDataService = HistoricalDataHandlerV4.Instance;
                        serialPortServiceImpl.SetSerialPortService = SerialPortServiceHandler.Instance;
                        serialPortServiceImpl.SerialPortService.ConnectionStausAction += SerialPortConnectionStatus;
                        SystemInfo.Instance.OduSeriesV6 = null;
                        var v4 = list.FirstOrDefault(w => w.ProtocolVersion.Equals(SystemInfo.Instance.ProtocolVersion));
                        SystemInfo.Instance.PortName = v4.PortName;
                        SystemInfo.Instance.BaudRate = v4.BaudRate;
                        SystemInfo.Instance.StopBits = v4.StopBits;
                        SystemInfo.Instance.Parity = v4.Parity;
                        break;
                    case ProtocolVersionEnum.V8:
                        MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = V8MonitorDeviceHandler.Instance;
                        HistoricalDataServiceImpl.Instance.SetHistoricalDataService = HistoricalDataHandlerV8.Instance;
                        serialPortServiceImpl.SetSerialPortService = SerialPortServiceHandler.Instance;
                        serialPortServiceImpl.SerialPortService.ConnectionStausAction += SerialPortConnectionStatus;
                        SystemInfo.Instance.OduSeriesV6 = null;
                        var v8 = list.FirstOrDefault(w => w.ProtocolVersion.Equals(SystemInfo.Instance.ProtocolVersion));
                        SystemInfo.Instance.PortName = v8.PortName;
                        SystemInfo.Instance.BaudRate = v8.BaudRate;
                        SystemInfo.Instance.StopBits = v8.StopBits;
                        SystemInfo.Instance.Parity = v8.Parity;
                        // V8 and V6 also load parameters into the Modbus handler.
                        ModbusMonitorDeviceHandler.Instance.LoadParameter(true);

                        break;
                    case ProtocolVersionEnum.V6:

                        MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = V6MonitorDeviceHandler.Instance;
                        HistoricalDataServiceImpl.Instance.SetHistoricalDataService = HistoricalDataHandlerV6.Instance;
                        serialPortServiceImpl.SetSerialPortService = SerialPortServiceHandler.Instance;
                        serialPortServiceImpl.SerialPortService.ConnectionStausAction += SerialPortConnectionStatus;

                        var v6 = list.FirstOrDefault(w => w.ProtocolVersion.Equals(SystemInfo.Instance.ProtocolVersion));
                        SystemInfo.Instance.PortName = v6.PortName;
                        SystemInfo.Instance.BaudRate = v6.BaudRate;
                        SystemInfo.Instance.StopBits = v6.StopBits;
                        SystemInfo.Instance.Parity = v6.Parity;
                        ModbusMonitorDeviceHandler.Instance.LoadParameter(true);


                        // With IsSoftdog set, V6 asks for a series through a modal dialog.
                        if (SystemInfo.Instance.IsSoftdog)
                        {
                            Dispatcher.Invoke(() =>
                            {
                                FormSelectV6Series formSelectV6Series = new FormSelectV6Series();
                                formSelectV6Series.ShowDialog();

                            });
                        }


                        break;
                }
                formParameterCurve = null;

                // Parameter configuration for the new protocol is built on a worker thread, and
                // Wait blocks the caller until it finishes, so the refresh and view below see the
                // new configuration.
                Task.Run(() =>
                {
                    DeviceParameterConfigHandler.Init(SystemInfo.Instance.ProtocolVersion);
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadParameter(true);
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.CreateView();
                    IntermediateVariableHandler.Instance.InitIntermediateVariableConfig(true, false);
                }).Wait();
                formParameterList?.ParameterRefresh();
                formParameterList?.RefreshControl();
                // As after OpenMonitor, Modbus lands on the parameter list and the other protocols
                // on a reloaded system status view.
                if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                {
                    ShowParameterList();
                }
                else
                {
                    ShowSystemStatus(null);
                }
                cutProtocol = false;

            }
            catch (Exception ex)
            {
                log.Error(ex);

            }
        }



        #region 调整窗口大小
        /// <summary>
        /// Sets the direction cursor and starts the native resize for the handle that was pressed;
        /// names with no case do nothing.
        /// </summary>
        private void ResizeRectangle_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var rectangle = sender as System.Windows.Shapes.Rectangle;

            if (rectangle != null)
            {
                switch (rectangle.Name)
                {
                    case "size_Top":
                        this.Cursor = System.Windows.Input.Cursors.SizeNS;
                        ResizeWindow(ResizeDirection.Top);
                        break;
                    case "size_Bottom":
                        this.Cursor = System.Windows.Input.Cursors.SizeNS;
                        ResizeWindow(ResizeDirection.Bottom);
                        break;
                    case "size_Left":
                        this.Cursor = System.Windows.Input.Cursors.SizeWE;
                        ResizeWindow(ResizeDirection.Left);
                        break;
                    case "size_Right":
                        this.Cursor = System.Windows.Input.Cursors.SizeWE;
                        ResizeWindow(ResizeDirection.Right);
                        break;
                    case "size_TopLeft":
                        this.Cursor = System.Windows.Input.Cursors.SizeNWSE;
                        ResizeWindow(ResizeDirection.TopLeft);
                        break;
                    case "size_TopRight":
                        this.Cursor = System.Windows.Input.Cursors.SizeNESW;
                        ResizeWindow(ResizeDirection.TopRight);
                        break;
                    case "size_BottomLeft":
                        this.Cursor = System.Windows.Input.Cursors.SizeNESW;
                        ResizeWindow(ResizeDirection.BottomLeft);
                        break;
                    case "size_BottomRight":
                        this.Cursor = System.Windows.Input.Cursors.SizeNWSE;
                        ResizeWindow(ResizeDirection.BottomRight);
                        break;
                }
            }
        }
        /// <summary>
        /// Shows the matching cursor and records the current size, which SetWindowSize uses when
        /// the window is restored.
        /// </summary>
        private void ResizeRectangle_MouseMove(object sender, MouseEventArgs e)
        {
            var rectangle = sender as System.Windows.Shapes.Rectangle;

            if (rectangle != null)
            {
                switch (rectangle.Name)
                {
                    case "size_Top":
                        this.Cursor = System.Windows.Input.Cursors.SizeNS;
                        break;
                    case "size_Bottom":
                        this.Cursor = System.Windows.Input.Cursors.SizeNS;
                        break;
                    case "size_Left":
                        this.Cursor = System.Windows.Input.Cursors.SizeWE;
                        break;
                    case "size_Right":
                        this.Cursor = System.Windows.Input.Cursors.SizeWE;
                        break;
                    case "size_TopLeft":
                        this.Cursor = System.Windows.Input.Cursors.SizeNWSE;
                        break;
                    case "size_TopRight":
                        this.Cursor = System.Windows.Input.Cursors.SizeNESW;
                        break;
                    case "size_BottomLeft":
                        this.Cursor = System.Windows.Input.Cursors.SizeNESW;
                        break;
                    case "size_BottomRight":
                        this.Cursor = System.Windows.Input.Cursors.SizeNWSE;
                        break;
                    default:
                        // Any other rectangle name hides the cursor until MouseLeave sets the
                        // arrow again.
                        this.Cursor = System.Windows.Input.Cursors.None;
                        break;

                }
                window_Height = ActualHeight;
                window_Width = ActualWidth;
            }
        }
        /// <summary>
        /// Sends a system command to the window whose value is 61440 plus the direction's enum
        /// value. It needs _HwndSource, which is set in SourceInitialized.
        /// </summary>
        private void ResizeWindow(ResizeDirection direction)
        {
            SendMessage(_HwndSource.Handle, 0x0112, (IntPtr)(61440 + (int)direction), IntPtr.Zero);
        }
        #endregion
    }
}
