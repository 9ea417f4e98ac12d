/*
 * Shows a modal list of system numbers as clickable labels and records the one the user picks.
 * Clicking a label stores its number in selectSys and highlights it after resetting the others. OK
 * writes the choice to SystemInfo.Instance.SystemAddress and closes with a true result, while
 * Cancel closes with false. Pressing OK without a selection shows a prompt and leaves the dialog
 * open.
 */
using model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using util;

namespace frontend.Form
{
    /// <summary>
    /// FormSelectSystem.xaml 的交互逻辑
    /// </summary>
    public partial class FormSelectSystem : Window
    {
        private List<int> systemList = new List<int>();
        /// <summary>
        /// -1 means nothing chosen yet; OK tests for a negative value.
        /// </summary>
        private int selectSys = -1;
        public FormSelectSystem(List<int> lists)
        {
            InitializeComponent();
            // The caller's list is used as given, and its order sets the label order.
            systemList = lists;
            button_ok.Click += Button_selectSystem_ok_Click;
            button_cancel.Click += Button_selectSystem_cancel_Click;
            LoadView();
        }

        private void LoadView()
        {
            try
            {
                // An exception ends the loop quietly; labels added before it stay.
                for (int i = 0; i < systemList.Count; i++)
                {
                    Label lbl_sys = new Label();
                    lbl_sys.Content = $"{this.TryFindResource("main_txt_sys")} {systemList[i]}";
                    // Tag keeps the number so the click handler can read it back with ToInt.
                    lbl_sys.Tag = systemList[i];
                    lbl_sys.Height = 34;
                    lbl_sys.Width = 260;
                    lbl_sys.VerticalAlignment = VerticalAlignment.Top;
                    lbl_sys.HorizontalAlignment = HorizontalAlignment.Center;
                    lbl_sys.FontSize = 18;
                    lbl_sys.VerticalContentAlignment = VerticalAlignment.Center;
                    lbl_sys.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lbl_sys.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                    lbl_sys.BorderBrush = new SolidColorBrush(Color.FromRgb(187, 187, 187));
                    lbl_sys.Padding = new Thickness(0);
                    lbl_sys.BorderThickness = new Thickness(1);
                    lbl_sys.Cursor = Cursors.Hand;
                    lbl_sys.MouseUp += sys_MouseUp;
                    // Labels are top-aligned in group_sys and spaced by a top margin of i * 40,
                    // which is 34 high plus a 6 px gap. The third label (i = 2) sits 80 px down.
                    if (i == 0)
                    {
                        lbl_sys.Margin = new Thickness(0, 0, 0, 0);
                    }
                    else
                    {
                        lbl_sys.Margin = new Thickness(0, i * 40, 0, 0);
                    }
                    group_sys.Children.Add(lbl_sys);
                }
            }
            catch (Exception)
            {
            }
        }
        private void Button_selectSystem_cancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog and returns this value to
            // the caller.
            this.DialogResult = false;
        }
        private void Button_selectSystem_ok_Click(object sender, RoutedEventArgs e)
        {
            if (selectSys < 0)
            {
                MsgBox.ShowInformation("请选择系统");
            }
            else
            {
                SystemInfo.Instance.SystemAddress = selectSys;
                this.DialogResult = true;
            }
        }
        private void sys_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Label label_system = (Label)sender;
            selectSys = label_system.Tag.ToInt();
            // Every enabled label is reset to gray text on white before the clicked one turns red
            // with white text, so only one label looks selected.
            SetClickStatus();
            label_system.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            label_system.Background = new SolidColorBrush(Color.FromRgb(255, 92, 92));
        }
        private void SetClickStatus()
        {
            try
            {
                foreach (Label item in group_sys.Children)
                {
                    if (item.IsEnabled)
                    {
                        item.Foreground = new SolidColorBrush(Color.FromRgb(67, 67, 67));
                        item.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
