/*
 * Shows the per-device rows of one firmware upgrade task, identified by the uid passed in. When
 * the window loads, a background loop re-reads the task status and its detail rows every 2
 * seconds, stores both in fields, and pushes the rows to the grid through the Dispatcher;
 * unloading cancels the token to end the loop. The buttons act on that shared state. Terminate
 * works only while the status is 正在执行 and asks for confirmation first. Query status works only
 * when the status is anything else; it asks each row's device for its upgrade status and saves the
 * answers that succeed.
 */
using dal;
using handler;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using util;

namespace frontend.Form
{
    public partial class FormFirmwareTaskDetail : Window
    {
        private static readonly ILog log = LogManager.GetLogger("FormFirmwareTaskDetail");
        private FirmwareUpgradeHandler firmwareUpgradeHandler = FirmwareUpgradeHandler.Instance;
        private FirmwareUpgradeTask_DAL firmwareUpgradeTask_DAL = FirmwareUpgradeTask_DAL.Instance;
        private FirmwareUpgradeTaskDetail_DAL firmwareUpgradeTaskDetail_DAL = FirmwareUpgradeTaskDetail_DAL.Instance;
        private List<FirmwareUpgradeTaskDetailEntity> detailEntities;
        private string buid;
        private int IsBroadcast;

        /// <summary>
        /// Starts from the constructor argument and is overwritten by every poll, so the buttons
        /// see the latest stored status.
        /// </summary>
        private FirmwareUpgradeTaskStatusEnum firmwareUpgradeTaskStatusEnumCN;
        /// <summary>
        /// Shared by the poll loop, which checks it on each pass, and the Unloaded handler, which
        /// cancels it.
        /// </summary>
        CancellationTokenSource tokenSource = new CancellationTokenSource();

        public FormFirmwareTaskDetail(string uid, int broadcase, FirmwareUpgradeTaskStatusEnum statusEnumCN)
        {
            InitializeComponent();
            this.buid = uid;
            this.IsBroadcast = broadcase;
            this.firmwareUpgradeTaskStatusEnumCN = statusEnumCN;
            this.Loaded += FormFirmwareTaskDetail_Loaded;
            this.Unloaded += FormFirmwareTaskDetail_Unloaded;
            // Close is wired to MouseUp rather than Click.
            button_close.MouseUp += Button_close_Click;
            button_terminate.Click += Button_terminate_Click;
            button_queryStatus.Click += Button_queryStatus_Click;

            label_title.PreviewMouseLeftButtonDown += (s, e) =>
            {
                this.DragMove();
            };
        }
        private void Button_queryStatus_Click(object sender, RoutedEventArgs e)
        {
            if (firmwareUpgradeTaskStatusEnumCN == FirmwareUpgradeTaskStatusEnum.正在执行)
            {
                MsgBox.ShowWarning(this.TryFindResource("firmwareTask_msg_hint")?.ToString(), false, 3, null);
                return;
            }

            // The same two objects are reused for every row, with their fields overwritten before
            // each query.
            FirmwareInformation firInfo = new FirmwareInformation();
            FirmwareUpgradeTaskEntity deviceInfo = new FirmwareUpgradeTaskEntity();
            // detailEntities is null until the first poll completes, so clicking before then
            // queries nothing.
            foreach (var item in detailEntities ?? new List<FirmwareUpgradeTaskDetailEntity>())
            {
                firInfo.Unit_main_type = Convert.ToUInt16(item.MainType);
                firInfo.Unit_sub_type = Convert.ToUInt16(item.SubType);
                deviceInfo.SystemAddress = item.SystemAddress;
                deviceInfo.DeviceAddress = item.DeviceAddress;

                // The default is passed by ref and is written to the database only when the query
                // returns true, so a failed query leaves the stored status unchanged.
                FirmwareUpgradeStatusEnum firmwareUpgradeStatusEnum = FirmwareUpgradeStatusEnum.升级失败;
                bool status = firmwareUpgradeHandler.UpgradeStatusQuery(deviceInfo, firInfo, ref firmwareUpgradeStatusEnum);
                if (status) { firmwareUpgradeTaskDetail_DAL.UpdateStatus(item.BUid, Convert.ToInt32(firmwareUpgradeStatusEnum)); }
            }
        }

        private void FormFirmwareTaskDetail_Unloaded(object sender, RoutedEventArgs e)
        {
            // The loop stops at its next check, which can be up to 2 s later while the current
            // sleep finishes.
            tokenSource.Cancel();
        }

        private void FormFirmwareTaskDetail_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }
        private void LoadData()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                while (!tokenSource.IsCancellationRequested)
                {
                    // Filters are anonymous objects serialized to JSON: Uid selects the task, and
                    // BUid selects its detail rows.
                    var tu = new { Uid = this.buid };
                    var taskModel = firmwareUpgradeTask_DAL.QueryData(JsonUtil.ToJson(tu));
                    firmwareUpgradeTaskStatusEnumCN = (FirmwareUpgradeTaskStatusEnum)taskModel.TaskStatus;
                    var tu1 = new { BUid = this.buid };
                    detailEntities = firmwareUpgradeTaskDetail_DAL.QueryData(JsonUtil.ToJson(tu1));
                    // Invoke blocks the loop until ItemsSource has been set on the UI thread, and
                    // only then does the sleep start.
                    this.Dispatcher.Invoke(() =>
                    {
                        datagrid_taskDetail.ItemsSource = detailEntities;
                    });
                    System.Threading.Thread.Sleep(2000);
                }
            }, tokenSource.Token);
        }

        private void Button_terminate_Click(object sender, RoutedEventArgs e)
        {
            // Terminate applies only to a running task; for any other status it returns silently.
            if (firmwareUpgradeTaskStatusEnumCN != FirmwareUpgradeTaskStatusEnum.正在执行)
            {
                return;
            }
            //提示，结束任务将终端激活后的启动
            if (!MsgBox.ShowYesAndNo(this.TryFindResource("firmwareTask_msg_hint2")?.ToString(), false, 3, true, null))
            {
                return;
            }
            // Cancellation is handed to the shared FirmwareUpgradeHandler singleton.
            firmwareUpgradeHandler.CancelTask();
        }

        private void Button_close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
