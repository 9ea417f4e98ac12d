/*
 * A selectable row for one online device. Clicking its check image flips a private flag, swaps
 * between the ticked and unticked icons and raises CheckStatus with the row's type, address, new
 * state and IDU type. Setting IsCheckStatus from code changes the flag and icon but raises no
 * event.
 */
using model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace frontend.Controll
{
    /// <summary>
    /// OnlineDeviceItem.xaml 的交互逻辑
    /// </summary>
    public partial class OnlineDeviceItem : UserControl
    {
        /// <summary>
        /// Starts false, so a new row is unticked until a click or IsCheckStatus changes it.
        /// </summary>
        private bool _isCheck = false;
        public OnlineDeviceItem()
        {
            InitializeComponent();
            check.MouseUp += Check_MouseUp;
        }

        /// <summary>
        /// 设备类型
        /// </summary>
        public DeviceTypeEnum DeviceType { get; set; }
        /// <summary>
        /// IDU类型
        /// </summary>
        public IduTypeEnum? IduType { get; set; }
        /// <summary>
        /// 设备地址
        /// </summary>
        public int DeviceAddress { get; set; }

        public event CheckStatusHandler CheckStatus;

        public void Check_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The flag is flipped and redrawn before the event is raised, so a listener that reads
            // IsCheckStatus sees the new state.
            _isCheck = !_isCheck;
            SetImage();
            CheckStatus?.Invoke(this.DeviceType, DeviceAddress, _isCheck, IduType);
        }

        /// <summary>
        /// 设置按钮显示名称
        /// </summary>
        public string SetText
        {
            get
            {
                return text.Content.ToString();
            }
            set
            {
                text.Content = value;
            }
        }

        /// <summary>
        /// 获取/设置勾选状态
        /// </summary>
        public bool IsCheckStatus
        {
            get
            {
                return _isCheck;
            }
            set
            {
                // No CheckStatus is raised here; the tree's select methods invoke their own event
                // after setting this.
                _isCheck = value;
                SetImage();
            }
        }

        private void SetImage()
        {
            if (_isCheck)
            {
                check.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_Select_1);
            }
            else
            {
                check.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_Select_0);
            }
        }

        //设置状态标签显示
        public Visibility SetLabelStatus { set => label_status.Visibility = value; }

        /// <summary>
        /// The IDU type is null for rows whose IduType was never set, which includes every ODU and
        /// middleware row.
        /// </summary>
        public delegate void CheckStatusHandler(DeviceTypeEnum deviceType, int address, bool check, IduTypeEnum? iduType);
    }
}
