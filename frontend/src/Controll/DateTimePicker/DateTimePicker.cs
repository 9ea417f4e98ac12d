using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace frontend.Controll.DateTimePicker
{
    /// <summary>
    /// A read-only text box holding DateTimeStr; a click opens TDateTimeView ("yyyy-MM-dd HH:mm:ss") or, with
    /// DateStyle Time, TTimeView in a popup, and their result becomes the new DateTimeStr.
    /// </summary>
    public class DateTimePicker : UserControl
    {
        public static readonly DependencyProperty DateTimeStrProperty = DependencyProperty.Register(
            nameof(DateTimeStr), typeof(string), typeof(DateTimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DateTimePicker)d).text.Text = (string)e.NewValue));

        private readonly TextBox text = new TextBox { IsReadOnly = true, VerticalContentAlignment = VerticalAlignment.Center };
        private readonly Popup popup = new Popup { StaysOpen = false };

        public DateTimePicker()
        {
            popup.PlacementTarget = text;
            var panel = new Grid();
            panel.Children.Add(text);
            panel.Children.Add(popup);
            Content = panel;
            text.PreviewMouseLeftButtonUp += (s, e) => Open();
        }

        public string DateTimeStr
        {
            get { return (string)GetValue(DateTimeStrProperty); }
            set { SetValue(DateTimeStrProperty, value); }
        }

        public DateTimePickerStyleEnum DateStyle { get; set; }

        private void Open()
        {
            if (DateStyle == DateTimePickerStyleEnum.Time)
            {
                popup.Child = new TTimeView(DateTimeStr) { DateTimeOK = Picked };
            }
            else
            {
                popup.Child = new TDateTimeView(DateTimeStr) { DateTimeOK = Picked };
            }
            popup.IsOpen = true;
        }

        private void Picked(string value)
        {
            DateTimeStr = value;
            popup.IsOpen = false;
        }
    }
}
