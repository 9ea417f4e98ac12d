/*
 * Shows one field-control parameter either as a drop-down of labelled options or as a free text
 * box, chosen from an "_Option" resource text looked up by the parameter's uid. The constructor
 * parses that text on a background task and routes every visual change through the Dispatcher. On
 * send, CheckIsValue turns the chosen item or typed number into curValue, either through valueList
 * or through a formula switch. SendButton_Click then writes curValue into the
 * DeviceCommandParameterInformation, passes it to ControlDeviceHandler and issues OnControll for
 * each device selected in the owning ControllItem, with separate paths for several keys. The
 * isMidify flag is shared with OnChange so that changes made by code do not raise
 * ControlLinkedEvent.
 */
using enums;
using frontend;
using frontend.Controll;
using handler;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using util;

namespace Controll
{
    /// <summary>
    /// 控制下拉框,用于 现场控制
    /// </summary>
    public partial class ControllComboBox : UserControl
    {

        private static ILog log = LogManager.GetLogger(nameof(ControllComboBox));

        /// <summary>
        /// Raised by OnChange with linkedTAG, the config key and this control when the user changes
        /// the selection or text, but only when linkedTAG is not -1.
        /// </summary>
        public Action<int, String, ControllComboBox> ControlLinkedEvent;

        private readonly UInt32 unLockKey = 0x89E39501;

        private readonly UInt32 lockKey = 0x52A08501;

        /// <summary>
        /// 控制值
        /// </summary>
        private int curValue;

        /// <summary>
        /// 原始设备配置对象
        /// </summary>
        DeviceCommandParameterInformation myDBObj;

        /// <summary>
        /// Owning group; SendButton_Click reads the selected devices, the selected pipes and the
        /// device type from it.
        /// </summary>
        private ControllItem myGroup;

        private int systemAddr;

        public int SystemAddr
        {
            get { return systemAddr; }
            set { systemAddr = value; }
        }

        private int deviceAddr;

        public int DeviceAddr
        {
            get { return deviceAddr; }
            set { deviceAddr = value; }
        }


        private string contentName;

        public string ContentName
        {
            get { return contentName; }
            set { contentName = value; }
        }

        /// <summary>
        /// Set just before the code itself changes the text or selection; the next OnChange call
        /// clears it instead of raising ControlLinkedEvent.
        /// </summary>
        private bool isMidify = false;

        /// <summary>
        /// When true, SendButton_Click calls SpecialSend and skips every handler path below it.
        /// </summary>
        private bool isSpecial = false;
        /// <summary>
        /// Parallel to the combo items: entry i is the value sent when item i is selected, so an
        /// item and its value are always added together.
        /// </summary>
        private List<int> valueList = new List<int>();
        /// <summary>
        /// True once an option list was parsed; IsChoose and CheckIsValue read it to pick between
        /// the combo and the text box.
        /// </summary>
        public bool isCombo = false;
        private EncoderDeviceTypeEnum encoderDeviceTypeEnum;
        /// <summary>
        /// -1 means no linked parameter; the constructor replaces it with data.linked.
        /// </summary>
        public int linkedTAG = -1;

        // Until a range is parsed the bounds let every typed value through.
        private float minInputValue = float.MinValue;
        private float maxInputValue = float.MaxValue;
        private bool isOptionRange;

        public void SpecialSend()
        {
        }

