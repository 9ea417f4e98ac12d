using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace frontend.Controll
{
    /// <summary>
    /// A thumb dragged inside its parent panel. Its position is kept as fractions of the parent's size
    /// (0 at the left/top, 1 at the right/bottom) and reported through ValueChanged while dragging.
    /// </summary>
    public class ThumbPro : Thumb
    {
        private readonly TranslateTransform offset = new TranslateTransform();
        private double xpercent, ypercent;

        public event Action<double, double> ValueChanged;

        public ThumbPro()
        {
            Width = 10;
            Height = 10;
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
            RenderTransform = offset;
            DragDelta += (s, e) =>
            {
                Size area = AreaSize;
                double x = area.Width > 0 ? xpercent + e.HorizontalChange / area.Width : xpercent;
                double y = area.Height > 0 ? ypercent + e.VerticalChange / area.Height : ypercent;
                SetTopLeftByPercent(Math.Max(0, Math.Min(1, x)), Math.Max(0, Math.Min(1, y)));
                ValueChanged?.Invoke(xpercent, ypercent);
            };
        }

        private Size AreaSize => Parent is FrameworkElement p ? new Size(p.ActualWidth, p.ActualHeight) : Size.Empty;

        /// <summary>Centres the thumb on the point at the given fractions of the parent's width and height.</summary>
        public void SetTopLeftByPercent(double x, double y)
        {
            xpercent = x;
            ypercent = y;
            Size area = AreaSize;
            if (area.IsEmpty) return;
            offset.X = x * area.Width - Width / 2;
            offset.Y = y * area.Height - Height / 2;
        }
    }
}
