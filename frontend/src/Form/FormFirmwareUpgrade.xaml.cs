/*
 * Firmware upgrade screen with three grids: upgrade packages, upgrade tasks, and device versions
 * that are queried on demand. Loading fills the package and task grids from their DALs, and the
 * add, delete, detail and refresh actions reload the affected grid. Running, cancelling and
 * version queries go through the shared upgrade handler. Its upgrade status blocks version queries
 * while an upgrade runs, and it triggers a cancel prompt when the control unloads. Both the task
 * grid's Enabled column and the enabled button flip the Enabled flag and store it through the task
 * DAL.
 */
using dal;
using frontend.Controll;
using handler;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using util;

namespace frontend.Form
{    
    public partial class FormFirmwareUpgrade : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger("FormFirmwareUpgrade");

        /// <summary>
        /// Callback supplied by the host and raised by the back button; if it is left null, the
        /// back button does nothing.
        /// </summary>
        public Action Close;

        /// <summary>
        /// Holds the last version query result; Button_query_Click replaces the whole list and
        /// binds it to the versions grid.
        /// </summary>
        List<FirmwareVersionsEntity> firmwareVersions = new List<FirmwareVersionsEntity>();

        /// <summary>
        /// Shared singletons; the handler's upgrade status is checked by the version query and by
        /// the unload logic.
        /// </summary>
        FirmwareUpgradeHandler firmwareUpgradeHandler = FirmwareUpgradeHandler.Instance;
        FirmwarePackage_DAL firmwarePackage_DAL = FirmwarePackage_DAL.Instance;
        FirmwareUpgradeTask_DAL firmwareUpgradeTask_DAL = FirmwareUpgradeTask_DAL.Instance;
        public FormFirmwareUpgrade()
        {
            InitializeComponent();
            this.back.MouseUp += Back_MouseUp;
            this.Loaded += FormFirmwareUpgrade_Loaded;
            this.Unloaded += FormFirmwareUpgrade_Unloaded;
            this.button_query.Click += Button_query_Click;
            this.button_add.Click += Button_add_Click;
            this.button_addTask.Click += Button_addTask_Click;
            this.button_packageRefresh.Click += Button_packageRefresh_Click;
            this.button_taskRefresh.Click += Button_taskRefresh_Click;
            // A mouse-up starts an edit on the clicked cell, which raises PreparingCellForEdit,
            // where an Enabled cell is toggled.
            this.datagrid_task.PreviewMouseLeftButtonUp += Datagrid_task_PreviewMouseLeftButtonUp;
            this.datagrid_task.PreparingCellForEdit += Datagrid_task_PreparingCellForEdit;
            this.datagrid_task.CurrentCellChanged += Datagrid_task_CurrentCellChanged;
        }