        /// <summary>
        /// Only the label and send icon are set synchronously; the option list, the value range and
        /// the event hookups are filled in later by the background task, so they may not be ready
        /// right after construction.
        /// </summary>
        public ControllComboBox(DeviceCommandParameterInformation data, ControllItem group)
        {

            InitializeComponent();
            myDBObj = data;

            myGroup = group;

            // MouseDown shows the pressed icon; MouseUp both restores it and starts the send.
            SendButton.MouseDown += SendButton_Down;
            SendButton.MouseUp += SendButton_Click;

            // The parsing runs off the UI thread, and each change to a visual element is wrapped
            // in Dispatcher.Invoke.
            Task.Run(() =>
            {

                Dispatcher.Invoke(() =>
                {
                    // For the "ED" key the label is the raw name from the data; every other key
                    // looks its label up as a resource by uid, which yields null when no resource
                    // exists.
                    if (data.controlDeviceConfigData.key.Equals("ED"))
                    {
                        NameText.Text = data.name;
                        contentName = data.name;
                    }
                    else
                    {
                        NameText.Text = Application.Current.TryFindResource(data.uid)?.ToString();
                        contentName = Application.Current.TryFindResource(data.uid)?.ToString();
                    }
                    NameText.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                });

                String keyValue = String.Empty;
                // The option text has two forms: "label:value;label:value" builds a drop-down, and
                // "min-max" builds a bounded text box.
                keyValue = Application.Current.TryFindResource(data.uid.ToString() + "_Option")?.ToString();
                // Only a range given by an _Option resource bounds the typed value.
                isOptionRange = keyValue != null;

                linkedTAG = data.linked;

                if (keyValue == null)
                {
                    // Fallback range used when no _Option resource exists; isOptionRange is
                    // already false, so CheckIsValue does not enforce it.
                    keyValue = "0-65535"; 
                     
                }

                // The ";" check runs first, so a list whose labels contain "-" is still treated as
                // a list. Text with neither separator leaves both controls visible and hooks no
                // handlers.
                if (keyValue.Contains(";"))
                {
                    String[] keyDiscWithSplit = keyValue.Split(';');
                    foreach (var item in keyDiscWithSplit)
                    {
                        String[] key_value = item.Split(':');
                        // Entries without a ":" (for example the empty piece after a trailing ";")
                        // are skipped before anything is added, so combo items and valueList stay
                        // aligned.
                        if (key_value.Length < 2)
                        {
                            continue;
                        }

                        Dispatcher.Invoke(() =>
                        {
                            ComboBox.AddItem = key_value[0];
                        });
                        int realValue = 0;
                        // The two hex spellings are matched literally, because int.Parse does not
                        // accept a "0x" prefix.
                        if (key_value[1] == "0xff")
                        {
                            realValue = 0xff;
                        }
                        else if (key_value[1] == "0xfe")
                        {
                            realValue = 0xfe;
                        }
                        else
                        {
                            try
                            {
                                realValue = int.Parse(key_value[1]);
                            }
                            catch (Exception e)
                            {
                                // A value that fails to parse is logged and stored as 0, but its
                                // label has already been added, so the entry is still added to
                                // keep indexes aligned.
                                log.Error("The format is wrong.", e);
                            }
                        }
                        valueList.Add(realValue);
                    }

                    // SelectionChanged is hooked only in list mode, so OnChange sees combo changes
                    // here and text changes in range mode, never both.
                    ComboBox.SelectionChanged += OnChange;
                    isCombo = true;
                    Dispatcher.Invoke(() =>
                    {
                        textBox.Visibility = Visibility.Hidden;
                    });
                }
                else if (keyValue.Contains("-"))
                {
                    // Range mode: the text box takes typed numbers and shows the remark text as a
                    // grey placeholder when it is empty.
                    isCombo = false;
                    textBox.TextChanged += OnChange;
                    // Leaving an empty box restores the placeholder; entering the box clears the
                    // placeholder so the user can type.
                    textBox.LostFocus += OnTextLeave;
                    textBox.GotFocus += OnTextEnter;

                    Dispatcher.Invoke(() =>
                    {

                        // This sets the text before any isMidify guard, so the TextChanged it
                        // causes can reach OnChange.
                        SetNoticeText();
                        ComboBox.Visibility = Visibility.Hidden;
                    });
                    // "-" is the separator, so a negative bound is written with a "负" prefix,
                    // which is stripped and the number negated: "负10-50" gives -10 to 50.
                    String[] range = keyValue.Split('-');
                    try
                    {
                        
                        if(range[0].Contains("负"))
                        {
                            minInputValue = float.Parse(range[0].Replace("负", "")) * -1;
                        }
                        else
                        {
                            minInputValue = float.Parse(range[0]);
                        }


                        if (range[1].Contains("负"))
                        {
                            maxInputValue = float.Parse(range[1].Replace("负", "")) * -1;
                        }
                        else
                        {
                            maxInputValue = float.Parse(range[1]);
                        }

                    }
                    catch (Exception e)
                    {
                        // On a parse failure the bound that was not parsed keeps its float
                        // extreme, so only the bound that parsed limits the value.
                        log.ErrorFormat("The format convert failed with name {0} and error {1}", data.controlDeviceConfigData.name, e);
                    }

                }
                GC.Collect();

            });
        }
         

