/*
 * Dialog for editing a curve line's color, line style index and, for type 2 only, a Y-axis area;
 * each property reads and writes its control directly. The caller sets the properties, shows the
 * dialog, then reads them back if OK was pressed.
 */
using frontend.Controll;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using util;

namespace frontend.Form.Monitor
{
    /// <summary>
    /// FormParameterCurveLineStyle.xaml 的交互逻辑
    /// </summary>
    public partial class FormParameterCurveLineStyle : Window
    {
        public SolidColorBrush solidColorBrush { get { return textColor.SelectColor; } set { textColor.SelectColor = value; } }
        public int LineSytle { get { return lineStyle.SelectIndex; } set { lineStyle.SelectIndex = value; } }
        public int YAxisArea { get { return this.yAxis.Text.ToInt(); } set { this.yAxis.Text = value.ToString(); } }

        private List<LineObjectEntity> lineEntity = new List<LineObjectEntity>();

        public FormParameterCurveLineStyle(int type)
        {
            InitializeComponent();
            // Types other than 2 hide the Y-axis label and box and shrink the window to 200 high.
            if (type != 2)
            {
                this.label_yAxis.Visibility = Visibility.Hidden;
                this.yAxis.Visibility = Visibility.Hidden;
                this.Height = 200;
            }

            this.button_cancel.Click += (s, e) => Close();
            this.button_ok.Click += (s, e) =>
            {
                // Cancel closes without this, so ShowDialog returns false and the caller can tell
                // the two apart.
                DialogResult = true;
                Close();
            };
        }

    }

    public class LineObjectEntity
    {
        public string Name { get; set; }
        public int Index { get; set; }
        public int YAxis { get; set; }
    }
}
