/*
 * Drives an animated WPF pipeline diagram from device events. The constructor attaches a handler
 * to each event it uses, and every handler moves onto the UI thread with Dispatcher.Invoke before
 * it swaps valve, heat-exchanger, HPS and fan images or sets colour, direction or Stop on the
 * pipeline controls. The mode last passed to OduRunMode is kept in oduRunmode. The valve and
 * expansion-valve handlers read it along with the compressor speeds and the valve strings, so a
 * mode change must arrive before the readings that depend on it. INVRunSttaus does the central
 * recompute: it first colours the legs for the current mode, then stops the legs of any compressor
 * at rest.
 */
using log4net;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using util;

using model;
using System.Data.SqlTypes;
using System.Net.NetworkInformation;
using frontend.Properties;
using System.Windows.Media.Animation;
using System.Windows.Media.Converters;

namespace frontend.Controll.SystemDiagram
{
    /// <summary>
    /// V8SysDiagram4_5.xaml 的交互逻辑
    /// </summary>
    public partial class V8SysDiagram4_5 : SystemDiagramBaseV8
    {
        /// <summary>
        /// Last mode passed to OduRunMode, which is the only place it is written. The valve
        /// handlers, the expansion-valve handlers and INVRunSttaus read it to decide whether pipes
        /// are coloured and in which directions. It is a separate member from Odu_RunMode, which
        /// the Odu fan handlers pass to FanSpeedControl, so the two can disagree.
        /// </summary>
        private SystemDiagramRunmode oduRunmode;
        /// <summary>
        /// Set once from the constructor argument and never changed. Loaded uses it to pick the SV6
        /// layout or the ExvB layout. INVRunSttaus uses it to pick how pipeline2_31 to 2_34 are
        /// driven in each mode.
        /// </summary>
        private bool isEXVBVisible;

        /// <summary>
        /// Running fan animations, one per Odu fan image. FanSpeedControl receives these by ref, so
        /// it can replace or clear the field itself. Null means no animation is attached.
        /// INVRunSttaus also clears both of these fields when both compressors are at rest.
        /// </summary>
        private Storyboard storyboardOduFan1 = null;
        private Storyboard storyboardOduFan2 = null;

        /// <summary>
        /// Storyboards for the three Idu fan images, handled the same way through FanSpeedControl.
        /// Unlike the Odu fields, only FanSpeedControl ever touches them, so they are cleared only
        /// by an off mode or a zero reading for that fan.
        /// </summary>
        private Storyboard storyboardIduFan1 = null;
        private Storyboard storyboardIduFan2 = null;
        private Storyboard storyboardIduFan3 = null;

        /// <summary>
        /// Shared brushes reused by every pipeline update instead of being created per call.
        /// colorOff is the Stroke for idle pipeline5_x, 6_x and 7_x lines. The other three go to
        /// SetColor or Stroke depending on mode and leg.
        /// </summary>
        SolidColorBrush colorOff = new SolidColorBrush(Color.FromRgb(0xb8, 0xb8, 0xb8));
        SolidColorBrush colorCool = new SolidColorBrush(Color.FromRgb(0x00, 0x91, 0xd7));
        SolidColorBrush colorHeat_Deep = new SolidColorBrush(Color.FromRgb(0xff, 0x6a, 0x00));
        SolidColorBrush colorHeat_Shallow = new SolidColorBrush(Color.FromRgb(0xff, 0xc4, 0x00));