        /// <summary>
        /// Consumes the isMidify flag on the first change made by code. User changes raise
        /// ControlLinkedEvent only when linkedTAG is not -1.
        /// </summary>
        private void OnChange(object sender, EventArgs e)
        {
            if (isMidify)
            {
                isMidify = false;
            }
            else
            {
                int keyProc = linkedTAG;
                String key = myDBObj.controlDeviceConfigData.key;
                if(linkedTAG!=-1)
                    ControlLinkedEvent?.Invoke(keyProc, key, this);

            }
        }

        public String GetKey()
        {
            return myDBObj.controlDeviceConfigData.key;
        }

        /// <summary>
        /// Clears the selection and restores the placeholder without raising ControlLinkedEvent.
        /// The closing reset covers the case where no event fired, for example when the index was
        /// already -1, so the flag cannot swallow a later user change.
        /// </summary>
        public void SetSelectIndex()
        {
            isMidify = true;
            ComboBox.SelectedIndex = -1;
            SetNoticeText();
            isMidify = false;
        }

        /// <summary>
        /// In text mode the placeholder text and an empty box both count as no input.
        /// </summary>
        public bool IsChoose()
        {
            if(isCombo)
            {
                return ComboBox.SelectedIndex != -1;
            }
            else
            {
                return textBox.Text != GetRemarkString() && textBox.Text != "";
            }
        }


        /// <summary>
        /// Unified mode hides the send button and widens both inputs by 25. Calls with true and
        /// false must alternate, or the widths drift by 25 each time. The "MS23_1" control is also
        /// hidden and its text cleared.
        /// </summary>
        public void OnUnifiedControl(bool isUnified)
        {
            if (isUnified)
            {
                if (myDBObj.controlDeviceConfigData.key.Equals("MS23_1"))
                {
                    this.Visibility = Visibility.Hidden;
                    textBox.Text = "";
                }
                SendButton.Visibility = Visibility.Collapsed;
                ComboBox.Width += 25;
                textBox.Width += 25;
            }
            else
            {
                if (myDBObj.controlDeviceConfigData.key.Equals("MS23_1"))
                {
                    this.Visibility = Visibility.Visible;
                }
                SendButton.Visibility = Visibility.Visible;
                ComboBox.Width -= 25;
                textBox.Width -= 25;
            }
        }

