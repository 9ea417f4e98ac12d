using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace frontend.Controll.SystemDiagram
{
    /// <summary>
    /// One parameter value on a system diagram. The box is named after the parameter's field; the diagram sets
    /// MaxValue and MinValue from the parameter table, and a Value outside that range is shown in red.
    /// </summary>
    public class InfoBox : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(double), typeof(InfoBox), new PropertyMetadata(0.0, (d, e) => ((InfoBox)d).Show()));

        private readonly TextBlock text = new TextBlock { Padding = new Thickness(2, 0, 2, 0) };
        private double maxValue = double.MaxValue;
        private double minValue = double.MinValue;

        public InfoBox()
        {
            Content = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Background = Brushes.White, Child = text };
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
            Show();
        }

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public double MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; Show(); }
        }

        public double MinValue
        {
            get { return minValue; }
            set { minValue = value; Show(); }
        }

        private void Show()
        {
            text.Text = Value.ToString();
            text.Foreground = Value > MaxValue || Value < MinValue ? Brushes.Red : Brushes.Black;
        }
    }
}
