/*
 * Card control for one outdoor unit that shows its name, type, mode, capacity, two inverter speeds
 * and fault code. Each write-only Set property puts "--" in its label when given an empty value.
 * Clicking the device image raises oduSkipEvent with the card's address. Clicking the fault code
 * looks it up through FaultCodeManageDAL and opens a detail dialog if a record is found.
 */
using frontend.Form;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using dal;
using model;
using util;

namespace frontend.Controll
{
    /// <summary>
    /// OduCard.xaml 的交互逻辑
    /// </summary>
    public partial class OduCard : UserControl
    {
        /// <summary>
        /// Receives the card's Address, -1 if it was never set.
        /// </summary>
        public Action<int> oduSkipEvent;
        private int _Address=-1;
        public OduCard()
        {
            InitializeComponent();
            // The handler is attached for every fault code, so a click on "--" still runs a
            // lookup.
            this.errorCode.MouseUp += (s, e) => { ShowFaultCodeView(); };
            this.odu_device.MouseLeftButtonUp += Odu_device_MouseLeftButtonUp;
        }

        private void Odu_device_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            oduSkipEvent?.Invoke(_Address);
        }

        public int Address
        {
            get { return _Address; }
            set
            {
                _Address = value;
                // Address 1 is labelled with the outdoor-unit resource; any other address uses the
                // follower resource, or "--" through SetName if that resource is missing.
                if (value.Equals(1) )
                {
                    this.SetName = this.TryFindResource("controllOduCard_txt_odu")?.ToString();
                }
                else
                {
                    this.SetName = this.TryFindResource("ove_txt_fellower")?.ToString() ?? "";
                }
                

            }
        }

        public string SetName
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    name.Content = "--";
                }
                else
                {
                    name.Content = value;
                }
            }
        }
        public string SetType
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    type.Content = "--";
                }
                else
                {
                    type.Content = value;
                }
            }
        }
        public string SetMode
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mode.Content = "--";
                }
                else
                {
                    mode.Content = value;
                }
            }
        }
        public string SetHp
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    hp.Content = "--";
                }
                else
                {
                    // The suffix and the title follow the current unit system, e.g. "12" becomes
                    // "12HP" under Metric and "12TON" otherwise.
                    hp.Content = value + (SystemInfo.Instance.Unit == UnitEnum.Metric ? "HP" : "TON");
                    hptitle.Content = SystemInfo.Instance.Unit == UnitEnum.Metric ? this.TryFindResource("controllOduCard_txt_hp").ToString() : "TON";

                }
            }
        }
        public string SetInv1
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    inv1.Content = "--";
                }
                else
                {
                    inv1.Content = value + "Rps";
                }
            }
        }
        public string SetInv2
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    inv2.Content = "--";
                }
                else
                {
                    inv2.Content = value + "Rps";
                }
            }
        }
        public string SetErrorCode
        {
            set
            {
                // A null value leaves the current code and style as they are.
                if (value == null) return;
                // A real code is shown red with a hand cursor to mark it clickable; "--" restores
                // black text and the arrow cursor.
                if (!value.Equals("--"))
                {
                    errorCode.Content = value;
                    errorCode.Foreground = new SolidColorBrush( Colors.Red);
                    errorCode.Cursor = Cursors.Hand;
                }
                else
                {
                    errorCode.Content = "--";
                    errorCode.Cursor = Cursors.Arrow;
                    errorCode.Foreground = new SolidColorBrush(Colors.Black);
                }
            }
        }
        /// <summary>
        /// 点击故障码查看详情
        /// </summary>
        private  void ShowFaultCodeView()
        {
            try
            {
                string faultCode = errorCode.Content.ToString();
                // A leading digit becomes x before lookup, e.g. "3E01" becomes "xE01".
                if (RegularUtil.IsNumber(faultCode.Substring(0, 1)))
                {
                    faultCode = "x" + faultCode.Substring(1);
                }
                else if (faultCode.Substring(0, 2).Equals("AA"))
                {
                    faultCode = faultCode.Substring(0, 2) + "x" + faultCode.Substring(3);
                }
                // The query is sent as JSON holding the normalized code and a device type of 0.
                var cond = new { FaultCode = faultCode, DeviceType = 0 };
                var entity = FaultCodeManageDAL.Instance.QueryData(JsonUtil.ToJson(cond));
                // When no record matches, the click does nothing visible.
                if (entity == null)
                {

                    return;
                }
                // ShowDialog is modal, so this method returns only after the detail form closes.
                var popForm = new FormFaultCodeManageDetail(entity);
                popForm.ShowDialog();
            }
            catch (Exception)
            {

            }
        }

    }
}