        /// <summary>
        /// Returns false after showing a message when the input is unusable. On success, curValue
        /// holds the raw value to send, which GetCurValue exposes and SendButton_Click copies into
        /// myDBObj.valueToSet.
        /// </summary>
        public bool CheckIsValue()
        {
            if (isCombo)
            {
                try
                {
                    int curIndex = ComboBox.SelectedIndex;
                    // With nothing selected the index is -1, and indexing valueList throws; the
                    // catch turns that into the input-format message.
                    curValue = valueList[curIndex];
                }
                catch (Exception e)
                {
                    log.Error("The input format is wrong", e);
                    MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_inputStyle")?.ToString(), false, 3, null);
                    SendButton_Release(null, null);
                    return false;
                }
            }
            else
            {
                try
                {

                    log.DebugFormat("The formula is {0}",myDBObj.formula);
                    float inputValue = 0;

                    // On protocol R32 the stored value in myDBObj is used and the typed text is
                    // ignored.
                    if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.R32)
                    {
                        inputValue = myDBObj.values;
                    }
                    else
                    {
                        // Empty or blank text becomes 0. Any other non-numeric text, including the
                        // placeholder, makes float.Parse throw, and the outer catch shows the
                        // input-format message.
                        inputValue = textBox.Text.Trim().Length == 0 ? 0 : float.Parse(textBox.Text);
                        // A typed value must lie inside the range parsed from the _Option text; the fallback
                        // range does not bound it.
                        if (isOptionRange && (inputValue < minInputValue || inputValue > maxInputValue))
                        {
                            MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_inputExceed")?.ToString() + "\r\n" + minInputValue + "~" + maxInputValue, false, 3, null);
                            SendButton_Release(null, null);
                            return false;
                        }
                    }

                    // formula picks how the number is encoded; any formula without a case, such as
                    // 7, is sent as the truncated number.
                    switch (myDBObj.formula)
                    {
                        // Half-degree steps offset by 80: -40 gives 0, 25.5 gives 131 and 87.5
                        // gives 255. The step and range checks run after curValue has been set.
                        case 1:
                            curValue = (int)(inputValue * 2) + 80;
                            if (inputValue % 0.5 != 0)
                            {
                                MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_hint1")?.ToString(), false, 3, null);
                                SendButton_Release(null, null);
                                return false;
                            }
                            else
                            {
                                if (inputValue > 87.5)
                                {
                                    MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_inputExceed")?.ToString() + "\r\n-40~87.5", false, 3, null);
                                    SendButton_Release(null, null);
                                    return false;
                                }
                                else if (inputValue < -40)
                                {
                                    MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_inputExceed")?.ToString() + "\r\n-40~87.5", false, 3, null);
                                    SendButton_Release(null, null);
                                    return false;
                                }
                            }
                            break;
                        // Values from 0 to 100 are doubled (50 gives 100); anything else is
                        // truncated and sent unchanged (150 gives 150).
                        case 2:
                            {
                                int value = (int)inputValue;
                                if (value >= 0 && value <= 100)
                                {
                                    curValue = value * 2;
                                }
                                else
                                {
                                    curValue = value;
                                }
                            }
                            break;
                        // Two segments: 50 to 2500 in steps of 50 gives 1 to 50, and 3000 to 27500
                        // in steps of 500 gives 51 to 100. Integer division truncates, so 75 gives
                        // 1. Values from 2501 to 2999 are rejected.
                        case 3:
                            {
                                int v = (int)inputValue;
                                if (v >= 50 && v <= 2500)
                                {
                                    curValue = v / 50;
                                }
                                else if (v >= 3000 && v <= 27500)
                                {
                                    curValue = (v + 22500) / 500;
                                }
                                else
                                {
                                    MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_inputExceed")?.ToString(), false, 3, null);
                                    return false;
                                }
                            }
                            break;
                        // 50 to 5000 divided by 50 gives 1 to 100. 5100 to 15000 divided by 100,
                        // plus 50, gives 101 to 200 (5100 gives 101). The gap between 5000 and
                        // 5100 is rejected.
                        case 4:
                            {
                                int v = (int)inputValue;
                                if (v >= 50 && v <= 5000)
                                {
                                    curValue = v / 50;
                                }
                                else if (v >= 5100 && v <= 15000)
                                {
                                    curValue = ((int)inputValue / 100) + 50;
                                }
                                else
                                {
                                    MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_inputExceed")?.ToString(), false, 3, null);
                                    return false;
                                }
                            }
                            break;
                        case 5:
                             
                            float v1 = inputValue;
                            // The scale has three segments. 0 to 20 uses steps of 0.1 (12.5 gives
                            // 125). 21 to 40 adds 180 (21 gives 201). 42 to 80 uses steps of 2 (42
                            // gives 221). Inputs in the gaps (20 to 21, 40 to 42) or outside all
                            // three segments are rejected.
                            if (v1 >= 0 && v1 <= 20)
                            {
                                curValue = Convert.ToInt32(v1 * 10);
                            }
                            else if (v1 >= 21 && v1 <= 40)
                            {
                                curValue = Convert.ToInt32(v1 + 180);
                            }
                            else if (v1 >= 42 && v1 <= 80)
                            {
                                curValue = Convert.ToInt32(v1 / 2 + 200);
                            }
                            else
                            {
                                MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_inputExceed")?.ToString(), false, 3, null);
                                SendButton_Release(null, null);
                                return false;
                            }
                            break;
                        // Offset by 3, so 20 gives 23; cases 8 and 9 below add 4 the same way.
                        case 6:
                            curValue = (int)inputValue + 3;
                            break;
                        case 8:
                            curValue = (int)inputValue + 4;
                            break;
                        case 9:
                            curValue = (int)inputValue + 4;
                            break;
                        case 10:
                            // The value is scaled in decimal, so 1.05 sends 21. The
                            // 0.05 step check runs only after curValue is set.
                            curValue = (int)((decimal)inputValue * 20);
                            // The remainder is taken in decimal, so decimal multiples
                            // of 0.05 pass.
                            if ((decimal)inputValue % 0.05m != 0)
                            {
                                MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_hint2")?.ToString(), false, 3, null);
                                SendButton_Release(null, null);
                                return false;
                            }
                            break;
                        // Same mapping as formula 2: 0 to 100 is doubled, other values pass
                        // through.
                        case 11:
                            {
                                int value = (int)inputValue;
                                if (value >= 0 && value <= 100)
                                {
                                    curValue = value * 2;
                                }
                                else
                                {
                                    curValue = value;
                                }
                            }
                            break;
                        // The number is truncated first and then divided as an integer, so 125.9
                        // gives 12.
                        case 12:
                            curValue = (int)(inputValue) / 10;
                            break;
                        // Truncated and then doubled, so 10.7 gives 20.
                        case 13:
                            curValue = (int)inputValue * 2;
                            break;
                        case 14:
                            float v2 = inputValue;
                            // This is a two-segment scale. 0.1 to 10 uses steps of 0.1 (2.5 gives
                            // 25). 11 to 150 maps to 101 through 240. Values below 0.1, between 10
                            // and 11, or above 150 are rejected.
                            if (v2 >= 0.1 && v2 <= 10)
                            {
                                curValue = Convert.ToInt32(v2 * 10);
                            }
                            else if(v2>=11 && v2<= 150)
                            {
                                curValue = Convert.ToInt32(v2 - 11 + 101);
                            }
                            else
                            {
                                MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_inputExceed")?.ToString(), false, 3, null);
                                SendButton_Release(null, null);
                                return false;
                            }
                            break;
                        // One is added before scaling, so 4 gives 50 and 0 gives 10.
                        case 15:
                            curValue = ((int)inputValue + 1) * 10;
                            break;
                        default:
                            curValue = (int)inputValue;
                            break;
                    }


                }
                catch (Exception e1)
                {
                    // Any other exception in text-mode processing, parse errors included, ends
                    // with the input-format message, and the send icon is restored.
                    MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_inputStyle")?.ToString(), false, 3, null);
                    SendButton_Release(null, null);
                    log.Error(e1);
                    return false;
                }
            }
            return true;
        }

