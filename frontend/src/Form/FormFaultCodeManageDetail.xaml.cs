/*
 * Shows one fault-code entry: text fields, plus a picture loaded from a file under the application
 * base directory. The wheel zooms the picture, dragging pans it once zoomed, and Escape resets it.
 * The wheel handler grows picHeight and picWidth on top of a 645 by 589 base size, and the drag
 * handler moves the picture's four Canvas offsets within limits read from the total offsets. A
 * left press on the picture starts a drag and records the press point; release or leaving the
 * picture ends it.
 */
using model;
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Point = System.Windows.Point;

namespace frontend.Form
{
    public partial class FormFaultCodeManageDetail : Window
    {
        public FormFaultCodeManageDetail(FaultCodeEntity entity)
        {
            InitializeComponent();
            close.MouseUp += (s, e) => this.Close();
            viewButton.MouseUp += (s, e) =>
            {
                FormFaultCodeView formFaultCodeView1 = new FormFaultCodeView(entity);
                formFaultCodeView1.ShowDialog();
            };

            this.Loaded += (s, e) =>
            {
                try
                {
                    // TryFindResource gives null for a missing key, and the title then ends with
                    // the code and two spaces.
                    lab_title.Content = entity.FaultCode + "  " + this.TryFindResource("faultcodeDetail_txt_title")?.ToString();
                    txt_faultCode.Text = entity.FaultCode;
                    txt_faultName.Text = entity.FaultName;
                    txt_ver.Text = entity.Versions.ToString();
                    txt_deviceType.Text = entity.DeviceType.ToString();
                    txt_description.Text = entity.FaultDescription;
                    txt_faultCause.Text = entity.FaultCause;

                    // The catch below swallows any failure here, such as a missing file; the text
                    // fields set above stay filled and the picture stays empty.
                    using (FileStream fileStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + entity.PicturePath, FileMode.Open, FileAccess.Read))
                    {
                        image = new Bitmap(fileStream);
                        picture.Source = ImageTransition.BitmapToBitmapSource(image);
                    }
                }
                catch (Exception)
                {
                }
            };
            this.Unloaded += (s, e) =>
            {
                try
                {
                    // The null check covers a load that failed before image was assigned.
                    image?.Dispose();
                }
                catch (Exception)
                {
                    return;
                }
            };
            picture.PreviewKeyDown += (s, e) =>
            {
                // This handler only sees keys while the picture has keyboard focus, which the
                // wheel handler gives it.
                if (e.Key != Key.Escape)
                {
                    return;
                }
                else
                {
                    totailPicHeight = 0;
                    totailpicWidth = 0;
                    picHeight = 0;
                    picWidth = 0;
                    picture.Width = 645;
                    picture.Height = 589;

                    picture.Margin = new Thickness(1, 1, 1, 1);

                    Canvas.SetTop(picture, 0);
                    Canvas.SetLeft(picture, 0);
                    Canvas.SetBottom(picture, 0);
                    Canvas.SetRight(picture, 0);
                }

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
                    // picHeight is zero at the base size, so dragging does nothing until the
                    // picture is zoomed.
                    if (picHeight == 0)
                    {
                        return;
                    }
                    Point imgCanvasPoint = Mouse.GetPosition(img_grid);

                    // Both distances are measured from the press point, which is not updated while
                    // moving, so each move event shifts by 0.001 of the whole drag: with the mouse
                    // 200 units left of the press point, h is 200, and Left and Right drop by 0.2
                    // per event.
                    double h = mousePoint.X - imgCanvasPoint.X;
                    double v = mousePoint.Y - imgCanvasPoint.Y;

                    // A positive Top is snapped back to 0, so the picture can be shifted up but
                    // never down past its origin.
                    if (Canvas.GetTop(picture) <= 0)
                    {
                        // The move is applied only if Bottom stays at or above minus
                        // totailPicHeight: after zooming by 240, Bottom can go no lower than -240.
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

        private Bitmap image;

        /// <summary>
        /// Each wheel step adds e.Delta, commonly 120 per notch, to all four offsets, so one notch
        /// up gives a 765 by 709 picture and one notch back returns it to 645 by 589.
        /// </summary>
        private void Frame_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            this.picHeight += e.Delta;
            this.picWidth += e.Delta;
            totailPicHeight += e.Delta;
            totailpicWidth += e.Delta;
            // Once the added width reaches 2727 this step is undone and the method returns
            // before resizing. The image stays at its last applied size, at most 645+2727 wide.
            if (picWidth >= 2727)
            {
                picHeight -= e.Delta;
                picWidth -= e.Delta;
                totailPicHeight -= e.Delta;
                totailpicWidth -= e.Delta;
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
            // Focus lets the picture receive the Escape key handled in the constructor.
            picture.Focus();
        }
        private Point mousePoint;
        /// <summary>
        /// Every handler here changes the total offsets together with picHeight and picWidth, so
        /// the two pairs hold the same values.
        /// </summary>
        private double totailPicHeight = 0;
        private double totailpicWidth = 0;
        private double picHeight = 0;
        private double picWidth = 0;
        private bool isMove = false;
    }
}
