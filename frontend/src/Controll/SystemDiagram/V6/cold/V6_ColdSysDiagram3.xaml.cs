/*
 * Animates a refrigerant system diagram with one outdoor unit and up to three indoor units by
 * turning incoming events into colours, flow directions, images and fan animations on named XAML
 * elements. Every handler switches to the UI thread with Dispatcher.Invoke, then calls a shared
 * helper: OduRunMode, INVRunSttaus, FanSpeedControl, IduRunMode or an IduNIsExist method.
 * OduRunMode stores the outdoor mode in oduRunmode, and the valve, EXV and pipeline methods check
 * that field before drawing flow. INVRunSttaus starts or stops the main pipe network and then
 * replays the three indoor EXV handlers, so indoor branches follow the outdoor state. On load, the
 * indoor units are hidden and each InfoBox gets its min/max range from the system parameter data.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using model;

using util;

namespace frontend.Controll.SystemDiagram.V6.cold
{
    /// <summary>
    /// V6_ColdSysDiagram3.xaml 的互動邏輯
    /// </summary>
    public partial class V6_ColdSysDiagram3 : SystemDiagramBaseV6
    {
        /// <summary>
        /// 室外機運轉模式
        /// </summary>
        private SystemDiagramRunmode oduRunmode;

        /// <summary>
        /// 風扇1Storyboard
        /// </summary>
        private Storyboard storyboardOduFan1 = null;

        /// <summary>
        /// 風扇2Storyboard
        /// </summary>
        private Storyboard storyboardOduFan2 = null;

        /// <summary>
        /// 室內機1的風扇
        /// </summary>
        private Storyboard storyboardIduFan1 = null;

        /// <summary>
        /// 室內機2的風扇
        /// </summary>
        private Storyboard storyboardIduFan2 = null;

        /// <summary>
        /// 室內機3的風扇
        /// </summary>
        private Storyboard storyboardIduFan3 = null;

        /// <summary>
        /// Grey brush for idle pipes. This brush and the three below are shared by every handler,
        /// so changing one recolours every pipe that uses it.
        /// </summary>
        private SolidColorBrush colorOff = new SolidColorBrush(Color.FromRgb(184, 184, 184));
        /// <summary>
        /// Blue brush. INVRunSttaus uses it for pipeline2_17 to 2_37, and the EXV handlers use it
        /// for the second and third segment of each indoor branch.
        /// </summary>
        private SolidColorBrush colorCool = new SolidColorBrush(Color.FromRgb(0, 145, 215));
        private SolidColorBrush colorHeat_Deep = new SolidColorBrush(Color.FromRgb(255, 106, 0));
        /// <summary>
        /// Light warm brush, used for pipeline2_3 to 2_7, pipeline2_38, the first segment of each
        /// indoor branch and the last stroke of each valve line.
        /// </summary>
        private SolidColorBrush colorHeat_Shallow = new SolidColorBrush(Color.FromRgb(255, 196, 0));

        /// <summary>
        /// Singleton data-access object. Only the Loaded handler reads it, to fetch min/max ranges
        /// for the InfoBoxes.
        /// </summary>
        private dal.SystemParameter_DAL systemParameter_DAL = dal.SystemParameter_DAL.Instance;

        /// <summary>
        /// Subscribing in the constructor means events can arrive before Loaded. Loaded hides every
        /// indoor-unit element, so an IsExist event raised before Loaded is overwritten, and the
        /// units reappear only when a later IsExist event shows them.
        /// </summary>
        public V6_ColdSysDiagram3()
        {
            InitializeComponent();
            // Makes bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;

            Loaded += V6_ColdSysDiagram3_Loaded;
            Unloaded += V6_ColdSysDiagram3_Unloaded;

            // The outdoor mode handler must run before valve or EXV events can draw flow, because
            // those handlers test the oduRunmode field that only OduRunMode sets.
            OduRunEvent += V6_ColdSysDiagram3_OduRun;

            OduFanSpeed1Event += V6_ColdSysDiagram3_OduFanSpeed1;
            OduFanSpeed2Event += V6_ColdSysDiagram3_OduFanSpeed2;

            // Both compressor handlers feed INVRunSttaus. Each one combines its own new speed with
            // the other compressor's current speed.
            Odu_CompressorSpeed1Event += V6_ColdSysDiagram3_Odu_CompressorSpeed1;
            Odu_CompressorSpeed2Event += V6_ColdSysDiagram3_Odu_CompressorSpeed2;

            // Each valve handler always swaps the valve picture. It colours its pipe line only
            // when the outdoor unit is not off and Odu_CompressorSpeed1 is above zero.
            OduSv2Event += V6_ColdSysDiagram3_OduSv2;
            OduSv4Event += V6_ColdSysDiagram3_OduSv4;
            OduSv7Event += V6_ColdSysDiagram3_OduSv7;
            OduHPSEvent += V6_ColdSysDiagram3_OduHPS;

            // Indoor fan, run and EXV events come in three numbered sets that differ only in which
            // indoor unit's elements they touch.
            IduFanSpeed1Event += V6_ColdSysDiagram3_IduFanSpeed1;
            IduFanSpeed2Event += V6_ColdSysDiagram3_IduFanSpeed2;
            IduFanSpeed3Event += V6_ColdSysDiagram3_IduFanSpeed3;
            IduRun1Event += V6_ColdSysDiagram3_IduRun1;
            IduRun2Event += V6_ColdSysDiagram3_IduRun2;
            IduRun3Event += V6_ColdSysDiagram3_IduRun3;
            IduExv1Event += V6_ColdSysDiagram3_IduExv1;
            IduExv2Event += V6_ColdSysDiagram3_IduExv2;
            IduExv3Event += V6_ColdSysDiagram3_IduExv3;

            // These events show or collapse all fifteen elements that belong to one indoor unit.
            Idu1IsExistEvent += V6_ColdSysDiagram3_Idu1IsExist;
            Idu2IsExistEvent += V6_ColdSysDiagram3_Idu2IsExist;
            Idu3IsExistEvent += V6_ColdSysDiagram3_Idu3IsExist;
        }

        #region[生命周期]

        /// <summary>
        /// Uses Visibility.Hidden, which still reserves layout space. The IsExist methods later
        /// switch between Visible and Collapsed, and Collapsed gives the space up.
        /// </summary>
        private void V6_ColdSysDiagram3_Loaded(object sender, RoutedEventArgs e)
        {
            img_idu_EXV_1.Visibility = Visibility.Hidden;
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
            pipeline2_8.Visibility = Visibility.Hidden;
            pipeline2_9.Visibility = Visibility.Hidden;
            pipeline2_10.Visibility = Visibility.Hidden;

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
            pipeline2_11.Visibility = Visibility.Hidden;
            pipeline2_12.Visibility = Visibility.Hidden;
            pipeline2_13.Visibility = Visibility.Hidden;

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
            pipeline2_16.Visibility = Visibility.Hidden;

            // Any exception in the queries or the loop lands in the empty catch. Boxes already
            // handled keep their new range, and the rest keep whatever range the XAML gave them.
            try
            {
                // Both data sets are fetched once, before the loop, and each box is matched
                // against these in-memory results.
                var odu_data = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU, false);
                var idu_data = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU, false);
                // Visits only direct children of the panel named layout. An InfoBox nested inside
                // another container is never reached.
                foreach (var item in layout.Children)
                {
                    // Compares the exact runtime type, so a subclass of InfoBox would be skipped.
                    if (item.GetType() == typeof(InfoBox))
                    {
                        InfoBox infobox = (InfoBox)item;
                        string fieldsName = infobox.Name;//從xaml中設置的name作為篩選條件
                        // For outdoor data, the record's Fields text must contain the box name.
                        // FirstOrDefault takes the first such record in query order.
                        var result = odu_data.FirstOrDefault(f => f.Fields.Contains(fieldsName));
                        if (result == null)
                        {
                            // For indoor data the test is reversed: the box name must contain the
                            // record's Fields text. For example, a box named X_2 and a record with
                            // Fields X match, so one indoor record can serve the _1, _2 and _3
                            // boxes.
                            result = idu_data.FirstOrDefault(f => fieldsName.Contains(f.Fields));
                        }

                        // A box with no matching record keeps its existing MaxValue and MinValue.
                        if (result != null)
                        {
                            infobox.MaxValue = result.MaxValue;
                            infobox.MinValue = result.MinValue;
                        }
                    }
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Detaches the handlers listed here, so after unloading those events no longer redraw this
        /// control.
        /// </summary>
        private void V6_ColdSysDiagram3_Unloaded(object sender, RoutedEventArgs e)
        {
            OduRunEvent -= V6_ColdSysDiagram3_OduRun;
            OduFanSpeed1Event -= V6_ColdSysDiagram3_OduFanSpeed1;
            Odu_CompressorSpeed1Event -= V6_ColdSysDiagram3_Odu_CompressorSpeed1;

            OduSv2Event -= V6_ColdSysDiagram3_OduSv2;
            OduSv4Event -= V6_ColdSysDiagram3_OduSv4;
            OduSv7Event -= V6_ColdSysDiagram3_OduSv7;
            OduHPSEvent -= V6_ColdSysDiagram3_OduHPS;

            IduFanSpeed1Event -= V6_ColdSysDiagram3_IduFanSpeed1;
            IduFanSpeed2Event -= V6_ColdSysDiagram3_IduFanSpeed2;
            IduFanSpeed3Event -= V6_ColdSysDiagram3_IduFanSpeed3;
            IduRun1Event -= V6_ColdSysDiagram3_IduRun1;
            IduRun2Event -= V6_ColdSysDiagram3_IduRun2;
            IduRun3Event -= V6_ColdSysDiagram3_IduRun3;
            IduExv1Event -= V6_ColdSysDiagram3_IduExv1;
            IduExv2Event -= V6_ColdSysDiagram3_IduExv2;
            IduExv3Event -= V6_ColdSysDiagram3_IduExv3;

            Idu1IsExistEvent -= V6_ColdSysDiagram3_Idu1IsExist;
            Idu2IsExistEvent -= V6_ColdSysDiagram3_Idu2IsExist;
            Idu3IsExistEvent -= V6_ColdSysDiagram3_Idu3IsExist;
        }

        #endregion

        /// <summary>
        /// Passes img_odu_evap as the image that OduRunMode swaps between the condenser pictures.
        /// </summary>
        private void V6_ColdSysDiagram3_OduRun(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() => { OduRunMode(mode, img_odu_evap); });
        }

        private void V6_ColdSysDiagram3_OduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                // Scales the raw speed by 0.14 and rounds to an int: 50 gives 7, while anything up
                // to 3 gives 0 (3 gives 0.42), and 0 makes FanSpeedControl stop the fan.
                int a = Convert.ToInt32((1.4 / 10.0) * fanSpeed);
                // Tests the Odu_RunMode property rather than the oduRunmode field, so the fan
                // follows whatever value that property holds now.
                FanSpeedControl(ref storyboardOduFan1, img_odu_fan1, Odu_RunMode, a);
            });
        }

        private void V6_ColdSysDiagram3_OduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                int a = Convert.ToInt32((1.4 / 10.0) * fanSpeed);
                FanSpeedControl(ref storyboardOduFan2, img_odu_fan2, Odu_RunMode, a);
            });
        }

        private void V6_ColdSysDiagram3_Odu_CompressorSpeed1(int speed)
        {
            Dispatcher.Invoke(() =>
            {
                // The bar height is linear in speed: 100 gives 48.67 and 0 gives height 0.
                odu_compressor1Bakckground.Height = 0.4867 * speed;
                // Pipes flow while either compressor runs. The other compressor's current
                // Odu_CompressorSpeed value is read because this event only carries one speed.
                INVRunSttaus(speed > 0 || Odu_CompressorSpeed2 > 0); 
            });
        }

        private void V6_ColdSysDiagram3_Odu_CompressorSpeed2(int speed)
        {
            Dispatcher.Invoke(() =>
            {
                odu_compressor2Bakckground.Height = 0.4867 * speed;
                INVRunSttaus(speed > 0 || Odu_CompressorSpeed1 > 0); 
            });
        }

        private void V6_ColdSysDiagram3_OduSv2(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    // The valve picture turns on whatever the outdoor state. The pipe colours
                    // below also need a running outdoor unit.
                    img_odu_SV2.Source = Properties.Resources.Solenoid_valve4_on.BitmapToBitmapSource();

                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_CompressorSpeed1 > 0)
                    {
                        pipeline8_1.Stroke = colorHeat_Shallow;
                        pipeline8_2.Source = Properties.Resources.capillary2_on.BitmapToBitmapSource();
                        pipeline8_3.Stroke = colorHeat_Shallow;
                    }
                }
                else
                {
                    img_odu_SV2.Source = Properties.Resources.Solenoid_valve4_off.BitmapToBitmapSource();
                    pipeline8_1.Stroke = colorOff;
                    pipeline8_2.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
                    pipeline8_3.Stroke = colorOff;
                }
            });
        }

        private void V6_ColdSysDiagram3_OduSv4(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    img_odu_SV4.Source = Properties.Resources.Solenoid_valve4_on.BitmapToBitmapSource();

                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_CompressorSpeed1 > 0)
                    {
                        pipeline5_1.Stroke = colorHeat_Deep;
                        pipeline5_2.Stroke = colorHeat_Deep;
                        pipeline5_4.Stroke = colorHeat_Shallow;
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

        private void V6_ColdSysDiagram3_OduSv7(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    img_odu_SV7.Source = Properties.Resources.Solenoid_valve4_on.BitmapToBitmapSource();

                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_CompressorSpeed1 > 0)
                    {
                        pipeline7_1.Stroke = colorHeat_Deep;
                        pipeline7_2.Stroke = colorHeat_Deep;
                        pipeline7_4.Stroke = colorHeat_Shallow;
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

        private void V6_ColdSysDiagram3_OduHPS(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                // Switching on a bool, so only the two cases can run. The picture shown is the one
                // on img_odu_LPS.
                switch (on)
                {
                    case true:
                        img_odu_LPS.Source = Properties.Resources.LPS_on.BitmapToBitmapSource();
                        break;
                    case false:
                        img_odu_LPS.Source = Properties.Resources.LPS_off.BitmapToBitmapSource();
                        break;

                    default:
                        break;
                }
            });
        }

        private void V6_ColdSysDiagram3_IduFanSpeed1(int fanSpeed)
        {
            // Indoor fan speeds go to FanSpeedControl unscaled, so the raw value becomes
            // SpeedRatio directly, unlike the outdoor fans.
            Dispatcher.Invoke(() => { FanSpeedControl(ref storyboardIduFan1, img_idu_fan1, Idu_RunMode_1, fanSpeed); });
        }

        private void V6_ColdSysDiagram3_IduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(() => { FanSpeedControl(ref storyboardIduFan2, img_idu_fan2, Idu_RunMode_2, fanSpeed); });
        }

        private void V6_ColdSysDiagram3_IduFanSpeed3(int fanSpeed)
        {
            Dispatcher.Invoke(() => { FanSpeedControl(ref storyboardIduFan3, img_idu_fan3, Idu_RunMode_3, fanSpeed); });
        }

        private void V6_ColdSysDiagram3_IduRun1(SystemDiagramRunmode mode)
        {
            // Only swaps the indoor unit picture. Indoor branch pipes are driven by the EXV
            // handlers.
            Dispatcher.Invoke(() => { IduRunMode(mode, img_idu1); });
        }

        private void V6_ColdSysDiagram3_IduRun2(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() => { IduRunMode(mode, img_idu2); });
        }

        private void V6_ColdSysDiagram3_IduRun3(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() => { IduRunMode(mode, img_idu3); });
        }

        private void V6_ColdSysDiagram3_IduExv1(double value)
        {
            Dispatcher.Invoke(() =>
            {
                // A closed EXV or an outdoor unit that is off stops all three segments of branch
                // 1.
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    //室內機是關的，不流動
                    pipeline2_8.Stop();
                    pipeline2_9.Stop();
                    pipeline2_10.Stop();
                }

                // Flow is drawn only in cooling mode with an open EXV. A negative value, or an
                // open EXV in heating mode, leaves the segments as they were.
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    // The first segment takes the light warm brush, and the two after it take
                    // blue. The third runs Up, while the first two run Reverse.
                    pipeline2_8.SetColor = colorHeat_Shallow;
                    pipeline2_8.Direction = OrientationEnum.Reverse;
                    pipeline2_9.SetColor = colorCool;
                    pipeline2_9.Direction = OrientationEnum.Reverse;
                    pipeline2_10.SetColor = colorCool;
                    pipeline2_10.Direction = OrientationEnum.Up;
                }
            });
        }

        private void V6_ColdSysDiagram3_IduExv2(double value)
        {
            Dispatcher.Invoke(() =>
            {
                // Same rule as branch 1, applied to pipeline2_11 to 2_13.
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    //室內機是關的，不流動
                    pipeline2_11.Stop();
                    pipeline2_12.Stop();
                    pipeline2_13.Stop();
                }
                else if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    // Cooling with an open EXV draws branch 2 with the same colour and direction
                    // pattern as branch 1.
                    pipeline2_11.SetColor = colorHeat_Shallow;
                    pipeline2_11.Direction = OrientationEnum.Reverse;
                    pipeline2_12.SetColor = colorCool;
                    pipeline2_12.Direction = OrientationEnum.Reverse;
                    pipeline2_13.SetColor = colorCool;
                    pipeline2_13.Direction = OrientationEnum.Up;
                }
            });
        }

        private void V6_ColdSysDiagram3_IduExv3(double value)
        {
            Dispatcher.Invoke(() =>
            {
                // Same rule as branch 1, applied to pipeline2_14 to 2_16.
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    //室內機是關的，不流動
                    pipeline2_14.Stop();
                    pipeline2_15.Stop();
                    pipeline2_16.Stop();
                }
                else if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    // Cooling with an open EXV draws branch 3 with the same pattern.
                    pipeline2_14.SetColor = colorHeat_Shallow;
                    pipeline2_14.Direction = OrientationEnum.Reverse;
                    pipeline2_15.SetColor = colorCool;
                    pipeline2_15.Direction = OrientationEnum.Reverse;
                    pipeline2_16.SetColor = colorCool;
                    pipeline2_16.Direction = OrientationEnum.Up;
                }

            });
        }

        /// <summary>
        /// Wraps Idu1IsExist in Dispatcher.Invoke so the visibility changes run on the UI thread.
        /// </summary>
        private void V6_ColdSysDiagram3_Idu1IsExist(bool exist)
        {
            Dispatcher.Invoke(() => { Idu1IsExist(exist); });
        }

        /// <summary>
        /// Toggles the same fifteen elements that Loaded hid. true shows them, and false collapses
        /// them so they also give up their layout space.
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
            pipeline2_8.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_9.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_10.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
        }

        private void V6_ColdSysDiagram3_Idu2IsExist(bool exist)
        {
            Dispatcher.Invoke(() => { Idu2IsExist(exist); });
        }

        /// <summary>
        /// Same as Idu1IsExist, for indoor unit 2 and pipeline2_11 to 2_13.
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
            pipeline2_11.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_12.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
            pipeline2_13.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
        }

        private void V6_ColdSysDiagram3_Idu3IsExist(bool exist)
        {
            Dispatcher.Invoke(() => { Idu3IsExist(exist); });
        }

        /// <summary>
        /// Same as Idu1IsExist, for indoor unit 3 and pipeline2_14 to 2_16.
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
            pipeline2_16.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 切換風扇圖片的轉速
        /// </summary>
        /// <param name="img">目標圖片</param>
        private void FanSpeedControl(ref Storyboard storyboard, Image img, SystemDiagramRunmode runMode, int speed)
        {
            // An outdoor or indoor mode of off, or a speed of 0, removes the animation. The
            // storyboard is passed by ref, so setting it to null clears the caller's field.
            if (runMode == SystemDiagramRunmode.关机 || speed == 0)
            {
                // Remove(img) takes the storyboard's clocks off the image, which stops the
                // rotation. The null check covers a fan that never started.
                storyboard?.Remove(img);
                storyboard = null;
                return;
            }

            // When IsEmpty() reports no storyboard, a new one is created and stored through the
            // ref parameter, so the next call takes the else branch.
            if (storyboard.IsEmpty())
            {
                storyboard = new Storyboard();
                // Hands the new storyboard to StoryByOrient with the image, 0 and the speed.
                StoryByOrient(storyboard, img, 0, speed);
            }
            else
            {
                // For an existing storyboard, only the playback rate changes. A speed of 3 plays
                // the animation three times faster than normal.
                storyboard.SpeedRatio = speed;
                // Begin with isControllable true restarts the storyboard on the image so the new
                // SpeedRatio applies.
                storyboard.Begin(img, true);
            }
        }


        /// <summary>
        /// Maps a mode to an indoor unit picture. Modes other than off, cooling and heating leave
        /// the picture unchanged.
        /// </summary>
        private void IduRunMode(SystemDiagramRunmode runMode, Image image)
        {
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

                default:
                    break;
            }
        }

        private void OduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            // Stored first, because INVRunSttaus and every valve and EXV handler read oduRunmode
            // to decide whether to draw flow.
            oduRunmode = runMode;

            // For any running mode, the pipes flow only if compressor 1 is running.
            // Odu_CompressorSpeed2 is not checked here.
            if (runMode != SystemDiagramRunmode.关机)
            {
                INVRunSttaus(Odu_CompressorSpeed1 > 0);
            }

            // Off shows the idle condenser picture and forces INVRunSttaus down its stop path.
            if (runMode == SystemDiagramRunmode.关机)
            {
                image.Source = Properties.Resources.condenser_off.BitmapToBitmapSource();
                INVRunSttaus(false);
            }

            // Cooling shows condenser_cond and heating shows condenser_Evap. Any other mode leaves
            // the picture as it was.
            if (runMode == SystemDiagramRunmode.制冷)
            {
                image.Source = Properties.Resources.condenser_cond.BitmapToBitmapSource();
            }

            if (runMode == SystemDiagramRunmode.制热)
            {
                image.Source = Properties.Resources.condenser_Evap.BitmapToBitmapSource();
            }
        }

        /// <summary>
        /// Draws or stops the shared pipe network. Flow is drawn only when status is true and the
        /// stored outdoor mode is not off. Any other combination stops everything.
        /// </summary>
        private void INVRunSttaus(bool status)
        {
            if (status && oduRunmode != SystemDiagramRunmode.关机)
            {
                if (oduRunmode != SystemDiagramRunmode.关机)
                {
                    // Each SetColor/Direction pair gives one pipeline segment its brush and flow
                    // direction. Segments 2_8 to 2_16 are left out here, because the EXV calls at
                    // the end handle them.
                    pipeline2_1.SetColor = colorHeat_Deep;
                    pipeline2_1.Direction = OrientationEnum.Up;
                    pipeline2_2.SetColor = colorHeat_Deep;
                    pipeline2_2.Direction = OrientationEnum.Reverse;
                    pipeline2_3.SetColor = colorHeat_Shallow;
                    pipeline2_3.Direction = OrientationEnum.Reverse;
                    pipeline2_4.SetColor = colorHeat_Shallow;
                    pipeline2_4.Direction = OrientationEnum.Up;
                    pipeline2_5.SetColor = colorHeat_Shallow;
                    pipeline2_5.Direction = OrientationEnum.Reverse;
                    pipeline2_6.SetColor = colorHeat_Shallow;
                    pipeline2_6.Direction = OrientationEnum.Reverse;
                    pipeline2_7.SetColor = colorHeat_Shallow;
                    pipeline2_7.Direction = OrientationEnum.Reverse;
                    pipeline2_17.SetColor = colorCool;
                    pipeline2_17.Direction = OrientationEnum.Up;
                    pipeline2_18.SetColor = colorCool;
                    pipeline2_18.Direction = OrientationEnum.Up;
                    pipeline2_19.SetColor = colorCool;
                    pipeline2_19.Direction = OrientationEnum.Reverse;
                    pipeline2_20.SetColor = colorCool;
                    pipeline2_20.Direction = OrientationEnum.Up;
                    pipeline2_21.SetColor = colorCool;
                    pipeline2_21.Direction = OrientationEnum.Reverse;
                    pipeline2_22.SetColor = colorCool;
                    pipeline2_22.Direction = OrientationEnum.Reverse;
                    pipeline2_23.SetColor = colorCool;
                    pipeline2_23.Direction = OrientationEnum.Reverse;
                    pipeline2_24.SetColor = colorCool;
                    pipeline2_24.Direction = OrientationEnum.Up;
                    pipeline2_25.SetColor = colorCool;
                    pipeline2_25.Direction = OrientationEnum.Reverse;
                    pipeline2_26.SetColor = colorCool;
                    pipeline2_26.Direction = OrientationEnum.Up;
                    pipeline2_27.SetColor = colorCool;
                    pipeline2_27.Direction = OrientationEnum.Up;
                    pipeline2_28.SetColor = colorCool;
                    pipeline2_28.Direction = OrientationEnum.Up;
                    pipeline2_29.SetColor = colorCool;
                    pipeline2_29.Direction = OrientationEnum.Up;
                    pipeline2_30.SetColor = colorCool;
                    pipeline2_30.Direction = OrientationEnum.Reverse;
                    pipeline2_31.SetColor = colorCool;
                    pipeline2_31.Direction = OrientationEnum.Up;
                    pipeline2_32.SetColor = colorCool;
                    pipeline2_32.Direction = OrientationEnum.Up;
                    pipeline2_33.SetColor = colorCool;
                    pipeline2_33.Direction = OrientationEnum.Up;
                    pipeline2_34.SetColor = colorCool;
                    pipeline2_34.Direction = OrientationEnum.Reverse;
                    pipeline2_35.SetColor = colorCool;
                    pipeline2_35.Direction = OrientationEnum.Up;
                    pipeline2_36.SetColor = colorCool;
                    pipeline2_36.Direction = OrientationEnum.Up;
                    pipeline2_37.SetColor = colorCool;
                    pipeline2_37.Direction = OrientationEnum.Reverse;
                    // pipeline2_38 is the only segment set through Start, which takes the light
                    // warm brush and Up together.
                    pipeline2_38.Start(colorHeat_Shallow, OrientationEnum.Up);
                    pipeline3_1.SetColor = colorHeat_Deep;
                    pipeline3_1.Direction = OrientationEnum.Reverse;
                    pipeline3_2.SetColor = colorHeat_Deep;
                    pipeline3_2.Direction = OrientationEnum.Up;
                    pipeline3_3.SetColor = colorHeat_Deep;
                    pipeline3_3.Direction = OrientationEnum.Reverse;
                    pipeline3_4.SetColor = colorHeat_Deep;
                    pipeline3_4.Direction = OrientationEnum.Up;
                    pipeline3_5.SetColor = colorHeat_Deep;
                    pipeline3_5.Direction = OrientationEnum.Up;
                    pipeline3_6.SetColor = colorHeat_Deep;
                    pipeline3_6.Direction = OrientationEnum.Up;
                    pipeline3_7.SetColor = colorHeat_Deep;
                    pipeline3_7.Direction = OrientationEnum.Up;
                    pipeline3_8.SetColor = colorHeat_Deep;
                    pipeline3_8.Direction = OrientationEnum.Up;
                    pipeline6_1.Stroke = colorHeat_Deep;
                    pipeline6_2.Stroke = colorHeat_Deep;
                    pipeline6_4.Stroke = colorHeat_Shallow;
                    pipeline6_3.Source = Properties.Resources.capillary2_on.BitmapToBitmapSource();
                    // Replays each indoor EXV handler with its current Idu_Exv value so every
                    // indoor branch matches the new outdoor state. Dispatcher.Invoke runs these
                    // inline because this code is already on the UI thread.
                    V6_ColdSysDiagram3_IduExv1(Idu_Exv_1);
                    V6_ColdSysDiagram3_IduExv2(Idu_Exv_2);
                    V6_ColdSysDiagram3_IduExv3(Idu_Exv_3);
                }
            }
            else
            {
                // Stop path: every animated segment in pipeline2 and pipeline3 stops, including
                // the indoor branches.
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
                pipeline2_37.Stop();
                pipeline2_38.Stop();
                pipeline3_1.Stop();
                pipeline3_2.Stop();
                pipeline3_3.Stop();
                pipeline3_4.Stop();
                pipeline3_5.Stop();
                pipeline3_6.Stop();
                pipeline3_7.Stop();
                pipeline3_8.Stop();
                // Greys all four valve lines and their capillary pictures. This is the only place
                // pipeline7_3 is reset, and valves left switched on are greyed too until their
                // next event.
                pipeline5_1.Stroke = colorOff;
                pipeline5_2.Stroke = colorOff;
                pipeline5_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
                pipeline5_4.Stroke = colorOff;
                pipeline6_1.Stroke = colorOff;
                pipeline6_2.Stroke = colorOff;
                pipeline6_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
                pipeline6_4.Stroke = colorOff;
                pipeline7_1.Stroke = colorOff;
                pipeline7_2.Stroke = colorOff;
                pipeline7_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
                pipeline7_4.Stroke = colorOff;
                pipeline8_1.Stroke = colorOff;
                pipeline8_2.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
                pipeline8_3.Stroke = colorOff;
            }
        }

    }
}
