/*
 * A loading overlay with a message, an animated storyboard and an optional cancel button whose
 * clicks go to CancelAction. Start begins the storyboard, and Stop pauses it and sets the twelve
 * elements r01 to r12 to half opacity.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace frontend.Controll
{
    /// <summary>
    /// Loding.xaml 的交互逻辑
    /// </summary>
    public partial class Loding : UserControl
    {
        /// <summary>The storyboard kept in this control's resources under the key "story".</summary>
        private System.Windows.Media.Animation.Storyboard story => (System.Windows.Media.Animation.Storyboard)Resources["story"];

        /// <summary>
        /// Mirrors the button visibility chosen through CancelEnabled.
        /// </summary>
        bool cancelEnabled = false;
        public Action CancelAction;
        public Loding()
        {
            InitializeComponent();
            btn_cancel.Click += (s, e) =>
            {
                // If no handler is assigned, the click does nothing.
                CancelAction?.Invoke();
            };
        }

        public string SetText
        {
            get
            {
                return textValue.Text.ToString();
            }
            set
            {
                textValue.Text = value;
            }
        }

        public bool CancelEnabled
        {
            get
            {
                return cancelEnabled;
            }
            set
            {
                // Uses Collapsed rather than Hidden, so the hidden button takes no layout space.
                if (value)
                {
                    btn_cancel.Visibility = Visibility.Visible;
                }
                else
                {
                    btn_cancel.Visibility = Visibility.Collapsed;
                }
                cancelEnabled = value;
            }
        }

        public void Start()
        {
            // The storyboard is fetched from the control's resources on each call.
            story.Begin();
        }

        public void Stop()
        {
            story.Pause();
            // All twelve elements get the same 0.5 opacity after the pause.
            this.r01.Opacity = 0.5;
            this.r02.Opacity = 0.5;
            this.r03.Opacity = 0.5;
            this.r04.Opacity = 0.5;
            this.r05.Opacity = 0.5;
            this.r06.Opacity = 0.5;
            this.r07.Opacity = 0.5;
            this.r08.Opacity = 0.5;
            this.r09.Opacity = 0.5;
            this.r10.Opacity = 0.5;
            this.r11.Opacity = 0.5;
            this.r12.Opacity = 0.5;
        }
    }
}
