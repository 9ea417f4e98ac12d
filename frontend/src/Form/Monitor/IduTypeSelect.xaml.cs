/*
 * Dialog that asks for a choice between the ck_h and ck_o check boxes and returns it through
 * DialogResult when OK is clicked: true if ck_h is checked, false otherwise. The two click
 * handlers keep exactly one box checked, like a pair of radio buttons.
 */
using System.Windows;

namespace frontend.Form.Monitor
{
    public partial class IduTypeSelect : Window
    {
        public IduTypeSelect()
        {
            InitializeComponent();
            button_ok.Click += Button_ok_Click;
            ck_o.Click += Ck_o_Click;
            ck_h.Click += Ck_h_Click;
        }

        private void Ck_h_Click(object sender, RoutedEventArgs e)
        {
            // Clicking an already checked ck_h turns it off, ck_o on, then leaves ck_h off.
            ck_o.IsChecked = !ck_h.IsChecked;
            ck_h.IsChecked = !ck_o.IsChecked;
        }

        private void Ck_o_Click(object sender, RoutedEventArgs e)
        {
            ck_h.IsChecked = !ck_o.IsChecked;
            ck_o.IsChecked = !ck_h.IsChecked;
        }

        private void Button_ok_Click(object sender, RoutedEventArgs e)
        {
            if (ck_h.IsChecked.Value)
            {
                DialogResult = true;
            }
            else
            {
                DialogResult = false;
            }
        }
    }
}
