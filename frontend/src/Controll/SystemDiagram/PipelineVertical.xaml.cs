/*
 * Shows flow in a vertical pipe in the same way as the horizontal control. Two endless storyboards
 * slide the dash offset of flow either negative or positive, and Direction chooses which one is
 * begun. Speed sets their ratio and restarts the flow, and Start and Stop switch the background of
 * bord between the SetColor brush and grey.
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
    /// PipelineVertical.xaml 的交互逻辑
    /// </summary>
    public partial class PipelineVertical : UserControl
    {

        private double _speed = 0.5;
        private OrientationEnum? _direction;
        /// <summary>
        /// storyBoard1 is begun when Direction equals 0, and storyBoard2 for any other value or
        /// before Direction is set.
        /// </summary>
        private Storyboard storyBoard1;
        private Storyboard storyBoard2;
        /// <summary>
        /// Kept for Start to restore after Stop; it stays null until SetColor is set, so a Start
        /// before then clears the background.
        /// </summary>
        private SolidColorBrush bordBackground;
        // On/off
        private SolidColorBrush offColor = new SolidColorBrush(Color.FromRgb(184, 184, 184));

        public PipelineVertical()
        {
            InitializeComponent();

            DoubleAnimation animation = new DoubleAnimation();

            this.storyBoard1 = new Storyboard();
            this.storyBoard1.RepeatBehavior = RepeatBehavior.Forever;
            this.storyBoard1.SpeedRatio = 0.5;
            //流動動畫
            animation.From = 0;
            // The dash offset moves from 0 to -30 over 2 s; at ratio 0.5 each cycle lasts 4 s, and
            // a Speed of 2 makes it 1 s.
            animation.To = -30;
            animation.Duration = new Duration(TimeSpan.FromSeconds(2));
            Storyboard.SetTargetName(animation, "flow");
            Storyboard.SetTargetProperty(animation, new PropertyPath(Line.StrokeDashOffsetProperty));
            this.storyBoard1.Children.Add(animation);

            //流動動畫 反向
            var animation2 = new DoubleAnimation();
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

            bord.Background = this.bordBackground;
            BeginFlow();

        }

        private void BeginFlow()
        {
            // A stored Speed of 0 or less keeps both boards idle.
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
            // Both boards are stopped because either may be running; the flow target matches the
            // containing object used when they were begun.
            storyBoard1.Stop(this.flow);
            storyBoard2.Stop(this.flow);


        }

        public CornerRadius CornerRadius { set => bord.CornerRadius = value; }

        public double Speed
        {
            get => _speed;
            set
            {
                if (value >= 9)
                {
                    // Caps the ratio, so 20 becomes 9.
                    value = 9;
                }

                // Stopping before the value is stored means a Speed of 0 or below leaves the flow
                // halted.
                storyBoard1.Stop(this.flow);
                storyBoard2.Stop(this.flow);
                _speed = value;
                if (value <= 0)
                {
                    return;
                }
                storyBoard1.SpeedRatio = _speed = value;
                storyBoard2.SpeedRatio = _speed = value;

                // Begun with the controllable flag, so Stop(this.flow) in Stop halts the
                // boards after a speed change.
                BeginFlow();

            }
        }

        public Brush SetColor
        {
            get => bord.Background;
            set
            {
                // The cast throws InvalidCastException for any Brush that is not a
                // SolidColorBrush.
                this.bordBackground = (SolidColorBrush)value;
                bord.Background = this.bordBackground;

            }
        }
        public OrientationEnum Direction
        {
            set
            {
                // Starts the chosen board at once, so Start is not needed for the flow to move,
                // though bord keeps its current background.
                _direction = value;
                BeginFlow();
            }
        }

    }
}
