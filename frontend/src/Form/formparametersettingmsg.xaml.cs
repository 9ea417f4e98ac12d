/*
 * Code-behind that only loads the window's XAML-defined content and adds no logic of its own.
 */
using model;
using System.Windows;
using System.Windows.Controls;

namespace frontend.Form
{
    /// <summary>
    /// formparametersettingmsg.xaml 的交互逻辑
    /// </summary>
    public partial class FormParameterSettingMsg : Window
    {
        public FormParameterSettingMsg()
        {
            InitializeComponent();
        }
    }
}
