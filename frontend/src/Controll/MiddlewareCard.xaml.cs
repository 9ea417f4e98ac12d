/*
 * User control showing a numbered address; setting Address stores the value and rewrites the
 * txt_address label at once.
 */
using System.Windows;
using System.Windows.Controls;

namespace frontend.Controll
{
    /// <summary>
    /// MiddlewareCard.xaml 的交互逻辑
    /// </summary>
    public partial class MiddlewareCard : UserControl
    {
        private int address = -1;

        public MiddlewareCard()
        {
            InitializeComponent();
        }


        public int Address {
            get { return address; }
            set
            {
                this.address = value;
                // The label is the "address" resource, a hyphen, then the number, so 5 gives
                // "<label>-5"; a missing resource leaves the prefix empty.
                txt_address.Text = string.Format("{0}-{1}", this.TryFindResource("address")?.ToString(), value);
            }
        }

    }
}
