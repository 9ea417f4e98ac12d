/*
 * Provides a date-and-time picker control. The date is edited through a calendar and year, month
 * and day boxes, and the time through hour, minute and second boxes, each paired with a list. The
 * isInput flag is set while a text box has focus. It decides which side drives the other: typed
 * boxes update the calendar or lists, and calendar or list changes write back to the boxes only
 * when nobody is typing. The result goes out through the DateTimeOK callback. OK sends a
 * "yyyy-MM-dd HH:mm:ss" string, Close sends back the string the control was opened with, and Clear
 * sends an empty string.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace frontend
{
    /// <summary>
    /// TDateTimeView.xaml 的交互逻辑
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class TDateTimeView : UserControl
    {
        /// <summary>
        /// True while a text box has focus. Selection handlers skip their write-back while it is
        /// set, so the text being typed is not overwritten.
        /// </summary>
        bool isInput = false;
        /// <summary>
        /// The value the control was opened with. Load parses it to preset the time and calendar,
        /// and Close returns it unchanged.
        /// </summary>
        string formerDateTimeStr = string.Empty;
        public Action<string> DateTimeOK;
        /// <summary>
        /// 构造函数
        /// </summary>
        public TDateTimeView()
        {
            InitializeComponent();
        }
        public TDateTimeView(string txt) : this()
        {
            InitializeComponent();
            formerDateTimeStr = txt;
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < 24; i++)//时
            {
                hour_list.Items.Add(i.ToString());
            }
            for (int i = 0; i < 60; i++)// 分 秒
            {
                minute_list.Items.Add(i.ToString());
                second_list.Items.Add(i.ToString());
            }
            // The date boxes get today's date first. If the calendar selection is set below,
            // SelectedDatesChanged then overwrites them, because isInput is false at load.
            DateTime now = DateTime.Now;
            txt_year.Text = now.Year.ToString();
            txt_month.Text = now.Month.ToString().PadLeft(2, '0');
            txt_day.Text = now.Day.ToString().PadLeft(2, '0');
            if (!string.IsNullOrEmpty(formerDateTimeStr))
            {
                DateTime cT = Convert.ToDateTime(formerDateTimeStr);
                // Setting these boxes fires their TextChanged handlers, which select the matching
                // list items. The list handlers then rewrite the boxes with padded text. Only the
                // time is written directly; the date reaches the boxes through the calendar.
                txt_hh.Text = cT.Hour.ToString().PadLeft(2, '0');
                txt_mm.Text = cT.Minute.ToString().PadLeft(2, '0');
                txt_ss.Text = cT.Second.ToString().PadLeft(2, '0');
                calDate.SelectedDate = cT;
            }
        }

        /// <summary>
        /// 关闭当前控件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void iBtnCloseView_Click(object sender, RoutedEventArgs e)
        {
            OnDateTimeContent(formerDateTimeStr);
        }
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DateTime? cT = null;

            // If no calendar day is chosen, today's date is used.
            if (!calDate.SelectedDate.HasValue)
                cT = DateTime.Now.Date;
            else
                cT = calDate.SelectedDate;
            DateTime dt = Convert.ToDateTime(cT);
            // The time is read from the lists, not the boxes. An unselected list counts as "0", so
            // hour 7, no minute and second 5 give "07:00:05".
            string str = (hour_list.SelectedValue?.ToString() ?? "0").PadLeft(2,'0') + ":" + (minute_list.SelectedValue?.ToString() ?? "0").PadLeft(2, '0') + ":" + (second_list.SelectedValue?.ToString() ?? "0").PadLeft(2, '0');
            string stry = dt.ToString("yyyy-MM-dd");
            string totalTime = stry + " " + str;
            string nowString = string.Empty;
            nowString = totalTime;
            OnDateTimeContent(nowString);
        }
        private void btnNow_Click(object sender, RoutedEventArgs e)
        {
            // The button toggles between a zero label and a now label. The label text is compared
            // in either language to pick the branch.
            if (btnNow.Content.ToString() == "零点" || btnNow.Content.ToString() == "Zero")
            {
                #region 日期和时间都归零
                // Zeroing the boxes makes their TextChanged handlers select index 0 in each list.
                txt_hh.Text = "00";
                txt_mm.Text = "00";
                txt_ss.Text = "00";               
                btnNow.Content = TryFindResource("controllDate_txt_now")?.ToString() ;
                btnNow.Background = Brushes.LightBlue;
                #endregion
            }
            else
            {
                DateTime now = DateTime.Now;
                txt_hh.Text = now.Hour.ToString().PadLeft(2, '0');
                txt_mm.Text = now.Minute.ToString().PadLeft(2, '0');
                txt_ss.Text = now.Second.ToString().PadLeft(2, '0');

                txt_year.Text = now.Year.ToString();
                txt_month.Text = now.Month.ToString().PadLeft(2, '0');
                txt_day.Text = now.Day.ToString().PadLeft(2, '0');
                calDate.SelectedDate = now;
                // The label is set after the boxes change, because the list handlers those changes
                // trigger reset it to the now label. Setting it last makes the next click zero the
                // time.
                btnNow.Content = TryFindResource("controllDate_txt_0")?.ToString();
                btnNow.Background = Brushes.LightGreen;
            }
        }

        private void calDate_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // After a date click the calendar item can keep mouse capture. Releasing it lets the
            // next click reach other controls directly.
            if (Mouse.Captured is System.Windows.Controls.Primitives.CalendarItem)
            {
                Mouse.Capture(null);
            }
        }
        /// <summary>
        /// 获取选择框内的时间
        /// </summary>
        /// <param name="dateTimeStr">选择框内的时间</param>
        protected void OnDateTimeContent(string dateTimeStr)
        {
            DateTimeOK?.Invoke(dateTimeStr);
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // The stored original is cleared as well, so a later Close also reports an empty
            // string.
            OnDateTimeContent(formerDateTimeStr= string.Empty);
        }

        private void hour_list_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isInput)
                return;
            // Any manual list pick resets the toggle button to its now label.
            txt_hh.Text = hour_list.SelectedValue.ToString().PadLeft(2, '0');
            btnNow.Content = TryFindResource("controllDate_txt_now")?.ToString();
            btnNow.Background = Brushes.LightBlue;
        }

        private void minute_list_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isInput)
                return;
            txt_mm.Text = minute_list.SelectedValue.ToString().PadLeft(2, '0');
            btnNow.Content = TryFindResource("controllDate_txt_now")?.ToString();
            btnNow.Background = Brushes.LightBlue;
        }

        private void second_list_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isInput)
                return;
            txt_ss.Text = second_list.SelectedValue.ToString().PadLeft(2, '0');
            btnNow.Content = TryFindResource("controllDate_txt_now")?.ToString();
            btnNow.Background = Brushes.LightBlue;
        }

        private void txt_hh_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextBox txt = sender as TextBox;
                string str = txt.Text.Trim();
                if (string.IsNullOrEmpty(str))
                    return;
                // The pattern matches any non-digit, so only all-digit text passes. Items were
                // added in order, so the index equals the value; "7" selects index 7. Digit
                // strings too long for Int32 throw, and the catch swallows the error.
                if (!Regex.IsMatch(str, @"[^0-9]+"))
                {
                    if (Convert.ToInt32(str) < 0 || Convert.ToInt32(str) > 23)
                        return;
                    hour_list.SelectedIndex = Convert.ToInt32(str);
                    hour_list.ScrollIntoView(hour_list.SelectedItem);
                }
            }
            catch (Exception)
            {               
            }
        }

        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            // Shared by the time boxes. While set, list selection handlers do not rewrite the box
            // being typed in.
            isInput = true;
        }

        private void txt_LostFocus(object sender, RoutedEventArgs e)
        {
            isInput = false;
            TextBox txt = sender as TextBox;
            // Pads a single digit, so "7" becomes "07".
            txt.Text = txt.Text.PadLeft(2, '0');
        }

        private void txt_mm_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextBox txt = sender as TextBox;
                string str = txt.Text.Trim();
                if (string.IsNullOrEmpty(str))
                    return;
                if (!Regex.IsMatch(str, @"[^0-9]+"))
                {
                    if (Convert.ToInt32(str) < 0 || Convert.ToInt32(str) > 59)
                        return;
                    minute_list.SelectedIndex = Convert.ToInt32(str);
                    minute_list.ScrollIntoView(minute_list.SelectedItem);
                }
            }
            catch (Exception)
            { }
        }

        private void txt_ss_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextBox txt = sender as TextBox;
                string str = txt.Text.Trim();
                if (string.IsNullOrEmpty(str))
                    return;
                if (!Regex.IsMatch(str, @"[^0-9]+"))
                {
                    if (Convert.ToInt32(str) < 0 || Convert.ToInt32(str) > 59)
                        return;
                    second_list.SelectedIndex = Convert.ToInt32(str);
                    second_list.ScrollIntoView(second_list.SelectedItem);
                }
            }
            catch (Exception)
            { }
        }

        private void calDate_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isInput)
                return;
            // Copies the chosen date into the three date boxes unless one of them is being typed
            // in, which stops a typed value from being replaced mid-edit.
            DateTime date = calDate.SelectedDate.Value;
            txt_year.Text = date.Year.ToString();
            txt_month.Text = date.Month.ToString().PadLeft(2, '0');
            txt_day.Text = date.Day.ToString().PadLeft(2, '0');
            btnNow.Content = TryFindResource("controllDate_txt_now")?.ToString();
            btnNow.Background = Brushes.LightBlue;
        }

        private void txt_year_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            string str = txt.Text.Trim();
            if (string.IsNullOrEmpty(str))
                return;
            // Only typed changes push to the calendar. Programmatic writes from the calendar
            // return here, which prevents a loop.
            if (!isInput)
                return;
            if (!Regex.IsMatch(str, @"[^0-9]+"))
            {
                // Waits for exactly four digits, then combines the year with the current month and
                // day. TryParse rejects impossible dates, such as 29 February in a non-leap year,
                // and leaves the calendar unchanged.
                if (str.Length < 4 || str.Length > 4)
                    return;
                string yearStr = txt_year.Text + "-" + txt_month.Text + "-" + txt_day.Text;
                DateTime cT;
                if (!DateTime.TryParse(yearStr, out cT))
                    return;
                calDate.SelectedDate = cT;
            }
        }

        private void txt_month_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            string str = txt.Text.Trim();
            if (string.IsNullOrEmpty(str))
                return;
            if (!isInput)
                return;
            if (Regex.IsMatch(str, @"[^0-9]+"))
                return;

            if (str.Length < 1 || str.Length > 2 || Convert.ToInt32(str) > 12)
                return;
            if (Convert.ToInt32(str) < 1)
                return;

            // The first day of the chosen month is built only to look up its day count.
            DateTime ctemp = Convert.ToDateTime(txt_year.Text + "-" + txt_month.Text + "-1");
            if (Convert.ToInt32(txt_day.Text) > DateTime.DaysInMonth(ctemp.Year, ctemp.Month))
            {
                // If the current day does not fit the new month, for example day 31 when month 02
                // is typed, the day resets to "01". isInput is turned off around the write so
                // txt_day_TextChanged returns early and does not run its own update.
                isInput = !isInput;
                txt_day.Text = "01";
                isInput = !isInput;
            }
            string monthStr = txt_year.Text + "-" + txt_month.Text + "-" + txt_day.Text;
            DateTime cT = Convert.ToDateTime(monthStr);
            calDate.SelectedDate = cT;          
        }

        private void txt_day_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            string str = txt.Text.Trim();
            if (string.IsNullOrEmpty(str))
                return;
            if (!isInput)
                return;
            if (Regex.IsMatch(str, @"[^0-9]+"))
                return;

            // A day beyond the month's length is replaced by "01", with the same isInput toggle as
            // in the month handler. str still holds the typed value, so the range check below
            // returns and the calendar stays put. With month 04, typing 31 gives "01" but no
            // calendar change.
            DateTime ctemp = Convert.ToDateTime(txt_year.Text + "-" + txt_month.Text + "-1");
            if (Convert.ToInt32(str) > DateTime.DaysInMonth(ctemp.Year, ctemp.Month))
            {
                isInput = !isInput;
                txt_day.Text = "01";
                isInput = !isInput;
            }

            if (str.Length < 1 || str.Length > 2 || Convert.ToInt32(str) > DateTime.DaysInMonth(ctemp.Year, ctemp.Month))
                return;
            // A typed "0" is ignored. A single digit such as "3" is accepted and parsed as day 3.
            if (Convert.ToInt32(str) < 1)
                return;          

            string dayStr = txt_year.Text + "-" + txt_month.Text + "-" + txt_day.Text;
            DateTime cT = Convert.ToDateTime(dayStr);
            calDate.SelectedDate = cT;           
        }
        private void txt_year_LostFocus(object sender, RoutedEventArgs e)
        {
            // Any text that is not exactly four characters becomes the current year. isInput is
            // still true at this point, so the reset flows into the calendar through
            // txt_year_TextChanged before the flag is cleared.
            if (string.IsNullOrEmpty(txt_year.Text) || txt_year.Text.Length > 4
                || txt_year.Text.Length < 4)
                txt_year.Text = DateTime.Now.Year.ToString();
            isInput = false;
        }

        private void txt_month_LostFocus(object sender, RoutedEventArgs e)
        {
            // The flag is cleared first, so the corrections below do not re-enter
            // txt_month_TextChanged. The calendar is updated directly at the end instead.
            isInput = false;
            string str = txt_month.Text.Trim();
            // Empty, non-digit, longer than two characters, 0 or above 12 all fall back to the
            // current month. "3" is then padded to "03".
            if (!Regex.IsMatch(str, @"[^0-9]+"))
            {
                if (string.IsNullOrEmpty(str) || str.Length > 2 ||
                    Convert.ToInt32(str) <= 0 || Convert.ToInt32(str) > 12)
                    txt_month.Text = DateTime.Now.Month.ToString().PadLeft(2, '0');
            }
            else
                txt_month.Text = DateTime.Now.Month.ToString().PadLeft(2, '0');

            txt_month.Text = txt_month.Text.PadLeft(2, '0');
            string monthStr = txt_year.Text + "-" + txt_month.Text + "-" + txt_day.Text;
            DateTime cT;
            // The parse fails when the day does not fit the month, such as 31 with month 04. In
            // that case the calendar keeps its previous date.
            if (!DateTime.TryParse(monthStr, out cT))
                return;
            calDate.SelectedDate = cT;
        }

        private void txt_day_LostFocus(object sender, RoutedEventArgs e)
        {
            isInput = false;           
            string str = txt_day.Text.Trim();           
            if (!Regex.IsMatch(str, @"[^0-9]+"))
            {
                // The range check allows up to 31 for every month. A day in range that is not
                // valid for the month fails TryParse below, and the calendar keeps its previous
                // date.
                if (string.IsNullOrEmpty(str) || str.Length > 2 ||
                    Convert.ToInt32(str) <= 0 || Convert.ToInt32(str) > 31)
                    txt_day.Text = "01";
            }
            else
                txt_day.Text = "01";

            txt_day.Text = txt_day.Text.PadLeft(2, '0');
            string monthStr = txt_year.Text + "-" + txt_month.Text + "-" + txt_day.Text;
            DateTime cT;
            if (!DateTime.TryParse(monthStr, out cT))
                return;
            calDate.SelectedDate = cT;
        }
    }
}
