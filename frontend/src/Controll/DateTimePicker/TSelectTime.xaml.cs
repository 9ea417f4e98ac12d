/*
 * Code-behind for a WPF user control; its constructor only loads the layout defined in the
 * matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace frontend.Controll.DateTimePicker
{
    /// <summary>
    /// TSelectTime.xaml 的交互逻辑
    /// </summary>
    public partial class TSelectTime : UserControl
    {
        public TSelectTime()
        {
            InitializeComponent();
        }
    }
}
