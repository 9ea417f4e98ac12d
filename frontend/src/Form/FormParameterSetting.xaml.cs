/*
 * Edits the display, chart, highlight, sort, area and collection settings of parameter lists and
 * of Modbus RTU and TCP point tables, and imports or exports point tables and whole
 * configurations. Loaded refills the shared unit and data-type lists and starts LoadData, which
 * replaces the per-type collections and binds each to its grid; the protocol version then picks
 * which tab opens. Clicks, cell edits and check-all boxes change entities in place and set
 * IsModify, while the name, area and device filters only rebind a grid to a filtered copy of the
 * same objects. Button_ok_Click writes flagged rows back and reloads monitoring, and the public
 * flags tell the owner what changed.
 */
using backend.dal.modbus;
using backend.dal.System;
using backend.model;
using backend.model.System;
using dal;
using frontend.Form.Setting;
using handler;
using helper;
using log4net;
using Microsoft.Win32;
using model;
using modbus;
using Ms.Common.DBHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using frontend.Properties;
using util;
using NPOI.SS.Formula.Functions;
using NPOI.Util;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;

namespace frontend.Form
{
    /// <summary>
    /// FormParameterSetting.xaml 的交互逻辑
    /// </summary>
    public partial class FormParameterSetting : Window
    {
        /// <summary>
        /// Logger named after this window; every handler below logs through it instead of letting
        /// exceptions escape the UI thread.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(nameof(FormParameterSetting));

        /// <summary>
        /// 修改协议版本为ms
        /// </summary>
        public Action<ProtocolVersionEnum> SelectProtocolVersion;

        /// <summary>
        /// Static so the XAML can reach it; rebuilt from DataTypeEnum on every Loaded, one entry
        /// per enum name with its numeric value as Id.
        /// </summary>
        public static List<DataTypeEntity> _DataType = new List<DataTypeEntity>();

        /// <summary>
        /// Bound through x:Static as the ItemsSource of every metric and imperial unit combo
        /// column. It is cleared and refilled on Loaded, so all open grids share this one list.
        /// </summary>
        public static List<string> UnitList = new List<string>();

        /// <summary>
        /// Singleton DAL. LoadData reads each parameter list through QuerySystemAllData by device
        /// type, and Button_ok_Click writes the flagged rows back through UpdateVisibleStatus with
        /// that same device type, so each list is saved under the type it was loaded with.
        /// </summary>
        private SystemParameter_DAL systemParameter_DAL = SystemParameter_DAL.Instance;

        /// <summary>
        /// Read by the owner after the window closes. True means chart visibility, sort or area
        /// data changed and the charts must be rebuilt.
        /// </summary>
        public bool isModifyChartVisible = false;

        /// <summary>
        /// Full list behind the system grid. Filters bind the grid to List copies that hold these
        /// same objects, so a change made while a filter is active still lands here and is saved.
        /// LoadData replaces the whole collection rather than refilling it, so anything still
        /// holding the old instance keeps the old rows.
        /// </summary>
        private ObservableCollection<ParametersInfoEntity> systemParameterList = new ObservableCollection<ParametersInfoEntity>();

        /// <summary>
        /// Full ODU list. Besides the name search, this page can be filtered by area, and
        /// OduCheckAll applies the area box as well as the name search when choosing rows.
        /// </summary>
        private ObservableCollection<ParametersInfoEntity> oduParameterList = new ObservableCollection<ParametersInfoEntity>();

        /// <summary>
        /// Full IDU list, searched by name; the area box has a branch for IDU but it leaves the
        /// grid unchanged.
        /// </summary>
        private ObservableCollection<ParametersInfoEntity> iduParameterList = new ObservableCollection<ParametersInfoEntity>();

        /// <summary>
        /// Full MS list. The area filter has no case for this page, so only the name search narrows
        /// what the grid shows.
        /// </summary>
        private ObservableCollection<ParametersInfoEntity> msParameterList = new ObservableCollection<ParametersInfoEntity>();

        /// <summary>
        /// Full list for the ChoppingDevice page, shown in the cd grid and saved under that device
        /// type by Button_ok_Click.
        /// </summary>
        private ObservableCollection<ParametersInfoEntity> cdParameterList = new ObservableCollection<ParametersInfoEntity>();

        /// <summary>
        /// Modbus RTU points, matched by Id everywhere in this window. Import and LoadData replace
        /// the collection, delete clears it in place, and its count is one of the tests
        /// Button_ok_Click uses when setting IsContainModbus.
        /// </summary>
        private ObservableCollection<ModbusDevicePointInfo> modbusDevicePointList = new ObservableCollection<ModbusDevicePointInfo>();

        /// <summary>
        /// Modbus TCP points. They are kept apart from the RTU list but share the device combo, the
        /// column map and the check-all selection rules, and are saved through
        /// ModbusTcpPointDataDAL.
        /// </summary>
        private ObservableCollection<ModbusDevicePointInfo> modbusTcpDevicePointList = new ObservableCollection<ModbusDevicePointInfo>();

        /// <summary>
        /// Tracks which page is shown. Search, area filter and device filter all switch on it to
        /// pick the grid and list to filter.
        /// </summary>
        private DeviceTypeEnum deviceTypeEnum = DeviceTypeEnum.SYS;

        private bool isSelect = false;

        /// <summary>
        /// Set only after a successful configuration import. Button_ok_Click reads it to choose the
        /// full reload path instead of the quiet Modbus-TCP reload.
        /// </summary>
        public bool isExportConfig = false;

        /// <summary>
        /// Tells the owner that areas or point tables were rewritten in the database. It also stops
        /// Cancel from clearing isModifyChartVisible, because those changes are already saved.
        /// </summary>
        public bool isLoadIntermediateVariable = false;

        private string selectId;

        private string selectFields = string.Empty;


