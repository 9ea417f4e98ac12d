/*
 * Code-behind for the modal message window. Callers set the icon, the button set and the text
 * before ShowDialog. When auto-cancel is on, a timer closes the window after the given seconds. A
 * background task runs the countdown on the visible buttons once a second, and it reads and writes
 * the controls through the Dispatcher. The public result field is what a Yes/No caller reads after
 * the dialog returns.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using backend.Properties;

namespace frontend
{
    /// <summary>
    /// FormMsgBox.xaml 的交互逻辑
    /// </summary>
    public partial class FormMsgBox : Window
    {
        /// <summary>
        /// Set through SetCallback and run at most once, from the OK click.
        /// </summary>
        Action closeCallBack;
        /// <summary>
        /// Stays false unless Yes is clicked or the timeout picks Yes.
        /// </summary>
        public bool result = false;

        /// <summary>
        /// Only created when auto-cancel is on. A field, so the Elapsed handler can dispose it.
        /// </summary>
        System.Timers.Timer timer;
        /// <summary>
        /// Stops the countdown loop, whether the window closes by timeout or by OK.
        /// </summary>
        CancellationTokenSource cancellationTokenSource;

        /// <summary>
        /// autoTime:自动关闭
        /// </summary>
        public FormMsgBox(bool isAutoCancel, int time = 3, bool DefaultOffYes = true)
        {
            InitializeComponent();

            if (isAutoCancel)
            {
                // 创建并启动定时器
                timer = new System.Timers.Timer(time * 1000);
                // Elapsed fires on a thread-pool thread, so all work on the window is marshalled
                // to the UI thread.
                timer.Elapsed += (s, e) =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // 处理定时器事件
                        if (YesButton.Visibility == Visibility.Visible)
                        {
                            // With Yes/No shown, the timeout answers Yes when DefaultOffYes is set
                            // and No otherwise. With only OK shown, result is left as it is.
                            if (DefaultOffYes)
                                result = true;
                            else result = false;
                        }
                        cancellationTokenSource?.Cancel();
                        timer?.Dispose();
                        this.Close();
                    }));
                };
                // Fires once after time seconds; for example, time = 3 closes the window after
                // 3000 ms.
                timer.Enabled = true;


                cancellationTokenSource = new CancellationTokenSource();

                // The countdown is a separate task, because Thread.Sleep would block the UI
                // thread.
                Task.Run(() =>
                {
                    while (true)
                    {
                        if (cancellationTokenSource.IsCancellationRequested)
                        {
                            break;
                        }

                        bool yesVisible = false;
                        bool okVisible = false;
                        // The visibility is read again on each pass, so button changes made by
                        // SetVisibility after construction are picked up.
                        this.Dispatcher.Invoke(() =>
                        {
                            yesVisible = YesButton.Visibility == Visibility.Visible;
                            okVisible = OKButton.Visibility == Visibility.Visible;
                        });

                        if (yesVisible)
                        {
                            // The count goes on the button the timeout will choose: YES when
                            // DefaultOffYes is set, NO otherwise.
                            if (DefaultOffYes)
                                this.Dispatcher.Invoke(
                                     () =>
                                     {
                                         YesButton.Content = string.Format("YES({0})", time);
                                     });
                            else
                                this.Dispatcher.Invoke(() =>
                                {
                                    NoButton.Content = string.Format("NO({0})", time);
                                });
                        }
                        if (okVisible)
                        {
                            this.Dispatcher.Invoke(
                                 () =>
                                 {
                                     OKButton.Content = string.Format("OK({0})", time);
                                 });
                        }
                        // With time = 3, the labels read (3), (2), (1), and the timer closes the
                        // window at about the moment (0) would show.
                        time--;
                        Thread.Sleep(1000);
                    }

                }, cancellationTokenSource.Token);
            }

            // Yes only records the answer here.
            YesButton.Click += YesButton_Click;
        }


        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            result = true;
        }

        public void SetCallback(Action callback)
        {
            closeCallBack = callback;
        }

        /// <summary>
        /// message and notify share the info icon. Any other MsgType leaves the image unchanged.
        /// </summary>
        public void SetImage(MsgType curType)
        {
            if (curType == MsgType.message)
            {
                MsgImage.Source = ImageTransition.BitmapToBitmapSource(backend.Properties.Resources.popup_icon_info);
            }
            else if (curType == MsgType.notify)
            {
                MsgImage.Source = ImageTransition.BitmapToBitmapSource(backend.Properties.Resources.popup_icon_info);
            }
            else if (curType == MsgType.warning)
            {
                MsgImage.Source = ImageTransition.BitmapToBitmapSource(backend.Properties.Resources.popup_icon_warn);
            }
            else if (curType == MsgType.error)
            {
                MsgImage.Source = ImageTransition.BitmapToBitmapSource(backend.Properties.Resources.popup_icon_error);
            }
        }

        /// <summary>
        /// true shows only OK, for plain messages. false shows Yes and No, for questions.
        /// </summary>
        public void SetVisibility(bool visible)
        {
            if (visible)
            {
                OKButton.Visibility = Visibility.Visible;
                YesButton.Visibility = Visibility.Collapsed;
                NoButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                OKButton.Visibility = Visibility.Collapsed;
                YesButton.Visibility = Visibility.Visible;
                NoButton.Visibility = Visibility.Visible;
            }
        }


        /// <summary>
        /// Cancels the countdown before closing. The callback is cleared after it runs, so a second
        /// click cannot run it again.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            cancellationTokenSource?.Cancel();
            this.Close();
            if (closeCallBack != null)
            {
                closeCallBack();
                closeCallBack = null;
            }
        }

        /// <summary>
        /// Enter closes without touching result, so a Yes/No dialog closed this way returns
        /// whatever result already holds.
        /// </summary>
        private void key_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.Close();
            }
        }
    }
}
