/*
 * Drives a live WPF refrigerant diagram of one outdoor unit and up to three indoor units,
 * recolouring, animating and showing or hiding pipe, valve, fan and coil controls as the base
 * class raises state events. The constructor subscribes one handler per event. Loaded adapts the
 * layout to the isFigure2/isFigure6 flags, hides the indoor units and loads InfoBox ranges through
 * SystemParameter_DAL, and Unloaded detaches the handlers. Each handler marshals onto the
 * dispatcher and then decides from shared state: the oduRunmode field, which OduRunMode stores,
 * plus base-class values such as Odu_CompressorSpeed1, Odu_ExvC and the Odu_Sv texts. INVRunSttaus
 * repaints the main loop and replays the indoor EXV, SV6 and EXV B handlers with their last
 * values, so a change of mode or compressor state realigns those branches without new events.
 */
using model;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using util;
using dal;
using frontend.Properties;
using OrientationEnum = model.OrientationEnum;

namespace frontend.Controll.SystemDiagram.V6.heat
{
    /// <summary>
    /// V6_HeatSysDiagram1_2_6.xaml 的交互逻辑
    /// </summary>
    public partial class V6_HeatSysDiagram1_2_6 : SystemDiagramBaseV6
    {
        #region 参数

        /// <summary>
        /// Layout variant flags. They are read only in Loaded and in the pipe handlers, so they
        /// must be set before the control loads.
        /// </summary>
        public bool isFigure2;
        /// <summary>
        /// Both flags may be set at once. Figure 6's Loaded adjustments include figure 2's margins,
        /// and INVRunSttaus routes the shared leg through pipeline2_31/2_32 whenever either flag is
        /// true.
        /// </summary>
        public bool isFigure6;

        /// <summary>
        /// 室外机运行模式
        /// </summary>
        private SystemDiagramRunmode oduRunmode;

        /// <summary>
        /// 室外风机板
        /// </summary>
        private Storyboard storyboardOduFan1 = null;

        /// <summary>
        /// 室内风机板
        /// </summary>
        private Storyboard storyboardIduFan1 = null;

        /// <summary>
        /// 室内风机板
        /// </summary>
        private Storyboard storyboardIduFan2 = null;

        /// <summary>
        /// 室内风机板
        /// </summary>
        private Storyboard storyboardIduFan3 = null;

        /// <summary>
        /// 关闭状态的线条颜色
        /// </summary>
        private SolidColorBrush colorOff = new SolidColorBrush(Color.FromRgb(184, 184, 184));

        /// <summary>
        /// 自定义颜色
        /// </summary>
        private SolidColorBrush colorCool = new SolidColorBrush(Color.FromRgb(0, 145, 215));

        /// <summary>
        /// 自定义颜色
        /// </summary>
        private SolidColorBrush colorHeat_Deep = new SolidColorBrush(Color.FromRgb(255, 106, 0));

        /// <summary>
        /// 自定义颜色
        /// </summary>
        private SolidColorBrush colorHeat_Shallow = new SolidColorBrush(Color.FromRgb(255, 196, 0));

        /// <summary>
        /// Singleton parameter store, read only once per Loaded to fetch the outdoor and indoor
        /// parameter lists that set the InfoBox ranges.
        /// </summary>
        SystemParameter_DAL systemParameter_DAL = SystemParameter_DAL.Instance;

        #endregion
        #region 初始化

        /// <summary>
        /// InitializeComponent has to run before any handler can fire, because every handler
        /// reaches the named XAML controls directly. Subscribing here rather than in Loaded means
        /// events raised before the first Loaded are already handled.
        /// </summary>
        public V6_HeatSysDiagram1_2_6()
        {
            InitializeComponent();

            // 将数据上下文源指定为当前。
            this.DataContext = this;

            // The layout adjustments and the parameter ranges depend on the variant flags, so they
            // are applied on Loaded rather than here.
            this.Loaded += V6_HeatSysDiagram1_2_6_Loaded;
            this.Unloaded += V6_HeatSysDiagram1_2_6_Unloaded;

            // The outdoor events feed the state the other handlers read: the run-mode event stores
            // oduRunmode, and the compressor event decides whether the main loop animates, so most
            // valve handlers only take effect after both have been reported.
            OduRunEvent += V6_HeatSysDiagram1_2_6_OduRun;
            OduFanSpeed1Event += V6_HeatSysDiagram1_2_6_OduFanSpeed1;
            Odu_CompressorSpeed1Event += V6_HeatSysDiagram1_2_6_Odu_CompressorSpeed1;
            OduSv4Event += V6_HeatSysDiagram1_2_6_OduSv4;
            OduSv5Event += V6_HeatSysDiagram1_2_6_OduSv5;
            OduSv6Event += V6_HeatSysDiagram1_2_6_OduSv6;
            OduSv7Event += V6_HeatSysDiagram1_2_6_OduSv7;
            OduSv8AEvent += V6_HeatSysDiagram1_2_6_OduSv8A;
            OduHPSEvent += V6_HeatSysDiagram1_2_6_OduHPS;
            OduExvBEvent += V6_HeatSysDiagram1_2_6_OduExvB;
            OduExvCEvent += V6_HeatSysDiagram1_2_6_OduExvC;


            // Each indoor fan has its own storyboard field, passed by ref to FanSpeedControl, so
            // the three fans start, change speed and stop independently.
            IduFanSpeed1Event += V6_HeatSysDiagram1_2_6_IduFanSpeed1;
            IduFanSpeed2Event += V6_HeatSysDiagram1_2_6_IduFanSpeed2;
            IduFanSpeed3Event += V6_HeatSysDiagram1_2_6_IduFanSpeed3;


            // Indoor run events only swap each unit's coil image; indoor pipe animation comes from
            // the EXV events and from INVRunSttaus, not from here.
            IduRun1Event += V6_HeatSysDiagram1_2_6_IduRun1;
            IduRun2Event += V6_HeatSysDiagram1_2_6_IduRun2;
            IduRun3Event += V6_HeatSysDiagram1_2_6_IduRun3;


            // The indoor EXV handlers take a double opening, unlike the outdoor EXV B and C
            // handlers, which take an int.
            IduExv1Event += V6_HeatSysDiagram1_2_6_IduExv1;
            IduExv2Event += V6_HeatSysDiagram1_2_6_IduExv2;
            IduExv3Event += V6_HeatSysDiagram1_2_6_IduExv3;

            /*室内机*/
            Idu1IsExistEvent += V6_HeatSysDiagram1_2_6_Idu1IsExist;
            // Existence events drive Visible or Collapsed on the same fifteen controls per unit
            // that Loaded sets Hidden.
            Idu2IsExistEvent += V6_HeatSysDiagram1_2_6_Idu2IsExist;
            Idu3IsExistEvent += V6_HeatSysDiagram1_2_6_Idu3IsExist;
        }