        public int GetCurValue()
        {
            return curValue;
        }

        public DeviceCommandParameterInformation GetDBObj()
        {
            return this.myDBObj;
        }

        /// <summary>
        /// Returns the uid's "_Remarks" resource or "", which is used as the placeholder text and
        /// compared against by IsChoose and OnTextEnter.
        /// </summary>
        private String GetRemarkString()
        {
            String remarkString = String.Empty;
            remarkString = Application.Current.TryFindResource(myDBObj.uid.ToString()+ "_Remarks")?.ToString();
            return remarkString == null ? "" : remarkString;
            
        }

        /// <summary>
        /// 当textbox获取到焦点后,将文本清除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTextEnter(object sender, EventArgs e)
        {
            // Only the placeholder is cleared; text the user already typed stays. isMidify keeps
            // the resulting TextChanged from counting as a user change.
            if (textBox.Text == GetRemarkString())
            {
                isMidify = true;
                textBox.Text = "";
                textBox.FontSize = 12;
                textBox.Foreground = new SolidColorBrush(Color.FromRgb(0, 145, 215));
            }
        }

        /// <summary>
        /// An empty box gets the placeholder back in grey at a smaller font; isMidify again
        /// suppresses the linked event.
        /// </summary>
        private void OnTextLeave(object sender, EventArgs e)
        {
            if (textBox.Text == "")
            {
                isMidify = true;
                SetNoticeText();
                textBox.FontSize = 8;
            }
        }

        private void SetNoticeText()
        {
            textBox.Text = GetRemarkString();
            textBox.Foreground = new SolidColorBrush(Color.FromRgb(170, 170, 170));
        }