        private void Datagrid_task_CurrentCellChanged(object sender, EventArgs e)
        {
            try
            {
               
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        //编辑之前
        private void Datagrid_task_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            try
            {
                DataGrid dataGrid = (DataGrid)sender;
                FirmwareUpgradeTaskEntity firmwareUpgradeTask = (FirmwareUpgradeTaskEntity)dataGrid.SelectedItem;
                // Both the current column and the selected task are needed, so the handler returns
                // early if either one is missing.
                if (dataGrid.CurrentColumn == null || firmwareUpgradeTask == null)
                {
                    return;
                }
                // The column is identified by its SortMemberPath, so the toggle fires only while
                // the Enabled column keeps that sort path.
                if (dataGrid.CurrentColumn.SortMemberPath.Equals("Enabled"))
                {
                    // Entering edit on the Enabled cell toggles the flag in memory between 0 and
                    // 1, so a value of 2 becomes 0; the new value is then stored through
                    // SetEnabled.
                    firmwareUpgradeTask.Enabled = firmwareUpgradeTask.Enabled == 0 ? 1 : 0;
                    firmwareUpgradeTask_DAL.SetEnabled(firmwareUpgradeTask.Uid, firmwareUpgradeTask.Enabled);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        private void Datagrid_task_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DataGrid dataGrid = (DataGrid)sender;
                // Passing the mouse event to BeginEdit puts the current cell into edit mode, so a
                // single click reaches the toggle in Datagrid_task_PreparingCellForEdit.
                dataGrid.BeginEdit(e);
                FirmwareUpgradeTaskEntity firmwareUpgradeTask = (FirmwareUpgradeTaskEntity)dataGrid.SelectedItem;
                if (dataGrid.CurrentColumn == null || firmwareUpgradeTask == null)
                {
                    return;
                }
                if (dataGrid.CurrentColumn.SortMemberPath.Equals("Enabled"))
                {
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        private void Button_taskRefresh_Click(object sender, RoutedEventArgs e)
        {
            LoadTask();
        }
        private void Button_packageRefresh_Click(object sender, RoutedEventArgs e)
        {
            LoadPackage();
        }
        /// <summary>
        /// If the handler reports an upgrade in progress, the user is asked whether to cancel it.
        /// Yes cancels the task; no leaves it running.
        /// </summary>
        private void FormFirmwareUpgrade_Unloaded(object sender, RoutedEventArgs e)
        {
           
            //判断有没有升级任务

            if (firmwareUpgradeHandler.GetUpgradeStatus())
            {
                if (MsgBox.ShowYesAndNo(this.TryFindResource("main_msg_upgradeTaskCancel")?.ToString(), false, 3))
                {
                    //停止任务
                    firmwareUpgradeHandler.CancelTask();
                }
                else
                {
                    return;
                }

            }

        }
        /// <summary>
        /// The task list is reloaded only when the create dialog returns true.
        /// </summary>
        private void Button_addTask_Click(object sender, RoutedEventArgs e)
        {

            FormCreateTask formCreateTask = new FormCreateTask();
            if (formCreateTask.ShowDialog() == true)
            {
                LoadTask();
            }
        }



        private void FormFirmwareUpgrade_Loaded(object sender, RoutedEventArgs e)
        {
            // Both grids load synchronously on the UI thread each time the control is loaded.
            LoadPackage();
            LoadTask();

        }

        /// <summary>
        /// Binds the package list from the DAL. Exceptions are caught and discarded, so a failed
        /// load leaves the grid's previous items in place.
        /// </summary>
        void LoadPackage()
        {
            try
            {
                List<FirmwarePackageEntity> resulst = firmwarePackage_DAL.QueryDatas();
                this.datagrid_package.ItemsSource = resulst;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same pattern as LoadPackage, applied to the task grid.
        /// </summary>
        void LoadTask()
        {
            try
            {
                List<FirmwareUpgradeTaskEntity> resulst = firmwareUpgradeTask_DAL.QueryDatas();
                this.datagrid_task.ItemsSource = resulst;
            }
            catch (Exception)
            {
            }
        }
        #region 升级包

        /// <summary>
        /// The package list is reloaded only after the add dialog returns true.
        /// </summary>
        private void Button_add_Click(object sender, RoutedEventArgs e)
        {
            FormAddFirmwarePackages formAddFirmwarePackages = new FormAddFirmwarePackages();
            if (formAddFirmwarePackages.ShowDialog() == true)
            {
                LoadPackage();
            }

        }
        #endregion
        #region 查询系统版本
        /// <summary>
        /// Does nothing while an upgrade runs. Otherwise the user picks a main type and a sub type,
        /// and the version query runs on a worker thread through Task.Run. Failures are logged and
        /// shown as a warning.
        /// </summary>
        private async void Button_query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (firmwareUpgradeHandler.GetUpgradeStatus())
                {
                    return;
                }
                FormFirmwareSelectType frm = new FormFirmwareSelectType();
                if (frm.ShowDialog() == true)
                {
                    TypeObjectEntity mainType = frm.MainType;
                    TypeObjectEntity subType = frm.SubType;
                    await Task.Run(() =>
                    {
                        firmwareVersions = firmwareUpgradeHandler.GetDeviceVerisons(mainType.DeviceType, mainType.Index, subType.Index);

                    });
                    // This runs on the UI thread after the await, so the grid can be set here but
                    // not inside the Task.Run lambda.
                    this.datagrid_queryVerisons.ItemsSource = firmwareVersions;

                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                MsgBox.ShowWarning(ex.Message, false, 3);
            }

        }

        #endregion
        private void Back_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.Close?.Invoke();
        }

        private void button_details_Click(object sender, RoutedEventArgs e)
        {
            FirmwareUpgradeTaskEntity firmwareUpgradeTask = (FirmwareUpgradeTaskEntity)datagrid_task.SelectedItem;
            // The task's TaskStatus integer is cast to the status enum for the detail dialog. The
            // task list is reloaded after the dialog closes, whatever its result.
            FormFirmwareTaskDetail formFirmwareTaskDetail = new FormFirmwareTaskDetail(firmwareUpgradeTask.Uid, firmwareUpgradeTask.IsBroadcast, (FirmwareUpgradeTaskStatusEnum)firmwareUpgradeTask.TaskStatus);
            formFirmwareTaskDetail.ShowDialog();
            LoadTask();
        }

        private void button_del_Click(object sender, RoutedEventArgs e)
        {
            FirmwareUpgradeTaskEntity firmwareUpgradeTask = (FirmwareUpgradeTaskEntity)datagrid_task.SelectedItem;
            // The task is read again from the DAL by uid, so the delete uses the stored record
            // rather than the grid row.
            firmwareUpgradeTask = firmwareUpgradeTask_DAL.QueryData(JsonUtil.ToJson(new { uid = firmwareUpgradeTask.Uid }));
            // On confirmation, the handler's current task is cancelled first, then the record is
            // deleted and the list reloaded.
            if (MsgBox.ShowYesAndNo(this.TryFindResource("firmwareUp_msg_del")?.ToString(), false, 3))
            {
                //停止任务
                firmwareUpgradeHandler.CancelTask();
                //删除任务
                firmwareUpgradeTask_DAL.Delete(firmwareUpgradeTask.Uid);
                LoadTask();
            }

        }

        private void Button_packageDel_Click(object sender, RoutedEventArgs e)
        {
            // Confirmation comes first; then both the uid and the path of the selected package are
            // passed to Delete.
            if (!MsgBox.ShowYesAndNo(this.TryFindResource("firmwareUp_msg_packageDel")?.ToString(), false, 3))
            {
                return;
            }
            FirmwarePackageEntity firmware = (FirmwarePackageEntity)datagrid_package.SelectedItem;
            firmwarePackage_DAL.Delete(firmware.Uid, firmware.Path);
            LoadPackage();
        }

        /// <summary>
        /// A task starts only when monitoring is active, the stored record of the selected task is
        /// not running, and no stored task is running. Each failed check shows a warning and
        /// returns.
        /// </summary>
        private void button_restart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus())
                {
                    MsgBox.ShowWarning(this.TryFindResource("faultDiagnosis_msg_taskStart1")?.ToString());
                    return;
                }
                else
                {
                    FirmwareUpgradeTaskEntity firmwareUpgradeTask1 = (FirmwareUpgradeTaskEntity)datagrid_task.SelectedItem;
                    // Reading the record again by uid means the check uses the stored status, not
                    // the status the grid loaded earlier.
                    FirmwareUpgradeTaskEntity firmwareUpgradeTask = firmwareUpgradeTask_DAL.QueryData(JsonUtil.ToJson(new { uid = firmwareUpgradeTask1.Uid }));
                    if ((FirmwareUpgradeTaskStatusEnum)firmwareUpgradeTask.TaskStatus == FirmwareUpgradeTaskStatusEnum.正在执行)
                    {
                        MsgBox.ShowWarning("任务升级中，不可以重复运行。");
                        return;
                    }

                    //判断有没有升级任务
                    List<FirmwareUpgradeTaskEntity> list = firmwareUpgradeTask_DAL.QueryDatas();
                    // Every stored task with the running status counts, so one running task
                    // anywhere blocks this start.
                    var enumerable = list.Where(w => (FirmwareUpgradeTaskStatusEnum)w.TaskStatus == FirmwareUpgradeTaskStatusEnum.正在执行);
                    if (enumerable.Count() > 0)
                    {
                        MsgBox.ShowWarning("其它任务升级中，不可以重复运行。");
                        return;
                    }
                    //开始运行任务
                    firmwareUpgradeHandler.RunTask(firmwareUpgradeTask.Uid);
                }
               
            }
            catch (Exception ex)
            {

                log.Error(ex);
            }
            
            

        }

        /// <summary>
        /// Button version of the toggle in Datagrid_task_PreparingCellForEdit. A null selection
        /// returns before anything changes, and the row object is updated in memory before
        /// SetEnabled stores the new value.
        /// </summary>
        private void button_enabled_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FirmwareUpgradeTaskEntity firmwareUpgradeTask = (FirmwareUpgradeTaskEntity)datagrid_task.SelectedItem;
                if (firmwareUpgradeTask == null)
                {
                    return;
                }
                firmwareUpgradeTask.Enabled = firmwareUpgradeTask.Enabled == 0 ? 1 : 0;
                firmwareUpgradeTask_DAL.SetEnabled(firmwareUpgradeTask.Uid, firmwareUpgradeTask.Enabled);
            }
            catch (Exception ex)
            {

                log.Error(ex);
            }

        }
    }
}
