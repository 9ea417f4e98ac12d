/*
 * Shows a notice window that closes when its close element is clicked and can be moved by dragging
 * its title area.
 */
using System.Windows;
using System.Windows.Input;

namespace frontend.Form.Setting
{
    /// <summary>
    /// FormNotify.xaml 的交互逻辑
    /// </summary>
    public partial class FormNotify : Window
    {
        public FormNotify()
        {
            InitializeComponent();

            this.btn_close.MouseLeftButtonUp += Btn_close_MouseLeftButtonUp;
            // 鼠标按住移动窗口
            this.title.PreviewMouseLeftButtonDown +=
                 (object s, MouseButtonEventArgs e) =>
                 {
                     // DragMove needs the left button held down, which holds because it runs from
                     // the left-button-down preview event.
                     this.DragMove();
                 };
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_close_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
