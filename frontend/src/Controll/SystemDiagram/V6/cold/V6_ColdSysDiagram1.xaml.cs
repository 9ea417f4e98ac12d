/*
 * Draws the live state of one outdoor unit and up to three indoor units on a WPF diagram, swapping
 * valve and coil images, pipe colors and flow directions, and fan animations as the base class
 * raises state events. The constructor attaches one handler per event and the Unloaded handler
 * detaches the same set. Every handler moves onto the UI thread with Dispatcher.Invoke before
 * touching elements. The outdoor mode cached in oduRunmode and the base's compressor speed
 * together decide whether pipes may be lit: OduRunMode stores the mode, then INVRunSttaus lights
 * or stops the main pipes and replays the three indoor expansion-valve handlers so their branches
 * follow. On load, all indoor groups are shown and each InfoBox takes its min and max from the
 * parameter tables.
 */
using dal;
using frontend.Controll.SystemDiagram;
using model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using util;

namespace frontend.Controll.SystemDiagram.V6.cold
{
    /// <summary>
    /// V6_ColdSysDiagram1.xaml 的交互逻辑
    /// </summary>
    public partial class V6_ColdSysDiagram1 : SystemDiagramBaseV6
    {
        /// <summary>
        /// Last outdoor mode passed to OduRunMode. The SV, EXV and compressor paths read it to
        /// decide whether pipes may be lit, so it has to be set before INVRunSttaus runs.
        /// </summary>
        private SystemDiagramRunmode oduRunmode;
        /// <summary>
        /// Each fan storyboard is null until its fan first gets a nonzero speed in a running mode.
        /// FanSpeedControl replaces or clears these fields through ref, so a field always holds the
        /// storyboard currently bound to its fan image.
        /// </summary>
        private Storyboard storyboardOduFan1 = null;
        private Storyboard storyboardIduFan1 = null;
        private Storyboard storyboardIduFan2 = null;
        private Storyboard storyboardIduFan3 = null;
        /// <summary>
        /// These brush instances are shared by every pipe they are assigned to. colorOff marks idle
        /// pipes. The cool brush and the two heat brushes mark pipes that carry flow, with the deep
        /// heat brush used on pipes such as pipeline2_1, the pipeline3 group and the first two
        /// pipes of each SV group.
        /// </summary>
        private SolidColorBrush colorOff = new SolidColorBrush(Color.FromRgb(184, 184, 184));
        private SolidColorBrush colorCool = new SolidColorBrush(Color.FromRgb(0, 145, 215));
        private SolidColorBrush colorHeat_Deep = new SolidColorBrush(Color.FromRgb(255, 106, 0));
        private SolidColorBrush colorHeat_Shallow = new SolidColorBrush(Color.FromRgb(255, 196, 0));
        /// <summary>
        /// Shared parameter store, queried on each load to fill in the InfoBox limits.
        /// </summary>
        private SystemParameter_DAL systemParameter_DAL = SystemParameter_DAL.Instance;
        public V6_ColdSysDiagram1()
        {
            InitializeComponent();
            // Binding the control to itself lets XAML bindings reach properties declared on this
            // class and its base.
            this.DataContext = this;
            // Handlers are attached here, once per instance, and the Unloaded handler removes
            // exactly this list. When adding an event, keep both lists in step.
            Loaded += V6_ColdSysDiagram1_Loaded;
            Unloaded += V6_ColdSysDiagram1_Unloaded;
            OduRunEvent += V6_ColdSysDiagram1_OduRun;
            OduFanSpeed1Event += V6_ColdSysDiagram1_OduFanSpeed1;
            Odu_CompressorSpeed1Event += V6_ColdSysDiagram1_Odu_CompressorSpeed1;
            OduSv2Event += V6_ColdSysDiagram1_OduSv2;
            OduSv4Event += V6_ColdSysDiagram1_OduSv4;
            OduSv7Event += V6_ColdSysDiagram1_OduSv7;
            OduHPSEvent += V6_ColdSysDiagram1_OduHPS;
            IduFanSpeed1Event += V6_ColdSysDiagram1_IduFanSpeed1;
            IduFanSpeed2Event += V6_ColdSysDiagram1_IduFanSpeed2;
            IduFanSpeed3Event += V6_ColdSysDiagram1_IduFanSpeed3;
            IduRun1Event += V6_ColdSysDiagram1_IduRun1;
            IduRun2Event += V6_ColdSysDiagram1_IduRun2;
            IduRun3Event += V6_ColdSysDiagram1_IduRun3;
            IduExv1Event += V6_ColdSysDiagram1_IduExv1;
            IduExv2Event += V6_ColdSysDiagram1_IduExv2;
            IduExv3Event += V6_ColdSysDiagram1_IduExv3;
            Idu1IsExistEvent += V6_ColdSysDiagram1_Idu1IsExist;
            Idu2IsExistEvent += V6_ColdSysDiagram1_Idu2IsExist;
            Idu3IsExistEvent += V6_ColdSysDiagram1_Idu3IsExist;
        }

