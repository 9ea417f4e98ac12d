/*
 * Shows a refrigerant system diagram that the user can zoom with the mouse wheel and drag to pan;
 * Escape or unloading restores the default size and position. On load, the monitor service's
 * status decides between two pictures. If the status is active, a picture is composed from
 * outdoor-unit data: one column per data row, with a unit picture on top, a line piece beneath and
 * an indoor-unit picture at the bottom. Otherwise a static picture is shown. Zoom state lives in
 * picHeight/picWidth and the totail* counters, which the pan handler reads to decide whether and
 * how far the picture may move. Clicking the back control invokes the Close callback supplied by
 * the host.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using util;
using handler;
using model;
using log4net;

namespace frontend.Form
{
    /// <summary>
    /// Plain name and id pair with no behavior of its own.
    /// </summary>
    public class DataTypeEntity
    {
        public string Name { get; set; }
        public int Id { get; set; }
    }
    /// <summary>
    /// FormRefrigerantSystemDiagram.xaml 的交互逻辑
    /// </summary>
    public partial class FormRefrigerantSystemDiagram : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Callback the host assigns; it is invoked on mouse-up over the back control, and nothing
        /// happens if it is unset.
        /// </summary>
        public Action Close;
        /// <summary>
        /// Drag state: set on a left press over the picture and cleared on release or when the
        /// pointer leaves it. mousePoint holds the press position relative to frame and is not
        /// updated while dragging.
        /// </summary>
        bool isMove = false;
        Point mousePoint;
        /// <summary>
        /// Sum of all wheel deltas since the last reset; the pan handler uses it as the limit for
        /// how far the right and bottom offsets may go negative.
        /// </summary>
        double totailPicHeight = 0;
        double totailpicWidth = 0;

        private static readonly ILog log = LogManager.GetLogger("FormRefrigerantSystemDiagram");

        /// <summary>
        /// Outdoor-unit pictures. Keys "38", "28", "20" and "8" match the lower bounds tested on
        /// Odu_nameplate_horses, and "8_c" is used for the side outlet case.
        /// </summary>
        Dictionary<string, System.Drawing.Bitmap> mzPicture = new Dictionary<string, System.Drawing.Bitmap>() { { "8_c", Properties.Resources.mz_8_18HP_c }, { "8", Properties.Resources.mz_8_18HP }, { "20", Properties.Resources.mz_20_26HP }, { "28", Properties.Resources.mz_28_36HP }, { "38", Properties.Resources.mz_38_42HP } };

        /// <summary>
        /// Line pieces and the indoor-unit picture placed in the lower two rows of the composed
        /// image.
        /// </summary>
        Dictionary<string, System.Drawing.Bitmap> systemPicture = new Dictionary<string, System.Drawing.Bitmap> { { "line1", Properties.Resources.line1 }, { "line2", Properties.Resources.line2 }, { "line3", Properties.Resources.line3 }, { "line4", Properties.Resources.line4 }, { "line5", Properties.Resources.line5 }, { "idu", Properties.Resources.idu } };

        /// <summary>
        /// Zoom amount added to the base size of 599 x 1273; zero means unzoomed, which also
        /// disables panning.
        /// </summary>
        double picHeight = 0;
        double picWidth = 0;

        /// <summary>
        /// All interaction is wired here: frame handles wheel and move, while the picture handles
        /// press, release, leave and Escape.
        /// </summary>
        public FormRefrigerantSystemDiagram()
        {
            InitializeComponent();
            back.MouseUp += Back_MouseUp;
            this.Loaded += FormRefrigerantSystemDiagram_Loaded;
            this.Unloaded += FormRefrigerantSystemDiagram_Unloaded;


            // Escape restores the base width, margin and zero offsets and clears every zoom
            // counter, so panning stops until the wheel is used again.
            picture.PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    totailPicHeight = 0;
                    totailpicWidth = 0;

                    picHeight = 0;
                    picWidth = 0;
                    picture.Width = 1273;
                    picture.Margin = new Thickness(1, 76, 1, 1);
                    Canvas.SetTop(picture, 0);
                    Canvas.SetLeft(picture, 0);
                    Canvas.SetBottom(picture, 0);
                    Canvas.SetRight(picture, 0);
                }
            };

            // Preview events on frame let zoom and pan run before the picture or other children
            // handle the wheel or move.
            frame.PreviewMouseWheel += Frame_MouseWheel;
            picture.MouseLeftButtonDown += (s, e) =>
              {
                  isMove = true;
                  // Measured against frame, the same element the move handler uses, so both points
                  // share one coordinate space.
                  mousePoint = Mouse.GetPosition(frame);
              };

            picture.MouseLeftButtonUp += (s, e) =>
              {
                  isMove = false;
              };

            picture.MouseLeave += (s, e) =>
              {
                  isMove = false;
              };

            // Each move event shifts the picture by 0.001 of the distance from the press point, so
            // speed grows the further the pointer travels. Dragging 200 px up from the press gives
            // changeY = 200 and moves the picture up by 0.2 on every event.
            frame.PreviewMouseMove += (s, e) =>
              {
                  if (isMove)
                  {
                      // With no zoom there is nothing to pan.
                      if (picHeight == 0)
                      {
                          return;
                      }
                      Point newPoint = Mouse.GetPosition(frame);
                      double changeX = mousePoint.X - newPoint.X;
                      double changeY = mousePoint.Y - newPoint.Y;
                      //往下移动
                      if (Canvas.GetTop(picture) <= 0)
                      {
                          // Moving is allowed only while the top offset is zero or negative, and
                          // the new bottom offset may not fall below -totailPicHeight. After one
                          // wheel notch of 120, the picture can slide up until its bottom offset
                          // reaches -120.
                          if ((totailPicHeight + ((Canvas.GetBottom(picture) - (changeY * 0.001)) * 1)) >= 0)
                          {
                              Canvas.SetTop(picture, Canvas.GetTop(picture) - changeY * 0.001);
                              Canvas.SetBottom(picture, Canvas.GetBottom(picture) - changeY * 0.001);
                          }
                      }
                      else
                      {
                          // A positive top offset snaps the picture back to the top edge, so it
                          // cannot move down past its origin.
                          Canvas.SetTop(picture, 0);
                          Canvas.SetBottom(picture, 0);
                      }


                      // Same rule horizontally, with totailpicWidth as the limit for the right
                      // offset.
                      if (Canvas.GetLeft(picture) <= 0)
                      {
                          if ((totailpicWidth + ((Canvas.GetRight(picture) - (changeX * 0.001)) * 1)) >= 0)
                          {
                              Canvas.SetLeft(picture, Canvas.GetLeft(picture) - changeX * 0.001);
                              Canvas.SetRight(picture, Canvas.GetRight(picture) - changeX * 0.001);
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
        /// <summary>
        /// Adds the wheel delta to both dimensions, so height and width grow by equal steps: one
        /// notch of 120 from rest gives 719 x 1393.
        /// </summary>
        private void Frame_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            picHeight += e.Delta;
            picWidth += e.Delta;

            totailPicHeight += e.Delta;
            totailpicWidth += e.Delta;
            // Once picWidth reaches 2727, both values are clamped and the method returns without
            // resizing, so the last applied size stays.
            if (picWidth >= 2727)
            {
                picHeight = 801;
                picWidth = 2727;
                return;
            }

            else if (picHeight < 0 || picWidth < 0)
            {
                // Zooming below zero resets counters, offsets and margin, and the size then falls
                // back to 599 x 1273.
                picHeight = 0;
                picWidth = 0;

                totailPicHeight = 0;
                totailpicWidth = 0;

                Canvas.SetTop(picture, 0);
                Canvas.SetLeft(picture, 0);
                Canvas.SetBottom(picture, 0);
                Canvas.SetRight(picture, 0);

                picture.Margin = new Thickness(1, 76, 1, 1);
            }

            picture.Height = 599 + picHeight;
            picture.Width = 1273 + picWidth;
            // Focus goes to the picture so its Escape handler receives key presses.
            picture.Focus();
        }

        /// <summary>
        /// Leaving the visual tree resets the same state as Escape, so the view opens unzoomed next
        /// time.
        /// </summary>
        private void FormRefrigerantSystemDiagram_Unloaded(object sender, RoutedEventArgs e)
        {
            totailPicHeight = 0;
            totailpicWidth = 0;

            picHeight = 0;
            picWidth = 0;
            picture.Width = 1273;
            picture.Margin = new Thickness(1, 76, 1, 1);
            Canvas.SetTop(picture, 0);
            Canvas.SetLeft(picture, 0);
            Canvas.SetBottom(picture, 0);
            Canvas.SetRight(picture, 0);
        }

        /// <summary>
        /// GetMonitorStatus decides between composing a diagram from unit data and showing the
        /// static syspic resource.
        /// </summary>
        private void FormRefrigerantSystemDiagram_Loaded(object sender, RoutedEventArgs e)
        {
            if (MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus())
            {
                MergePicture();
            }
            else
            {
                picture.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.syspic);
            }
            
        }

        /// <summary>
        /// Builds a 4000 x 1400 image as a four-column grid of 1000 px wide cells. Row 0 at y 0
        /// holds unit pictures (800 high), row 1 at y 800 holds line pieces (206 high), and row 2
        /// at y 1006 (800 + 206) holds indoor pictures. The third data row therefore lands at x
        /// 2000. Any exception is logged and the picture is left as it was.
        /// </summary>
        private void MergePicture()
        {
            try
            {
                // The three sources are read independently: odu_count picks the line pieces,
                // idu_count the indoor pictures, and the rows of dt the top-row pictures.
                int idu_count = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineCount();
                int odu_count = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineCount();
                DataTable dt = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduAllData();
                // With no online outdoor units or no data rows, a warning is shown and nothing is
                // drawn.
                if (odu_count == 0 || dt.Rows.Count == 0)
                {
                    MsgBox.ShowWarning(this.TryFindResource("FormSystemCycleDiagram_msg_hint1")?.ToString(), false, 3);
                    return;
                }
                // Every cell starts as a white bitmap, so any cell not replaced below is drawn
                // blank.
                System.Drawing.Bitmap[] type = new System.Drawing.Bitmap[4];
                for (int i = 0; i < type.Length; i++)
                {
                    type[i] = new System.Drawing.Bitmap(1000, 800);
                    System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(type[i]);
                    graphics.FillRectangle(System.Drawing.Brushes.White, new System.Drawing.Rectangle(0, 0, 1000, 800));
                }

                System.Drawing.Bitmap[] line = new System.Drawing.Bitmap[4];
                for (int i = 0; i < line.Length; i++)
                {
                    line[i] = new System.Drawing.Bitmap(1000, 206);
                    System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(line[i]);
                    graphics.FillRectangle(System.Drawing.Brushes.White, new System.Drawing.Rectangle(0, 0, 1000, 206));
                }

                System.Drawing.Bitmap[] idus = new System.Drawing.Bitmap[4];
                for (int i = 0; i < idus.Length; i++)
                {
                    idus[i] = new System.Drawing.Bitmap(1000, 206);
                    System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(idus[i]);
                    graphics.FillRectangle(System.Drawing.Brushes.White, new System.Drawing.Rectangle(0, 0, 1000, 394));
                }


                // Row i of dt fills column i of the top row.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Brand and outlet values are matched in both their Chinese and English forms.
                    switch (dt.Rows[i]["Odu_compressor_brand"])
                    {
                        case "美芝":
                        case "GMCC":
                            switch (dt.Rows[i]["Odu_wind_way"])
                            {
                                case "顶出风":
                                case "Top Air Outlet":
                                    // Thresholds are checked from the highest down: a value of 30
                                    // gives the "28" picture, and 19 falls through to "8".
                                    if (Convert.ToInt32(dt.Rows[i]["Odu_nameplate_horses"]) >= 38)
                                    {
                                        type[i] = new System.Drawing.Bitmap(mzPicture["38"]);
                                    }
                                    else if (Convert.ToInt32(dt.Rows[i]["Odu_nameplate_horses"]) >= 28)
                                    {
                                        type[i] = new System.Drawing.Bitmap(mzPicture["28"]);
                                    }
                                    else if (Convert.ToInt32(dt.Rows[i]["Odu_nameplate_horses"]) >= 20)
                                    {
                                        type[i] = new System.Drawing.Bitmap(mzPicture["20"]);
                                    }
                                    else
                                    {
                                        type[i] = new System.Drawing.Bitmap(mzPicture["8"]);
                                    }
                                    break;
                                case "侧出风":
                                case "Side Air Outlet":
                                    // The side outlet uses one picture regardless of
                                    // Odu_nameplate_horses.
                                    type[i] = new System.Drawing.Bitmap(mzPicture["8_c"]);
                                    break;
                            }
                            break;
                        // These brands are recognized but keep their white placeholder cell.
                        case "日立":
                        case "三菱":
                        case "Hitachi":
                        case "Mitsubishi":

                            break;
                        // Any other brand shows the warning and stops without updating the
                        // picture.
                        default:
                            MsgBox.ShowWarning(this.TryFindResource("FormSystemCycleDiagram_msg_hint1")?.ToString(), false, 3);
                            return;
                    }
                }
                for (int i = 0; i < type.Length; i++)
                {
                    if (type[i] == null)
                    {
                        MsgBox.ShowWarning(this.TryFindResource("FormSystemCycleDiagram_msg_hint1")?.ToString(), false, 3);
                    }
                }
                // Line pieces follow the online outdoor count. A single unit gets line5; otherwise
                // the first column gets line1, the last gets line3 and any between them get line2.
                // Counts outside 1 to 4 leave every line cell blank.
                switch (odu_count)
                {
                    case 1:
                        line[0] = new System.Drawing.Bitmap(systemPicture["line5"]);
                        break;
                    case 2:
                        line[0] = new System.Drawing.Bitmap(systemPicture["line1"]);
                        line[1] = new System.Drawing.Bitmap(systemPicture["line3"]);
                        break;
                    case 3:
                        line[0] = new System.Drawing.Bitmap(systemPicture["line1"]);
                        line[1] = new System.Drawing.Bitmap(systemPicture["line2"]);
                        line[2] = new System.Drawing.Bitmap(systemPicture["line3"]);
                        break;
                    case 4:
                        line[0] = new System.Drawing.Bitmap(systemPicture["line1"]);
                        line[1] = new System.Drawing.Bitmap(systemPicture["line2"]);
                        line[2] = new System.Drawing.Bitmap(systemPicture["line2"]);
                        line[3] = new System.Drawing.Bitmap(systemPicture["line3"]);
                        break;
                }
                // The first idu_count columns get the indoor picture; counts outside 1 to 4 leave
                // the whole row blank.
                switch (idu_count)
                {
                    case 1:
                        idus[0] = new System.Drawing.Bitmap(systemPicture["idu"]);
                        break;
                    case 2:
                        idus[0] = new System.Drawing.Bitmap(systemPicture["idu"]);
                        idus[1] = new System.Drawing.Bitmap(systemPicture["idu"]);
                        break;
                    case 3:
                        idus[0] = new System.Drawing.Bitmap(systemPicture["idu"]);
                        idus[1] = new System.Drawing.Bitmap(systemPicture["idu"]);
                        idus[2] = new System.Drawing.Bitmap(systemPicture["idu"]);
                        break;
                    case 4:
                        idus[0] = new System.Drawing.Bitmap(systemPicture["idu"]);
                        idus[1] = new System.Drawing.Bitmap(systemPicture["idu"]);
                        idus[2] = new System.Drawing.Bitmap(systemPicture["idu"]);
                        idus[3] = new System.Drawing.Bitmap(systemPicture["idu"]);
                        break;
                }
                int maxWidth = 4000;
                int maxHeigth = 1400;
                System.Drawing.Bitmap all = new System.Drawing.Bitmap(maxWidth, maxHeigth);
                System.Drawing.Graphics allgraphics = System.Drawing.Graphics.FromImage(all);
                allgraphics.FillRectangle(System.Drawing.Brushes.White, new System.Drawing.Rectangle(0, 0, maxWidth, maxHeigth));
                int trunk_max_width = 1000;
                int trunk_max_height = 800;
                int pic2y = 1006;
                // Each picture is drawn at its own size from its cell's top-left corner.
                allgraphics.DrawImage(type[0], 0, 0, type[0].Width, type[0].Height);
                allgraphics.DrawImage(type[1], trunk_max_width, 0, type[1].Width, type[1].Height);
                allgraphics.DrawImage(type[2], trunk_max_width * 2, 0, type[2].Width, type[2].Height);
                allgraphics.DrawImage(type[3], trunk_max_width * 3, 0, type[3].Width, type[3].Height);

                allgraphics.DrawImage(line[0], 0, trunk_max_height, line[0].Width, line[0].Height);
                allgraphics.DrawImage(line[1], trunk_max_width, trunk_max_height, line[1].Width, line[1].Height);
                allgraphics.DrawImage(line[2], trunk_max_width * 2, trunk_max_height, line[2].Width, line[2].Height);
                allgraphics.DrawImage(line[3], trunk_max_width * 3, trunk_max_height, line[3].Width, line[3].Height);

                allgraphics.DrawImage(idus[0], 0, pic2y, idus[0].Width, idus[0].Height);
                allgraphics.DrawImage(idus[1], trunk_max_width, pic2y, idus[1].Width, idus[1].Height);
                allgraphics.DrawImage(idus[2], trunk_max_width * 2, pic2y, idus[2].Width, idus[2].Height);
                allgraphics.DrawImage(idus[3], trunk_max_width * 3, pic2y, idus[3].Width, idus[3].Height);
                // The arrays hold copies made with new Bitmap(...), so disposing them leaves the
                // dictionaries' resource bitmaps usable for the next load.
                type[0].Dispose();
                type[1].Dispose();
                type[2].Dispose();
                type[3].Dispose();

                line[0].Dispose();
                line[1].Dispose();
                line[2].Dispose();
                line[3].Dispose();

                idus[0].Dispose();
                idus[1].Dispose();
                idus[2].Dispose();
                idus[3].Dispose();

                // Conversion must come before all.Dispose, since a disposed GDI+ bitmap can no
                // longer be read.
                picture.Source = ImageTransition.BitmapToBitmapSource(all);
                all.Dispose();

            }
            catch (Exception e)
            {
                log.Error("create picture failed.", e);
            }
        }

        /// <summary>
        /// Mouse-up on the back control hands closing to the host through Close.
        /// </summary>
        private void Back_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Close?.Invoke();
        }
    }
}
