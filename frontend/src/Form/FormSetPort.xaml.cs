/*
 * Lets the user pick a serial port and baud rate and stores both on the `SystemInfo.Instance`
 * singleton. The port list is "Auto" followed by the names from `SerialPort.GetPortNames`. The
 * saved values are filled in on `Loaded`. OK writes them back and closes with `DialogResult` true;
 * Cancel closes with false.
 */
using frontend.Controll;
using handler;
using model;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using util;

namespace frontend.Form
{
  /// <summary>
  /// FormSetPort.xaml 的交互逻辑
  /// </summary>
  public partial class FormSetPort : Window
  {
    public FormSetPort()
    {
      this.InitializeComponent();
      this.button_ok.Click += Button_ok_Click;
      this.button_cancel.Click += Button_cancel_Click;
      List<string> comports = new List<string>();
      comports.Add("Auto");
      comports.AddRange(SerialPort.GetPortNames());
      this.Dispatcher.Invoke(new Action(() =>
      {
        foreach (var item in comports)
        {
          combobox_portName.AddItem = item;
        }
      }));
      this.Loaded += FormSetPort_Loaded;
    }

    private void FormSetPort_Loaded(object sender, RoutedEventArgs e)
    {
        // The saved port is preselected only when one was stored; otherwise the combo box keeps
        // its own default.
        if (!string.IsNullOrEmpty(SystemInfo.Instance.PortName))
        { this.combobox_portName.SetSelectIndex = SystemInfo.Instance.PortName; }
      this.text_baudrate.Text = SystemInfo.Instance.BaudRate.ToString();
    }

    private void Button_cancel_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;
      this.Close();
    }

    private void Button_ok_Click(object sender, RoutedEventArgs e)
    {
      // OK is refused while no port name is shown, and a localized hint from the "port_msg_hint"
      // resource is displayed instead.
      if (combobox_portName.GetDisplayVaule.Length <= 0)
      {
        MsgBox.ShowInformation(this.TryFindResource("port_msg_hint")?.ToString());
        return;
      }
      // The baud rate text is trimmed and converted with the `ToInt` extension before it is
      // stored.
      SystemInfo.Instance.BaudRate = this.text_baudrate.Text.Trim().ToInt();
      SystemInfo.Instance.PortName = combobox_portName.GetDisplayVaule.Length == 0 ? null : combobox_portName.GetDisplayVaule;
      this.DialogResult = true;
      this.Close();
    }
  }
}
