/*
 * Shows a fault code's picture, loaded from a file under the application base directory, titled
 * with the code and a fixed label. Wheel zoom and drag panning use the same fields and limits as
 * FormFaultCodeManageDetail: picHeight and picWidth are added to a 645 by 589 base size, and
 * dragging moves the Canvas offsets only once zoomed. Load errors are not caught here.
 */
using model;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Point = System.Windows.Point;

namespace frontend.Form
{
    public partial class FormFaultCodeView : Window
    {
        private Bitmap image;
        private Point mousePoint;
        private double totailPicHeight = 0;
        private double totailpicWidth = 0;
        private double picHeight = 0;
        private double picWidth = 0;
        private bool isMove = false;

        public FormFaultCodeView(FaultCodeEntity entity)
        {
            InitializeComponent();
            this.Loaded += (s, e) =>
            {
                lab_title.Content = entity.FaultCode + "  排除故障流程图";

                // Any exception from opening the file or building the bitmap leaves the Loaded
                // handler uncaught.
                using (FileStream fileStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + entity.PicturePath, FileMode.Open, FileAccess.Read))
                {
                    image = new Bitmap(fileStream);
                    picture.Source = ImageTransition.BitmapToBitmapSource(image);
                }
            };
            this.Unloaded += (s, e) =>
            {
                // Relies on Loaded having assigned image.
                image.Dispose();
            };

            this.img_grid.PreviewMouseWheel += new MouseWheelEventHandler(Frame_MouseWheel);
            picture.MouseLeftButtonDown += (s, e) =>
            {
                isMove = true;
                mousePoint = Mouse.GetPosition(img_grid);
            };
            picture.MouseLeftButtonUp += (s, e) =>
            {
                isMove = false;
            };
            picture.MouseLeave += (s, e) =>
            {
                isMove = false;
            };
            this.img_grid.PreviewMouseMove += (s, e) =>
            {
                if (isMove)
                {
                    // Panning stays off at the base size, where picHeight is zero.
                    if (picHeight == 0)
                    {
                        return;
                    }
                    Point imgCanvasPoint = Mouse.GetPosition(img_grid);

                    // The press point stays fixed during a drag, so speed grows with distance:
                    // with the mouse 300 units above it, v is 300 and Top and Bottom drop by 0.3
                    // per event.
                    double h = mousePoint.X - imgCanvasPoint.X;
                    double v = mousePoint.Y - imgCanvasPoint.Y;

                    if (Canvas.GetTop(picture) <= 0)
                    {
                        // Bottom may not go below minus totailPicHeight, so the picture shifts up
                        // only as far as it has grown.
                        if (this.totailPicHeight + (Canvas.GetBottom(picture) - v * 0.001) >= 0)
                        {
                            Canvas.SetTop(picture, Canvas.GetTop(picture) - v * 0.001);
                            Canvas.SetBottom(picture, Canvas.GetBottom(picture) - v * 0.001);
                        }

                    }
                    else
                    {
                        Canvas.SetTop(picture, 0);
                        Canvas.SetBottom(picture, 0);
                    }
                    if (Canvas.GetLeft(picture) <= 0)
                    {
                        if (this.totailpicWidth + (Canvas.GetRight(picture) - h * 0.001) >= 0)
                        {
                            Canvas.SetLeft(picture, Canvas.GetLeft(picture) - h * 0.001);
                            Canvas.SetRight(picture, Canvas.GetRight(picture) - h * 0.001);
                        }
                    }
                    else
                    {
                        Canvas.SetLeft(picture, 0);
                        Canvas.SetRight(picture, 0);
                    }
                }
            };
        }

        private void Frame_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            this.picHeight += e.Delta;
            this.picWidth += e.Delta;
            totailPicHeight += e.Delta;
            totailpicWidth += e.Delta;
            // At the cap, picWidth is clamped to 2727 and picHeight lowered by the overshoot, but
            // the total offsets stay raised and the method returns before resizing: from 2640, a
            // 120 step gives 2760, so picHeight drops by 33, picWidth becomes 2727, and the size
            // is unchanged.
            if (picWidth >= 2727)
            {
                picHeight -= picWidth - 2727;
                picWidth = 2727;
                return;
            }
            else if (picHeight < 0 || picWidth < 0)
            {
                picHeight = 0;
                picWidth = 0;
                totailPicHeight = 0;
                totailpicWidth = 0;
                Canvas.SetTop(picture, 0);
                Canvas.SetLeft(picture, 0);
                Canvas.SetBottom(picture, 0);
                Canvas.SetRight(picture, 0);
                picture.Margin = new Thickness(1, 1, 1, 1);
            }
            else
            {
                picture.Margin = new Thickness(1, 1, 1, 1);
            }
            picture.Height = 589 + picHeight;
            picture.Width = 645 + picWidth;
            picture.Focus();
        }
    }
}
