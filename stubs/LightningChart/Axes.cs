// Plain stand-in for the commercial LightningChart WPF chart control (not served here): the axes and their layout,
// with only the members FormParameterCurve uses. Ranges, tags and settings are kept; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using LightningChartLib.WPF.ChartingMVVM.Titles;

namespace LightningChartLib.WPF.ChartingMVVM.Axes
{
    public abstract class AxisBase
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 10;
        public bool AutoFormatLabels { get; set; }
        public GridOptions MajorGrid { get; } = new GridOptions();
        public GridOptions MinorGrid { get; } = new GridOptions();
        public object Tag { get; set; }

        public void SetRange(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }
    }

    public class AxisX : AxisBase
    {
        private static readonly DateTime Origin = DateTime.MinValue;
        private double scrollPosition;

        public AxisTitle Title { get; } = new AxisTitle();
        public AxisValueType ValueType { get; set; }
        public double LabelsAngle { get; set; }
        public string LabelsTimeFormat { get; set; }
        public double MajorDiv { get; set; }
        public XAxisScrollMode ScrollMode { get; set; }

        /// <summary>The newest X value; while scrolling, the range moves along so that it ends there.</summary>
        public double ScrollPosition
        {
            get { return scrollPosition; }
            set
            {
                scrollPosition = value;
                if (ScrollMode == XAxisScrollMode.Scrolling && value > Maximum)
                {
                    SetRange(value - (Maximum - Minimum), value);
                }
            }
        }

        /// <summary>A time on a DateTime axis is its count of seconds.</summary>
        public double DateTimeToAxisValue(DateTime time) => (time - Origin).TotalSeconds;

        public string TimeString(double value, string format) => Origin.AddSeconds(value).ToString(format);
    }

    public class AxisY : AxisBase
    {
        private readonly Views.ViewXY.ViewXY owner;

        public AxisY() { }

        public AxisY(Views.ViewXY.ViewXY owner) { this.owner = owner; }

        public AxisYTitle Title { get; } = new AxisYTitle();
        public AxisUnits Units { get; } = new AxisUnits();
        public bool AutoDivSpacing { get; set; }
        public double AutoDivSeparationPercent { get; set; }
        public int SegmentIndex { get; set; }

        public event MouseEventHandler MouseDoubleClick;

        /// <summary>
        /// The axis value at a vertical coordinate of the owner view's graph area (top = Maximum, bottom = Minimum).
        /// Without an owner view of known size the value is Minimum and the result false.
        /// </summary>
        public bool CoordToValue(float coord, out double value, bool useDIP)
        {
            Rect area = owner?.GetMarginsRect(useDIP) ?? Rect.Empty;
            if (area.IsEmpty || area.Height <= 0)
            {
                value = Minimum;
                return false;
            }
            value = Maximum - (coord - area.Top) / area.Height * (Maximum - Minimum);
            return true;
        }
    }

    public class AxisUnits
    {
        public bool Visible { get; set; } = true;
    }

    public class AxisXCollection : List<AxisX> { }

    public class AxisYCollection : List<AxisY> { }

    /// <summary>How the Y axes share the graph height; in segmented layout each segment takes Height percent.</summary>
    public class AxisLayout
    {
        public YAxesLayout YAxesLayout { get; set; }
        public List<YAxisSegment> Segments { get; } = new List<YAxisSegment>();
    }

    public class YAxisSegment
    {
        public YAxisSegment(AxisLayout owner) { Owner = owner; }

        public AxisLayout Owner { get; }
        public double Height { get; set; } = 1;
    }

    public enum AxisValueType { Number, DateTime }
    public enum XAxisScrollMode { None, Scrolling }
    public enum YAxesLayout { Layered, Segmented, Stacked }
}
