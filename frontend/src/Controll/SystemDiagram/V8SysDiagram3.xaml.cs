/*
 * Drives a WPF refrigerant-circuit diagram for one outdoor unit with two compressors and up to
 * three indoor units. Each status event is marshalled onto the UI thread with Dispatcher.Invoke,
 * then the handler swaps images, recolours pipeline controls, sets their flow direction, or stops
 * them. The outdoor run mode received through OduRunMode is kept in oduRunmode, and most pipeline
 * updates test that field, so no gated line is coloured until a non-关机 mode arrives. INVRunSttaus
 * is the central step: compressor-speed and run-mode changes pass through it, and it re-applies
 * the three indoor expansion-valve handlers so the branch lines follow the new mode. Handlers also
 * read the latest valve strings, ExvC opening and compressor speeds from properties rather than
 * only from their own arguments.
 */
using model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using util;

namespace frontend.Controll.SystemDiagram
{
    /// <summary>
    /// V8SysDiagram3.xaml 的交互逻辑
    /// </summary>
    public partial class V8SysDiagram3 : SystemDiagramBaseV8
    {
        /// <summary>
        /// Rotation storyboards for the two outdoor fan images, null while a fan is stopped.
        /// FanSpeedControl receives them by ref and either replaces or clears them.
        /// </summary>
        private Storyboard storyboardOduFan1 = null;
        private Storyboard storyboardOduFan2 = null;

        /// <summary>
        /// Same role for the three indoor fan images, one per indoor unit slot.
        /// </summary>
        private Storyboard storyboardIduFan1 = null;
        private Storyboard storyboardIduFan2 = null;
        private Storyboard storyboardIduFan3 = null;

        /// <summary>
        /// Each brush is one instance assigned by reference to many pipelines. colorOff greys idle
        /// lines, colorCool marks cool lines, and the deep and shallow heat brushes distinguish two
        /// kinds of hot line.
        /// </summary>
        private SolidColorBrush colorOff = new SolidColorBrush(Color.FromRgb(184, 184, 184));                 //灰色
        private SolidColorBrush colorCool = new SolidColorBrush(Color.FromRgb(0, 145, 215));                  //冷墨水藍
        private SolidColorBrush colorHeat_Deep = new SolidColorBrush(Color.FromRgb(255, 106, 0));             //橘色
        private SolidColorBrush colorHeat_Shallow = new SolidColorBrush(Color.FromRgb(255, 196, 0));          //二黃
        /// <summary>
        /// Last outdoor run mode seen by OduRunMode. The valve, ExvC, indoor EXV and INVRunSttaus
        /// code all test it, so starting at 关机 keeps everything they gate uncoloured until a
        /// running mode arrives.
        /// </summary>
        private SystemDiagramRunmode oduRunmode = SystemDiagramRunmode.关机;

        /// <summary>
        /// Singleton data-access object, used only in the Loaded handler to fetch parameter limits.
        /// </summary>
        private dal.SystemParameter_DAL systemParameter_DAL = dal.SystemParameter_DAL.Instance;

