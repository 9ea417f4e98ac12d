/*
 * Renders one indoor unit as a card showing its type image, address, run mode colour and text,
 * capacity, lock state, room and set temperatures, fan speed and error code. Each value is written
 * through its own setter, which shows "--" when the value is missing. Temperature and capacity
 * units follow SystemInfo.Instance.Unit at the moment each setter runs. The image grid also works
 * as a check box: hovering shows an empty check icon, and a click toggles the state and raises
 * CheckStatus with the bound IDUData. Clicking the error code queries FaultCodeManageDAL and, when
 * a record comes back, shows it in FormFaultCodeManageDetail.
 */
using dal;
using frontend.Form;
using frontend.Properties;
using model;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using util;

namespace frontend.Controll
{
    /// <summary>
    /// IduCard.xaml 的交互逻辑
    /// </summary>
    public partial class IduCard : UserControl
    {
        /// <summary>
        /// 勾选状态改变
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isCheck"></param>
        public delegate void CheckStatusHandler(IDUData data, bool isCheck);
        /// <summary>
        /// Raised after each click on the image grid with the bound IDUData and the new check
        /// state. The IDUData is null if SetIDUData was never set.
        /// </summary>
        public event CheckStatusHandler CheckStatus;
        private IDUData iDUData = null;
        private int _Address;
        private IduTypeEnum iduType;
        /// <summary>
        /// The card's own check state. The hover handlers leave the check icon alone while it is
        /// true.
        /// </summary>
        bool isCheck = false;
        /// <summary>
        /// Maps each indoor-unit type to its card image, and several types share one bitmap.
        /// SetType throws KeyNotFoundException for any type not listed here.
        /// </summary>
        private Dictionary<IduTypeEnum, System.Drawing.Bitmap> typeImpges = new Dictionary<IduTypeEnum, System.Drawing.Bitmap>()
        {
            { IduTypeEnum.老内机, Properties.Resources.device_icon_big},
            { IduTypeEnum.环形出风Q4大冷霸, Properties.Resources.device_icon_big},
            { IduTypeEnum.G挂壁, Properties.Resources.device_icon_wall},
            { IduTypeEnum.自由静压T2中静压A5, Properties.Resources.device_icon_medium_pressure},
            { IduTypeEnum.薄型风管机T2低静压A5, Properties.Resources.device_icon_low_pressure},
            { IduTypeEnum.AHU美式风管机, Properties.Resources.device_icon_American_air_duct_thin},
            { IduTypeEnum.T1高静压, Properties.Resources.device_icon_high_pressure},
            { IduTypeEnum.环形出风Q4小冷霸, Properties.Resources.device_icon_Small},
            { IduTypeEnum.DL座吊, Properties.Resources.device_icon_pedestal_crane},
            { IduTypeEnum.立式暗装, Properties.Resources.device_icon_lishianzhuang},
            { IduTypeEnum.立式明装, Properties.Resources.device_icon_lishimingzhuang},
            { IduTypeEnum.新风机, Properties.Resources.device_icon_new_fan},
            { IduTypeEnum.一拖一, Properties.Resources.device_icon_tuo},
            { IduTypeEnum.全热交换器, Properties.Resources.device_icon_HRV},
            { IduTypeEnum.一面出风, Properties.Resources.device_icon_yimianchufeng},
            { IduTypeEnum.两面出风, Properties.Resources.device_icon_liangmianchufeng},
            { IduTypeEnum.Console, Properties.Resources.device_icon_Console},
            { IduTypeEnum.高温水力模块, Properties.Resources.device_icon_high_temperature_hydraulic_module},
            { IduTypeEnum.T3新风机, Properties.Resources.device_icon_t3_new_fan},
            { IduTypeEnum.Clivet新风机, Properties.Resources.device_icon_jalnetro_new_fan},
            { IduTypeEnum.常温小风量新风机, Properties.Resources.device_icon_t3_new_fan},
            { IduTypeEnum.独立控制盒, Properties.Resources.device_icon_Control_box},
            { IduTypeEnum.柜机, Properties.Resources.device_icon_cabinet},
            { IduTypeEnum.加湿器, Properties.Resources.device_icon_himidifier},
            { IduTypeEnum.独立控制盒_出风温度控制, Properties.Resources.device_icon_by_outlet_air_temperature},
            { IduTypeEnum.小多联新风机, Properties.Resources.device_icon_small_new_fan},
            { IduTypeEnum.直棚机, Properties.Resources.device_icon_DX_AHU},
            { IduTypeEnum.低温水力模块,Properties.Resources.device_icon_high_temperature_hydraulic_module},
            { IduTypeEnum.中温水力模块, Properties.Resources.device_icon_high_temperature_hydraulic_module },
            { IduTypeEnum.采暖水力模块, Properties.Resources.device_icon_high_temperature_hydraulic_module },

            { IduTypeEnum.直棚机_再热, Properties.Resources.device_icon_big },
            { IduTypeEnum.烤烟内机, Properties.Resources.device_icon_big },
            { IduTypeEnum.AT内机, Properties.Resources.device_icon_big },
            { IduTypeEnum.卧式, Properties.Resources.device_icon_big },
            { IduTypeEnum.制热水箱, Properties.Resources.device_icon_big },


            { IduTypeEnum.AirC二代, Properties.Resources.device_icon_Air_CGen2 },
            { IduTypeEnum.分段式高静压, Properties.Resources.device_icon_S_M_DUCT },
            { IduTypeEnum.ByPassKit, Properties.Resources.device_icon_big },
            { IduTypeEnum.屋顶机, Properties.Resources.device_icon_pedestal_crane }
        };
        public IduCard()
        {
            InitializeComponent();
            // A click anywhere on the image grid toggles the check, not just a click on the check
            // icon.
            this.grid_img.MouseUp += Type_img_MouseUp;
            //点击error代码查看异常信息
            this.text_errorCode.MouseUp += (s, e) =>
            {
                // Runs on every click of the error label, even while it shows "--". The lookup
                // result decides whether a dialog opens.
                this.ShowFaultCodeView();
            };
            //鼠标移入显示勾选框
            this.grid_img.MouseEnter += Grid_img_MouseEnter;
            //鼠标移出隐藏勾选框
            this.grid_img.MouseLeave += Grid_img_MouseLeave;
        }

