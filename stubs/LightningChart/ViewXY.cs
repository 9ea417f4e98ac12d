// Plain stand-in for the commercial LightningChart WPF chart control (not served here): the XY view with its
// collections, legend, cursor, band, annotations and event markers, with only the members FormParameterCurve uses.
// Everything the code sets is kept; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using LightningChartLib.WPF.ChartingMVVM.Annotations;
using LightningChartLib.WPF.ChartingMVVM.Axes;
using LightningChartLib.WPF.ChartingMVVM.SeriesXY;
using LightningChartLib.WPF.ChartingMVVM.Titles;
using LightningChartLib.WPF.ChartingMVVM.Views;

namespace LightningChartLib.WPF.ChartingMVVM.Views.ViewXY
{
    /// <summary>
    /// The XY view. A Freezable, so that as the chart's ViewXY value it sees the chart's DataContext and its
    /// collection properties can be bound in XAML to the collections the code fills.
    /// </summary>
    public class ViewXY : Freezable
    {
        public static readonly DependencyProperty XAxesProperty = Register<AxisXCollection>(nameof(XAxes));
        public static readonly DependencyProperty YAxesProperty = Register<AxisYCollection>(nameof(YAxes));
        public static readonly DependencyProperty PointLineSeriesProperty = Register<PointLineSeriesCollection>(nameof(PointLineSeries));
        public static readonly DependencyProperty LegendBoxesProperty = Register<LegendBoxXYCollection>(nameof(LegendBoxes));
        public static readonly DependencyProperty LineSeriesCursorsProperty = Register<LineSeriesCursorCollection>(nameof(LineSeriesCursors));
        public static readonly DependencyProperty AnnotationsProperty = Register<AnnotationXYCollection>(nameof(Annotations));
        public static readonly DependencyProperty AxisLayoutProperty = Register<AxisLayout>(nameof(AxisLayout));

        private static DependencyProperty Register<T>(string name) =>
            DependencyProperty.Register(name, typeof(T), typeof(ViewXY), new PropertyMetadata(null));

        public ViewXY()
        {
            XAxes = new AxisXCollection();
            YAxes = new AxisYCollection();
            PointLineSeries = new PointLineSeriesCollection();
            LegendBoxes = new LegendBoxXYCollection();
            LineSeriesCursors = new LineSeriesCursorCollection();
            Annotations = new AnnotationXYCollection();
            AxisLayout = new AxisLayout();
        }

        public AxisXCollection XAxes { get { return (AxisXCollection)GetValue(XAxesProperty); } set { SetValue(XAxesProperty, value); } }
        public AxisYCollection YAxes { get { return (AxisYCollection)GetValue(YAxesProperty); } set { SetValue(YAxesProperty, value); } }
        public PointLineSeriesCollection PointLineSeries { get { return (PointLineSeriesCollection)GetValue(PointLineSeriesProperty); } set { SetValue(PointLineSeriesProperty, value); } }
        public LegendBoxXYCollection LegendBoxes { get { return (LegendBoxXYCollection)GetValue(LegendBoxesProperty); } set { SetValue(LegendBoxesProperty, value); } }
        public LineSeriesCursorCollection LineSeriesCursors { get { return (LineSeriesCursorCollection)GetValue(LineSeriesCursorsProperty); } set { SetValue(LineSeriesCursorsProperty, value); } }
        public AnnotationXYCollection Annotations { get { return (AnnotationXYCollection)GetValue(AnnotationsProperty); } set { SetValue(AnnotationsProperty, value); } }
        public AxisLayout AxisLayout { get { return (AxisLayout)GetValue(AxisLayoutProperty); } set { SetValue(AxisLayoutProperty, value); } }

        public List<Band> Bands { get; } = new List<Band>();
        public bool DropOldSeriesData { get; set; }
        public Fill GraphBackground { get; } = new Fill();
        public ZoomPanOptions ZoomPanOptions { get; } = new ZoomPanOptions();

        /// <summary>The chart this view belongs to.</summary>
        public LightningChart Chart { get; internal set; }

        /// <summary>The graph area: here the whole laid-out size of the chart (empty before layout).</summary>
        public Rect GetMarginsRect(bool useDIP)
        {
            // The useDIP argument is ignored in this stub, which gives the same chart size either
            // way, unlike LightningChart, where it selects between device-independent units and
            // device pixels.
            if (Chart == null || Chart.ActualWidth <= 0 || Chart.ActualHeight <= 0)
            {
                return Rect.Empty;
            }
            return new Rect(0, 0, Chart.ActualWidth, Chart.ActualHeight);
        }

        protected override Freezable CreateInstanceCore() => new ViewXY();
    }

    public class ZoomPanOptions
    {
        public RightToLeftZoomActionXY RightToLeftZoomAction { get; set; }
    }

    public class LegendBoxXY : LegendBoxBase
    {
        public LegendBoxPositionXY Position { get; set; }
        public PointIntXY Offset { get; set; }

        /// <summary>Raised when a series title in the legend is double-clicked; OriginalSource is a SeriesTitleUserActionEventArgs.</summary>
        public event MouseEventHandler SeriesTitleMouseDoubleClick;
    }

    public class SeriesTitleUserActionEventArgs : EventArgs
    {
        public SeriesBaseXY Series { get; set; }
    }

    public class LegendBoxXYCollection : List<LegendBoxXY> { }

    /// <summary>A vertical cursor line at ValueAtXAxis; moving it raises PositionChanged.</summary>
    public class LineSeriesCursor
    {
        private double valueAtXAxis;