        /// <summary>
        /// The status handlers are attached here, once per instance, and not in Loaded. The
        /// Unloaded handler removes them, and a later Loaded event does not re-add them.
        /// </summary>
        public V8SysDiagram3()
        {
            InitializeComponent();
            // The control is its own binding source, so XAML bindings resolve against its
            // properties.
            DataContext = this;

            // Loaded and Unloaded themselves stay attached for the control's lifetime; only the
            // status handlers are detached on unload.
            Loaded += V8SysDiagram3_Loaded;
            Unloaded += V8SysDiagram3_Unloaded;

            OduRunEvent += V8SysDiagram3_OduRun;
            OduFanSpeed1Event += V8SysDiagram3_OduFanSpeed1;
            OduFanSpeed2Event += V8SysDiagram3_OduFanSpeed2;
            Odu_CompressorSpeed1Event += V8SysDiagram3_Odu_CompressorSpeed1;
            Odu_CompressorSpeed2Event += V8SysDiagram3_Odu_CompressorSpeed2;
            OduSv5Event += V8SysDiagram3_OduSv5;
            OduSv7Event += V8SysDiagram3_OduSv7;
            OduSv8AEvent += V8SysDiagram3_OduSv8A;
            OduSv8BEvent += V8SysDiagram3_OduSv8B;
            OduHPSEvent += V8SysDiagram3_OduHPS;
            OduExvCEvent += V8SysDiagram3_OduExvC;

            IduFanSpeed1Event += V8SysDiagram3_IduFanSpeed1;
            IduFanSpeed2Event += V8SysDiagram3_IduFanSpeed2;
            IduFanSpeed3Event += V8SysDiagram3_IduFanSpeed3;
            IduRun1Event += V8SysDiagram3_IduRun1;
            IduRun2Event += V8SysDiagram3_IduRun2;
            IduRun3Event += V8SysDiagram3_IduRun3;
            IduExv1Event += V8SysDiagram3_IduExv1;
            IduExv2Event += V8SysDiagram3_IduExv2;
            IduExv3Event += V8SysDiagram3_IduExv3;

            // Presence events show or collapse a whole indoor unit group.
            Idu1IsExistEvent += V8SysDiagram3_Idu1IsExist;
            Idu2IsExistEvent += V8SysDiagram3_Idu2IsExist;
            Idu3IsExistEvent += V8SysDiagram3_Idu3IsExist;
        }

