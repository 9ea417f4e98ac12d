/*
 * One device row inside the fault-diagnosis list, showing a device name and cause text and
 * reporting clicks on its "see" element through ClickSee.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace frontend.Controll
{
    /// <summary>
    /// FaultDiagnosisViewListItem.xaml 的交互逻辑
    /// </summary>
    public partial class FaultDiagnosisViewListItem : UserControl
    {
        /// <summary>
        /// Assigned by FaultDiagnosisViewList. If it is left null, a click does nothing because of
        /// the null-conditional invoke.
        /// </summary>
        public Action ClickSee;
        public FaultDiagnosisViewListItem()
        {
            InitializeComponent();
            this.see.MouseLeftButtonUp += See_MouseLeftButtonUp;
        }

        private void See_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickSee?.Invoke();
        }

        /// <summary>
        /// 设备名称
        /// </summary>
        public string SetName
        {
            set
            {
                this.name.Content = value;
            }
        }
        /// <summary>
        /// 原因
        /// </summary>
        public string SetCause
        {
            set
            {
                this.cause.Text = value;
            }
        }

    }
}