        /// <summary>
        /// Shows every element of all three indoor groups, the same sets that Idu1IsExist to
        /// Idu3IsExist toggle. The diagram therefore starts fully drawn, and later IsExist events
        /// with false collapse the absent units.
        /// </summary>
        private void V6_ColdSysDiagram1_Loaded(object sender, RoutedEventArgs e)
        {
            img_idu_EXV_1.Visibility = Visibility.Visible;
            Exv_1.Visibility = Visibility.Visible;
            img_idu_T1_1.Visibility = Visibility.Visible;
            IduT1Temperature_1.Visibility = Visibility.Visible;
            img_odu_T2_1.Visibility = Visibility.Visible;
            IduT2Temperature_1.Visibility = Visibility.Visible;
            img_idu_T2B_1.Visibility = Visibility.Visible;
            IduT2bTemperature_1.Visibility = Visibility.Visible;
            img_idu1.Visibility = Visibility.Visible;
            img_idu_fan1Base.Visibility = Visibility.Visible;
            img_idu_fan1.Visibility = Visibility.Visible;
            idu1_title.Visibility = Visibility.Visible;
            pipeline2_8.Visibility = Visibility.Visible;
            pipeline2_9.Visibility = Visibility.Visible;
            pipeline2_10.Visibility = Visibility.Visible;

            img_idu_EXV_2.Visibility = Visibility.Visible;
            Exv_2.Visibility = Visibility.Visible;
            img_idu_T1_2.Visibility = Visibility.Visible;
            IduT1Temperature_2.Visibility = Visibility.Visible;
            img_odu_T2_2.Visibility = Visibility.Visible;
            IduT2Temperature_2.Visibility = Visibility.Visible;
            img_idu_T2B_2.Visibility = Visibility.Visible;
            IduT2bTemperature_2.Visibility = Visibility.Visible;
            img_idu2.Visibility = Visibility.Visible;
            img_idu_fan2Base.Visibility = Visibility.Visible;
            img_idu_fan2.Visibility = Visibility.Visible;
            idu2_title.Visibility = Visibility.Visible;
            pipeline2_11.Visibility = Visibility.Visible;
            pipeline2_12.Visibility = Visibility.Visible;
            pipeline2_13.Visibility = Visibility.Visible;

            img_idu_EXV_3.Visibility = Visibility.Visible;
            Exv_3.Visibility = Visibility.Visible;
            img_idu_T1_3.Visibility = Visibility.Visible;
            IduT1Temperature_3.Visibility = Visibility.Visible;
            img_odu_T2_3.Visibility = Visibility.Visible;
            IduT2Temperature_3.Visibility = Visibility.Visible;
            img_idu_T2B_3.Visibility = Visibility.Visible;
            IduT2bTemperature_3.Visibility = Visibility.Visible;
            img_idu3.Visibility = Visibility.Visible;
            img_idu_fan3Base.Visibility = Visibility.Visible;
            img_idu_fan3.Visibility = Visibility.Visible;
            idu3_title.Visibility = Visibility.Visible;
            pipeline2_14.Visibility = Visibility.Visible;
            pipeline2_15.Visibility = Visibility.Visible;
            pipeline2_16.Visibility = Visibility.Visible;

            // Any exception, such as one from either query or from a null Fields value inside the
            // lambdas, ends the loop silently. Boxes already visited keep their new limits; the
            // rest keep their old ones.
            try
            {
                // Both tables are read before the loop. For each box the ODU list is searched
                // first, and the IDU list only when no ODU entry matches.
                List<ParametersInfoEntity> collection = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU, false);
                List<ParametersInfoEntity> collection1 = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU, false);
                // Only direct children of layout are visited, so InfoBoxes nested in other panels
                // are not reached.
                foreach (object item in layout.Children)
                {
                    // Comparing GetType() to typeof(InfoBox) matches the exact type only, so a
                    // subclass of InfoBox placed in layout is skipped.
                    if (item.GetType() == typeof(InfoBox))
                    {
                        InfoBox box = (InfoBox)item;
                        string fieldsName = box.Name;
                        // For the ODU match, the entry's Fields must contain the box name. For
                        // example, a box named X matches an entry whose Fields is XY. The first
                        // match in list order wins.
                        ParametersInfoEntity parameters = collection.FirstOrDefault(f => f.Fields.Contains(fieldsName));
                        if (parameters == null)
                        {
                            // For the IDU match the containment runs the other way: the box name
                            // must contain Fields. For example, a box named X_1 matches an entry
                            // whose Fields is X.
                            parameters = collection1.FirstOrDefault(f => fieldsName.Contains(f.Fields));
                        }
                        // Boxes with no match in either list keep whatever limits they already
                        // had.
                        if (parameters != null)
                        {
                            box.MaxValue = parameters.MaxValue;
                            box.MinValue = parameters.MinValue;
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Detaches each handler the constructor attached. After this, events raised by the base
        /// class no longer update this control.
        /// </summary>
        private void V6_ColdSysDiagram1_Unloaded(object sender, RoutedEventArgs e)
        {
            OduRunEvent -= V6_ColdSysDiagram1_OduRun;
            OduFanSpeed1Event -= V6_ColdSysDiagram1_OduFanSpeed1;
            Odu_CompressorSpeed1Event -= V6_ColdSysDiagram1_Odu_CompressorSpeed1;
            OduSv2Event -= V6_ColdSysDiagram1_OduSv2;
            OduSv4Event -= V6_ColdSysDiagram1_OduSv4;
            OduSv7Event -= V6_ColdSysDiagram1_OduSv7;
            OduHPSEvent -= V6_ColdSysDiagram1_OduHPS;
            IduFanSpeed1Event -= V6_ColdSysDiagram1_IduFanSpeed1;
            IduFanSpeed2Event -= V6_ColdSysDiagram1_IduFanSpeed2;
            IduFanSpeed3Event -= V6_ColdSysDiagram1_IduFanSpeed3;
            IduRun1Event -= V6_ColdSysDiagram1_IduRun1;
            IduRun2Event -= V6_ColdSysDiagram1_IduRun2;
            IduRun3Event -= V6_ColdSysDiagram1_IduRun3;
            IduExv1Event -= V6_ColdSysDiagram1_IduExv1;
            IduExv2Event -= V6_ColdSysDiagram1_IduExv2;
            IduExv3Event -= V6_ColdSysDiagram1_IduExv3;
            Idu1IsExistEvent -= V6_ColdSysDiagram1_Idu1IsExist;
            Idu2IsExistEvent -= V6_ColdSysDiagram1_Idu2IsExist;
            Idu3IsExistEvent -= V6_ColdSysDiagram1_Idu3IsExist;
        }

        private void V6_ColdSysDiagram1_OduRun(SystemDiagramRunmode mode)
        {
            // Dispatcher.Invoke runs the update on the control's UI thread and blocks the raising
            // thread until it finishes. When the caller is already on that thread, the update runs
            // at once. Every handler below follows this pattern.
            Dispatcher.Invoke(() =>
            {
                // img_odu_evap is the outdoor coil image whose source OduRunMode swaps according
                // to the mode.
                OduRunMode(mode, img_odu_evap);
            });
        }

        private void V6_ColdSysDiagram1_OduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                // Scales the raw outdoor fan value to an animation speed ratio, and
                // Convert.ToInt32 rounds to the nearest integer. For example, 500 gives 70 and 50
                // gives 7, while any value from 0 to 3 gives 0 and so stops the fan.
                int speed = Convert.ToInt32(0.14 * fanSpeed);
                // The base's Odu_RunMode, not the cached oduRunmode field, decides here whether
                // the outdoor fan may turn.
                FanSpeedControl(ref this.storyboardOduFan1, img_odu_fan1, Odu_RunMode, speed);
            });
        }