        /// <summary>
        /// Runs on every Loaded, after the caller has set the variant flags. Because it hides every
        /// indoor-unit control without checking, an IsExist event handled before Loaded is
        /// overridden, and that unit stays hidden until the event arrives again.
        /// </summary>
        private void V6_HeatSysDiagram1_2_6_Loaded(object sender, RoutedEventArgs e)
        {
            // Figure 2 and figure 6 share a relocated EXV A icon and label; figure 6 also drops
            // the EXV B branch.
            if (isFigure2)
            {
                // Figure 2 moves only EXV A's icon and label. EXV B and its pipes stay visible,
                // and OduExvB still animates pipes 2_24 to 2_27 in this layout.
                img_idu_ExvA.Margin = new Thickness(612, 75, 0, 0);
                OduDeviceElectronicExpansion1.Margin = new Thickness(640, 64, 0, 0);
            }

            // If both flags are set, this block writes the same two margins again, so the result
            // matches figure 6 alone.
            if (isFigure6)
            {
                // These four pipes are the EXV B branch. OduExvB returns early when isFigure6 is
                // set, so collapsing them here leaves no handler that animates them in this
                // layout.
                pipeline2_24.Visibility = Visibility.Collapsed;
                pipeline2_25.Visibility = Visibility.Collapsed;
                pipeline2_26.Visibility = Visibility.Collapsed;
                pipeline2_27.Visibility = Visibility.Collapsed;
                OduDeviceElectronicExpansion2.Visibility = Visibility.Collapsed;
                img_idu_ExvB.Visibility = Visibility.Collapsed;
                img_idu_ExvA.Margin = new Thickness(612, 75, 0, 0);
                OduDeviceElectronicExpansion1.Margin = new Thickness(640, 64, 0, 0);
            }

            // The default layout has neither the line 7 capillary with SV7 nor the 2_31/2_32 leg,
            // and it has no EXV B.
            if (!isFigure2 && !isFigure6)
            {
                pipeline7_1.Visibility = Visibility.Collapsed;
                pipeline7_2.Visibility = Visibility.Collapsed;
                pipeline7_3.Visibility = Visibility.Collapsed;
                pipeline7_4.Visibility = Visibility.Collapsed;
                img_odu_SV7.Visibility = Visibility.Collapsed;
                infoBox_Odu_SV7.Visibility = Visibility.Collapsed;

                // In the default layout INVRunSttaus colours pipeline2_26/2_27 instead of 2_32, so
                // hiding 2_31/2_32 here keeps the two routes from being drawn together.
                pipeline2_31.Visibility = Visibility.Collapsed;
                pipeline2_32.Visibility = Visibility.Collapsed;
                OduDeviceElectronicExpansion2.Visibility = Visibility.Collapsed;
                img_idu_ExvB.Visibility = Visibility.Collapsed;
            }
            // Indoor units start hidden (keeping their layout space) until an IsExist event shows
            // them or collapses them.
            img_idu_EXV_1.Visibility = Visibility.Hidden;
            // Hidden keeps each control's layout slot. Only the IsExist handlers later switch to
            // Visible or Collapsed.
            Exv_1.Visibility = Visibility.Hidden;
            img_idu_T1_1.Visibility = Visibility.Hidden;
            IduT1Temperature_1.Visibility = Visibility.Hidden;
            img_odu_T2_1.Visibility = Visibility.Hidden;
            IduT2Temperature_1.Visibility = Visibility.Hidden;
            img_idu_T2B_1.Visibility = Visibility.Hidden;
            IduT2bTemperature_1.Visibility = Visibility.Hidden;
            img_idu1.Visibility = Visibility.Hidden;
            img_idu_fan1Base.Visibility = Visibility.Hidden;
            img_idu_fan1.Visibility = Visibility.Hidden;
            idu1_title.Visibility = Visibility.Hidden;
            pipeline2_10.Visibility = Visibility.Hidden;
            pipeline2_11.Visibility = Visibility.Hidden;
            pipeline1_4.Visibility = Visibility.Hidden;

            // Indoor unit 2 gets the same fifteen controls as unit 1, with its pipes pipeline2_12,
            // 2_13 and 1_5.
            img_idu_EXV_2.Visibility = Visibility.Hidden;
            Exv_2.Visibility = Visibility.Hidden;
            img_idu_T1_2.Visibility = Visibility.Hidden;
            IduT1Temperature_2.Visibility = Visibility.Hidden;
            img_odu_T2_2.Visibility = Visibility.Hidden;
            IduT2Temperature_2.Visibility = Visibility.Hidden;
            img_idu_T2B_2.Visibility = Visibility.Hidden;
            IduT2bTemperature_2.Visibility = Visibility.Hidden;
            img_idu2.Visibility = Visibility.Hidden;
            img_idu_fan2Base.Visibility = Visibility.Hidden;
            img_idu_fan2.Visibility = Visibility.Hidden;
            idu2_title.Visibility = Visibility.Hidden;
            pipeline2_12.Visibility = Visibility.Hidden;
            pipeline2_13.Visibility = Visibility.Hidden;
            pipeline1_5.Visibility = Visibility.Hidden;

            // Indoor unit 3 likewise, with pipeline2_14, 2_15 and 1_6.
            img_idu_EXV_3.Visibility = Visibility.Hidden;
            Exv_3.Visibility = Visibility.Hidden;
            img_idu_T1_3.Visibility = Visibility.Hidden;
            IduT1Temperature_3.Visibility = Visibility.Hidden;
            img_odu_T2_3.Visibility = Visibility.Hidden;
            IduT2Temperature_3.Visibility = Visibility.Hidden;
            img_idu_T2B_3.Visibility = Visibility.Hidden;
            IduT2bTemperature_3.Visibility = Visibility.Hidden;
            img_idu3.Visibility = Visibility.Hidden;
            img_idu_fan3Base.Visibility = Visibility.Hidden;
            img_idu_fan3.Visibility = Visibility.Hidden;
            idu3_title.Visibility = Visibility.Hidden;
            pipeline2_14.Visibility = Visibility.Hidden;
            pipeline2_15.Visibility = Visibility.Hidden;
            pipeline1_6.Visibility = Visibility.Hidden;

            try
            {
                // Sets each InfoBox's display range from stored parameters, matched by the
                // control's name. Outdoor fields match when the field text contains the box name;
                // indoor fields match the other way round, when the box name contains the field
                // text, so that numbered boxes such as IduT1Temperature_1 find their shared indoor
                // entry. The first match wins, and boxes without a match keep their default range.
                List<ParametersInfoEntity> entityList = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU, false);
                // The IDU list is queried up front even when every box finds an outdoor match,
                // because the fallback lookup runs inside the loop.
                List<ParametersInfoEntity> duplexList = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU, false);
                // Only direct children of layout are scanned, so an InfoBox nested inside another
                // panel keeps its default range.
                foreach (Object uiElement in layout.Children)
                {
                    // The exact type comparison skips controls that derive from InfoBox; only
                    // plain InfoBox instances get a range.
                    if (uiElement.GetType() == typeof(InfoBox))
                    {
                        var infobox = (InfoBox)uiElement;
                        string fieldsName = infobox.Name;
                        // A null Fields value would throw here, or inside Contains on the fallback
                        // line. The catch below then ends the whole scan, so every box after that
                        // one keeps its default range.
                        var p = entityList.FirstOrDefault(f => f.Fields.Contains(fieldsName));
                        if (p == null)
                        {
                            // Reversed containment lets one indoor entry serve all three numbered
                            // boxes. For example, a field text of IduT1Temperature matches
                            // IduT1Temperature_1, _2 and _3.
                            p = duplexList.FirstOrDefault(f => fieldsName.Contains(f.Fields));
                        }
                        if (p != null)
                        {
                            // Both bounds come from the same matched entry. A match never leaves
                            // one bound from the stored data and the other from the default.
                            infobox.MaxValue = p.MaxValue;
                            infobox.MinValue = p.MinValue;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Every handler added in the constructor is removed here, so an unloaded diagram no longer
        /// receives base-class events. They are not added again on a later Loaded.
        /// </summary>
        private void V6_HeatSysDiagram1_2_6_Unloaded(object sender, RoutedEventArgs e)
        {
            // Each removal here pairs with one subscription in the constructor. A new event added
            // there needs its matching line here, or an unloaded diagram keeps reacting to it.
            OduRunEvent -= V6_HeatSysDiagram1_2_6_OduRun;
            OduFanSpeed1Event -= V6_HeatSysDiagram1_2_6_OduFanSpeed1;
            Odu_CompressorSpeed1Event -= V6_HeatSysDiagram1_2_6_Odu_CompressorSpeed1;
            OduSv4Event -= V6_HeatSysDiagram1_2_6_OduSv4;
            OduSv5Event -= V6_HeatSysDiagram1_2_6_OduSv5;
            OduSv6Event -= V6_HeatSysDiagram1_2_6_OduSv6;
            OduSv7Event -= V6_HeatSysDiagram1_2_6_OduSv7;
            OduSv8AEvent -= V6_HeatSysDiagram1_2_6_OduSv8A;
            OduHPSEvent -= V6_HeatSysDiagram1_2_6_OduHPS;
            OduExvBEvent -= V6_HeatSysDiagram1_2_6_OduExvB;
            OduExvCEvent -= V6_HeatSysDiagram1_2_6_OduExvC;

            IduFanSpeed1Event -= V6_HeatSysDiagram1_2_6_IduFanSpeed1;
            IduFanSpeed2Event -= V6_HeatSysDiagram1_2_6_IduFanSpeed2;
            IduFanSpeed3Event -= V6_HeatSysDiagram1_2_6_IduFanSpeed3;


            IduRun1Event -= V6_HeatSysDiagram1_2_6_IduRun1;
            IduRun2Event -= V6_HeatSysDiagram1_2_6_IduRun2;
            IduRun3Event -= V6_HeatSysDiagram1_2_6_IduRun3;


            IduExv1Event -= V6_HeatSysDiagram1_2_6_IduExv1;
            IduExv2Event -= V6_HeatSysDiagram1_2_6_IduExv2;
            IduExv3Event -= V6_HeatSysDiagram1_2_6_IduExv3;


            Idu1IsExistEvent -= V6_HeatSysDiagram1_2_6_Idu1IsExist;
            Idu2IsExistEvent -= V6_HeatSysDiagram1_2_6_Idu2IsExist;
            Idu3IsExistEvent -= V6_HeatSysDiagram1_2_6_Idu3IsExist;
        }
        #endregion

        #region 室外机

        /// <summary>
        /// 室外机运行模式
        /// </summary>
        /// <param name="mode"></param>
        private void V6_HeatSysDiagram1_2_6_OduRun(SystemDiagramRunmode mode)
        {
            // Events may arrive off the UI thread, so each handler marshals onto the dispatcher
            // synchronously before it touches any control.
            this.Dispatcher.Invoke(() =>
            {
                // img_odu_evap is the outdoor coil image that OduRunMode swaps. The call also
                // stores the mode that every later valve and EXV handler reads.
                OduRunMode(mode, img_odu_evap);
            });
        }

        /// <summary>
        /// 室外风机转速
        /// </summary>
        /// <param name="fanSpeed"></param>
        private void V6_HeatSysDiagram1_2_6_OduFanSpeed1(int fanSpeed)
        {
            // Invoke blocks the raising thread until the lambda finishes, so events from one
            // source are applied to the controls in the order they were raised.
            this.Dispatcher.Invoke(() =>
            {
                // Scales the outdoor fan's raw speed to the animation's speed ratio, e.g. 500
                // gives 0.14 * 500 = 70; Convert.ToInt32 rounds half to even.
                int speed = Convert.ToInt32(0.14 * fanSpeed);
                // A small raw speed can round to zero and stop the fan. For example, fanSpeed 3
                // gives 0.42, which becomes 0, while 4 gives 0.56, which becomes 1. The mode
                // checked is the base-class Odu_RunMode, not the oduRunmode field.
                FanSpeedControl(ref storyboardOduFan1, img_odu_fan1, Odu_RunMode, speed);
            });
        }

        /// <summary>
        /// 室外机-压缩机
        /// </summary>
        /// <param name="speed"></param>
        private void V6_HeatSysDiagram1_2_6_Odu_CompressorSpeed1(int speed)
        {
            // Speed 0 collapses the gauge to height 0, and the same event then runs
            // INVRunSttaus(false), which stops every main-loop pipe.
            this.Dispatcher.Invoke(() =>
            {
                // The compressor gauge fill grows linearly with speed, e.g. speed 100 gives a
                // height of 48.67.
                odu_compressorBakckground.Height = (0.4867) * speed;
                // Any non-zero speed counts as running and redraws the whole main loop.
                INVRunSttaus(speed > 0);
            });
        }

        private void V6_HeatSysDiagram1_2_6_OduSv4(bool on)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    // The bitmap resource is converted to a new BitmapSource on each call; the
                    // same pattern is used for every icon swap in this class.
                    img_odu_SV4.Source = Properties.Resources.Solenoid_valve4_on.BitmapToBitmapSource();
                    // The valve icon follows the switch at once, but the capillary line is
                    // coloured only while the unit runs with the compressor turning. Turning the
                    // valve off always greys the line.
                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_CompressorSpeed1 > 0)
                    {
                        pipeline5_1.Stroke = colorHeat_Deep;
                        pipeline5_2.Stroke = colorHeat_Deep;
                        pipeline5_4.Stroke = colorHeat_Deep;
                        pipeline5_3.Source = Properties.Resources.capillary2_on.BitmapToBitmapSource();
                    }
                }
                else
                {
                    img_odu_SV4.Source = Properties.Resources.Solenoid_valve4_off.BitmapToBitmapSource();
                    pipeline5_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
                    pipeline5_1.Stroke = colorOff;
                    pipeline5_2.Stroke = colorOff;
                    pipeline5_4.Stroke = colorOff;
                }
            });
        }

        /// <summary>
        /// When SV5 turns on but the unit is stopped or EXV C is at 17 or less, pipeline2_18 is
        /// left as it was, not stopped.
        /// </summary>
        private void V6_HeatSysDiagram1_2_6_OduSv5(bool on)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    img_odu_SV5.Source = Properties.Resources.Solenoid_valve1_on.BitmapToBitmapSource();
                    // SV5 animates its leg only when the unit is running and EXV C is open beyond
                    // 17, matching the sub-cooling rule in the EXV C handler.
                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_ExvC > 17)
                    {
                        // Only pipeline2_18 is touched here. The rest of the sub-cooling loop
                        // (2_16 to 2_23) changes only when an EXV C event arrives.
                        pipeline2_18.SetColor = colorHeat_Shallow;
                        pipeline2_18.Direction = OrientationEnum.Forward;
                    }
                }
                else
                {
                    img_odu_SV5.Source = Properties.Resources.Solenoid_valve1_off.BitmapToBitmapSource();
                    // Turning SV5 off stops just its own leg. The neighbouring sub-cooling pipes
                    // keep running until the next EXV C event re-evaluates them.
                    pipeline2_18.Stop();
                }
            });
        }

        /// <summary>
        /// 电磁阀 SV6
        /// </summary>
        private void V6_HeatSysDiagram1_2_6_OduSv6(bool on)
        {
            this.Dispatcher.Invoke(() =>
            {
                // SV6 counts as on only while the compressor turns; otherwise the icon shows off
                // and its pipes stop. The pipes flow only in Evap mode.
                if (on && Odu_CompressorSpeed1 > 0)
                {
                    img_odu_SV6.Source = Properties.Resources.Solenoid_valve2_on.BitmapToBitmapSource();
                    // Only Evap starts these three pipes. In heat mode an "on" report changes the
                    // icon but leaves the pipes in whatever state they were.
                    if (oduRunmode == SystemDiagramRunmode.制冷)
                    {
                        pipeline2_28.SetColor = colorHeat_Shallow;
                        pipeline2_28.Direction = OrientationEnum.Reverse;

                        pipeline2_29.SetColor = colorHeat_Shallow;
                        pipeline2_29.Direction = OrientationEnum.Reverse;

                        pipeline2_30.SetColor = colorHeat_Shallow;
                        pipeline2_30.Direction = OrientationEnum.Forward;
                    }
                }
                else
                {
                    img_odu_SV6.Source = Properties.Resources.Solenoid_valve2_off.BitmapToBitmapSource();
                    pipeline2_28.Stop();
                    pipeline2_29.Stop();
                    pipeline2_30.Stop();
                }
            });
        }

        private void V6_HeatSysDiagram1_2_6_OduSv7(bool on)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    // SV7 reuses SV4's valve bitmaps, so both valves look identical when in the
                    // same state.
                    img_odu_SV7.Source = Properties.Resources.Solenoid_valve4_on.BitmapToBitmapSource();
                    // Like SV4, but line 7 has no capillary image to swap, and line 7 exists only
                    // in figure 2 and 6 layouts.
                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_CompressorSpeed1 > 0)
                    {
                        // pipeline7_3 is not recoloured here or in the off branch; only the three
                        // stroke lines follow the valve.
                        pipeline7_1.Stroke = colorHeat_Deep;
                        pipeline7_2.Stroke = colorHeat_Deep;
                        pipeline7_4.Stroke = colorHeat_Deep;
                    }
                }
                else
                {
                    img_odu_SV7.Source = Properties.Resources.Solenoid_valve4_off.BitmapToBitmapSource();
                    pipeline7_1.Stroke = colorOff;
                    pipeline7_2.Stroke = colorOff;
                    pipeline7_4.Stroke = colorOff;
                }
            });
        }

        /// <summary>
        /// 电磁阀 SV8A
        /// </summary>
        private void V6_HeatSysDiagram1_2_6_OduSv8A(bool on)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    // SV8A changes only its icon. The sub-cooling pipes read the Odu_Sv8A text
                    // when the EXV C handler runs, so a change shows in the pipes only after the
                    // next EXV C event.
                    img_odu_SV8A.Source = Properties.Resources.Solenoid_valve3_on.BitmapToBitmapSource();
                }
                else
                {
                    img_odu_SV8A.Source = Properties.Resources.Solenoid_valve3_off.BitmapToBitmapSource();
                }
            });
        }

        private void V6_HeatSysDiagram1_2_6_OduHPS(bool on)
        {
            this.Dispatcher.Invoke(() =>
            {
                // One signal switches both the high- and low-pressure switch icons together.
                if (on)
                {
                    // Both icons switch together on one flag, so there is no state where only one
                    // of the two pressure switches shows as on.
                    img_odu_HPS.Source = Properties.Resources.HPS_on.BitmapToBitmapSource();
                    img_odu_LPS.Source = Properties.Resources.LPS_on.BitmapToBitmapSource();
                }
                else
                {
                    img_odu_HPS.Source = Properties.Resources.HPS_off.BitmapToBitmapSource();
                    img_odu_LPS.Source = Properties.Resources.LPS_off.BitmapToBitmapSource();
                }
            });
        }



        /// <summary>
        /// 室外膨胀阀B
        /// </summary>
        /// <param name="value"></param>
        private void V6_HeatSysDiagram1_2_6_OduExvB(int value)
        {
            // This check runs before the dispatcher call, so oduRunmode is read on the caller's
            // thread. Figure 6 hides pipes 2_24 to 2_27, so they are never animated in that
            // layout.
            if (oduRunmode == SystemDiagramRunmode.关机 || isFigure6)
            {
                // Returning here also skips the closed-valve stop below. In Stop,
                // INVRunSttaus(false) has already halted these pipes.
                return;
            }

            this.Dispatcher.Invoke(() =>
            {
                // A closed valve stops the branch. The two blocks below need a positive opening, a
                // running compressor and a matching mode, so any other case leaves the pipes as
                // they were.
                if (value <= 0)
                {
                    // value 0 and negative values both stop the branch, since the test is less
                    // than or equal to zero.
                    pipeline2_24.Stop();
                    pipeline2_25.Stop();
                    pipeline2_26.Stop();
                    pipeline2_27.Stop();
                }

                //制冷
                if (value > 0 && Odu_CompressorSpeed1 > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    // In Evap all four pipes use the shallow colour, with 2_24 flowing forward and
                    // the other three reversed.
                    pipeline2_24.SetColor = colorHeat_Shallow;
                    pipeline2_24.Direction = OrientationEnum.Forward;
                    pipeline2_25.SetColor = colorHeat_Shallow;
                    pipeline2_25.Direction = OrientationEnum.Reverse;
                    pipeline2_26.SetColor = colorHeat_Shallow;
                    pipeline2_26.Direction = OrientationEnum.Reverse;
                    pipeline2_27.SetColor = colorHeat_Shallow;
                    pipeline2_27.Direction = OrientationEnum.Reverse;
                }

                //制热
                if (value > 0 && Odu_CompressorSpeed1 > 0 && oduRunmode == SystemDiagramRunmode.制热)
                {
                    // In heat mode the first two pipes turn to the cool colour and every direction
                    // flips compared with Evap.
                    pipeline2_24.SetColor = colorCool;
                    pipeline2_24.Direction = OrientationEnum.Reverse;
                    pipeline2_25.SetColor = colorCool;
                    pipeline2_25.Direction = OrientationEnum.Forward;
                    pipeline2_26.SetColor = colorHeat_Shallow;
                    pipeline2_26.Direction = OrientationEnum.Forward;
                    pipeline2_27.SetColor = colorHeat_Shallow;
                    pipeline2_27.Direction = OrientationEnum.Forward;
                }
            });
        }

        /// <summary>
        /// 室外膨胀阀C
        /// </summary>
        /// <param name="value"></param>
        private void V6_HeatSysDiagram1_2_6_OduExvC(int value)
        {
            // Unlike EXV B, there is no isFigure6 check: the sub-cooling loop is drawn in every
            // layout.
            if (oduRunmode == SystemDiagramRunmode.关机)
            {
                return;
            }
            this.Dispatcher.Invoke(() =>
            {
                //过冷回路停止的条件：1.室外膨胀阀ExvC开度小于等于17；2.开度大于17，且SV5和SV8A都等于"OFF”状态。

                if (value <= 17 || (value > 17 && Odu_Sv5.Equals("OFF") && Odu_Sv8A.Equals("OFF")))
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

                //现实过冷回路的条件：1. 室外膨胀阀开度大于LOW_LEAKAGE_MAX(17),且压缩机发展不等于"0"，且SV8A==”ON”;2.室外膨胀阀开度大于等于LOW_LEAKAGE_MAX(17)且SV5为"ON”状态。
                if ((value > 17 && Odu_CompressorSpeed1 > 0 && Odu_Sv5.Equals("ON") && Odu_Sv8A.Equals("ON")) || (value > 17 && Odu_Sv5.Equals("ON")))
                {

                    pipeline2_16.SetColor = colorHeat_Shallow;
                    pipeline2_16.Direction = OrientationEnum.Forward;

                    pipeline2_17.SetColor = colorHeat_Shallow;
                    pipeline2_17.Direction = OrientationEnum.Forward;

                    pipeline2_18.SetColor = colorHeat_Shallow;
                    pipeline2_18.Direction = OrientationEnum.Forward;

                    pipeline2_19.SetColor = colorHeat_Shallow;
                    pipeline2_19.Direction = OrientationEnum.Forward;

                    pipeline2_20.SetColor = colorHeat_Shallow;
                    pipeline2_20.Direction = OrientationEnum.Reverse;

                    pipeline2_21.SetColor = colorHeat_Shallow;
                    pipeline2_21.Direction = OrientationEnum.Forward;

                    pipeline2_22.SetColor = colorHeat_Shallow;
                    pipeline2_22.Direction = OrientationEnum.Forward;

                    pipeline2_23.SetColor = colorHeat_Shallow;
                    pipeline2_23.Direction = OrientationEnum.Reverse;

                }

                // Runs after the block above and overrides it: with SV8A off, only the SV5 leg
                // (pipes 2_16 to 2_19) stays animated.
                if (value > 17 && Odu_CompressorSpeed1 > 0 && Odu_Sv5.Equals("ON") && Odu_Sv8A.Equals("OFF"))
                {
                    // Traced with value 20, compressor above 0, SV5 "ON" and SV8A "OFF": the block
                    // above starts 2_16 to 2_23, and this block stops 2_20 to 2_23.
                    pipeline2_20.Stop();
                    pipeline2_21.Stop();
                    pipeline2_22.Stop();
                    pipeline2_23.Stop();
                }

                // SV5 off but the opening above 17: the loop runs without the SV5 leg, so
                // pipeline2_18 is stopped last, after its neighbours are set.
                if ((value > 17 && Odu_CompressorSpeed1 > 0 && Odu_Sv5.Equals("OFF") && Odu_Sv8A.Equals("ON")) || (value > 17 && Odu_Sv5.Equals("OFF")))
                {
                    // This block runs even after the first block stopped everything. Traced with
                    // value 20 and both valves "OFF": the first block stops all eight pipes, then
                    // this block restarts every one except pipeline2_18.
                    pipeline2_16.SetColor = colorHeat_Shallow;
                    pipeline2_16.Direction = OrientationEnum.Forward;

                    pipeline2_17.SetColor = colorHeat_Shallow;
                    pipeline2_17.Direction = OrientationEnum.Forward;

                    pipeline2_19.SetColor = colorHeat_Shallow;
                    pipeline2_19.Direction = OrientationEnum.Forward;

                    pipeline2_20.SetColor = colorHeat_Shallow;
                    pipeline2_20.Direction = OrientationEnum.Reverse;

                    pipeline2_21.SetColor = colorHeat_Shallow;
                    pipeline2_21.Direction = OrientationEnum.Forward;

                    pipeline2_22.SetColor = colorHeat_Shallow;
                    pipeline2_22.Direction = OrientationEnum.Forward;

                    pipeline2_23.SetColor = colorHeat_Shallow;
                    pipeline2_23.Direction = OrientationEnum.Reverse;

                    // Stopping 2_18 after the others means the SV5 leg ends up off whichever
                    // earlier block started it.
                    pipeline2_18.Stop();
                }
            });
        }

        #endregion

        #region 室内机扇叶转动

        /// <summary>
        /// Indoor fans receive the raw speed as the storyboard speed ratio, without the 0.14
        /// scaling used for the outdoor fan.
        /// </summary>
        private void V6_HeatSysDiagram1_2_6_IduFanSpeed1(int fanSpeed)
        {
            this.Dispatcher.Invoke(() =>
            {
                // Each indoor unit passes its own base-class run mode, so a unit reported in Stop
                // stops its fan even while the others keep turning.
                FanSpeedControl(ref storyboardIduFan1, img_idu_fan1, Idu_RunMode_1, fanSpeed);
            });
        }

        private void V6_HeatSysDiagram1_2_6_IduFanSpeed2(int fanSpeed)
        {
            this.Dispatcher.Invoke(() =>
            {
                FanSpeedControl(ref storyboardIduFan2, img_idu_fan2, Idu_RunMode_2, fanSpeed);
            });
        }

        private void V6_HeatSysDiagram1_2_6_IduFanSpeed3(int fanSpeed)
        {
            this.Dispatcher.Invoke(() =>
            {
                FanSpeedControl(ref storyboardIduFan3, img_idu_fan3, Idu_RunMode_3, fanSpeed);
            });
        }

        #endregion

        #region 室内机运行模式

        /// <summary>
        /// Only the coil image changes. A mode outside the three cases in IduRunMode leaves the
        /// image unchanged.
        /// </summary>
        private void V6_HeatSysDiagram1_2_6_IduRun1(SystemDiagramRunmode mode)
        {
            this.Dispatcher.Invoke(() =>
            {
                IduRunMode(mode, img_idu1);
            });
        }

        private void V6_HeatSysDiagram1_2_6_IduRun2(SystemDiagramRunmode mode)
        {
            this.Dispatcher.Invoke(() =>
            {
                IduRunMode(mode, img_idu2);
            });
        }

        private void V6_HeatSysDiagram1_2_6_IduRun3(SystemDiagramRunmode mode)
        {
            this.Dispatcher.Invoke(() =>
            {
                IduRunMode(mode, img_idu3);
            });
        }
        #endregion
        #region 膨胀阀

        /// <summary>
        /// 室内膨胀阀A
        /// </summary>
        /// <param name="value"></param>
        private void V6_HeatSysDiagram1_2_6_IduExv1(double value)
        {
            // This runs inline when INVRunSttaus replays Idu_Exv_1, because INVRunSttaus already
            // runs on the dispatcher thread. Invoke on the owning thread runs the lambda directly.
            this.Dispatcher.Invoke(() =>
            {
                // A zero opening or an outdoor unit in Stop halts this indoor unit's three pipes.
                // Evap feeds cool liquid in and sends the return out; heat reverses both
                // directions.
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    // Only the exact value 0 stops the pipes. A negative opening matches none of
                    // the three blocks and leaves the pipes unchanged.
                    pipeline1_4.Stop();
                    pipeline2_10.Stop();
                    pipeline2_11.Stop();
                }

                // The blocks check the outdoor oduRunmode, not this unit's own mode. They do not
                // check the compressor, so an opening reported while the compressor is stopped
                // still animates this unit's pipes.
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    pipeline1_4.SetColor = colorCool;
                    pipeline1_4.Direction = OrientationEnum.Forward;

                    pipeline2_10.SetColor = colorHeat_Shallow;
                    pipeline2_10.Direction = OrientationEnum.Reverse;

                    pipeline2_11.SetColor = colorCool;
                    pipeline2_11.Direction = OrientationEnum.Reverse;

                }
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
                {
                    pipeline1_4.SetColor = colorHeat_Deep;
                    pipeline1_4.Direction = OrientationEnum.Reverse;

                    pipeline2_10.SetColor = colorHeat_Shallow;
                    pipeline2_10.Direction = OrientationEnum.Forward;

                    pipeline2_11.SetColor = colorHeat_Shallow;
                    pipeline2_11.Direction = OrientationEnum.Forward;
                }
            });
        }

        /// <summary>
        /// 室内膨胀阀B
        /// </summary>
        /// <param name="value"></param>
        private void V6_HeatSysDiagram1_2_6_IduExv2(double value)
        {
            // Same rules as indoor EXV A, applied to indoor unit 2's pipes pipeline1_5, 2_12 and
            // 2_13.
            this.Dispatcher.Invoke(() =>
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
                    pipeline1_5.Direction = OrientationEnum.Forward;

                    pipeline2_12.SetColor = colorHeat_Shallow;
                    pipeline2_12.Direction = OrientationEnum.Reverse;

                    pipeline2_13.SetColor = colorCool;
                    pipeline2_13.Direction = OrientationEnum.Reverse;

                }
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
                {
                    pipeline1_5.SetColor = colorHeat_Deep;
                    pipeline1_5.Direction = OrientationEnum.Reverse;

                    pipeline2_12.SetColor = colorHeat_Shallow;
                    pipeline2_12.Direction = OrientationEnum.Forward;

                    pipeline2_13.SetColor = colorHeat_Shallow;
                    pipeline2_13.Direction = OrientationEnum.Forward;

                }
            });
        }

        /// <summary>
        /// 室内膨胀阀c
        /// </summary>
        /// <param name="value"></param>
        private void V6_HeatSysDiagram1_2_6_IduExv3(double value)
        {
            // Same rules as indoor EXV A, applied to indoor unit 3's pipes pipeline1_6, 2_14 and
            // 2_15.
            this.Dispatcher.Invoke(() =>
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
                    pipeline1_6.Direction = OrientationEnum.Forward;

                    pipeline2_14.SetColor = colorHeat_Shallow;
                    pipeline2_14.Direction = OrientationEnum.Reverse;

                    pipeline2_15.SetColor = colorCool;
                    pipeline2_15.Direction = OrientationEnum.Reverse;

                }
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
                {
                    pipeline1_6.SetColor = colorHeat_Deep;
                    pipeline1_6.Direction = OrientationEnum.Reverse;

                    pipeline2_14.SetColor = colorHeat_Shallow;
                    pipeline2_14.Direction = OrientationEnum.Forward;

                    pipeline2_15.SetColor = colorHeat_Shallow;
                    pipeline2_15.Direction = OrientationEnum.Forward;

                }
            });
        }
        #endregion

        #region Idu

        /// <summary>
        /// Existence only changes visibility. An absent unit's pipes may still receive Stop or
        /// start calls from the EXV handlers, which have no visible effect while collapsed.
        /// </summary>
        private void V6_HeatSysDiagram1_2_6_Idu1IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                Idu1IsExist(exist);
            });
        }

        /// <summary>
        /// Collapsed, unlike the Hidden used at load, frees the layout space of an indoor unit that
        /// is absent.
        /// </summary>
        private void Idu1IsExist(bool e)
        {
            img_idu_EXV_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Exv_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T1_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            IduT1Temperature_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_odu_T2_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            IduT2Temperature_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T2B_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            IduT2bTemperature_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_fan1Base.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_fan1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            idu1_title.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_10.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_11.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline1_4.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 室内机2启动
        /// </summary>
        /// <param name="exist"></param>
        private void V6_HeatSysDiagram1_2_6_Idu2IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                Idu2IsExist(exist);
            });
        }

        /// <summary>
        /// Mirrors Idu1IsExist for unit 2. Keep the three lists in step with the three Hidden
        /// blocks in Loaded when a control is added to a unit.
        /// </summary>
        private void Idu2IsExist(bool e)
        {
            img_idu_EXV_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Exv_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T1_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            IduT1Temperature_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_odu_T2_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            IduT2Temperature_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T2B_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            IduT2bTemperature_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_fan2Base.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_fan2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            idu2_title.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_12.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_13.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline1_5.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
        }

        private void V6_HeatSysDiagram1_2_6_Idu3IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                Idu3IsExist(exist);
            });
        }

        /// <summary>
        /// Mirrors Idu1IsExist for unit 3.
        /// </summary>
        private void Idu3IsExist(bool e)
        {
            img_idu_EXV_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            Exv_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T1_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            IduT1Temperature_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_odu_T2_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            IduT2Temperature_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_T2B_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            IduT2bTemperature_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_fan3Base.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            img_idu_fan3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            idu3_title.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_14.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_15.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline1_6.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region 通用

        /// <param name="storyboard"></param>
        /// <param name="img"></param>
        /// <param name="runMode"></param>
        /// <param name="speed"></param>
        private void FanSpeedControl(ref Storyboard storyboard, Image img, SystemDiagramRunmode runMode, int speed)
        {
            // Stop mode or zero speed removes the running animation from the image and drops the
            // storyboard, so the next non-zero speed builds a fresh one.
            if (runMode == SystemDiagramRunmode.关机 || speed == 0)
            {
                // The null-conditional call covers a fan that was never started, for example a
                // first report of speed 0.
                storyboard?.Remove(img);
                // Because the storyboard is passed by ref, this clears the caller's field, such as
                // storyboardIduFan2, and not just the local parameter.
                storyboard = null;
                return;
            }

            // The first non-zero speed only creates and starts the rotation; later calls change
            // SpeedRatio on the existing storyboard and restart it on the same image as a
            // controllable animation.
            if (storyboard.IsEmpty())
            {
                storyboard = new Storyboard();
                // The new storyboard is handed to the base-class StoryByOrient together with the
                // image, 0 and the speed, and the method returns without setting SpeedRatio here.
                StoryByOrient(storyboard, img, 0, speed);
                return;
            }

            // The integer speed becomes the ratio directly. For example, an outdoor raw speed of
            // 500 arrives here as 70, which plays the rotation 70 times faster than its base
            // timeline.
            storyboard.SpeedRatio = speed;
            // Passing true makes the restarted animation controllable, so the Remove call above
            // can later take it off this image.
            storyboard.Begin(img, true);
        }

        /// <summary>
        /// 室内机运行状态
        /// </summary>
        /// <param name="runMode"></param>
        /// <param name="image"></param>
        private void IduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            // There is no default case, so any other mode value keeps the current coil image.
            switch (runMode)
            {
                case SystemDiagramRunmode.关机:
                    image.Source = Properties.Resources.IDU_off.BitmapToBitmapSource();
                    break;
                case SystemDiagramRunmode.制冷:
                    image.Source = Properties.Resources.IDU_EVAP.BitmapToBitmapSource();
                    break;
                case SystemDiagramRunmode.制热:
                    image.Source = Properties.Resources.IDU_COND.BitmapToBitmapSource();
                    break;
            }

        }

        /// <summary>
        /// 室外机运行状态
        /// </summary>
        /// <param name="runMode"></param>
        /// <param name="image"></param>
        private void OduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            // The mode is stored before anything else because INVRunSttaus and every valve handler
            // read oduRunmode to decide colours and directions.
            oduRunmode = runMode;
            // A running mode switches the four-way valve icon on and redraws the main loop at once
            // with the last compressor speed. A mode change therefore does not wait for the next
            // compressor event.
            if (runMode != SystemDiagramRunmode.关机)
            {
                // Any running mode shows the four-way valve as energised; the compressor pipes
                // animate only if the last reported speed is above zero.
                img_odu_ESC.Source = Properties.Resources.four_way_valve_on.BitmapToBitmapSource();
                INVRunSttaus(Odu_CompressorSpeed1 > 0);
            }

            if (runMode == SystemDiagramRunmode.关机)
            {
                // In Stop the coil, the four-way valve and the whole main loop go to their off
                // state together, whatever the last compressor speed was.
                image.Source = Properties.Resources.condenser_off.BitmapToBitmapSource();
                img_odu_ESC.Source = Properties.Resources.four_way_valve_off.BitmapToBitmapSource();
                INVRunSttaus(false);
            }

            // Evap (cooling) shows the outdoor coil as condenser and heat shows it as evaporator;
            // the resource names are reversed relative to the mode names on purpose.
            if (runMode == SystemDiagramRunmode.制冷)
            {
                image.Source = Properties.Resources.condenser_cond.BitmapToBitmapSource();
            }

            if (runMode == SystemDiagramRunmode.制热)
            {
                image.Source = Properties.Resources.condenser_Evap.BitmapToBitmapSource();
            }
        }



        /// <param name="status"></param>
        private void INVRunSttaus(bool status)
        {

            // Drives every always-on main-loop pipe for the current mode when the compressor runs,
            // and stops all of them otherwise. The outer check already excludes Stop, so the inner
            // check at the next level always passes; the Evap and heat branches below only set
            // directions and mode-specific colours on top of the colours set first.
            if (status && oduRunmode != SystemDiagramRunmode.关机)
            {
                    if (oduRunmode != SystemDiagramRunmode.关机)
                    {
                        // These nine pipes get only their colour here. Their directions come from
                        // the Evap or heat branch below, so a mode outside those two leaves them
                        // coloured without a newly set direction.
                        pipeline2_4.SetColor = colorHeat_Shallow;//室外机-1 -拖拽
                        pipeline2_5.SetColor = colorHeat_Shallow;//室外机-2
                        pipeline2_6.SetColor = colorHeat_Shallow;//室外机-3
                        pipeline2_7.SetColor = colorHeat_Shallow;//室外机-4
                        pipeline2_8.SetColor = colorHeat_Shallow;//室外机-5 -拖拽
                        pipeline2_9.SetColor = colorHeat_Shallow;//室外机-6
                        pipeline2_33.SetColor = colorHeat_Shallow;//室外机-7 -拖拽
                        pipeline2_34.SetColor = colorHeat_Shallow;//室外机-8
                        pipeline2_35.SetColor = colorHeat_Shallow;//室外机-9 -拖拽


                        // Figure 2 and figure 6 layouts route this leg through pipeline2_31/2_32;
                        // the default layout hides those and uses pipeline2_24 to 2_27 instead, so
                        // the two sets must stay mutually exclusive here and in the Evap and heat
                        // branches.
                        if (isFigure2 || isFigure6)
                        {
                            pipeline2_32.SetColor = colorHeat_Shallow;
                        }
                        else
                        {
                            pipeline2_26.SetColor = colorHeat_Shallow;
                            pipeline2_27.SetColor = colorHeat_Shallow;
                        }

                        pipeline3_1.SetColor = colorHeat_Deep;
                        pipeline3_1.Direction = OrientationEnum.Forward;
                        pipeline3_2.SetColor = colorHeat_Deep;
                        pipeline3_2.Direction = OrientationEnum.Forward;
                        pipeline3_3.SetColor = colorHeat_Deep;
                        pipeline3_3.Direction = OrientationEnum.Reverse;
                        pipeline3_4.SetColor = colorHeat_Deep;
                        pipeline3_4.Direction = OrientationEnum.Forward;

                        pipeline4_1.SetColor = colorCool;
                        pipeline4_1.Direction = OrientationEnum.Forward;
                        pipeline4_2.SetColor = colorCool;
                        pipeline4_2.Direction = OrientationEnum.Reverse;
                        pipeline4_3.SetColor = colorCool;
                        pipeline4_3.Direction = OrientationEnum.Reverse;
                        pipeline4_4.SetColor = colorCool;
                        pipeline4_4.Direction = OrientationEnum.Forward;
                        pipeline4_5.SetColor = colorCool;
                        pipeline4_5.Direction = OrientationEnum.Reverse;
                        pipeline4_6.SetColor = colorCool;
                        pipeline4_6.Direction = OrientationEnum.Reverse;
                        pipeline4_7.SetColor = colorCool;
                        pipeline4_7.Direction = OrientationEnum.Forward;
                        pipeline4_8.SetColor = colorCool;
                        pipeline4_8.Direction = OrientationEnum.Forward;
                        pipeline4_9.SetColor = colorCool;
                        pipeline4_9.Direction = OrientationEnum.Forward;
                        pipeline4_10.SetColor = colorCool;
                        pipeline4_10.Direction = OrientationEnum.Reverse;

                        //室内去室外
                        pipeline6_1.Stroke = colorHeat_Deep;
                        pipeline6_2.Stroke = colorHeat_Deep;
                        pipeline6_4.Stroke = colorHeat_Shallow;
                        pipeline6_3.Source = Properties.Resources.capillary2_on.BitmapToBitmapSource();

                        //脉冲膨胀阀
                        V6_HeatSysDiagram1_2_6_IduExv1(Idu_Exv_1);
                        // Replays the last reported openings of all three indoor EXVs, so each
                        // unit's pipes pick up the new mode's colours and directions without
                        // waiting for fresh EXV events.
                        V6_HeatSysDiagram1_2_6_IduExv2(Idu_Exv_2);
                        V6_HeatSysDiagram1_2_6_IduExv3(Idu_Exv_3);

                        // Odu_Sv6 is a text state; an empty value counts as off, and any value
                        // containing "ON" counts as on.
                        V6_HeatSysDiagram1_2_6_OduSv6(!Odu_Sv6.IsEmpty() && Odu_Sv6.Contains("ON"));
                        // This replay runs before the Evap and heat branches below, which set
                        // pipes 2_24 to 2_27 again in the default layout, so those later settings
                        // are the ones that stay.
                        V6_HeatSysDiagram1_2_6_OduExvB(Odu_ExvB);
                    }

                    if (oduRunmode == SystemDiagramRunmode.制冷)
                    {

                        pipeline1_1.SetColor = colorCool;
                        pipeline1_1.Direction = OrientationEnum.Reverse;
                        pipeline1_2.SetColor = colorCool;
                        pipeline1_2.Direction = OrientationEnum.Forward;
                        pipeline1_3.SetColor = colorCool;
                        pipeline1_3.Direction = OrientationEnum.Forward;
                        pipeline2_1.SetColor = colorHeat_Deep;
                        pipeline2_1.Direction = OrientationEnum.Forward;
                        pipeline2_2.SetColor = colorHeat_Deep;
                        pipeline2_2.Direction = OrientationEnum.Reverse;
                        pipeline2_3.SetColor = colorHeat_Shallow;
                        pipeline2_3.Direction = OrientationEnum.Reverse;

                        // The directions here must stay the exact opposites of those in the heat
                        // branch, pipe by pipe, or switching modes would show a pipe flowing the
                        // same way in both modes.
                        pipeline2_4.Direction = OrientationEnum.Reverse;
                        pipeline2_5.Direction = OrientationEnum.Reverse;
                        pipeline2_6.Direction = OrientationEnum.Reverse;
                        pipeline2_7.Direction = OrientationEnum.Forward;
                        pipeline2_8.Direction = OrientationEnum.Reverse;
                        pipeline2_9.Direction = OrientationEnum.Reverse;
                        pipeline2_33.Direction = OrientationEnum.Forward;
                        pipeline2_34.Direction = OrientationEnum.Reverse;
                        pipeline2_35.Direction = OrientationEnum.Reverse;
                        // pipeline2_36 is a bend control started with colour and direction in one
                        // call, unlike the straight pipes, which take SetColor and Direction
                        // separately.
                        pipeline2_36.Start(colorHeat_Shallow, OrientationEnum.Reverse);

                        // The figure 2/6 route sets 2_31's colour here, because only 2_32 received
                        // a colour in the shared block above.
                        if (isFigure2 || isFigure6)
                        {
                            pipeline2_31.SetColor = colorHeat_Shallow;
                            pipeline2_31.Direction = OrientationEnum.Reverse;

                            pipeline2_32.Direction = OrientationEnum.Reverse;
                        }
                        else
                        {
                            pipeline2_24.SetColor = colorHeat_Shallow;
                            pipeline2_24.Direction = OrientationEnum.Forward;
                            pipeline2_25.SetColor = colorHeat_Shallow;
                            pipeline2_25.Direction = OrientationEnum.Reverse;

                            pipeline2_26.Direction = OrientationEnum.Reverse;
                            pipeline2_27.Direction = OrientationEnum.Reverse;
                        }

                    }

                    if (oduRunmode == SystemDiagramRunmode.制热)
                    {
                        pipeline1_1.SetColor = colorHeat_Deep;
                        pipeline1_1.Direction = OrientationEnum.Forward;
                        pipeline1_2.SetColor = colorHeat_Deep;
                        pipeline1_2.Direction = OrientationEnum.Reverse;
                        pipeline1_3.SetColor = colorHeat_Deep;
                        pipeline1_3.Direction = OrientationEnum.Reverse;

                        pipeline2_1.SetColor = colorCool;
                        pipeline2_1.Direction = OrientationEnum.Reverse;
                        pipeline2_2.SetColor = colorCool;
                        pipeline2_2.Direction = OrientationEnum.Forward;
                        pipeline2_3.SetColor = colorCool;
                        pipeline2_3.Direction = OrientationEnum.Forward;

                        pipeline2_4.Direction = OrientationEnum.Forward;
                        pipeline2_5.Direction = OrientationEnum.Forward;
                        pipeline2_6.Direction = OrientationEnum.Forward;
                        pipeline2_7.Direction = OrientationEnum.Reverse;
                        pipeline2_8.Direction = OrientationEnum.Forward;
                        pipeline2_9.Direction = OrientationEnum.Forward;
                        pipeline2_33.Direction = OrientationEnum.Reverse;
                        pipeline2_34.Direction = OrientationEnum.Forward;
                        pipeline2_35.Direction = OrientationEnum.Forward;
                        // The bend keeps the shallow colour in both modes; only its direction
                        // changes.
                        pipeline2_36.Start(colorHeat_Shallow, OrientationEnum.Forward);

                        if (isFigure2 || isFigure6)
                        {
                            // In heat mode the figure 2/6 leg uses the cool colour for 2_31 while
                            // 2_32 keeps the shallow colour set above.
                            pipeline2_31.SetColor = colorCool;
                            pipeline2_31.Direction = OrientationEnum.Forward;

                            pipeline2_32.Direction = OrientationEnum.Forward;
                        }
                        else
                        {
                            // In the default layout, heat turns 2_24 and 2_25 cool while 2_26 and
                            // 2_27 keep the shallow colour from the shared block.
                            pipeline2_24.SetColor = colorCool;
                            pipeline2_24.Direction = OrientationEnum.Reverse;
                            pipeline2_25.SetColor = colorCool;
                            pipeline2_25.Direction = OrientationEnum.Forward;

                            pipeline2_26.Direction = OrientationEnum.Forward;
                            pipeline2_27.Direction = OrientationEnum.Forward;
                        }
                    }
            }
            else
            {
                // Compressor stopped or outdoor unit in Stop: every animated pipe is halted and
                // the capillary lines 5 and 6 are drawn in the off colour. Line 7 is not reset
                // here; it follows only the SV7 handler.
                pipeline1_1.Stop();
                // Only pipes are reset. Valve, coil and switch icons keep their last images, so an
                // SV icon can still show "on" while its pipes stand still.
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

                // The indoor pipes are stopped here too, so a later restart depends on the EXV
                // replay in the running branch above.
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
                pipeline2_24.Stop();
                pipeline2_25.Stop();
                pipeline2_26.Stop();
                pipeline2_27.Stop();
                pipeline2_28.Stop();
                pipeline2_29.Stop();
                pipeline2_30.Stop();
                pipeline2_31.Stop();
                pipeline2_32.Stop();
                pipeline2_33.Stop();
                pipeline2_34.Stop();
                pipeline2_35.Stop();
                pipeline2_36.Stop();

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

                pipeline5_1.Stroke = colorOff;
                pipeline5_2.Stroke = colorOff;
                pipeline5_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
                pipeline5_4.Stroke = colorOff;

                pipeline6_1.Stroke = colorOff;
                pipeline6_2.Stroke = colorOff;
                pipeline6_4.Stroke = colorOff;
                pipeline6_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();

            }
        }
        #endregion
    }


}
