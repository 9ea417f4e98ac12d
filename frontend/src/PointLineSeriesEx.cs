/*
 * Extends the chart library's point-line series with extra values that travel with the series: a
 * text label, a minimum and maximum, a current value as text and as a number, a unit, a device
 * type, a field string and a Y-axis number. The class only stores these values and never reads or
 * checks them, so nothing enforces MinValue being below MaxValue.
 */
using model;

namespace frontend
{
    public class PointLineSeriesEx : LightningChartLib.WPF.ChartingMVVM.SeriesXY.PointLineSeries
    {
        public string T1
        {
            get { return _t1; }
            set { _t1 = value; }
        }
        private double _minValue;
        private double _maxValue;

        public string ValueString
        {
            get { return _valueString; }
            set { _valueString = value; }
        }
        /// <summary>
        /// The text starts as "--" and ValueNum starts at 0, so until a caller sets both they need
        /// not agree.
        /// </summary>
        private string _valueString = "--";
        private double _valueNum = 0;

        public double ValueNum
        {
            get { return _valueNum; }
            set { _valueNum = value; }
        }
        string _t1 = string.Empty;

        public double MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public double MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        public string Unit { get; set; }

        public DeviceTypeEnum DeviceType { get; set; }

        public string Fields { get; set; }

        public int YAxis { get; set; }

        public PointLineSeriesEx(LightningChartLib.WPF.ChartingMVVM.Views.ViewXY.ViewXY owner, LightningChartLib.WPF.ChartingMVVM.Axes.AxisX axisX, LightningChartLib.WPF.ChartingMVVM.Axes.AxisY axisY)
            : base(owner, axisX, axisY) { }

        public PointLineSeriesEx()
        {

        }
    }
}
