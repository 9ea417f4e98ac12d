/*
 * Builds WPF brushes from "R,G,B" strings, with the three parts parsed in base 16 or base 10.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace util
{
    public class ColorConversion
    {
        /// <summary>
        /// 16进制转换成RGB颜色
        /// </summary>
        /// <param name="strHxColor">16进制颜色编码</param>
        /// <returns>RGB颜色</returns>
        public static SolidColorBrush ColorHx16toRGB(string strHxColor)
        {
            // Example: "FF,80,00" gives RGB 255,128,0. Fewer than three parts, or a part outside
            // 0–255, throws. Any part after the third is ignored.
            string[] ColorArr = strHxColor.Split(',');
            SolidColorBrush mySolidColorBrush = new SolidColorBrush(
                Color.FromRgb(System.Convert.ToByte(ColorArr[0], 16), System.Convert.ToByte(ColorArr[1], 16), System.Convert.ToByte(ColorArr[2], 16)));
            return mySolidColorBrush;
        }

        public static SolidColorBrush ColorHx10toRGB(string strHxColor)
        {
            // Same as the base-16 version, but decimal. Example: "255,128,0" gives RGB 255,128,0.
            string[] ColorArr = strHxColor.Split(',');
            SolidColorBrush mySolidColorBrush = new SolidColorBrush(
                Color.FromRgb(System.Convert.ToByte(ColorArr[0], 10), System.Convert.ToByte(ColorArr[1], 10), System.Convert.ToByte(ColorArr[2], 10)));
            return mySolidColorBrush;
        }
    }
}
