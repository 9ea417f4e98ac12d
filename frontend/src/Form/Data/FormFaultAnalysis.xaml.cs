/*
 * Shows fault-analysis data for a chosen fault group and time frame in several grids: SYS, ODU,
 * IDU and two driver pages. On the first Loaded event it fills the group list (0–9) and the
 * time-frame list, adds 68 hidden DevicesFault columns, and calls LoadView once to build key/label
 * template tables. Picking a group queries fault info, shows only the columns that carry data,
 * fills the driver page grids and then calls LoadFailureData. Picking a time frame reruns
 * LoadFailureData on a worker thread, which copies each template and adds one value column per
 * device address. The view_faultInfo and view_pilotRun flags switch between two modes, which
 * differ in their SYS parameters, their time frames and whether the waveform tab is shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using util;

namespace frontend.Form.Data
{
    /// <summary>
    /// FormFaultAnalysis.xaml 的互動邏輯
    /// </summary>
    public partial class FormFaultAnalysis : UserControl
    {
        /// <summary>
        /// [ Event ] 關閉
        /// </summary>
        public Action Close;

        /// <summary>
        /// 畫面初始化
        /// </summary>
        private bool _Init = false;

        /// <summary>
        /// 變數( SYS 資料 )
        /// </summary>
        private List<model.ParametersInfoEntity> sysParameters;

        /// <summary>
        /// 記錄(SYS)參數
        /// </summary>
        private DataTable sys_Table = new DataTable();

        /// <summary>
        /// 變數( ODU 資料 )
        /// </summary>
        private List<model.ParametersInfoEntity> oduParameters;

        /// <summary>
        /// 記錄(ODU)參數
        /// </summary>
        private DataTable odu_Table = new DataTable();

        /// <summary>
        /// 變數( IDU 資料 )
        /// </summary>
        private List<model.ParametersInfoEntity> iduParameters;

        /// <summary>
        /// 記錄(IDU)參數
        /// </summary>
        private DataTable idu_Table = new DataTable();

        /// <summary>
        /// 記錄(Page0)參數
        /// </summary>
        private DataTable page0_Table = new DataTable();

        /// <summary>
        /// 記錄(Page1)參數
        /// </summary>
        private DataTable page1_Table = new DataTable();

        /// <summary>
        /// Log
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger("FormFaultAnalysis");

        /// <summary>
        /// 功能於此 » Handler
        /// </summary>
        handler.FaultAnalysisHandler faultAnalysisHandler = handler.FaultAnalysisHandler.Instance;

        /// <summary>
        /// 功能於此 » DAL
        /// </summary>
        dal.FaultAnalysisDAL faultAnalysisDAL = dal.FaultAnalysisDAL.Instance;

        /// <summary>
        /// 功能於此 » DAL
        /// </summary>
        dal.SystemParameter_DAL systemParameter_DAL = dal.SystemParameter_DAL.Instance;

        /// <summary>
        /// 檢視故障資訊
        /// </summary>
        private bool view_faultInfo = true;

        /// <summary>
        /// 檢視開機運轉
        /// </summary>
        private bool view_pilotRun = false;

        /// <summary>
        /// Only wires event handlers here; the grids and template tables are built later in the
        /// Loaded handler, because LoadView and the time-frame list depend on resources and on the
        /// generated controls.
        /// </summary>
        public FormFaultAnalysis()
        {
            InitializeComponent();

            // [ 返回 ]
            back.MouseUp += Back_MouseUp;

            // [ Loaded 事件 ] - 與程式綁定
            this.Loaded += FormFaultAnalysis_Loaded;

            // [ *選擇指定的故障代碼 ] 切換事件 - 與程式綁定
            text_groupFrames.SelectionChanged += Text_groupFrames_SelectionChanged;

            // [ 選擇指定的時間 ] 切換事件 - 與程式綁定
            text_timeFrames.SelectionChanged += async (s, e) =>
            {
                // The overlay is shown on the UI thread before the query starts. LoadFailureData
                // then runs on a pool thread and reaches the controls only through
                // Dispatcher.Invoke, so the UI stays responsive while the five DAL queries run.
                loading.Visibility = Visibility.Visible;

                await Task.Run(() =>
                {
                    LoadFailureData();
                });

                loading.Visibility = Visibility.Hidden;
            };

            // [ 讀取文件 ] 事件 - 與程式綁定
            button_readTxt.Click += (s, e) =>
            {
                AnalysisTxt();
            };

            // [ 資料匯出 ] 事件 - 與程式綁定
            button_export.Click += (s, e) =>
            {
                DataExport();
            };

            // [ 選擇分頁 ] 事件 - 與程式綁定
            tabcontrol.SelectionChanged += (s, e) =>
            {
                // Every tab header is first reset to black and normal weight, so that only the
                // newly selected tab is highlighted below.
                SetTabItem();

                switch (tabcontrol.SelectedIndex)
                {
                    case 0:
                        tab_sys.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                        tab_sys.FontWeight = FontWeights.Bold;
                        break;
                    case 1:
                        // Pending window messages are pumped before the grid's Columns count is
                        // read, so the columns generated from the bound DataTable can exist by
                        // then.
                        System.Windows.Forms.Application.DoEvents();

                        // Column 0 is the hidden "key" column that rows are matched by. The tab is
                        // only highlighted when the grid already has generated columns.
                        if (dataGrid_odu.Columns.Count > 0)
                        {
                            dataGrid_odu.Columns[0].Visibility = Visibility.Hidden;
                            tab_odu.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                            tab_odu.FontWeight = FontWeights.Bold;
                        }
                        break;
                    case 2:
                        System.Windows.Forms.Application.DoEvents();

                        if (dataGrid_idu.Columns.Count > 0)
                        {
                            dataGrid_idu.Columns[0].Visibility = Visibility.Hidden;
                            tab_idu.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                            tab_idu.FontWeight = FontWeights.Bold;
                        }
                        break;
                    case 3:
                        System.Windows.Forms.Application.DoEvents();

                        if (dataGrid_page0.Columns.Count > 0)
                        {
                            dataGrid_page0.Columns[0].Visibility = Visibility.Hidden;
                            dataGrid_page1.Columns[0].Visibility = Visibility.Hidden;

                            tab_waveformData.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                            tab_waveformData.FontWeight = FontWeights.Bold;
                        }
                        break;
                }
            };

            // [ 故障代碼 ] 事件 - 與程式綁定
            faultInfo.MouseUp += (s, e) =>
            {
                // A click in the mode that is already active does nothing, so repeated clicks
                // don't reload the SYS table or reset the time frame.
                if (view_faultInfo)
                {
                    return;
                }

                view_pilotRun = false;
                view_faultInfo = true;

                // With no argument, only parameters whose Command is "70_0" are listed, which
                // drops the extra "70_200" rows used in pilot-run mode.
                LoadSysView();

                // Restores the full 32-entry time-frame list that pilot-run mode replaced.
                // Selecting index 0 afterwards raises the time-frame SelectionChanged handler, so
                // the data is reloaded for the first frame.
                LoadTimeFramesView();
                text_timeFrames.SelectedIndex = 0;

                tabcontrol.SelectedIndex = 0;
                // The waveform tab is shown again in fault-info mode; pilot-run mode hides it.
                tab_waveformData.Visibility = Visibility.Visible;

                faultInfo.Background = new SolidColorBrush(Colors.White);
                faultInfo.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                faultInfo.FontWeight = FontWeights.Bold;

                pilotRun.Background = new SolidColorBrush(Color.FromRgb(232, 232, 232));
                pilotRun.Foreground = new SolidColorBrush(Colors.Black);
                pilotRun.FontWeight = FontWeights.Normal;
            };

            // [ 開機運轉 ] 事件 - 與程式綁定
            pilotRun.MouseUp += (s, e) =>
            {
                // Same early return as fault-info mode, so this branch runs only when switching
                // modes.
                if (view_pilotRun)
                {
                    return;
                }

                view_faultInfo = false;
                view_pilotRun = true;

                // Passing true makes LoadSysView also keep the "70_200" parameters.
                // LoadFailureData then fills them from QuerySYS_2, because view_pilotRun is
                // already true at this point.
                LoadSysView(true);

                // 時間條件只有 [ 0~1F ]
                text_timeFrames.Items.Clear();

                // The items are the integers 0 and 1, so SelectedIndex, which LoadFailureData
                // sends as DataFrames, is also 0 or 1.
                for (int i = 0; i < 2; i++)
                {
                    text_timeFrames.Items.Add(i);
                }

                text_timeFrames.SelectedIndex = 0;

                tabcontrol.SelectedIndex = 0;
                // The waveform tab is hidden because pilot-run mode doesn't use driver page data.
                tab_waveformData.Visibility = Visibility.Hidden;

                pilotRun.Background = new SolidColorBrush(Colors.White);
                pilotRun.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
                pilotRun.FontWeight = FontWeights.Bold;

                faultInfo.Background = new SolidColorBrush(Color.FromRgb(232, 232, 232));
                faultInfo.Foreground = new SolidColorBrush(Colors.Black);
                faultInfo.FontWeight = FontWeights.Normal;
            };
        }

        /// <summary>
        /// 設置 TabItem 字型
        /// </summary>
        private void SetTabItem()
        {
            tab_sys.Foreground = new SolidColorBrush(Colors.Black);
            tab_sys.FontWeight = FontWeights.Normal;

            tab_idu.Foreground = new SolidColorBrush(Colors.Black);
            tab_idu.FontWeight = FontWeights.Normal;

            tab_odu.Foreground = new SolidColorBrush(Colors.Black);
            tab_odu.FontWeight = FontWeights.Normal;

            tab_waveformData.Foreground = new SolidColorBrush(Colors.Black);
            tab_waveformData.FontWeight = FontWeights.Normal;
        }

        /// <summary>
        /// 載入 "時間" 查看
        /// </summary>
        private void LoadTimeFramesView()
        {
            // Builds 32 entries. Two come from fixed labels, then 30 more are made as prefix +
            // number + suffix from resources, for numbers 1 to 30. A missing prefix or suffix
            // resource adds nothing to the text, so entry 2 would be just "1". LoadFailureData
            // uses the position (0–31), not the text.
            text_timeFrames.Items.Clear();

            text_timeFrames.Items.Add(TryFindResource("faultAnalysis_txt_timeFrames1")?.ToString() ?? "");
            text_timeFrames.Items.Add(TryFindResource("faultAnalysis_txt_timeFrames2")?.ToString() ?? "");

            for (int i = 1; i < 31; i++)
            {
                text_timeFrames.Items.Add($"{TryFindResource("faultAnalysis_txt_timeFrames3")?.ToString()}{i}{TryFindResource("faultAnalysis_txt_timeFrames4")?.ToString()}");
            }
        }

        /// <summary>
        /// [ Event ] 切換 - 故障代碼
        /// </summary>
        private async void Text_groupFrames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A null selection is skipped here, which happens while the item list is being
                // cleared or filled. The loading overlay is hidden again on both the success and error paths.
                if (text_groupFrames.SelectedValue != null && text_groupFrames.SelectedValue.ToInt() >= 0)
                {
                    // Everything below reads and writes controls directly. After each await it
                    // resumes on the UI thread, because the handler started there.
                    this.loading.Visibility = Visibility.Visible;

                    // The selected group is wrapped in an anonymous object and serialized to JSON.
                    // The same JSON is used for the fault-info query and both driver page queries.
                    var _data = new { GroupFrames = text_groupFrames.SelectedValue };
                    var faultInformationList = await faultAnalysisDAL.QueryFaultInfoAsync(util.JsonUtil.ToJson(_data));
                    // Only the first record decides the column headers and which columns are
                    // shown, but the whole list is bound to the grid further down.
                    var faultInformation = faultInformationList.FirstOrDefault();

                    if (faultInformation != null)
                    {
                        // Columns before index 3 are left alone. Every later column is hidden
                        // first, so only those revealed by the property scan below end up visible.
                        for (int i = 3; i < dataGrid_groupData.Columns.Count; i++)
                        {
                            dataGrid_groupData.Columns[i].Visibility = Visibility.Hidden;

                            // DeviceType picks the header scheme. Types 0, 128 and 240 use the
                            // ODU/IDU split. Types 2, 3 and 4 label every column as ODU. Any other
                            // type leaves the headers as they were.
                            var deviceType = faultInformation.DeviceType.ToInt();

                            // [ ODU ]
                            if (deviceType == 0 || deviceType == 128 || deviceType == 240)
                            {
                                // In the split scheme, columns 3–6 become ODU-0 to ODU-3 and
                                // columns from 7 on restart at IDU-0. For example, column 10
                                // becomes IDU-3.
                                if (i < 7)
                                {
                                    dataGrid_groupData.Columns[i].Header = $"ODU-{(i - 3)}{TryFindResource("faultAnalysis_txt_fault")?.ToString()}";
                                }
                                else
                                {
                                    dataGrid_groupData.Columns[i].Header = $"IDU-{(i - 7)}{TryFindResource("faultAnalysis_txt_fault")?.ToString()}";
                                }
                            }

                            // [ IDU ]
                            if (deviceType == 2 || deviceType == 3 || deviceType == 4)
                            {
                                // Here the number is the column index itself, so column 5 becomes
                                // "ODU-5" and numbering doesn't start at 0.
                                dataGrid_groupData.Columns[i].Header = $"ODU-{i}{TryFindResource("faultAnalysis_txt_fault")?.ToString()}";
                            }
                        }

                        // 匹配有當資料的 Column 才可以顯示
                        System.Reflection.PropertyInfo[] PropertyList = faultInformation.GetType().GetProperties();
                        foreach (var property in PropertyList)
                        {
                            // Only properties named DevicesFault with a non-empty string value
                            // reveal a column, so empty fault slots stay hidden.
                            if (property.Name.Contains("DevicesFault"))
                            {
                                if (property.GetValue(faultInformation).ToString().Length > 0)
                                {
                                    // The digits in a property name pick the grid column:
                                    // "DevicesFault5" gives index 5 and column 7, because the
                                    // three fixed columns come first and dynamic column i binds to
                                    // DevicesFaultI at position i + 2. A property name with no
                                    // digits would make Convert.ToInt32 throw, and the catch block
                                    // would then log it and hide the loading overlay.
                                    int index = Convert.ToInt32(System.Text.RegularExpressions.Regex.Replace(property.Name, "[^0-9]+", ""));
                                    dataGrid_groupData.Columns[index + 2].Visibility = Visibility.Visible;
                                }
                            }
                        }

                        dataGrid_groupData.DataContext = faultInformationList;

                        // The two driver page queries are awaited one after the other. Their
                        // result lists each add one column per item to copies of the page
                        // templates.
                        var page0_InfoList = await faultAnalysisDAL.QueryDriverPage0Async(util.JsonUtil.ToJson(_data));
                        var page1_InfoList = await faultAnalysisDAL.QueryDriverPage1Async(util.JsonUtil.ToJson(_data));

                        System.Data.DataTable tempTable = new System.Data.DataTable();
                        // Copy() clones the template's schema and its key/label rows, so
                        // page0_Table itself never gains value columns and can be reused on the
                        // next selection.
                        tempTable = page0_Table.Copy();
                        foreach (var item in page0_InfoList)
                        {
                            DataColumn column = new DataColumn();
                            // The column name is the item's DataFrames value. Two items with the
                            // same DataFrames would make Columns.Add throw a
                            // DuplicateNameException, which the catch below logs.
                            string colName = item.DataFrames.ToString();
                            column.ColumnName = colName;
                            column.Caption = colName;
                            column.DataType = typeof(String);
                            tempTable.Columns.Add(column);

                            PropertyList = item.GetType().GetProperties();
                            foreach (var property in PropertyList)
                            {
                                // Each property is matched to the template row whose "key" equals
                                // the property name. Properties with no matching row, such as
                                // DataFrames itself, are skipped.
                                DataRow dataRow = tempTable.AsEnumerable().ToList().Where(w => w.Field<string>("key").Equals(property.Name)).FirstOrDefault();
                                if (dataRow != null)
                                {
                                    // Properties typed as object are cast to Enum and shown by
                                    // their description text. All other values are stored as they
                                    // are in the string column.
                                    dataRow[colName] = property.PropertyType.Name.Equals("Object") ? util.SystemCommon.GetDescription((Enum)property.GetValue(item)) : property.GetValue(item);
                                }
                            }
                        }

                        // DataContext is replaced with the filled copy. The grid regenerates its
                        // columns from it, so the key column has to be hidden again each time.
                        this.Dispatcher.Invoke(() =>
                        {
                            dataGrid_page0.DataContext = tempTable;

                            if (dataGrid_page0.Columns.Count > 0)
                            {
                                dataGrid_page0.Columns[0].Visibility = Visibility.Hidden;
                            }
                        });


                        // Page 1 follows the same copy-and-fill steps as page 0, using its own
                        // template.
                        tempTable = new System.Data.DataTable();
                        tempTable = page1_Table.Copy();
                        foreach (var item in page1_InfoList)
                        {
                            DataColumn column = new DataColumn();
                            string colName = item.DataFrames.ToString();
                            column.ColumnName = colName;
                            column.Caption = colName;
                            column.DataType = typeof(String);
                            tempTable.Columns.Add(column);

                            PropertyList = item.GetType().GetProperties();
                            foreach (var property in PropertyList)
                            {
                                DataRow dataRow = tempTable.AsEnumerable().ToList().Where(w => w.Field<string>("key").Equals(property.Name)).FirstOrDefault();
                                if (dataRow != null)
                                {
                                    dataRow[colName] = property.PropertyType.Name.Equals("Object") ? util.SystemCommon.GetDescription((Enum)property.GetValue(item)) : property.GetValue(item);
                                }
                            }
                        }

                        this.Dispatcher.Invoke(() =>
                        {
                            dataGrid_page1.DataContext = tempTable;

                            if (dataGrid_page1.Columns.Count > 0)
                            {
                                dataGrid_page1.Columns[0].Visibility = Visibility.Hidden;
                            }
                        });

                        // Load ODU, IDU Information
                        LoadFailureData();
                    }

                    // Reached only when a selection was present. A query that returns no fault
                    // info still hides the overlay here, but leaves the grids unchanged.
                    this.loading.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.loading.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// [ Event ] Loaded
        /// </summary>
        private void FormFaultAnalysis_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded event, so each later Loaded event resets both lists to their
            // first entries before the one-time setup is skipped.
            text_groupFrames.SelectedIndex = 0;
            text_timeFrames.SelectedIndex = 0;

            if (_Init)
            {
                return;
            }

            // Group data
            for (int i = 0; i < 10; i++)
            {
                text_groupFrames.Items.Add(i);
            }

            LoadTimeFramesView();

            // Adds 68 columns bound to DevicesFault1 to DevicesFault68, all hidden at first. Their
            // number headers are replaced by the group handler once a device type is known.
            for (int i = 1; i < 69; i++)
            {
                DataGridTextColumn column = new DataGridTextColumn();
                column.Header = i;
                column.Binding = new Binding($"DevicesFault{i}");
                column.Visibility = Visibility.Hidden;

                // 添加字段行
                dataGrid_groupData.Columns.Add(column);
            }

            // LoadView adds template columns without checking, so it has to run only once. The
            // _Init flag set below ensures that.
            LoadView();

            _Init = true;
        }

        /// <summary>
        /// 載入故障代碼列表
        /// </summary>
        private void LoadFailureData()
        {
            try
            {
                // The -1 defaults are overwritten inside the Dispatcher call. Convert.ToInt32
                // turns a null SelectedValue into 0.
                int _groupId = -1;
                int _dataFrames = -1;

                // The selection is read through the Dispatcher, because this method can run on a
                // pool thread, where touching the controls directly is not allowed.
                this.Dispatcher.Invoke(() =>
                {
                    _groupId = Convert.ToInt32(text_groupFrames.SelectedValue);
                    _dataFrames = Convert.ToInt32(text_timeFrames.SelectedIndex);
                });

                // In pilot-run mode the group id is always sent as -1, whatever is selected. For
                // example, group 3 and frame 5 give GroupId 3 and DataFrames 5 in fault-info mode,
                // but GroupId -1 and DataFrames 5 in pilot-run mode.
                var _data = new { GroupId = view_pilotRun ? -1 : _groupId, DataFrames = _dataFrames };

                // All five queries run one after the other on the calling thread. The QuerySYS_2
                // result is only used when view_pilotRun is true.
                var dataList1 = faultAnalysisDAL.QuerySYS(util.JsonUtil.ToJson(_data));
                var dataList70_200 = faultAnalysisDAL.QuerySYS_2(util.JsonUtil.ToJson(_data));

                var dataList2 = faultAnalysisDAL.QueryODU(util.JsonUtil.ToJson(_data));
                var dataList3 = faultAnalysisDAL.QueryIDU(util.JsonUtil.ToJson(_data));
                var dataList4 = faultAnalysisDAL.QueryIDU_F(util.JsonUtil.ToJson(_data));
                DataTable tempTable = new DataTable();

                // [ SYS ] Data
                tempTable = sys_Table.Copy();
                foreach (var item in dataList1)
                {
                    DataColumn column = new DataColumn();
                    // Device addresses become two-digit lowercase hex column names: address 10
                    // gives "0a" and 255 gives "ff". Larger values just get more digits, as in 300
                    // giving "12c".
                    string colName = item.Original_device_address.ToInt().ToString("x2");
                    column.ColumnName = colName;
                    column.Caption = colName;
                    column.DataType = typeof(String);
                    tempTable.Columns.Add(column);

                    System.Reflection.PropertyInfo[] PropertyList = item.GetType().GetProperties();
                    foreach (var property in PropertyList)
                    {
                        DataRow dataRow = tempTable.AsEnumerable().ToList().Where(w => w.Field<string>("key").Equals(property.Name)).FirstOrDefault();
                        if (dataRow != null)
                        {
                            dataRow[colName] = property.PropertyType.Name.Equals("Object") ? util.SystemCommon.GetDescription((Enum)property.GetValue(item)) : property.GetValue(item);
                        }
                    }
                }

                // [ SYS ] Data
                if (view_pilotRun)
                {
                    // These records add no columns. They write into columns the "70_0" pass
                    // already created for the same address, so each "70_200" address needs a
                    // matching first-pass column to exist.
                    foreach (var item in dataList70_200)
                    {
                        string colName = item.Original_device_address.ToInt().ToString("x2");

                        System.Reflection.PropertyInfo[] PropertyList = item.GetType().GetProperties();
                        foreach (var property in PropertyList)
                        {
                            DataRow dataRow = tempTable.AsEnumerable().ToList().Where(w => w.Field<string>("key").Equals(property.Name)).FirstOrDefault();
                            if (dataRow != null)
                            {
                                dataRow[colName] = property.PropertyType.Name.Equals("Object") ? util.SystemCommon.GetDescription((Enum)property.GetValue(item)) : property.GetValue(item);
                            }
                        }
                    }
                }

                this.Dispatcher.Invoke(() =>
                {
                    dataGrid_sys.DataContext = tempTable;
                    // The SYS table always has its key column, so column 0 is hidden without the
                    // count check the other grids use.
                    dataGrid_sys.Columns[0].Visibility = Visibility.Hidden;
                });


                // [ ODU ] Data
                tempTable = new DataTable();
                // ODU values fill a fresh copy of odu_Table in the same way as SYS, one hex-named
                // column per ODU record.
                tempTable = odu_Table.Copy();
                foreach (var item in dataList2)
                {
                    DataColumn column = new DataColumn();
                    string colName = item.Original_device_address.ToInt().ToString("x2");
                    column.ColumnName = colName;
                    column.Caption = colName;
                    column.DataType = typeof(String);
                    tempTable.Columns.Add(column);

                    System.Reflection.PropertyInfo[] PropertyList = item.GetType().GetProperties();
                    foreach (var property in PropertyList)
                    {
                        DataRow dataRow = tempTable.AsEnumerable().ToList().Where(w => w.Field<string>("key").Equals(property.Name)).FirstOrDefault();
                        if (dataRow != null)
                        {
                            dataRow[colName] = property.PropertyType.Name.Equals("Object") ? util.SystemCommon.GetDescription((Enum)property.GetValue(item)) : property.GetValue(item);
                        }
                    }
                }

                this.Dispatcher.Invoke(() =>
                {
                    dataGrid_odu.DataContext = tempTable;

                    if (dataGrid_odu.Columns.Count > 0)
                    {
                        dataGrid_odu.Columns[0].Visibility = Visibility.Hidden;
                    }
                });


                // [ IDU ] Data
                tempTable = new DataTable();
                tempTable = idu_Table.Copy();
                foreach (var item in dataList3)
                {
                    DataColumn column = new DataColumn();
                    // In pilot-run mode the IDU column name is the raw address text rather than
                    // its hex form, so the same address shows differently in the two modes.
                    string colName = view_pilotRun ? item.Original_device_address.ToString() : item.Original_device_address.ToInt().ToString("x2");
                    column.ColumnName = colName;
                    column.Caption = colName;
                    column.DataType = typeof(String);
                    tempTable.Columns.Add(column);

                    System.Reflection.PropertyInfo[] PropertyList = item.GetType().GetProperties();
                    foreach (var property in PropertyList)
                    {
                        DataRow dataRow = tempTable.AsEnumerable().ToList().Where(w => w.Field<string>("key").Equals(property.Name)).FirstOrDefault();
                        if (dataRow != null)
                        {
                            dataRow[colName] = property.PropertyType.Name.Equals("Object") ? util.SystemCommon.GetDescription((Enum)property.GetValue(item)) : property.GetValue(item);
                        }
                    }
                }

                // IDU_F records add further columns to the same IDU table, using the hex name even
                // in pilot-run mode. An address already used as a column name above would make
                // Columns.Add throw.
                foreach (var item in dataList4)
                {
                    DataColumn column = new DataColumn();
                    string colName = item.Original_device_address.ToInt().ToString("x2");
                    column.ColumnName = colName;
                    column.Caption = colName;
                    column.DataType = typeof(String);
                    tempTable.Columns.Add(column);

                    System.Reflection.PropertyInfo[] PropertyList = item.GetType().GetProperties();
                    foreach (var property in PropertyList)
                    {
                        DataRow dataRow = tempTable.AsEnumerable().ToList().Where(w => w.Field<string>("key").Equals(property.Name)).FirstOrDefault();
                        if (dataRow != null)
                        {
                            dataRow[colName] = property.PropertyType.Name.Equals("Object") ? util.SystemCommon.GetDescription((Enum)property.GetValue(item)) : property.GetValue(item);
                        }
                    }
                }

                this.Dispatcher.Invoke(() =>
                {
                    dataGrid_idu.DataContext = tempTable;

                    if (dataGrid_idu.Columns.Count > 0)
                    {
                        dataGrid_idu.Columns[0].Visibility = Visibility.Hidden;
                    }
                });
            }
            catch (Exception ex)
            {
                // Errors are only logged. Any grid assigned before the failure keeps its new data,
                // and the rest keep what they had.
                log.Error(ex);
            }
        }

        /// <summary>
        /// 初始化畫面
        /// </summary>
        private void LoadSysView(bool isPilotRun = false)
        {
            try
            {
                // 系統 Data
                if (isPilotRun)
                {
                    // Both modes read IDU system parameters without the second flag. Pilot-run
                    // mode keeps commands "70_0" and "70_200", while fault-info mode keeps only
                    // "70_0".
                    sysParameters = systemParameter_DAL.QuerySystemAllData(model.DeviceTypeEnum.IDU, false).Where(w => w.Command.Equals("70_0") || w.Command.Equals("70_200")).ToList();
                }
                else
                {
                    sysParameters = systemParameter_DAL.QuerySystemAllData(model.DeviceTypeEnum.IDU, false).Where(w => w.Command.Equals("70_0")).ToList();
                }

                // 系統 Data
                if (sys_Table.Columns.Count <= 0)
                {
                    sys_Table.Columns.Add($"key");
                    sys_Table.Columns.Add($"{TryFindResource("faultAnalysis_txt_address")?.ToString()}");
                }

                sys_Table.Rows.Clear();
                // The grid's columns are cleared so they are regenerated from the table on
                // rebinding, rather than kept from the previous mode.
                dataGrid_sys.Columns.Clear();

                foreach (var item in sysParameters)
                {
                    // These three fields get no row, so they never appear in the SYS grid even if
                    // the queries return them.
                    if (item.Fields.Equals("sys") ||
                        item.Fields.Equals("Is_odu_error") ||
                        item.Fields.Equals("Mode_forbid"))
                    {
                        continue;
                    }

                    DataRow dr = sys_Table.NewRow();
                    // Column 0 holds the field name, which LoadFailureData matches against
                    // property names. Column 1 holds the localized label, which is null when no
                    // resource key matches the field.
                    dr[0] = item.Fields;
                    dr[1] = Application.Current.TryFindResource(item.Fields)?.ToString();
                    sys_Table.Rows.Add(dr);
                }

                dataGrid_sys.DataContext = sys_Table;

                if (dataGrid_sys.Columns.Count > 0)
                {
                    dataGrid_sys.Columns[0].Visibility = Visibility.Hidden;
                    // Column 1 is the address label column and gets a minimum width. Column 0
                    // stays hidden.
                    dataGrid_sys.Columns[1].MinWidth = 150;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 初始化畫面
        /// </summary>
        private void LoadView()
        {
            try
            {
                LoadSysView();

                // ODU Data
                oduParameters = systemParameter_DAL.QuerySystemAllData(model.DeviceTypeEnum.ODU, false).Where(w => w.Command.Equals("71")).ToList();

                // IDU Data
                iduParameters = systemParameter_DAL.QuerySystemAllData(model.DeviceTypeEnum.IDU, false).Where(w => w.Command.Equals("20") || w.Command.Equals("20_f")).ToList();

                // These Columns.Add calls have no guard, unlike sys_Table, so a second LoadView
                // call would add duplicate names. The _Init check in the Loaded handler prevents
                // that.
                odu_Table.Columns.Add($"key");
                odu_Table.Columns.Add($"{TryFindResource("faultAnalysis_txt_address")?.ToString()}");

                idu_Table.Columns.Add($"key");
                idu_Table.Columns.Add($"{TryFindResource("faultAnalysis_txt_address")?.ToString()}");

                dataGrid_odu.Columns.Clear();

                foreach (var item in oduParameters)
                {
                    DataRow dr = odu_Table.NewRow();
                    dr[0] = item.Fields;
                    dr[1] = Application.Current.TryFindResource(item.Fields)?.ToString();
                    odu_Table.Rows.Add(dr);
                }

                dataGrid_odu.DataContext = odu_Table;

                foreach (var item in iduParameters)
                {
                    DataRow dr = idu_Table.NewRow();
                    dr[0] = item.Fields;
                    dr[1] = Application.Current.TryFindResource(item.Fields)?.ToString();
                    idu_Table.Rows.Add(dr);
                }

                dataGrid_idu.DataContext = idu_Table;


                // [ Driver ] Page
                var page0_infoList = faultAnalysisDAL.GetFaultAnalysisParameters(util.JsonUtil.ToJson(new { Type = 0 }));
                var page1_infoList = faultAnalysisDAL.GetFaultAnalysisParameters(util.JsonUtil.ToJson(new { Type = 1 }));

                // The label column uses the page caption resource here, whereas the other
                // templates use the address caption resource.
                page0_Table.Columns.Add($"key");
                page0_Table.Columns.Add($"{TryFindResource("faultAnalysis_txt_page")?.ToString()}");

                page1_Table.Columns.Add($"key");
                page1_Table.Columns.Add($"{TryFindResource("faultAnalysis_txt_page")?.ToString()}");

                dataGrid_page0.Columns.Clear();

                foreach (var item in page0_infoList)
                {
                    DataRow dr = page0_Table.NewRow();
                    dr[0] = item.Fields;
                    dr[1] = Application.Current.TryFindResource(item.Fields)?.ToString();
                    page0_Table.Rows.Add(dr);
                }

                dataGrid_page0.DataContext = page0_Table;

                dataGrid_page1.Columns.Clear();

                foreach (var item in page1_infoList)
                {
                    DataRow dr = page1_Table.NewRow();
                    dr[0] = item.Fields;
                    dr[1] = Application.Current.TryFindResource(item.Fields)?.ToString();
                    page1_Table.Rows.Add(dr);
                }

                dataGrid_page1.DataContext = page1_Table;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 讀檔分析
        /// </summary>
        private async void AnalysisTxt()
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 資料匯出
        /// </summary>
        private async void DataExport()
        {
            try
            {
                // 選擇匯出資料夾
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                string filePath = string.Empty;
                // Cancelling the folder dialog shows a warning and returns before the overlay is
                // shown. Any other result takes the chosen path with a backslash appended.
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                {
                    filePath = dialog.SelectedPath.Trim() + @"\";
                }
                else
                {
                    MsgBox.ShowWarning(TryFindResource("export_msg_hint")?.ToString());
                    return;
                }

                bool is_OK = false;
                this.loading.Visibility = System.Windows.Visibility.Visible;

                // 檔名(依照日期) 
                filePath = $"{filePath}FaultAnalysis_{DateTime.Now.ToString("yyyyMMdd")}.xlsx";

                // The export runs on a pool thread and only hands back a success flag. That flag
                // alone picks the message shown after the overlay is hidden.
                await Task.Run(() =>
                {
                    // 匯出
                    is_OK = util.ExcelEx.ExportFaultAnalysisData(filePath);
                });

                this.loading.Visibility = System.Windows.Visibility.Hidden;

                if (is_OK)
                {
                    MsgBox.ShowInformation(TryFindResource("faultAnalysis_msg_success")?.ToString());
                }
                else
                {
                    MsgBox.ShowWarning(TryFindResource("faultAnalysis_msg_fail")?.ToString());
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// [ UI Event ] » 回上一頁
        /// </summary>
        private void Back_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Hands control back to whoever set Close. Nothing happens when no handler is set.
            Close?.Invoke();
        }
    }
}
