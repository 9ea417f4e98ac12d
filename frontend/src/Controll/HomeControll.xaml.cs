/*
 * Runs a panel that shows one or more devices and sends the changes made to them over a serial
 * port. SetData fills curDataList and passes the first device to SetInfo, which copies its values
 * into the curSet* fields and widgets through the same Set* methods the buttons use. Button, mouse
 * and key handlers change those curSet* fields and raise one click flag per feature.
 * ConfirmButton_Click compares every listed device with the curSet* values and encodes a V8 or V6
 * frame holding only the fields that are flagged and differ. It clears all flags after the last
 * device.
 */
using frontend;
using service;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Properties = frontend.Properties;


namespace Controll
{
    /// <summary>
    /// HomeControll.xaml 的交互逻辑
    /// </summary>
    public partial class HomeControll : UserControl
    {
        /// <summary>
        /// Logger for this control; used for the flag-reset notice on confirm and for exceptions on
        /// the V6 send path.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(HomeControll));

        /// <summary>
        /// Device last passed to SetInfo, which is always the first entry of curDataList; the swing
        /// label handlers read its auto flags, and it stays null until SetData supplies a device.
        /// </summary>
        private model.IDUData curIduData = null;

        /// <summary>
        /// Set point being edited, in the current display unit (°C when Metric, °F otherwise); it
        /// starts at the metric minimum of 17 and on confirm is compared with each device's
        /// SetTemp.
        /// </summary>
        private double curSetTemp = 17;

        /// <summary>
        /// Fan level used as an index into windSpeedIconList: 0 is off, 1..7 are fixed levels and 8
        /// is auto.
        /// </summary>
        private int curSetFanSpeed = 1;

        /// <summary>
        /// Devices the confirm button acts on; SetData replaces its contents, and only the first
        /// entry is displayed.
        /// </summary>
        private List<model.IDUData> curDataList = new List<model.IDUData>();

        /// <summary>
        /// Serial service shared by the V8 and V6 paths; every frame built on confirm goes out
        /// through it.
        /// </summary>
        private SerialPortService serialPortCommunicationService = backend.service.SerialPortServiceImpl.Instance.SerialPortService;

        /// <summary>
        /// Filled in the constructor; SetModeFunc uses it with the sprite dictionaries to recolour
        /// the old and new mode labels.
        /// </summary>
        Dictionary<model.RunMode, Label> runModeTextDic = new Dictionary<model.RunMode, Label>();

        /// <summary>
        /// Filled in the constructor with the five mode images, which SetModeFunc swaps between
        /// light and dark sprites.
        /// </summary>
        Dictionary<model.RunMode, System.Windows.Controls.Image> runModeImageDic = new Dictionary<model.RunMode, System.Windows.Controls.Image>();

        /// <summary>
        /// Sprites shown for the selected mode.
        /// </summary>
        private Dictionary<model.RunMode, Bitmap> runModeLightSpritePathDic = new Dictionary<model.RunMode, Bitmap>()
        {
            {model.RunMode.Auto, Properties.Resources.mode_icon_Auto_s},
            {model.RunMode.Cool, Properties.Resources.mode_icon_cool_s},
            {model.RunMode.Fan, Properties.Resources.mode_icon_fan_s},
            {model.RunMode.Dry, Properties.Resources.mode_icon_dry_s},
            {model.RunMode.Heat, Properties.Resources.mode_icon_heat_s}
        };

        /// <summary>
        /// Sprites shown for every mode that is not selected.
        /// </summary>
        private Dictionary<model.RunMode, Bitmap> runModeDarkSpritePathDic = new Dictionary<model.RunMode, Bitmap>()
        {
            {model.RunMode.Auto, Properties.Resources.mode_icon_Auto_n},
            {model.RunMode.Cool, Properties.Resources.mode_icon_cool_n},
            {model.RunMode.Fan, Properties.Resources.mode_icon_fan_n},
            {model.RunMode.Dry, Properties.Resources.mode_icon_dry_n},
            {model.RunMode.Heat, Properties.Resources.mode_icon_heat_n}
        };

        /// <summary>
        /// Switch state chosen in the UI; sent when switchClick is raised and it differs from a
        /// device's SwitchState.
        /// </summary>
        private model.SwitchState curSetSwitch;

        /// <summary>
        /// Lock state chosen in the UI; sent in its own frame when lockClick is raised and it
        /// differs from a device's LockState.
        /// </summary>
        private model.LockState curSetLock;

        /// <summary>
        /// Room temperature shown for the first device; display only, confirm never compares it.
        /// </summary>
        private double curRoomTemp;

        /// <summary>
        /// Mode chosen in the UI; it is also the key SetModeFunc uses to restyle the previously
        /// selected mode.
        /// </summary>
        private model.RunMode curSetRunMode;

        /// <summary>
        /// True when the fan level is auto; V8 then sends the auto fan parameter instead of the
        /// level number.
        /// </summary>
        private bool curSetAtuoFanSpeed = false;

        /// <summary>
        /// Indexed by curSetFanSpeed, so this order fixes the fan numbering: index 0 off, 1..7
        /// fixed levels, 8 auto.
        /// </summary>
        private List<Bitmap> windSpeedIconList = new List<Bitmap>()
        {
            Properties.Resources.wind_speed_icon_off,
            Properties.Resources.wind_speed_icon_1,
            Properties.Resources.wind_speed_icon_2,
            Properties.Resources.wind_speed_icon_3,
            Properties.Resources.wind_speed_icon_4,
            Properties.Resources.wind_speed_icon_5,
            Properties.Resources.wind_speed_icon_6,
            Properties.Resources.wind_speed_icon_7,
            Properties.Resources.wind_speed_icon_auto,
        };

        /// <summary>
        /// Up/down position, an index into upDownIconList: 0 off, 1..5 fixed, 6 auto.
        /// </summary>
        private int curSetUpDownWind = 0;

        /// <summary>
        /// True while up/down swing is auto; V8 then sends 14 for this axis, and V6 sends angle 7
        /// with byte 11 set to 0x04.
        /// </summary>
        private bool curSetAutoUpDownWind = false;

        /// <summary>
        /// Order gives the up/down numbering that SetUpDownWind relies on; index 6 is auto.
        /// </summary>
        private List<Bitmap> upDownIconList = new List<Bitmap>()
        {
            Properties.Resources.Up_down_icon_off,
            Properties.Resources.Up_down_icon_1,
            Properties.Resources.Up_down_icon_2,
            Properties.Resources.Up_down_icon_3,
            Properties.Resources.Up_down_icon_4,
            Properties.Resources.Up_down_icon_5,
            Properties.Resources.Up_down_icon_auto
        };

        /// <summary>
        /// Left/right position, an index into leftRightIconList with the same numbering as up/down:
        /// 0 off, 1..5 fixed, 6 auto.
        /// </summary>
        private int curSetLeftRightWind = 0;

        /// <summary>
        /// True while left/right swing is auto; V8 then sends 14 for this axis.
        /// </summary>
        private bool curSetAutoLeftRightWind = false;

        /// <summary>
        /// Order gives the left/right numbering that SetLeftRightWind relies on; index 6 is auto.
        /// </summary>
        private List<Bitmap> leftRightIconList = new List<Bitmap>()
        {
            Properties.Resources.about_icon_off,
            Properties.Resources.about_icon_1,
            Properties.Resources.about_icon_2,
            Properties.Resources.about_icon_3,
            Properties.Resources.about_icon_4,
            Properties.Resources.about_icon_5,
            Properties.Resources.about_icon_auto
        };

        /// <summary>
        /// Axis the wind direction -/+ buttons act on; whichever of SetUpDownWind or
        /// SetLeftRightWind ran last sets it.
        /// </summary>
        private windDir curSetWindDir;

        /// <summary>
        /// Click flags: a user action on a feature raises its flag, so confirm only sends fields
        /// the user touched. SetInfo calls the same setters without raising them, so loading data
        /// alone never counts as a change. ConfirmButton_Click clears all seven after the last
        /// device.
        /// </summary>
        private bool switchClick = false;

        private bool lockClick = false;

        private bool setTempClick = false;

        private bool setModeClick = false;

        private bool setFanLevelClick = false;

        private bool setUpDownSwingClick = false;

        private bool setLeftRightSwingClick = false;


