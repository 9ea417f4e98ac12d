/*
 * Runs the login window. On load it restores the last remembered user. Sign-in then happens in one
 * of three ways: a countdown-driven automatic login, a manual click, or an encryption-dog progress
 * bar. On success the window closes with DialogResult true. Login posts the encrypted password to
 * domestic or overseas endpoints chosen by the SOFTDOG setting, checks the user's authority and
 * stores the account locally; when the network path throws, it falls back to the locally stored
 * password. The shared flags _move, _select and autoLoginStatus coordinate window dragging,
 * language selection and the cancel-on-click behaviour of automatic login.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using model;
using util;

namespace frontend
{
    /// <summary>
    /// FormLogIn.xaml 的交互逻辑
    /// </summary>
    public partial class FormLogin : Window
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("FormLogin");
        /// <summary>
        /// Cancels the encryption-dog progress loop started by KeyLogin. It is replaced on each
        /// KeyLogin call and cancelled by the account-login and close buttons.
        /// </summary>
        private CancellationTokenSource tokenSource;
        /// <summary>
        /// Created in FrmLogin_Loaded just before AutoLogin starts; Login_Click cancels it to stop
        /// the countdown.
        /// </summary>
        protected CancellationTokenSource autoLoginTokenSource;
        private Ping ping = new Ping();
        /// <summary>
        /// Reads and writes the local user records used for remembering passwords and for the
        /// offline fallback in Login.
        /// </summary>
        private dal.User_DAL user_DAL = new dal.User_DAL();
        /// <summary>
        /// Settings store where SelectLanguage persists the chosen language.
        /// </summary>
        private dal.SystemSetting_DAL systemSetting_DAL = dal.SystemSetting_DAL.Instance;


        public FormLogin()
        {
            InitializeComponent();
            login.Click += Login_Click;
            close.MouseUp += Close_MouseUp;
            // Every interactive control shares Close_MouseEnter and Close_MouseLeave, so _move is
            // false while the pointer is over any of them and a click there does not start a
            // window drag.
            close.MouseEnter += Close_MouseEnter;
            close.MouseLeave += Close_MouseLeave;
            narrow.MouseEnter += Close_MouseEnter;
            narrow.MouseLeave += Close_MouseLeave;
            narrow.MouseUp += Narrow_MouseUp;

            close1.MouseUp += Close_MouseUp;
            close1.MouseEnter += Close_MouseEnter;
            close1.MouseLeave += Close_MouseLeave;
            narrow1.MouseEnter += Close_MouseEnter;
            narrow1.MouseLeave += Close_MouseLeave;
            narrow1.MouseUp += Narrow_MouseUp;


            // PreviewMouseLeftButtonDown on the background fires before child controls handle the
            // press, so dragging is gated by _move rather than by event routing.
            back.PreviewMouseLeftButtonDown += FrmLogin_MouseLeftButtonDown;
            txtTip_user.MouseDown += TxtTip_user_MouseDown;
            record_paw.Checked += Record_paw_Checked;
            record_paw.Unchecked += Record_paw_Checked;
            record_paw.MouseEnter += Close_MouseEnter;
            record_paw.MouseLeave += Close_MouseLeave;
            record_autoLogin.Checked += Record_autoLogin_Checked;
            record_autoLogin.Unchecked += Record_autoLogin_Checked;
            record_autoLogin.MouseEnter += Close_MouseEnter;
            record_autoLogin.MouseLeave += Close_MouseLeave;
            txt_pwd.MouseEnter += Close_MouseEnter;
            txt_pwd.MouseLeave += Close_MouseLeave;
            txtTip_user.MouseEnter += Close_MouseEnter;
            txtTip_user.MouseLeave += Close_MouseLeave;
            combox_selectLanguage.MouseEnter += Close_MouseEnter;
            combox_selectLanguage.MouseLeave += Close_MouseLeave;
            text_User.MouseEnter += Close_MouseEnter;
            text_User.MouseLeave += Close_MouseLeave;
            login.MouseEnter += Login_MouseEnter;
            login.MouseLeave += Login_MouseLeave;
            btn_key_login.MouseEnter += Close_MouseEnter;
            btn_key_login.MouseLeave += Close_MouseLeave;
            btn_account_login.MouseEnter += Close_MouseEnter;
            btn_account_login.MouseLeave += Close_MouseLeave;
            text_User.TextChanged += Text_User_TextChanged;
            btn_account_login.MouseLeftButtonDown += Btn_account_login_MouseLeftButtonDown;
            btn_key_login.MouseLeftButtonDown += Btn_key_login_MouseLeftButtonDown;
            Loaded += FrmLogin_Loaded;
            // Changes are ignored while _select is true, which lasts until FrmLogin_Loaded has set
            // the stored language, so loading the saved index does not write it back.
            combox_selectLanguage.SelectionChanged += (s, e) =>
            {
                if (_select == true)
                    return;
                SelectLanguage();
            };

            // The version label shows the WinForms product version of the running application.
            ver.Content = "ver：" + System.Windows.Forms.Application.ProductVersion;
        }

        /// <summary>
        /// Shared by Checked and Unchecked: unchecking remember-password also clears auto-login,
        /// because FrmLogin_Loaded only starts auto-login when the password is remembered.
        /// </summary>
        private void Record_paw_Checked(object sender, RoutedEventArgs e)
        {
            if (record_autoLogin.IsChecked == true && record_paw.IsChecked == false)
            {
                record_autoLogin.IsChecked = false;
            }
        }

        /// <summary>
        /// Shared by Checked and Unchecked: checking auto-login forces remember-password on.
        /// Together with Record_paw_Checked, this means auto-login is never left on while
        /// remember-password is off.
        /// </summary>
        private void Record_autoLogin_Checked(object sender, RoutedEventArgs e)
        {
            if (record_autoLogin.IsChecked == true && record_paw.IsChecked == false)
            {
                record_paw.IsChecked = true;
            }
        }

        /// <summary>
        /// Starts the encryption-dog login and hides its own button; KeyLogin shows the
        /// account-login button so the user can switch back.
        /// </summary>
        private void Btn_key_login_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            KeyLogin();
            btn_key_login.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Switches back to account login. It first stops the progress loop so that loop can no
        /// longer set DialogResult, then hides the dog panel and swaps the buttons.
        /// </summary>
        private void Btn_account_login_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (tokenSource != null)
            {
                tokenSource.Cancel();
            }
            softdog.Visibility = Visibility.Hidden;
            btn_key_login.Visibility = Visibility.Visible;
            btn_account_login.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Does nothing unless SystemInfo reports dog mode. If the dog check fails, it warns and
        /// leaves the panel shown. Otherwise a background loop advances the progress bar by 1 every
        /// 50 ms on the UI thread; once the bar reaches 100 (about 5 seconds from 0), the loop
        /// cancels itself and sets DialogResult true, which closes the dialog.
        /// </summary>
        private void KeyLogin()
        {
            if (model.SystemInfo.Instance.IsSoftdog)
            {
                btn_account_login.Visibility = Visibility.Visible;
                softdog.Visibility = Visibility.Visible;
                bool result = util.Extensions.CheckEncryptionDog();
                if (!result)
                {
                    log.Info("Please insert encryption dog.");
                    MsgBox.ShowWarning(TryFindResource("login_msg_hiniRes")?.ToString(), false, 3, null);
                    return;
                }

                tokenSource = new CancellationTokenSource();
                pro.Value = 0;
                // The token given to Task.Run only prevents a start, so the loop also polls
                // IsCancellationRequested on each tick to stop after a later Cancel.
                Task.Run(() =>
                {
                    while (true)
                    {
                        if (tokenSource.IsCancellationRequested)
                        {
                            return;
                        }
                        Dispatcher.Invoke(() =>
                        {
                            if (pro.Value >= 100)
                            {
                                tokenSource.Cancel();
                                DialogResult = true;
                            }
                            pro.Value += 1;
                        });
                        Thread.Sleep(50);
                    }
                }, tokenSource.Token);
            }
        }

        /// <summary>
        /// Casts the combo index straight to LanguageEnum, so the combo items must follow enum
        /// order. The choice is persisted and the resource dictionaries are swapped; any failure is
        /// only logged.
        /// </summary>
        private void SelectLanguage()
        {
            try
            {
                model.SystemInfo.Instance.Language = (model.LanguageEnum)combox_selectLanguage.SelectedIndex;
                systemSetting_DAL.SetLanguage(model.SystemInfo.Instance.Language);
                util.SystemCommon.SetLanguageResources(model.SystemInfo.Instance.Language, false);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// True while the pointer is over no interactive control; FrmLogin_MouseLeftButtonDown
        /// drags the window only then. AutoLogin also updates the button text only while it is
        /// true.
        /// </summary>
        bool _move = true;
        /// <summary>
        /// Suppresses SelectLanguage until FrmLogin_Loaded has set the initial selection.
        /// </summary>
        bool _select = true;
        /// <summary>
        /// Enables the login button (blue) as soon as a user name exists and disables it (grey)
        /// when the box is empty. The placeholder tip shows only for an empty box; the password is
        /// not considered here.
        /// </summary>
        private void Text_User_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (text_User.Text.Length > 0)
            {
                txtTip_user.Visibility = Visibility.Hidden;
                login.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(1, 145, 215));
                login.IsEnabled = true;
            }
            else
            {
                txtTip_user.Visibility = Visibility.Visible;
                login.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(162, 164, 165));
                login.IsEnabled = false;
            }
        }
        /// <summary>
        /// Enables login only when both the password and the user name are non-empty, and disables
        /// it whenever the password is emptied.
        /// </summary>
        private void Text_passWord_PasswordChanged(object sender, RoutedEventArgs e)
        {

            if (!string.IsNullOrEmpty(txt_pwd.Password))
            {
                if (text_User.Text.Length > 0)
                {
                    login.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(1, 145, 215));
                    login.IsEnabled = true;
                }
            }
            else
            {

                login.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(162, 164, 165));
                login.IsEnabled = false;
            }
        }

        /// <summary>
        /// Clicking the placeholder tip moves focus into the user name box.
        /// </summary>
        private void TxtTip_user_MouseDown(object sender, MouseButtonEventArgs e)
        {
            text_User.Focus();
        }


        private void Narrow_MouseUp(object sender, MouseButtonEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void Close_MouseLeave(object sender, MouseEventArgs e)
        {
            _move = true;
        }

        private void Close_MouseEnter(object sender, MouseEventArgs e)
        {
            _move = false;
        }

        /// <summary>
        /// While auto-login runs, hovering switches the button text to txt_login2 and leaving
        /// restores txt_login1. Clearing _move here also stops the countdown from overwriting that
        /// text.
        /// </summary>
        private void Login_MouseEnter(object sender, MouseEventArgs e)
        {
            _move = false;
            if (autoLoginStatus)
            {
                login.Content = TryFindResource("txt_login2")?.ToString();
            }
        }

        private void Login_MouseLeave(object sender, MouseEventArgs e)
        {
            _move = true;
            if (autoLoginStatus)
            {
                login.Content = TryFindResource("txt_login1")?.ToString();
            }
        }

        private void FrmLogin_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_move)
            {
                DragMove();
            }
        }


        /// <summary>
        /// Picks the record flagged Finally == 1 as the last user. With Memory == 1 the stored
        /// password is decrypted into the box; with AutoLogin == 1 as well, editing is locked and
        /// AutoLogin runs the full check. Afterwards a SOFTDOG value of "1" starts the dog login,
        /// and the combo is set to the stored language. Only then is _select cleared, so this
        /// initial selection is not saved again.
        /// </summary>
        private void FrmLogin_Loaded(object sender, RoutedEventArgs e)
        {
            var list = user_DAL.QueryAllUser().ToList();
            var lastUser = list.FirstOrDefault(w => w.Finally == 1);
            if (lastUser != null)
            {
                text_User.Text = lastUser?.UserId;
                txt_pwd.Focus();
                if (lastUser.Memory == 1)
                {
                    // Uses the same key and mode as the encryption in Login_Click and Login, so
                    // stored passwords round-trip.
                    var decryptPassword = helper.EncryptHelper.Decrypt3Des(lastUser.Password, System.Security.Cryptography.CipherMode.ECB, "PLACEHOLDER_3DES_KEY_24C", "12345678");
                    txt_pwd.Password = decryptPassword;
                    record_paw.IsChecked = true;
                    // 自动登录：仍走完整的登录校验
                    if (lastUser.AutoLogin == 1)
                    {
                        record_autoLogin.IsChecked = true;
                        AutoSetEditStatus(false);
                        // Must exist before AutoLogin runs, because its countdown polls this
                        // source and Login_Click cancels it.
                        autoLoginTokenSource = new CancellationTokenSource();
                        AutoLogin(lastUser);
                    }
                }
            }
            else
            {
                text_User.Focus();
            }

            var isSoftdog = ConfigurationManager.AppSettings["SOFTDOG"];
            if (isSoftdog.Equals("1"))
            {
                KeyLogin();
            }

            combox_selectLanguage.SelectedIndex = Convert.ToInt32(model.SystemInfo.Instance.Language);

            _select = false;
        }

        /// <summary>
        /// Cancels any dog progress loop first so it cannot set DialogResult after the dialog has
        /// closed with false.
        /// </summary>
        private void Close_MouseUp(object sender, MouseButtonEventArgs e)
        {
            tokenSource?.Cancel();
            DialogResult = false;
        }

        /// <summary>
        /// A click during auto-login cancels the countdown and unlocks editing instead of signing
        /// in. Otherwise the trimmed credentials go through Login off the UI thread. On success the
        /// user id becomes the session user, the password is saved in stored form with both
        /// checkbox flags, and DialogResult true closes the window. Exceptions are logged and leave
        /// the window open.
        /// </summary>
        private async void Login_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (autoLoginStatus)
                {
                    autoLoginTokenSource.Cancel();
                    AutoSetEditStatus(true);
                    login.Content = TryFindResource("txt_login")?.ToString();
                    record_autoLogin.IsChecked = false;
                    return;
                }
                if (string.IsNullOrEmpty(text_User.Text.Trim()))
                {
                    MsgBox.ShowWarning(TryFindResource("login_msg_hintUser")?.ToString(), false, 3, null);
                    text_User.Focus();
                    return;
                }

                var userId = text_User.Text.Trim();
                var paw = txt_pwd.Password.Trim();
                // Task.Run unwraps the Task returned by Login, so the await yields the (success,
                // message) tuple directly.
                var (b, msg) = await Task.Run(() => { return Login(userId, paw); });

                if (!b)
                {
                    MsgBox.ShowWarning(msg, false, 3, null);
                    return;
                }

                backend.Session.Instance.UserId = userId;

                // Runs after every successful login, even with both checkboxes off; the two flags
                // are passed along with the stored-form password.
                user_DAL.SetMemorizePasswords(userId, helper.EncryptHelper.Encrypt3Des(paw, System.Security.Cryptography.CipherMode.ECB, "PLACEHOLDER_3DES_KEY_24C", "12345678"), record_paw.IsChecked.Value, record_autoLogin.IsChecked.Value);

                DialogResult = true;
            }
            catch (Exception ex)
            {
                log.Error("login failed.", ex);
            }
        }

        /// <summary>
        /// Locks (false) or unlocks (true) the credential inputs and both checkboxes while
        /// auto-login is pending.
        /// </summary>
        private void AutoSetEditStatus(bool b)
        {
            text_User.IsEnabled = b;
            txt_pwd.IsEnabled = b;
            record_paw.IsEnabled = b;
            record_autoLogin.IsEnabled = b;
        }

        /// <summary>
        /// True from the start of AutoLogin until its finally block. Login_Click and the hover
        /// handlers use it to treat the login button as a cancel control.
        /// </summary>
        private bool autoLoginStatus = false;

        /// <summary>
        /// Verifies the stored credentials through Login first; on failure it unlocks editing and
        /// warns. On success it sets the session user, then counts down from 2 in steps of 0.1
        /// every 100 ms, and at the end sets DialogResult true unless Login_Click cancelled. The
        /// session user is already set if a cancel happens.
        /// </summary>
        private async void AutoLogin(model.Users user)
        {
            try
            {
                this.autoLoginStatus = true;
                login.Content = TryFindResource("txt_login1")?.ToString();

                var pawStr = helper.EncryptHelper.Decrypt3Des(user.Password, System.Security.Cryptography.CipherMode.ECB, "PLACEHOLDER_3DES_KEY_24C", "12345678");
                var (b, msg) = await Task.Run(() => { return Login(user.UserId, pawStr); });

                if (!b)
                {
                    AutoSetEditStatus(true);
                    MsgBox.ShowWarning(msg, false, 3, null);
                    return;
                }

                backend.Session.Instance.UserId = user.UserId;

                bool isCancel = false;
                // Countdown text; {0} receives the remaining seconds as a decimal, for example 2,
                // 1.9, down to 0.0.
                var loginStr = "登录中({0})";
                await Task.Run(() =>
                {
                    decimal time = 2;
                    while (true)
                    {
                        if (autoLoginTokenSource.IsCancellationRequested)
                        {
                            isCancel = true;
                            return;
                        }

                        Dispatcher.Invoke(() =>
                        {
                            if (_move)
                                this.login.Content = string.Format(loginStr, time);
                        });

                        // The check comes after the display, so 0.0 is shown before the loop ends,
                        // giving 21 updates from 2 to 0.0 over about 2 seconds.
                        if (time <= 0) return;
                        Thread.Sleep(100);
                        time -= 0.1m;
                    }
                });
                if (!isCancel)
                {
                    DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                // Cleared on every exit path, so the hover and click handlers return to normal
                // login behaviour.
                autoLoginStatus = false;
            }
        }

        /// <summary>
        /// Returns (true, message) on success and (false, reason) otherwise. The outer catch turns
        /// any exception into its message, so callers always receive a tuple.
        /// </summary>
        private async Task<(bool, string)> Login(string user, string password)
        {
            var msg = string.Empty;
            try
            {
                // A 24-character key from Str_char encrypts the password for the request and is
                // sent with it in the payload as key. The fixed key is used only for the copy
                // stored locally.
                var key = helper.EncryptHelper.Str_char(24);
                string encryptPasswordToHttp = helper.EncryptHelper.Encrypt3Des(password, System.Security.Cryptography.CipherMode.ECB, key, "12345678");
                string encryptPasswordToDB = helper.EncryptHelper.Encrypt3Des(password, System.Security.Cryptography.CipherMode.ECB, "PLACEHOLDER_3DES_KEY_24C", "12345678");
                LoginResponse report;
                // SOFTDOG selects the branch: "0" for the domestic endpoints, "1" for the overseas
                // en/us chain. Any other value sends nothing, leaving the empty LoginResponse
                // whose errorCode 0 falls to the default case.
                var isOverSeaBussiness = ConfigurationManager.AppSettings["SOFTDOG"];
                try
                {
                    log.Info("Use the network connect to login request.");
                    report = new LoginResponse();
                    if (isOverSeaBussiness.Equals("0"))
                    {
                        log.InfoFormat("This is domestic login business in here");
                        // Phone numbers are posted as phone to platformURL; other ids are posted
                        // as user to dalberaURL.
                        if (RegularUtil.IsHandset(user))
                        {
                            var data = new { phone = user, key, password = encryptPasswordToHttp, loginType = 1 };

                            report = JsonUtil.ToObject<LoginResponse>(helper.HttpClientHelper.HttpPost(URIs.platformURL, JsonUtil.ToJson(data), "application/json"));
                        }
                        else
                        {
                            var data = new { user, key, password = encryptPasswordToHttp, loginType = 1 };
                            report = JsonUtil.ToObject<LoginResponse>(helper.HttpClientHelper.HttpPost(URIs.dalberaURL, JsonUtil.ToJson(data), "application/json"));
                        }
                    }
                    if (isOverSeaBussiness.Equals("1"))
                    {
                        log.InfoFormat("This is oversea login business in here");
                        var data = new { user, key, password = encryptPasswordToHttp, loginType = 1 };
                        bool isAccessible = false;
                        log.DebugFormat("The request user is: {0}", user);
                        // Tries the en servers first: the LDAP endpoint, then, on a null or
                        // non-200 answer, a second endpoint that also takes loginTime. A 200 from
                        // either still needs CheckUserAuthority with "en" to return errorCode 200
                        // and not empty. A null authority reply, another code or an empty result
                        // rejects the login outright without trying us.
                        try
                        {
                            report = JsonUtil.ToObject<LoginResponse>(helper.HttpClientHelper.HttpPost(URIs.enLdapURL, JsonUtil.ToJson(data), "application/json"));
                            if (report != null && report.errorCode == 200)
                            {
                                var session = report.data;
                                var userAuthorityResponse = JsonUtil.ToObject<AuthorityResponse>(helper.HttpClientHelper.CheckUserAuthority(session, "en"));
                                if (userAuthorityResponse == null)
                                {
                                    msg = "Remote server returns error.";
                                    return (false, msg);
                                }
                                else if(userAuthorityResponse != null && userAuthorityResponse.errorCode != 200)
                                {
                                    msg = userAuthorityResponse.errorMsg;
                                    return (false, msg);
                                }
                                else if (userAuthorityResponse != null && userAuthorityResponse.errorCode == 200 && userAuthorityResponse.empty)
                                {
                                    msg = "Current user does not have permission";
                                    return (false, msg);
                                }
                            }
                            else
                            {
                                var data1 = new { user, key, password = encryptPasswordToHttp, loginType = 1, loginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
                                log.DebugFormat("The request user is: {0}", user);
                                var report1 = JsonUtil.ToObject<NoDalberaCountLoginResponse>(helper.HttpClientHelper.HttpPost(URIs.enDalberaLdapURL, JsonUtil.ToJson(data1), "application/json"));
                                if (report1 != null && report1.errorCode == 200)
                                {
                                    // Marks report as successful because the later switch reads
                                    // report, not report1.
                                    report.errorCode = 200;
                                    var session = report1.data.ssoSession;
                                    var userAuthorityResponse = JsonUtil.ToObject<AuthorityResponse>(helper.HttpClientHelper.CheckUserAuthority(session, "en"));
                                    if (userAuthorityResponse == null)
                                    {
                                        msg = "Remote server returns error.";
                                        return (false, msg);
                                    }
                                    else if (userAuthorityResponse != null && userAuthorityResponse.errorCode != 200)
                                    {
                                        msg = userAuthorityResponse.errorMsg;
                                        return (false, msg);
                                    }
                                    else if (userAuthorityResponse != null && userAuthorityResponse.errorCode == 200 && userAuthorityResponse.empty)
                                    {
                                        msg = "Current user does not have permission";
                                        return (false, msg);
                                    }
                                    else
                                    {
                                        isAccessible = false;
                                    }
                                }
                                else
                                {
                                    log.Info("when current user not in en area, need try to login the us area server.");
                                    // Sends the request on to the us servers; an exception
                                    // anywhere in the en chain does the same through the catch
                                    // below.
                                    isAccessible = true;
                                }    
                            }
                        }
                        catch (Exception e)
                        {
                            isAccessible = true;
                            log.WarnFormat("Can not access current url with error {0}", e.Message);
                        }
                        // Runs the same two-step chain against the us servers with authority
                        // region "us". If both us endpoints fail, report keeps the us LDAP answer,
                        // so its errorCode and errorMsg decide the result below.
                        if (isAccessible)
                        {
                            report = JsonUtil.ToObject<LoginResponse>(helper.HttpClientHelper.HttpPost(URIs.usLdapURL, JsonUtil.ToJson(data), "application/json"));
                            if (report != null && report.errorCode == 200)
                            {
                                report.errorCode = 200;
                                var session = report.data;
                                var userAuthorityResponse = JsonUtil.ToObject<AuthorityResponse>(helper.HttpClientHelper.CheckUserAuthority(session, "us"));
                                if (userAuthorityResponse == null)
                                {
                                    msg = "Remote server returns error.";
                                    return (false, msg);
                                }
                                else if (userAuthorityResponse != null && userAuthorityResponse.errorCode != 200)
                                {
                                    msg = userAuthorityResponse.errorMsg;
                                    return (false, msg);
                                }
                                else if (userAuthorityResponse != null && userAuthorityResponse.errorCode == 200 && userAuthorityResponse.empty)
                                {
                                    msg = "Current user does not have permission";
                                    return (false, msg);
                                }
                            }
                            else
                            {
                                var data1 = new { user, key, password = encryptPasswordToHttp, loginType = 1, loginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
                                var report1 = JsonUtil.ToObject<NoDalberaCountLoginResponse>(helper.HttpClientHelper.HttpPost(URIs.usDalberaLdapURL, JsonUtil.ToJson(data1), "application/json"));
                                if (report1 != null && report1.errorCode == 200)
                                {
                                    var session = report1.data.ssoSession;
                                    var userAuthorityResponse = JsonUtil.ToObject<AuthorityResponse>(helper.HttpClientHelper.CheckUserAuthority(session, "us"));
                                    if (userAuthorityResponse == null)
                                    {
                                        msg = "Remote server returns error.";
                                        return (false, msg);
                                    }
                                    else if (userAuthorityResponse != null && userAuthorityResponse.errorCode != 200)
                                    {
                                        msg = userAuthorityResponse.errorMsg;
                                        return (false, msg);
                                    }
                                    else if (userAuthorityResponse != null && userAuthorityResponse.errorCode == 200 && userAuthorityResponse.empty)
                                    {
                                        msg = "Current user does not have permission";
                                        return (false, msg);
                                    }
                                    else
                                    {
                                        isAccessible = false;
                                    }
                                }
                            }
                        }
                    }
                    log.InfoFormat("The request login interface result is: {0}", report?.errorCode);
                    // A 200 from any path counts as success, and the user is saved locally with
                    // the stored-form password that the offline fallback later checks. Save
                    // failures are ignored except one HResult, which shows system_1 and shuts the
                    // application down from the UI thread.
                    switch (report.errorCode)
                    {
                        case 200:
                            {
                                var users = new model.Users();
                                users.UserId = user;
                                users.Password = encryptPasswordToDB;
                                try
                                {
                                    var b = user_DAL.Save(users);
                                }
                                catch (Exception ex)
                                {
                                    if (ex.HResult == -2147477505)
                                    {
                                        Application.Current.Dispatcher.Invoke(() =>
                                        {
                                            MsgBox.ShowError(Application.Current.TryFindResource("system_1")?.ToString(), false, 3, null);
                                            System.Windows.Forms.Application.Exit();
                                            Application.Current.Shutdown();
                                        });
                                    }
                                }
                                return (true, msg);
                            }
                        default:
                            {
                                msg = report.errorMsg;
                                return (false, msg);
                            }
                    }
                }
                catch (Exception ex)
                {
                    // Certificate failures are reported as such and never fall back to the local
                    // database.
                    if (ex.GetBaseException() is AuthenticationException)
                    {
                        msg = "Invalid login digital certificate";
                        return (false, msg);
                    }
                    // Any other failure of the network path, including a null report reaching the
                    // switch, falls back to the local record.
                    log.Info("Use the local databse use information to login request.");
                    log.Debug("The resuest login by network connect failed with error.", ex);
                    // The offline check rejects an unknown user, a password that differs from the
                    // decrypted stored one, and a record whose Date is over 30 days old. For
                    // example, a Date 31 days ago gives TotalDays of about 31 and is refused,
                    // while 29 days passes.
                    var usersFromDB = user_DAL.QueryUser(user);
                    if (usersFromDB == null)
                    {
                        msg = TryFindResource("login_msg_hintUser2")?.ToString();
                        return (false, msg);
                    }
                    var decryptPassword = helper.EncryptHelper.Decrypt3Des(usersFromDB.Password, System.Security.Cryptography.CipherMode.ECB, "PLACEHOLDER_3DES_KEY_24C", "12345678");
                    if (decryptPassword != password)
                    {
                        msg = TryFindResource("login_msg_hiniPaw")?.ToString();
                        return (false, msg);
                    }
                    var timeInterval = new TimeSpan(DateTime.Now.Ticks - usersFromDB.Date.Ticks);
                    if (timeInterval.TotalDays > 30)
                    {
                        msg = TryFindResource("login_msg_hiniTime")?.ToString();
                        return (false, msg);
                    }

                    return (true, msg);
                }
            }
            catch (Exception ex)
            {
                log.Info("Th login request faield with error.", ex);
                msg = ex.Message;
                return (false, msg);
            }

        }
    }

    /// <summary>
    /// Reply of the first-tier login endpoints; errorCode 200 means success, and data carries the
    /// session string passed to CheckUserAuthority.
    /// </summary>
    public class LoginResponse
    {
        public string traceId { get; set; }
        public bool success { get; set; }
        public int errorCode { get; set; }
        public string errorMsg { get; set; }
        public string data { get; set; }
    }

    /// <summary>
    /// Answer of the authority check: errorCode 200 is success, and empty tells that the user holds no permission.
    /// </summary>
    public class AuthorityResponse
    {
        public int errorCode { get; set; }
        public string errorMsg { get; set; }
        public bool empty { get; set; }
    }

    /// <summary>
    /// Reply of the fallback login endpoints; its session sits in data.ssoSession rather than in
    /// data itself.
    /// </summary>
    public class NoDalberaCountLoginResponse
    {
        public string traceId { get; set; }
        public bool success { get; set; }
        public int errorCode { get; set; }
        public string errorMsg { get; set; }
        public string args { get; set; }
        public NoDalberaCountLoginData data { get; set; }
    }
    
    public class NoDalberaCountLoginData
    {
        /// <summary>
        /// 一次性认证标识
        /// </summary>
        public int firstLoginFlagByBackground { get; set; }

        /// <summary>
        /// 认证协议
        /// </summary>
        public int authAgreement {  get; set; }

        /// <summary>
        /// 密码修改提醒
        /// </summary>
        public int passwordModificationReminder { get; set; }

        /// <summary>
        /// 密码有效期
        /// </summary>
        public int passwordValidTimeForDay { get; set; }

        /// <summary>
        /// 登录二次认证
        /// </summary>
        public string loginSecondaryAuthentication { get; set; }

        /// <summary>
        /// Session passed to CheckUserAuthority when a fallback endpoint accepts the login.
        /// </summary>
        public string ssoSession { get; set; }
        public string phone { get; set; }

        public string personalEmail { get; set; }
    }
}
