/*
 * Builds a firmware upgrade task and saves it. When the window loads, it fills the package list
 * from the package DAL. Choosing a package or protocol rebuilds the list of target devices, either
 * from the devices currently online or from fixed outdoor addresses. The type and period selectors
 * switch between a date-time, a time-of-day or an hour interval. OK validates these inputs and
 * refuses a duplicate task name. It then saves the task, together with a single detail row when
 * one device is targeted rather than all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using util;
using model;
using handler;
using dal;
using log4net;

namespace frontend.Form
{
    /// <summary>
    /// FormCreateTask.xaml 的交互逻辑
    /// </summary>
    public partial class FormCreateTask : Window
    {
        private static readonly ILog log = LogManager.GetLogger("FormCreateTask");
        private FirmwarePackage_DAL firmwarePackage_DAL= new FirmwarePackage_DAL();
        private FirmwareUpgradeTask_DAL firmwareUpgradeTask_DAL = new FirmwareUpgradeTask_DAL();
        /// <summary>
        /// Shared singleton handler instance.
        /// </summary>
        private FirmwareUpgradeHandler firmwareUpgradeHandler = FirmwareUpgradeHandler.Instance;
        public FormCreateTask()
        {
            InitializeComponent();
            Loaded += FormCreateTask_Loaded;
            button_cancel.Click += Button_cancel_Click;
            button_ok.Click += Button_ok_Click;
            text_type.SelectionChanged += Text_type_SelectionChanged;
            text_file.SelectionChanged += Text_file_SelectionChanged;
            check_all.Click += Check_all_Click;
            text_period.SelectionChanged += Text_period_SelectionChanged;
            label_title.MouseDown += Label_title_MouseDown;
            text_protocol.SelectionChanged += Text_protocol_SelectionChanged;
        }

        /// <summary>
        /// The title label acts as a drag handle for moving the window.
        /// </summary>
        private void Label_title_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Text_period_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Index -1 is set by Text_type_SelectionChanged for non-scheduled types, and
                // nothing is toggled then.
                if (text_period.SelectedIndex == -1)
                {
                    return;
                }
                // Period 2 uses the hour interval field instead of a fixed time, so the time
                // picker is disabled and cleared.
                if (text_period.SelectedIndex == 2)
                {
                    label_period_hour.Visibility = Visibility.Visible;
                    text_period_hour.Visibility = Visibility.Visible;
                    text_time.IsEnabled = false;
                    text_time.DateTimeStr = "";
                }
                else
                {
                    // Any other period hides the interval and clears its text, so a stale interval
                    // is not saved later.
                    label_period_hour.Visibility = Visibility.Hidden;
                    text_period_hour.Visibility = Visibility.Hidden;
                    text_period_hour.Text = "";
                    text_time.IsEnabled =true;
                    text_time.DateTimeStr = "";
                }
                // Period 0 asks for a full date and time, while period 1 asks for a time of day
                // only.
                if (text_period.SelectedIndex == 0)
                {
                    text_time.DateStyle =  DateTimePickerStyleEnum.DateTime;
                }
                if (text_period.SelectedIndex == 1)
                {
                    text_time.DateStyle=  DateTimePickerStyleEnum.Time;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        private void Check_all_Click(object sender, RoutedEventArgs e)
        {
            // Broadcasting to all devices makes a single target meaningless, so the target
            // selector is disabled.
            text_obj.IsEnabled = !check_all.IsChecked.Value;
        }

        private void Text_file_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If the protocol was at index 1, this assignment raises
            // Text_protocol_SelectionChanged, which calls back into this method. On that inner
            // pass the index is already 0, so no further event fires and the list is simply built
            // twice.
            text_protocol.SelectedIndex  = 0;
            List<UpgradeObjectEntity> entitys = new List<UpgradeObjectEntity>();
            if (text_file.SelectedItem != null)
            {
                // The main type of the selected package decides which devices can be targets. An
                // unlisted type, or no selection, leaves the target list empty.
                switch (((UpgradePackageEntity)text_file.SelectedItem).Main_Type)
                {
                    case UpgradeDeviceMainTypeEnum.大多联外机:
                    case UpgradeDeviceMainTypeEnum.小多联外机:
                        var onlineodus=  MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists();
                        foreach (int s in onlineodus)
                        {
                            // The decimal sum is read as hex digits, so online index 0 gives "81",
                            // which is 0x81 = 129 named ODU-81, and index 1 gives 0x82 named
                            // ODU-82.
                            entitys.Add(new UpgradeObjectEntity() { Index = Convert.ToByte((81 + s).ToString(), 16), Name = string.Format("ODU-8{0}", s + 1) });
                        }
                        break;
                    case UpgradeDeviceMainTypeEnum.大多联内机:
                    case UpgradeDeviceMainTypeEnum.小多联内机:
                    case UpgradeDeviceMainTypeEnum.V8内机:
                        var onliduslist = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineLists_Practical();
                        foreach (OnLineIdu m in onliduslist)
                        {
                            // Indoor targets use the address reported by the online list, both as
                            // the index and in the display name.
                            entitys.Add(new UpgradeObjectEntity() { Index = m.Address, Name = string.Format("IDU-{0}", m.Address) });
                        }
                        break;
                    case UpgradeDeviceMainTypeEnum.外机变频驱动:
                        entitys.Clear();
                        // This type only ever targets the single fixed address 0x81, whatever is
                        // online.
                        entitys.Add(new UpgradeObjectEntity() { Index = Convert.ToByte("81", 16), Name = string.Format("ODU-8{0}", 1) });
                        text_protocol.SelectedIndex = 0;
                        break;
                    default:
                        break;
                }
            }
            text_obj.ItemsSource = entitys;
        }

        private void Text_protocol_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Protocol index 1 replaces the targets with the four fixed addresses 0x81 to 0x84,
            // regardless of the package or what is online.
            if (text_protocol.SelectedIndex==1 )
            {
                this.text_obj.ItemsSource = null;
                List<UpgradeObjectEntity> entitys = new List<UpgradeObjectEntity>();
                entitys.Add(new UpgradeObjectEntity() { Index = Convert.ToByte("81", 16), Name = string.Format("ODU-8{0}", 1) });
                entitys.Add(new UpgradeObjectEntity() { Index = Convert.ToByte("82", 16), Name = string.Format("ODU-8{0}", 2) });
                entitys.Add(new UpgradeObjectEntity() { Index = Convert.ToByte("83", 16), Name = string.Format("ODU-8{0}", 3) });
                entitys.Add(new UpgradeObjectEntity() { Index = Convert.ToByte("84", 16), Name = string.Format("ODU-8{0}", 4) });
                this.text_obj.ItemsSource = entitys;
            }
            if (text_protocol.SelectedIndex == 0)
            {
                // Returning to protocol 0 rebuilds the targets from the selected package.
                Text_file_SelectionChanged(sender, e);
            }
        }

        private void FormCreateTask_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each stored package becomes a combo item whose display name is its version
                // string, with numeric main and sub types cast to the enums. If this query fails,
                // the package list gets no items.
                List<UpgradePackageEntity> list=  firmwarePackage_DAL.QueryDatas().Select(s => new UpgradePackageEntity { Uid = s.Uid,PackageName=s.Versions,Main_Type =(UpgradeDeviceMainTypeEnum)s.Main_Type,Sub_Type=(UpgradeDeviceSubTypeEnum)s.Sub_Type}).ToList();
                text_file.ItemsSource = list;
            }
            catch (Exception ex)
            {

            }
        }

        private void Text_type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Type 1 is the scheduled type. It starts at period 0 and shows the enabled checkbox.
            if (text_type.SelectedIndex == 1)
            {
                text_time.IsEnabled = true;
                text_period.IsEnabled = true;
                text_period.SelectedIndex = 0;
                text_time.DateTimeStr = "";
                check_enabled.Visibility = Visibility.Visible;
            }
            else
            {
                text_time.IsEnabled = true;
                text_period.IsEnabled = true;
                // Other types clear the period selection, which Text_period_SelectionChanged
                // ignores. This also leads Button_ok_Click to store period 99 and no upgrade time.
                text_period.SelectedIndex = -1;
                text_time.DateTimeStr = "";
                check_enabled.Visibility = Visibility.Collapsed;
            }
        }

        private void Button_ok_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                
                if (!(this.text_taskName.Text.Trim().Length > 0))
                {
                    MsgBox.ShowWarning(TryFindResource("firmwareCreat_msg_hintTaskName")?.ToString(),false,3);
                    this.text_taskName.Focus();
                    return;
                }
                // A time is required only for a scheduled task that is not interval-based.
                if (text_type.SelectedIndex == 1 && text_period.SelectedIndex!=2)
                {
                    if (text_time.DateTimeStr == null || text_time.DateTimeStr.Length <= 0)
                    {
                        MsgBox.ShowWarning(TryFindResource("firmwareCreat_msg_hintTime")?.ToString(),false,3);
                        return;
                    }
                }
                if (text_period.SelectedIndex == 2 && text_period_hour.Text.Length==0)
                {
                    MsgBox.ShowWarning(TryFindResource("firmwareCreat_msg_hintInterval")?.ToString(),false,3);// "请设置间隔时间";
                    return;
                }
                if (!(this.text_file.Text.Trim().Length > 0))
                {
                    MsgBox.ShowWarning(TryFindResource("firmwareCreat_msg_hintFile")?.ToString(),false,3); //"请选择升级文件";
                    this.text_file.Focus();
                    return;
                }

                // A single target must be chosen unless broadcast is checked.
                if (check_all.IsChecked == false)
                {
                    if (!(this.text_obj.Text.Trim().Length>0))
                    {
                        MsgBox.ShowWarning(TryFindResource("firmwareCreat_msg_hintObj")?.ToString(),false,3); //"请设置升级对象";
                        this.text_obj.Focus();
                        return;
                    }
                }

                // Task names must be unique; the check uses the trimmed name.
                if (firmwareUpgradeTask_DAL.IsExists(this.text_taskName.Text.Trim()))
                {
                    MsgBox.ShowWarning(TryFindResource("firmwareCreat_msg_hint")?.ToString(),false,3);
                    return;
                }

                List<FirmwareUpgradeTaskDetailEntity> taskDetails = new List<FirmwareUpgradeTaskDetailEntity>();
                FirmwareUpgradeTaskEntity task = new FirmwareUpgradeTaskEntity();

                task.Uid = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 10).ToUpper();
                task.TaskName = text_taskName.Text.Trim();
                // The version is taken from the package combo's display text, which is the
                // package's version string.
                task.Versions = this.text_file.Text;
                // With no period selected, 99 is stored in place of an index.
                task.Period = this.text_period.SelectedIndex==-1?99: this.text_period.SelectedIndex;
                task.Interval = this.text_period_hour.Text.Trim().ToInt();
                task.TaskStatus = FirmwareUpgradeTaskStatusEnum.未执行;
                task.TaskType = this.text_type.SelectedIndex;
                // The upgrade time is copied under the same condition that required it above;
                // otherwise it stays unset.
                if (text_type.SelectedIndex == 1 && this.text_period.SelectedIndex!=2)
                {
                    task.UpgradeDateTime = this.text_time.DateTimeStr.Trim();
                }
                task.PackagesUid = ((UpgradePackageEntity)text_file.SelectedItem).Uid;
                task.MainType = ((UpgradePackageEntity)text_file.SelectedItem).Main_Type;
                task.SubType = ((UpgradePackageEntity)text_file.SelectedItem).Sub_Type;
                task.IsBroadcast = Convert.ToInt32(check_all.IsChecked.Value);
                task.SystemAddress = SystemInfo.Instance.SystemAddress;
                task.CreateDateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                task.Enabled = Convert.ToInt32(this.check_enabled.IsChecked);
                // Protocol and progress mode are mapped from the combo display text, and text
                // matching none of these strings leaves the property at its default.
                if(text_protocol.Text== "New") { task.UpgradeProtocol = 1;}
                if (text_protocol.Text == "Old") { task.UpgradeProtocol = 0; }
                if (text_progress.Text == "无感升级") { task.UpgradeProgress = 0; }
                if (text_progress.Text == "有感升级") { task.UpgradeProgress = 1; }


                if (check_all.IsChecked == true)
                {
                    // 255 marks a broadcast task, and no detail rows are created for it.
                    task.DeviceAddress = 255;
                }else
                {
                    // The chosen target's Index becomes the device address, for example 0x81 = 129
                    // for ODU-81.
                    task.DeviceAddress = ((UpgradeObjectEntity)text_obj.SelectedItem).Index; 
                    // A single-target task gets exactly one detail row, starting at progress 0
                    // with the in-progress status.
                    taskDetails.Add(new FirmwareUpgradeTaskDetailEntity()
                    {
                        Uid = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 10).ToUpper(),
                        BUid = task.Uid,
                        SystemAddress = SystemInfo.Instance.SystemAddress,
                        DeviceAddress = task.DeviceAddress,
                        Versions = task.Versions,
                        UpgradeDateTime = task.UpgradeDateTime,
                        Progress = 0.0,
                        UpgradeStatus = FirmwareUpgradeStatusEnum.升级进行中,
                        MainType = task.MainType,
                        SubType = task.SubType,
                    });
                }

                // The task and its detail rows are passed to the DAL in one call.
                firmwareUpgradeTask_DAL.Add(task, taskDetails);
                    DialogResult = true;
                    this.Close();
            }
            catch (Exception ex)
            {
                // On failure the error is only logged, with no message to the user, and the dialog
                // stays open.
                log.Error("create upgrade task failed.", ex);
            }
        }

        private void Button_cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }

    /// <summary>
    /// Item for the package combo box, built in FormCreateTask_Loaded. PackageName holds the
    /// package's version string, and the types drive target selection.
    /// </summary>
    public class UpgradePackageEntity
    {
        public string PackageName
        {
            get;
            set;
        }

        public string Uid
        {
            get;
            set;
        }

        public UpgradeDeviceMainTypeEnum Main_Type
        {
            get;
            set;
        }

        public UpgradeDeviceSubTypeEnum Sub_Type
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Item for the target combo box. Index is the device address written to the task, and Name is
    /// the ODU or IDU label shown.
    /// </summary>
    public class UpgradeObjectEntity
    {
        public string Name
        {
            get;
            set;
        }

        public int Index
        {
            get;
            set;
        }
    }
}
