/*
 * Modal dialog that raises the shared authority level from a typed password. OK and the Enter key
 * both run one check, which tries the standard, developer and special passwords in that order,
 * stores the matched level and its expiry on the SystemInfo singleton, and closes with a true
 * result; Cancel closes with false.
 */
using dal;
using model;
using System;
using System.Windows;
using System.Windows.Input;

namespace frontend.Form
{
    /// <summary>
    /// FormDeveloperSetting.xaml 的交互逻辑
    /// </summary>
    public partial class FormDeveloperSetting : Window
    {
        private SystemSetting_DAL systemSetting_DAL = SystemSetting_DAL.Instance;

        public FormDeveloperSetting()
        {
            InitializeComponent();
            this.button_ok.Click += new RoutedEventHandler(this.Button_ok_Click);
            this.button_cancel.Click += new RoutedEventHandler(this.Button_cancel_Click);
            this.Loaded += (s, e) =>
            {
                this.text_password.Focus();
            };

            this.text_password.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Return)
                {
                    // Null sender and args are safe here because the handler reads neither.
                    this.Button_ok_Click(null, null);
                }
            };
        }

        private void Button_cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void Button_ok_Click(object sender, RoutedEventArgs e)
        {
            // An empty password only warns; authority stays unchanged and the dialog stays open.
            if (this.text_password.Password.Length <= 0)
            {
                MsgBox.ShowWarning(this.TryFindResource("developerSet_msg_hint")?.ToString(), false, 3, null);
                this.text_password.Focus();
            }
            else
            {
                // A password accepted by several checks gets the first match, standard before
                // developer before special.
                if (this.systemSetting_DAL.VerifyStandardPassword(this.text_password.Password))
                {
                    SystemInfo.Instance.Authority = constant.AuthorityType.standard;
                    // Each level expires at its own time from now: seven days here, one day for
                    // developer, one minute for special.
                    SystemInfo.Instance.AuthorityProofOutTime = DateTime.Now.AddDays(7);
                }
                else if (this.systemSetting_DAL.VerifyDeveloperPassword(this.text_password.Password))
                {
                    SystemInfo.Instance.Authority = constant.AuthorityType.developer;
                    SystemInfo.Instance.AuthorityProofOutTime = DateTime.Now.AddDays(1);
                }
                else if (this.systemSetting_DAL.VerifySpecialPassword(this.text_password.Password))
                {
                    SystemInfo.Instance.Authority = constant.AuthorityType.special;
                    SystemInfo.Instance.AuthorityProofOutTime = DateTime.Now.AddMinutes(1);
                }
                else
                {
                    // A wrong password drops any earlier level back to user and clears its expiry,
                    // leaving the dialog open for another try.
                    SystemInfo.Instance.Authority = constant.AuthorityType.user;
                    this.label_pawError.Visibility = Visibility.Visible;
                    this.text_password.Focus();
                    SystemInfo.Instance.AuthorityProofOutTime = null;
                    return;
                }

                // Setting DialogResult closes the window and returns true to the ShowDialog
                // caller.
                this.DialogResult = true;
            }
        }
    }
}