        /// <summary>
        /// Resets all three indoor unit groups to visible: the same element sets that the
        /// IduNIsExist methods toggle. It then pushes min/max limits onto InfoBox children.
        /// </summary>
        private void V8SysDiagram3_Loaded(object sender, RoutedEventArgs e)
        {
            img_idu_EXV_1.Visibility = Visibility.Visible;
            Electronic_ex_1.Visibility = Visibility.Visible;
            img_idu_T1_1.Visibility = Visibility.Visible;
            Inner_board_t1_1.Visibility = Visibility.Visible;
            img_odu_T2_1.Visibility = Visibility.Visible;
            Indoor_temp_t2_1.Visibility = Visibility.Visible;
            img_idu_T2A_1.Visibility = Visibility.Visible;
            Indoor_temp_t2a_1.Visibility = Visibility.Visible;
            img_idu_T2B_1.Visibility = Visibility.Visible;
            Indoor_temp_t2b_1.Visibility = Visibility.Visible;
            img_idu1.Visibility = Visibility.Visible;
            img_idu_fan1Base.Visibility = Visibility.Visible;
            img_idu_fan1.Visibility = Visibility.Visible;
            idu1_title.Visibility = Visibility.Visible;

            pipeline2_10.Visibility = Visibility.Visible;
            pipeline2_11.Visibility = Visibility.Visible;
            pipeline1_4.Visibility = Visibility.Visible;

            img_idu_EXV_2.Visibility = Visibility.Visible;
            Electronic_ex_2.Visibility = Visibility.Visible;
            img_idu_T1_2.Visibility = Visibility.Visible;
            Inner_board_t1_2.Visibility = Visibility.Visible;
            img_odu_T2_2.Visibility = Visibility.Visible;
            Indoor_temp_t2_2.Visibility = Visibility.Visible;
            img_idu_T2A_2.Visibility = Visibility.Visible;
            Indoor_temp_t2a_2.Visibility = Visibility.Visible;
            img_idu_T2B_2.Visibility = Visibility.Visible;
            Indoor_temp_t2b_2.Visibility = Visibility.Visible;
            img_idu2.Visibility = Visibility.Visible;
            img_idu_fan2Base.Visibility = Visibility.Visible;
            img_idu_fan2.Visibility = Visibility.Visible;
            idu2_title.Visibility = Visibility.Visible;

            pipeline2_12.Visibility = Visibility.Visible;
            pipeline2_13.Visibility = Visibility.Visible;
            pipeline1_5.Visibility = Visibility.Visible;

            img_idu_EXV_3.Visibility = Visibility.Visible;
            Electronic_ex_3.Visibility = Visibility.Visible;
            img_idu_T1_3.Visibility = Visibility.Visible;
            Inner_board_t1_3.Visibility = Visibility.Visible;
            img_odu_T2_3.Visibility = Visibility.Visible;
            Indoor_temp_t2_3.Visibility = Visibility.Visible;
            img_idu_T2A_3.Visibility = Visibility.Visible;
            Indoor_temp_t2a_3.Visibility = Visibility.Visible;
            img_idu_T2B_3.Visibility = Visibility.Visible;
            Indoor_temp_t2b_3.Visibility = Visibility.Visible;
            img_idu3.Visibility = Visibility.Visible;
            img_idu_fan3Base.Visibility = Visibility.Visible;
            img_idu_fan3.Visibility = Visibility.Visible;
            idu3_title.Visibility = Visibility.Visible;
            pipeline2_14.Visibility = Visibility.Visible;
            pipeline2_15.Visibility = Visibility.Visible;
            pipeline1_6.Visibility = Visibility.Visible;

            // Any exception from the queries or the matching is swallowed. Boxes not yet reached
            // keep the limits they already had, and the visibility reset above still stands.
            try
            {
                List<model.ParametersInfoEntity> oduFileds = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU, false);
                List<model.ParametersInfoEntity> iduFileds = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU, false);
                // Only direct children of layout are scanned. The exact GetType comparison also
                // skips any subclass of InfoBox.
                foreach (var item in layout.Children)
                {
                    if (item.GetType() == typeof(InfoBox))
                    {
                        InfoBox box = (InfoBox)item;
                        string fieldsName = box.Name;
                        // Outdoor match: the first entity whose Fields text contains the box name
                        // wins. For example, a box named T2 would match an entity with Fields T2A.
                        model.ParametersInfoEntity peremetersInfo = oduFileds.FirstOrDefault(f => f.Fields.Contains(fieldsName));
                        if (peremetersInfo == null)
                        {
                            // The indoor match runs the other way: the box name must contain the
                            // entity's Fields. A box named X_2 would match Fields X, so one indoor
                            // entry can serve differently suffixed boxes.
                            peremetersInfo = iduFileds.FirstOrDefault(f => fieldsName.Contains(f.Fields));
                        }
                        // With no match in either list, the box's limits are left untouched.
                        if (peremetersInfo != null)
                        {
                            box.MaxValue = peremetersInfo.MaxValue;
                            box.MinValue = peremetersInfo.MinValue;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Detaches every status handler, so events raised after unload no longer reach this
        /// control. The storyboards and oduRunmode keep their last values.
        /// </summary>
        private void V8SysDiagram3_Unloaded(object sender, RoutedEventArgs e)
        {
            OduRunEvent -= V8SysDiagram3_OduRun;
            OduFanSpeed1Event -= V8SysDiagram3_OduFanSpeed1;
            OduFanSpeed2Event -= V8SysDiagram3_OduFanSpeed2;
            Odu_CompressorSpeed1Event -= V8SysDiagram3_Odu_CompressorSpeed1;
            Odu_CompressorSpeed2Event -= V8SysDiagram3_Odu_CompressorSpeed2;
            OduSv5Event -= V8SysDiagram3_OduSv5;
            OduSv7Event -= V8SysDiagram3_OduSv7;
            OduSv8AEvent -= V8SysDiagram3_OduSv8A;
            OduSv8BEvent -= V8SysDiagram3_OduSv8B;
            OduHPSEvent -= V8SysDiagram3_OduHPS;
            OduExvCEvent -= V8SysDiagram3_OduExvC;


            IduFanSpeed1Event -= V8SysDiagram3_IduFanSpeed1;
            IduFanSpeed2Event -= V8SysDiagram3_IduFanSpeed2;
            IduFanSpeed3Event -= V8SysDiagram3_IduFanSpeed3;
            IduRun1Event -= V8SysDiagram3_IduRun1;
            IduRun2Event -= V8SysDiagram3_IduRun2;
            IduRun3Event -= V8SysDiagram3_IduRun3;
            IduExv1Event -= V8SysDiagram3_IduExv1;
            IduExv2Event -= V8SysDiagram3_IduExv2;
            IduExv3Event -= V8SysDiagram3_IduExv3;

            Idu1IsExistEvent -= V8SysDiagram3_Idu1IsExist;
            Idu2IsExistEvent -= V8SysDiagram3_Idu2IsExist;
            Idu3IsExistEvent -= V8SysDiagram3_Idu3IsExist;
        }

        /// <summary>
        /// Run-mode change for the outdoor unit; img_odu_evap is the condenser image that
        /// OduRunMode swaps.
        /// </summary>
        private void V8SysDiagram3_OduRun(SystemDiagramRunmode mode)
        {
            // Dispatcher.Invoke blocks the raising thread until the UI thread has run the update.
            // Controls are therefore touched only on their own thread, and the caller resumes
            // after the diagram has changed.
            Dispatcher.Invoke(new Action(() =>
            {
                OduRunMode(mode, img_odu_evap);
            }));
        }

        /// <summary>
        /// Outdoor fan speeds are scaled by 0.005 before being used as a storyboard SpeedRatio.
        /// </summary>
        private void V8SysDiagram3_OduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Convert.ToInt32 rounds half to even. For example, 400 gives 2.0 → 2, 300 gives
                // 1.5 → 2, and 250 gives 1.25 → 1. A reading such as 80 gives 0.4 → 0, which
                // FanSpeedControl treats as a stopped fan.
                var speedRatio = Convert.ToInt32(0.005 * fanSpeed);
                // Odu_RunMode, a RunModeEnum read from a property, decides whether the fan may
                // turn. It is separate from the oduRunmode field.
                FanSpeedControl(ref storyboardOduFan1, img_odu_fan1, Odu_RunMode, speedRatio);
            }));
        }