        public bool Visible { get; set; } = true;
        public bool SnapToPoints { get; set; }
        public LineStyle LineStyle { get; } = new LineStyle();
        public TrackPoint TrackPoint { get; } = new TrackPoint();

        public double ValueAtXAxis
        {
            get { return valueAtXAxis; }
            set
            {
                if (valueAtXAxis == value) return;
                valueAtXAxis = value;
                PositionChanged?.Invoke(this, new PositionChangedEventArgs { NewValue = value });
            }
        }

        public event EventHandler<PositionChangedEventArgs> PositionChanged;
    }

    public class TrackPoint
    {
        public Color Color1 { get; set; }
        public Shape Shape { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class PositionChangedEventArgs : EventArgs
    {
        public double NewValue { get; set; }
        public bool CancelRendering { get; set; }
    }

    public class LineSeriesCursorCollection : List<LineSeriesCursor> { }

    /// <summary>A band over the X range ValueBegin..ValueEnd; changing either raises ValuesChanged.</summary>
    public class Band
    {
        private double valueBegin, valueEnd;

        /// <summary>
        /// This stub discards the view and both axes, so the band is tied to no axis, unlike
        /// LightningChart, whose constructor attaches the band to the given view and axes.
        /// </summary>
        public Band(ViewXY owner, AxisX axisX, AxisY axisY) { }

        public bool Behind { get; set; }
        public AxisBinding Binding { get; set; }
        public double BorderWidth { get; set; }
        public Color BorderColor { get; set; }
        public Highlight Highlight { get; set; }
        public bool ShowInLegendBox { get; set; }
        public BandTitle Title { get; } = new BandTitle();

        public double ValueBegin { get { return valueBegin; } set { SetValues(value, valueEnd); } }
        public double ValueEnd { get { return valueEnd; } set { SetValues(valueBegin, value); } }

        public event EventHandler<ValuesChangedEventArgs> ValuesChanged;

        private void SetValues(double begin, double end)
        {
            if (begin == valueBegin && end == valueEnd) return;
            valueBegin = begin;
            valueEnd = end;
            ValuesChanged?.Invoke(this, new ValuesChangedEventArgs { NewBeginValue = begin, NewEndValue = end });
        }
    }

    public class ValuesChangedEventArgs : EventArgs
    {
        public double NewBeginValue { get; set; }
        public double NewEndValue { get; set; }
        public bool CancelRendering { get; set; }
    }

    /// <summary>
    /// These enums hold only one value each in this stub, while LightningChart's own enums offer
    /// many legend positions and zoom actions.
    /// </summary>
    public enum LegendBoxPositionXY { RightBottom }
    public enum RightToLeftZoomActionXY { Extend }
}

namespace LightningChartLib.WPF.ChartingMVVM.Views
{
    public abstract class LegendBoxBase
    {
        public bool Visible { get; set; } = true;
        public LegendBoxLayout Layout { get; set; }
        public LegendBoxScrollBarVisibility ScrollBarVisibility { get; set; }
        public bool MoveFromSeriesTitle { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public enum LegendBoxScrollBarVisibility { IfNeeded }
    }

    public enum LegendBoxLayout { Vertical }
}

namespace LightningChartLib.WPF.ChartingMVVM.Annotations
{
    public class AnnotationXY
    {
        /// <summary>
        /// This stub discards the view and both axes, so the annotation is tied to no axis, unlike
        /// LightningChart, whose constructor attaches the annotation to the given view and axes.
        /// </summary>
        public AnnotationXY(Views.ViewXY.ViewXY owner, AxisX axisX, AxisY axisY) { }

        public AnnotationStyle Style { get; set; }
        public CoordinateSystem LocationCoordinateSystem { get; set; }
        public AnnotationXYSizing Sizing { get; set; }
        public TextStyle TextStyle { get; } = new TextStyle();
        public bool AllowTargetMove { get; set; } = true;
        public Fill Fill { get; } = new Fill();
        public bool BorderVisible { get; set; } = true;
        public bool Visible { get; set; } = true;
        public PointDoubleXY LocationRelativeOffset { get; } = new PointDoubleXY();
        public PointDoubleXY TargetAxisValues { get; } = new PointDoubleXY();
        public string Text { get; set; } = string.Empty;
    }

    public class AnnotationXYCollection : List<AnnotationXY> { }

    public enum AnnotationStyle { AnchorCallout }
    public enum AnnotationXYSizing { AutomaticResizing }
}

namespace LightningChartLib.WPF.ChartingMVVM.EventMarkers
{
    /// <summary>A marker on a series at XValue.</summary>
    public class SeriesEventMarker
    {
        public SeriesEventMarker(PointLineSeriesBase owner) { Owner = owner; }

        public PointLineSeriesBase Owner { get; }
        public double XValue { get; set; }
        public SeriesEventMarkerHorizontalPosition HorizontalPosition { get; set; }
        public SeriesEventMarkerVerticalPosition VerticalPosition { get; set; }
        public MarkerLabel Label { get; } = new MarkerLabel();
        public MarkerSymbol Symbol { get; } = new MarkerSymbol();
    }

    public class MarkerLabel
    {
        public bool Visible { get; set; } = true;
    }

    public class MarkerSymbol
    {
        public SeriesMarkerPointShape Shape { get; set; }
        public Color Color1 { get; set; }
        public Color BorderColor { get; set; }
        public double BorderWidth { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public enum SeriesEventMarkerHorizontalPosition { Left }
    public enum SeriesEventMarkerVerticalPosition { CenterOfSeries }
}
