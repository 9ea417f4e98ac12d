/*
 * Draws a live system diagram of one ODU and up to three IDUs, driven entirely by events inherited
 * from SystemDiagramBaseV8. The constructor attaches one handler to each event and the Unloaded
 * handler detaches the same set. Every handler moves its work onto the UI thread with
 * Dispatcher.Invoke, then swaps valve images, sets pipe colors and flow directions, or starts and
 * stops fan storyboards. The ODU mode received through OduRun is cached in oduRunmode and gates
 * most other handlers. INVRunSttaus combines that mode with compressor speed to switch the main
 * circuit on or off and to re-apply the IDU expansion-valve branches, while Loaded hides every IDU
 * element and copies stored min/max limits into the InfoBox children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using dal;
using frontend.Properties;
using model;
using util;
using backend;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace frontend.Controll.SystemDiagram
{
    public partial class V8SysDiagram1_2 : SystemDiagramBaseV8
    {
        /// <summary>
        /// One storyboard per animated fan image, passed by ref to FanSpeedControl. Each stays null
        /// until its fan first gets a nonzero speed, and is set back to null when that fan stops.
        /// </summary>
        private Storyboard storyboardOduFan1 = null;
        private Storyboard storyboardOduFan2 = null;
        private Storyboard storyboardIduFan1 = null;
        private Storyboard storyboardIduFan2 = null;
        private Storyboard storyboardIduFan3 = null;

        /// <summary>
        /// These brushes are the only flow colors handed to pipes here. The same instances are
        /// reused on every update, so changing one changes every pipe that uses it.
        /// </summary>
        private SolidColorBrush colorOff = new SolidColorBrush(Color.FromRgb(184, 184, 184));         //灰色 ：#B8B8B8
        private SolidColorBrush colorCool = new SolidColorBrush(Color.FromRgb(0, 145, 215));          //浅蓝 ：#0091D7
        private SolidColorBrush colorHeat_Deep = new SolidColorBrush(Color.FromRgb(255, 106, 0));     //深橙 ：#ff6a00
        private SolidColorBrush colorHeat_Shallow = new SolidColorBrush(Color.FromRgb(255, 196, 0)); //浅橙 ：#ffc400

        /// <summary>
        /// Both layout flags are fixed at construction. Loaded reads them once to adjust the
        /// layout, and the SV8 and ExvC handlers keep reading sv8AIsVisible on every event.
        /// </summary>
        private bool oduIsDoubleFan; // Odu侧风机是否两个，默认一个
        private bool sv8AIsVisible; // SV8A是否显示，默认显示
        /// <summary>
        /// Source of the min/max limits that Loaded copies into the InfoBox children.
        /// </summary>
        private SystemParameter_DAL systemParameter_DAL = SystemParameter_DAL.Instance;
        /// <summary>
        /// Last mode received through OduRun; until that first event it holds the enum's default
        /// value. The SV5, SV7 and IDU EXV handlers and INVRunSttaus all read it, so it must be
        /// updated before they act on a mode change.
        /// </summary>
        private SystemDiagramRunmode oduRunmode;

        /// <summary>
        /// Both flags are stored before InitializeComponent, but the elements they affect are only
        /// changed in Loaded. DataContext is the control itself. Each base-class event gets exactly
        /// one handler here, and V8SysDiagram1_2_Unloaded removes the same set, so the two lists
        /// must be edited together.
        /// </summary>
        public V8SysDiagram1_2(bool _doubleFan = false, bool _sv8AIsVisible = true)
        {
            oduIsDoubleFan = _doubleFan;
            sv8AIsVisible = _sv8AIsVisible;
            InitializeComponent();
            DataContext = this;
            Loaded += V8SysDiagram1_2_Loaded;
            Unloaded += V8SysDiagram1_2_Unloaded;
            OduRunEvent += V8SysDiagram1_2_OduRun;
            OduFanSpeed1Event += V8SysDiagram1_2_OduFanSpeed1;
            OduFanSpeed2Event += V8SysDiagram1_2_OduFanSpeed2;
            Odu_CompressorSpeed1Event += V8SysDiagram1_2_Odu_CompressorSpeed1;
            OduSv5Event += V8SysDiagram1_2_OduSv5;
            OduSv7Event += V8SysDiagram1_2_OduSv7;
            OduSv8AEvent += V8SysDiagram1_2_OduSv8;
            OduHPSEvent += V8SysDiagram1_2_OduHPS;
            OduExvCEvent += V8SysDiagram1_2_OduExvC;
            IduFanSpeed1Event += V8SysDiagram1_2_IduFanSpeed1;
            IduFanSpeed2Event += V8SysDiagram1_2_IduFanSpeed2;
            IduFanSpeed3Event += V8SysDiagram1_2_IduFanSpeed3;
            IduRun1Event += V8SysDiagram1_2_IduRun1;
            IduRun2Event += V8SysDiagram1_2_IduRun2;
            IduRun3Event += V8SysDiagram1_2_IduRun3;
            IduExv1Event += V8SysDiagram1_2_IduExv1;
            IduExv2Event += V8SysDiagram1_2_IduExv2;
            IduExv3Event += V8SysDiagram1_2_IduExv3;
            Idu1IsExistEvent += V8SysDiagram1_2_Idu1IsExist;
            Idu2IsExistEvent += V8SysDiagram1_2_Idu2IsExist;
            Idu3IsExistEvent += V8SysDiagram1_2_Idu3IsExist;
        }

        private void V8SysDiagram1_2_Loaded(object sender, RoutedEventArgs e)
        {
            // With two fans, the second fan, its base and its info box become visible, and fan1
            // with its info box is moved to fixed margins.
            if (oduIsDoubleFan)
            {
                img_odu_fan2Base.Visibility = Visibility.Visible;
                img_odu_fan2.Visibility = Visibility.Visible;
                infoBox_Odu_fan2.Visibility = Visibility.Visible;
                img_odu_fan1Base.Margin = new Thickness(265, 36, 0, 0);
                img_odu_fan1.Margin = new Thickness(265, 36, 0, 0);
                infoBox_Odu_fan1.Margin = new Thickness(210, 44, 0, 0);
            }

            // Hiding SV8A here goes with V8SysDiagram1_2_OduSv8 returning early, and with the ExvC
            // rules that ignore Odu_Sv8A when sv8AIsVisible is false.
            if (!sv8AIsVisible)
            {
                img_odu_SV8A.Visibility = Visibility.Collapsed;
                infoBox_Odu_SV8.Visibility = Visibility.Collapsed;
            }

            // Every element of all three IDUs starts Hidden; the Idu1/2/3IsExist events later
            // switch each group to Visible or Collapsed. Hidden keeps an element's layout space,
            // while Collapsed releases it.
            img_idu_EXV_1.Visibility = Visibility.Hidden;
            Electronic_ex_1.Visibility = Visibility.Hidden;
            img_idu_T1_1.Visibility = Visibility.Hidden;
            Inner_board_t1_1.Visibility = Visibility.Hidden;
            img_odu_T2_1.Visibility = Visibility.Hidden;
            Indoor_temp_t2_1.Visibility = Visibility.Hidden;
            img_idu_T2A_1.Visibility = Visibility.Hidden;
            Indoor_temp_t2a_1.Visibility = Visibility.Hidden;
            img_idu_T2B_1.Visibility = Visibility.Hidden;
            Indoor_temp_t2b_1.Visibility = Visibility.Hidden;
            img_idu1.Visibility = Visibility.Hidden;
            img_idu_fan1Base.Visibility = Visibility.Hidden;
            img_idu_fan1.Visibility = Visibility.Hidden;
            idu1_title.Visibility = Visibility.Hidden;
            pipeline2_10.Visibility = Visibility.Hidden;
            pipeline2_11.Visibility = Visibility.Hidden;
            pipeline1_4.Visibility = Visibility.Hidden;

            img_idu_EXV_2.Visibility = Visibility.Hidden;
            Electronic_ex_2.Visibility = Visibility.Hidden;
            img_idu_T1_2.Visibility = Visibility.Hidden;
            Inner_board_t1_2.Visibility = Visibility.Hidden;
            img_odu_T2_2.Visibility = Visibility.Hidden;
            Indoor_temp_t2_2.Visibility = Visibility.Hidden;
            img_idu_T2A_2.Visibility = Visibility.Hidden;
            Indoor_temp_t2a_2.Visibility = Visibility.Hidden;
            img_idu_T2B_2.Visibility = Visibility.Hidden;
            Indoor_temp_t2b_2.Visibility = Visibility.Hidden;
            img_idu2.Visibility = Visibility.Hidden;
            img_idu_fan2Base.Visibility = Visibility.Hidden;
            img_idu_fan2.Visibility = Visibility.Hidden;
            idu2_title.Visibility = Visibility.Hidden;
            pipeline2_12.Visibility = Visibility.Hidden;
            pipeline2_13.Visibility = Visibility.Hidden;
            pipeline1_5.Visibility = Visibility.Hidden;

            img_idu_EXV_3.Visibility = Visibility.Hidden;
            Electronic_ex_3.Visibility = Visibility.Hidden;
            img_idu_T1_3.Visibility = Visibility.Hidden;
            Inner_board_t1_3.Visibility = Visibility.Hidden;
            img_odu_T2_3.Visibility = Visibility.Hidden;
            Indoor_temp_t2_3.Visibility = Visibility.Hidden;
            img_idu_T2A_3.Visibility = Visibility.Hidden;
            Indoor_temp_t2a_3.Visibility = Visibility.Hidden;
            img_idu_T2B_3.Visibility = Visibility.Hidden;
            Indoor_temp_t2b_3.Visibility = Visibility.Hidden;
            img_idu3.Visibility = Visibility.Hidden;
            img_idu_fan3Base.Visibility = Visibility.Hidden;
            img_idu_fan3.Visibility = Visibility.Hidden;
            idu3_title.Visibility = Visibility.Hidden;
            pipeline2_14.Visibility = Visibility.Hidden;
            pipeline2_15.Visibility = Visibility.Hidden;
            pipeline1_6.Visibility = Visibility.Hidden;

            // Limits are matched by each InfoBox's Name. ODU parameters are tried first, matching
            // when the parameter's Fields text contains the box name. Only if none matches are IDU
            // parameters tried, with the test reversed: the box name must contain Fields, so a box
            // named X_1 matches an IDU entry whose Fields is X. FirstOrDefault takes the first
            // match, so list order decides ties. Any exception ends the loop silently, and the
            // remaining boxes keep their existing limits.
            try
            {
                List<ParametersInfoEntity> ParameterInfoList_Odu = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU);
                List<ParametersInfoEntity> ParameterInfoList_Idu = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU);
                // Only direct children of layout are examined. The exact-type comparison also
                // skips any subclass of InfoBox.
                foreach (var item in layout.Children)
                {
                    if (item.GetType() == typeof(InfoBox))
                    {
                        InfoBox infoBox = (InfoBox)item;
                        string fieldsName = infoBox.Name;
                        ParametersInfoEntity parameter = ParameterInfoList_Odu.FirstOrDefault(f => f.Fields.Contains(fieldsName));
                        if (parameter == null)
                        {
                            parameter = ParameterInfoList_Idu.FirstOrDefault(f => fieldsName.Contains(f.Fields));
                        }
                        if (parameter != null)
                        {
                            infoBox.MaxValue = parameter.MaxValue;
                            infoBox.MinValue = parameter.MinValue;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes exactly the handlers added in the constructor, so the base-class events stop
        /// calling into this control after Unloaded.
        /// </summary>
        private void V8SysDiagram1_2_Unloaded(object sender, RoutedEventArgs e)
        {
            OduRunEvent -= V8SysDiagram1_2_OduRun;
            OduFanSpeed1Event -= V8SysDiagram1_2_OduFanSpeed1;
            OduFanSpeed2Event -= V8SysDiagram1_2_OduFanSpeed2;
            Odu_CompressorSpeed1Event -= V8SysDiagram1_2_Odu_CompressorSpeed1;
            OduSv5Event -= V8SysDiagram1_2_OduSv5;
            OduSv7Event -= V8SysDiagram1_2_OduSv7;
            OduSv8AEvent -= V8SysDiagram1_2_OduSv8;
            OduHPSEvent -= V8SysDiagram1_2_OduHPS;
            OduExvCEvent -= V8SysDiagram1_2_OduExvC;
            IduFanSpeed1Event -= V8SysDiagram1_2_IduFanSpeed1;
            IduFanSpeed2Event -= V8SysDiagram1_2_IduFanSpeed2;
            IduFanSpeed3Event -= V8SysDiagram1_2_IduFanSpeed3;
            IduRun1Event -= V8SysDiagram1_2_IduRun1;
            IduRun2Event -= V8SysDiagram1_2_IduRun2;
            IduRun3Event -= V8SysDiagram1_2_IduRun3;
            IduExv1Event -= V8SysDiagram1_2_IduExv1;
            IduExv2Event -= V8SysDiagram1_2_IduExv2;
            IduExv3Event -= V8SysDiagram1_2_IduExv3;
            Idu1IsExistEvent -= V8SysDiagram1_2_Idu1IsExist;
            Idu2IsExistEvent -= V8SysDiagram1_2_Idu2IsExist;
            Idu3IsExistEvent -= V8SysDiagram1_2_Idu3IsExist;
        }

        #region
        /// <summary>
        /// Hands the ODU mode to OduRunMode, which caches it and recolors the circuit. img_odu_evap
        /// is the image whose source follows the mode.
        /// </summary>
        private void V8SysDiagram1_2_OduRun(SystemDiagramRunmode mode)
        {
            // Dispatcher.Invoke runs the delegate synchronously on the control's UI thread,
            // whichever thread raised the event. When the caller is already on that thread, as
            // with the nested calls from INVRunSttaus, the delegate runs inline.
            Dispatcher.Invoke(new Action(() =>
            {
                OduRunMode(mode, img_odu_evap);
            }));
        }

        private void V8SysDiagram1_2_OduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // The raw ODU fan speed is scaled by 0.005 and rounded to an integer speed ratio.
                // For example, 1000 gives 5, 300 gives 1.5 rounded to 2, and 99 gives 0.495
                // rounded to 0, which stops the animation. The mode checked is the Odu_RunMode
                // property, not oduRunmode.
                int speed = Convert.ToInt32(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan1, img_odu_fan1, Odu_RunMode, speed);
            }));
        }

        private void V8SysDiagram1_2_OduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Fan2 is made Visible in Loaded only for the double-fan layout. While it is
                // Hidden, speed updates for it are dropped without touching storyboardOduFan2.
                if (img_odu_fan2.Visibility == Visibility.Hidden) return;
                int speed = Convert.ToInt32(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan2, img_odu_fan2, Odu_RunMode, speed);
            }));
        }

        private void V8SysDiagram1_2_Odu_CompressorSpeed1(int speed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // The compressor bar height is linear in speed at 0.4867 per unit, so a speed of
                // 100 gives 48.67. Any positive speed asks INVRunSttaus to run the circuit and 0
                // stops it, but running still requires a mode other than 关机.
                odu_compressorBakckground.Height = 0.4867 * speed;
                INVRunSttaus(speed > 0);
            }));
        }

        private void V8SysDiagram1_2_OduSv5(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Turning SV5 on animates pipeline2_18 only when the ODU mode is not 关机 and
                // Odu_ExvC is above 17, the same threshold V8SysDiagram1_2_OduExvC uses. Otherwise
                // only the icon changes and pipeline2_18 keeps its state. Turning SV5 off always
                // stops pipeline2_18.
                if (on)
                {
                    img_odu_SV5.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve1_on);
                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_ExvC > 17)
                    {
                        pipeline2_18.SetColor = colorHeat_Shallow;
                        pipeline2_18.Direction = OrientationEnum.Reverse;
                    }
                }
                else
                {
                    img_odu_SV5.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve1_off);
                    pipeline2_18.Stop();
                }
            }));
        }

        private void V8SysDiagram1_2_OduSv7(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // The SV7 pipes light only while the mode is not 关机 and either compressor speed is
                // positive. Switching SV7 on in any other state swaps just the icon and leaves
                // pipeline5_1 to 5_3 as they were.
                if (on)
                {
                    img_odu_SV7.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_on);
                    if (oduRunmode != SystemDiagramRunmode.关机 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline5_1.Stroke = colorHeat_Deep; // 510E管
                        pipeline5_3.Stroke = colorHeat_Shallow; // 铜管
                        pipeline5_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_on); // 毛细管
                    }
                }
                else
                {
                    img_odu_SV7.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_off);
                    pipeline5_1.Stroke = colorOff;
                    pipeline5_3.Stroke = colorOff;
                    pipeline5_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_off);
                }
            }));
        }

        private void V8SysDiagram1_2_OduSv8(bool on)
        {
            // This check comes before dispatching, so when SV8A is hidden the event does nothing
            // and the icon is never updated.
            if (!sv8AIsVisible) return;
            Dispatcher.Invoke(new Action(() =>
            {
                if (on)
                    img_odu_SV8A.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve3_on);
                else
                    img_odu_SV8A.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve3_off);
            }));
        }

        private void V8SysDiagram1_2_OduHPS(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Only the HPS icon changes; no pipe here depends on this state.
                if (on)
                    img_odu_HPS.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.HPS_on);
                else
                    img_odu_HPS.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.HPS_off);
            }));
        }

        /// <summary>
        /// Drives pipeline2_16 to 2_23 from the EXV C opening and the SV5/SV8A states, which are
        /// compared as the text ON or OFF. The four checks are independent ifs but mutually
        /// exclusive, so at most one acts. With an opening above 17 and an SV5 text that is neither
        /// ON nor OFF, none acts.
        /// </summary>
        private void V8SysDiagram1_2_OduExvC(int value)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // The whole branch stops when the opening is 17 or below, or when it is above 17
                // and both valves read OFF with SV8A shown. For example, an opening of 10 stops
                // all eight pipes whatever the valves say.
                if (value <= 17 || (value > 17 && Odu_Sv5.Equals("OFF") && Odu_Sv8A.Equals("OFF") && sv8AIsVisible))
                {
                    pipeline2_16.Stop();
                    pipeline2_17.Stop();
                    pipeline2_18.Stop();
                    pipeline2_19.Stop();
                    pipeline2_20.Stop();
                    pipeline2_21.Stop();
                    pipeline2_22.Stop();
                    pipeline2_23.Stop();
                }
                // This case covers both valves ON, or SV5 ON with SV8A hidden, in which case its
                // state is ignored. All eight pipes then flow, 2_20 and 2_23 Forward and the rest
                // Reverse. For example, an opening of 20 with SV5 ON and SV8A hidden lands here.
                if ((value > 17 && Odu_Sv5.Equals("ON") && Odu_Sv8A.Equals("ON") && sv8AIsVisible) || (value > 17 && Odu_Sv5.Equals("ON") && !sv8AIsVisible))
                {
                    pipeline2_16.SetColor = colorHeat_Shallow;
                    pipeline2_16.Direction = OrientationEnum.Reverse;

                    pipeline2_17.SetColor = colorHeat_Shallow;
                    pipeline2_17.Direction = OrientationEnum.Reverse;

                    pipeline2_18.SetColor = colorHeat_Shallow;
                    pipeline2_18.Direction = OrientationEnum.Reverse;

                    pipeline2_19.SetColor = colorHeat_Shallow;
                    pipeline2_19.Direction = OrientationEnum.Reverse;

                    pipeline2_20.SetColor = colorHeat_Shallow;
                    pipeline2_20.Direction = OrientationEnum.Forward;

                    pipeline2_21.SetColor = colorHeat_Shallow;
                    pipeline2_21.Direction = OrientationEnum.Reverse;

                    pipeline2_22.SetColor = colorHeat_Shallow;
                    pipeline2_22.Direction = OrientationEnum.Reverse;

                    pipeline2_23.SetColor = colorHeat_Shallow;
                    pipeline2_23.Direction = OrientationEnum.Forward;
                }
                // With SV5 ON and SV8A OFF, only 2_20 to 2_23 are stopped. Pipes 2_16 to 2_19 keep
                // whatever an earlier event or V8SysDiagram1_2_OduSv5 set.
                if (value > 17 && Odu_Sv5.Equals("ON") && Odu_Sv8A.Equals("OFF") && sv8AIsVisible)
                {
                    pipeline2_20.Stop();
                    pipeline2_21.Stop();
                    pipeline2_22.Stop();
                    pipeline2_23.Stop();
                }
                // With SV5 OFF and SV8A either ON or hidden, the branch flows except pipeline2_18,
                // which is stopped, as V8SysDiagram1_2_OduSv5 does when SV5 turns off. && binds
                // tighter than ||, so the unparenthesized first half groups as one clause.
                if (value > 17 && Odu_Sv5.Equals("OFF") && Odu_Sv8A.Equals("ON") && sv8AIsVisible || (value > 17 && Odu_Sv5.Equals("OFF") && !sv8AIsVisible))
                {
                    pipeline2_16.SetColor = colorHeat_Shallow;
                    pipeline2_16.Direction = OrientationEnum.Reverse;

                    pipeline2_17.SetColor = colorHeat_Shallow;
                    pipeline2_17.Direction = OrientationEnum.Reverse;

                    pipeline2_19.SetColor = colorHeat_Shallow;
                    pipeline2_19.Direction = OrientationEnum.Reverse;

                    pipeline2_20.SetColor = colorHeat_Shallow;
                    pipeline2_20.Direction = OrientationEnum.Forward;

                    pipeline2_21.SetColor = colorHeat_Shallow;
                    pipeline2_21.Direction = OrientationEnum.Reverse;

                    pipeline2_22.SetColor = colorHeat_Shallow;
                    pipeline2_22.Direction = OrientationEnum.Reverse;

                    pipeline2_23.SetColor = colorHeat_Shallow;
                    pipeline2_23.Direction = OrientationEnum.Forward;

                    pipeline2_18.Stop();
                }
            }));
        }

        private void V8SysDiagram1_2_IduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Unlike the ODU fans, IDU fan speeds reach FanSpeedControl unscaled, so a raw 3
                // becomes SpeedRatio 3. Each fan is checked against its own unit's run mode
                // property.
                FanSpeedControl(ref storyboardIduFan1, img_idu_fan1, Idu_RunMode_1, fanSpeed);
            }));
        }

        private void V8SysDiagram1_2_IduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                FanSpeedControl(ref storyboardIduFan2, img_idu_fan2, Idu_RunMode_2, fanSpeed);
            }));
        }

        private void V8SysDiagram1_2_IduFanSpeed3(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                FanSpeedControl(ref storyboardIduFan3, img_idu_fan3, Idu_RunMode_3, fanSpeed);
            }));
        }

        private void V8SysDiagram1_2_IduRun1(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Only the unit image follows the mode here; the unit's pipes are driven by its
                // EXV event.
                IduRunMode(mode, img_idu1, 1);
            }));
        }

        private void V8SysDiagram1_2_IduRun2(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                IduRunMode(mode, img_idu2, 2);
            }));
        }

        private void V8SysDiagram1_2_IduRun3(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                IduRunMode(mode, img_idu3, 3);
            }));
        }

        /// <summary>
        /// A zero opening or an ODU mode of 关机 stops the unit's three pipes. A positive opening
        /// colors them by mode: under 制冷, pipeline1_4 flows Reverse and the others Forward, and
        /// under 制热 each direction flips. A negative opening, or a positive one in any other mode,
        /// changes nothing. INVRunSttaus calls this with Idu_Exv_1 whenever the circuit runs.
        /// </summary>
        private void V8SysDiagram1_2_IduExv1(double value)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline1_4.Stop();
                    pipeline2_10.Stop();
                    pipeline2_11.Stop();
                }
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    pipeline1_4.SetColor = colorCool;
                    pipeline1_4.Direction = OrientationEnum.Reverse;
                    pipeline2_10.SetColor = colorHeat_Shallow;
                    pipeline2_10.Direction = OrientationEnum.Forward;
                    pipeline2_11.SetColor = colorCool;
                    pipeline2_11.Direction = OrientationEnum.Forward;
                }
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
                {
                    pipeline1_4.SetColor = colorHeat_Deep;
                    pipeline1_4.Direction = OrientationEnum.Forward;
                    pipeline2_10.SetColor = colorHeat_Shallow;
                    pipeline2_10.Direction = OrientationEnum.Reverse;
                    pipeline2_11.SetColor = colorHeat_Shallow;
                    pipeline2_11.Direction = OrientationEnum.Reverse;
                }
            }));
        }

        /// <summary>
        /// Same rules as V8SysDiagram1_2_IduExv1, applied to pipeline1_5, 2_12 and 2_13.
        /// </summary>
        private void V8SysDiagram1_2_IduExv2(double value)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline1_5.Stop();
                    pipeline2_12.Stop();
                    pipeline2_13.Stop();
                }
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    pipeline1_5.SetColor = colorCool;
                    pipeline1_5.Direction = OrientationEnum.Reverse;
                    pipeline2_12.SetColor = colorHeat_Shallow;
                    pipeline2_12.Direction = OrientationEnum.Forward;
                    pipeline2_13.SetColor = colorCool;
                    pipeline2_13.Direction = OrientationEnum.Forward;
                }
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
                {
                    pipeline1_5.SetColor = colorHeat_Deep;
                    pipeline1_5.Direction = OrientationEnum.Forward;
                    pipeline2_12.SetColor = colorHeat_Shallow;
                    pipeline2_12.Direction = OrientationEnum.Reverse;
                    pipeline2_13.SetColor = colorHeat_Shallow;
                    pipeline2_13.Direction = OrientationEnum.Reverse;
                }
            }));
        }

        /// <summary>
        /// Same rules as V8SysDiagram1_2_IduExv1, applied to pipeline1_6, 2_14 and 2_15.
        /// </summary>
        private void V8SysDiagram1_2_IduExv3(double value)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline1_6.Stop();
                    pipeline2_14.Stop();
                    pipeline2_15.Stop();
                }
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    pipeline1_6.SetColor = colorCool;
                    pipeline1_6.Direction = OrientationEnum.Reverse;
                    pipeline2_14.SetColor = colorHeat_Shallow;
                    pipeline2_14.Direction = OrientationEnum.Forward;
                    pipeline2_15.SetColor = colorCool;
                    pipeline2_15.Direction = OrientationEnum.Forward;
                }
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
                {
                    pipeline1_6.SetColor = colorHeat_Deep;
                    pipeline1_6.Direction = OrientationEnum.Forward;
                    pipeline2_14.SetColor = colorHeat_Shallow;
                    pipeline2_14.Direction = OrientationEnum.Reverse;
                    pipeline2_15.SetColor = colorHeat_Shallow;
                    pipeline2_15.Direction = OrientationEnum.Reverse;
                }
            }));
        }

        /// <summary>
        /// Shows or collapses every element of IDU 1 as one group. Because Collapsed is used here
        /// instead of the Hidden set in Loaded, an absent unit also gives up its layout space.
        /// </summary>
        private void V8SysDiagram1_2_Idu1IsExist(bool exist)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Idu1IsExist(exist);
            }));
        }

        /// <summary>
        /// These seventeen elements match the IDU 1 block in Loaded one for one, so every element
        /// hidden at load can be shown again.
        /// </summary>
        private void Idu1IsExist(bool e)
        {
            img_idu_EXV_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Electronic_ex_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T1_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Inner_board_t1_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_odu_T2_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Indoor_temp_t2_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T2A_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Indoor_temp_t2a_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T2B_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Indoor_temp_t2b_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_fan1Base.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_fan1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            idu1_title.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_10.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_11.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline1_4.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Marshals the IDU 2 existence flag to the UI thread.
        /// </summary>
        private void V8SysDiagram1_2_Idu2IsExist(bool exist)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Idu2IsExist(exist);
            }));
        }
        /// <summary>
        /// Same seventeen-element grouping as Idu1IsExist, for the IDU 2 block hidden in Loaded.
        /// </summary>
        private void Idu2IsExist(bool e)
        {
            img_idu_EXV_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Electronic_ex_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T1_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Inner_board_t1_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_odu_T2_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Indoor_temp_t2_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T2A_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Indoor_temp_t2a_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T2B_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Indoor_temp_t2b_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_fan2Base.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_fan2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            idu2_title.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_12.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_13.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline1_5.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
        }
        /// <summary>
        /// Marshals the IDU 3 existence flag to the UI thread.
        /// </summary>
        private void V8SysDiagram1_2_Idu3IsExist(bool exist)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Idu3IsExist(exist);
            }));
        }
        /// <summary>
        /// Same seventeen-element grouping as Idu1IsExist, for the IDU 3 block hidden in Loaded.
        /// </summary>
        private void Idu3IsExist(bool e)
        {
            img_idu_EXV_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Electronic_ex_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T1_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Inner_board_t1_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_odu_T2_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Indoor_temp_t2_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T2A_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Indoor_temp_t2a_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T2B_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Indoor_temp_t2b_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_fan3Base.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_fan3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            idu3_title.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_14.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_15.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline1_6.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 风机速度控制函数
        /// </summary>
        /// <param name="storyboard"></param>
        /// <param name="img"></param>
        /// <param name="runMode"></param>
        /// <param name="speed"></param>
        private void FanSpeedControl(ref Storyboard storyboard, Image img, RunModeEnum runMode, int speed)
        {
            // Mode 关机 or speed 0 removes the animation from the image and sets the by-ref field to
            // null. The next nonzero speed then builds a fresh storyboard, and ?. covers a stop
            // that arrives before any storyboard was created.
            if (runMode == RunModeEnum.关机 || speed == 0)
            {
                storyboard?.Remove(img);
                storyboard = null;
            }
            else
            {
                // When IsEmpty reports the storyboard empty, a new one is built through
                // StoryByOrient with the speed. Otherwise the existing one just gets a new
                // SpeedRatio, and Begin(img, true) restarts it as controllable, so a change from 2
                // to 4 doubles the playback rate.
                if (storyboard.IsEmpty())
                {
                    storyboard = new Storyboard();
                    StoryByOrient(storyboard, img, 0, speed);
                }
                else
                {
                    storyboard.SpeedRatio = speed;
                    storyboard.Begin(img, true);
                }
            }
        }
        /// <summary>
        /// 运行模式效果调整
        /// </summary>
        /// <param name="runMode"></param>
        /// <param name="image"></param>
        /// <param name="serialNumber"></param>
        private void IduRunMode(SystemDiagramRunmode runMode, Image image, int serialNumber)
        {
            // Unlisted modes fall to default and leave the image unchanged.
            switch (runMode)
            {
                case SystemDiagramRunmode.关机:
                    image.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.IDU_off);
                    break;
                case SystemDiagramRunmode.制冷:
                    image.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.IDU_EVAP);
                    break;
                case SystemDiagramRunmode.制热:
                    image.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.IDU_COND);
                    break;
                default:
                    break;
            }
        }

        private void OduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            // oduRunmode is written first because INVRunSttaus, called below, reads it. Any mode
            // other than 关机 shows the four-way valve on and re-evaluates the circuit from
            // Odu_CompressorSpeed1. 关机 shows it off and forces INVRunSttaus(false), which stops
            // every pipe.
            oduRunmode = runMode;
            if (runMode != SystemDiagramRunmode.关机)
            {
                img_odu_ESC.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.four_way_valve_on);
                INVRunSttaus(Odu_CompressorSpeed1 > 0);
            }
            if (runMode == SystemDiagramRunmode.关机)
            {
                image.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.condenser_off);
                img_odu_ESC.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.four_way_valve_off);
                INVRunSttaus(false);
            }
            // 制冷 shows condenser_cond on the ODU image and 制热 shows condenser_Evap.
            if (runMode == SystemDiagramRunmode.制冷)
            {
                image.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.condenser_cond);
            }
            if (runMode == SystemDiagramRunmode.制热)
            {
                image.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.condenser_Evap);
            }
        }

        /// <summary>
        /// 逆变器运转效果调整
        /// </summary>
        /// <param name="status"></param>
        private void INVRunSttaus(bool status)
        {
            // The circuit runs only when a true status arrives while the mode is not 关机; otherwise
            // every animated pipe is stopped and the pipeline5 and pipeline6 groups are greyed.
            // When running, mode-independent colors are set first, then the IDU EXV handlers are
            // re-run with the latest openings, then mode-specific directions are applied.
            if (status && oduRunmode != SystemDiagramRunmode.关机)
            {
                if (oduRunmode != SystemDiagramRunmode.关机)
                {
                    // Pipes 2_4 to 2_9 get only their color here. Their directions come from the
                    // 制冷 or 制热 block below, so any other mode keeps their previous directions.
                    pipeline2_4.SetColor = colorHeat_Shallow;
                    pipeline2_5.SetColor = colorHeat_Shallow;
                    pipeline2_6.SetColor = colorHeat_Shallow;
                    pipeline2_7.SetColor = colorHeat_Shallow;
                    pipeline2_8.SetColor = colorHeat_Shallow;
                    pipeline2_9.SetColor = colorHeat_Shallow;
                    pipeline3_1.SetColor = colorHeat_Deep;
                    pipeline3_1.Direction = OrientationEnum.Reverse;
                    pipeline3_2.SetColor = colorHeat_Deep;
                    pipeline3_2.Direction = OrientationEnum.Reverse;
                    pipeline3_3.SetColor = colorHeat_Deep;
                    pipeline3_3.Direction = OrientationEnum.Forward;
                    pipeline3_4.SetColor = colorHeat_Deep;
                    pipeline3_4.Direction = OrientationEnum.Reverse;
                    pipeline4_1.SetColor = colorCool;
                    pipeline4_1.Direction = OrientationEnum.Reverse;
                    pipeline4_2.SetColor = colorCool;
                    pipeline4_2.Direction = OrientationEnum.Forward;
                    pipeline4_3.SetColor = colorCool;
                    pipeline4_3.Direction = OrientationEnum.Forward;
                    pipeline4_4.SetColor = colorCool;
                    pipeline4_4.Direction = OrientationEnum.Reverse;
                    pipeline4_5.SetColor = colorCool;
                    pipeline4_5.Direction = OrientationEnum.Forward;
                    pipeline4_6.SetColor = colorCool;
                    pipeline4_6.Direction = OrientationEnum.Forward;
                    pipeline4_7.SetColor = colorCool;
                    pipeline4_7.Direction = OrientationEnum.Reverse;
                    pipeline4_8.SetColor = colorCool;
                    pipeline4_8.Direction = OrientationEnum.Reverse;
                    pipeline4_9.SetColor = colorCool;
                    pipeline4_9.Direction = OrientationEnum.Reverse;
                    pipeline4_10.SetColor = colorCool;
                    pipeline4_10.Direction = OrientationEnum.Forward;
                    pipeline6_1.Stroke = colorHeat_Deep;
                    pipeline6_2.Stroke = colorHeat_Deep;
                    pipeline6_4.Stroke = colorHeat_Shallow;
                    pipeline6_3.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_on);

                    // These handlers call Dispatcher.Invoke again, which runs inline on the UI
                    // thread, so each IDU branch is updated before this method continues.
                    V8SysDiagram1_2_IduExv1(Idu_Exv_1);
                    V8SysDiagram1_2_IduExv2(Idu_Exv_2);
                    V8SysDiagram1_2_IduExv3(Idu_Exv_3);
                }
                // 制冷 paints pipeline1_1 to 1_3 with colorCool, pipeline2_1 and 2_2 with
                // colorHeat_Deep and pipeline2_3 with colorHeat_Shallow. The 制热 block swaps these
                // to deep heat and cool.
                if (oduRunmode == SystemDiagramRunmode.制冷)
                {
                    pipeline1_1.SetColor = colorCool;
                    pipeline1_1.Direction = OrientationEnum.Forward;
                    pipeline1_2.SetColor = colorCool;
                    pipeline1_2.Direction = OrientationEnum.Reverse;
                    pipeline1_3.SetColor = colorCool;
                    pipeline1_3.Direction = OrientationEnum.Reverse;

                    pipeline2_1.SetColor = colorHeat_Deep;
                    pipeline2_1.Direction = OrientationEnum.Reverse;
                    pipeline2_2.SetColor = colorHeat_Deep;
                    pipeline2_2.Direction = OrientationEnum.Forward;
                    pipeline2_3.SetColor = colorHeat_Shallow;
                    pipeline2_3.Direction = OrientationEnum.Forward;
                    pipeline2_4.Direction = OrientationEnum.Forward;
                    pipeline2_5.Direction = OrientationEnum.Forward;
                    pipeline2_6.Direction = OrientationEnum.Forward;
                    pipeline2_7.Direction = OrientationEnum.Reverse;
                    pipeline2_8.Direction = OrientationEnum.Forward;
                    pipeline2_9.Direction = OrientationEnum.Forward;
                }

                // Every direction set here is the reverse of the 制冷 block, pipe by pipe.
                if (oduRunmode == SystemDiagramRunmode.制热)
                {
                    pipeline1_1.SetColor = colorHeat_Deep;
                    pipeline1_1.Direction = OrientationEnum.Reverse;
                    pipeline1_2.SetColor = colorHeat_Deep;
                    pipeline1_2.Direction = OrientationEnum.Forward;
                    pipeline1_3.SetColor = colorHeat_Deep;
                    pipeline1_3.Direction = OrientationEnum.Forward;

                    pipeline2_1.SetColor = colorCool;
                    pipeline2_1.Direction = OrientationEnum.Forward;
                    pipeline2_2.SetColor = colorCool;
                    pipeline2_2.Direction = OrientationEnum.Reverse;
                    pipeline2_3.SetColor = colorCool;
                    pipeline2_3.Direction = OrientationEnum.Reverse;
                    pipeline2_4.Direction = OrientationEnum.Reverse;
                    pipeline2_5.Direction = OrientationEnum.Reverse;
                    pipeline2_6.Direction = OrientationEnum.Reverse;
                    pipeline2_7.Direction = OrientationEnum.Forward;
                    pipeline2_8.Direction = OrientationEnum.Reverse;
                    pipeline2_9.Direction = OrientationEnum.Reverse;
                }
            }
            else
            {
                //关闭所有管道流动效果，设为无颜色
                pipeline1_1.Stop();
                pipeline1_2.Stop();
                pipeline1_3.Stop();
                pipeline2_1.Stop();
                pipeline2_2.Stop();
                pipeline2_3.Stop();
                pipeline2_4.Stop();
                pipeline2_5.Stop();
                pipeline2_6.Stop();
                pipeline2_7.Stop();
                pipeline2_8.Stop();
                pipeline2_9.Stop();
                pipeline2_11.Stop();
                pipeline2_13.Stop();
                pipeline2_15.Stop();
                pipeline2_16.Stop();
                pipeline2_17.Stop();
                pipeline2_18.Stop();
                pipeline2_19.Stop();
                pipeline2_20.Stop();
                pipeline2_21.Stop();
                pipeline2_22.Stop();
                pipeline2_23.Stop();
                // IDU branch pipes are stopped here too, so a compressor stop clears them even
                // while their EXV openings are still positive. They are restored the next time
                // INVRunSttaus runs with the circuit on.
                pipeline1_4.Stop();
                pipeline2_10.Stop();
                pipeline1_5.Stop();
                pipeline2_12.Stop();
                pipeline1_6.Stop();
                pipeline2_14.Stop();
                pipeline3_1.Stop();
                pipeline3_2.Stop();
                pipeline3_3.Stop();
                pipeline3_4.Stop();
                pipeline4_1.Stop();
                pipeline4_2.Stop();
                pipeline4_3.Stop();
                pipeline4_4.Stop();
                pipeline4_5.Stop();
                pipeline4_6.Stop();
                pipeline4_7.Stop();
                pipeline4_8.Stop();
                pipeline4_9.Stop();
                pipeline4_10.Stop();
                // The SV7 pipes are greyed whatever the SV7 state is. V8SysDiagram1_2_OduSv7
                // lights them again only on its next ON event.
                pipeline5_1.Stroke = colorOff;
                pipeline5_3.Stroke = colorOff;
                pipeline5_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_off);
                pipeline6_1.Stroke = colorOff;
                pipeline6_2.Stroke = colorOff;
                pipeline6_4.Stroke = colorOff;
                pipeline6_3.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_off);
            }
        }

        #endregion
    }
}
