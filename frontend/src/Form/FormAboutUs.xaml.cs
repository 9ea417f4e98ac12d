/*
 * About window: clicking the close button closes it, and the version label shows a localized title
 * followed by the product version.
 */
using System.Windows;

namespace frontend.Form
{    
    public partial class FormAboutUs : Window
    {    
        public FormAboutUs()
        {
            InitializeComponent();
            this.btn_close.MouseUp += (s, e) => {
                this.Close();
            };
            this.versions.Content = string.Format("{0} {1}", this.TryFindResource("about_text_title2"), System.Windows.Forms.Application.ProductVersion);
        }
    }
}
