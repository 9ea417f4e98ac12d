/*
 * Hosts the device control record view: it binds a freshly created view model as its data context
 * and turns a mouse-up on the back element into a call to the Close callback.
 */
using frontend.Form.Data.ViewModel;
using log4net;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace frontend.Form.Data
{
    /// <summary>
    /// FormDeviceControlRecord.xaml 的交互逻辑
    /// </summary>
    public partial class FormDeviceControlRecord : UserControl
    {
        static ILog log = log4net.LogManager.GetLogger("FormDeviceControlRecord");
        FormDeviceControlRecordViewModel deviceControlRecordViewModel = new FormDeviceControlRecordViewModel();
        public Action Close;

        public FormDeviceControlRecord()
        {
            this.InitializeComponent();
            this.DataContext = deviceControlRecordViewModel;
            back.MouseUp += Back_MouseUp;
        }

        private void Back_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Close is optional; when no handler is attached, clicking back does nothing.
            if (Close != null)
            {
                Close();
            }
        }
    }
}