        /// <summary>
        /// isExvb defaults to false, which gives the SV6 layout. DataContext is the control itself,
        /// so bindings in its XAML resolve against its own members. Loaded sets every Idu element
        /// to Hidden. An Idu*IsExist(true) handled before Loaded is therefore overwritten, and the
        /// unit shows again only on a later IsExist event.
        /// </summary>
        public V8SysDiagram4_5(bool isExvb = false)
        {
            isEXVBVisible = isExvb;
            // Must run before any handler fires, because every handler reaches named XAML elements
            // such as img_odu_SV5 and pipeline2_18 that it creates.
            InitializeComponent();
            DataContext = this;
            Loaded += V8SysDiagram4_5_Loaded;
            Unloaded += V8SysDiagram4_5_Unloaded;
            #region 注册事件
            // Each event gets exactly one handler here. The matching removals are in the Unloaded
            // handler, and nothing attaches them again if the control is loaded a second time.
            OduRunEvent += V8SysDiagram4_5_OduRun;
            OduFanSpeed1Event += V8SysDiagram4_5_OduFanSpeed1;
            OduFanSpeed2Event += V8SysDiagram4_5_OduFanSpeed2;
            Odu_CompressorSpeed1Event += V8SysDiagram4_5_Odu_CompressorSpeed1;
            Odu_CompressorSpeed2Event += V8SysDiagram4_5_Odu_CompressorSpeed2;
            OduSv5Event += V8SysDiagram4_5_OduSv5;
            OduSv6Event += V8SysDiagram4_5_OduSv6;
            OduSv7Event += V8SysDiagram4_5_OduSv7;
            OduSv8AEvent += V8SysDiagram4_5_OduSv8A;
            OduSv8BEvent += V8SysDiagram4_5_OduSv8B;
            OduHPSEvent += V8SysDiagram4_5_OduHPS;
            OduExvCEvent += V8SysDiagram4_5_OduExvC;
            IduFanSpeed1Event += V8SysDiagram4_5_IduFanSpeed1;
            IduFanSpeed2Event += V8SysDiagram4_5_IduFanSpeed2;
            IduFanSpeed3Event += V8SysDiagram4_5_IduFanSpeed3;
            IduRun1Event += V8SysDiagram4_5_IduRun1;
            IduRun2Event += V8SysDiagram4_5_IduRun2;
            IduRun3Event += V8SysDiagram4_5_IduRun3;
            IduExv1Event += V8SysDiagram4_5_IduExv1;
            IduExv2Event += V8SysDiagram4_5_IduExv2;
            IduExv3Event += V8SysDiagram4_5_IduExv3;

            Idu1IsExistEvent += V8SysDiagram4_5_Idu1IsExist;
            Idu2IsExistEvent += V8SysDiagram4_5_Idu2IsExist;
            Idu3IsExistEvent += V8SysDiagram4_5_Idu3IsExist;
            #endregion
        }
        #region 事件处理
        /// <summary>
        /// Sets the starting visibility each time the control is loaded. It first shows one of two
        /// alternative valve layouts based on isEXVBVisible, then sets every element of all three
        /// Idu units to Hidden. Hidden keeps each element's layout space, whereas the Idu*IsExist
        /// methods use Collapsed for an absent unit, so the first IsExist event can shift the
        /// layout.
        /// </summary>
        private void V8SysDiagram4_5_Loaded(object sender, RoutedEventArgs e)
        {
            // With ExvB shown, SV6, its info box and img_odu_way3 are collapsed. This also makes
            // the OduSv6 handler return at once, because it checks whether infoBox_Odu_SV6 is
            // visible.
            if (isEXVBVisible)
            {
                #region exvb visible
                infoBox_Odu_SV6.Visibility = Visibility.Collapsed;
                img_odu_SV6.Visibility = Visibility.Collapsed;
                img_odu_way3.Visibility = Visibility.Collapsed;


                img_odu_ExvB.Visibility = Visibility.Visible;
                Odu_EXV2.Visibility = Visibility.Visible;
                #endregion exvb visible
            }
            else
            {
                #region exvb hide
                infoBox_Odu_SV6.Visibility = Visibility.Visible;
                img_odu_SV6.Visibility = Visibility.Visible;
                img_odu_way3.Visibility = Visibility.Visible;

                img_odu_ExvB.Visibility = Visibility.Collapsed;
                Odu_EXV2.Visibility = Visibility.Collapsed;
                #endregion exvb hide
            }

            #region idu1
            // Idu1 stays hidden until an Idu1IsExist event reports it present. These are the same
            // 17 elements that Idu1IsExist toggles.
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
            #endregion idu1

            #region idu2
            // Idu2 block, same 17-element pattern as Idu1, shown again by Idu2IsExist.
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
            #endregion idu2

            #region idu3
            // Idu3 block, same pattern, shown again by Idu3IsExist.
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
            #endregion idu3
        }

        /// <summary>
        /// Runs when the control leaves the visual tree and detaches the handlers listed here, so a
        /// removed diagram stops redrawing through them. Storyboards and pipeline states are left
        /// as they are.
        /// </summary>
        private void V8SysDiagram4_5_Unloaded(object sender, RoutedEventArgs e)
        {
            #region unsubscribe
            OduRunEvent -= V8SysDiagram4_5_OduRun;
            OduFanSpeed1Event -= V8SysDiagram4_5_OduFanSpeed1;
            OduFanSpeed2Event -= V8SysDiagram4_5_OduFanSpeed2;
            Odu_CompressorSpeed1Event -= V8SysDiagram4_5_Odu_CompressorSpeed1;
            Odu_CompressorSpeed2Event -= V8SysDiagram4_5_Odu_CompressorSpeed2;
            OduSv5Event -= V8SysDiagram4_5_OduSv5;
            OduSv7Event -= V8SysDiagram4_5_OduSv7;
            OduSv8AEvent -= V8SysDiagram4_5_OduSv8A;
            OduSv8BEvent -= V8SysDiagram4_5_OduSv8B;
            OduHPSEvent -= V8SysDiagram4_5_OduHPS;
            OduExvCEvent -= V8SysDiagram4_5_OduExvC;
            IduFanSpeed1Event -= V8SysDiagram4_5_IduFanSpeed1;
            IduFanSpeed2Event -= V8SysDiagram4_5_IduFanSpeed2;
            IduFanSpeed3Event -= V8SysDiagram4_5_IduFanSpeed3;
            IduRun1Event -= V8SysDiagram4_5_IduRun1;
            IduRun2Event -= V8SysDiagram4_5_IduRun2;
            IduRun3Event -= V8SysDiagram4_5_IduRun3;
            IduExv1Event -= V8SysDiagram4_5_IduExv1;
            IduExv2Event -= V8SysDiagram4_5_IduExv2;
            IduExv3Event -= V8SysDiagram4_5_IduExv3;

            Idu1IsExistEvent -= V8SysDiagram4_5_Idu1IsExist;
            Idu2IsExistEvent -= V8SysDiagram4_5_Idu2IsExist;
            Idu3IsExistEvent -= V8SysDiagram4_5_Idu3IsExist;
            #endregion
        }