        /// <summary>
        /// 鼠标移出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_img_MouseLeave(object sender, MouseEventArgs e)
        {
            // A checked card keeps its icon visible when the pointer leaves.
            if (!isCheck)
            {
                this.check.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// 鼠标移入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_img_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!isCheck)
            {
                this.check.Visibility = Visibility.Visible;
                // Hovering over an unchecked card shows the empty check icon as a hint that it can
                // be selected.
                this.check.Source = Properties.Resources.icon_Select_0.BitmapToBitmapSource();
            }
        }
        /// <summary>
        /// 切换勾选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Type_img_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The flag is flipped first so that the icon and the event both see the new state.
            this.isCheck = !this.isCheck;
            this.SetCheckImg(this.isCheck);
            CheckStatus?.Invoke(iDUData, isCheck);
        }
        /// <summary>
        /// Draws the check icon for the given state without changing the stored flag. Callers that
        /// set IsCheckStatus call this to keep the icon in step.
        /// </summary>
        public void SetCheckImg(bool isCheck)
        {
            if (isCheck)
            {
                this.check.Visibility = Visibility.Visible;
                this.check.Source = Properties.Resources.icon_Select_1.BitmapToBitmapSource();
            }
            else
            {
                this.check.Visibility = Visibility.Hidden;
                this.check.Source = Properties.Resources.icon_Select_0.BitmapToBitmapSource();
            }
        }

