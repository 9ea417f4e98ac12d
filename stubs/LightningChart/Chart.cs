// Plain stand-in for the commercial LightningChart WPF chart control, which is not served here. It holds only the
// types and members that FormParameterCurve and PointLineSeriesEx use, keeps the data the code puts in and reads back,
// and draws nothing.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LightningChartLib.WPF.ChartingMVVM.Titles;

namespace LightningChartLib.WPF.ChartingMVVM
{
    /// <summary>The chart control: one XY view, a title, background and render options. It renders nothing.</summary>
    public class LightningChart : Control
    {
        public static readonly DependencyProperty ViewXYProperty = DependencyProperty.Register(
            nameof(ViewXY), typeof(Views.ViewXY.ViewXY), typeof(LightningChart),
            new PropertyMetadata(null, (d, e) => { if (e.NewValue is Views.ViewXY.ViewXY v) v.Chart = (LightningChart)d; }));

        private int updateLevel;

        public LightningChart()
        {
            ViewXY = new Views.ViewXY.ViewXY();
        }

        /// <summary>A dependency property, so that the bindings set on the view in XAML see this control's DataContext.</summary>
        public Views.ViewXY.ViewXY ViewXY
        {
            get { return (Views.ViewXY.ViewXY)GetValue(ViewXYProperty); }
            set { SetValue(ViewXYProperty, value); }
        }

        public TitleBase Title { get; } = new TitleBase();
        public Fill ChartBackground { get; } = new Fill();
        public ChartRenderOptions ChartRenderOptions { get; } = new ChartRenderOptions();

        /// <summary>True between BeginUpdate and the matching EndUpdate.</summary>
        public bool IsUpdating => updateLevel > 0;

        public void BeginUpdate() { updateLevel++; }

        public void EndUpdate() { if (updateLevel > 0) updateLevel--; }
    }

    public class ChartRenderOptions
    {
        public RendererDeviceType DeviceType { get; set; }
        public LineAntiAliasingType LineAAType2D { get; set; }
    }

    /// <summary>A fill: colour, second colour of a gradient, gradient kind and style.</summary>
    public class Fill
    {
        public Color Color { get; set; }
        public Color GradientColor { get; set; }
        public GradientFill GradientFill { get; set; }
        public RectFillStyle Style { get; set; }
    }

    public class LineStyle
    {
        public Color Color { get; set; } = Colors.White;
        public LinePattern Pattern { get; set; } = LinePattern.Solid;
    }

    public class GridOptions
    {
        public bool Visible { get; set; } = true;
        public LinePattern Pattern { get; set; } = LinePattern.Solid;
        public Color Color { get; set; } = Colors.Gray;
    }

    public class WpfFont
    {
        public WpfFont(string family, double size, bool bold, bool italic)
        {
            Family = family;
            Size = size;
            Bold = bold;
            Italic = italic;
        }

        public string Family { get; }
        public double Size { get; }
        public bool Bold { get; }
        public bool Italic { get; }
    }

    public struct PointIntXY
    {
        public PointIntXY(int x, int y) { X = x; Y = y; }
        public int X;
        public int Y;
    }

    /// <summary>A point given in doubles; a class, so that its X and Y can be set through a property.</summary>
    public class PointDoubleXY
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class TextStyle
    {
        public WpfFont Font { get; set; }
        public Color Color { get; set; }
    }

    public static class ChartTools
    {
        /// <summary>The colour that lies <paramref name="percent"/> % of the way from <paramref name="from"/> to <paramref name="to"/>.</summary>
        public static Color CalcGradient(Color from, Color to, double percent)
        {
            double f = Math.Max(0, Math.Min(100, percent)) / 100.0;
            byte Mix(byte a, byte b) => (byte)Math.Round(a + (b - a) * f);
            return Color.FromArgb(Mix(from.A, to.A), Mix(from.R, to.R), Mix(from.G, to.G), Mix(from.B, to.B));
        }
    }

    public static class DefaultColors
    {
        /// <summary>Light series colours that stand out on a black background.</summary>
        public static readonly Color[] SeriesForBlackBackgroundWpf =
        {
            Colors.Yellow, Colors.Cyan, Colors.Lime, Colors.Orange, Colors.Magenta, Colors.DeepSkyBlue, Colors.White,
        };
    }

    /// <summary>A line's on/off bit pattern; the code stores other patterns as their integer value.</summary>
    public enum LinePattern { Solid = -1 }
    public enum RendererDeviceType { GPU_DX }
    public enum LineAntiAliasingType { Normal }
    public enum GradientFill { Solid }
    public enum RectFillStyle { None }
    public enum Highlight { None }
    public enum AxisBinding { XAxis }
    public enum CoordinateSystem { AxisValues }
    public enum Shape { Rectangle }
    public enum SeriesMarkerPointShape { FilledCircle }
}

namespace LightningChartLib.WPF.ChartingMVVM.ChartManager
{
    /// <summary>Shares resources between charts in the real control; here it only holds its setting.</summary>
    public class ChartManager
    {
        public bool MemoryGarbageCollecting { get; set; }
    }
}

namespace LightningChartLib.WPF.ChartingMVVM.Titles
{
    public class TitleBase
    {
        public string Text { get; set; } = string.Empty;
        public bool Visible { get; set; } = true;
        public Color Color { get; set; } = Colors.White;
    }

    public class AxisTitle : TitleBase
    {
        public double Angle { get; set; }
        public WpfFont Font { get; set; }
    }

    public class AxisYTitle : AxisTitle
    {
        public event System.Windows.Input.MouseEventHandler MouseDoubleClick;
    }

    public class BandTitle : TitleBase
    {
        public bool AutoPlacement { get; set; } = true;
    }
}
