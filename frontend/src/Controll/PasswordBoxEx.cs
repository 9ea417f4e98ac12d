using System.Windows;
using System.Windows.Controls;

namespace frontend.Controll
{
    /// <summary>
    /// A password box as a user control: Password, Focus and PasswordChanged pass through to the inner PasswordBox.
    /// </summary>
    public class PasswordBoxEx : UserControl
    {
        private readonly PasswordBox box = new PasswordBox { VerticalContentAlignment = VerticalAlignment.Center };

        public PasswordBoxEx()
        {
            Content = box;
            box.PasswordChanged += (s, e) => PasswordChanged?.Invoke(this, e);
        }

        public string Password
        {
            get { return box.Password; }
            set { box.Password = value; }
        }

        public event RoutedEventHandler PasswordChanged;

        public new bool Focus() => box.Focus();
    }
}