        /// <summary>
        /// Wires every handler in code rather than XAML, except the header check-all boxes and the
        /// cell Selected handler, which the XAML binds by name.
        /// </summary>
        public FormParameterSetting()
        {
            // The named controls used below, such as the grids, buttons and text boxes, are only
            // created by this call, so every handler assignment must come after it.
            this.InitializeComponent();

            // Loading runs in Loaded, so no database access happens until the window is shown, and
            // the static unit and data-type lists the columns bind to are refilled before the
            // grids get data.
            this.Loaded += new RoutedEventHandler(this.FormParameterSetting_Loaded);

            // Each grid's edit-ending event goes to a CellEditEnding overload together with that
            // grid's full list, so edits reach the full collection even while the grid shows a
            // filtered copy.
            this.system_dataGrid.CellEditEnding += new EventHandler<DataGridCellEditEndingEventArgs>(this.System_dataGrid_CellEditEnding);
            this.odu_dataGrid.CellEditEnding += new EventHandler<DataGridCellEditEndingEventArgs>(this.Odu_dataGrid_CellEditEnding);
            this.idu_dataGrid.CellEditEnding += new EventHandler<DataGridCellEditEndingEventArgs>(this.Idu_dataGrid_CellEditEnding);
            this.ms_dataGrid.CellEditEnding += new EventHandler<DataGridCellEditEndingEventArgs>(this.Ms_dataGrid_CellEditEnding);
            this.cd_dataGrid.CellEditEnding += new EventHandler<DataGridCellEditEndingEventArgs>(this.Cd_dataGrid_CellEditEnding);
            // The two Modbus grids use the ModbusDevicePointInfo overload, which finds rows by Id
            // instead of by Fields.
            this.modbus_dataGrid.CellEditEnding += new EventHandler<DataGridCellEditEndingEventArgs>(Modbus_dataGrid_CellEditEnding);
            this.modbus_tcp_dataGrid.CellEditEnding += new EventHandler<DataGridCellEditEndingEventArgs>(Modbus_tcp_dataGrid_CellEditEnding);
            // OK saves flagged rows and reloads monitoring before closing; Cancel only adjusts the
            // chart flag and closes.
            this.button_ok.Click += new RoutedEventHandler(this.Button_ok_Click);
            this.button_cancel.Click += new RoutedEventHandler(this.Button_cancel_Click);
            this.label_title.MouseLeftButtonDown += new MouseButtonEventHandler(this.Label_title_MouseLeftButtonDown);
            // Typing only toggles the hint; the name filter runs when Enter is pressed in
            // Search_KeyDown or when the box becomes empty.
            this.search.TextChanged += new TextChangedEventHandler(this.Search_TextChanged);
            this.search.KeyDown += new KeyEventHandler(this.Search_KeyDown);
            // The hint texts sit over the boxes, so a click on a hint has to hand focus to the box
            // underneath.
            this.searchHint.MouseDown += new MouseButtonEventHandler(this.SearchHint_MouseDown);
            // Unlike the name search, the area box refilters on every text change.
            this.searchArea.TextChanged += new TextChangedEventHandler(this.SearchArea_TextChanged);
            this.searchAreaHint.MouseDown += new MouseButtonEventHandler(this.SearchAreaHint_MouseDown);

            // Tabs are plain Labels, so page switching reacts to MouseDown rather than to a
            // selection change.
            this.tabItem_sys.MouseDown += new MouseButtonEventHandler(this.TabItem_Sys_SelectionChanged);
            this.tabItem_odu.MouseDown += new MouseButtonEventHandler(this.TabItem_Odu_SelectionChanged);
            this.tabItem_idu.MouseDown += new MouseButtonEventHandler(this.TabItem_Idu_SelectionChanged);
            this.tabItem_ms.MouseDown += new MouseButtonEventHandler(this.TabItem_Ms_SelectionChanged);
            this.tabItem_cd.MouseDown += new MouseButtonEventHandler(this.TabItem_Cd_SelectionChanged);
            // The Modbus tab handlers also rebuild the shared device combo from their own point
            // list.
            this.tabItem_modbus.MouseDown += new MouseButtonEventHandler(this.TabItem_modbus_SelectionChanged);
            this.tabItem_modbus_tcp.MouseDown += new MouseButtonEventHandler(this.TabItem_modbus_tcp_SelectionChanged);

            // The check box columns are read-only with OneWay bindings, so a click does not change
            // the model. These handlers flip the bound value themselves on mouse-up.
            this.system_dataGrid.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.System_dataGrid_PreviewMouseLeftButtonUp);
            this.odu_dataGrid.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.Odu_dataGrid_PreviewMouseLeftButtonUp);
            this.idu_dataGrid.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.Idu_dataGrid_PreviewMouseLeftButtonUp);
            this.ms_dataGrid.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.Ms_dataGrid_PreviewMouseLeftButtonUp);
            this.cd_dataGrid.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.Cd_dataGrid_PreviewMouseLeftButtonUp);
            // Each preview handler supplies the display-index map of its own grid; the RTU and TCP
            // grids share one layout and one map.
            this.modbus_dataGrid.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(Modbus_dataGrid_PreviewMouseLeftButtonUp);
            this.modbus_tcp_dataGrid.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(Modbus_tcp_dataGrid_PreviewMouseLeftButtonUp);

            // The import buttons read an Excel point table and store it; the template buttons
            // write the stored points into a copy of the built-in template.
            this.btn_importModbus.Click += new RoutedEventHandler(this.Btn_importModbus_Click);
            this.btn_importModbusTemplate.Click += new RoutedEventHandler(this.Btn_importModbusTemplate_Click);
            this.btn_importModbus_tcp.Click += new RoutedEventHandler(this.Btn_importModbus_tcp_Click);
            this.btn_importModbusTemplate_tcp.Click += new RoutedEventHandler(this.Btn_importModbusTemplate_tcp_Click);
            // Delete acts on whichever Modbus grid is visible when clicked, not on deviceTypeEnum.
            this.btn_delete_points.Click += new RoutedEventHandler(Btn_delete_points_Click);
            // One combo box serves both Modbus pages. Its items are rebuilt from whichever point
            // list belongs to the page being shown.
            this.modbusTcpComboBox.SelectionChanged += new SelectionChangedEventHandler(Text_device_name_SelectionChanged);
            // Opens the area naming dialog for the device type of the page being shown.
            this.btn_areaName.Click += new RoutedEventHandler(Btn_areaName_Click);
        }

        /// <summary>
        /// 按钮：设置区域命名。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_areaName_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog receives the current page's device type, so it works on that type's
                // area entries, such as the per-device areas a Modbus import stores.
                FormAreaNaming formAreaNaming = new FormAreaNaming(this.deviceTypeEnum);
                // ShowDialog blocks until the dialog closes; the flags below are set afterwards
                // whether or not anything was changed in it.
                formAreaNaming.ShowDialog();
                // Setting both flags tells the owner to reload areas and charts, and keeps Cancel
                // from clearing the chart flag later.
                this.isLoadIntermediateVariable = true;
                this.isModifyChartVisible = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 搜索框绑定事件：检查输入搜索词匹配的参数名称。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Trimming makes a box holding only spaces count as empty.
                string condition = this.search.Text.Trim();

                // A non-empty term only hides the hint here; the grid is refiltered when Enter is
                // pressed.
                if (condition.Length > 0)
                {
                    this.searchHint.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.searchHint.Visibility = Visibility.Visible;
                    // Emptying the box reruns the search with an empty term, which every name
                    // contains, so the page shows all its rows again, bound as a List copy rather
                    // than the original collection.
                    this.SearchChanged();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 搜索框绑定键盘快捷键：回车匹配的参数名称。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Search_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Return applies the search; other keys just edit the text.
                if (e.Key == Key.Return)
                {
                    this.SearchChanged();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 检查输入搜索词匹配的参数名称。
        /// </summary>
        private void SearchChanged()
        {
            try
            {
                // The term is read from the box again, so the TextChanged and KeyDown paths share
                // this one method.
                string condition = this.search.Text.Trim();

                // Only the page recorded in deviceTypeEnum is refiltered; the hidden grids keep
                // whatever source they had.
                switch (this.deviceTypeEnum)
                {
                    case DeviceTypeEnum.SYS:
                        // The pending edit is cancelled before the source is replaced, so text
                        // typed into a cell but not yet committed is dropped.
                        this.system_dataGrid.CancelEdit();
                        // Matching is a case-insensitive substring test. An empty condition keeps
                        // every row.
                        this.system_dataGrid.ItemsSource = this.systemParameterList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                        break;
                    case DeviceTypeEnum.ODU:
                        this.odu_dataGrid.CancelEdit();
                        // A row whose ParametersName is null makes Contains throw; the catch logs
                        // it and the grid keeps its previous source.
                        this.odu_dataGrid.ItemsSource = this.oduParameterList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                        break;
                    case DeviceTypeEnum.IDU:
                        this.idu_dataGrid.CancelEdit();
                        this.idu_dataGrid.ItemsSource = this.iduParameterList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                        break;
                    case DeviceTypeEnum.Ms:
                        this.ms_dataGrid.CancelEdit();
                        this.ms_dataGrid.ItemsSource = this.msParameterList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                        break;
                    case DeviceTypeEnum.ChoppingDevice:
                        this.cd_dataGrid.CancelEdit();
                        this.cd_dataGrid.ItemsSource = this.cdParameterList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                        break;
                    case DeviceTypeEnum.Modbus:
                        this.modbus_dataGrid.CancelEdit();
                        // On both Modbus pages the term also matches the device name, so typing a
                        // device name lists all of that device's points.
                        this.modbus_dataGrid.ItemsSource = this.modbusDevicePointList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase) || w.DeviceName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                        break;
                    case DeviceTypeEnum.Modbus_TCP:
                        this.modbus_tcp_dataGrid.CancelEdit();
                        this.modbus_tcp_dataGrid.ItemsSource = this.modbusTcpDevicePointList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase) || w.DeviceName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                        break;
                    // VAR and any other type have no branch here, so the search leaves them
                    // unchanged.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 按钮事件：删除总表。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_delete_points_Click(object sender, RoutedEventArgs e)
        {
            // SetTabItem collapses every grid before a tab shows its own, so after any tab switch
            // at most one of these two blocks runs per click.
            if (modbus_dataGrid.Visibility == Visibility.Visible)
            {
                log.Info("Delete the modbus rtu device point.");

                bool isOk = MsgBox.ShowYesAndNo(this.TryFindResource("parSetting_msg_rtu")?.ToString(), true, 30, false);

                // A No answer leaves the database, the list and the flags untouched.
                if (isOk)
                {
                    // Database rows, the area names for this device type, the in-memory list and
                    // the monitor handler's copy are cleared together. That keeps the grid, the
                    // area table and live collection from disagreeing.
                    ModbusPointDataDAL.Instance.DeleteModbusRtuPoints();
                    // Only area entries stored under the Modbus device type are removed; TCP area
                    // entries stay.
                    IntermediateVariableAreaDAL.Instance.Delete(DeviceTypeEnum.Modbus, SQLiteHelper.ConfigDb);

                    // Cleared in place, so a grid still bound to this collection empties at once
                    // without a rebind.
                    this.modbusDevicePointList.Clear();

                    // The RTU monitor handler drops its own copy of the points too, so monitoring
                    // stops reading them without waiting for a reload.
                    ModbusMonitorDeviceHandler.Instance.ClearModbusDevicePoints();

                    // The points are already deleted from the database here, so Cancel must not
                    // drop these flags. Cancel only clears isModifyChartVisible when
                    // isLoadIntermediateVariable is false.
                    this.isModifyChartVisible = true;
                    this.isLoadIntermediateVariable = true;
                }
            }

            if (modbus_tcp_dataGrid.Visibility == Visibility.Visible)
            {
                log.Info("Delete the modbus tcp device point.");

                bool isOk = MsgBox.ShowYesAndNo(this.TryFindResource("parSetting_msg_tcp")?.ToString(), true, 30, false);

                if (isOk)
                {
                    ModbusTcpPointDataDAL.Instance.DeleteModbusTcpPoints();
                    IntermediateVariableAreaDAL.Instance.Delete(DeviceTypeEnum.Modbus_TCP, SQLiteHelper.ConfigDb);

                    ModbusTcpMonitorDeviceHandler.Instance.ClearModbusTcpDevicePoints();

                    this.modbusTcpDevicePointList.Clear();

                    this.isModifyChartVisible = true;
                    this.isLoadIntermediateVariable = true;
                }
            }
        }

        /// <summary>
        /// 按钮事件：下载Modbus-rtu数据模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_importModbusTemplate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A WinForms folder dialog is used from WPF; only an OK result continues, so
                // closing it any other way ends the handler without a message.
                System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();

                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string exportName = MsgBox.ShowInput("请输入导出名称", "Modbus-RTU");
                    // An empty name aborts before any file is touched.
                    if (exportName.IsEmpty())
                    {
                        MsgBox.ShowMessage("请输入导出名称");
                        return;
                    }

                    // The file is always named <name>.xlsx in the chosen folder. An existing file
                    // is overwritten only after the user agrees.
                    string templateFiles = folderBrowserDialog.SelectedPath + "\\" + exportName + ".xlsx";
                    // isOk starts true, so a new file name proceeds without a prompt and only an
                    // existing file asks before being overwritten.
                    bool isOk = true;

                    if (File.Exists(templateFiles))
                    {
                        isOk = MsgBox.ShowYesAndNo("已存在相同名称文件，是否覆盖？");
                    }

                    // Declining the overwrite shows a cancel notice and writes nothing.
                    if (!isOk)
                    {
                        MsgBox.ShowInformation("取消");
                        return;
                    }

                    try
                    {
                        // The template bytes come from the program's resources, so the download
                        // does not depend on any template file lying beside the program.
                        byte[] bt = frontend.Properties.Resources.Modbus_RTU_Default;
                        // WriteAllBytes replaces any existing file. If the file is open elsewhere
                        // this throws, and the catch reports it as a name clash so the user can
                        // pick another name.
                        File.WriteAllBytes(templateFiles, bt);

                        // The points come from the database, not from the grid, so edits in this
                        // window that were not yet saved with OK are not in the exported rows.
                        DataTable dt = ModbusPointDataDAL.Instance.GetExportTemplateData();
                        // Rows are appended under the template's header row. An empty table leaves
                        // the plain template as written.
                        DataWrittenTemplate(templateFiles, dt);

                        MsgBox.ShowInformation($"模板已下载到\r\n\r\n{templateFiles}");
                    }
                    catch (Exception ex)
                    {
                        MsgBox.ShowError("相同名称文件被占用，请输入新的名称重新导出。 \r\n\r\n" + ex.Message);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch only logs, so a failure in the dialogs themselves ends the
                // handler with no message to the user.
                log.Error(ex);
            }
        }

        /// <summary>
        /// 按钮事件：下载Modbus_TCP数据模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_importModbusTemplate_tcp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();

                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Same flow as the RTU download, with the TCP default name, resource and point
                    // table.
                    string exportName = MsgBox.ShowInput("请输入导出名称", "Modbus-TCP");
                    if (exportName.IsEmpty())
                    {
                        MsgBox.ShowMessage("请输入导出名称");
                        return;
                    }

                    string templateFiles = folderBrowserDialog.SelectedPath + "\\" + exportName + ".xlsx";
                    bool isOk = true;

                    if (File.Exists(templateFiles))
                    {
                        isOk = MsgBox.ShowYesAndNo("已存在相同名称文件，是否覆盖？");
                    }

                    if (!isOk)
                    {
                        MsgBox.ShowInformation("取消");
                        return;
                    }

                    try
                    {
                        // The TCP template resource is written instead of the RTU one, so the
                        // header row matches the TCP table's columns.
                        byte[] bt = frontend.Properties.Resources.Modbus_TCP_Default;
                        File.WriteAllBytes(templateFiles, bt);

                        // Rows come from the stored TCP point table; unsaved grid edits are not
                        // included.
                        DataTable dt = ModbusTcpPointDataDAL.Instance.GetExportTemplateData();
                        DataWrittenTemplate(templateFiles, dt);

                        MsgBox.ShowInformation($"模板已下载到\r\n\r\n{templateFiles}");
                    }
                    catch (Exception ex)
                    {
                        MsgBox.ShowError("相同名称文件被占用，请输入新的名称重新导出。 \r\n\r\n" + ex.Message);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 按钮事件：导入通用点位表点位（Modbus-RTU）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_importModbus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This is the WPF dialog from Microsoft.Win32, limited to .xlsx files.
                OpenFileDialog open = new OpenFileDialog();
                open.Filter = "Excel|*.xlsx";
                // The dialog result is not checked. A cancelled dialog leaves FileName empty,
                // which the next check treats as abort.
                open.ShowDialog();

                if (string.IsNullOrEmpty(open.FileName))
                {
                    return;
                }

                // Cleared until the import finishes. If anything below throws, the flag stays
                // false and Cancel will also clear the chart flag.
                this.isLoadIntermediateVariable = false;

                List<IntermediateVariableAreaEntity> areaLists = new List<IntermediateVariableAreaEntity>();
                // ExcelEx turns the workbook into point objects; a read failure throws into the
                // outer catch, which logs it before anything is written to the database.
                List<ModbusDevicePointInfo> configFilesLists = ExcelEx.ReadModbusConfigFiles(open.FileName);

                // A null or empty read skips area building. An empty list still reaches the
                // duplicate check, Insert and area replacement below.
                if (configFilesLists != null && configFilesLists.Count > 0)
                {
                    // 查询区域
                    var parameter = from item in configFilesLists
                                    group item by item.DeviceName;

                    // Area numbers are handed out per distinct device name, in the order the names
                    // first appear in the file. Example: rows for devices A, B, A, C give A area
                    // 0, B area 1 and C area 2.
                    int nArea = 0;
                    foreach (var name in parameter)
                    {
                        var deviceName = name.Key;

                        // Rows are reselected with an exact, case-sensitive Equals on the device
                        // name, which yields the same rows the group already holds.
                        List<ModbusDevicePointInfo> infos = configFilesLists.Where(item => item.DeviceName.Equals(deviceName)).ToList();

                        foreach (var item in infos)
                        {
                            // Any Area value read from the file is replaced by the device's index,
                            // so area numbers always follow device order.
                            item.Area = nArea;

                            // Every point whose Operate is not 1 is switched to collection on
                            // import. Points with Operate 1 keep the CollectMode read from the
                            // file.
                            if (item.Operate != 1)
                            {
                                item.CollectMode = 1;
                            }
                        }

                        // One area entry per device, named after the device, numbered like that
                        // device's points and marked with ModifyState true.
                        areaLists.Add(new IntermediateVariableAreaEntity
                        {
                            AreaIndex = nArea,
                            AreaName = deviceName,
                            DeviceType = DeviceTypeEnum.Modbus,
                            ModifyState = true
                        });

                        nArea++;
                    }
                }

                // A point Id that appears more than once aborts the whole import before anything
                // is written. The warning lists the parameter names of every row sharing a
                // repeated Id, so one duplicated Id shows two or more names.
                var repeat = (from g in configFilesLists
                              group g by g.Id into w
                              where w.Count() > 1
                              select w.Key).ToArray();

                // Example: Ids 1, 2, 2, 3 give repeat {2}, and both rows with Id 2 are collected,
                // so their two names are listed. A null read result makes the grouping above throw
                // instead, and the outer catch logs it with nothing written.
                var repeatContentLists = configFilesLists.Where(w => repeat.Contains(w.Id)).ToArray();
                var repeatContentArrs = repeatContentLists.Select(s => s.ParametersName).ToArray();

                // The import stops here with nothing stored; the area numbers already set on the
                // objects are discarded with them.
                if (repeatContentArrs.Count() > 0)
                {
                    MsgBox.ShowWarning($"点位表中存在重复的点位\r\n\r\n\"{string.Join("\"，\"", repeatContentArrs)}\"");
                    return;
                }

                // Points are inserted first. The old area names for Modbus are then deleted and
                // replaced with the ones built above, so the area table matches the new area
                // numbers.
                ModbusPointDataDAL.Instance.Insert(configFilesLists);
                // Delete is limited to the Modbus device type in the config database, so TCP area
                // entries survive an RTU import.
                IntermediateVariableAreaDAL.Instance.Delete(DeviceTypeEnum.Modbus, SQLiteHelper.ConfigDb);
                // With an empty file areaLists is empty, so the RTU area entries end up removed
                // with nothing saved in their place.
                IntermediateVariableAreaDAL.Instance.Save(areaLists, SQLiteHelper.ConfigDb);

                // The field is replaced rather than cleared and refilled, so the grid and later
                // saves work on the imported objects.
                modbus_dataGrid.ItemsSource = modbusDevicePointList = new ObservableCollection<ModbusDevicePointInfo>(configFilesLists);

                this.isModifyChartVisible = true;
                this.isLoadIntermediateVariable = true;

                // The device filter is refilled from the new list. Any device no longer present
                // drops out.
                this.AddItemsTomodbusComboBox();

                // Runs after the points and areas are stored, so any reload that reads the
                // database sees the imported rows.
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadParameter();

                // The RTU monitor handler is reloaded only under V8 and V6. Other
                // protocols pick up the change through the general LoadParameter call above.
                if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8 || SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6)
                {
                    ModbusMonitorDeviceHandler.Instance.LoadParameter();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 按钮事件：导入通用点位表点位（Modbus_TCP）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_importModbus_tcp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog open = new OpenFileDialog();
                open.Filter = "Excel|*.xlsx";
                open.ShowDialog();

                if (string.IsNullOrEmpty(open.FileName))
                {
                    return;
                }

                // Same sequence as the RTU import, using the TCP reader, the TCP DAL and the
                // Modbus_TCP device type.
                this.isLoadIntermediateVariable = false;

                List<IntermediateVariableAreaEntity> areaLists = new List<IntermediateVariableAreaEntity>();
                List<ModbusDevicePointInfo> configFilesLists = ExcelEx.ReadModbusTcpConfigFiles(open.FileName);

                if (configFilesLists != null && configFilesLists.Count > 0)
                {
                    // 查询区域
                    var parameter = from item in configFilesLists
                                    group item by item.DeviceName;

                    int nArea = 0;
                    foreach (var name in parameter)
                    {
                        var deviceName = name.Key;

                        List<ModbusDevicePointInfo> infos = configFilesLists.Where(item => item.DeviceName.Equals(deviceName)).ToList();

                        foreach (var item in infos)
                        {
                            item.Area = nArea;

                            if (item.Operate != 1)
                            {
                                item.CollectMode = 1;
                            }
                        }

                        // Area entries are tagged Modbus_TCP, matching the scope of the delete
                        // that runs just before they are saved.
                        areaLists.Add(new IntermediateVariableAreaEntity
                        {
                            AreaIndex = nArea,
                            AreaName = deviceName,
                            DeviceType = DeviceTypeEnum.Modbus_TCP,
                            ModifyState = true
                        });

                        nArea++;
                    }
                }

                // Points are stored first, then the TCP area entries are deleted and replaced, in
                // the same order as the RTU import.
                ModbusTcpPointDataDAL.Instance.Insert(configFilesLists);
                IntermediateVariableAreaDAL.Instance.Delete(DeviceTypeEnum.Modbus_TCP, SQLiteHelper.ConfigDb);
                IntermediateVariableAreaDAL.Instance.Save(areaLists, SQLiteHelper.ConfigDb);

                // Binding a new collection drops any name, area or device filter that was applied
                // to this grid, even if the filter boxes still show text.
                this.modbus_tcp_dataGrid.ItemsSource = modbusTcpDevicePointList = new ObservableCollection<ModbusDevicePointInfo>(configFilesLists);

                this.isModifyChartVisible = true;
                this.isLoadIntermediateVariable = true;

                this.AddItemsTomodbusTcpComboBox();

                // Only the general monitoring reload runs here; no protocol-specific handler is
                // reloaded on this path.
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadParameter();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 按钮事件：导入配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImportConfig(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog open = new OpenFileDialog();
                // Only .config files are offered, the extension ExportConfig writes.
                open.Filter = "配置文件|*.config";
                open.ShowDialog();

                if (string.IsNullOrEmpty(open.FileName))
                {
                    return;
                }

                string path = open.FileName;
                // The helper's export database is pointed at the chosen file. It must be set
                // before ExportOrImportConfiig and the serial port read below, which both use it.
                SQLiteHelper.SetExportConfigDataFilePath = path;

                // true selects the import direction. ExportConfig calls the same method without an
                // argument to copy the other way.
                backend.dal.ParamConfigDAL.Instance.ExportOrImportConfiig(true);

                // The protocol version is read from the imported file before the finally block
                // disposes the export connection.
                var serialPortInfos = SerialPortInfoDAL.Instance.GetSingleData(SQLiteHelper.ExportConfigDb);

                // Monitoring reloads from the copied tables before this window's lists are
                // rebuilt.
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadParameter();

                // LoadData is async void, so this call returns at its first await and the window
                // can close before the grids finish refilling.
                this.LoadData();

                this.isModifyChartVisible = true;
                this.isExportConfig = true;

                // 切换页签
                this.SelectProtocolVersion?.Invoke(serialPortInfos.ProtocolVersion);

                MsgBox.ShowInformation("配置表已导入");

                // The window closes right after import. isExportConfig tells the owner that a full
                // reload is needed.
                this.Close();
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged, not the exception message; the finally below
                // still disposes the export database.
                log.Error(ex.StackTrace.ToString());
            }
            finally
            {
                // Runs on every exit path, including an early return on a cancelled dialog, so the
                // export database handle never stays open.
                SQLiteHelper.ExportDispose();
            }
        }

        /// <summary>
        /// 按钮事件：导出配置 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportConfig(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();

                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string exportName = MsgBox.ShowInput("请输入导出名称", "");
                    // An empty name returns silently. The template download instead shows a
                    // prompt.
                    if (exportName.IsEmpty())
                    {
                        return;
                    }

                    // The .config extension matches the filter ImportConfig uses when picking a
                    // file to import.
                    string path = folderBrowserDialog.SelectedPath + "\\" + exportName + ".config";

                    bool isOk = true;

                    if (File.Exists(path))
                    {
                        isOk = MsgBox.ShowYesAndNo("已存在相同名称文件，是否覆盖？");
                    }

                    if (!isOk)
                    {
                        MsgBox.ShowInformation("取消");
                        return;
                    }

                    try
                    {
                        // Creating and closing the file at once both truncates an old file and
                        // tests that it is writable. A locked file is reported as a name clash
                        // before any table is created.
                        using (FileStream fs = new FileStream(path, FileMode.Create))
                        {

                        }
                    }
                    catch (Exception ex)
                    {
                        MsgBox.ShowError("相同名称文件被占用，请输入新的名称重新导出。 \r\n\r\n" + ex.Message);
                        return;
                    }

                    // The export path is set only after the file passed the write test above, so a
                    // file that could not be opened never becomes the export target.
                    SQLiteHelper.SetExportConfigDataFilePath = path;

                    // 导出设置项
                    DatabaseUtil.CreateExpportTable("SystemSetting", typeof(SystemSettingEntity), SQLiteHelper.ExportConfigDb);
                    // 导出串口
                    DatabaseUtil.CreateExpportTable("SerialPortInfo", typeof(SerialPortInfoEntity), SQLiteHelper.ExportConfigDb);
                    // 导出ODU
                    DatabaseUtil.CreateExpportTable("ODUParameter", typeof(ParametersInfoEntity), SQLiteHelper.ExportConfigDb);
                    // 导出IDU
                    DatabaseUtil.CreateExpportTable("IDUParameter", typeof(ParametersInfoEntity), SQLiteHelper.ExportConfigDb);
                    // 导出系统参数
                    DatabaseUtil.CreateExpportTable("SystemParameter", typeof(ParametersInfoEntity), SQLiteHelper.ExportConfigDb);
                    // 导出通用点位配置表
                    DatabaseUtil.CreateExpportTable("IntermediateVariableArea", typeof(IntermediateVariableAreaEntity), SQLiteHelper.ExportConfigDb);
                    // 导出通用自定义计算配置表
                    DatabaseUtil.CreateExpportTable("IntermediateVariableConfigFile", typeof(ConfigFilesEntity), SQLiteHelper.ExportConfigDb);
                    // Each CreateExpportTable call builds a table with columns taken from the
                    // given entity type; all tables exist before ExportOrImportConfiig copies the
                    // data into them.
                    DatabaseUtil.CreateExpportTable("IntermediateVariableConfig", typeof(IntermediateVariableConfigEntity), SQLiteHelper.ExportConfigDb);
                    // 导出命令表
                    DatabaseUtil.CreateExpportTable("Command_ED", typeof(DeviceCommandParameterInformation), SQLiteHelper.ExportConfigDb);
                    DatabaseUtil.CreateExpportTable("IntermediateVariableProtocolCommand", typeof(IntermediateVariableProtocolCommandEntity), SQLiteHelper.ExportConfigDb);
                    // 导出自定义参数表
                    DatabaseUtil.CreateExpportTable("ExperimentParameter", typeof(ParametersInfoEntity), SQLiteHelper.ExportConfigDb);

                    // 导出点位总表
                    DatabaseUtil.CreateExpportTable("ModbusDevicePoint", typeof(ModbusDevicePointInfo), SQLiteHelper.ExportConfigDb);
                    // Both point tables use the ModbusDevicePointInfo layout, the same type both
                    // Modbus grids show.
                    DatabaseUtil.CreateExpportTable("ModbusTcpDevicePoint", typeof(ModbusDevicePointInfo), SQLiteHelper.ExportConfigDb);

                    // 导出单位表
                    DatabaseUtil.CreateExpportTable("Unit", typeof(UnitEntity), SQLiteHelper.ExportConfigDb);

                    // No argument means the export direction, which copies data from the working
                    // database into the tables just created.
                    backend.dal.ParamConfigDAL.Instance.ExportOrImportConfiig();

                    // The path is shown only after the copy returned without throwing; a failure
                    // goes to the catch and shows nothing.
                    MsgBox.ShowInformation("配置表已导出到 " + path);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.StackTrace.ToString());
            }
            finally
            {
                // The export database is disposed on every exit, including the early returns after
                // a cancel or a failed write test.
                SQLiteHelper.ExportDispose();
            }
        }

        /// <summary>
        /// 设置单个参数（修改选择参数的可视化、属性、绘图可视化动作）
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <param name="lists"></param>
        /// <param name="col"></param>
        private void FirstClickDataColumn(DataGrid dataGrid, ObservableCollection<ParametersInfoEntity> lists, Dictionary<int, string> col)
        {
            // If the current item is not in lists, entity is null and the first assignment throws;
            // the empty catch then ends the click with no value toggled.
            try
            {
                // col maps display index to property name. Clicks on any other column change
                // nothing. The index must follow the column order in the XAML, so reordering
                // columns needs these maps updated too.
                if (dataGrid.CurrentColumn != null && col.ContainsKey(dataGrid.CurrentColumn.DisplayIndex))
                {
                    // The row is found again in the full list by Fields, because the grid may be
                    // showing a filtered copy. This relies on Fields being unique within one list.
                    ParametersInfoEntity entity = lists.FirstOrDefault(w => w.Fields.Equals((dataGrid.CurrentItem as ParametersInfoEntity).Fields));

                    // 匹配值并逆值赋值
                    if (col[dataGrid.CurrentColumn.DisplayIndex].ToString().Equals("IsVisible"))
                    {
                        // Flags are stored as 0/1 numbers, so toggling is 0→1, and any non-zero
                        // value→0.
                        entity.IsVisible = entity.IsVisible == 0 ? 1 : 0;
                    }

                    // Exactly one of these name tests matches, because each display index in the
                    // map names one property.
                    if (col[dataGrid.CurrentColumn.DisplayIndex].ToString().Equals("ChartVisible"))
                    {
                        entity.ChartVisible = entity.ChartVisible == 0 ? 1 : 0;
                    }

                    if (col[dataGrid.CurrentColumn.DisplayIndex].ToString().Equals("IsPushMX"))
                    {
                        entity.IsPushMX = entity.IsPushMX == 0 ? 1 : 0;
                    }

                    if (col[dataGrid.CurrentColumn.DisplayIndex].ToString().Equals("IsPopup"))
                    {
                        entity.IsPopup = entity.IsPopup == 0 ? 1 : 0;
                    }

                    if (col[dataGrid.CurrentColumn.DisplayIndex].ToString().Equals("HiLightTag"))
                    {
                        entity.HiLightTag = entity.HiLightTag == 0 ? 1 : 0;
                    }

                    // Only rows with IsModify set are written back by Button_ok_Click.
                    entity.IsModify = true;

                    // 若有多选
                    if (dataGrid.SelectedCells.Count > 1)
                    {
                        // Each selected cell takes the clicked row's current value for its own
                        // column. For the clicked column that is the new value; for the other flag
                        // columns it is the clicked row's unchanged value. Example: toggling
                        // IsVisible to 1 with three IsVisible cells selected sets all three to 1.
                        foreach (var selected in dataGrid.SelectedCells)
                        {
                            // Every selected item is cast to ParametersInfoEntity; an item of
                            // another type throws into the empty catch.
                            ParametersInfoEntity info = (ParametersInfoEntity)selected.Item;

                            // The switch matches the column's SortMemberPath against property
                            // names, so a flag column must expose its property name as sort path
                            // for the batch copy to reach it.
                            switch (selected.Column.SortMemberPath)
                            {
                                case "IsVisible":
                                    info.IsVisible = entity.IsVisible;
                                    break;
                                case "ChartVisible":
                                    info.ChartVisible = entity.ChartVisible;
                                    break;
                                case "IsPushMX":
                                    info.IsPushMX = entity.IsPushMX;
                                    break;
                                case "IsPopup":
                                    info.IsPopup = entity.IsPopup;
                                    break;
                                case "HiLightTag":
                                    info.HiLightTag = entity.HiLightTag;
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// datagrid绑定事件：点击IDU参数列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Idu_dataGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The sender is the grid that raised the event, the same object as idu_dataGrid here.
            DataGrid grid = (DataGrid)sender;
            // Starts the edit at the click so the cell takes the single click, then toggles the
            // model value directly.
            grid.BeginEdit(e);

            Dictionary<int, string> cols = new Dictionary<int, string>();
            // IDU columns: 2 is the display check box and 4 is the chart check box, as laid out in
            // the XAML.
            cols.Add(2, "IsVisible");
            cols.Add(4, "ChartVisible");

            // The full collection is passed, not the grid's current source, so the lookup by
            // Fields succeeds under any filter.
            FirstClickDataColumn(this.idu_dataGrid, this.iduParameterList, cols);
        }

        /// <summary>
        /// datagrid绑定事件：点击MS参数列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Ms_dataGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DataGrid grid = (DataGrid)sender;
            grid.BeginEdit(e);

            Dictionary<int, string> cols = new Dictionary<int, string>();
            cols.Add(2, "IsVisible");
            cols.Add(4, "ChartVisible");

            // The MS grid uses the same column layout as IDU, so the same two indices apply.
            FirstClickDataColumn(this.ms_dataGrid, this.msParameterList, cols);
        }

        /// <summary>
        /// datagrid绑定事件：点击控制设备参数列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cd_dataGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DataGrid grid = (DataGrid)sender;
            grid.BeginEdit(e);

            Dictionary<int, string> cols = new Dictionary<int, string>();
            cols.Add(2, "IsVisible");
            cols.Add(4, "ChartVisible");

            // The ChoppingDevice grid shares the IDU layout as well.
            FirstClickDataColumn(this.cd_dataGrid, this.cdParameterList, cols);
        }

        /// <summary>
        /// datagrid绑定事件：点击ODU参数列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Odu_dataGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DataGrid grid = (DataGrid)sender;
            grid.BeginEdit(e);

            Dictionary<int, string> cols = new Dictionary<int, string>();
            // ODU also toggles highlight, which the IDU, MS and CD maps do not include.
            cols.Add(2, "IsVisible");
            // ODU has Y-axis area at index 4, so chart moves to 5 and highlight to 6.
            cols.Add(5, "ChartVisible");
            cols.Add(6, "HiLightTag");

            FirstClickDataColumn(this.odu_dataGrid, this.oduParameterList, cols);
        }

        /// <summary>
        /// datagrid绑定事件：点击系统参数列表
        /// </summary>
        private void System_dataGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DataGrid grid = (DataGrid)sender;
            grid.BeginEdit(e);

            Dictionary<int, string> cols = new Dictionary<int, string>();
            // System grid: display at 2, chart at 4, highlight at 5.
            cols.Add(2, "IsVisible");
            cols.Add(4, "ChartVisible");
            cols.Add(5, "HiLightTag");

            // The system grid toggles highlight as well; its chart column sits at 4 because it has
            // no Y-axis area column before it.
            FirstClickDataColumn(this.system_dataGrid, this.systemParameterList, cols);
        }

        /// <summary>
        /// 设置单个点位（修改选择点位的可视化、采集、绘图可视化动作）
        /// </summary>
        private void FirstClickDataColumn(DataGrid dataGrid, ObservableCollection<ModbusDevicePointInfo> lists, Dictionary<int, string> col)
        {
            try
            {
                // Same click-toggle flow as the parameter overload, but rows are matched by Id and
                // the collect flag can also be toggled.
                if (dataGrid.CurrentColumn != null && col.ContainsKey(dataGrid.CurrentColumn.DisplayIndex))
                {
                    // The point is found in the full list by Id, which the RTU import requires to
                    // be unique.
                    ModbusDevicePointInfo entity = lists.FirstOrDefault(w => w.Id.Equals((dataGrid.CurrentItem as ModbusDevicePointInfo).Id));

                    // 匹配值并逆值赋值
                    if (col[dataGrid.CurrentColumn.DisplayIndex].ToString().Equals("IsVisible"))
                    {
                        entity.IsVisible = entity.IsVisible == 0 ? 1 : 0;
                    }

                    if (col[dataGrid.CurrentColumn.DisplayIndex].ToString().Equals("ChartVisible"))
                    {
                        entity.ChartVisible = entity.ChartVisible == 0 ? 1 : 0;
                    }

                    // CollectMode flips between 0 and 1 like the display flags; only the Modbus
                    // maps include this column.
                    if (col[dataGrid.CurrentColumn.DisplayIndex].ToString().Equals("CollectMode"))
                    {
                        entity.CollectMode = entity.CollectMode == 0 ? 1 : 0;
                    }

                    if (col[dataGrid.CurrentColumn.DisplayIndex].ToString().Equals("HiLightTag"))
                    {
                        entity.HiLightTag = entity.HiLightTag == 0 ? 1 : 0;
                    }

                    entity.IsModify = true;

                    // 若有多选
                    if (dataGrid.SelectedCells.Count > 1)
                    {
                        // The batch copy follows the same rule as the parameter version, with
                        // CollectMode added to the copied columns.
                        foreach (var selected in dataGrid.SelectedCells)
                        {
                            ModbusDevicePointInfo info = (ModbusDevicePointInfo)selected.Item;

                            switch (selected.Column.SortMemberPath)
                            {
                                case "IsVisible":
                                    info.IsVisible = entity.IsVisible;
                                    break;
                                case "ChartVisible":
                                    info.ChartVisible = entity.ChartVisible;
                                    break;
                                case "CollectMode":
                                    info.CollectMode = entity.CollectMode;
                                    break;
                                case "HiLightTag":
                                    info.HiLightTag = entity.HiLightTag;
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// datagrid绑定事件：Modbus-RTU参数列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Modbus_dataGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DataGrid grid = (DataGrid)sender;
                grid.BeginEdit(e);

                // Modbus columns: device, name, Id, area and sort come first, so display is 5,
                // chart 6 and highlight 7. Collect is the last column at 15.
                Dictionary<int, string> cols = new Dictionary<int, string>() {
                    { 5, "IsVisible"},
                    { 6, "ChartVisible"},
                    { 7, "HiLightTag"},
                    { 15, "CollectMode"}
                };

                // RTU clicks resolve against the RTU list; the TCP handler passes its own list
                // with the same map.
                FirstClickDataColumn(modbus_dataGrid, modbusDevicePointList, cols);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// datagrid绑定事件：Modbus-TCP参数列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Modbus_tcp_dataGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DataGrid grid = (DataGrid)sender;
                grid.BeginEdit(e);

                Dictionary<int, string> cols = new Dictionary<int, string>() {
                    { 5, "IsVisible"},
                    { 6, "ChartVisible"},
                    { 7, "HiLightTag"},
                    { 15, "CollectMode"}
                };

                FirstClickDataColumn(modbus_tcp_dataGrid, modbusTcpDevicePointList, cols);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// CellEdit修改（点位）
        /// </summary>
        /// <param name="lists"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CellEditEnding(ObservableCollection<ModbusDevicePointInfo> lists, object sender, DataGridCellEditEndingEventArgs e)
        {
            try
            {
                // e.Row.Item is the bound object; only its Id is taken, to find the row in the
                // full list.
                string id = ((ModbusDevicePointInfo)e.Row.Item).Id;
                System.Windows.Controls.TextBox textBox;
                // If no point has this Id, point is null and the next line throws into the empty
                // catch, so no flag, sort shift or batch fill is applied.
                ModbusDevicePointInfo point = lists.FirstOrDefault(w => w.Id.Equals(id));
                // Flagged before parsing. If the parse below throws, the exception is swallowed
                // and the row is still saved with its other values.
                point.IsModify = true;

                // This event fires before the binding stores the edited text, so new values are
                // read from the editing TextBox while the point still holds its old values.
                switch (e.Column.SortMemberPath)
                {
                    case "Area":
                        // 区域框设置区域号
                        textBox = (System.Windows.Controls.TextBox)e.EditingElement;
                        // Convert.ToInt32 throws on empty or non-numeric text. The outer catch
                        // then silently drops the rest of this edit.
                        int newArea = Convert.ToInt32(textBox.Text.Trim());
                        // Example: a point with Sort 3 moved into area 2, where another matching
                        // point already holds Sort 3, pushes that point to 4, one at 4 to 5, and
                        // so on until no clash remains.
                        point.Area = newArea;
                        // After an area change, the point keeps its sort number. Any visible point
                        // already holding that number in the new area is pushed down.
                        this.SetSortIndex_mBus(lists, point.Sort, id, point.Area);
                        break;
                    case "Sort":
                        // 排序框设置序号，与存在序列相加
                        textBox = (System.Windows.Controls.TextBox)e.EditingElement;

                        // A sort edit passes no area, so the collision search runs in area 0
                        // whatever area the point is in.
                        this.SetSortIndex_mBus(lists, textBox.Text.Trim().ToInt(), id);
                        break;
                }

                // 多选批量填入数据
                if (((DataGrid)sender).SelectedCells.Count > 1)
                {
                    // Batch fill: every selected cell in the MinValue, MaxValue, YAxisArea or Area
                    // column gets the edited box's text, whichever column was edited. Example:
                    // editing MinValue to 10 with the MinValue cells of three rows selected sets
                    // all three to 10.
                    foreach (DataGridCellInfo selected in ((DataGrid)sender).SelectedCells)
                    {
                        ModbusDevicePointInfo info = (ModbusDevicePointInfo)selected.Item;
                        // Every selected row is flagged for saving, even when its selected cell
                        // lies in a column not handled below.
                        info.IsModify = true;

                        switch (selected.Column.SortMemberPath)
                        {
                            case "MinValue":
                                textBox = (System.Windows.Controls.TextBox)e.EditingElement;
                                info.MinValue = textBox.Text.Trim().ToInt();
                                break;
                            case "MaxValue":
                                textBox = (System.Windows.Controls.TextBox)e.EditingElement;
                                info.MaxValue = textBox.Text.Trim().ToInt();
                                break;
                            case "YAxisArea":
                                textBox = (System.Windows.Controls.TextBox)e.EditingElement;
                                info.YAxisArea = textBox.Text.Trim().ToInt();
                                break;
                            case "Area":
                                textBox = (System.Windows.Controls.TextBox)e.EditingElement;
                                info.Area = textBox.Text.Trim().ToInt();
                                break;
                        }
                    }
                }

                // Any finished edit marks the charts for rebuild, even one that left the value
                // unchanged.
                this.isModifyChartVisible = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Modbus-RTU小数框，修改参数值之后失去焦点的事件：区域值赋值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Modbus_dataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            try
            {
                this.CellEditEnding(this.modbusDevicePointList, sender, e);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Modbus-TCP小数框，修改参数值之后失去焦点的事件：区域值赋值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Modbus_tcp_dataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            try
            {
                this.CellEditEnding(this.modbusTcpDevicePointList, sender, e);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 搜索框：边框提示内容点击事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchHint_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.search.Focus();
        }

        /// <summary>
        /// 搜索框：边框提示内容点击事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchAreaHint_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.searchArea.Focus();
        }

        /// <summary>
        /// 重新设置标签信息
        /// </summary>
        private void SetTabItem()
        {
            // Every tab label is reset to the unselected black-on-grey look; the calling handler
            // then paints its own tab blue on white.
            this.tabItem_sys.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
            this.tabItem_sys.Background = new SolidColorBrush(Color.FromRgb(237, 237, 237));
            this.tabItem_odu.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
            this.tabItem_odu.Background = new SolidColorBrush(Color.FromRgb(237, 237, 237));
            this.tabItem_idu.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
            this.tabItem_idu.Background = new SolidColorBrush(Color.FromRgb(237, 237, 237));
            this.tabItem_ms.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
            this.tabItem_ms.Background = new SolidColorBrush(Color.FromRgb(237, 237, 237));
            this.tabItem_cd.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
            this.tabItem_cd.Background = new SolidColorBrush(Color.FromRgb(237, 237, 237));
            this.tabItem_modbus.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
            this.tabItem_modbus.Background = new SolidColorBrush(Color.FromRgb(237, 237, 237));
            this.tabItem_modbus_tcp.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
            this.tabItem_modbus_tcp.Background = new SolidColorBrush(Color.FromRgb(237, 237, 237));

            // All grids and page-specific controls are collapsed, so each tab handler only needs
            // to show what its own page uses.
            this.system_dataGrid.Visibility = Visibility.Collapsed;
            this.odu_dataGrid.Visibility = Visibility.Collapsed;
            this.idu_dataGrid.Visibility = Visibility.Collapsed;
            this.ms_dataGrid.Visibility = Visibility.Collapsed;
            this.cd_dataGrid.Visibility = Visibility.Collapsed;
            this.modbus_dataGrid.Visibility = Visibility.Collapsed;
            this.modbus_tcp_dataGrid.Visibility = Visibility.Collapsed;
            this.odu_search.Visibility = Visibility.Collapsed;
            this.btn_importModbus.Visibility = Visibility.Collapsed;
            this.btn_delete_points.Visibility = Visibility.Collapsed;
            this.btn_importModbusTemplate.Visibility = Visibility.Collapsed;
            this.btn_areaName.Visibility = Visibility.Collapsed;
            this.txt_expConfiFilesName.Visibility = Visibility.Collapsed;
            this.btn_downImportTemplate.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 系统参数页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_Sys_SelectionChanged(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Both filters are cleared on page switch. The setter's TextChanged handlers then
                // run against the old page before deviceTypeEnum changes.
                this.search.Text = string.Empty;
                this.searchArea.Text = string.Empty;

                // SetTabItem runs after the filters are cleared and before this page's controls
                // are shown, so the page ends up with only its own controls visible.
                this.SetTabItem();

                this.system_dataGrid.Visibility = Visibility.Visible;

                this.tabItem_sys.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                this.tabItem_sys.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));

                // Set last so the filter handlers triggered above still act on the previous page.
                this.deviceTypeEnum = DeviceTypeEnum.SYS;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// ODU参数页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_Odu_SelectionChanged(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.search.Text = string.Empty;
                this.searchArea.Text = string.Empty;

                this.SetTabItem();

                this.odu_dataGrid.Visibility = Visibility.Visible;
                // The ODU page also shows odu_search, which SetTabItem collapsed; the system, IDU,
                // MS and CD pages leave it hidden.
                this.odu_search.Visibility = Visibility.Visible;

                this.tabItem_odu.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                this.tabItem_odu.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));

                this.deviceTypeEnum = DeviceTypeEnum.ODU;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// IDU参数页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_Idu_SelectionChanged(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.search.Text = string.Empty;
                this.searchArea.Text = string.Empty;

                this.SetTabItem();

                this.idu_dataGrid.Visibility = Visibility.Visible;

                this.tabItem_idu.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                this.tabItem_idu.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));

                this.deviceTypeEnum = DeviceTypeEnum.IDU;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// MS参数页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_Ms_SelectionChanged(object sender, MouseButtonEventArgs e)
        {            
            try
            {
                this.search.Text = string.Empty;
                this.searchArea.Text = string.Empty;

                this.SetTabItem();

                this.ms_dataGrid.Visibility = Visibility.Visible;

                this.tabItem_ms.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                this.tabItem_ms.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));

                this.deviceTypeEnum = DeviceTypeEnum.Ms;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// ControlDevice参数页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_Cd_SelectionChanged(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.search.Text = string.Empty;
                this.searchArea.Text = string.Empty;

                this.SetTabItem();

                this.cd_dataGrid.Visibility = Visibility.Visible;

                this.tabItem_cd.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                this.tabItem_cd.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));

                this.deviceTypeEnum = DeviceTypeEnum.ChoppingDevice;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 实验变量参数页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_Variables_SelectionChanged(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // This handler neither calls SetTabItem nor clears the filters; it only shows the
                // area naming button, hides the device combo and switches the page type.
                this.btn_areaName.Visibility = Visibility.Visible;
                this.modbusTcpComboBox.Visibility = Visibility.Collapsed;

                // VAR has no branch in SearchChanged, and its area filter cases do nothing.
                this.deviceTypeEnum = DeviceTypeEnum.VAR;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Modbus参数页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_modbus_SelectionChanged(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.search.Text = string.Empty;
                this.searchArea.Text = string.Empty;

                this.SetTabItem();

                this.btn_areaName.Visibility = Visibility.Visible;

                this.modbus_dataGrid.Visibility = Visibility.Visible;
                this.btn_importModbus.Visibility = Visibility.Visible;
                this.btn_importModbusTemplate.Visibility = Visibility.Visible;
                // The TCP import buttons are hidden here but not in SetTabItem, so this page hides
                // them itself.
                this.btn_importModbus_tcp.Visibility = Visibility.Collapsed;
                this.btn_importModbusTemplate_tcp.Visibility = Visibility.Collapsed;
                this.btn_delete_points.Visibility = Visibility.Visible;
                this.odu_search.Visibility = Visibility.Visible;
                this.modbusTcpComboBox.Visibility = Visibility.Visible;

                this.tabItem_modbus.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                this.tabItem_modbus.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));

                // The delete button's text comes from the resource dictionary. It stays empty if
                // the key is missing.
                this.btn_delete_points.Content = this.TryFindResource("parSetting_txt_delect")?.ToString();

                // The combo is refilled from the RTU list before deviceTypeEnum changes, so any
                // selection event it raises meanwhile is handled for the page shown before.
                this.AddItemsTomodbusComboBox();

                this.deviceTypeEnum = DeviceTypeEnum.Modbus;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Modbus_TCP参数页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_modbus_tcp_SelectionChanged(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.search.Text = string.Empty;
                this.searchArea.Text = string.Empty;

                this.SetTabItem();

                this.btn_areaName.Visibility = Visibility.Visible;

                this.modbus_tcp_dataGrid.Visibility = Visibility.Visible;
                this.btn_importModbus_tcp.Visibility = Visibility.Visible;
                this.btn_importModbusTemplate_tcp.Visibility = Visibility.Visible;
                this.btn_delete_points.Visibility = Visibility.Visible;
                this.odu_search.Visibility = Visibility.Visible;
                this.modbusTcpComboBox.Visibility = Visibility.Visible;

                this.tabItem_modbus_tcp.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                this.tabItem_modbus_tcp.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));

                this.btn_delete_points.Content = this.TryFindResource("parSetting_txt_delect")?.ToString();

                this.AddItemsTomodbusTcpComboBox();

                this.deviceTypeEnum = DeviceTypeEnum.Modbus_TCP;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 区域下拉框：添加设备集合
        /// </summary>
        private void AddItemsTomodbusTcpComboBox()
        {
            // The combo is emptied first so names from the other Modbus page do not linger.
            this.modbusTcpComboBox.ClearItems();

            // Grouping yields each device name once, in order of first appearance; points for A,
            // A, B add A and then B.
            var parameter = from item in this.modbusTcpDevicePointList
                            group item by item.DeviceName;

            foreach (var name in parameter.ToList())
            {
                this.modbusTcpComboBox.AddItem = name.Key;
            }
        }

        /// <summary>
        /// 区域下拉框：添加设备集合
        /// </summary>
        private void AddItemsTomodbusComboBox()
        {
            this.modbusTcpComboBox.ClearItems();

            var parameter = from item in this.modbusDevicePointList
                            group item by item.DeviceName;

            foreach (var name in parameter.ToList())
            {
                this.modbusTcpComboBox.AddItem = name.Key;
            }
        }

        /// <summary>
        /// 搜索框绑定事件：检查输入区域匹配的参数名称。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchArea_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string inputAreaValue = this.searchArea.Text.Trim();

                if (inputAreaValue.Length > 0)
                {
                    this.searchAreaHint.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.searchAreaHint.Visibility = Visibility.Visible;
                }

                // Non-numeric text gives a warning and leaves the current filter in place.
                if (!RegularUtil.IsInt(inputAreaValue) && inputAreaValue.Length > 0)
                {
                    MsgBox.ShowWarning(this.TryFindResource("parList_msg_hnitPrint")?.ToString());
                    return;
                }

                // Convert only runs on text that is non-empty and passed RegularUtil.IsInt above.
                if (inputAreaValue.Length > 0)
                {
                    int condition = Convert.ToInt32(inputAreaValue);

                    // The area filter replaces the grid's source outright, so it does not combine
                    // with an earlier name search; only the ODU page and the two Modbus pages
                    // react to it.
                    switch (this.deviceTypeEnum)
                    {
                        case DeviceTypeEnum.ODU:
                            this.odu_dataGrid.CancelEdit();
                            // Exact match: typing 3 shows only rows whose Area equals 3.
                            this.odu_dataGrid.ItemsSource = this.oduParameterList.Where(w => w.Area.Equals(condition)).ToList();
                            break;
                        case DeviceTypeEnum.VAR:
                            break;
                        case DeviceTypeEnum.Modbus:
                            this.modbus_dataGrid.CancelEdit();
                            this.modbus_dataGrid.ItemsSource = this.modbusDevicePointList.Where(w => w.Area.Equals(condition)).ToList();
                            break;
                        case DeviceTypeEnum.Modbus_TCP:
                            this.modbus_tcp_dataGrid.CancelEdit();
                            this.modbus_tcp_dataGrid.ItemsSource = this.modbusTcpDevicePointList.Where(w => w.Area.Equals(condition)).ToList();
                            break;
                        case DeviceTypeEnum.IDU:
                            break;
                        case DeviceTypeEnum.SYS:
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // 查询无参数恢复
                    switch (this.deviceTypeEnum)
                    {
                        case DeviceTypeEnum.ODU:
                            // An empty area box restores the full ObservableCollection for that
                            // page.
                            this.odu_dataGrid.ItemsSource = this.oduParameterList;
                            break;
                        case DeviceTypeEnum.VAR:
                            break;
                        case DeviceTypeEnum.Modbus:
                            this.modbus_dataGrid.ItemsSource = this.modbusDevicePointList;
                            break;
                        case DeviceTypeEnum.Modbus_TCP:
                            this.modbus_tcp_dataGrid.ItemsSource = this.modbusTcpDevicePointList;
                            break;
                        case DeviceTypeEnum.IDU:
                            break;
                        case DeviceTypeEnum.SYS:
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 标题栏：拖动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Label_title_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is called from a left-button-down handler, the state in which WPF allows
            // it.
            this.DragMove();
        }

        /// <summary>
        /// 按钮：取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_cancel_Click(object sender, RoutedEventArgs e)
        {
            // After a stored change such as an import, delete or area naming, the chart flag stays
            // set even when the user cancels.
            if(!this.isLoadIntermediateVariable)
            {
                this.isModifyChartVisible = false;
            }
            
            // Cancel itself writes nothing to the database; in-memory edits made in this window
            // are not saved.
            this.Close();
        }

        /// <summary>
        /// 按钮：确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_ok_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cancels any cell edit still open so its text is not committed after the save.
                // Only values already committed are stored.
                this.system_dataGrid.CancelEdit();
                this.odu_dataGrid.CancelEdit();
                this.idu_dataGrid.CancelEdit();
                this.ms_dataGrid.CancelEdit();
                this.cd_dataGrid.CancelEdit();
                this.modbus_dataGrid.CancelEdit();
                this.modbus_tcp_dataGrid.CancelEdit();

                // This tag is passed to the point DALs and also picks the database in Loaded.
                // Saves and loads follow the same data source.
                bool isLoadHistoryData = HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag();

                // 保存修改数据
                this.systemParameter_DAL.UpdateVisibleStatus(this.systemParameterList.Where(w => w.IsModify.Equals(true)).ToList(), DeviceTypeEnum.SYS);
                // Each list is narrowed to rows with IsModify set; a page that was never loaded,
                // such as the parameter pages under the Modbus protocol, contributes an empty
                // list.
                this.systemParameter_DAL.UpdateVisibleStatus(this.oduParameterList.Where(w => w.IsModify.Equals(true)).ToList(), DeviceTypeEnum.ODU);
                this.systemParameter_DAL.UpdateVisibleStatus(this.iduParameterList.Where(w => w.IsModify.Equals(true)).ToList(), DeviceTypeEnum.IDU);
                this.systemParameter_DAL.UpdateVisibleStatus(this.msParameterList.Where(w => w.IsModify.Equals(true)).ToList(), DeviceTypeEnum.Ms);
                this.systemParameter_DAL.UpdateVisibleStatus(this.cdParameterList.Where(w => w.IsModify.Equals(true)).ToList(), DeviceTypeEnum.ChoppingDevice);
                ModbusPointDataDAL.Instance.Update(this.modbusDevicePointList.Where(w => w.IsModify.Equals(true)).ToList(), isLoadHistoryData);
                ModbusTcpPointDataDAL.Instance.Update(this.modbusTcpDevicePointList.Where(w => w.IsModify.Equals(true)).ToList(), isLoadHistoryData);

                // Under the Modbus-TCP protocol, with no configuration imported, reloading is
                // quiet. After an import, or under other protocols, the full reload also decides
                // whether Modbus is in use.
                if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus && !this.isExportConfig)
                {
                    // The quiet path passes false and leaves IsContainModbus and the RTU handler
                    // as they were.
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadParameter(false);
                }
                else
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadParameter();

                    // Modbus counts as in use when an RTU port is configured or either point table
                    // has rows.
                    if (!string.IsNullOrEmpty(SystemInfo.Instance.PortName_RTU) || this.modbusDevicePointList.Count > 0
                        || this.modbusTcpDevicePointList.Count>0
                        )
                    {
                        // The RTU handler reloads only when Modbus counts as in use; otherwise
                        // only the flag is cleared.
                        ModbusMonitorDeviceHandler.Instance.LoadParameter();
                        SystemInfo.Instance.IsContainModbus = true;
                    }
                    else
                    {
                        SystemInfo.Instance.IsContainModbus = false;
                    }
                }

                // The parameter view refreshes on both branches, after the reload has run.
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.RefreshParameterView();

                // Forces the data cache to re-read so the new settings show at once.
                DBDataCache.Instance.ForceRefresh = true;
                // Close is reached only when every save and reload returned; an exception skips
                // it, is logged, and leaves the window open.
                this.Close();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// IDU参数列表：小数框，修改参数值之后失去焦点的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Idu_dataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            try
            {
                this.CellEditEnding(this.iduParameterList, sender, e);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// MS参数列表：小数框，修改参数值之后失去焦点的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Ms_dataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            try
            {
                this.CellEditEnding(this.msParameterList, sender, e);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 控制设备参数列表：小数框，修改参数值之后失去焦点的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cd_dataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            try
            {
                this.CellEditEnding(this.cdParameterList, sender, e);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// ODU参数列表：小数框，修改参数值之后失去焦点的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Odu_dataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            try
            {
                this.CellEditEnding(this.oduParameterList, sender, e);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 系统参数列表：小数框，修改参数值之后失去焦点的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void System_dataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            try
            {
                this.CellEditEnding(this.systemParameterList, sender, e);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// CellEdit修改
        /// </summary>
        /// <param name="lists"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CellEditEnding(ObservableCollection<ParametersInfoEntity> lists, object sender, DataGridCellEditEndingEventArgs e)
        {
            try
            {
                // Rows are identified by Fields, the key the parameter lists are searched by
                // throughout this window.
                string field = ((ParametersInfoEntity)e.Row.Item).Fields;
                System.Windows.Controls.TextBox textBox;
                System.Windows.Controls.ComboBox comboBox;
                ParametersInfoEntity para = lists.FirstOrDefault(w => w.Fields.Equals(field));
                // Flagged before any parsing, so even a failed Area parse leaves the row marked
                // for saving.
                para.IsModify = true;

                // Values are taken from EditingElement because the binding has not yet written the
                // new value into the row.
                switch (e.Column.SortMemberPath)
                {
                    case "Area":
                        // 区域框设置区域号
                        textBox = (System.Windows.Controls.TextBox)e.EditingElement;
                        // Non-numeric area text throws. The catch swallows it and leaves the area
                        // unchanged.
                        int newA = Convert.ToInt32(textBox.Text.Trim());
                        para.Area = Convert.ToInt32(newA);
                        // The row keeps its current Sort; SetSortIndex pushes down any matching
                        // row in the new area that holds the same number.
                        this.SetSortIndex(lists, para.Sort, field, para.Area);
                        break;
                    case "Sort":
                        // 排序框设置序号，与存在序列相加
                        textBox = (System.Windows.Controls.TextBox)e.EditingElement;

                        // The typed Sort value starts the clash search, which runs in area 0
                        // because no area is passed.
                        this.SetSortIndex(lists, textBox.Text.Trim().ToInt(), field);
                        break;
                }

                // 多选批量填入数据
                if (((DataGrid)sender).SelectedCells.Count > 1)
                {
                    // Same batch rule as the point version: the edited box's text goes to every
                    // selected cell in a handled column, and each selected row is flagged even if
                    // its column is not handled.
                    foreach (DataGridCellInfo selected in ((DataGrid)sender).SelectedCells)
                    {
                        ParametersInfoEntity info = (ParametersInfoEntity)selected.Item;
                        info.IsModify = true;

                        switch (selected.Column.SortMemberPath)
                        {
                            case "MinValue":
                                textBox = (System.Windows.Controls.TextBox)e.EditingElement;
                                info.MinValue = textBox.Text.Trim().ToInt();
                                break;
                            case "MaxValue":
                                textBox = (System.Windows.Controls.TextBox)e.EditingElement;
                                info.MaxValue = textBox.Text.Trim().ToInt();
                                break;
                            case "YAxisArea":
                                textBox = (System.Windows.Controls.TextBox)e.EditingElement;
                                info.YAxisArea = textBox.Text.Trim().ToInt();
                                break;
                            case "Area":
                                textBox = (System.Windows.Controls.TextBox)e.EditingElement;
                                info.Area = textBox.Text.Trim().ToInt();
                                break;
                            // The combo's displayed text is copied, so a typed unit not in
                            // UnitList is stored as typed.
                            case "Imperial":
                                comboBox = (System.Windows.Controls.ComboBox)e.EditingElement;
                                info.Imperial = comboBox.Text.Trim().ToString();
                                break;
                            case "Metric":
                                comboBox = (System.Windows.Controls.ComboBox)e.EditingElement;
                                info.Metric = comboBox.Text.Trim().ToString();
                                break;
                        }
                    }
                }

                this.isModifyChartVisible = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 自动设置sort
        /// </summary>
        /// <param name="value"></param>
        private void SetSortIndex(ObservableCollection<ParametersInfoEntity> lists, int value, string field, int area = 0)
        {
            try
            {
                // newValue is where a displaced row moves: one past the number it clashed on.
                int newValue = value + 1;

                // A hidden starting row ends the chain at once, so hiding a row frees its number
                // without shifting others.
                if (lists.FirstOrDefault(w => w.Fields.Equals(field)).IsVisible == 0)
                {
                    return;
                }

                // 查询以存在的是否与新值sort相同，相同迭代修改
                var data = lists.FirstOrDefault(w => !w.Fields.Equals(field) && w.Sort.Equals(value) && w.Area.Equals(area) && w.IsVisible.Equals(1L));
                // Only the first row that passes the filter is moved; any further rows holding the
                // same number keep it.
                if (data != null)
                {
                    data.IsModify = true;
                    data.Sort = newValue;
                    // Recursion carries the push downward: with matching rows B at 2 and C at 3,
                    // setting D to 2 moves B to 3, then C to 4, and stops when nothing holds 4.
                    // D's own Sort is written by the binding after the edit event.
                    this.SetSortIndex(lists, newValue, data.Fields, area);
                }
            }
            catch (Exception ex)
            {
                // The exception and its stack trace are logged; moves made earlier in the chain
                // stay as they are.
                log.Error(ex);
                log.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// 自动设置sort
        /// </summary>
        /// <param name="value"></param>
        private void SetSortIndex_mBus(ObservableCollection<ModbusDevicePointInfo> lists, int value, string id, int area = 0)
        {
            try
            {
                // Same push-down as SetSortIndex, keyed by point Id instead of Fields.
                int newValue = value + 1;

                if (lists.FirstOrDefault(w => w.Id.Equals(id)).IsVisible == 0)
                {
                    return;
                }

                // 查询以存在的是否与新值sort相同，相同迭代修改
                var data = lists.FirstOrDefault(w => !w.Id.Equals(id) && w.Sort.Equals(value) && w.Area.Equals(area) && w.IsVisible.Equals(1L));
                if (data != null)
                {
                    data.IsModify = true;
                    data.Sort = newValue;
                    // Each step passes the moved point's Id, so the next search excludes the point
                    // that was just moved.
                    this.SetSortIndex_mBus(lists, newValue, data.Id, area);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                log.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// 自动设置sort
        /// </summary>
        /// <param name="value"></param>
        private void SetVarSortIndex(ObservableCollection<IntermediateVariableConfigEntity> lists, int value, string key, int area = 0)
        {
            try
            {
                int newValue = value + 1;

                if (lists.FirstOrDefault(w => w.Keys.Equals(key)).IsVisible == 0)
                {
                    return;
                }

                // 查询以存在的是否与新值sort相同，相同迭代修改
                var data = lists.FirstOrDefault(w => !w.Keys.Equals(key) && w.Sort.Equals(value) && w.Area.Equals(area) && w.IsVisible.Equals(1L));
                if (data != null)
                {
                    data.IsModify = true;
                    data.Sort = newValue;
                    this.SetVarSortIndex(lists, newValue, data.Keys, area);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private async void LoadData()
        {
            try
            {
                // The tag is read once and used for both point tables.
                bool isLoadHistoryData = HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag();

                // Under the Modbus-TCP protocol only the two point tables are loaded. The
                // parameter lists stay empty, so Button_ok_Click saves nothing for them.
                if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
                {
                    // The query runs on a worker thread and the collection is created there; the
                    // binding below runs after the await, back on the UI thread.
                    await Task.Run(() =>
                    {
                        List<ModbusDevicePointInfo> data = ModbusPointDataDAL.Instance.GetParameterData(isLoadHistoryData);
                        if (data != null)
                        {
                            // A null result keeps the previous collection. The grid still rebinds
                            // to it.
                            modbusDevicePointList = new ObservableCollection<ModbusDevicePointInfo>(data);
                        }
                    });

                    modbus_dataGrid.ItemsSource = modbusDevicePointList;

                    // The combo is filled from the RTU points only; the TCP names reach it when
                    // the TCP tab is clicked.
                    this.AddItemsTomodbusComboBox();

                    await Task.Run(() =>
                    {
                        List<ModbusDevicePointInfo> data = ModbusTcpPointDataDAL.Instance.GetParameterData(isLoadHistoryData);
                        if (data != null)
                        {
                            modbusTcpDevicePointList = new ObservableCollection<ModbusDevicePointInfo>(data);
                        }
                    });

                    modbus_tcp_dataGrid.ItemsSource = modbusTcpDevicePointList;
                }
                else
                {
                    // Outside the Modbus protocol the RTU points are loaded as well, but the TCP
                    // table is not read.
                    await Task.Run(() =>
                    {
                        List<ModbusDevicePointInfo> data = ModbusPointDataDAL.Instance.GetParameterData(isLoadHistoryData);
                        if (data != null)
                        {
                            modbusDevicePointList = new ObservableCollection<ModbusDevicePointInfo>(data);
                        }
                    });

                    modbus_dataGrid.ItemsSource = modbusDevicePointList;

                    // 系统加载
                    await Task.Run(() =>
                    {
                        // Each parameter load has its own try with an empty catch, so a failing
                        // query leaves that list as it was and the next load still runs.
                        try
                        {
                            // Display names come from the resource dictionary keyed by Fields. A
                            // missing key gives a null name.
                            systemParameterList = new ObservableCollection<ParametersInfoEntity>(this.systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.SYS, false));
                            if (systemParameterList != null)
                            {
                                foreach (var info in systemParameterList)
                                {
                                    info.ParametersName = this.TryFindResource(info.Fields)?.ToString();
                                }
                            }
                        }
                        catch (Exception ex)
                        { }
                    });

                    // Each grid is bound as soon as its own query finishes; the loads run one
                    // after another, not in parallel.
                    system_dataGrid.ItemsSource = systemParameterList;

                    // ODU加载
                    await Task.Run(() =>
                    {
                        try
                        {
                            oduParameterList = new ObservableCollection<ParametersInfoEntity>(this.systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU, false));

                            foreach (var info in oduParameterList)
                            {
                                info.ParametersName = this.TryFindResource(info.Fields)?.ToString();
                            }
                        }
                        catch (Exception ex)
                        { }
                    });

                    odu_dataGrid.ItemsSource = oduParameterList;

                    // IDU加载
                    await Task.Run(() =>
                    {
                        try
                        {
                            iduParameterList = new ObservableCollection<ParametersInfoEntity>(this.systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU, false));

                            foreach (var info in iduParameterList)
                            {
                                info.ParametersName = this.TryFindResource(info.Fields)?.ToString();
                            }
                        }
                        catch (Exception ex)
                        { }
                    });

                    idu_dataGrid.ItemsSource = iduParameterList;

                    await Task.Run(() =>
                    {
                        try
                        {
                            msParameterList = new ObservableCollection<ParametersInfoEntity>(this.systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.Ms, false));

                            foreach (var info in msParameterList)
                            {
                                info.ParametersName = this.TryFindResource(info.Fields)?.ToString();
                            }
                        }
                        catch (Exception ex)
                        { }
                    });

                    ms_dataGrid.ItemsSource = msParameterList;

                    await Task.Run(() =>
                    {
                        try
                        {
                            cdParameterList = new ObservableCollection<ParametersInfoEntity>(this.systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ChoppingDevice, false));

                            foreach (var info in cdParameterList)
                            {
                                info.ParametersName = this.TryFindResource(info.Fields)?.ToString();
                            }
                        }
                        catch (Exception ex)
                        { }
                    });

                    cd_dataGrid.ItemsSource = cdParameterList;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 窗体初始化化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormParameterSetting_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Read once and used to choose the unit database below.
                bool isLoadHistoryData = HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag();

                // 加载单位列表数据
                UnitList.Clear();
                // Units come from the same database as the point data, chosen by the
                // historical-data tag.
                List<UnitEntity> unitList = UnitDAL.Instance.QueryData(isLoadHistoryData ? SQLiteHelper.Db : SQLiteHelper.ConfigDb).ToList();
                // UnitList is static and bound by the unit columns, so it is rebuilt here before
                // any grid receives data.
                foreach (var item in unitList)
                {
                    UnitList.Add(item.UnitStr);
                }

                // 添加DataType数据
                _DataType.Clear();
                // Enum.GetNames returns names in order of their values; each entry pairs a name
                // with its numeric value, so a member whose value is 3 gets Id 3.
                foreach (var item in Enum.GetNames(typeof(DataTypeEnum)))
                {
                    _DataType.Add(new DataTypeEntity() { Name = item, Id = Convert.ToInt32(Enum.Parse(typeof(DataTypeEnum), item)) });
                }

                // Not awaited. The tab handlers below run while the lists are still loading, and
                // each grid fills when its query finishes.
                this.LoadData();

                // The protocol decides which tab borders appear and which page opens; any other
                // protocol shows no extra tab and leaves deviceTypeEnum at SYS.
                switch (SystemInfo.Instance.ProtocolVersion)
                {
                    case ProtocolVersionEnum.V8:
                        // V8 shows the five parameter pages, V6 the first three, V4 only ODU, and
                        // the Modbus protocol only the two point pages.
                        this.border_sys.Visibility = Visibility.Visible;
                        this.border_odu.Visibility = Visibility.Visible;
                        this.border_idu.Visibility = Visibility.Visible;
                        this.border_ms.Visibility = Visibility.Visible;
                        this.border_cd.Visibility = Visibility.Visible;

                        // Handlers are called with null arguments. They do not use sender or the
                        // event args.
                        this.TabItem_Sys_SelectionChanged(null, null);
                        break;
                    case ProtocolVersionEnum.V6:
                        this.border_sys.Visibility = Visibility.Visible;
                        this.border_odu.Visibility = Visibility.Visible;
                        this.border_idu.Visibility = Visibility.Visible;

                        this.TabItem_Sys_SelectionChanged(null, null);
                        break;
                    case ProtocolVersionEnum.V4:
                        this.border_odu.Visibility = Visibility.Visible;

                        this.TabItem_Odu_SelectionChanged(null, null);
                        break;
                    case ProtocolVersionEnum.Modbus:
                        this.bored_modbus.Visibility = Visibility.Visible;
                        this.bored_modbus_tcp.Visibility = Visibility.Visible;

                        this.TabItem_modbus_SelectionChanged(null, null);
                        break;
                    default:
                        break;
                }

                // While monitoring runs, import and delete are disabled so the live point set
                // cannot be replaced underneath the collector.
                if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus())
                {
                    this.btn_importModbus.IsEnabled = false;
                    this.btn_importModbus_tcp.IsEnabled = false;
                    this.btn_delete_points.IsEnabled = false;
                }
            }
            catch (Exception ex) { }
        }

        private void system_dataGrid_Selected(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 复选框绑定全选事件：系统参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SysCheckAll(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender is the header check box whose state is applied to the rows.
                var box = (System.Windows.Controls.CheckBox)sender;
                // The current name search limits which rows change, even if Enter was never
                // pressed and the grid still shows every row. Example: with temp typed, only rows
                // whose name contains temp in any case are set; an empty box sets all rows.
                string condition = this.search.Text.Trim();

                foreach (var info in this.systemParameterList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    info.IsModify = true;

                    // A null IsChecked counts as unchecked, so an indeterminate box hides the
                    // rows.
                    if (box.IsChecked.GetValueOrDefault())
                    {
                        info.IsVisible = 1;
                    }
                    else
                    {
                        info.IsVisible = 0;
                    }
                }

                this.isModifyChartVisible = true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 复选框绑定全选事件：ODU参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OduCheckAll(object sender, RoutedEventArgs e)
        {
            try
            {
                var box = (System.Windows.Controls.CheckBox)sender;
                List<ParametersInfoEntity> list = null;

                string condition = this.search.Text.Trim();
                string inputAreaValue = this.searchArea.Text.Trim();

                // The ODU check-all also honours the area filter. Non-numeric area text throws
                // inside the query and is logged.
                if (inputAreaValue.Length > 0)
                {
                    // The area text is converted once per row inside the query, so every row is
                    // compared with the same number.
                    list = this.oduParameterList.Where(w => w.Area.Equals(Convert.ToInt32(inputAreaValue)) && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else
                {
                    list = this.oduParameterList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }

                foreach (var info in list)
                {
                    info.IsModify = true;

                    if (box.IsChecked.GetValueOrDefault())
                    {
                        info.IsVisible = 1;
                    }
                    else
                    {
                        info.IsVisible = 0;
                    }
                }

                this.isModifyChartVisible = true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 复选框绑定全选事件：IDU参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IduCheckAll(object sender, RoutedEventArgs e)
        {
            try
            {
                var box = (System.Windows.Controls.CheckBox)sender;
                string condition = this.search.Text.Trim();

                // Only the name search applies; the area box does not narrow the IDU rows.
                foreach (var info in this.iduParameterList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    info.IsModify = true;

                    if (box.IsChecked.GetValueOrDefault())
                    {
                        info.IsVisible = 1;
                    }
                    else
                    {
                        info.IsVisible = 0;
                    }
                }

                this.isModifyChartVisible = true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 复选框绑定全选事件：实验变量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VarCheckAll(object sender, RoutedEventArgs e)
        {
            // Only raises the chart flag. It changes no rows.
            try
            {
                this.isModifyChartVisible = true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 复选框绑定全选事件：Modbus-RTU
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MbusCheckAll(object sender, RoutedEventArgs e)
        {
            try
            {
                var box = (System.Windows.Controls.CheckBox)sender;
                List<ModbusDevicePointInfo> list = null;

                string inputAreaValue = this.searchArea.Text.Trim();
                string condition = this.search.Text.Trim();
                // condition and searchValue hold the same text.
                string searchValue = this.search.Text.Trim();
                // The device combo's value is consulted only in the branch where both text boxes
                // are empty.
                var deviceName = modbusTcpComboBox.GetDisplayVaule;

                // Five cases: area only; name only; area and name; neither but a device chosen;
                // nothing at all. Example: area 2 with search pump selects points in area 2 whose
                // name contains pump.
                if (inputAreaValue.Length > 0 && searchValue.Length <= 0)
                {
                    // With the search box empty, condition is empty and matches every name, so
                    // this keeps all points in the area.
                    list = this.modbusDevicePointList.Where(w => w.Area.Equals(Convert.ToInt32(inputAreaValue)) && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length <= 0 && searchValue.Length > 0)
                {
                    // A name-only search matches on device name or parameter name, as
                    // SearchChanged does for the Modbus pages.
                    list = this.modbusDevicePointList.Where(w => w.DeviceName.Contains(searchValue, StringComparison.OrdinalIgnoreCase) || w.ParametersName.Contains(searchValue, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length > 0 && searchValue.Length > 0)
                {
                    // Because condition equals searchValue, the last clause requires the parameter
                    // name to match, so in this branch a match on the device name alone is not
                    // enough.
                    list = this.modbusDevicePointList.Where(w => w.Area.Equals(Convert.ToInt32(inputAreaValue))
                    && (w.DeviceName.Contains(searchValue, StringComparison.OrdinalIgnoreCase) || w.ParametersName.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                    && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length <= 0 && searchValue.Length <= 0 && deviceName.Length > 0)
                {
                    // An empty combo selection falls through to the name-only branch, which with
                    // empty text selects every point.
                    list = this.modbusDevicePointList.Where(w => w.DeviceName.Equals(deviceName, StringComparison.OrdinalIgnoreCase) && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else
                {
                    list = this.modbusDevicePointList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }

                foreach (var info in list)
                {
                    info.IsModify = true;

                    // Applied to each point in the chosen set, whether or not it is currently
                    // shown in the grid.
                    if (box.IsChecked.GetValueOrDefault())
                    {
                        info.IsVisible = 1;
                    }
                    else
                    {
                        info.IsVisible = 0;
                    }
                }

                this.isModifyChartVisible = true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 复选框绑定全选事件：Modbus-TCP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MbusTcpCheckAll(object sender, RoutedEventArgs e)
        {
            try
            {
                string condition = this.search.Text.Trim();

                var box = (System.Windows.Controls.CheckBox)sender;
                List<ModbusDevicePointInfo> list = null;

                string inputAreaValue = this.searchArea.Text.Trim();
                string searchValue = this.search.Text.Trim();
                var deviceName = modbusTcpComboBox.GetDisplayVaule;

                // Same five-way selection as MbusCheckAll, applied to the TCP list.
                if (inputAreaValue.Length > 0 && searchValue.Length <= 0)
                {
                    list = this.modbusTcpDevicePointList.Where(w=>w.Area.Equals(Convert.ToInt32(inputAreaValue)) && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length <= 0 && searchValue.Length > 0)
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.DeviceName.Contains(searchValue, StringComparison.OrdinalIgnoreCase) || w.ParametersName.Contains(searchValue, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length > 0 && searchValue.Length > 0)
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.Area.Equals(Convert.ToInt32(inputAreaValue))
                    && (w.DeviceName.Contains(searchValue, StringComparison.OrdinalIgnoreCase)  || w.ParametersName.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                    && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length <= 0 && searchValue.Length <= 0 && deviceName.Length > 0)
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.DeviceName.Equals(deviceName, StringComparison.OrdinalIgnoreCase)  && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }

                foreach (var info in list)
                {
                    info.IsModify = true;

                    if (box.IsChecked.GetValueOrDefault())
                    {
                        info.IsVisible = 1;
                    }
                    else
                    {
                        info.IsVisible = 0;
                    }
                }

                this.isModifyChartVisible = true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 复选框绑定全选事件：Modbus-TCP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MbusTcpChartCheckAll(object sender, RoutedEventArgs e)
        {
            try
            {
                string condition = this.search.Text.Trim();

                var box = (System.Windows.Controls.CheckBox)sender;
                List<ModbusDevicePointInfo> list = null;

                string inputAreaValue = this.searchArea.Text.Trim();
                string searchValue = this.search.Text.Trim();
                var deviceName = modbusTcpComboBox.GetDisplayVaule;

                // Same selection again; this handler sets ChartVisible instead of IsVisible.
                if (inputAreaValue.Length > 0 && searchValue.Length <= 0)
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.Area.Equals(Convert.ToInt32(inputAreaValue)) && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length <= 0 && searchValue.Length > 0)
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.DeviceName.Contains(searchValue, StringComparison.OrdinalIgnoreCase) || w.ParametersName.Contains(searchValue, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length > 0 && searchValue.Length > 0)
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.Area.Equals(Convert.ToInt32(inputAreaValue))
                    && (w.DeviceName.Contains(searchValue, StringComparison.OrdinalIgnoreCase) || w.ParametersName.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                    && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length <= 0 && searchValue.Length <= 0 && deviceName.Length > 0)
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.DeviceName.Equals(deviceName, StringComparison.OrdinalIgnoreCase) && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }

                foreach (var info in list)
                {
                    info.IsModify = true;

                    if (box.IsChecked.GetValueOrDefault())
                    {
                        info.ChartVisible = 1;
                    }
                    else
                    {
                        info.ChartVisible = 0;
                    }
                }

                this.isModifyChartVisible = true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 复选框绑定全选事件：Modbus-RTU
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MbusCollectAll(object sender, RoutedEventArgs e)
        {
            try
            {
                string condition = this.search.Text.Trim();

                var box = (System.Windows.Controls.CheckBox)sender;
                List<ModbusDevicePointInfo> list = null;

                string inputAreaValue = this.searchArea.Text.Trim();
                string searchValue = this.search.Text.Trim();
                var deviceName = modbusTcpComboBox.GetDisplayVaule;

                // Same selection as MbusCheckAll; this handler sets CollectMode, the flag the
                // import sets to 1 for points whose Operate is not 1.
                if (inputAreaValue.Length > 0 && searchValue.Length <= 0)
                {
                    list = this.modbusDevicePointList.Where(w => w.Area.Equals(Convert.ToInt32(inputAreaValue)) && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length <= 0 && searchValue.Length > 0)
                {
                    list = this.modbusDevicePointList.Where(w => w.DeviceName.Contains(searchValue, StringComparison.OrdinalIgnoreCase) || w.ParametersName.Contains(searchValue, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length > 0 && searchValue.Length > 0)
                {
                    list = this.modbusDevicePointList.Where(w => w.Area.Equals(Convert.ToInt32(inputAreaValue))
                    && (w.DeviceName.Contains(searchValue, StringComparison.OrdinalIgnoreCase) || w.ParametersName.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                    && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length <= 0 && searchValue.Length <= 0 && deviceName.Length > 0)
                {
                    list = this.modbusDevicePointList.Where(w => w.DeviceName.Equals(deviceName, StringComparison.OrdinalIgnoreCase) && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else
                {
                    list = this.modbusDevicePointList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }

                foreach (var info in list)
                {
                    info.IsModify = true;

                    if (box.IsChecked.GetValueOrDefault())
                    {
                        info.CollectMode = 1;
                    }
                    else
                    {
                        info.CollectMode = 0;
                    }
                }

                this.isModifyChartVisible = true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 复选框绑定全选事件：Modbus-TCP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MbusTcpCollectAll(object sender, RoutedEventArgs e)
        {
            try
            {
                string condition = this.search.Text.Trim();

                var box = (System.Windows.Controls.CheckBox)sender;
                List<ModbusDevicePointInfo> list = null;

                string inputAreaValue = this.searchArea.Text.Trim();
                string searchValue = this.search.Text.Trim();
                var deviceName = modbusTcpComboBox.GetDisplayVaule;

                // TCP counterpart of MbusCollectAll, with the same selection and the same
                // CollectMode values.
                if (inputAreaValue.Length > 0 && searchValue.Length <= 0)
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.Area.Equals(Convert.ToInt32(inputAreaValue)) && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length <= 0 && searchValue.Length > 0)
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.DeviceName.Contains(searchValue, StringComparison.OrdinalIgnoreCase) || w.ParametersName.Contains(searchValue, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length > 0 && searchValue.Length > 0)
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.Area.Equals(Convert.ToInt32(inputAreaValue))
                    && (w.DeviceName.Contains(searchValue, StringComparison.OrdinalIgnoreCase) || w.ParametersName.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
                    && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else if (inputAreaValue.Length <= 0 && searchValue.Length <= 0 && deviceName.Length > 0)
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.DeviceName.Equals(deviceName, StringComparison.OrdinalIgnoreCase) && w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                else
                {
                    list = this.modbusTcpDevicePointList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList();
                }

                foreach (var info in list)
                {
                    info.IsModify = true;

                    if (box.IsChecked.GetValueOrDefault())
                    {
                        info.CollectMode = 1;
                    }
                    else
                    {
                        info.CollectMode = 0;
                    }
                }

                this.isModifyChartVisible = true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 设备选择中切换事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Text_device_name_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectDeviceName = modbusTcpComboBox.GetDisplayVaule;

            // Only the two Modbus pages filter by device; other pages ignore the combo.
            switch (this.deviceTypeEnum)
            {
                case DeviceTypeEnum.Modbus:
                    this.modbus_dataGrid.CancelEdit();
                    // Keeps points whose DeviceName equals the selection ignoring case, so an
                    // empty selection keeps only points with an empty device name; this replaces
                    // any name or area filter.
                    this.modbus_dataGrid.ItemsSource = this.modbusDevicePointList.Where(w => w.DeviceName.Equals(selectDeviceName, StringComparison.OrdinalIgnoreCase)).ToList();
                    break;
                case DeviceTypeEnum.Modbus_TCP:
                    this.modbus_tcp_dataGrid.CancelEdit();
                    this.modbus_tcp_dataGrid.ItemsSource = this.modbusTcpDevicePointList.Where(w => w.DeviceName.Equals(selectDeviceName, StringComparison.OrdinalIgnoreCase)).ToList();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 复选框绑定全选事件：机组监控参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MsCheckAll(object sender, RoutedEventArgs e)
        {
            try
            {
                string condition = this.search.Text.Trim();

                var box = (System.Windows.Controls.CheckBox)sender;
                // Only the name search applies to the MS rows.
                foreach (var info in this.msParameterList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    info.IsModify = true;

                    if (box.IsChecked.GetValueOrDefault())
                    {
                        info.IsVisible = 1;
                    }
                    else
                    {
                        info.IsVisible = 0;
                    }
                }

                this.isModifyChartVisible = true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 复选框绑定全选事件：控制设备参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CdCheckAll(object sender, RoutedEventArgs e)
        {
            try
            {
                var box = (System.Windows.Controls.CheckBox)sender;
                string condition = this.search.Text.Trim();


                // Only the name search applies to the ChoppingDevice rows.
                foreach (var info in this.cdParameterList.Where(w => w.ParametersName.Contains(condition, StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    info.IsModify = true;

                    if (box.IsChecked.GetValueOrDefault())
                    {
                        info.IsVisible = 1;
                    }
                    else
                    {
                        info.IsVisible = 0;
                    }
                }

                this.isModifyChartVisible = true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        #region 导出输入命名模板数据
        /// <summary>
        /// Opens the template, writes one sheet row per table row starting at row 1 so the header
        /// row is kept, then saves the workbook over the same file.
        /// </summary>
        private void DataWrittenTemplate(string templateFiles, DataTable dt)
        {
            try
            {
                // An empty table leaves the file as written from the resource.
                if (dt.Rows.Count > 0)
                {
                    // The read stream is opened with shared read/write access so the second stream
                    // below can recreate the file while this one is still open.
                    FileStream fs = File.Open(templateFiles, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);

                    //把xlsx文件读入workbook变量
                    XSSFWorkbook workbook = new NPOI.XSSF.UserModel.XSSFWorkbook(fs, false);

                    // Only the first sheet of the template is filled.
                    ISheet sheet = workbook.GetSheetAt(0);  //读取第一个sheet
                    IRow row = null;
                    ICell cell = null;

                    // Table row r goes to sheet row r + 1, so the first data row lands just under
                    // the header row.
                    for (int rows = 0; rows < dt.Rows.Count; rows++)
                    {
                        // Any existing row at this index is replaced, so old template rows below
                        // the header are overwritten, not kept.
                        row = sheet.CreateRow(rows + 1);

                        // Columns map by position, so the query's column order must match the
                        // template's header order.
                        for (int clos = 0; clos < dt.Columns.Count; clos++)
                        {
                            cell = row.CreateCell(clos);

                            // DBNull leaves the cell blank. Strings are written as text. Any other
                            // value is written as a number, so a non-numeric object would throw
                            // and end the fill.
                            if (dt.Rows[rows][clos] is DBNull) { }
                            else if (dt.Rows[rows][clos] is string)
                            {
                                cell.SetCellValue(dt.Rows[rows][clos]?.ToString());
                            }
                            else
                            {
                                cell.SetCellValue(Convert.ToDouble(dt.Rows[rows][clos]));
                            }
                        }
                    }

                    //写入，保存
                    FileStream fp = new FileStream(templateFiles, FileMode.Create);

                    // The workbook is written through a second stream that recreates the file, so
                    // the saved workbook replaces the template bytes written earlier.
                    workbook.Write(fp, false);
                    fp.Close();

                    fs.Close();
                    workbook.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the caller's success message still appears after a
                // failed fill.
                log.Error(ex);
            }
        }
        #endregion
    }
}