        /// <summary>
        /// Runs on MouseUp of the send image. Keys are checked in order: "2B_9" activates and
        /// "2B_7" unlocks the first selected device; "ED" sends the value; every other key goes
        /// through the general path. Exceptions are only logged.
        /// </summary>
        private async void SendButton_Click(object sender, EventArgs e)
        {
            try
            {
                Dispatcher.Invoke(new Action(delegate
                {
                    SendButton_Release(null, null);
                }));

                String ret = String.Empty;

                if (isSpecial)
                {
                    SpecialSend();
                }
                else
                {
                    // Data queued by an earlier send is cleared before this send adds its own.
                    ControlDeviceHandler.Instance.ClearDataSetList();

                    if (this.myDBObj.controlDeviceConfigData.key.Equals("2B_9"))
                    {
                        List<MultiCbxBaseData> lastSelect = myGroup.GetSelectDevice();

                        if (lastSelect == null || lastSelect.Count == 0)
                        {
                            MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_hint3")?.ToString(), false, 3, null);
                            return;
                        }

                        // Only the first selected device is activated, using the group's device
                        // type as an int; the "2B_7" branch below does the same for unlock.
                        bool result = ControlDeviceHandler.Instance.DeviceActivate_2B(lastSelect.First().ID, myGroup.DeviceType.ToInt());
                        if (result)
                        {
                            MsgBox.ShowMessage("设备激活成功", false, 3, null);
                        }
                        else
                        {
                            MsgBox.ShowMessage("设备激活失败", false, 3, null);
                        }
                        return;
                    }

                    if (this.myDBObj.controlDeviceConfigData.key.Equals("2B_7"))
                    {
                        List<MultiCbxBaseData> lastSelect = myGroup.GetSelectDevice();

                        if (lastSelect == null || lastSelect.Count == 0)
                        {
                            MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_hint3")?.ToString(), false, 3, null);
                            return;
                        }

                        bool result = ControlDeviceHandler.Instance.DeviceUnlock_2B(lastSelect.First().ID, myGroup.DeviceType.ToInt());
                        if (result)
                        {
                            MsgBox.ShowMessage("设备解锁成功", false, 3, null);
                        }
                        else
                        {
                            MsgBox.ShowMessage("设备解锁失败", false, 3, null);
                        }
                        return;
                    }

                    // "ED" sends the checked value to each selected device with the system
                    // address, and falls back to a call with device 0 and address 0 when nothing
                    // is selected.
                    if (this.myDBObj.controlDeviceConfigData.key.Equals("ED"))
                    {
                        if (CheckIsValue())
                        {
                            myDBObj.valueToSet = GetCurValue();
                            ControlDeviceHandler.Instance.SetControllValue(myDBObj);
                            List<MultiCbxBaseData> lastSelect = myGroup.GetSelectDevice();

                            if (lastSelect != null && lastSelect.Count > 0)
                            {
                                foreach (var curSelect in lastSelect)
                                {
                                    ControlDeviceHandler.Instance.OnControll(curSelect.ID, SystemInfo.Instance.SystemAddress, ref ret);
                                }
                            }
                            else
                            {
                                ControlDeviceHandler.Instance.OnControll(0, 0, ref ret);
                            }
                            // OnControll reports through ret; an empty ret after all calls means
                            // success.
                            if (string.IsNullOrEmpty(ret))
                            {
                                MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_sendOk")?.ToString(), false, 3, null);
                            }
                            else
                            {
                                MsgBox.ShowMessage(ret, false, 3, null);
                            }
                        }

                        return;
                    }

                    DataTable dataSet = new DataTable();

                    // For "C3" the full IDU table is read once before the loop, so that each
                    // selected device's current state can be copied into the command.
                    if (this.myDBObj.controlDeviceConfigData.key.Equals("C3"))
                    { 
                        dataSet = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduAllData();
                    }

                    // A failed check returns quietly here, because CheckIsValue has already shown
                    // its own message.
                    if (CheckIsValue())
                    {
                        myDBObj.valueToSet = GetCurValue();

                        ControlDeviceHandler.Instance.SetControllValue(myDBObj);
                         
                        // The general path sends once per selected device; when none is selected,
                        // the message in the else branch is shown instead.
                        List<MultiCbxBaseData> lastSelect = myGroup.GetSelectDevice();

                        if (lastSelect != null && lastSelect.Count > 0)
                        {
                            
                            foreach (var curSelect in lastSelect)
                            {

                                if (this.myDBObj.controlDeviceConfigData.key.Equals("C3"))
                                {
                                    int value = GetCurValue();
                                    // Looks up the row whose idu column equals the device ID; if
                                    // there is no row, the first column access throws and the
                                    // outer catch only logs it.
                                    var tmpDevData = dataSet.Select(string.Format("idu='{0}'", curSelect.ID)).FirstOrDefault();

                                    // Each device starts from a clean queue, and slots 0 to 4 are
                                    // cleared so that only one mode slot is set below. myDev_list
                                    // must hold at least 22 entries, because index 21 is written
                                    // further on.
                                    ControlDeviceHandler.Instance.ClearDataSetList();
                                    for (int i = 0; i < 5; i++)
                                    {
                                        myDBObj.controlDeviceConfigData.myDev_list[i].valueToSet = 0;
                                    }

                                    // For a linked value of 0 and a positive value, only slot 5 is
                                    // set to 1 and the row's run mode is not copied.
                                    if (myDBObj.linked == 0 && value > 0)
                                    {
                                        myDBObj.controlDeviceConfigData.myDev_list[5].valueToSet = 1;
                                    }
                                    else
                                    {
                                        // Each of the four recognised RunMode texts sets one of
                                        // slots 0 to 3 and sets slot 5 to 1; any other text sets
                                        // slot 5 to 0.
                                        switch (tmpDevData["RunMode"].ToString())
                                        {
                                            case "送风":
                                                myDBObj.controlDeviceConfigData.myDev_list[0].valueToSet = 1;
                                                //1代表开
                                                myDBObj.controlDeviceConfigData.myDev_list[5].valueToSet = 1;
                                                break;
                                            case "制冷":
                                                myDBObj.controlDeviceConfigData.myDev_list[3].valueToSet = 1;
                                                //1代表开
                                                myDBObj.controlDeviceConfigData.myDev_list[5].valueToSet = 1;
                                                break;
                                            case "制热":
                                                myDBObj.controlDeviceConfigData.myDev_list[2].valueToSet = 1;
                                                //1代表开
                                                myDBObj.controlDeviceConfigData.myDev_list[5].valueToSet = 1;
                                                break;
                                            case "除湿":
                                                myDBObj.controlDeviceConfigData.myDev_list[1].valueToSet = 1;
                                                //1代表开
                                                myDBObj.controlDeviceConfigData.myDev_list[5].valueToSet = 1;
                                                break;
                                            default:
                                                myDBObj.controlDeviceConfigData.myDev_list[5].valueToSet = 0;
                                                break;
                                        }
                                        // Slot 4 is set to 0 again only when the row's IsAutoMode
                                        // text is "NO".
                                        if (tmpDevData["IsAutoMode"].ToString() == "NO")
                                        {
                                            myDBObj.controlDeviceConfigData.myDev_list[4].valueToSet = 0;
                                        }
                                    }
                                    
                                    // For a linked value of 1 and a positive value, the parameter
                                    // name picks which fan slot is written; slot 10 is always
                                    // cleared in this branch.
                                    if (myDBObj.linked == 1 && value > 0)
                                    {
                                        
                                        if (myDBObj.name.Equals("低风档"))
                                        {
                                            myDBObj.controlDeviceConfigData.myDev_list[9].valueToSet = 2;
                                        }
                                        if (myDBObj.name.Equals("中风档"))
                                        {
                                            myDBObj.controlDeviceConfigData.myDev_list[9].valueToSet = 3;
                                        }
                                        if (myDBObj.name.Equals("高风档"))
                                        {
                                            myDBObj.controlDeviceConfigData.myDev_list[9].valueToSet = 5;
                                        }
                                        // This name splits the value three ways: below 3 writes 2
                                        // to slot 8, 3 or 4 writes 4 to slot 7, and 5 or more
                                        // writes 7 to slot 6.
                                        if (myDBObj.name.Equals("7档风风挡"))
                                        {
                                            if (value < 3)
                                            {
                                                myDBObj.controlDeviceConfigData.myDev_list[8].valueToSet = 2;
                                            }
                                            if (value > 2 && value < 5)
                                            {
                                                myDBObj.controlDeviceConfigData.myDev_list[7].valueToSet = 4;
                                            }
                                            if (value > 4)
                                            {
                                                myDBObj.controlDeviceConfigData.myDev_list[6].valueToSet = 7;
                                            }
                                        }
                                        myDBObj.controlDeviceConfigData.myDev_list[10].valueToSet = 0;
                                    }
                                    // Only the first two characters of setTemperature are used, so
                                    // "26.5" gives 26 and an empty field gives 0. A non-empty text
                                    // shorter than two characters throws.
                                    myDBObj.controlDeviceConfigData.myDev_list[11].valueToSet = Convert.ToInt32(string.IsNullOrEmpty(tmpDevData["setTemperature"].ToString()) ? "0" : tmpDevData["setTemperature"].ToString().Substring(0, 2));
                                    myDBObj.controlDeviceConfigData.myDev_list[14].valueToSet = tmpDevData["isEconomicRun"].ToString().Equals("开") ? 1 : 0;
                                    myDBObj.controlDeviceConfigData.myDev_list[15].valueToSet = tmpDevData["isElectricAuxiliaryHeatSwitch"].ToString().Equals("开") ? 1 : 0;
                                    myDBObj.controlDeviceConfigData.myDev_list[16].valueToSet = tmpDevData["autoUpDownSwing"].ToString().Equals("开") ? 1 : 0;
                                    // The switch fields for slots 14 to 16 compare against a fixed
                                    // text, and any other text gives 0. The swingAngle and
                                    // HalfTemperature fields fall back to 0 when empty.
                                    myDBObj.controlDeviceConfigData.myDev_list[18].valueToSet = Convert.ToInt32(string.IsNullOrEmpty(tmpDevData["swingAngle"].ToString()) ? 0 : tmpDevData["swingAngle"]);
                                    myDBObj.controlDeviceConfigData.myDev_list[20].valueToSet = 0;
                                    myDBObj.controlDeviceConfigData.myDev_list[21].valueToSet = Convert.ToInt32(string.IsNullOrEmpty(tmpDevData["HalfTemperature"].ToString()) ? 0 : tmpDevData["HalfTemperature"]);
                                    // The value and the rebuilt slots are queued again after
                                    // clearing; the send itself happens in the MS23_1 or the
                                    // default branch below.
                                    myDBObj.valueToSet = GetCurValue();
                                    ControlDeviceHandler.Instance.SetControllValue(myDBObj);
                                }


                                // "MS23_1" sends once per selected pipe for each device, and each
                                // pipe's ID is placed in page_parameter before the value is
                                // queued.
                                if (this.myDBObj.controlDeviceConfigData.key.Equals("MS23_1"))
                                {
                                    List<MultiCbxBaseData> lastSelectPipe = myGroup.GetSelectPipe();
                                    if (lastSelectPipe != null && lastSelectPipe.Count > 0)
                                    {

                                        foreach (var sPipe in lastSelectPipe)
                                        {
                                            ControlDeviceHandler.Instance.ClearDataSetList();

                                            myDBObj.valueToSet = GetCurValue();
                                            myDBObj.controlDeviceConfigData.page_parameter = sPipe.ID;
                                            ControlDeviceHandler.Instance.SetControllValue(myDBObj);

                                            ControlDeviceHandler.Instance.OnControll(curSelect.ID, SystemInfo.Instance.SystemAddress, ref ret);
                                        }
                                    }
                                    else
                                    {
                                        // With no pipe selected, ret carries the text shown after
                                        // the loop instead of the success message.
                                        ret = "请选择管号";
                                    }
                                }
                                else
                                {
                                    // Every key except "MS23_1", "C3" included, sends once per
                                    // device with the queue built above.
                                    ControlDeviceHandler.Instance.OnControll(curSelect.ID, SystemInfo.Instance.SystemAddress, ref ret);
                                }
                            }

                            if (string.IsNullOrEmpty(ret))
                            {
                                MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_sendOk")?.ToString(), false, 3, null);
                            }
                            else
                            {
                                MsgBox.ShowMessage(ret, false, 3, null);
                            }
                        }
                        else
                        {
                            // Reached when the value was valid but no device was selected; it is
                            // the same message the "2B" keys show.
                            MsgBox.ShowMessage(TryFindResource("controllComboBox_msg_hint3")?.ToString(), false, 3, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures, a missing IDU row included, are logged without showing any message.
                log.Error(ex);
            }
        }

        /// <summary>
        /// Restores the normal send icon; it is also called after a failed check, so the button
        /// does not stay pressed.
        /// </summary>
        private void SendButton_Release(object sender, MouseButtonEventArgs e)
        {
            SendButton.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Control_icon_send_out);
        }

        /// <summary>
        /// Shows the pressed icon until SendButton_Release replaces it.
        /// </summary>
        private void SendButton_Down(object sender, MouseButtonEventArgs e)
        {
            SendButton.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Control_icon_send_out_1);
        }
    }
}
