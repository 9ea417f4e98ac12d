/*
 * Lets the user pick a colour in two ways: by dragging two thumbs, one for hue and one over a
 * saturation/brightness square, or by typing RGBA or hex values. The fields H, S and B hold the
 * current HSB state, which the thumb handlers turn into a brush through HsbaColor. R, G, _B and A
 * hold the last accepted typed channel values. Every path ends by setting SelectColor, which
 * raises PropertyChanged so bindings see the new brush, and the thumb paths also rewrite all text
 * boxes through ColorChange. Opening the popup from the button reads the button's brush and moves
 * both thumbs to match it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Color = System.Windows.Media.Color;

namespace frontend.Controll
{
    /// <summary>
    /// ColorPicker.xaml 的交互逻辑
    /// </summary>
    public partial class ColorPicker : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        public ColorPicker()
        {
            InitializeComponent();
        }

        #region 属性


        double H = 0;  // 色角 0-360
        double S = 1;  // 饱和度 0-1
        double B = 1;  // 亮度 0-1

        /// <summary>
        /// 出去的反馈颜色
        /// </summary>
        SolidColorBrush _SelectColor = Brushes.Transparent;

        //RGBA值
        int R = 255;
        int G = 255;
        int _B = 255;
        int A = 255;

        /// <summary>
        /// 色相滑块变位置的时候
        /// </summary>
        /// <param name="xpercent">x位置比例</param>
        /// <param name="ypercent">y位置比例 0在上方</param>
        private void ThumbPro_ValueChanged(double xpercent, double ypercent)
        {
            // The hue thumb's vertical fraction maps linearly to 0–360 degrees, e.g. ypercent 0.25
            // gives H = 90.
            H = 360 * ypercent;

            //滑块选择的颜色桌布颜色值存放HSBAColor
            HsbaColor hsbaColor = new HsbaColor(H, 1, 1, 1);
            //将饱和度的背景颜色改为滑块颜色
            viewSelectColor.Fill = hsbaColor.SolidColorBrush;


            //饱和度亮度的值变化
            hsbaColor = new HsbaColor(H, S, B, 1);
            //拿到选择的颜色
            SelectColor = hsbaColor.SolidColorBrush;

            //将转的值输出
            ColorChange(hsbaColor.RgbaColor);
        }

        /// <summary>
        /// 饱和度块数据变化的时候
        /// </summary>
        private void ThumbPro_ValueChanged_1(double xpercent, double ypercent)
        {
            // x runs left to right as saturation, while y runs top to bottom, so brightness is
            // inverted: a thumb at (0.5, 0.2) gives S = 0.5 and B = 0.8.
            S = xpercent;
            B = 1 - ypercent;

            //饱和度亮度的值变化
            HsbaColor hsbaColor = new HsbaColor(H, S, B, 1);
            //拿到选择的颜色
            SelectColor = hsbaColor.SolidColorBrush;

            //将转的值输出
            ColorChange(hsbaColor.RgbaColor);
        }

        public SolidColorBrush SelectColor
        {
            get
            {
                return _SelectColor;
            }
            set
            {
                _SelectColor = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("SelectColor"));
            }
        }

        #endregion

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #region  文本框失去焦点修改参数
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            string text = textBox.Text;
            int i;

            //判断RGB是否符合数值
            if (int.TryParse(TextR.Text, out i))
            {
                // Each channel is checked in turn. The first one that is not an integer or falls
                // outside 0–255 is put back to its last accepted value, and nothing is applied;
                // e.g. "300" typed in R becomes "255" while R still holds its start value.
                if (!(i <= 255 & i >= 0))
                {
                    TextR.Text = R.ToString();
                    return;
                }
            }
            else
            {
                TextR.Text = R.ToString();
                return;
            }

            if (int.TryParse(TextG.Text, out i))
            {
                if (!(i <= 255 & i >= 0))
                {
                    TextG.Text = G.ToString();
                    return;
                }
            }
            else
            {
                TextG.Text = G.ToString();
                return;
            }


            if (int.TryParse(TextB.Text, out i))
            {
                if (!(i <= 255 & i >= 0))
                {
                    TextB.Text = _B.ToString();
                    return;
                }
            }
            else
            {
                TextB.Text = _B.ToString();
                return;
            }


            if (int.TryParse(TextA.Text, out i))
            {
                if (!(i <= 255 & i >= 0))
                {
                    TextA.Text = A.ToString();
                    return;
                }
            }
            else
            {
                TextA.Text = A.ToString();
                return;
            }


            // Only reached when all four boxes passed the checks, so these Parse calls cannot
            // fail; the hex box is then rewritten to match.
            R = int.Parse(TextR.Text);
            G = int.Parse(TextG.Text);
            _B = int.Parse(TextB.Text);
            A = int.Parse(TextA.Text);

            //计算RGB变颜色
            RgbaColor rgbaColor = new RgbaColor(R, G, _B, A);
            SelectColor = rgbaColor.SolidColorBrush;
            TextHex.Text = rgbaColor.HexString;
        }

        /// <summary>
        /// EX值失去焦点
        /// </summary>
        private void HexTextLostFocus(object sender, RoutedEventArgs e)
        {
            RgbaColor rgbaColor = new RgbaColor(TextHex.Text);
            SelectColor = rgbaColor.SolidColorBrush;

            // The RGBA boxes are refilled from whatever RgbaColor read from the hex text, keeping
            // both views in step.
            TextR.Text = rgbaColor.R.ToString();
            TextG.Text = rgbaColor.G.ToString();
            TextB.Text = rgbaColor.B.ToString();
            TextA.Text = rgbaColor.A.ToString();
        }

        private void ColorChange(RgbaColor Hcolor)
        {
            TextR.Text = Hcolor.R.ToString();
            TextG.Text = Hcolor.G.ToString();
            TextB.Text = Hcolor.B.ToString();
            TextA.Text = Hcolor.A.ToString();
            TextHex.Text = Hcolor.HexString;
        }


        #endregion

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            pop.IsOpen = true;
            // SelectColor is seeded from the button's own background, so the popup starts from the
            // colour already shown.
            SelectColor = (btn.Background as SolidColorBrush);
            RgbaColor rgbaColor = new RgbaColor(SelectColor);
            ColorChange(rgbaColor);

            // Inverts the thumb mappings: S becomes x, 1 − B becomes y, and H/360 places the hue
            // thumb, e.g. H = 180 gives 0.5.
            double xproint = rgbaColor.HsbaColor.S;
            double yproint = 1 - rgbaColor.HsbaColor.B;
            double hproint = rgbaColor.HsbaColor.H / 360;

            thumbH.SetTopLeftByPercent(1, hproint);
            thumbSB.SetTopLeftByPercent(xproint, yproint);
        }
    }
}
