/*
 * Gives one writable Modbus point a text box and a send button. The send handler refuses empty
 * input and passes the bound ModbusDevicePointInfo to the monitor handler for its DeviceType. It
 * then shows a confirmation and stores one control record per sent point through the data layer.
 * ModbusDevicePointInfo and DeviceType must be set before the button is used. OnUnifiedControl
 * hides the button for batch control, and IsChoose lets the batch caller see which boxes have
 * input.
 */
using handler;
using log4net;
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
    /// ControllTextBox.xaml 的交互逻辑
    /// </summary>
    public partial class ControllTextBox : UserControl
    {
        private static ILog log = LogManager.GetLogger("ControllTextBox");
        //控件绑定的数据实体
        private ModbusDevicePointInfo modbusDevicePointInfo;
        private DeviceType deviceType;
        public ModbusDevicePointInfo ModbusDevicePointInfo
        {
            get => modbusDevicePointInfo;
            set => modbusDevicePointInfo = value;
        }

        /// <summary>
        /// Throws if no ModbusDevicePointInfo has been assigned yet.
        /// </summary>
        public string ContentName => modbusDevicePointInfo.ParametersName;
        public DeviceType DeviceType
        {
            get => deviceType;
            set => deviceType = value;
        }

        public ControllTextBox()
        {
            InitializeComponent();
            // The control is its own DataContext, so its XAML binds straight to the properties
            // declared here.
            DataContext = this;
            SendButton.PreviewMouseLeftButtonUp += SendCommand;
        }

        /// <summary>
        /// 发送指令
        /// </summary>
        private void SendCommand(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Whitespace-only input counts as empty here, though IsChoose treats it as set.
                if (textBox.Text.Trim().Length <= 0)
                {
                    MsgBox.ShowWarning("输入非法数值", false, 3);
                    return;
                }
                List<ModbusDevicePointInfo> commands = new List<ModbusDevicePointInfo> { modbusDevicePointInfo };
                if (commands.Count > 0)
                {
                    if (deviceType == DeviceType.modbus_tcp)
                    {
                        ModbusTcpMonitorDeviceHandler.Instance.SendCommands(commands);
                        // The confirmation is queued on the dispatcher, so it appears after this
                        // handler has finished.
                        Dispatcher.BeginInvoke(new Action(() => {
                            MsgBox.ShowMessage(this.TryFindResource("controllComboBox_msg_sendOk")?.ToString(), false, 3);
                        }));
                    }
                    if (deviceType == DeviceType.modbus)
                    {
                        ModbusMonitorDeviceHandler.Instance.SendCommands(commands);
                        Dispatcher.BeginInvoke(new Action(() => {
                            MsgBox.ShowMessage(this.TryFindResource("controllComboBox_msg_sendOk")?.ToString(), false, 3);
                        }));
                    }
                    // Records are written whatever the device type, each stamped with the session
                    // user, the serial port in use and the current time.
                    List<model.DeviceControlRecordInfo> deviceControlRecordInfos = new List<model.DeviceControlRecordInfo>();
                    foreach (var item in commands)
                    {
                        DeviceControlRecordInfo deviceControlRecordInfo = new DeviceControlRecordInfo();

                        deviceControlRecordInfo.CommandName = item.ParametersName;
                        deviceControlRecordInfo.CommandValue = item.Value.ToString();
                        deviceControlRecordInfo.CommandType = "本地控制";
                        deviceControlRecordInfo.DeviceType = "MODBUS";
                        deviceControlRecordInfo.DeviceAddress = item.SlavedId;

                        deviceControlRecordInfo.UserId = backend.Session.Instance.UserId;
                        deviceControlRecordInfo.SerialPort = model.SystemInfo.Instance.PracticalPortName;
                        deviceControlRecordInfo.CreateDateTime = DateTime.Now;
                        deviceControlRecordInfos.Add(deviceControlRecordInfo);

                        backend.dal.DeviceControlRecordDAL.Instance.Save(deviceControlRecordInfo);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure from sending or saving is only logged, and the user sees no message
                // for it.
                log.Error(ex);
            }
        }

        /// <summary>
        /// 是否已设置值
        /// </summary>
        public bool IsChoose()
        {
            return this.textBox.Text != "";
        }

        /// <summary>
        /// 批量控制时不现实发送按钮
        /// </summary>
        public void OnUnifiedControl(bool isUnified)
        {
            if (isUnified)
            {
                // Hidden keeps the button's layout space. The box is widened by 25 here and
                // narrowed by 25 below, so calls must alternate or the width drifts; e.g. two true
                // calls add 50.
                SendButton.Visibility = Visibility.Hidden;
                textBox.Width += 25;
            }
            else
            {
                SendButton.Visibility = Visibility.Visible;
                textBox.Width -= 25;
            }
        }
    }
}
