/*
 * Dialog that collects a numeric min and max, plus an area value shown for only one curve type. It
 * closes with a true DialogResult only when both bounds are numbers and min is below max. The
 * constructor wires every handler, and Enter and Escape follow the same paths as the OK and cancel
 * buttons. The area box is checked and capped while the user types.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using util;

namespace frontend.Form.Monitor
{
	/// <summary>
	/// FormParameterCurveInput.xaml 的交互逻辑
	/// </summary>
	public partial class FormParameterCurveInput : Window
	{
		private static readonly ILog log = LogManager.GetLogger("FormParameterCurveInput");

		/// <summary>
		/// When type is anything but 2, the area grid is collapsed and the window shrinks to a
		/// fixed height of 210 to fit the remaining fields.
		/// </summary>
		public FormParameterCurveInput(int type)
		{
			InitializeComponent();
			if (type != 2)
			{
				area_grid.Visibility = Visibility.Collapsed;
				Height = 210;
			}
			button_ok.Click += Button_ok_Click;
			button_cancel.Click += delegate(object s, RoutedEventArgs e)
			{
				Close();
			};
			// Only the area box gets live checking; min and max are checked when OK is pressed.
			txt_area1.TextChanged += Txt_TextChanged;
			txt_area1.GotFocus += Txt_GotFocus;
			txt_min.GotFocus += Txt_GotFocus;
			txt_max.GotFocus += Txt_GotFocus;
			PreviewKeyUp += FormParameterCurveInput_PreviewKeyUp;
		}

		private void FormParameterCurveInput_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Return))
			{
				// Passing nulls works because the handler ignores both arguments.
				Button_ok_Click(null, null);
			}

			if (e.Key.Equals(Key.Escape))
			{
				Close();
			}
		}

		private void Txt_GotFocus(object sender, RoutedEventArgs e)
		{
			TextBox textBox = (TextBox)sender;
			textBox.Focus();
			// Selecting all on focus lets typed input replace the whole value.
			textBox.SelectAll();
		}

		private void Txt_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				TextBox textBox = (TextBox)sender;
				if (textBox.Text.Length != 0)
				{
					// The pattern is not anchored, so any text containing a digit passes; for
					// example "abc" is reset to "0". Setting Text raises TextChanged again, and
					// "0" then passes.
					if (!Regex.IsMatch(textBox.Text, "-[0-9]\\d*.\\d*|[1-9]\\d*.\\d*\\d|[0-9]\\d*"))
					{
						textBox.Focus();
						textBox.Text = "0";
					}
					else
					{
						double num = textBox.Text.ToDouble();
						if (num > 100.0)
						{
							// For example "150" becomes "100"; the event raised again sees 100,
							// which is not above the limit, and stops.
							textBox.Text = "100";
							num = 100.0;
							textBox.Focus();
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.Error(ex.ToString());
			}
		}

		private void Button_ok_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (txt_min.Text.Length == 0)
				{
					MsgBox.ShowWarning(TryFindResource("parCurveInput_msg_hnitPrint")?.ToString());
					txt_min.Focus();
					return;
				}

				if (txt_max.Text.Length == 0)
				{
					MsgBox.ShowWarning(TryFindResource("parCurveInput_msg_hnitPrint")?.ToString());
					txt_max.Focus();
					return;
				}

				if (!RegularUtil.IsNumerical(txt_min.Text))
				{
					MsgBox.ShowWarning(TryFindResource("parCurveInput_msg_hnitPrint")?.ToString());
					txt_min.Focus();
					txt_min.SelectAll();
					return;
				}

				if (!RegularUtil.IsNumerical(txt_max.Text))
				{
					MsgBox.ShowWarning(TryFindResource("parCurveInput_msg_hnitPrint")?.ToString());
					txt_max.Focus();
					txt_max.SelectAll();
					return;
				}

				// Equal bounds are rejected too: a min of 5 and a max of 5 shows the warning and
				// focuses max.
				if (Convert.ToDouble(txt_min.Text) >= Convert.ToDouble(txt_max.Text))
				{
					MsgBox.ShowWarning(TryFindResource("parCurveInput_msg_hnitPrint")?.ToString());
					txt_max.Focus();
					txt_max.SelectAll();
					return;
				}

				base.DialogResult = true;
				Close();
			}
			catch (Exception arg)
			{
				log.Error(arg);
			}
		}
	}
}