        /// <summary>
        /// Wires every handler. Each handler raises its click flag before calling the setter, so
        /// the flag is already up when confirm compares. The MouseDown/MouseUp pairs swap the -/+
        /// images between pressed and released icons.
        /// </summary>
        public HomeControll()
        {
            InitializeComponent();

            SwitchOffButton.Click += (o, e) =>
            {
                switchClick = true;

                this.SetSwitch(model.SwitchState.Off);
            };
            SwitchOnButton.Click += (o, e) =>
            {
                switchClick = true;

                this.SetSwitch(model.SwitchState.On);
            };
            LockButton.Click += (o, e) =>
            {
                lockClick = true;

                this.SetLock(model.LockState.Lock);
            };
            UnlockButton.Click += (o, e) =>
            {
                lockClick = true;

                this.SetLock(model.LockState.Unlock);
            };



            minTempButton.MouseDown += (o, e) =>
            {
                setTempClick = true;

                // Metric steps by 0.5 and imperial by 1; SetTempFunc then wraps or clamps the
                // result, e.g. metric 17 - 0.5 = 16.5 wraps to 31.
                this.SetTempFunc(model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric) ? curSetTemp - 0.5 : curSetTemp - 1);

                // Shows the pressed icon; the matching MouseUp handler restores the released one.
                minTempButton.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_reduce_1);

            };
            plusTempButton.MouseDown += (o, e) =>
            {
                setTempClick = true;
                // Metric 31 + 0.5 = 31.5 wraps to 17 in SetTempFunc; imperial 87 + 1 = 88 is
                // clamped back to 87.
                this.SetTempFunc(model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric) ? curSetTemp + 0.5 : curSetTemp + 1);
                plusTempButton.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_plus_1);
            };
            minTempButton.MouseUp += (o, e) =>
            {
                // Releasing either temperature button also leaves the typing mode that a double
                // click on the box turns on.
                SetTemp.Focusable = false;
                SetTemp.IsReadOnly = true;
                minTempButton.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_reduce_0);
            };
            plusTempButton.MouseUp += (o, e) =>
            {
                SetTemp.Focusable = false;
                SetTemp.IsReadOnly = true;
                plusTempButton.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_plus_0);
            };



            // Maps each mode to its label and image so SetModeFunc can restyle them; every mode it
            // receives, including the current one, must be one of these five keys or the
            // dictionary lookup throws.
            runModeTextDic.Add(model.RunMode.Auto, AutoModeText);
            runModeTextDic.Add(model.RunMode.Cool, CoolModeText);
            runModeTextDic.Add(model.RunMode.Fan, FanModeText);
            runModeTextDic.Add(model.RunMode.Dry, DryModeText);
            runModeTextDic.Add(model.RunMode.Heat, HeatModeText);

            runModeImageDic.Add(model.RunMode.Auto, AutoImage);
            runModeImageDic.Add(model.RunMode.Cool, CoolImage);
            runModeImageDic.Add(model.RunMode.Fan, FanImage);
            runModeImageDic.Add(model.RunMode.Dry, DryImage);
            runModeImageDic.Add(model.RunMode.Heat, HeatImage);

            // Clicking a mode image selects that mode; the label handlers below do the same, so
            // either target works.
            AutoImage.MouseDown += (o, e) =>
            {
                setModeClick = true;

                this.SetModeFunc(model.RunMode.Auto);
            };
            CoolImage.MouseDown += (o, e) =>
            {
                setModeClick = true;

                this.SetModeFunc(model.RunMode.Cool);
            };
            FanImage.MouseDown += (o, e) =>
            {
                setModeClick = true;

                this.SetModeFunc(model.RunMode.Fan);
            };
            DryImage.MouseDown += (o, e) =>
            {
                setModeClick = true;

                this.SetModeFunc(model.RunMode.Dry);
            };
            HeatImage.MouseDown += (o, e) =>
            {
                setModeClick = true;

                this.SetModeFunc(model.RunMode.Heat);
            };


            // Labels repeat the image handlers so a click on the text also selects the mode.
            AutoModeText.MouseDown += (o, e) =>
            {
                setModeClick = true;

                this.SetModeFunc(model.RunMode.Auto);
            };
            CoolModeText.MouseDown += (o, e) =>
            {
                setModeClick = true;

                this.SetModeFunc(model.RunMode.Cool);
            };
            FanModeText.MouseDown += (o, e) =>
            {
                setModeClick = true;

                this.SetModeFunc(model.RunMode.Fan);
            };
            DryModeText.MouseDown += (o, e) =>
            {
                setModeClick = true;

                this.SetModeFunc(model.RunMode.Dry);
            };
            HeatModeText.MouseDown += (o, e) =>
            {
                setModeClick = true;

                this.SetModeFunc(model.RunMode.Heat);
            };



            // Minus and plus step the fan level. SetFanSpeed turns steps past either end into
            // wraps: from level 1, minus gives 0, which becomes auto; from auto (8), plus gives 9,
            // which becomes level 1.
            minWindSpeedButton.MouseDown += (o, e) =>
            {
                setFanLevelClick = true;
                //-1自动风-16档
                this.SetFanSpeed(curSetFanSpeed - 1);

                minWindSpeedButton.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_reduce_1);
            };
            // From level 7, plus gives 8, which is auto; from the off state (0) shown after
            // loading, plus gives level 1.
            plusWindSpeedButton.MouseDown += (o, e) =>
            {
                setFanLevelClick = true;

                this.SetFanSpeed(curSetFanSpeed + 1);

                plusWindSpeedButton.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_plus_1);
            };
            // Release restores the unpressed icon; the level itself changed on MouseDown.
            minWindSpeedButton.MouseUp += (o, e) =>
            {
                minWindSpeedButton.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_reduce_0);
            };

            plusWindSpeedButton.MouseUp += (o, e) =>
            {
                plusWindSpeedButton.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_plus_0);
            };

            // Direction buttons step whichever axis curSetWindDir names. The setter they call also
            // makes that axis active again, so the highlighted label stays in line with the
            // buttons.
            minWindDirButton.MouseDown += (o, e) =>
            {
                minWindDirButton.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_reduce_1);

                if (curSetWindDir == windDir.upDown)
                {
                    setUpDownSwingClick = true;

                    this.SetUpDownWind(curSetUpDownWind - 1);
                }
                else
                {
                    setLeftRightSwingClick = true;

                    this.SetLeftRightWind(curSetLeftRightWind - 1);
                }
            };
            // From auto (6), plus gives 7, which the setter wraps to position 1; from position 5,
            // plus gives auto.
            plusWindDirButton.MouseDown += (o, e) =>
            {
                plusWindDirButton.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_plus_1);

                if (curSetWindDir == windDir.upDown)
                {
                    setUpDownSwingClick = true;

                    this.SetUpDownWind(curSetUpDownWind + 1);
                }
                else
                {
                    setLeftRightSwingClick = true;

                    this.SetLeftRightWind(curSetLeftRightWind + 1);
                }
            };
            minWindDirButton.MouseUp += (o, e) =>
            {
                minWindDirButton.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_reduce_0);
            };

            plusWindDirButton.MouseUp += (o, e) =>
            {
                plusWindDirButton.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_plus_0);
            };



            // A double click opens the temperature box for typing. Raising setTempClick here means
            // a typed value is compared on confirm even if no button was pressed.
            SetTemp.MouseDoubleClick += (o, e) =>
            {
                setTempClick = true;

                SetTemp.IsReadOnly = false;
                SetTemp.Focusable = true;
                SetTemp.Focus();
                SetTemp.SelectAll();
            };
            // Leaving the box commits the typed value and returns it to read-only. Metric values
            // are clamped to 17..31 and imperial to 63..87, with no wrap, unlike SetTempFunc. Text
            // that does not parse resets to the unit's minimum.
            SetTemp.LostFocus += (o, e) =>
            {
                try
                {
                    // Example: typing 35 in Metric gives 31.0; typing 60 in Imperial gives 63.0.
                    double changedValue = Convert.ToDouble(SetTemp.Text.ToString());
                    if (changedValue < 17 && model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric))
                        changedValue = 17;
                    if (changedValue > 31 && model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric))
                        changedValue = 31;


                    if (changedValue < 63 && model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Imperial))
                    {
                        changedValue = 63;
                    }

                    if (changedValue > 87 && model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Imperial))
                    {
                        changedValue = 87;
                    }

                    // The committed value replaces curSetTemp, so confirm sends what was typed
                    // rather than the last button value.
                    curSetTemp = changedValue;
                    SetTemp.Text = changedValue.ToString("0.0");
                    SetTemp.Focusable = false;
                    SetTemp.IsReadOnly = true;
                }
                catch (Exception)
                {
                    if (model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric))
                    {
                        SetTemp.Text = "17.0";
                        curSetTemp = 17;
                    }
                    else
                    {
                        SetTemp.Text = "63.0";
                        curSetTemp = 63;
                    }
                }
            };
            // Checks each edit so only whole and half degrees stay in the box.
            SetTemp.TextChanged += (o, e) =>
            {
                try
                {
                    // Empty text returns early, so the box can be cleared while typing without
                    // being reset to the minimum.
                    if (SetTemp.Text.Length <= 0) { return; }

                    double changedValue = Convert.ToDouble(SetTemp.Text.ToString());


                    // A fraction other than .0 or .5 is floored, e.g. 24.3 becomes 24.0. Setting
                    // Text raises TextChanged again, and that second call finds a zero fraction
                    // and stops.
                    if ((changedValue % 1) != 0.5 && (changedValue % 1) != 0)
                    {
                        SetTemp.Text = Math.Floor(changedValue).ToString("0.0");
                        curSetTemp = Math.Floor(changedValue);
                        SetTemp.Focus();
                        SetTemp.SelectAll();
                    }
                }
                catch (Exception)
                {
                    // Text that does not parse, such as a stray letter, resets to the unit's
                    // minimum set point.
                    if (model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric))
                    {
                        SetTemp.Text = "17.0";
                        curSetTemp = 17;
                    }
                    else
                    {
                        SetTemp.Text = "63.0";
                        curSetTemp = 63;
                    }
                }
            };
            // Enter commits the value like LostFocus does. Up and Down step like the buttons but
            // stop at the range ends instead of wrapping.
            SetTemp.PreviewKeyDown += (o, e) =>
            {
                try
                {
                    double changedValue;
                    if (e.Key == Key.Return)
                    {
                        changedValue = Convert.ToDouble(SetTemp.Text.ToString());
                        if (model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric))
                        {
                            if (changedValue < 17)
                                changedValue = 17;
                            if (changedValue > 31)
                                changedValue = 31;
                        }
                        else
                        {
                            if (changedValue < 63)
                                changedValue = 63;
                            if (changedValue > 87)
                                changedValue = 87;
                        }
                        curSetTemp = changedValue;
                        SetTemp.Text = changedValue.ToString("0.0");
                        SetTemp.Focusable = false;
                        SetTemp.IsReadOnly = true;

                        FocusManager.SetIsFocusScope(this, true);
                    }
                    if (e.Key == Key.Up)
                    {
                        // Example: metric 31 + 0.5 = 31.5 is above range, so the key is ignored
                        // and the value stays 31.
                        changedValue = model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric) ? curSetTemp + 0.5 : curSetTemp + 1;
                        if ((model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric) && changedValue > 31)
                            || (model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Imperial) && changedValue > 87))
                        {
                            return;
                        }
                        curSetTemp = changedValue;
                        SetTemp.Text = changedValue.ToString("0.0");
                    }
                    if (e.Key == Key.Down)
                    {
                        // Example: imperial 63 - 1 = 62 is below range, so the key is ignored and
                        // the value stays 63.
                        changedValue = model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric) ? curSetTemp - 0.5 : curSetTemp - 1;
                        if ((model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric) && changedValue < 17)
                            || (model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Imperial) && changedValue < 63))
                            return;
                        curSetTemp = changedValue;

                        SetTemp.Text = changedValue.ToString("0.0");
                    }
                }
                catch (Exception)
                {
                    // A parse failure on Enter resets to the unit's minimum, as LostFocus does.
                    if (model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric))
                    {
                        SetTemp.Text = "17.0";
                        curSetTemp = 17;
                    }
                    else
                    {
                        SetTemp.Text = "63.0";
                        curSetTemp = 63;
                    }
                }
            };



            // Clicking an axis label only switches the active axis and redraws it. The current
            // position is passed with init true, so a stored 0 stays off rather than turning into
            // auto. The auto flag comes from the displayed device, or false when there is none.
            UpDownText.MouseDown += (s, e) =>
            {
                setUpDownSwingClick = true;

                SetUpDownWind(curSetUpDownWind, curIduData != null ? curIduData.AutoUpDownSwing : false, true);
            };

            LeftRightText.MouseDown += (s, e) =>
            {
                setLeftRightSwingClick = true;

                SetLeftRightWind(curSetLeftRightWind, curIduData != null ? curIduData.AutoLeftRightSwing : false, true);
            };


            // Layout that depends on unit and protocol is applied on Loaded, from the values
            // SystemInfo holds at that point.
            this.Loaded += HomeControll_Loaded;
        }

        private void HomeControll_Loaded(object sender, RoutedEventArgs e)
        {
            // V6 hides the left/right label and widens the up/down label; the V6 send path encodes
            // no left/right swing.
            if (model.SystemInfo.Instance.ProtocolVersion == model.ProtocolVersionEnum.V6)
            {
                SetLeftRightWindActive(false);
            }
            else
            {
                SetLeftRightWindActive(true);
            }

            // Unit label for the set point box follows the unit setting.
            set_unit.Content = model.SystemInfo.Instance.Unit == model.UnitEnum.Metric ? "℃" : "℉";
            // Until SetData supplies a device, the set point and room texts show the unit's
            // minimum.
            if (model.SystemInfo.Instance.Unit == model.UnitEnum.Metric)
            {
                SetTemp.Text = 17.ToString();
                RoomTemp.Content = "17℃";
            }
            else
            {
                SetTemp.Text = 63.ToString();
                RoomTemp.Content = "63℉";
            }
        }

        /// <summary>
        /// Copies the given devices into curDataList and displays the first one. An empty list
        /// clears curDataList and leaves the widgets as they were.
        /// </summary>
        public void SetData(List<model.IDUData> dataList)
        {
            // Copying into a new list means later changes to the caller's list do not change
            // curDataList.
            List<model.IDUData> tmpdataList = new List<model.IDUData>();
            tmpdataList.AddRange(dataList);
            curDataList.Clear();
            if (tmpdataList != null && tmpdataList.Count > 0)
            {
                foreach (model.IDUData item in tmpdataList)
                {
                    curDataList.Add(item);
                }

                if (tmpdataList.Count > 0)
                    SetInfo(curDataList[0]);
            }
        }

        /// <summary>
        /// Shows one device. It relabels three modes for the 新风机 machine type, then feeds each
        /// stored value through the same setters the buttons use. The curSet* fields therefore
        /// start equal to the device, and nothing differs until the user acts.
        /// </summary>
        private void SetInfo(model.IDUData data)
        {
            // For this machine type the Cool, Heat and Dry slots show the exchange, bypass and air
            // mode texts; the RunMode values behind them stay the same.
            if (data.MachineType == model.IduTypeEnum.新风机)
            {
                CoolModeText.Content = TryFindResource("controllHome_txt_exchangeMode")?.ToString();
                HeatModeText.Content = TryFindResource("controllHome_txt_bypassMode")?.ToString();
                DryModeText.Content = TryFindResource("controllHome_txt_airMode")?.ToString();
            }
            else
            {
                CoolModeText.Content = TryFindResource("controllHome_txt_coolMode")?.ToString();
                HeatModeText.Content = TryFindResource("controllHome_txt_heatMode")?.ToString();
                DryModeText.Content = TryFindResource("controllHome_txt_dryMode")?.ToString();
            }

            curIduData = data;

            // With more than one device listed, name and horsepower show "--" while the other
            // widgets show the first device's values.
            NameText.Content = curDataList.Count > 1 ? "--" : "IDU-" + data.Device_Address.ToString();
            // Horsepower suffix follows the unit setting: HP for Metric, TON otherwise.
            HorseText.Content = curDataList.Count > 1 ? "--" : data.Horse.ToString() + (model.SystemInfo.Instance.Unit == model.UnitEnum.Metric ? "HP" : "TON");



            // Switch and lock only store the state and swap icons here; nothing is sent until
            // confirm.
            SetSwitch(data.SwitchState);
            SetLock(data.LockState);

            // A stored value outside the range goes through SetTempFunc's wrap, e.g. a metric 16
            // shows as 31.
            SetTempFunc(data.SetTemp);
            SetRoomFunc(data.RoomTemp);

            SetModeFunc(data.RunMode);

            // init is true here so a stored level 0 shows as off instead of being turned into
            // auto.
            SetFanSpeed(data.FanSpeed, data.AutoFanSpeed, true);
            SetLeftRightWind(data.LeftRightSwing, data.AutoLeftRightSwing, true);
            // Up/down is set last, so after loading it is the axis the direction buttons act on.
            SetUpDownWind(data.SwingAngle, data.AutoUpDownSwing, true);
        }

        private void SetSwitch(model.SwitchState state)
        {
            // Stores the chosen state and swaps the icon; confirm compares this field with each
            // device.
            curSetSwitch = state;
            if (state == model.SwitchState.Off)
            {
                SwitchImage.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.assembly_icon_switch_off);
            }
            else
            {
                SwitchImage.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.assembly_icon_switch_on);
            }
        }

        private void SetLock(model.LockState state)
        {
            // Stores the chosen state and picks the icon for it; on V8 the lock goes out in its
            // own frame, on V6 as separate CC, CD and CE frames.
            curSetLock = state;
            if (state == model.LockState.Unlock)
            {
                LockImage.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.assembly_icon_lock_on);
            }
            else
            {
                LockImage.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.assembly_icon_lock_off);
            }
        }

        /// <summary>
        /// Display only; the value is shown as it arrives with the unit symbol appended.
        /// </summary>
        private void SetRoomFunc(double temp)
        {
            curRoomTemp = temp;

            RoomTemp.Content = curRoomTemp.ToString() + (model.SystemInfo.Instance.Unit == model.UnitEnum.Metric ? "℃" : "℉");
        }

        /// <summary>
        /// Keeps the set point in range. In Metric, a value below 17 wraps to 31 and one above 31
        /// wraps to 17, so the -/+ buttons cycle. In Imperial it is clamped to 63..87. The result
        /// is shown with one decimal, e.g. 75 as "75.0".
        /// </summary>
        private void SetTempFunc(double temp)
        {
            if (temp < 17 && model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric))
                temp = 31;
            if (temp > 31 && model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric))
                temp = 17;

            if (temp < 63 && model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Imperial))
            {
                temp = 63;

            }

            if (temp > 87 && model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Imperial))
            {
                temp = 87;

            }

            curSetTemp = temp;
            SetTemp.Text = curSetTemp.ToString("0.0");
        }

        /// <summary>
        /// Restyles the previous mode with black text and its dark sprite, then lights the new one
        /// in blue with its light sprite. The first call restyles whatever curSetRunMode holds by
        /// default, so that value must also be a dictionary key.
        /// </summary>
        private void SetModeFunc(model.RunMode mode)
        {
            runModeTextDic[curSetRunMode].Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
            runModeImageDic[curSetRunMode].Source = ImageTransition.BitmapToBitmapSource(runModeDarkSpritePathDic[curSetRunMode]);

            curSetRunMode = mode;

            runModeTextDic[curSetRunMode].Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(3, 143, 210));
            runModeImageDic[curSetRunMode].Source = ImageTransition.BitmapToBitmapSource(runModeLightSpritePathDic[curSetRunMode]);
        }

        /// <summary>
        /// Fan levels are 1..7, 8 means auto and 0 is off. The first two checks turn button steps
        /// past the ends into wraps: 9 becomes 1 and -1 becomes auto. The auto argument forces auto
        /// whatever the speed. Other values outside -1..9 with auto false change nothing.
        /// </summary>
        private void SetFanSpeed(int speed, bool auto = false, bool init = false)
        {
            const int AUTO_SPEED = 8;

            if (speed == 9) 
            { 
                curSetAtuoFanSpeed = false; 
                curSetFanSpeed = 1; 
                WindSpeedImage.Source = ImageTransition.BitmapToBitmapSource(windSpeedIconList[curSetFanSpeed]); 
            } 
            if (speed == -1) 
            { 
                curSetAtuoFanSpeed = true; 
                curSetFanSpeed = AUTO_SPEED; 
                WindSpeedImage.Source = ImageTransition.BitmapToBitmapSource(windSpeedIconList[curSetFanSpeed]); 
            }
            // By now a 9 has already become level 1; it matches nothing in the else branch below,
            // so the wrap result stands.
            if (speed == AUTO_SPEED || auto)
            {
                curSetAtuoFanSpeed = true;
                curSetFanSpeed = AUTO_SPEED;
                WindSpeedImage.Source = ImageTransition.BitmapToBitmapSource(windSpeedIconList[curSetFanSpeed]);
            }
            else
            {
                if (speed >= 1 && speed <= (AUTO_SPEED - 1))
                {
                    curSetAtuoFanSpeed = false;

                    curSetFanSpeed = speed;

                    WindSpeedImage.Source = ImageTransition.BitmapToBitmapSource(windSpeedIconList[curSetFanSpeed]);
                }
                // A 0 from the minus button (init false) means a step below level 1, which goes to
                // auto. A 0 from device data (init true) shows the off icon and stores 0.
                if (speed == 0 && !init)
                {
                    curSetAtuoFanSpeed = true;

                    curSetFanSpeed = AUTO_SPEED;

                    WindSpeedImage.Source = ImageTransition.BitmapToBitmapSource(windSpeedIconList[curSetFanSpeed]);
                }
                if (speed == 0 && init)
                {
                    curSetAtuoFanSpeed = false;

                    curSetFanSpeed = 0;

                    WindSpeedImage.Source = ImageTransition.BitmapToBitmapSource(windSpeedIconList[curSetFanSpeed]);
                }
            }
        }

        /// <summary>
        /// Up/down swing positions are 1..5, with 6 meaning auto. Steps wrap: -1 goes to auto and 7
        /// goes to 1. This also makes up/down the axis the -/+ buttons act on. As for left/right, a
        /// fixed position clears the auto flag.
        /// </summary>
        private void SetUpDownWind(int windSpeed, bool auto = false, bool init = false)
        {
            // Makes up/down the active axis and highlights its label in blue while dimming the
            // left/right label.
            curSetWindDir = windDir.upDown;

            UpDownText.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(3, 143, 210));
            LeftRightText.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));

            if (windSpeed == 7) 
            { 
                curSetAutoUpDownWind = false; 
                curSetUpDownWind = 1; 
                WindDirImage.Source = ImageTransition.BitmapToBitmapSource(upDownIconList[curSetUpDownWind]); 
            } 
            if (windSpeed == -1) 
            { 
                curSetAutoUpDownWind = true; 
                curSetUpDownWind = 6; 
                WindDirImage.Source = ImageTransition.BitmapToBitmapSource(upDownIconList[curSetUpDownWind]); 
            }
            // The auto argument wins over any position, as in SetFanSpeed; a -1 handled just above
            // also ends here as auto.
            if (auto || windSpeed == 6)
            {
                curSetAutoUpDownWind = true;

                curSetUpDownWind = 6;

                WindDirImage.Source = ImageTransition.BitmapToBitmapSource(upDownIconList[curSetUpDownWind]);
            }
            else
            {
                if (windSpeed >= 1 && windSpeed <= 5)
                {
                    curSetAutoUpDownWind = false;
                    curSetUpDownWind = windSpeed;

                    WindDirImage.Source = ImageTransition.BitmapToBitmapSource(upDownIconList[windSpeed]);
                }
                // A 0 from the minus button wraps to auto; a 0 from device data (init true) shows
                // the off icon and stores 0.
                if (windSpeed == 0 && !init)
                {
                    curSetAutoUpDownWind = true;

                    curSetUpDownWind = 6;

                    WindDirImage.Source = ImageTransition.BitmapToBitmapSource(upDownIconList[curSetUpDownWind]);
                }
                if (windSpeed == 0 && init)
                {
                    curSetAutoUpDownWind = false;

                    curSetUpDownWind = 0;

                    WindDirImage.Source = ImageTransition.BitmapToBitmapSource(upDownIconList[curSetUpDownWind]);
                }
            }
        }

        /// <summary>
        /// Mirrors SetUpDownWind for the left/right axis. Positions are 1..5 and 6 is auto; 7 wraps
        /// to 1, while -1 and a stepped 0 go to auto, and a stored 0 with init shows off. It also
        /// makes left/right the axis the -/+ buttons act on.
        /// </summary>
        private void SetLeftRightWind(int windSpeed, bool auto = false, bool init = false)
        {
            curSetWindDir = windDir.leftRight;

            UpDownText.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
            LeftRightText.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(3, 143, 210));

            if (windSpeed == 7) 
            { 
                curSetAutoLeftRightWind = false; 
                curSetLeftRightWind = 1; 
                WindDirImage.Source = ImageTransition.BitmapToBitmapSource(leftRightIconList[curSetLeftRightWind]); 
            }
            if (windSpeed == -1) 
            { 
                curSetAutoLeftRightWind = true; 
                curSetLeftRightWind = 6; 
                WindDirImage.Source = ImageTransition.BitmapToBitmapSource(leftRightIconList[curSetLeftRightWind]); 
            }

            // The auto argument wins over any position; a fixed position 1..5 clears the auto
            // flag.
            if (auto || windSpeed == 6)
            {
                curSetAutoLeftRightWind = true;

                curSetLeftRightWind = 6;

                WindDirImage.Source = ImageTransition.BitmapToBitmapSource(leftRightIconList[curSetLeftRightWind]);
            }
            else
            {
                if (windSpeed >= 1 && windSpeed <= 5)
                {
                    curSetAutoLeftRightWind = false;
                    curSetLeftRightWind = windSpeed;

                    WindDirImage.Source = ImageTransition.BitmapToBitmapSource(leftRightIconList[windSpeed]);
                }
                if (windSpeed == 0 && !init)
                {
                    curSetAutoLeftRightWind = true;

                    curSetLeftRightWind = 6;

                    WindDirImage.Source = ImageTransition.BitmapToBitmapSource(leftRightIconList[curSetLeftRightWind]);
                }
                if (windSpeed == 0 && init)
                {
                    curSetAutoLeftRightWind = false;

                    curSetLeftRightWind = 0;

                    WindDirImage.Source = ImageTransition.BitmapToBitmapSource(leftRightIconList[curSetLeftRightWind]);
                }
            }
        }

        /// <summary>
        /// Shows or collapses the left/right label. When it is collapsed, the up/down label takes
        /// twice its normal width of 101, so the row stays filled.
        /// </summary>
        private void SetLeftRightWindActive(bool isShow)
        {
            if (isShow)
            {
                LeftRightText.Visibility = Visibility.Visible;
                UpDownText.Width = 101.0; 
            }
            else
            {
                LeftRightText.Visibility = Visibility.Collapsed;
                UpDownText.Width = 101.0 * 2;
            }
        }

        /// <summary>
        /// Sends pending changes to every listed device. Each device is compared on its own, so a
        /// device that already holds a chosen value gets no command for it. With an empty list
        /// nothing is sent and the click flags stay raised.
        /// </summary>
        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            bool isSendCommand = false;

            int loopCount = curDataList.Count;

            for (int i = 0; i < loopCount; i++)
            {
                // Protocol versions other than V8 and V6 send nothing, but the flags are still
                // cleared after the last device.
                switch (model.SystemInfo.Instance.ProtocolVersion)
                {
                    case model.ProtocolVersionEnum.V8:
                        CompareAndSendCommandV8(curDataList[i], ref isSendCommand);
                        break;
                    case model.ProtocolVersionEnum.V6:
                        CompareAndSendCommandV6(curDataList[i], ref isSendCommand);
                        break;
                }

                // Flags are cleared only after the last device, so every device is compared
                // against the same set of flags.
                if (i == loopCount - 1)
                {
                    log.Info("when process the last devcie, then reset click flag.");
                    switchClick = false;
                    setModeClick = false;
                    lockClick = false;
                    setTempClick = false;
                    setFanLevelClick = false;
                    setUpDownSwingClick = false;
                    setLeftRightSwingClick = false;
                }
            }

            // One success message is shown if any device was sent at least one frame.
            if (isSendCommand)
            {
                MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_sendOk")?.ToString(), false, 3, null);
            }
        }

        /// <summary>
        /// Builds one V8 frame on command 23, page 1, from groups of changed fields, plus a
        /// separate frame on command 24 for the lock. Byte 6 holds a count that starts at 1 and
        /// grows per group. From byte 8 each group is an id byte followed by a value byte. The
        /// length passed to the encoder is byte 6 plus 7. After sending, each encoded parameter is
        /// saved as a control record.
        /// </summary>
        private void CompareAndSendCommandV8(model.IDUData data, ref bool isSendCommand)
        {
            List<model.DeviceControlRecordInfo> recordInfos = new List<model.DeviceControlRecordInfo>();
            List<model.DeviceCommandParameterInformation> commandParams = new List<model.DeviceCommandParameterInformation>();
            // tx_header_pos points at the id byte of the group being written, and its value goes
            // at tx_header_pos + 1. It moves by 2 before a group only when an earlier group was
            // written, so the first group always lands at byte 8.
            int tx_header_pos = 8;
            int tx_header_count = 0;
            // These defaults are overwritten by whichever group comes first; with no group,
            // isSendCmd stays false and nothing is sent.
            byte[] TxBuffer = GetHeadTx("23", 1, data);
            TxBuffer[tx_header_pos] = 0x00;
            TxBuffer[6] = 0x01;
            int len = 0x07;
            // 是否发送命令
            bool isSendCmd = false;
            // Power and mode share group 0x00, so a change to either one resends both the switch
            // state and the mode.
            if ((switchClick && data.SwitchState != curSetSwitch)
                        || (setModeClick && data.RunMode != curSetRunMode))
            {
                TxBuffer[tx_header_pos] = 0x00;
                TxBuffer[6] = (byte)(TxBuffer[6] + 2);
                List<model.DeviceCommandParameterInformation> Power_dev_param = model.DeviceParameterConfigHandler.GetDevParamObjList("23_1");
                //开关机
                model.DeviceCommandParameterInformation oDev_param_power = Power_dev_param.Find(delegate (model.DeviceCommandParameterInformation o) { return o.name == "开关机"; });
                commandParams.Add(oDev_param_power);
                helper.Encoder.GetByteValue(TxBuffer, oDev_param_power.valueToSet = (int)curSetSwitch, tx_header_pos + 1, oDev_param_power.bitofs, oDev_param_power.bitnum);

                // Auto is sent as its own flag; other modes go as a mode number: Fan 1, Cool 2,
                // Heat 3, Dry 6, with 2 also used as the default.
                if (curSetRunMode == model.RunMode.Auto)
                {
                    //自动模式
                    model.DeviceCommandParameterInformation oDev_param_runmode = Power_dev_param.Find(delegate (model.DeviceCommandParameterInformation o) { return o.name == "自动模式"; });
                    commandParams.Add(oDev_param_runmode);
                    helper.Encoder.GetByteValue(TxBuffer, oDev_param_runmode.valueToSet = 1, tx_header_pos + 1, oDev_param_runmode.bitofs, oDev_param_runmode.bitnum);
                }
                else
                {
                    //模式
                    model.DeviceCommandParameterInformation oDev_param_runmodel = Power_dev_param.Find(delegate (model.DeviceCommandParameterInformation o) { return o.name == "模式"; });
                    commandParams.Add(oDev_param_runmodel);
                    int runmodelvalue = 2;
                    if (curSetRunMode == model.RunMode.Cool)
                        runmodelvalue = 2;
                    else if (curSetRunMode == model.RunMode.Fan)
                        runmodelvalue = 1;
                    else if (curSetRunMode == model.RunMode.Dry)
                        runmodelvalue = 6;
                    else if (curSetRunMode == model.RunMode.Heat)
                        runmodelvalue = 3;

                    helper.Encoder.GetByteValue(TxBuffer, oDev_param_runmodel.valueToSet = runmodelvalue, tx_header_pos + 1, oDev_param_runmodel.bitofs, oDev_param_runmodel.bitnum);
                }

                // Example: power/mode alone gives byte 6 = 1 + 2 = 3 and len = 10, covering the id
                // at byte 8 and the value at byte 9.
                len = TxBuffer[6] + 7;
                // The device object takes the new values, so a second confirm finds no difference
                // and sends nothing for them.
                data.SwitchState = curSetSwitch;

                data.RunMode = curSetRunMode;

                isSendCmd = true;
                tx_header_count++;
            }

            // Temperature takes three groups, 0x02, 0x03 and 0x04, each carrying the same encoded
            // value, so byte 6 grows by 6.
            if (setTempClick && data.SetTemp != curSetTemp)
            {
                if (tx_header_count > 0)
                {
                    tx_header_pos = tx_header_pos + 2;
                }
                TxBuffer[tx_header_pos] = 0x02;
                TxBuffer[6] = (byte)(TxBuffer[6] + 6);

                List<model.DeviceCommandParameterInformation> SetTemp_dev_param = model.DeviceParameterConfigHandler.GetDevParamObjList("23_1");

                model.DeviceCommandParameterInformation oDev_param_settemp = SetTemp_dev_param.Find(delegate (model.DeviceCommandParameterInformation o) { return o.name == "设定温度:非自动模式"; });
                commandParams.Add(oDev_param_settemp);
                // Imperial values are first converted to Celsius, then encoded as twice the value
                // plus 80 and rounded by Convert.ToInt32: 24 °C gives 128, and 77 °F gives 25 °C
                // and 130.
                double settemp = model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric) ? curSetTemp : ((curSetTemp - 32) / 1.8);
                helper.Encoder.GetByteValue(TxBuffer, oDev_param_settemp.valueToSet = Convert.ToInt32(settemp * 2 + 80), tx_header_pos + 1, oDev_param_settemp.bitofs, oDev_param_settemp.bitnum);

                tx_header_pos = tx_header_pos + 2;
                TxBuffer[tx_header_pos] = 0x03;//制冷模式
                model.DeviceCommandParameterInformation oDev_param_settemp1 = SetTemp_dev_param.Find(delegate (model.DeviceCommandParameterInformation o) { return o.name == "自动模式制冷温度"; });
                commandParams.Add(oDev_param_settemp1);
                double settemp1 = model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric) ? curSetTemp : ((curSetTemp - 32) / 1.8);
                helper.Encoder.GetByteValue(TxBuffer, oDev_param_settemp1.valueToSet = Convert.ToInt32(settemp1 * 2 + 80), tx_header_pos + 1, oDev_param_settemp1.bitofs, oDev_param_settemp1.bitnum);

                tx_header_pos = tx_header_pos + 2;
                TxBuffer[tx_header_pos] = 0x04;//制热模式
                model.DeviceCommandParameterInformation oDev_param_settemp2 = SetTemp_dev_param.Find(delegate (model.DeviceCommandParameterInformation o) { return o.name == "自动模式制热温度"; });
                commandParams.Add(oDev_param_settemp2);
                double settemp2 = model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric) ? curSetTemp : ((curSetTemp - 32) / 1.8);
                helper.Encoder.GetByteValue(TxBuffer, oDev_param_settemp2.valueToSet = Convert.ToInt32(settemp2 * 2 + 80), tx_header_pos + 1, oDev_param_settemp2.bitofs, oDev_param_settemp2.bitnum);

                // Temperature alone gives byte 6 = 7 and len = 14, with ids at bytes 8, 10 and 12
                // and values at 9, 11 and 13.
                len = TxBuffer[6] + 7;

                data.SetTemp = curSetTemp;

                isSendCmd = true;
                tx_header_count++;
            }

            // Fan uses group 0x01. In auto it sends the auto parameter with value 1, otherwise it
            // sends curSetFanSpeed as the level.
            if (setFanLevelClick && data.FanSpeed != curSetFanSpeed)
            {
                if (tx_header_count > 0)
                {
                    tx_header_pos = tx_header_pos + 2;
                }
                TxBuffer[tx_header_pos] = 0x01;
                TxBuffer[6] = (byte)(TxBuffer[6] + 2);
                List<model.DeviceCommandParameterInformation> FanSpeed_dev_param = model.DeviceParameterConfigHandler.GetDevParamObjList("23_1");
                if (curSetAtuoFanSpeed)
                {
                    model.DeviceCommandParameterInformation oDev_param_fan = FanSpeed_dev_param.Find(delegate (model.DeviceCommandParameterInformation o) { return o.name == "风速自动"; });
                    commandParams.Add(oDev_param_fan);
                    helper.Encoder.GetByteValue(TxBuffer, oDev_param_fan.valueToSet = Convert.ToInt32(curSetAtuoFanSpeed), tx_header_pos + 1, oDev_param_fan.bitofs, oDev_param_fan.bitnum);
                }
                else
                {
                    model.DeviceCommandParameterInformation oDev_param_fan = FanSpeed_dev_param.Find(delegate (model.DeviceCommandParameterInformation o) { return o.name == "风速"; });
                    commandParams.Add(oDev_param_fan);
                    helper.Encoder.GetByteValue(TxBuffer, oDev_param_fan.valueToSet = curSetFanSpeed, tx_header_pos + 1, oDev_param_fan.bitofs, oDev_param_fan.bitnum);
                }

                len = TxBuffer[6] + 7;

                // Auto is stored back as level 8, which matches curSetFanSpeed, so a second
                // confirm does not resend it.
                data.FanSpeed = curSetFanSpeed;

                isSendCmd = true;
                tx_header_count++;
            }

            // Both swing axes share group 0x09 and one value byte, each written at its own
            // configured bit offset.
            if ((setUpDownSwingClick && data.SwingAngle != curSetUpDownWind) || (setLeftRightSwingClick && data.LeftRightSwing != curSetLeftRightWind))
            {
                if (tx_header_count > 0)
                {
                    tx_header_pos = tx_header_pos + 2;
                }
                TxBuffer[tx_header_pos] = 0x09;
                TxBuffer[6] = (byte)(TxBuffer[6] + 2);

                // An axis that did not change is sent as 15, and an axis in auto is sent as 14.
                // These go into local copies, so the UI state and the later units keep the
                // chosen positions.
                int upDownToSend = curSetUpDownWind, leftRightToSend = curSetLeftRightWind;
                if (data.SwingAngle == curSetUpDownWind) { upDownToSend = 15; }
                if (data.LeftRightSwing == curSetLeftRightWind) { leftRightToSend = 15; }
                if (curSetAutoUpDownWind) { upDownToSend = 14; }
                if (curSetAutoLeftRightWind) { leftRightToSend = 14; }

                List<model.DeviceCommandParameterInformation> Airflow_dev_param = model.DeviceParameterConfigHandler.GetDevParamObjList("23_1");

                model.DeviceCommandParameterInformation oDev_param_left_right = Airflow_dev_param.Find(delegate (model.DeviceCommandParameterInformation o) { return o.name == "左右摆风"; });
                commandParams.Add(oDev_param_left_right);
                helper.Encoder.GetByteValue(TxBuffer, oDev_param_left_right.valueToSet = leftRightToSend, tx_header_pos + 1, oDev_param_left_right.bitofs, oDev_param_left_right.bitnum);

                model.DeviceCommandParameterInformation oDev_param_ud = Airflow_dev_param.Find(delegate (model.DeviceCommandParameterInformation o) { return o.name == "上下摆风"; });
                commandParams.Add(oDev_param_ud);
                helper.Encoder.GetByteValue(TxBuffer, oDev_param_ud.valueToSet = upDownToSend, tx_header_pos + 1, oDev_param_ud.bitofs, oDev_param_ud.bitnum);

                len = TxBuffer[6] + 7;

                isSendCmd = true;
                tx_header_count++;
            }

            // Example with power and fan both changed: byte 6 = 1 + 2 + 2 = 5, len = 12, groups at
            // bytes 8 and 10.
            if (isSendCmd)
            {
                model.CommandRequest request = helper.Encoder.SetupCotent(TxBuffer, len);
                serialPortCommunicationService.SendCommand(request.Buffer, true);

                isSendCommand = isSendCmd;
                // Each encoded parameter becomes one control record with the device addresses,
                // session user, port name and current time, and is saved at once.
                if (commandParams.Count > 0)
                {
                    foreach (model.DeviceCommandParameterInformation cparam in commandParams)
                    {
                        model.DeviceControlRecordInfo recordInfo = new model.DeviceControlRecordInfo();
                        recordInfo.CommandName = cparam.name;
                        recordInfo.CommandValue = cparam.valueToSet.ToString();
                        recordInfo.CommandType = "本地控制";
                        recordInfo.DeviceType = "IDU";
                        recordInfo.SystemAddress = data.System_Address;
                        recordInfo.DeviceAddress = data.Device_Address;
                        recordInfo.UserId = backend.Session.Instance.UserId;
                        recordInfo.SerialPort = model.SystemInfo.Instance.PracticalPortName;
                        recordInfo.CreateDateTime = DateTime.Now;
                        recordInfos.Add(recordInfo);

                        backend.dal.DeviceControlRecordDAL.Instance.Save(recordInfo);
                    }
                }
            }

            // Lock goes out as a separate 10-byte frame on command 24, page 1: group 0x0D at byte
            // 8, with both lock parameters packed into byte 9 at their own bit offsets.
            if (lockClick && data.LockState != curSetLock)
            {
                TxBuffer = GetHeadTx("24", 1, data);
                TxBuffer[8] = 0x0D;
                TxBuffer[6] = 0x03;
                List<model.DeviceCommandParameterInformation> Lock_dev_param = model.DeviceParameterConfigHandler.GetDevParamObjList("24_1");

                model.DeviceCommandParameterInformation oDev_param_kguanjilock = Lock_dev_param.Find(delegate (model.DeviceCommandParameterInformation o) { return o.name == "线控器锁定"; });
                // Cleared so the records written below list only the two lock parameters, not
                // those of the frame already sent.
                commandParams.Clear();
                commandParams.Add(oDev_param_kguanjilock);
                helper.Encoder.GetByteValue(TxBuffer, oDev_param_kguanjilock.valueToSet = (int)curSetLock, 9, oDev_param_kguanjilock.bitofs, oDev_param_kguanjilock.bitnum);

                model.DeviceCommandParameterInformation oDev_param_yaokongqilock = Lock_dev_param.Find(delegate (model.DeviceCommandParameterInformation o) { return o.name == "遥控器锁定"; });
                commandParams.Add(oDev_param_yaokongqilock);
                helper.Encoder.GetByteValue(TxBuffer, oDev_param_yaokongqilock.valueToSet = (int)curSetLock, 9, oDev_param_yaokongqilock.bitofs, oDev_param_yaokongqilock.bitnum);

                len = 10;

                // Stored back so a second confirm does not resend the lock.
                data.LockState = curSetLock;

                isSendCmd = true;

                if (isSendCmd)
                {
                    model.CommandRequest request = helper.Encoder.SetupCotent(TxBuffer, len);
                    serialPortCommunicationService.SendCommand(request.Buffer, true);

                    isSendCommand = isSendCmd;
                    if (commandParams.Count > 0)
                    {
                        foreach (model.DeviceCommandParameterInformation cparam in commandParams)
                        {
                            model.DeviceControlRecordInfo recordInfo = new model.DeviceControlRecordInfo();
                            recordInfo.CommandName = cparam.name;
                            recordInfo.CommandValue = cparam.valueToSet.ToString();
                            recordInfo.CommandType = "本地控制";
                            recordInfo.DeviceType = "IDU";
                            recordInfo.SystemAddress = data.System_Address;
                            recordInfo.DeviceAddress = data.Device_Address;
                            recordInfo.UserId = backend.Session.Instance.UserId;
                            recordInfo.SerialPort = model.SystemInfo.Instance.PracticalPortName;
                            recordInfo.CreateDateTime = DateTime.Now;
                            recordInfos.Add(recordInfo);

                            backend.dal.DeviceControlRecordDAL.Instance.Save(recordInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one V6 frame from GetC3Tx, which already carries the device's stored state, and
        /// overwrites only the bytes of changed fields. Unchanged fields therefore go out with the
        /// device's own values. An exception is logged, the rest of this device's sends are
        /// skipped, and the loop moves on to the next device.
        /// </summary>
        private void CompareAndSendCommandV6(model.IDUData data, ref bool isSendCommand)
        {
            try
            {
                bool isSendCmd = false;

                byte[] tx_c3 = GetC3Tx(data);

                // Byte 6 carries power and mode together: 0x00 when off, whatever the mode, or a
                // value chosen by mode when on.
                if ((switchClick && data.SwitchState != curSetSwitch) || (setModeClick && data.RunMode != curSetRunMode))
                {
                    byte modeControl = 0x00;
                    if (curSetSwitch == model.SwitchState.Off)
                    {
                    }
                    else
                    {
                        switch (curSetRunMode)
                        {
                            case model.RunMode.Auto: modeControl = 0x90; break;
                            case model.RunMode.Cool: modeControl = 0x88; break;
                            case model.RunMode.Fan: modeControl = 0x81; break;
                            case model.RunMode.Dry: modeControl = 0x82; break;
                            case model.RunMode.Heat: modeControl = 0x84; break;
                        }
                    }

                    tx_c3[6] = modeControl;

                    isSendCmd = true;
                }

                // Byte 7 is the level shifted left by 3 plus a band bit: levels 1..2 add 0x04,
                // 3..4 add 0x02, 5..7 add 0x01. For example, level 3 gives 24 + 2 = 26 (0x1A).
                if (setFanLevelClick && data.FanSpeed != curSetFanSpeed)
                {
                    byte fanSpeedControl = 0x00;
                    if (curSetFanSpeed >= 1 && curSetFanSpeed <= 2)
                    {
                        fanSpeedControl += 0x04;
                    }
                    if (curSetFanSpeed >= 3 && curSetFanSpeed <= 4)
                    {
                        fanSpeedControl += 0x02;
                    }
                    if (curSetFanSpeed >= 5 && curSetFanSpeed <= 7)
                    {
                        fanSpeedControl += 0x01;
                    }
                    if (curSetFanSpeed == 8)
                    {
                        fanSpeedControl += 0x80;
                    }

                    // Uses the same encoding as GetC3Tx: auto (8) is a plain 0x80.
                    tx_c3[7] = curSetFanSpeed == 8 ? fanSpeedControl : (byte)((curSetFanSpeed << 3) + fanSpeedControl);

                    isSendCmd = true;
                }

                // Fixed 0x40 part of byte 12, the same 64 that GetC3Tx uses.
                byte temp_frame = 0x40;
                if (setTempClick && data.SetTemp != curSetTemp)
                {
                    // Same Celsius conversion as the V8 path; the whole degrees are then
                    // truncated, not rounded.
                    double tempValue = model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric) ? curSetTemp : ((curSetTemp - 32) / 1.8);

                    // The whole degrees go in byte 8. A half degree is flagged by bit 7 of byte 12,
                    // which also holds the swing angle; only bit 7 is changed here, and the swing
                    // block below keeps it.
                    tx_c3[8] = (byte)(tempValue);

                    isSendCmd = true;

                    // Bit 7 is cleared first so a whole-degree value drops the flag that GetC3Tx
                    // may have set. Example: 24.5 °C gives byte 8 = 24, and 24.5 * 2 % 2 = 1 sets
                    // bit 7. 75 °F gives 23.888…, so byte 8 = 23; the flag stays clear because
                    // 47.777… % 2 is not exactly 1.
                    tx_c3[12] = (byte)(tx_c3[12] & 0x7F);
                    if (tempValue * 2 % 2 == 1)
                    {
                        //半度设点
                        tx_c3[12] = (byte)(tx_c3[12] | 128);
                    }
                }

                // Sent when the user moved the up/down position, or whenever the chosen auto state
                // differs from the device's, even without a click.
                if ((setUpDownSwingClick && data.SwingAngle != curSetUpDownWind) || data.AutoUpDownSwing != curSetAutoUpDownWind)
                {
                    // Auto sets byte 11 to 0x04 and angle 7. A fixed position sets byte 11 to 0
                    // and uses the position itself, e.g. 3 gives 0x40 + 3 = 0x43, plus bit 7 when
                    // a half degree is set.
                    if (curSetAutoUpDownWind)
                    {
                        tx_c3[11] = 0x04;
                        tx_c3[12] = (byte)((tx_c3[12] & 0x80) + temp_frame + 0x07);
                    }
                    else
                    {
                        tx_c3[11] = 0x00;
                        tx_c3[12] = (byte)((tx_c3[12] & 0x80) + temp_frame + curSetUpDownWind);
                    }

                    isSendCmd = true;
                }

                // AddHeadEnd fills the check bytes and wraps the buffer before it is sent.
                if (isSendCmd)
                {
                    tx_c3 = AddHeadEnd(tx_c3);
                    serialPortCommunicationService.SendCommand(tx_c3, true);
                    isSendCommand = true;
                }

                // Lock state goes out as separate frames after the C3 frame. Unlocking sends CD
                // and then CE with all data zero; locking sends CC with zeros, then CE with byte 6
                // set to 1.
                if (lockClick && data.LockState != curSetLock)
                {
                    switch (curSetLock)
                    {
                        case model.LockState.Unlock:

                            tx_c3 = GetHeadTx("CD", data);

                            for (int i = 6; i <= 12; i++)
                            {
                                tx_c3[i] = 0;
                            }

                            tx_c3 = AddHeadEnd(tx_c3);
                            serialPortCommunicationService.SendCommand(tx_c3, true);

                            tx_c3 = GetHeadTx("CE", data);

                            for (int i = 6; i <= 12; i++)
                            {
                                tx_c3[i] = 0;
                            }

                            tx_c3 = AddHeadEnd(tx_c3);
                            serialPortCommunicationService.SendCommand(tx_c3, true);

                            isSendCommand = true;
                            break;
                        case model.LockState.Lock:
                            tx_c3 = GetHeadTx("CC", data);

                            for (int i = 6; i <= 12; i++)
                            {
                                tx_c3[i] = 0;
                            }

                            tx_c3 = AddHeadEnd(tx_c3);
                            serialPortCommunicationService.SendCommand(tx_c3, true);

                            tx_c3 = GetHeadTx("CE", data);
                            tx_c3[6] = 0x01;

                            for (int i = 7; i <= 12; i++)
                            {
                                tx_c3[i] = 0;
                            }

                            tx_c3 = AddHeadEnd(tx_c3);
                            serialPortCommunicationService.SendCommand(tx_c3, true);

                            isSendCommand = true;
                            break;
                    }
                }


            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

        }

        /// <summary>
        /// Finishes an 18-byte V6 frame. Byte 13 is the bitwise complement of the command byte,
        /// byte 14 is the two's complement of the sum of bytes 1..13, and byte 15 is 0x55. The
        /// result is a new array with 0xFE in front, input bytes 0..16 shifted up by one, and 0xFE
        /// at the end, which overwrites copied input byte 16.
        /// </summary>
        private byte[] AddHeadEnd(byte[] tx_buffer)
        {
            byte check_same_xor = 0xff;
            byte sum = 0;
            byte add_1 = 0x01;

            tx_buffer[13] = (byte)~tx_buffer[1];

            // sum is a byte, so the additions wrap mod 256.
            for (int i = 1; i < 14; i++)
            {
                sum += tx_buffer[i];
            }

            // Bytes 1..14 then add to 0 mod 256. Example: if bytes 1..13 sum to 0x37, (0x37 ^
            // 0xFF) + 1 = 0xC9, and 0x37 + 0xC9 = 0x100, which wraps to 0.
            tx_buffer[14] = (byte)((sum ^ check_same_xor) + add_1);
            tx_buffer[15] = 0x55;
            byte[] new_tx_buffer = new byte[18];
            new_tx_buffer[0] = 0xFE;
            Array.Copy(tx_buffer, 0, new_tx_buffer, 1, 17);
            tx_buffer = new_tx_buffer;

            tx_buffer[17] = 0xFE;


            return tx_buffer;
        }

        /// <summary>
        /// Starts an 18-byte V6 frame: 0xAA, the command byte looked up from the key, the device
        /// address, the system address, and 0x80 in bytes 4 and 5. Bytes 6 onward stay zero for the
        /// caller to fill. The address casts keep only the low 8 bits.
        /// </summary>
        private byte[] GetHeadTx(string cmdKey, model.IDUData data)
        {
            byte[] tx_buffer = new byte[18];
            Array.Clear(tx_buffer, 0, tx_buffer.Length);
            tx_buffer[0] = 0xAA;
            tx_buffer[1] = helper.CommandCheckHelper.GetCMDFromKey(cmdKey);
            tx_buffer[2] = (byte)data.Device_Address;
            tx_buffer[3] = (byte)model.SystemInfo.Instance.SystemAddress;
            tx_buffer[4] = 0x80;
            tx_buffer[5] = 0x80;


            return tx_buffer;
        }

        /// <summary>
        /// Encodes the device's stored state into a C3 frame, so CompareAndSendCommandV6 starts
        /// from the device's current values. Byte 6 holds the mode (0 when off), byte 7 the fan,
        /// byte 8 whole degrees, byte 11 the swing auto flag, and byte 12 the angle plus the
        /// half-degree flag.
        /// </summary>
        private byte[] GetC3Tx(model.IDUData data)
        {
            byte[] tx_c3 = new byte[18];
            Array.Clear(tx_c3, 0, tx_c3.Length);


            tx_c3 = GetHeadTx("C3", data);

            byte modeControl = 0x00;
            if (data.SwitchState == model.SwitchState.On)
            {
                switch (data.RunMode)
                {
                    case model.RunMode.Auto: modeControl = 0x90; break;
                    case model.RunMode.Cool: modeControl = 0x88; break;
                    case model.RunMode.Fan: modeControl = 0x81; break;
                    case model.RunMode.Dry: modeControl = 0x82; break;
                    case model.RunMode.Heat: modeControl = 0x84; break;
                }
            }

            tx_c3[6] = modeControl;

            // Same fan encoding as CompareAndSendCommandV6, except that auto comes from the
            // AutoFanSpeed flag instead of level 8. A level of 0 that is not auto gives 0.
            byte fanSpeedControl = 0x00;
            if (data.FanSpeed >= 1 && data.FanSpeed <= 2)
            {
                fanSpeedControl += 0x04;
            }
            if (data.FanSpeed >= 3 && data.FanSpeed <= 4)
            {
                fanSpeedControl += 0x02;
            }
            if (data.FanSpeed >= 5 && data.FanSpeed <= 7)
            {
                fanSpeedControl += 0x01;
            }
            if (data.AutoFanSpeed)
            {
                tx_c3[7] = 0x80; //自动风0x8080
            }
            else
            {
                // Example: level 5 gives 40 + 1 = 41 (0x29); level 1 gives 8 + 4 = 12.
                tx_c3[7] = (byte)((data.FanSpeed << 3) + fanSpeedControl);
            }

            // The stored set temperature is converted to Celsius, as in CompareAndSendCommandV6,
            // and truncated to a whole number here.
            double setTempValue = model.SystemInfo.Instance.Unit.Equals(model.UnitEnum.Metric) ? data.SetTemp : ((data.SetTemp - 32) / 1.8);
            tx_c3[8] = (byte)(setTempValue);
            tx_c3[9] = 0;
            tx_c3[10] = 0;
            // Byte 11 is 0x04 while up/down swing is auto, matching what CompareAndSendCommandV6
            // writes.
            tx_c3[11] = data.AutoUpDownSwing ? (byte)0x04 : (byte)0x00;
            byte swingAngle = data.AutoUpDownSwing ? (byte)0x07 : (byte)data.SwingAngle;
            // Byte 12 is 64 (0x40) plus the swing angle, and the angle is 7 when swing is
            // automatic. For example, angle 3 gives 0x43. Bit 7 flags a half-degree set
            // temperature.
            tx_c3[12] = (byte)(64 + swingAngle + (setTempValue * 2 % 2 == 1 ? 128 : 0));



            return tx_c3;
        }

        /// <summary>
        /// Starts a V8 frame in a 128-byte buffer: 0xAA, the command byte, and the device and
        /// system addresses. Every configured parameter of this command page whose byte offset is
        /// below 8 is then written with its configured value. Callers set byte 6 afterwards and
        /// fill data from byte 8.
        /// </summary>
        private byte[] GetHeadTx(string cmdKey, int parameter_page, model.IDUData data)
        {
            int parameter_value = 0;
            byte[] TxBuffer = new byte[128];

            Array.Clear(TxBuffer, 0, TxBuffer.Length);
            TxBuffer[0] = 0xAA;
            TxBuffer[1] = helper.CommandCheckHelper.GetCMDFromKey(cmdKey);
            // The parameter list is keyed by command and page, e.g. "23" and 1 give "23_1", the
            // same key the V8 sender uses for its own lookups.
            string uiFormatKey = cmdKey + "_" + parameter_page.ToString();
            List<model.DeviceCommandParameterInformation> dev_param = model.DeviceParameterConfigHandler.GetDevParamObjList(uiFormatKey);

            TxBuffer[2] = (byte)data.Device_Address;
            TxBuffer[3] = (byte)model.SystemInfo.Instance.SystemAddress;

            foreach (model.DeviceCommandParameterInformation p in dev_param)
            {
                if (p.byteofs < 8)
                {
                    parameter_value = p.values;
                    helper.Encoder.GetByteValue(TxBuffer, parameter_value, p.byteofs, p.bitofs, p.bitnum);
                }
            }

            // Written after the loop, so the page number replaces any header parameter that landed
            // in byte 7.
            TxBuffer[7] = (byte)parameter_page;

            return TxBuffer;
        }
    }
}
