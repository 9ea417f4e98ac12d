/*
 * Shows flow in a straight pipe by sliding the dash offset of the element named flow with one of
 * two endless storyboards, one moving the dashes toward negative offsets and one toward positive.
 * Direction picks the board, and Speed sets both boards' ratio and restarts the flow. Start and
 * Stop switch the background of bord between the colour given through SetColor and a fixed grey
 * while beginning or halting the flow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using model;

namespace frontend.Controll.SystemDiagram
{
    /// <summary>
    /// PipelineHorizontal.xaml 的交互逻辑
    /// </summary>
    public partial class PipelineHorizontal : UserControl
    {

        private double _speed =0.5;
        private OrientationEnum? _direction;
        /// <summary>
        /// storyBoard1 runs when Direction equals 0 and storyBoard2 otherwise; both animate the
        /// same property of flow.
        /// </summary>
        private Storyboard storyBoard1;
        private Storyboard storyBoard2;
        /// <summary>
        /// Remembered so Start can restore the colour after Stop has greyed bord; it stays null
        /// until SetColor is set.
        /// </summary>
        private SolidColorBrush bordBackground;
        // On/off
        private SolidColorBrush offColor = new SolidColorBrush(Color.FromRgb(184, 184, 184));

        public PipelineHorizontal()
        {
            InitializeComponent();


            DoubleAnimation animation = new DoubleAnimation();

            this.storyBoard1 = new Storyboard();
            this.storyBoard1.RepeatBehavior = RepeatBehavior.Forever;
            // A 2 s animation at ratio 0.5 takes 4 s for each 30-unit shift.
            this.storyBoard1.SpeedRatio = 0.5;
            //流動動畫
            animation.From = 0;
            animation.To = -30;
            animation.Duration = new Duration(TimeSpan.FromSeconds(2));
            Storyboard.SetTargetName(animation, "flow");
            Storyboard.SetTargetProperty(animation, new PropertyPath(Line.StrokeDashOffsetProperty));
            this.storyBoard1.Children.Add(animation);

            //流動動畫 反向
            DoubleAnimation animation2 = new DoubleAnimation();

            this.storyBoard2 = new Storyboard();
            this.storyBoard2.RepeatBehavior = RepeatBehavior.Forever;
            this.storyBoard2.SpeedRatio = 0.5;

            animation2.Duration = new Duration(TimeSpan.FromSeconds(2));
            animation2.To = 30;
            animation2.From = 0;
            Storyboard.SetTargetName(animation2, "flow");
            Storyboard.SetTargetProperty(animation2, new PropertyPath(Line.StrokeDashOffsetProperty));

            this.storyBoard2.Children.Add(animation2);


        }

        /// <summary>
        /// Only the board for the last set Direction is begun; storyBoard2 until a Direction is set.
        /// </summary>
        public void Start()
        {

            // If SetColor was never set, this puts null into the background.
            bord.Background = this.bordBackground;
            BeginFlow();

        }

        private void BeginFlow()
        {
            // A speed of 0 or below means halted, so neither board is begun until a positive Speed
            // is set.
            if (_speed <= 0)
            {
                return;
            }
            if (_direction == 0)
            {
                storyBoard1.Begin(this.flow, true);
            }
            else
            {
                storyBoard2.Begin(this.flow, true);
            }
        }

        public void Stop()
        {
            bord.Background = this.offColor;
            // Both boards are stopped, whichever was running, with flow as the containing object,
            // matching how BeginFlow began them.
            storyBoard1.Stop(this.flow);
            storyBoard2.Stop(this.flow);


        }

        public CornerRadius CornerRadius { set => bord.CornerRadius = value; }

        public double Speed
        {
            get => _speed;
            set
            {
                // The ratio is capped at 9; a value of 0 or below halts the flow.
                if (value >= 9)
                {
                    // For example, setting 12 stores 9, so the boards run at nine times normal.
                    value = 9;
                }
                if (value <= 0)
                {
                    _speed = value;
                    storyBoard1.Stop(this.flow);
                    storyBoard2.Stop(this.flow);
                    return;
                }

                // Restarting applies the new ratio at once; like Start, only the board for the set
                // Direction begins.
                storyBoard1.Stop();
                storyBoard2.Stop();
                storyBoard1.SpeedRatio = _speed = value;
                storyBoard2.SpeedRatio = _speed = value;

                BeginFlow();

            }
        }

        public Brush SetColor
        {
            get => bord.Background;
            set
            {
                // Only a SolidColorBrush is accepted; any other Brush makes the cast throw
                // InvalidCastException.
                this.bordBackground = (SolidColorBrush)value;
                bord.Background = this.bordBackground;

            }
        }
        public OrientationEnum Direction
        {
            set
            {
                // Begins the matching board straight away, even if Start has not been called.
                _direction = value;
                BeginFlow();
            }
        }
    }
}
