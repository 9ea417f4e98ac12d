// Plain stand-in for the commercial LightningChart WPF chart control (not served here): the point-line series, with
// only the members FormParameterCurve and PointLineSeriesEx use. The series keeps its points and answers from them;
// nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using LightningChartLib.WPF.ChartingMVVM.Axes;
using LightningChartLib.WPF.ChartingMVVM.EventMarkers;
using LightningChartLib.WPF.ChartingMVVM.Titles;
using LightningChartLib.WPF.ChartingMVVM.Views.ViewXY;

namespace LightningChartLib.WPF.ChartingMVVM.SeriesXY
{
    public struct SeriesPoint
    {
        public SeriesPoint(double x, double y) { X = x; Y = y; }
        public double X;
        public double Y;
    }

    public abstract class SeriesBaseXY : IDisposable
    {
        protected SeriesBaseXY() { }

        /// <summary>Binds the series to the given axes: AssignYAxisIndex is the Y axis' place in the view's YAxes.</summary>
        protected SeriesBaseXY(ViewXY owner, AxisX axisX, AxisY axisY)
        {
            int index = owner?.YAxes?.IndexOf(axisY) ?? -1;
            AssignYAxisIndex = index < 0 ? 0 : index;
        }

        public int AssignYAxisIndex { get; set; }
        public SeriesTitle Title { get; } = new SeriesTitle();
        public object Tag { get; set; }

        public event MouseEventHandler MouseDoubleClick;

        /// <summary>Highlighting follows the mouse over a drawn line; nothing is drawn here, so no series is highlighted.</summary>
        public bool IsHighlighted() => false;

        public virtual void Dispose() { }
    }

    public class SeriesTitle : TitleBase { }

    public abstract class PointLineSeriesBase : SeriesBaseXY
    {
        protected PointLineSeriesBase() { }

        protected PointLineSeriesBase(ViewXY owner, AxisX axisX, AxisY axisY) : base(owner, axisX, axisY) { }

        public LineStyle LineStyle { get; } = new LineStyle();
        public List<SeriesEventMarker> SeriesEventMarkers { get; } = new List<SeriesEventMarker>();

        public override void Dispose()
        {
            SeriesEventMarkers.Clear();
        }
    }

    public class PointLineSeries : PointLineSeriesBase
    {
        private SeriesPoint[] points = new SeriesPoint[0];

        public PointLineSeries() { }

        public PointLineSeries(ViewXY owner, AxisX axisX, AxisY axisY) : base(owner, axisX, axisY) { }

        public SeriesPoint[] Points
        {
            get { return points; }
            set { points = value ?? new SeriesPoint[0]; }
        }

        /// <summary>Appends copies of the given points.</summary>
        public void AddPoints(SeriesPoint[] newPoints, bool invalidateChart)
        {
            points = points.Concat(newPoints).ToArray();
        }

        public double[] GetXValues() => points.Select(p => p.X).ToArray();

        public double[] GetYValues() => points.Select(p => p.Y).ToArray();

        /// <summary>The stored point nearest to <paramref name="x"/> along X.</summary>
        public LineSeriesValueSolveResult SolveYValueAtXValue(double x)
        {
            var result = new LineSeriesValueSolveResult { SolveStatus = LineSeriesSolveStatus.NoPointsFound };
            for (int i = 0; i < points.Length; i++)
            {
                if (result.SolveStatus != LineSeriesSolveStatus.Success
                    || Math.Abs(points[i].X - x) < Math.Abs(points[result.NearestDataPointIndex].X - x))
                {
                    result.NearestDataPointIndex = i;
                    result.SolveStatus = LineSeriesSolveStatus.Success;
                }
            }
            return result;
        }

        public override void Dispose()
        {
            points = new SeriesPoint[0];
            base.Dispose();
        }
    }

    public class PointLineSeriesCollection : List<PointLineSeries> { }

    public struct LineSeriesValueSolveResult
    {
        public LineSeriesSolveStatus SolveStatus;
        public int NearestDataPointIndex;
    }

    public enum LineSeriesSolveStatus { NoPointsFound, Success }
}