        private void V6_ColdSysDiagram1_Odu_CompressorSpeed1(int speed)
        {
            Dispatcher.Invoke(() =>
            {
                // The bar height grows linearly at 0.4867 per speed step. For example, speed 100
                // gives a height of 48.67, and speed 0 gives 0.
                odu_compressorBakckground.Height = 0.4867 * speed;
                // A positive speed asks for the pipes to be lit; zero or a negative speed stops
                // them. INVRunSttaus also checks oduRunmode, so a positive speed while the mode is
                // 关机 still stops everything.
                INVRunSttaus(speed > 0);
            });
        }

        private void V6_ColdSysDiagram1_OduSv2(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    img_odu_SV2.Source = Properties.Resources.Solenoid_valve4_on.BitmapToBitmapSource();
                    // The valve image always follows the signal. The pipes are colored only when
                    // the cached outdoor mode is not 关机 and the base's compressor speed is
                    // positive; otherwise they keep their current colors, which INVRunSttaus greys
                    // when the compressor stops.
                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_CompressorSpeed1 > 0)
                    {
                        pipeline8_1.Stroke = colorHeat_Shallow;
                        pipeline8_2.Source = Properties.Resources.capillary2_on.BitmapToBitmapSource();
                        pipeline8_3.Stroke = colorHeat_Shallow;
                    }
                }
                else
                {
                    // Turning the valve off greys its pipes and capillary image whatever the mode
                    // or compressor state.
                    img_odu_SV2.Source = Properties.Resources.Solenoid_valve4_off.BitmapToBitmapSource();
                    pipeline8_1.Stroke = colorOff;
                    pipeline8_2.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
                    pipeline8_3.Stroke = colorOff;
                }
            });
        }

        private void V6_ColdSysDiagram1_OduSv4(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    img_odu_SV4.Source = Properties.Resources.Solenoid_valve4_on.BitmapToBitmapSource();
                    // Same gate as SV2: the SV4 pipes and capillary image light up only while the
                    // outdoor unit is in a mode other than 关机 and the compressor speed is above
                    // zero.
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

        private void V6_ColdSysDiagram1_OduSv7(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    img_odu_SV7.Source = Properties.Resources.Solenoid_valve4_on.BitmapToBitmapSource();
                    // Same gate again. This branch changes only the three stroke pipes and sets no
                    // capillary image.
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

        private void V6_ColdSysDiagram1_OduHPS(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                // The HPS event drives the element named img_odu_LPS, switching it between the
                // LPS_on and LPS_off resources.
                if (on)
                {
                    img_odu_LPS.Source = Properties.Resources.LPS_on.BitmapToBitmapSource();
                }
                else
                {
                    img_odu_LPS.Source = Properties.Resources.LPS_off.BitmapToBitmapSource();
                }
            });
        }

        private void V6_ColdSysDiagram1_IduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                // Indoor fan speeds go to FanSpeedControl unscaled. Each fan is gated by its own
                // unit's Idu_RunMode_n from the base class.
                FanSpeedControl(ref this.storyboardIduFan1, img_idu_fan1, Idu_RunMode_1, fanSpeed);
            });
        }

        private void V6_ColdSysDiagram1_IduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                FanSpeedControl(ref this.storyboardIduFan2, img_idu_fan2, Idu_RunMode_2, fanSpeed);
            });
        }

        private void V6_ColdSysDiagram1_IduFanSpeed3(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                FanSpeedControl(ref this.storyboardIduFan3, img_idu_fan3, Idu_RunMode_3, fanSpeed);
            });
        }

        private void V6_ColdSysDiagram1_IduRun1(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() =>
            {
                // Each indoor unit's image follows only its own mode. The outdoor cache and the
                // pipes are not touched.
                IduRunMode(mode, img_idu1);
            });
        }

        private void V6_ColdSysDiagram1_IduRun2(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() =>
            {
                IduRunMode(mode, img_idu2);
            });
        }

        private void V6_ColdSysDiagram1_IduRun3(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() =>
            {
                IduRunMode(mode, img_idu3);
            });
        }

        private void V6_ColdSysDiagram1_IduExv1(double value)
        {
            Dispatcher.Invoke(() =>
            {
                // Stopping and painting are separate checks. A zero opening or an outdoor mode of
                // 关机 stops the three branch pipes; a positive opening paints them only in 制冷 mode.
                // With a positive opening in 制热, or with a negative value, neither branch runs and
                // the pipes keep their state.
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline2_8.Stop();
                    pipeline2_9.Stop();
                    pipeline2_10.Stop();
                }

                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    // pipeline2_8 takes the shallow heat color, and pipelines 2_9 and 2_10 take
                    // the cool color, with 2_10 running in reverse. The Exv2 and Exv3 handlers
                    // repeat this pattern on their own pipes.
                    pipeline2_8.SetColor = colorHeat_Shallow;
                    pipeline2_8.Direction = OrientationEnum.Forward;
                    pipeline2_9.SetColor = colorCool;
                    pipeline2_9.Direction = OrientationEnum.Forward;
                    pipeline2_10.SetColor = colorCool;
                    pipeline2_10.Direction = OrientationEnum.Reverse;
                }
            });
        }

        private void V6_ColdSysDiagram1_IduExv2(double value)
        {
            Dispatcher.Invoke(() =>
            {
                // Same two checks as the first indoor branch, applied to pipelines 2_11 to 2_13.
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline2_11.Stop();
                    pipeline2_12.Stop();
                    pipeline2_13.Stop();
                }

                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    pipeline2_11.SetColor = colorHeat_Shallow;
                    pipeline2_11.Direction = OrientationEnum.Forward;
                    pipeline2_12.SetColor = colorCool;
                    pipeline2_12.Direction = OrientationEnum.Forward;
                    pipeline2_13.SetColor = colorCool;
                    pipeline2_13.Direction = OrientationEnum.Reverse;
                }
            });
        }

        private void V6_ColdSysDiagram1_IduExv3(double value)
        {
            Dispatcher.Invoke(() =>
            {
                // Same two checks as the first indoor branch, applied to pipelines 2_14 to 2_16.
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline2_14.Stop();
                    pipeline2_15.Stop();
                    pipeline2_16.Stop();
                }

                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    pipeline2_14.SetColor = colorHeat_Shallow;
                    pipeline2_14.Direction = OrientationEnum.Forward;
                    pipeline2_15.SetColor = colorCool;
                    pipeline2_15.Direction = OrientationEnum.Forward;
                    pipeline2_16.SetColor = colorCool;
                    pipeline2_16.Direction = OrientationEnum.Reverse;
                }
            });
        }

        private void V6_ColdSysDiagram1_Idu1IsExist(bool exist)
        {
            Dispatcher.Invoke(() =>
            {
                // The wrapper only moves the call onto the UI thread; Idu1IsExist itself assumes
                // it is already there.
                Idu1IsExist(exist);
            });
        }

        private void Idu1IsExist(bool e)
        {
            // Sets the fifteen elements of indoor unit 1 to Visible or Collapsed. Collapsed also
            // frees their layout space. This list has to stay in step with the matching block in
            // the Loaded handler.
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

        private void V6_ColdSysDiagram1_Idu2IsExist(bool exist)
        {
            Dispatcher.Invoke(() =>
            {
                Idu2IsExist(exist);
            });
        }

        private void Idu2IsExist(bool e)
        {
            // Same fifteen-element toggle for indoor unit 2, matching the second block in the
            // Loaded handler.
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

        private void V6_ColdSysDiagram1_Idu3IsExist(bool exist)
        {
            Dispatcher.Invoke(() =>
            {
                Idu3IsExist(exist);
            });
        }

        private void Idu3IsExist(bool e)
        {
            // Same fifteen-element toggle for indoor unit 3, matching the third block in the
            // Loaded handler.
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
        /// 风机速度控制
        /// </summary>
        /// <param name="storyboard"></param>
        /// <param name="img"></param>
        /// <param name="runMode"></param>
        /// <param name="speed"></param>
        private void FanSpeedControl(ref Storyboard storyboard, Image img, SystemDiagramRunmode runMode, int speed)
        {
            // When stopping, the storyboard is removed from the image and the caller's field is
            // cleared through ref. The next nonzero speed in a running mode then builds a fresh
            // storyboard.
            if (runMode == SystemDiagramRunmode.关机 || speed == 0)
            {
                storyboard?.Remove(img);
                storyboard = null;
            }
            else
            {
                // IsEmpty comes from the util namespace. When it reports true, a new Storyboard is
                // created and passed to the base's StoryByOrient with 0 and the speed. Otherwise
                // the existing storyboard takes the new SpeedRatio, and Begin(img, true) restarts
                // it on the same image as a controllable storyboard, which is what allows
                // Remove(img) to stop it later.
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

        private void IduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            // Maps an indoor mode to a coil image: 关机 gives IDU_off, 制冷 gives IDU_EVAP, and 制热
            // gives IDU_COND. Any other value leaves the image unchanged.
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

        private void OduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            // The mode is cached first because INVRunSttaus, and the EXV handlers it replays, read
            // oduRunmode.
            oduRunmode = runMode;
            // Any mode other than 关机 re-checks the pipes against the current compressor speed, so
            // a mode change while the compressor runs repaints the pipes at once.
            if (runMode != SystemDiagramRunmode.关机)
            {
                INVRunSttaus(Odu_CompressorSpeed1 > 0);
            }
            // 关机 shows the off coil and forces every pipe off, whatever the compressor speed.
            if (runMode == SystemDiagramRunmode.关机)
            {
                image.Source = Properties.Resources.condenser_off.BitmapToBitmapSource();
                INVRunSttaus(false);
            }
            // The outdoor coil image is the reverse of the indoor one: 制冷 shows condenser_cond
            // here while the indoor unit shows IDU_EVAP, and 制热 shows condenser_Evap.
            if (runMode == SystemDiagramRunmode.制冷)
            {
                image.Source = Properties.Resources.condenser_cond.BitmapToBitmapSource();
            }
            if (runMode == SystemDiagramRunmode.制热)
            {
                image.Source = Properties.Resources.condenser_Evap.BitmapToBitmapSource();
            }
        }

        private void INVRunSttaus(bool status)
        {
            // Single switch for the whole pipe network. Pipes are lit only when status is true and
            // the cached mode is not 关机; otherwise the else branch resets everything.
            if (status && oduRunmode != SystemDiagramRunmode.关机)
            {
                if (oduRunmode != SystemDiagramRunmode.关机)
                {
                    // Each pipeline2 pipe gets a brush through SetColor and a flow direction.
                    // pipeline2_27 receives both in one Start call.
                    pipeline2_1.SetColor = colorHeat_Deep;
                    pipeline2_1.Direction = OrientationEnum.Reverse;
                    pipeline2_2.SetColor = colorHeat_Deep;
                    pipeline2_2.Direction = OrientationEnum.Forward;
                    pipeline2_3.SetColor = colorHeat_Shallow;
                    pipeline2_3.Direction = OrientationEnum.Forward;
                    pipeline2_4.SetColor = colorHeat_Shallow;
                    pipeline2_4.Direction = OrientationEnum.Reverse;
                    pipeline2_5.SetColor = colorHeat_Shallow;
                    pipeline2_5.Direction = OrientationEnum.Forward;
                    pipeline2_6.SetColor = colorHeat_Shallow;
                    pipeline2_6.Direction = OrientationEnum.Forward;
                    pipeline2_7.SetColor = colorHeat_Shallow;
                    pipeline2_7.Direction = OrientationEnum.Forward;
                    pipeline2_17.SetColor = colorCool;
                    pipeline2_17.Direction = OrientationEnum.Reverse;
                    pipeline2_18.SetColor = colorCool;
                    pipeline2_18.Direction = OrientationEnum.Reverse;
                    pipeline2_19.SetColor = colorCool;
                    pipeline2_19.Direction = OrientationEnum.Forward;
                    pipeline2_20.SetColor = colorCool;
                    pipeline2_20.Direction = OrientationEnum.Reverse;
                    pipeline2_21.SetColor = colorCool;
                    pipeline2_21.Direction = OrientationEnum.Reverse;
                    pipeline2_22.SetColor = colorCool;
                    pipeline2_22.Direction = OrientationEnum.Forward;
                    pipeline2_23.SetColor = colorCool;
                    pipeline2_23.Direction = OrientationEnum.Reverse;
                    pipeline2_24.SetColor = colorCool;
                    pipeline2_24.Direction = OrientationEnum.Reverse;
                    pipeline2_25.SetColor = colorCool;
                    pipeline2_25.Direction = OrientationEnum.Reverse;
                    pipeline2_26.SetColor = colorCool;
                    pipeline2_26.Direction = OrientationEnum.Forward;

                    pipeline2_27.Start(colorHeat_Shallow, OrientationEnum.Reverse);

                    pipeline3_1.SetColor = colorHeat_Deep;
                    pipeline3_1.Direction = OrientationEnum.Forward;
                    pipeline3_2.SetColor = colorHeat_Deep;
                    pipeline3_2.Direction = OrientationEnum.Reverse;
                    pipeline3_3.SetColor = colorHeat_Deep;
                    pipeline3_3.Direction = OrientationEnum.Reverse;

                    // pipeline6 lights whenever this branch runs. Pipelines 5, 7 and 8 are not lit
                    // here; their SV handlers light them on their next event with the valve on.
                    pipeline6_1.Stroke = colorHeat_Deep;
                    pipeline6_2.Stroke = colorHeat_Deep;
                    pipeline6_4.Stroke = colorHeat_Shallow;
                    pipeline6_3.Source = Properties.Resources.capillary2_on.BitmapToBitmapSource();

                    // Replays the current indoor valve openings from the base, so the three indoor
                    // branches are painted or stopped to match the new state. These calls run
                    // inline because every caller of this method is already on the UI thread.
                    V6_ColdSysDiagram1_IduExv1(Idu_Exv_1);
                    V6_ColdSysDiagram1_IduExv2(Idu_Exv_2);
                    V6_ColdSysDiagram1_IduExv3(Idu_Exv_3);
                }
            }
            else
            {
                // Every animated pipe is stopped, including the indoor branches 2_8 to 2_16 that
                // the EXV handlers paint.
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

                pipeline3_1.Stop();
                pipeline3_2.Stop();
                pipeline3_3.Stop();

                // Greys all SV-driven pipes and their capillary images, including those the SV
                // handlers lit. A compressor stop therefore clears them even while the valves stay
                // on.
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