        /// <summary>
        /// Same scaling and rules as fan 1, applied to the second outdoor fan and its own
        /// storyboard field.
        /// </summary>
        private void V8SysDiagram3_OduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                var speedRatio = Convert.ToInt32(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan2, img_odu_fan2, Odu_RunMode, speedRatio);
            }));
        }

        /// <summary>
        /// Compressor 1 speed sets the height of its background bar and then the pipeline state.
        /// </summary>
        private void V8SysDiagram3_Odu_CompressorSpeed1(int speed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Height is linear in speed at 0.4867 per step. Speed 100 gives 48.67, and speed 0
                // shrinks the bar to zero height.
                this.odu_compressor1Bakckground.Height = 0.4867 * speed;
                // The new speed is used for this compressor and the stored Odu_CompressorSpeed2
                // for the other, so INVRunSttaus always gets a running flag for both.
                INVRunSttaus(speed > 0, Odu_CompressorSpeed2 > 0);
            }));
        }

        /// <summary>
        /// Mirror of the compressor 1 handler with the roles swapped.
        /// </summary>
        private void V8SysDiagram3_Odu_CompressorSpeed2(int speed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                this.odu_compressor2Bakckground.Height = 0.4867 * speed;
                INVRunSttaus(Odu_CompressorSpeed1 > 0, speed > 0);
            }));
        }

        /// <summary>
        /// SV5 switches its valve image and the single line pipeline2_18.
        /// </summary>
        private void V8SysDiagram3_OduSv5(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (on)
                {
                    img_odu_SV5.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve1_on);
                    // The line is coloured only while the unit runs and the ExvC opening is above
                    // 17, the same threshold the ExvC handler uses. Otherwise turning SV5 on
                    // changes only the image.
                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_ExvC > 17)
                    {
                        pipeline2_18.SetColor = colorHeat_Shallow;
                        pipeline2_18.Direction = OrientationEnum.Reverse;
                    }
                }
                else
                {
                    img_odu_SV5.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve1_off);
                    // Turning SV5 off stops the line whatever the mode or ExvC value.
                    pipeline2_18.Stop();
                }
            }));
        }

        /// <summary>
        /// SV7 controls the pipeline5 group, which uses Stroke brushes and a capillary image rather
        /// than SetColor and Direction.
        /// </summary>
        private void V8SysDiagram3_OduSv7(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (on)
                {
                    img_odu_SV7.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_on);
                    // This needs a running unit and at least one compressor above zero. With SV7
                    // on but both compressors at zero, the group keeps its previous look.
                    if (oduRunmode != SystemDiagramRunmode.关机 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline5_1.Stroke = colorHeat_Deep;
                        pipeline5_3.Stroke = colorHeat_Shallow;
                        pipeline5_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_on);
                    }
                }
                else
                {
                    // Off always greys the group. INVRunSttaus also greys it when both compressors
                    // stop.
                    img_odu_SV7.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_off);
                    pipeline5_1.Stroke = colorOff;
                    pipeline5_3.Stroke = colorOff;
                    pipeline5_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_off);
                }
            }));
        }

        /// <summary>
        /// SV8A only changes its image here. Its pipelines are handled in the ExvC handler and in
        /// INVRunSttaus, which read the Odu_Sv8A string.
        /// </summary>
        private void V8SysDiagram3_OduSv8A(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (on)
                {
                    img_odu_SV8A.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve3_on);
                }
                else
                {
                    img_odu_SV8A.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve3_off);
                }
            }));
        }

        /// <summary>
        /// SV8B uses the same Solenoid_valve3 images as SV8A and drives pipeline2_25 and
        /// pipeline2_26.
        /// </summary>
        private void V8SysDiagram3_OduSv8B(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (on)
                {
                    img_odu_SV8B.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve3_on);
                    // The only condition checked here is an ExvC opening above 17.
                    if (Odu_ExvC > 17)
                    {
                        pipeline2_25.SetColor = colorHeat_Shallow;
                        pipeline2_25.Direction = OrientationEnum.Reverse;
                        pipeline2_26.SetColor = colorHeat_Shallow;
                    }
                }
                else
                {
                    img_odu_SV8B.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve3_off);
                    pipeline2_25.Stop();
                    pipeline2_26.Stop();
                }
            }));
        }

        /// <summary>
        /// One HPS flag drives both HPS images together.
        /// </summary>
        private void V8SysDiagram3_OduHPS(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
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
            }));
        }

        /// <summary>
        /// The ExvC opening, combined with the three valve strings, decides which of pipeline2_16
        /// to pipeline2_26 are coloured. Valve states are compared as exact "OFF" text, so any
        /// other text counts as open.
        /// </summary>
        private void V8SysDiagram3_OduExvC(int value)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Stops the whole group when the opening is 17 or less, or when it is above 17 and
                // all three valves read "OFF". For example, an opening of 12 stops all eleven
                // lines regardless of the valves.
                if (value <= 17 || value > 17 && Odu_Sv5.Equals("OFF") && Odu_Sv8A.Equals("OFF") && Odu_Sv8B.Equals("OFF"))
                {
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
                // Above 17 with the unit running and a valve on, the whole group is first coloured
                // and animated. The checks below then stop the branches whose valve reads "OFF", so
                // they must stay after this block.
                if (oduRunmode != SystemDiagramRunmode.关机 && value > 17 && !(Odu_Sv5.Equals("OFF") && Odu_Sv8A.Equals("OFF") && Odu_Sv8B.Equals("OFF")))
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
                    pipeline2_23.Direction = OrientationEnum.Reverse;
                    pipeline2_24.SetColor = colorHeat_Shallow;
                    pipeline2_24.Direction = OrientationEnum.Forward;
                    pipeline2_25.SetColor = colorHeat_Shallow;
                    pipeline2_25.Direction = OrientationEnum.Reverse;
                    pipeline2_26.SetColor = colorHeat_Shallow;
                    pipeline2_26.Direction = OrientationEnum.Forward;
                }
                // SV5 closed takes out only pipeline2_18, the line its own handler drives. If the
                // opening is above 17 and a valve is open but the unit is 关机, neither block above
                // runs. The lines then keep their earlier state, apart from the stops below.
                if (value > 17 && Odu_Sv5.Equals("OFF"))
                {
                    pipeline2_18.Stop();
                }
                if (value > 17 && Odu_Sv8A.Equals("OFF"))
                {
                    pipeline2_22.Stop();
                    pipeline2_23.Stop();
                    pipeline2_24.Stop();
                }
                if (value > 17 && Odu_Sv8B.Equals("OFF"))
                {
                    pipeline2_25.Stop();
                    pipeline2_26.Stop();
                }
                // pipeline2_20 and pipeline2_21 stop only when both SV8 valves are off. Worked
                // case: unit running, opening 20, SV5 "ON", both SV8 valves "OFF". All eleven
                // lines are coloured, then 22–24, 25–26 and 20–21 are stopped, leaving 16–19
                // coloured.
                if (value > 17 && Odu_Sv8A.Equals("OFF") && Odu_Sv8B.Equals("OFF"))
                {
                    pipeline2_20.Stop();
                    pipeline2_21.Stop();
                }
            }));
        }

        /// <summary>
        /// Indoor fan speeds go to FanSpeedControl unscaled, so the raw value becomes the
        /// SpeedRatio, unlike the outdoor fans' 0.005 factor.
        /// </summary>
        private void V8SysDiagram3_IduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                FanSpeedControl(ref storyboardIduFan1, img_idu_fan1, Idu_RunMode_1, fanSpeed);
            }));
        }

        private void V8SysDiagram3_IduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                FanSpeedControl(ref storyboardIduFan2, img_idu_fan2, Idu_RunMode_2, fanSpeed);
            }));
        }

        private void V8SysDiagram3_IduFanSpeed3(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                FanSpeedControl(ref storyboardIduFan3, img_idu_fan3, Idu_RunMode_3, fanSpeed);
            }));
        }

        /// <summary>
        /// Indoor run mode only swaps the image of indoor unit 1. Its branch pipeline colours
        /// follow the outdoor mode instead.
        /// </summary>
        private void V8SysDiagram3_IduRun1(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                IduRunMode(mode, img_idu1, 1);
            }));
        }

        private void V8SysDiagram3_IduRun2(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                IduRunMode(mode, img_idu2, 2);
            }));
        }

        private void V8SysDiagram3_IduRun3(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                IduRunMode(mode, img_idu3, 3);
            }));
        }

        /// <summary>
        /// The expansion-valve opening of indoor unit 1 sets its branch lines pipeline1_4,
        /// pipeline2_10 and pipeline2_11. Colours and directions depend on oduRunmode, not on the
        /// indoor unit's own mode. INVRunSttaus also calls this with Idu_Exv_1 whenever it
        /// recolours the circuit.
        /// </summary>
        private void V8SysDiagram3_IduExv1(double value)
        {


            Dispatcher.Invoke(new Action(() =>
            {
                // A closed valve or a 关机 outdoor unit stops all three lines. A negative opening
                // matches none of the three branches and leaves the lines as they were.
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline1_4.Stop();
                    pipeline2_10.Stop();
                    pipeline2_11.Stop();
                }
                // 制冷 layout: pipeline1_4 runs Reverse in colorCool, and the two pipeline2 lines
                // run Forward.
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    pipeline1_4.SetColor = colorCool;
                    pipeline1_4.Direction = OrientationEnum.Reverse;
                    pipeline2_10.SetColor = colorHeat_Shallow;
                    pipeline2_10.Direction = OrientationEnum.Forward;
                    pipeline2_11.SetColor = colorCool;
                    pipeline2_11.Direction = OrientationEnum.Forward;
                }
                // 制热 flips every direction and uses the heat brushes, with the deep brush on
                // pipeline1_4.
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
        /// Same rules as indoor unit 1, applied to pipeline1_5, pipeline2_12 and pipeline2_13.
        /// </summary>
        private void V8SysDiagram3_IduExv2(double value)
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
        /// Same rules for indoor unit 3, with pipeline1_6, pipeline2_14 and pipeline2_15.
        /// </summary>
        private void V8SysDiagram3_IduExv3(double value)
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
        /// Presence flag for indoor unit 1, applied on the UI thread.
        /// </summary>
        private void V8SysDiagram3_Idu1IsExist(bool exist)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Idu1IsExist(exist);
            }));
        }

        /// <summary>
        /// Shows or collapses the fourteen images, labels and boxes of indoor unit 1 plus its three
        /// branch pipelines. Collapsed removes them from layout. Pipeline colour and direction are
        /// not changed here.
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

        private void V8SysDiagram3_Idu2IsExist(bool exist)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Idu2IsExist(exist);
            }));
        }

        /// <summary>
        /// Same element set as unit 1, for indoor unit 2 and its pipelines 1_5, 2_12 and 2_13.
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

        private void V8SysDiagram3_Idu3IsExist(bool exist)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Idu3IsExist(exist);
            }));
        }

        /// <summary>
        /// Same element set for indoor unit 3 and its pipelines 1_6, 2_14 and 2_15.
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
        /// Starts, retunes or removes a fan rotation storyboard. The storyboard is passed by ref,
        /// so the caller's field receives the new instance or null.
        /// </summary>
        private void FanSpeedControl(ref Storyboard storyboard, Image img, RunModeEnum runMode, int speed)
        {
            // Either a 关机 run mode or speed 0 stops the fan. For example, an outdoor reading of 80
            // arrives here as 0 after scaling.
            if (runMode == RunModeEnum.关机 || speed == 0)
            {
                // Remove detaches the storyboard's clocks from the image. Clearing the field makes
                // the next non-zero speed build a fresh storyboard.
                storyboard?.Remove(img);
                storyboard = null;
            }
            else
            {
                // When IsEmpty reports true for the field, which may be null, a new storyboard is
                // created and handed to StoryByOrient with the image, 0 and the speed.
                if (storyboard.IsEmpty())
                {
                    storyboard = new Storyboard();
                    StoryByOrient(storyboard, img, 0, speed);
                }
                else
                {
                    // An existing storyboard takes the new SpeedRatio and is restarted with
                    // Begin(img, true). That second argument makes it controllable, which Remove
                    // needs in order to detach it later.
                    storyboard.SpeedRatio = speed;
                    storyboard.Begin(img, true);
                }
            }
        }

        /// <summary>
        /// Maps a run mode to IDU_off, IDU_EVAP or IDU_COND. Any other mode value leaves the image
        /// unchanged.
        /// </summary>
        private void IduRunMode(model.SystemDiagramRunmode runMode, Image image, int serialNumber)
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
        /// Applies an outdoor run mode to the condenser image, the four-way valve image and,
        /// through INVRunSttaus, the pipelines.
        /// </summary>
        private void OduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            // Stored first because INVRunSttaus, called below, reads oduRunmode to choose colours
            // and directions. Moving this after the call would paint the previous mode.
            oduRunmode = runMode;
            // Any running mode lights the four-way valve and re-evaluates the circuit from the
            // stored compressor speeds. Switching between 制冷 and 制热 therefore re-applies
            // directions without a new speed event.
            if (runMode != SystemDiagramRunmode.关机)
            {
                img_odu_ESC.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.four_way_valve_on);
                INVRunSttaus(Odu_CompressorSpeed1 > 0, Odu_CompressorSpeed2 > 0);
            }
            // 关机 forces INVRunSttaus(false, false), which stops or greys every group it handles,
            // whatever the compressor speeds.
            if (runMode == SystemDiagramRunmode.关机)
            {
                image.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.condenser_off);
                img_odu_ESC.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.four_way_valve_off);
                this.INVRunSttaus(false, false);
            }
            // Under 制冷 the image becomes condenser_cond, and under 制热 condenser_Evap.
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
        /// Central pipeline update; status1 and status2 say whether compressor 1 and compressor 2
        /// are running. Colouring comes first, then each stop block removes what a stopped
        /// compressor feeds. The stop blocks must stay after the colouring so they take effect.
        /// </summary>
        private void INVRunSttaus(bool status1, bool status2)
        {
            // Colours only when a compressor runs and the unit is not 关机; otherwise only the stop
            // blocks act. With both flags true and the unit 关机, nothing changes at all.
            if ((status1 || status2) && !(oduRunmode == SystemDiagramRunmode.关机))
            {
                if (oduRunmode != SystemDiagramRunmode.关机)
                {
                    // pipeline2_4 to pipeline2_9 only get their colour here; the mode blocks below
                    // set their directions.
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
                    pipeline3_5.SetColor = colorHeat_Deep;
                    pipeline3_5.Direction = OrientationEnum.Forward;
                    pipeline3_6.SetColor = colorHeat_Deep;
                    pipeline3_6.Direction = OrientationEnum.Reverse;
                    pipeline3_7.SetColor = colorHeat_Deep;
                    pipeline3_7.Direction = OrientationEnum.Reverse;
                    pipeline3_8.SetColor = colorHeat_Deep;
                    pipeline3_8.Direction = OrientationEnum.Reverse;
                    pipeline3_9.SetColor = colorHeat_Deep;
                    pipeline3_9.Direction = OrientationEnum.Forward;
                    pipeline3_10.SetColor = colorHeat_Deep;
                    pipeline3_10.Direction = OrientationEnum.Reverse;
                    pipeline3_11.SetColor = colorHeat_Deep;
                    pipeline3_11.Direction = OrientationEnum.Reverse;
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
                    pipeline4_11.SetColor = colorCool;
                    pipeline4_11.Direction = OrientationEnum.Reverse;
                    pipeline4_12.SetColor = colorCool;
                    pipeline4_12.Direction = OrientationEnum.Reverse;
                    pipeline4_13.SetColor = colorCool;
                    pipeline4_13.Direction = OrientationEnum.Forward;
                    pipeline4_14.SetColor = colorCool;
                    pipeline4_14.Direction = OrientationEnum.Reverse;
                    pipeline4_15.SetColor = colorCool;
                    pipeline4_15.Direction = OrientationEnum.Reverse;
                    pipeline4_16.SetColor = colorCool;
                    pipeline4_16.Direction = OrientationEnum.Reverse;
                    pipeline4_17.SetColor = colorCool;
                    pipeline4_17.Direction = OrientationEnum.Forward;

                    // pipeline6 belongs to compressor 1 and pipeline7 to compressor 2. Each is
                    // greyed again below when its compressor stops.
                    pipeline6_1.Stroke = colorHeat_Deep;
                    pipeline6_2.Stroke = colorHeat_Deep;
                    pipeline6_4.Stroke = colorHeat_Shallow;
                    pipeline6_3.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_on);

                    pipeline7_1.Stroke = colorHeat_Deep;
                    pipeline7_2.Stroke = colorHeat_Deep;
                    pipeline7_4.Stroke = colorHeat_Shallow;
                    pipeline7_3.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_on);

                    // Re-applies the indoor branch rules with the current Idu_Exv values, so the
                    // branches match the mode. The Dispatcher.Invoke inside those handlers runs
                    // inline, because this code is already on the UI thread.
                    V8SysDiagram3_IduExv1(Idu_Exv_1);
                    V8SysDiagram3_IduExv2(Idu_Exv_2);
                    V8SysDiagram3_IduExv3(Idu_Exv_3);
                }
                // 制冷 colours the pipeline1 group cool and pipeline2_1 to pipeline2_3 hot, and sets
                // directions for pipeline2_1 to pipeline2_9.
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
                // 制热 gives the pipeline1 lines the deep heat brush and pipeline2_1 to 2_3
                // colorCool, and flips every direction set under 制冷.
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
            // When compressor 1 is stopped, pipeline3_1–3_5, pipeline4_4–4_10, pipeline2_22–2_24
            // and the pipeline6 group are stopped or greyed, even if compressor 2 still runs.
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

            // When compressor 2 is stopped, pipeline3_7–3_11, pipeline4_11–4_17, pipeline2_25–2_26
            // and the pipeline7 group are stopped or greyed.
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

            // When both are stopped, the shared lines are also stopped: pipeline1_1–1_6,
            // pipeline2_1–2_21, pipeline3_6 and pipeline4_1–4_3. The SV7 pipeline5 group is
            // greyed, and pipeline6 is greyed again; the previous block already greyed pipeline7.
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

                pipeline3_6.Stop();

                pipeline4_1.Stop();
                pipeline4_2.Stop();
                pipeline4_3.Stop();

                pipeline5_1.Stroke = colorOff;
                pipeline5_3.Stroke = colorOff;
                pipeline5_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_off);

                pipeline6_1.Stroke = colorOff;
                pipeline6_2.Stroke = colorOff;
                pipeline6_4.Stroke = colorOff;
                pipeline6_3.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_off);
            }
        }
    }
}
