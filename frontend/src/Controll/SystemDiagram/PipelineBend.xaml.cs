/*
 * Draws a bent pipe whose flow is shown by six small white dots that travel along the shape of
 * route, with one storyboard per dot. Start hides q1 to q6 and launches a background loop. Every
 * 250 ms that loop switches to the UI thread, where AnimationByPath creates a dot and its endless
 * path animation for any empty slot, so the dots end up staggered along the line. Stop raises the
 * shared cancel flag, halts and clears every slot on the UI thread, greys the route and shows q1
 * to q6 again. For the reverse direction, ConvertPathData rebuilds the path string with its points
 * in reverse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using model;

namespace frontend.Controll.SystemDiagram
{
    /// <summary>
    /// PipelineBend.xaml 的交互逻辑
    /// </summary>
    public partial class PipelineBend: UserControl
    {


        /// <summary>
        /// Read by the background loop in Start and by the clearing loop in Stop; Stop sets it to
        /// true and Start sets it back to false.
        /// </summary>
        private bool cancel=false;

        /// <summary>
        /// Slot i of story and slot i of ellipses belong together; a null story slot means that dot
        /// is not running, so Start creates it and Stop empties it.
        /// </summary>
        Storyboard[] story = new Storyboard[6];
        private Ellipse[] ellipses = new Ellipse[6];

        public PipelineBend()
        {
            InitializeComponent();
        }
        public void Start(Brush lineColor, OrientationEnum orientation)
        {
            

            q1.Visibility =Visibility.Collapsed;
            q2.Visibility = Visibility.Collapsed;
            q3.Visibility = Visibility.Collapsed;
            q4.Visibility = Visibility.Collapsed;
            q5.Visibility = Visibility.Collapsed;
            q6.Visibility = Visibility.Collapsed;

            // Reset before the loop is queued, so a Stop issued before this Start does not halt
            // the new loop.
            this.cancel = false;
            // The staggering runs off the UI thread so the 250 ms sleeps do not freeze the window;
            // each dot is still built inside Dispatcher.Invoke because canvas and route belong to
            // the UI thread.
            Task.Run(()=>
            {
                for (int i = 0; i < 6; i++)
                {
                    if(cancel == true)
                    {
                        return;
                    } 
                    this.Dispatcher.Invoke(() =>
                   {
                       // Slots that already hold a storyboard are skipped, so calling Start twice
                       // without Stop does not put a second dot in the same slot.
                       if (story[i] == null)
                       {
                           AnimationByPath(out ellipses[i], out story[i], lineColor, orientation);
                       }
                   });

                    // With a 1.5 s pass and about 250 ms between dots, the six dots start at about
                    // 0, 0.25, 0.5, 0.75, 1.0 and 1.25 s, spreading them over most of one pass.
                    Thread.Sleep(250);
                }
            });
        }

        public void Stop()
        {
            this.cancel = true;
            // Invoke is synchronous, so the storyboards are stopped before the route is greyed
            // below; the lines after it touch controls directly, so Stop must be called on the UI
            // thread.
            this.Dispatcher.Invoke(() =>
            {
                for (int i = 0; i < 6; i++)
                {
                    // Runs on the UI thread, which owns the dots. A Start that runs there first
                    // sets cancel back to false, and the clearing is skipped.
                    if (cancel ==false)
                    {
                        return;
                    }
                    // The ellipse is passed as the containing object because the storyboard was
                    // begun on it as controllable.
                    story[i]?.Stop(ellipses[i]);
                    story[i] = null;
                }
                

            });
            // Fixed grey idle colour; the next dot created by Start sets the stroke back to
            // lineColor.
            route.Stroke = new SolidColorBrush(Color.FromRgb(184, 184, 184));
            q1.Visibility = Visibility.Visible;
            q2.Visibility = Visibility.Visible;
            q3.Visibility = Visibility.Visible;
            q4.Visibility = Visibility.Visible;
            q5.Visibility = Visibility.Visible;
            q6.Visibility = Visibility.Visible;
        }


        /// <summary>
        /// Builds one dot at the canvas origin and a storyboard that moves it along route forever;
        /// both are handed back through the out parameters into the caller's slots.
        /// </summary>
        private void AnimationByPath(out Ellipse ellipse, out Storyboard story, Brush lineColor,OrientationEnum orientation = OrientationEnum.Forward,double duration = 1)
        {
            ellipse = new Ellipse();
            ellipse.Width = 4.5;
            ellipse.Height = 3.5;
            ellipse.Fill = Brushes.White;
            ellipse.StrokeThickness = 0;
            ellipse.Opacity = 0.7;
            canvas.Children.Add(ellipse);
            Canvas.SetLeft(ellipse, 0);
            Canvas.SetTop(ellipse, 0);

            // Every new dot repaints the route, so the most recent lineColor wins.
            route.Stroke = lineColor;

           

            ellipse.RenderTransformOrigin = new Point(0.6, 0.6);
            var matrixTran = new MatrixTransform();//一个矩阵类（矩阵变换）
            var transformGp = new TransformGroup();
            transformGp.Children.Add(matrixTran);
            ellipse.RenderTransform = transformGp;
            //给矩阵变换设置个名字，便于动画中获取
            string tranName = "matrix" + Guid.NewGuid().ToString().Replace("-", "");
            // A fresh name is needed for each dot because RegisterName rejects a name already in
            // the scope, and each storyboard must find its own transform.
            this.RegisterName(tranName, matrixTran);

            MatrixAnimationUsingPath animation = new MatrixAnimationUsingPath();//声明一个基于路径的动画，相当于是个干活的动画，而一般的storyboard只是记录时间。
            // Forward follows route's data as drawn; any other orientation follows the reversed
            // string from ConvertPathData, so the dots run the other way.
            if (orientation == OrientationEnum.Forward)
            {
                animation.PathGeometry = PathGeometry.CreateFromGeometry(Geometry.Parse(route.Data.ToString()));//幾何圖形指的就是路徑
            }
            else
            {
                var datak = ConvertPathData(route.Data.ToString());
                animation.PathGeometry = PathGeometry.CreateFromGeometry(Geometry.Parse(datak));//幾何圖形指的就是路徑
            }

            // Each pass over the whole route takes 1.5 s whatever its length, so a longer route
            // makes the dots move faster.
            animation.Duration = new Duration(TimeSpan.FromSeconds(1.5));//动画持续时间，持续xx秒
            animation.DoesRotateWithTangent = true;//沿着路径切线旋转
            animation.RepeatBehavior = RepeatBehavior.Forever;//一直重复

            //声明一个默认故事
            story = new Storyboard();
            story.Children.Add(animation);
            Storyboard.SetTargetName(animation, tranName);//为故事版设置个目标（要操作的对象）为矩阵变换
            Storyboard.SetTargetProperty(animation, new PropertyPath(MatrixTransform.MatrixProperty));//对目标（矩阵变换对象）的什么属性进行操作，这是必须的。
            story.FillBehavior = FillBehavior.Stop;//故事（对象）播放完后是否停留在结束位置
            // Begun as controllable with the dot as the containing object, which is what lets Stop
            // halt it through Stop(ellipses[i]).
            story.Begin(ellipse, true);//对圆点开始播放故事
        }

        /// <summary>
        /// Reverses a path string. It splits the string into runs of numbers, each paired with the
        /// command letter that follows it, and turns each run into x,y points. It then writes the
        /// runs and points back to front, putting back each run's own command letter (the one that
        /// preceded it). For example, "M0,0L10,0L10,10" gives the runs "0,0", "10,0" and "10,10"
        /// and returns "M10,10 L 10,0 L 0,0". A string with no letter after M removed returns just
        /// "M".
        /// </summary>
        string ConvertPathData(string data)
        {
            // With M removed, the first run's numbers are the text before the first remaining
            // letter.
            data = data.Replace("M", "");

            Regex reg = new Regex(@"[a-z]", RegexOptions.IgnoreCase);
            MatchCollection matchs = reg.Matches(data);
            List<Tuple<string, string>> matchValues = new List<Tuple<string, string>>();

            int index = 0;
            for (int i = 0; i < matchs.Count; i++)
            {
                Match item = matchs[i];
                if (item.Index != index)
                {
                    string val = data.Substring(index, item.Index - index);
                    matchValues.Add(new Tuple<string, string>(val, item.Value));
                }
                index = item.Index + item.Length;

                // After the last letter, the remaining text forms the final run; it is paired with
                // that same letter, but only entries before the last one are ever read for
                // letters.
                if (i + 1 == matchs.Count)
                {
                    matchValues.Add(new Tuple<string, string>(data.Substring(index), item.Value));
                }
            }
            List<string[]> poisStringList = new List<string[]>();

            Regex poisReg = new Regex(@"(-?\d+\.?\d*)", RegexOptions.IgnoreCase);
            for (int i = 0; i < matchValues.Count; i++)
            {
                MatchCollection poisMatchs = poisReg.Matches(matchValues[i].Item1);
                // A run with an odd count of numbers cannot form x,y pairs and is left out of the
                // result.
                if (poisMatchs.Count % 2 != 0)
                {
                    continue;
                }
                int poisCount = poisMatchs.Count / 2;
                string[] pois = new string[poisCount];
                for (int j = 0; j < poisCount; j++)
                {
                    string poi = poisMatchs[j * 2] + "," + poisMatchs[j * 2 + 1];
                    pois[j] = poi;
                }
                poisStringList.Add(pois);
            }
            List<string> nwPois = new List<string>();

            for (int i = poisStringList.Count - 1; i >= 0; i--)
            {
                string[] poiss = poisStringList[i];
                for (int j = poiss.Length - 1; j >= 0; j--)
                {
                    // In a run of two or more points, the command letter goes before the
                    // second-to-last point, which after reversal is the first point that command
                    // draws to; a run of one point gets its letter after the point instead, ahead
                    // of the next run's points.
                    if (j == poiss.Length - 2 && i > 0)
                    {
                        string mtch = matchValues[i - 1].Item2;
                        nwPois.Add(mtch + poiss[j]);
                    }
                    else
                    {
                        nwPois.Add(poiss[j]);
                    }
                    if (poiss.Length == 1 && i > 0)
                    {
                        string s = matchValues[i - 1].Item2;
                        nwPois.Add(s);
                    }
                }
            }
            // The first reversed point, the old end of the route, becomes the new start after M.
            return "M" + string.Join(" ", nwPois);
        }
    }
}