        /// <summary>
        /// Applies an Odu mode change on the UI thread. OduRunMode records the mode before
        /// redrawing and receives img_odu_evap as the image whose picture follows the mode.
        /// </summary>
        private void V8SysDiagram4_5_OduRun(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() => 
            {
                OduRunMode(mode, img_odu_evap);
            });
        }
        /// <summary>
        /// Scales the raw reading by 0.005 and rounds with Convert.ToInt32 to get the storyboard
        /// SpeedRatio. A reading of 1000 gives 5. A reading of 60 gives 0.3, which rounds to 0, and
        /// FanSpeedControl treats 0 as stopped. The Odu_RunMode member, not oduRunmode, decides
        /// whether the fan is off.
        /// </summary>
        private void V8SysDiagram4_5_OduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(() => 
            {
                int speed = Convert.ToInt32(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan1, img_odu_fan1, Odu_RunMode, speed);
            });
        }
        /// <summary>
        /// Same scaling and rules for the second fan, using storyboardOduFan2 and img_odu_fan2.
        /// </summary>
        private void V8SysDiagram4_5_OduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(() => 
            {
                int speed = Convert.ToInt32(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan2, img_odu_fan2, Odu_RunMode, speed);
            });
        }
        /// <summary>
        /// Sets the bar height to 0.4867 per unit of speed, so a speed of 100 gives 48.67. It then
        /// recomputes the pipes with the incoming speed for compressor 1 and the stored
        /// Odu_CompressorSpeed2 for compressor 2. A speed of 0 flattens the bar and lets
        /// INVRunSttaus stop the compressor 1 legs.
        /// </summary>
        private void V8SysDiagram4_5_Odu_CompressorSpeed1(int speed)
        {
            Dispatcher.Invoke(() =>
            {
                odu_compressor1Bakckground.Height = 0.4867 * speed;

                INVRunSttaus(speed > 0, Odu_CompressorSpeed2 > 0);
            });
        }
        /// <summary>
        /// Mirror of the first compressor handler. The incoming speed counts as compressor 2, and
        /// the stored Odu_CompressorSpeed1 fills in compressor 1.
        /// </summary>
        private void V8SysDiagram4_5_Odu_CompressorSpeed2(int speed)
        {
            Dispatcher.Invoke(() =>
            {
                odu_compressor2Bakckground.Height = 0.4867 * speed;

                INVRunSttaus(Odu_CompressorSpeed1 > 0, speed > 0);
            });
        }
        /// <summary>
        /// The on image is shown in any mode. pipeline2_18 is coloured only when oduRunmode is not
        /// 关机 and Odu_ExvC is above 17. At exactly 17 the valve shows on while the pipe keeps its
        /// previous state. Turning the valve off always stops pipeline2_18.
        /// </summary>
        private void V8SysDiagram4_5_OduSv5(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    img_odu_SV5.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve1_on);

                    // Same threshold as the OduExvC handler, so this leg agrees with what that
                    // handler would draw for Sv5 on.
                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_ExvC > 17)
                    {
                        pipeline2_18.SetColor = colorHeat_Shallow;
                        pipeline2_18.Direction = OrientationEnum.Forward;
                    }
                }
                else
                {
                    img_odu_SV5.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve1_off);
                    pipeline2_18.Stop();
                }
            });
        }
        /// <summary>
        /// Acts only in the SV6 layout. After Loaded, infoBox_Odu_SV6 is collapsed when the control
        /// was built with isExvb true, and the event is then ignored entirely, images included.
        /// Pipes move only while a compressor speed is above zero.
        /// </summary>
        private void V8SysDiagram4_5_OduSv6(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (infoBox_Odu_SV6.Visibility != Visibility.Visible) return;
                if (on)
                {
                    img_odu_SV6.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_on);

                    // The 制冷 and 制热 branches set the same values that INVRunSttaus sets for the
                    // SV6 layout when Odu_Sv6 is "ON". Whichever of the two runs last, the picture
                    // comes out the same.
                    if (oduRunmode == SystemDiagramRunmode.制冷 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline2_31.SetColor = colorHeat_Shallow;
                        pipeline2_31.Direction = OrientationEnum.Reverse;
                        pipeline2_32.SetColor = colorHeat_Shallow;
                        pipeline2_32.Direction = OrientationEnum.Reverse;
                        pipeline2_33.SetColor = colorHeat_Shallow;
                        pipeline2_33.Direction = OrientationEnum.Reverse;
                        pipeline2_34.SetColor = colorHeat_Shallow;
                        pipeline2_34.Direction = OrientationEnum.Forward;
                    }

                    if (oduRunmode == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline2_31.SetColor = colorCool;
                        pipeline2_31.Direction = OrientationEnum.Forward;
                        pipeline2_32.SetColor = colorCool;
                        pipeline2_32.Direction = OrientationEnum.Forward;
                        pipeline2_33.SetColor = colorHeat_Shallow;
                        pipeline2_33.Direction = OrientationEnum.Forward;
                        pipeline2_34.SetColor = colorHeat_Shallow;
                        pipeline2_34.Direction = OrientationEnum.Reverse;
                    }
                }
                else
                {
                    // Off stops all four legs in any mode, even though the on path sets them only
                    // in 制冷 or 制热.
                    img_odu_SV6.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_off);
                    pipeline2_31.Stop();
                    pipeline2_32.Stop();
                    pipeline2_33.Stop();
                    pipeline2_34.Stop();
                }
            });
        }
        /// <summary>
        /// SV7 draws its path with Stroke on two lines and a capillary image rather than SetColor.
        /// It needs a mode other than 关机 and a running compressor. With the valve on but those
        /// conditions unmet, the valve image switches while the lines keep their previous stroke.
        /// </summary>
        private void V8SysDiagram4_5_OduSv7(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    img_odu_SV7.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_on);
                    if (oduRunmode != SystemDiagramRunmode.关机 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline5_1.Stroke = colorHeat_Deep;
                        pipeline5_3.Stroke = colorHeat_Shallow;
                        pipeline5_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_on);
                    }
                }
                else
                {
                    img_odu_SV7.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_off);
                    pipeline5_1.Stroke = colorOff;
                    pipeline5_3.Stroke = colorOff;
                    pipeline5_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_off);
                }
            });
        }
        /// <summary>
        /// Only swaps the valve image. The legs tied to Sv8A are handled in the OduExvC handler,
        /// which reads Odu_Sv8A, so this event alone does not redraw pipeline2_20 to 2_24.
        /// </summary>
        private void V8SysDiagram4_5_OduSv8A(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                    img_odu_SV8A.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve3_on);
                else
                    img_odu_SV8A.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve3_off);
            });
        }
        /// <summary>
        /// Colours pipeline2_25 and 2_26 when Odu_ExvC is above 17, without checking oduRunmode or
        /// compressor speed; only pipeline2_25 gets a direction here. Off stops both legs. The
        /// OduExvC handler and the compressor 2 stop in INVRunSttaus also drive these two legs, so
        /// whichever runs last decides what is shown.
        /// </summary>
        private void V8SysDiagram4_5_OduSv8B(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    img_odu_SV8B.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve3_on);
                    if (Odu_ExvC > 17)
                    {
                        pipeline2_25.SetColor = colorHeat_Shallow;
                        pipeline2_25.Direction = OrientationEnum.Forward;
                        pipeline2_26.SetColor = colorHeat_Shallow;
                    }
                }
                else
                {
                    img_odu_SV8B.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve3_off);
                    pipeline2_25.Stop();
                    pipeline2_26.Stop();
                }
            });
        }
        /// <summary>
        /// Both HPS images always show the same state.
        /// </summary>
        private void V8SysDiagram4_5_OduHPS(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    img_odu_HPS1.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.HPS_on);
                    img_odu_HPS2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.HPS_on);
                }
                else
                {
                    img_odu_HPS1.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.HPS_off);
                    img_odu_HPS2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.HPS_off);
                }
            });
        }
        /// <summary>
        /// Recomputes the pipeline2_16 to 2_26 branch from the expansion-valve opening and the
        /// Odu_Sv5, Odu_Sv8A and Odu_Sv8B strings, which are compared with "OFF" by exact,
        /// case-sensitive Equals. The first test stops the whole branch unless three things hold:
        /// the mode is not 关机, the opening is above 17, and at least one of the three valves is not
        /// "OFF".
        /// </summary>
        private void V8SysDiagram4_5_OduExvC(int value)
        {
            Dispatcher.Invoke(() =>
            {
                // Example: value 20, mode running, Sv5 "ON", Sv8A and Sv8B "OFF". This test is
                // false, so nothing stops here, and the next block colours all eleven legs. The
                // Sv8A check then stops 2_22 to 2_24, the Sv8B check stops 2_25 and 2_26, and the
                // both-off check stops 2_20 and 2_21. That leaves 2_16 to 2_19 moving. With value
                // 17 this test stops the branch whatever the valves say.
                if (!(oduRunmode != SystemDiagramRunmode.关机 && value > 17) || (value > 17 && Odu_Sv5.Equals("OFF") && Odu_Sv8A.Equals("OFF") && Odu_Sv8B.Equals("OFF")))
                {
                    // Eleven legs, the same set the next block colours.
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
                }
                // An opening above 17 with the unit running and a valve on starts every leg of the
                // branch. The valve checks that follow take back the legs that must stay still.
                if (oduRunmode != SystemDiagramRunmode.关机 && value > 17 && !(Odu_Sv5.Equals("OFF") && Odu_Sv8A.Equals("OFF") && Odu_Sv8B.Equals("OFF")))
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
                    pipeline2_23.Direction = OrientationEnum.Forward;
                    pipeline2_24.SetColor = colorHeat_Shallow;
                    pipeline2_24.Direction = OrientationEnum.Reverse;
                    pipeline2_25.SetColor = colorHeat_Shallow;
                    pipeline2_25.Direction = OrientationEnum.Forward;
                    pipeline2_26.SetColor = colorHeat_Shallow;
                    pipeline2_26.Direction = OrientationEnum.Reverse;
                }

                // These checks matter only above 17, because at or below 17 the first test has
                // already stopped the whole branch. Each one takes back the legs of a valve that
                // is "OFF" after the block above has coloured them, so these checks must come
                // after that block.
                if (value > 17 && Odu_Sv5.Equals("OFF"))
                {
                    pipeline2_18.Stop();
                }
                // Sv8A alone governs pipeline2_22 to 2_24. INVRunSttaus also stops these three
                // when compressor 1 is at rest.
                if (value > 17 && Odu_Sv8A.Equals("OFF"))
                {
                    pipeline2_22.Stop();
                    pipeline2_23.Stop();
                    pipeline2_24.Stop();
                }
                // Sv8B alone governs pipeline2_25 and 2_26. The SV8B handler and the compressor 2
                // stop touch these same two legs.
                if (value > 17 && Odu_Sv8B.Equals("OFF"))
                {
                    pipeline2_25.Stop();
                    pipeline2_26.Stop();
                }
                // pipeline2_20 and 2_21 stop only when both Sv8 valves are "OFF", unlike 2_22 to
                // 2_26, which each follow one valve.
                if (value > 17 && Odu_Sv8A.Equals("OFF") && Odu_Sv8B.Equals("OFF"))
                {
                    pipeline2_20.Stop();
                    pipeline2_21.Stop();
                }
            });
        }

        /// <summary>
        /// Idu fan readings go to FanSpeedControl unscaled, unlike the Odu fans, so the reading
        /// itself becomes the SpeedRatio. The unit's own Idu_RunMode_1 decides whether the fan
        /// counts as off.
        /// </summary>
        private void V8SysDiagram4_5_IduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(() => 
            {
                FanSpeedControl(ref storyboardIduFan1, img_idu_fan1, Idu_RunMode_1, fanSpeed);
            });
        }
        /// <summary>
        /// Same as Idu1, with storyboardIduFan2, img_idu_fan2 and Idu_RunMode_2.
        /// </summary>
        private void V8SysDiagram4_5_IduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(() => 
            {
                FanSpeedControl(ref storyboardIduFan2, img_idu_fan2, Idu_RunMode_2, fanSpeed);
            });
        }
        /// <summary>
        /// Same as Idu1, with storyboardIduFan3, img_idu_fan3 and Idu_RunMode_3.
        /// </summary>
        private void V8SysDiagram4_5_IduFanSpeed3(int fanSpeed)
        {
            Dispatcher.Invoke(() => 
            {
                FanSpeedControl(ref storyboardIduFan3, img_idu_fan3, Idu_RunMode_3, fanSpeed);
            });
        }
        /// <summary>
        /// Changes only the unit picture. The Idu pipes are driven by the IduExv handlers and by
        /// INVRunSttaus, and they follow oduRunmode, not this unit's mode.
        /// </summary>
        private void V8SysDiagram4_5_IduRun1(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() => 
            {
                IduRunMode(mode, img_idu1, 1);
            });
        }
        private void V8SysDiagram4_5_IduRun2(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() => 
            {
                IduRunMode(mode, img_idu2, 2);
            });
        }
        private void V8SysDiagram4_5_IduRun3(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() => 
            {
                IduRunMode(mode, img_idu3, 3);
            });
        }

        /// <summary>
        /// Draws the three pipes of Idu1 from its expansion-valve value. A value of 0, or an Odu
        /// mode of 关机, stops them. A positive value colours them for 制冷 or 制热, but only while a
        /// compressor speed is above zero. A negative value in a running mode passes every test and
        /// leaves the pipes as they were. INVRunSttaus calls this method directly with Idu_Exv_1.
        /// </summary>
        private void V8SysDiagram4_5_IduExv1(double value)
        {
            Dispatcher.Invoke(() =>
            {
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline1_4.Stop();
                    pipeline2_10.Stop();
                    pipeline2_11.Stop();
                }

                // 制冷 and 制热 reverse every direction here. pipeline1_4 uses colorCool in 制冷 and
                // colorHeat_Deep in 制热, and pipeline2_11 switches between colorCool and
                // colorHeat_Shallow.
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline1_4.SetColor = colorCool;
                    pipeline1_4.Direction = OrientationEnum.Forward;

                    pipeline2_10.SetColor = colorHeat_Shallow;
                    pipeline2_10.Direction = OrientationEnum.Reverse;

                    pipeline2_11.SetColor = colorCool;
                    pipeline2_11.Direction = OrientationEnum.Reverse;
                }

                if (value > 0 && oduRunmode == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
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
        /// Same rules for Idu2, except that the colour branches do not check compressor speed. A
        /// positive value in 制冷 or 制热 colours these pipes even with both compressors at 0. The next
        /// INVRunSttaus call with both flags false stops them again.
        /// </summary>
        private void V8SysDiagram4_5_IduExv2(double value)
        {
            Dispatcher.Invoke(() =>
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
        /// Idu3 follows the same rules as Idu2, over pipeline1_6, pipeline2_14 and pipeline2_15.
        /// </summary>
        private void V8SysDiagram4_5_IduExv3(double value)
        {
            Dispatcher.Invoke(() =>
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

        /// <summary>
        /// Moves the presence flag onto the UI thread. Idu1IsExist does the work.
        /// </summary>
        private void V8SysDiagram4_5_Idu1IsExist(bool exist)
        {
            Dispatcher.Invoke(() =>
            {
                Idu1IsExist(exist);
            });
        }
        private void V8SysDiagram4_5_Idu2IsExist(bool exist)
        {
            Dispatcher.Invoke(() =>
            {
                Idu2IsExist(exist);
            });
        }
        private void V8SysDiagram4_5_Idu3IsExist(bool exist)
        {
            Dispatcher.Invoke(() =>
            {
                Idu3IsExist(exist);
            });
        }

        /// <summary>
        /// Shows all 17 Idu1 elements when the unit is present and collapses them when it is
        /// absent, so an absent unit gives up its layout space. Pipe colour and direction are not
        /// touched, so a unit that reappears shows whatever its pipes last had.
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
        /// Same 17-element toggle for Idu2.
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
        /// Same 17-element toggle for Idu3.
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
        #endregion

        /// <summary>
        /// Keeps one Storyboard per fan image in the caller's field, which is passed by ref so that
        /// clearing or replacing it here updates that field. An off mode or a speed of 0 removes
        /// the animation from the image and nulls the field. Otherwise, when IsEmpty holds for the
        /// field, a new Storyboard is built and StoryByOrient gets the image, 0 and the speed. When
        /// it does not hold, the existing storyboard takes the new SpeedRatio and is begun again on
        /// the image as controllable.
        /// </summary>
        private void FanSpeedControl(ref Storyboard storyboard, Image img, RunModeEnum runMode, int speed)
        {
            if (runMode == RunModeEnum.关机 || speed == 0)
            {
                // The ?. covers a fan that is already stopped, whose field is null.
                storyboard?.Remove(img);
                storyboard = null;
            }
            else
            {
                if (storyboard.IsEmpty())
                {
                    storyboard = new Storyboard();

                    StoryByOrient(storyboard, img, 0, speed);
                }
                else
                {
                    // SpeedRatio is a multiplier, so a speed of 5 runs the animation five times as
                    // fast as a ratio of 1. Calling Begin again applies the new ratio to the
                    // image.
                    storyboard.SpeedRatio = speed;
                    storyboard.Begin(img, true);
                }
            }
        }
        /// <summary>
        /// Picks the unit picture for the three named modes. Any other value leaves the image
        /// unchanged. serialNumber plays no part in the choice.
        /// </summary>
        private void IduRunMode(SystemDiagramRunmode runMode, Image image, int serialNumber)
        {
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
            }

        }
        /// <summary>
        /// Stores the mode first, because INVRunSttaus and every later handler read oduRunmode
        /// rather than this argument. A running mode turns the four-way valve image on and
        /// recomputes the pipes from the stored compressor speeds. 关机 turns that image off and
        /// calls INVRunSttaus with both flags false, which stops the compressor and shared legs and
        /// removes the Odu fan animations. The heat-exchanger image then follows the mode.
        /// </summary>
        private void OduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            oduRunmode = runMode;

            if (runMode != SystemDiagramRunmode.关机)
            {
                img_odu_ESC.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.four_way_valve_on);
                INVRunSttaus(Odu_CompressorSpeed1 > 0, Odu_CompressorSpeed2 > 0);
            }

            // Both flags false means the run block in INVRunSttaus is skipped and all three stop
            // blocks run, whatever the stored speeds are.
            if (runMode == SystemDiagramRunmode.关机)
            {
                image.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.condenser_off);
                img_odu_ESC.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.four_way_valve_off);
                INVRunSttaus(false, false);
            }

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
        /// Redraws the compressor-driven pipes from two run flags, one per compressor. The run
        /// block colours the legs for the current mode when either flag is true and the mode is not
        /// 关机. The stop block then always runs and stops the legs of each compressor whose flag is
        /// false. Stopping comes second, so one call can colour a leg and stop it again: with
        /// status1 true and status2 false, pipeline3_7 to 3_11 are coloured and then stopped.
        /// </summary>
        private void INVRunSttaus(bool status1, bool status2)
        {
            #region run control
            if ((status1 || status2) && oduRunmode != SystemDiagramRunmode.关机)
            {
                if (oduRunmode != SystemDiagramRunmode.关机)
                {
                    // These eight legs get their colour here and their direction only in the 制冷 or
                    // 制热 block below.
                    pipeline2_4.SetColor = colorHeat_Shallow;
                    pipeline2_5.SetColor = colorHeat_Shallow;
                    pipeline2_6.SetColor = colorHeat_Shallow;
                    pipeline2_7.SetColor = colorHeat_Shallow;
                    pipeline2_8.SetColor = colorHeat_Shallow;
                    pipeline2_9.SetColor = colorHeat_Shallow;
                    pipeline2_29.SetColor = colorHeat_Shallow;
                    pipeline2_30.SetColor = colorHeat_Shallow;
                    pipeline3_1.SetColor = colorHeat_Deep;
                    pipeline3_1.Direction = OrientationEnum.Forward;

                    pipeline3_2.SetColor = colorHeat_Deep;
                    pipeline3_2.Direction = OrientationEnum.Forward;

                    pipeline3_3.SetColor = colorHeat_Deep;
                    pipeline3_3.Direction = OrientationEnum.Reverse;

                    pipeline3_4.SetColor = colorHeat_Deep;
                    pipeline3_4.Direction = OrientationEnum.Forward;

                    pipeline3_5.SetColor = colorHeat_Deep;
                    pipeline3_5.Direction = OrientationEnum.Reverse;

                    pipeline3_6.SetColor = colorHeat_Deep;
                    pipeline3_6.Direction = OrientationEnum.Forward;

                    pipeline3_7.SetColor = colorHeat_Deep;
                    pipeline3_7.Direction = OrientationEnum.Forward;

                    pipeline3_8.SetColor = colorHeat_Deep;
                    pipeline3_8.Direction = OrientationEnum.Forward;

                    pipeline3_9.SetColor = colorHeat_Deep;
                    pipeline3_9.Direction = OrientationEnum.Reverse;

                    pipeline3_10.SetColor = colorHeat_Deep;
                    pipeline3_10.Direction = OrientationEnum.Forward;

                    pipeline3_11.SetColor = colorHeat_Deep;
                    pipeline3_11.Direction = OrientationEnum.Forward;

                    // The pipeline4_x legs always use colorCool with fixed directions, whatever
                    // the mode. Only the stop block below varies them, by compressor.
                    pipeline4_1.SetColor = colorCool;
                    pipeline4_1.Direction = OrientationEnum.Forward;

                    pipeline4_2.SetColor = colorCool;
                    pipeline4_2.Direction = OrientationEnum.Reverse;

                    pipeline4_3.SetColor = colorCool;
                    pipeline4_3.Direction = OrientationEnum.Reverse;

                    pipeline4_4.SetColor = colorCool;
                    pipeline4_4.Direction = OrientationEnum.Forward;

                    pipeline4_5.SetColor = colorCool;
                    pipeline4_5.Direction = OrientationEnum.Forward;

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

                    pipeline4_11.SetColor = colorCool;
                    pipeline4_11.Direction = OrientationEnum.Forward;

                    pipeline4_12.SetColor = colorCool;
                    pipeline4_12.Direction = OrientationEnum.Reverse;

                    pipeline4_13.SetColor = colorCool;
                    pipeline4_13.Direction = OrientationEnum.Reverse;

                    pipeline4_14.SetColor = colorCool;
                    pipeline4_14.Direction = OrientationEnum.Forward;

                    pipeline4_15.SetColor = colorCool;
                    pipeline4_15.Direction = OrientationEnum.Forward;

                    pipeline4_16.SetColor = colorCool;
                    pipeline4_16.Direction = OrientationEnum.Forward;

                    pipeline4_17.SetColor = colorCool;
                    pipeline4_17.Direction = OrientationEnum.Reverse;

                    pipeline4_18.SetColor = colorCool;
                    pipeline4_18.Direction = OrientationEnum.Reverse;

                    pipeline4_19.SetColor = colorCool;
                    pipeline4_19.Direction = OrientationEnum.Reverse;

                    pipeline4_20.SetColor = colorCool;
                    pipeline4_20.Direction = OrientationEnum.Forward;

                    pipeline4_21.SetColor = colorCool;
                    pipeline4_21.Direction = OrientationEnum.Reverse;

                    // pipeline6_x and pipeline7_x are drawn with Stroke and a capillary image
                    // instead of SetColor. The stop block resets 6_x when status1 is false and 7_x
                    // when status2 is false.
                    pipeline6_1.Stroke = colorHeat_Deep;
                    pipeline6_2.Stroke = colorHeat_Deep;
                    pipeline6_4.Stroke = colorHeat_Shallow;
                    pipeline6_3.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_on);

                    pipeline7_1.Stroke = colorHeat_Deep;
                    pipeline7_2.Stroke = colorHeat_Deep;
                    pipeline7_4.Stroke = colorHeat_Shallow;
                    pipeline7_3.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_on);

                    // Refreshes the three Idu branches from their current expansion-valve values,
                    // since those branches depend on the mode and compressor speeds that just
                    // changed. These calls already run on the UI thread, where their
                    // Dispatcher.Invoke runs the work directly.
                    V8SysDiagram4_5_IduExv1(Idu_Exv_1);
                    V8SysDiagram4_5_IduExv2(Idu_Exv_2);
                    V8SysDiagram4_5_IduExv3(Idu_Exv_3);
                }


                // 制热 reverses the 制冷 directions on these legs and swaps brushes. pipeline1_1 to
                // 1_3 get colorHeat_Deep instead of colorCool, and pipeline2_1 to 2_3, 2_27 and
                // 2_28 get colorCool instead of the heat brushes.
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

                    pipeline2_27.SetColor = colorHeat_Shallow;
                    pipeline2_27.Direction = OrientationEnum.Forward;

                    pipeline2_28.SetColor = colorHeat_Shallow;
                    pipeline2_28.Direction = OrientationEnum.Reverse;


                    // In the ExvB layout, pipeline2_31 and 2_32 follow the mode alone. In the SV6
                    // layout, those two plus 2_33 and 2_34 are set only when Odu_Sv6 is "ON", with
                    // the same values the SV6 handler draws. The null check keeps Equals from
                    // being called on a missing string.
                    if (isEXVBVisible)
                    {
                        pipeline2_31.SetColor = colorHeat_Shallow;
                        pipeline2_31.Direction = OrientationEnum.Forward;
                        pipeline2_32.SetColor = colorHeat_Shallow;
                        pipeline2_32.Direction = OrientationEnum.Reverse;
                    }
                    if (!isEXVBVisible && Odu_Sv6 != null && Odu_Sv6.Equals("ON"))
                    {
                        pipeline2_31.SetColor = colorHeat_Shallow;
                        pipeline2_31.Direction = OrientationEnum.Reverse;
                        pipeline2_32.SetColor = colorHeat_Shallow;
                        pipeline2_32.Direction = OrientationEnum.Reverse;
                        pipeline2_33.SetColor = colorHeat_Shallow;
                        pipeline2_33.Direction = OrientationEnum.Reverse;
                        pipeline2_34.SetColor = colorHeat_Shallow;
                        pipeline2_34.Direction = OrientationEnum.Forward;
                    }

                    // Directions for the eight legs coloured at the top of the run block. 制热 sets
                    // each of them the other way round.
                    pipeline2_4.Direction = OrientationEnum.Reverse;
                    pipeline2_5.Direction = OrientationEnum.Reverse;
                    pipeline2_6.Direction = OrientationEnum.Reverse;
                    pipeline2_7.Direction = OrientationEnum.Forward;
                    pipeline2_8.Direction = OrientationEnum.Reverse;
                    pipeline2_9.Direction = OrientationEnum.Reverse;
                    pipeline2_29.Direction = OrientationEnum.Reverse;
                    pipeline2_30.Direction = OrientationEnum.Reverse;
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

                    pipeline2_27.SetColor = colorCool;
                    pipeline2_27.Direction = OrientationEnum.Reverse;

                    pipeline2_28.SetColor = colorCool;
                    pipeline2_28.Direction = OrientationEnum.Forward;

                    if (isEXVBVisible)
                    {
                        pipeline2_31.SetColor = colorCool;
                        pipeline2_31.Direction = OrientationEnum.Reverse;
                        pipeline2_32.SetColor = colorCool;
                        pipeline2_32.Direction = OrientationEnum.Forward;
                    }
                    if (!isEXVBVisible && Odu_Sv6 != null && Odu_Sv6.Equals("ON"))
                    {
                        pipeline2_31.SetColor = colorCool;
                        pipeline2_31.Direction = OrientationEnum.Forward;
                        pipeline2_32.SetColor = colorCool;
                        pipeline2_32.Direction = OrientationEnum.Forward;
                        pipeline2_33.SetColor = colorHeat_Shallow;
                        pipeline2_33.Direction = OrientationEnum.Forward;
                        pipeline2_34.SetColor = colorHeat_Shallow;
                        pipeline2_34.Direction = OrientationEnum.Reverse;
                    }

                    pipeline2_4.Direction = OrientationEnum.Forward;
                    pipeline2_5.Direction = OrientationEnum.Forward;
                    pipeline2_6.Direction = OrientationEnum.Forward;
                    pipeline2_7.Direction = OrientationEnum.Reverse;
                    pipeline2_8.Direction = OrientationEnum.Forward;
                    pipeline2_9.Direction = OrientationEnum.Forward;
                    pipeline2_29.Direction = OrientationEnum.Forward;
                    pipeline2_30.Direction = OrientationEnum.Forward;
                }
            }


            #endregion
            #region stop control
            // Compressor 1 at rest: its pipeline3_x and pipeline4_x legs stop, pipeline2_22 to
            // 2_24 stop, and the pipeline6_x lines take colorOff with the capillary off image.
            if (!status1)
            {
                pipeline3_1.Stop();
                pipeline3_2.Stop();
                pipeline3_3.Stop();
                pipeline3_4.Stop();
                pipeline3_5.Stop();
                pipeline4_4.Stop();
                pipeline4_5.Stop();
                pipeline4_6.Stop();
                pipeline4_7.Stop();
                pipeline4_8.Stop();
                pipeline4_9.Stop();
                pipeline4_10.Stop();

                pipeline2_22.Stop();
                pipeline2_23.Stop();
                pipeline2_24.Stop();

                pipeline6_1.Stroke = colorOff;
                pipeline6_2.Stroke = colorOff;
                pipeline6_4.Stroke = colorOff;
                pipeline6_3.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_off);
            }
            // Compressor 2 at rest: its legs stop, pipeline2_25 and 2_26 stop, and the pipeline7_x
            // lines take colorOff. The OduExvC and SV8B handlers colour those two pipeline2 legs
            // without reading compressor speed, so a later valve event can set them moving while
            // this compressor stays at rest.
            if (!status2)
            {
                pipeline3_7.Stop();
                pipeline3_8.Stop();
                pipeline3_9.Stop();
                pipeline3_10.Stop();
                pipeline3_11.Stop();
                pipeline4_11.Stop();
                pipeline4_12.Stop();
                pipeline4_13.Stop();
                pipeline4_14.Stop();
                pipeline4_15.Stop();
                pipeline4_16.Stop();
                pipeline4_17.Stop();
                pipeline2_25.Stop();
                pipeline2_26.Stop();

                pipeline7_1.Stroke = colorOff;
                pipeline7_2.Stroke = colorOff;
                pipeline7_4.Stroke = colorOff;
                pipeline7_3.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_off);
            }
            // Both at rest: the remaining shared legs, the three Idu branches, the SV7 lines and
            // the pipeline6_x lines are stopped or reset. Setting storyboardOduFan1 and 2 to null
            // means the next nonzero Odu fan reading builds fresh storyboards in FanSpeedControl
            // rather than resuming these.
            if (!status1 && !status2)
            {
                pipeline1_1.Stop();
                pipeline1_2.Stop();
                pipeline1_3.Stop();
                pipeline1_4.Stop();
                pipeline1_5.Stop();
                pipeline1_6.Stop();

                pipeline2_1.Stop();
                pipeline2_2.Stop();
                pipeline2_3.Stop();
                pipeline2_4.Stop();
                pipeline2_5.Stop();
                pipeline2_6.Stop();
                pipeline2_7.Stop();
                pipeline2_8.Stop();
                pipeline2_9.Stop();
                pipeline2_10.Stop();
                pipeline2_11.Stop();
                pipeline2_12.Stop();
                pipeline2_13.Stop();
                pipeline2_14.Stop();
                pipeline2_15.Stop();
                pipeline2_16.Stop();
                pipeline2_17.Stop();
                pipeline2_18.Stop();
                pipeline2_19.Stop();
                pipeline2_20.Stop();
                pipeline2_21.Stop();
                pipeline2_27.Stop();
                pipeline2_28.Stop();
                pipeline2_29.Stop();
                pipeline2_30.Stop();
                pipeline2_31.Stop();
                pipeline2_32.Stop();
                pipeline2_33.Stop();
                pipeline2_34.Stop();
                pipeline3_6.Stop();
                pipeline4_1.Stop();
                pipeline4_2.Stop();
                pipeline4_3.Stop();
                pipeline4_18.Stop();
                pipeline4_19.Stop();
                pipeline4_20.Stop();
                pipeline4_21.Stop();

                // The SV7 lines are reset here even when Odu_Sv7 is still on. They come back only
                // on the next SV7 event.
                pipeline5_1.Stroke = colorOff;
                pipeline5_3.Stroke = colorOff;
                pipeline5_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_off);

                pipeline6_1.Stroke = colorOff;
                pipeline6_2.Stroke = colorOff;
                pipeline6_4.Stroke = colorOff;
                pipeline6_3.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_off);

                storyboardOduFan1?.Remove(img_odu_fan1);
                storyboardOduFan1 = null;
                storyboardOduFan2?.Remove(img_odu_fan2);
                storyboardOduFan2 = null;
            }
            #endregion
        }
    }
}
