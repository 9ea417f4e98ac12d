/*
 * Combo box for picking a curve line style, with a preview image beside it. Selecting an item
 * loads the bitmap for that index from `imageMap`, and clicking the image opens the drop-down.
 * `SelectIndex` maps a style code to an item index on set, and reads the selected item's `Tag`
 * back as an int on get.
 */
namespace frontend.Form.Monitor
{
  using System;
  using System.Collections.Generic;
  using System.Threading;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Media;

  /// <summary>
  /// CurveLineStyle.xaml 的交互逻辑
  /// </summary>
  public partial class CurveLineStyle : UserControl
  {
    /// <summary>
    /// Keyed by combo box index 0–4. Any other index, including -1 when nothing is selected, throws
    /// `KeyNotFoundException` in the selection handler.
    /// </summary>
    Dictionary<int, System.Drawing.Bitmap> imageMap = new Dictionary<int, System.Drawing.Bitmap>()
    {
            { 0, Properties.Resources.CurveLineStyle0},//-1
            { 1, Properties.Resources.CurveLineStyle1},//67092528
            { 2, Properties.Resources.CurveLineStyle2},//252645135
            { 3, Properties.Resources.CurveLineStyle3},//1431655765
            { 4, Properties.Resources.CurveLineStyle4},//-1
    };
    public int SelectIndex
    {
      set
      {
        int index = 0;
        switch (value)
        {
          // -1 maps to index 4, so item 0 is reached only through the default case for codes not
          // listed here.
          case -1:
            index = 4;
            break;
          case 67092528:
            index = 1;
            break;
          case 252645135:
            index = 2;
            break;
          case 1431655765:
            index = 3;
            break;
          default:
            break;
        }
        combobox_type.SelectedIndex = index;

      }
      get
      {
        // The value returned comes from the item's `Tag` set in markup, not from the switch above,
        // so a round trip relies on those Tags.
        return Convert.ToInt32((combobox_type.SelectedItem as FrameworkElement).Tag);
      }
    }
    public CurveLineStyle()
    {
      InitializeComponent();
      combobox_type.SelectionChanged += (object sender, System.Windows.Controls.SelectionChangedEventArgs e) =>
      {
        img.Source = ImageTransition.BitmapToBitmapSource(imageMap[combobox_type.SelectedIndex]);
      };
      img.MouseUp += (object sender, MouseButtonEventArgs e) =>
      {
        combobox_type.IsDropDownOpen = true;
      };
    }
  }
}
