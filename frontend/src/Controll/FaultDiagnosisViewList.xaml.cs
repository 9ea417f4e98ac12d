/*
 * Shows one fault-diagnosis row with a cause title, a count of affected units and a normal or
 * abnormal status label. SetDeviceList fills a collapsible panel with one
 * FaultDiagnosisViewListItem for each device number. Clicks on the status label or on any item are
 * passed on through ClickSee with the key bound by SetKey. Each item copies the current title as
 * its cause, so SetName must run before SetDeviceList.
 */
using frontend.Properties;
using model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;


namespace frontend.Controll
{
    /// <summary>
    /// FaultDiagnosisViewList.xaml 的交互逻辑
    /// </summary>
    public partial class FaultDiagnosisViewList : UserControl
    {
        /// <summary>
        /// Raised with the bound key. The status label and every child item report through it.
        /// </summary>
        public Action<string> ClickSee;
        private string key = string.Empty;
        /// <summary>
        /// Set by SetStatus. Without a device list, a click raises ClickSee only while this is
        /// true.
        /// </summary>
        private bool _status = false;
        List<int?> deviceList = null;
        /// <summary>
        /// Tracks whether the device panel is open. It starts false, so the first click shows the
        /// panel.
        /// </summary>
        private bool signClick = false;

        public FaultDiagnosisViewList()
        {
            InitializeComponent();
            //查看
            this.status.MouseUp += Status_MouseUp;
        }

        private void Status_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // With no device numbers, the label works as a link. With numbers, it only toggles the
            // panel.
            if (deviceList == null || deviceList.Count == 0)
            {
                if (_status)
                {
                    ClickSee(key);
                }
            }
            else
            {
                signClick = !signClick;
                if(signClick) this.listView.Visibility = Visibility.Visible;
                else this.listView.Visibility = Visibility.Collapsed;
            }
        }

        public void SetDeviceList(List<int?> lists,DeviceTypeEnum deviceType)
        {
            // The list is stored even when it is empty, because that is what switches the status
            // click between its two behaviours.
            deviceList = lists;
            if(lists == null || lists.Count == 0)
            {
                return;
            }
            foreach(int? d in lists)
            {
                // Null device numbers get no row. For example, {1, null, 4} yields two items,
                // "<type> 1" and "<type> 4".
                if (d == null) continue;
                FaultDiagnosisViewListItem item = new FaultDiagnosisViewListItem();
                item.SetName = string.Format("{0} {1}",deviceType.ToString(), d);
                item.SetCause = this.name.Text;
                // The lambda reads the key field at click time, so a later SetKey also affects
                // items already built.
                item.ClickSee += (() =>
                {
                    ClickSee(key);
                });
                this.listView.Children.Add(item);
            }
        }


        /// <summary>
        /// 绑定key
        /// </summary>
        public string SetKey { get => key; set => key = value; }
        /// <summary>
        /// 设置列表的标题 原因
        /// </summary>
        public string SetName
        {
            set
            {
                this.name.Text = value;
            }
        }
        /// <summary>
        /// 设置诊断结果 多少台
        /// </summary>
        public int SetStatistics
        {
            set
            {
                // A missing resource formats as empty text. A value of 3 gives "<diagnosis>：3
                // <sets>".
                this.num.Content = string.Format("{0}：{1} {2}", this.TryFindResource("faultDiagnosis_txt_viewList_diagnosis")?.ToString(),value, this.TryFindResource("faultDiagnosis_txt_viewList_sets")?.ToString());
            }
        }
        /// <summary>
        /// 设置总诊断状态
        /// </summary>
        public bool SetStatus
        {
            set
            {
                this._status = value;
                // True shows the abnormal icon, an orange label and a hand cursor. False shows the
                // normal icon, a green label and an arrow cursor.
                if (value)
                {
                    //异常
                    this.status_img.Source = Properties.Resources.icon_diagnosis_abnormal.BitmapToBitmapSource();
                    //此字段已多语言化，不能设置为固定值，原因可能导致显示错乱
                    this.status.Content = this.TryFindResource("faultDiagnosis_txt_viewList_abnormal")?.ToString();
                    this.status.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(254, 135, 2));
                    this.status.Cursor = Cursors.Hand;

                }
                else
                {
                    //正常
                    this.status_img.Source = Properties.Resources.icon_diagnosis_normal.BitmapToBitmapSource();
                    this.status.Content = this.TryFindResource("faultDiagnosis_txt_viewList_normal")?.ToString();
                    this.status.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(53, 201, 14));
                    this.status.Cursor = Cursors.Arrow;
                }
            }
        }
    }
}