        /// <summary>
        /// 设置缓存对象
        /// </summary>
        public IDUData SetIDUData { get => iDUData; set => iDUData = value; }
        /// <summary>
        /// 设置地址状态
        /// </summary>
        public int Address
        {

            get => _Address;
            set
            {
                this._Address = value;
                // For example, 12 is shown as "IDU-12".
                this.text_address.Content = "IDU-" + value.ToString();
            }
        }
        /// <summary>
        /// 设备类型
        /// </summary>
        public IduTypeEnum SetType
        {
            get => this.iduType;
            set
            {
                // The image is looked up before the field is stored. An unmapped type therefore
                // throws and leaves the previous type in place.
                this.type_img.Source = typeImpges[value].BitmapToBitmapSource();
                this.iduType = value;
            }
        }
        /// <summary>
        /// 运行模式对应的背景
        /// </summary>
        public int SetRunModeIndex
        {
            set
            {
                // Chooses a background by value: 0 is grey, 6 is purple, 1 or 5 is green, and 3,
                // 10, 12, 14, 15, 16 or 30 is orange. Any other value is light blue. For example,
                // 12 gives (255, 187, 76) and 7 gives (112, 215, 255).
                if (value.Equals(0))
                {
                    this.grid_img.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(210, 210, 210));
                }
                else if (value.Equals(6))
                {
                    this.grid_img.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(140, 122, 224));
                }
                else if (value.Equals(1) || value.Equals(5))
                {
                    this.grid_img.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(124, 223, 140));
                }
                else if (value.Equals(3) || value.Equals(10) || value.Equals(12) || value.Equals(14) || value.Equals(15) || value.Equals(16) || value.Equals(30))
                {
                    this.grid_img.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 187, 76));
                }
                else
                {
                    this.grid_img.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(112, 215, 255));
                }
            }
        }
        /// <summary>
        /// 运行模式(文字)
        /// </summary>
        public string SetRunMode
        {
            set
            {
                // Null or empty text shows "--".
                if (string.IsNullOrEmpty(value))
                {
                    this.text_mode.Text = "--";
                }
                else
                {
                    this.text_mode.Text = value;
                }
            }
        }
        /// <summary>
        /// HP
        /// </summary>
        public double SetHp
        {
            set
            {
                // A negative value shows "--". Zero is still shown as a number.
                if (value < 0)
                {
                    this.text_hp.Content = "--";
                }
                else
                {
                    // Reads the type stored by SetType, so SetType must run before SetHp for a
                    // full heat exchanger to get the "CMH" suffix.
                    if (this.iduType == IduTypeEnum.全热交换器)
                    {
                        this.text_hp.Content = value.ToString() + "CMH";
                    }
                    else
                    {
                        // Other types take the unit-system suffix. For example, 2.5 gives "2.5HP"
                        // under metric units and "2.5TON" otherwise.
                        this.text_hp.Content = value.ToString() + (SystemInfo.Instance.Unit == UnitEnum.Metric ? "HP" : "TON");
                    }
                }
            }
        }
        /// <summary>
        /// 是否锁机
        /// </summary>
        public bool SetLock
        {
            set
            {
                if (value)
                {
                    this.lock_img.Source = Properties.Resources.icon_locking.BitmapToBitmapSource();
                }
                else
                {
                    this.lock_img.Source = Properties.Resources.icon_unlock.BitmapToBitmapSource();
                }
            }
        }
        /// <summary>
        /// 室内
        /// </summary>
        public string SetRoomTemp
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.text_roomTemp.Content = "--";
                }
                else
                {
                    // Only the unit sign changes; the value is not converted. For example, "26"
                    // becomes "26℃" under metric units or "26℉" otherwise.
                    string unit = SystemInfo.Instance.Unit == UnitEnum.Metric ? "℃" : "℉";
                    this.text_roomTemp.Content = value + unit;
                }
            }
        }
        /// <summary>
        /// 设置温度
        /// </summary>
        public double SetSettingTemp
        {
            set
            {
                // A negative setting shows "--". For example, 24.5 under metric units becomes
                // "24.5℃".
                if (value < 0)
                {
                    this.text_settingTemp.Content = "--";
                }
                else
                {
                    string unit = SystemInfo.Instance.Unit == UnitEnum.Metric ? "℃" : "℉";
                    this.text_settingTemp.Content = string.Format("{0}{1}", value, unit);
                }
            }
        }
        /// <summary>
        /// 风扇档位
        /// </summary>
        public string SetFanSpeed
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.text_fanSpeed.Content = "--";
                }
                else
                {
                    this.text_fanSpeed.Content = value;
                }
            }
        }
        /// <summary>
        /// 故障代码
        /// </summary>
        public string SetErrorCode
        {
            set
            {
                // A null code leaves the label as it was.
                if (value == null) return;
                // Any text other than "--" is shown as an active fault, with red text and a hand
                // cursor.
                if (!value.Equals("--"))
                {
                    this.text_errorCode.Content = value;
                    this.text_errorCode.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
                    this.text_errorCode.Cursor = Cursors.Hand;
                }
                else
                {
                    // "--" restores the idle look, with black text and an arrow cursor.
                    this.text_errorCode.Content = "--";
                    this.text_errorCode.Cursor = Cursors.Arrow;
                    this.text_errorCode.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
                }
            }
        }


        /// <summary>
        /// 是否勾选
        /// </summary>
        public bool IsCheckStatus { get => isCheck; set => isCheck = value; }

        /// <summary>
        /// Looks up the error code currently displayed and opens its detail dialog.
        /// </summary>
        private void ShowFaultCodeView()
        {
            // Any exception from the query or the dialog is caught and dropped, so the click then
            // has no visible effect.
            try
            {
                // The anonymous object serialises to JSON with the property names FaultCode and DeviceType,
                // which form the query sent to QueryData.
                var obj = new
                {
                    FaultCode = text_errorCode.Content,
                    DeviceType = 1
                };
                // The query carries the label's current content, so it uses whatever SetErrorCode
                // last displayed. DeviceType is fixed at 1 for every card.
                FaultCodeEntity data = FaultCodeManageDAL.Instance.QueryData(util.JsonUtil.ToJson(obj));
                // No matching record means no dialog is shown.
                if (data == null)
                {
                    return;
                }
                FormFaultCodeManageDetail formFaultCodeManageDetail = new FormFaultCodeManageDetail(data);
                // ShowDialog is modal and blocks until the detail window closes.
                formFaultCodeManageDetail.ShowDialog();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
