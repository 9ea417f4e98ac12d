/*
 * A time-of-day picker that keeps three lists (hours 0–23, minutes and seconds 0–59) and three
 * text boxes in step both ways. Typing an all-digit, in-range number into a box selects and
 * scrolls the matching list item, and picking a list item writes the zero-padded value back into
 * its box unless a box has focus. Every result goes out through the DateTimeOK callback: OK sends
 * "HH:mm:ss" built from the list selections, close sends the string given at construction, and
 * clear sends an empty string. The Now button alternates between filling in the current time and
 * zeroing the boxes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace frontend
{
    /// <summary>
    /// TTimeView.xaml 的交互逻辑
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class TTimeView : UserControl
    {
        /// <summary>
        /// True while a text box has focus, so the list SelectionChanged handlers don't rewrite
        /// text the user is still typing after the TextChanged handlers move the selection.
        /// </summary>
        private bool isInput = false;
        /// <summary>
        /// Receives each result string. When nothing is attached, OnDateTimeContent sends nothing.
        /// </summary>
        public Action<string> DateTimeOK;
        /// <summary>
        /// Time string given at construction. It is parsed on load to pre-fill the boxes and
        /// returned unchanged on close.
        /// </summary>
        private string formerDateTimeStr = string.Empty;
        public TTimeView()
        {
            InitializeComponent();
        }

        public TTimeView(string txt) : this()
        {
            InitializeComponent();
            this.formerDateTimeStr = txt;
        }

        //加载视图
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // List items are the strings "0", "1", … so an item's index equals its value, and the
            // TextChanged handlers rely on this when they set SelectedIndex.
            for (int i = 0; i < 24; i++)
            {
                hour_list.Items.Add(i.ToString());
            }

            for (int i = 0; i < 60; i++)
            {
                minute_list.Items.Add(i.ToString());
                second_list.Items.Add(i.ToString());
            }

            // With no earlier value, the boxes keep whatever the XAML gives them.
            if (string.IsNullOrEmpty(this.formerDateTimeStr))
            {
                return;
            }

            // Only the time part is used. For example, "08:05:09" fills the boxes with "08", "05"
            // and "09", and their TextChanged handlers then select list indexes 8, 5 and 9. A
            // string Convert.ToDateTime cannot parse throws here.
            DateTime dt = Convert.ToDateTime(this.formerDateTimeStr);
            txt_hh.Text = dt.Hour.ToString().PadLeft(2, '0');
            txt_mm.Text = dt.Minute.ToString().PadLeft(2, '0');
            txt_ss.Text = dt.Second.ToString().PadLeft(2, '0');
        }

        private void iBtnCloseView_Click(object sender, RoutedEventArgs e)
        {
            // Closing hands back the earlier value, so the caller's time is left as it was.
            OnDateTimeContent(this.formerDateTimeStr);
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Reads the lists, not the text boxes, and treats a missing selection as 0. For
            // example, hour "7", no minute and second "30" give "07:00:30".
            string str = (hour_list.SelectedValue?.ToString() ?? "0").PadLeft(2, '0') + ":" + (minute_list.SelectedValue?.ToString() ?? "0").PadLeft(2, '0') + ":" + (second_list.SelectedValue?.ToString() ?? "0").PadLeft(2, '0');

            var selectedTime = str;
            string result = string.Empty;
            result = selectedTime;

            //返回当前选择的时间
            OnDateTimeContent(result);
        }

        private void btnNow_Click(object sender, RoutedEventArgs e)
        {
            // The caption is compared against the zero label in both languages; any other caption,
            // including the "now" label, fills in the current time. Each branch switches the
            // caption and colour to the other state, so repeated clicks alternate.
            if (btnNow.Content.ToString() == "零点" || btnNow.Content.ToString() == "Zero")
            {
                txt_hh.Text = "00";
                txt_mm.Text = "00";
                txt_ss.Text = "00";
                btnNow.Content = this.TryFindResource("controllDate_txt_now")?.ToString();
                btnNow.Background = Brushes.LightBlue;
                return;
            }
            DateTime dtNow = DateTime.Now;
            txt_hh.Text = dtNow.Hour.ToString().PadLeft(2, '0');
            txt_mm.Text = dtNow.Minute.ToString().PadLeft(2, '0');
            txt_ss.Text = dtNow.Second.ToString().PadLeft(2, '0');
            btnNow.Content = this.TryFindResource("controllDate_txt_0")?.ToString();
            btnNow.Background = Brushes.LightGreen;
        }

        /// <summary>
        /// 日历控件获得鼠标事件后，释放鼠标焦点
        /// </summary>
        private void calDate_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Mouse capture is released only when a CalendarItem holds it.
            if (Mouse.Captured is CalendarItem)
            {
                Mouse.Capture(null);
            }
        }

        protected void OnDateTimeContent(string dateTimeStr)
        {
            DateTimeOK?.Invoke(dateTimeStr);
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Also wipes formerDateTimeStr, so a later close returns an empty string too.
            this.OnDateTimeContent(this.formerDateTimeStr = String.Empty);
        }

        private void hour_list_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isInput)
            {
                return;
            }

            txt_hh.Text = hour_list.SelectedValue.ToString().PadLeft(2, '0');

            // Any list pick puts the Now button back into its "now" state, so the next click fills
            // in the current time.
            btnNow.Content = this.TryFindResource("controllDate_txt_now")?.ToString();
            btnNow.Background = Brushes.LightBlue;

        }

        private void minute_list_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isInput)
            {
                return;
            }

            txt_mm.Text = minute_list.SelectedValue.ToString().PadLeft(2, '0');

            btnNow.Content = this.TryFindResource("controllDate_txt_now")?.ToString();
            btnNow.Background = Brushes.LightBlue;
        }

        private void second_list_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isInput)
            {
                return;
            }

            txt_ss.Text = second_list.SelectedValue.ToString().PadLeft(2, '0');

            btnNow.Content = this.TryFindResource("controllDate_txt_now")?.ToString();
            btnNow.Background = Brushes.LightBlue;
        }

        private void txt_hh_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var txtHH = sender as TextBox;
                var txtValue = txtHH?.Text.Trim();

                if (string.IsNullOrEmpty(txtValue))
                {
                    return;
                }

                // The pattern matches any non-digit, so only all-digit text goes on. For example,
                // "7" selects index 7, while "24" and "7a" change nothing. A digit string too long
                // for Int32 throws and is swallowed by the catch.
                if (!System.Text.RegularExpressions.Regex.IsMatch(txtValue, "[^0-9]+"))
                {
                    if (Convert.ToInt32(txtValue) < 0 || Convert.ToInt32(txtValue) > 23)
                    {
                        return;
                    }
                    hour_list.SelectedIndex = Convert.ToInt32(txtValue);
                    hour_list.ScrollIntoView(hour_list.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }

        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isInput = true;
        }

        private void txt_LostFocus(object sender, RoutedEventArgs e)
        {
            this.isInput = false;
            var txt = sender as TextBox;
            // Shared by all three boxes. It pads "7" to "07", and that text change runs the box's
            // TextChanged handler again with the same value.
            txt.Text = txt.Text.PadLeft(2, '0');
        }

        private void txt_mm_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var txtHH = sender as TextBox;
                var txtValue = txtHH?.Text.Trim();
                if (string.IsNullOrEmpty(txtValue))
                {
                    return;
                }

                if (!System.Text.RegularExpressions.Regex.IsMatch(txtValue, "[^0-9]+"))
                {
                    // Same steps as the hour box, with a 0–59 range for minutes.
                    if (Convert.ToInt32(txtValue) < 0 || Convert.ToInt32(txtValue) > 59)
                    {
                        return;
                    }
                    minute_list.SelectedIndex = Convert.ToInt32(txtValue);
                    minute_list.ScrollIntoView(minute_list.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }

        private void txt_ss_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var txtHH = sender as TextBox;
                var txtValue = txtHH?.Text.Trim();
                if (string.IsNullOrEmpty(txtValue))
                {
                    return;
                }
                if (!System.Text.RegularExpressions.Regex.IsMatch(txtValue, "[^0-9]+"))
                {
                    // Same steps as the hour box, with a 0–59 range for seconds.
                    if (Convert.ToInt32(txtValue) < 0 || Convert.ToInt32(txtValue) > 59)
                    {
                        return;
                    }
                    second_list.SelectedIndex = Convert.ToInt32(txtValue);
                    second_list.ScrollIntoView(second_list.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }
    }
}
