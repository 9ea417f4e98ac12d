using System.Windows;
using System.Windows.Controls;

namespace frontend.Controll
{
    /// <summary>
    /// Loding_n.xaml 的交互逻辑
    /// </summary>
    public partial class Loding_n : UserControl
    {
        /// <summary>The storyboard kept in this control's resources under the key "story".</summary>
        private System.Windows.Media.Animation.Storyboard story => (System.Windows.Media.Animation.Storyboard)Resources["story"];

        public Loding_n()
        {
            InitializeComponent();
        }
        public void Start()
        {
            story.Begin();
        }

        public void Stop()
        {
            // Unlike Loding.Stop, this only pauses and does not reset the bar opacities.
            story.Pause();
        }
    }
}
