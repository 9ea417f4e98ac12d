/*
 * Drives a WPF refrigeration diagram for one outdoor unit and up to three indoor units, turning
 * device events into pipe colours, flow directions, icon images, fan animations and compressor bar
 * heights. The constructor subscribes handlers to the diagram's device events, and each
 * device-event handler moves onto the UI thread with Dispatcher.Invoke before it touches any
 * control. The last outdoor mode received is cached in oduRunmode, and most of the drawing depends
 * on it. INVRunSttaus lights or stops the main refrigerant loop and then replays the three indoor
 * expansion-valve handlers. The solenoid-valve and expansion-valve handlers colour their branches
 * only while that mode is not off. On Loaded every indoor-unit element is made visible and InfoBox
 * ranges are filled from the system parameter tables; existence events later collapse or restore
 * each indoor unit's group.
 */
using System.Windows.Media;
using System.Windows;
using model;
using dal;
using util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace frontend.Controll.SystemDiagram.V6.cold
{
    /// <summary>
    /// V6_ColdSysDiagram2.xaml 的交互逻辑
    /// </summary>
    public partial class V6_ColdSysDiagram2 : SystemDiagramBaseV6
    {
        #region 流水灯画刷

        /// <summary>
        /// Last outdoor mode received through OduRunMode. It starts as off, so no refrigerant flow,
        /// valve branch or indoor branch is drawn as running until the first outdoor run event
        /// arrives. The valve handlers, the expansion-valve handlers and INVRunSttaus read this
        /// field.
        /// </summary>
        private SystemDiagramRunmode oduRunmode = SystemDiagramRunmode.关机;// 主机当前运行模式：Off,Cool,Warm

        //风机动画
        private Storyboard storyboardOduFan1 = null;
        /// <summary>
        /// These fan rotation storyboards are one per fan image, and null means that fan is
        /// standing still. FanSpeedControl receives them by ref, creating one when a fan starts and
        /// resetting the field to null when the fan stops.
        /// </summary>
        private Storyboard storyboardOduFan2 = null;
        private Storyboard storyboardIduFan1 = null;
        private Storyboard storyboardIduFan2 = null;
        private Storyboard storyboardIduFan3 = null;


        /// <summary>
        /// Shared brushes for pipe segments. colorOff marks idle lines and is put back whenever a
        /// branch stops, colorCool paints the cold-side lines, and the two heat brushes give
        /// hot-side segments a deeper or a lighter shade depending on the pipe.
        /// </summary>
        SolidColorBrush colorOff = new SolidColorBrush(Color.FromRgb(184, 184, 184));
        SolidColorBrush colorCool = new SolidColorBrush(Color.FromRgb(0, 145, 215));
        SolidColorBrush colorHeat_Deep = new SolidColorBrush(Color.FromRgb(255, 106, 0));
        SolidColorBrush colorHeat_Shallow = new SolidColorBrush(Color.FromRgb(255, 196, 0));

        #endregion

        #region 数据访问层
        /// <summary>
        /// Singleton parameter access, used only in the Loaded handler to read outdoor and indoor
        /// parameter ranges.
        /// </summary>
        SystemParameter_DAL systemParameter_DAL = SystemParameter_DAL.Instance;
        #endregion


        /// <summary>
        /// Device-event handlers are attached here, once per instance, and the Unloaded handler
        /// detaches the ones it lists; Loaded and Unloaded are hooked here too.
        /// </summary>
        public V6_ColdSysDiagram2()
        {
            InitializeComponent();
            // Pointing DataContext at the control itself makes the XAML bindings resolve against
            // this control's own properties.
            this.DataContext = this;
            Loaded += V6_ColdSysDiagram2_Loaded;
            Unloaded += V6_ColdSysDiagram2_Unloaded;
            #region 注册自身事件
            // Outdoor-unit handlers cover run mode, two fans, two compressors, three solenoid
            // valves and the pressure switch.
            OduRunEvent += V6_ColdSysDiagram2_OduRun;
            OduFanSpeed1Event += V6_ColdSysDiagram2_OduFanSpeed1;
            OduFanSpeed2Event += V6_ColdSysDiagram2_OduFanSpeed2;
            Odu_CompressorSpeed1Event += V6_ColdSysDiagram2_Odu_CompressorSpeed1;
            Odu_CompressorSpeed2Event += V6_ColdSysDiagram2_Odu_CompressorSpeed2;
            OduSv2Event += V6_ColdSysDiagram2_OduSv2;
            OduSv4Event += V6_ColdSysDiagram2_OduSv4;
            OduSv7Event += V6_ColdSysDiagram2_OduSv7;
            OduHPSEvent += V6_ColdSysDiagram2_OduHPS;

            // Indoor-unit handlers come in sets of three, one per indoor unit, for fan speed, run
            // mode, expansion-valve opening and existence.
            IduFanSpeed1Event += V6_ColdSysDiagram2_IduFanSpeed1;
            IduFanSpeed2Event += V6_ColdSysDiagram2_IduFanSpeed2;
            IduFanSpeed3Event += V6_ColdSysDiagram2_IduFanSpeed3;
            IduRun1Event += V6_ColdSysDiagram2_IduRun1;
            IduRun2Event += V6_ColdSysDiagram2_IduRun2;
            IduRun3Event += V6_ColdSysDiagram2_IduRun3;
            IduExv1Event += V6_ColdSysDiagram2_IduExv1;
            IduExv2Event += V6_ColdSysDiagram2_IduExv2;
            IduExv3Event += V6_ColdSysDiagram2_IduExv3;
            Idu1IsExistEvent += V6_ColdSysDiagram2_Idu1IsExist;
            Idu2IsExistEvent += V6_ColdSysDiagram2_Idu2IsExist;
            Idu3IsExistEvent += V6_ColdSysDiagram2_Idu3IsExist;
            #endregion
        }


        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void V6_ColdSysDiagram2_Loaded(object sender, RoutedEventArgs e)
        {
            // 室内机
            img_idu_EXV_1.Visibility = Visibility.Visible;
            // All three indoor-unit groups, each with its three pipeline segments, are made
            // visible on every load, so a unit stays shown until an existence event collapses it.
            // The elements listed here match what Idu1IsExist, Idu2IsExist and Idu3IsExist toggle.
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

            // Any exception while querying or matching ends the whole loop, for example a
            // parameter whose Fields value is null. InfoBoxes not yet reached then keep their
            // current range.
            try
            {
                // Both lists are fetched once per load and then searched for every InfoBox.
                List<ParametersInfoEntity> sps1 = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU, false);
                List<ParametersInfoEntity> sps2 = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU, false);
                // Only direct children of layout are scanned, and the exact-type test skips any
                // subclass of InfoBox.
                foreach (UIElement element in layout.Children)
                {
                    if (element.GetType() == typeof(InfoBox))
                    {
                        InfoBox item = (InfoBox)element;

                        string fieldsName = item.Name;
                        // The two lookups match in opposite directions. An outdoor parameter
                        // matches when its Fields text contains the box name, while an indoor
                        // parameter matches when the box name contains its Fields text. A box
                        // named Abc_2 would not match an outdoor field Abc but would match an
                        // indoor field Abc. The indoor list is searched only when no outdoor entry
                        // matched, and FirstOrDefault keeps the first hit, so list order decides
                        // between several matches.
                        ParametersInfoEntity p = sps1.FirstOrDefault(f => f.Fields.Contains(fieldsName));
                        if (p == null)
                        {
                            p = sps2.FirstOrDefault(f => fieldsName.Contains(f.Fields));
                        }

                        // Boxes with no match in either list keep whatever range they already had.
                        if (p != null)
                        {
                            item.MaxValue = p.MaxValue;
                            item.MinValue = p.MinValue;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Detaches the device-event handlers listed below; they are attached only in the
        /// constructor.
        /// </summary>
        private void V6_ColdSysDiagram2_Unloaded(object sender, RoutedEventArgs e)
        {
            OduRunEvent -= V6_ColdSysDiagram2_OduRun;
            OduFanSpeed1Event -= V6_ColdSysDiagram2_OduFanSpeed1;
            Odu_CompressorSpeed1Event -= V6_ColdSysDiagram2_Odu_CompressorSpeed1;
            OduSv2Event -= V6_ColdSysDiagram2_OduSv2;
            OduSv4Event -= V6_ColdSysDiagram2_OduSv4;
            OduSv7Event -= V6_ColdSysDiagram2_OduSv7;
            OduHPSEvent -= V6_ColdSysDiagram2_OduHPS;

            IduFanSpeed1Event -= V6_ColdSysDiagram2_IduFanSpeed1;
            IduFanSpeed2Event -= V6_ColdSysDiagram2_IduFanSpeed2;
            IduFanSpeed3Event -= V6_ColdSysDiagram2_IduFanSpeed3;
            IduRun1Event -= V6_ColdSysDiagram2_IduRun1;
            IduRun2Event -= V6_ColdSysDiagram2_IduRun2;
            IduRun3Event -= V6_ColdSysDiagram2_IduRun3;
            IduExv1Event -= V6_ColdSysDiagram2_IduExv1;
            IduExv2Event -= V6_ColdSysDiagram2_IduExv2;
            IduExv3Event -= V6_ColdSysDiagram2_IduExv3;
            Idu1IsExistEvent -= V6_ColdSysDiagram2_Idu1IsExist;
            Idu2IsExistEvent -= V6_ColdSysDiagram2_Idu2IsExist;
            Idu3IsExistEvent -= V6_ColdSysDiagram2_Idu3IsExist;
        }

        #region event function

        /// <summary>
        /// Forwards the outdoor mode to OduRunMode on the UI thread. Dispatcher.Invoke blocks the
        /// raising thread until the update finishes, and when it is called from the UI thread
        /// itself the action runs directly.
        /// </summary>
        private void V6_ColdSysDiagram2_OduRun(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                OduRunMode(mode, img_odu_evap);
            }));

        }

        private void V6_ColdSysDiagram2_OduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // The outdoor fan value is scaled by 0.14 and rounded before it becomes the
                // storyboard speed ratio. For example, 500 gives 70 and 10 gives 1.4, which rounds
                // to 1. Any value from 0 to 3 rounds to 0 and stops the fan. The mode check uses
                // Odu_RunMode, not the cached oduRunmode field.
                int speed = Convert.ToInt32(0.14 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan1, img_odu_fan1, Odu_RunMode, speed);
            }));
        }

        private void V6_ColdSysDiagram2_OduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Same scaling as the first outdoor fan, driving its own storyboard field.
                int speed = Convert.ToInt32(0.14 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan2, img_odu_fan2, Odu_RunMode, speed);
            }));
        }

        private void V6_ColdSysDiagram2_Odu_CompressorSpeed1(int speed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // The compressor bar height grows by 0.4867 units per speed step, so a speed of
                // 100 gives a bar 48.67 high and a speed of 0 flattens it.
                odu_compressor1Bakckground.Height = 0.4867 * speed;
                // Both compressors feed the same flow switch. Each speed event also consults the
                // other compressor's last speed, so the flow stops only when both are at 0.
                INVRunSttaus(speed > 0 || Odu_CompressorSpeed2 > 0);
            }));
        }

        private void V6_ColdSysDiagram2_Odu_CompressorSpeed2(int speed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Same height rule as the first compressor, from this compressor's own speed.
                odu_compressor2Bakckground.Height = 0.4867 * speed;
                INVRunSttaus(speed > 0 || Odu_CompressorSpeed1 > 0);
            }));
        }

        /// <summary>
        /// The valve icon always follows the event. Opening the valve colours its branch only under
        /// the condition below, and closing it always greys the branch and sets its capillary image
        /// to off.
        /// </summary>
        private void V6_ColdSysDiagram2_OduSv2(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (on)
                {
                    img_odu_SV2.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve4_on);
                    // The branch is lit only while the outdoor unit is not off and compressor 1 is
                    // turning. If either is false when the valve opens, the branch keeps its
                    // current colours. INVRunSttaus never lights this branch, so after a
                    // compressor restart it stays grey until the next valve-on event.
                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_CompressorSpeed1 > 0)
                    {
                        pipeline8_1.Stroke = colorHeat_Shallow;
                        pipeline8_2.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary2_on);
                        pipeline8_3.Stroke = colorHeat_Shallow;
                    }
                }
                else
                {
                    img_odu_SV2.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve4_off);
                    pipeline8_1.Stroke = colorOff;
                    pipeline8_2.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary2_off);
                    pipeline8_3.Stroke = colorOff;
                }

            }));
        }

        /// <summary>
        /// Same rule as the SV2 handler, applied to the pipeline5 branch, with its capillary image
        /// swapped between on and off.
        /// </summary>
        private void V6_ColdSysDiagram2_OduSv4(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (on)
                {
                    img_odu_SV4.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve4_on);
                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_CompressorSpeed1 > 0)
                    {
                        pipeline5_1.Stroke = colorHeat_Deep;
                        pipeline5_2.Stroke = colorHeat_Deep;
                        pipeline5_4.Stroke = colorHeat_Shallow;
                        pipeline5_3.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary2_on);
                    }
                }
                else
                {
                    img_odu_SV4.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve4_off);
                    pipeline5_3.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary2_off);
                    pipeline5_1.Stroke = colorOff;
                    pipeline5_2.Stroke = colorOff;
                    pipeline5_4.Stroke = colorOff;
                }
            }));
        }

        /// <summary>
        /// Same pattern for the pipeline7 branch. Only its three stroke segments change here; its
        /// capillary image is set only by INVRunSttaus when the flow stops.
        /// </summary>
        private void V6_ColdSysDiagram2_OduSv7(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (on)
                {
                    img_odu_SV7.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve4_on);
                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_CompressorSpeed1 > 0)
                    {
                        pipeline7_1.Stroke = colorHeat_Deep;
                        pipeline7_2.Stroke = colorHeat_Deep;
                        pipeline7_4.Stroke = colorHeat_Shallow;
                    }
                }
                else
                {
                    img_odu_SV7.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve4_off);
                    pipeline7_1.Stroke = colorOff;
                    pipeline7_2.Stroke = colorOff;
                    pipeline7_4.Stroke = colorOff;
                }
            }));
        }

        /// <summary>
        /// The pressure-switch event swaps the img_odu_LPS icon between its on and off images and
        /// leaves every pipeline as it is.
        /// </summary>
        private void V6_ColdSysDiagram2_OduHPS(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (on)
                {
                    img_odu_LPS.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.LPS_on);
                }
                else
                {
                    img_odu_LPS.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.LPS_off);
                }
            }));
        }

        /// <summary>
        /// Indoor fan speeds are passed unscaled as the storyboard speed ratio, each one gated by
        /// that unit's own run mode.
        /// </summary>
        private void V6_ColdSysDiagram2_IduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                FanSpeedControl(ref storyboardIduFan1, img_idu_fan1, Idu_RunMode_1, fanSpeed);
            }));
        }

        private void V6_ColdSysDiagram2_IduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                FanSpeedControl(ref storyboardIduFan2, img_idu_fan2, Idu_RunMode_2, fanSpeed);
            }));
        }

        private void V6_ColdSysDiagram2_IduFanSpeed3(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                FanSpeedControl(ref storyboardIduFan3, img_idu_fan3, Idu_RunMode_3, fanSpeed);
            }));
        }

        /// <summary>
        /// A unit's run mode changes only that unit's image. Indoor pipe flow follows the outdoor
        /// mode and the expansion-valve opening instead.
        /// </summary>
        private void V6_ColdSysDiagram2_IduRun1(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                IduRunMode(mode, img_idu1);
            }));
        }

        private void V6_ColdSysDiagram2_IduRun2(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                IduRunMode(mode, img_idu2);
            }));
        }

        private void V6_ColdSysDiagram2_IduRun3(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(new Action(() =>
            {

                IduRunMode(mode, img_idu3);
            }));
        }

        /// <summary>
        /// Redraws indoor branch 1 from its expansion-valve opening. INVRunSttaus also calls this
        /// with the stored Idu_Exv_1 value, so the branch follows compressor changes too.
        /// </summary>
        private void V6_ColdSysDiagram2_IduExv1(double value)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // A zero opening or an outdoor mode of off stops all three segments of the branch.
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline2_8.Stop();
                    pipeline2_9.Stop();
                    pipeline2_10.Stop();
                }

                // A positive opening while cooling paints the first segment in the lighter heat
                // colour and the other two in the cool colour, with the last one reversed. In
                // heating with a positive opening neither block runs, so the segments keep their
                // previous state.
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    pipeline2_8.SetColor = colorHeat_Shallow;
                    pipeline2_8.Direction = OrientationEnum.Forward;

                    pipeline2_9.SetColor = colorCool;
                    pipeline2_9.Direction = OrientationEnum.Forward;

                    pipeline2_10.SetColor = colorCool;
                    pipeline2_10.Direction = OrientationEnum.Reverse;
                }
            }));
        }

        /// <summary>
        /// Same logic as the first indoor branch, applied to pipeline2_11 to pipeline2_13.
        /// </summary>
        private void V6_ColdSysDiagram2_IduExv2(double value)
        {
            Dispatcher.Invoke(new Action(() =>
            {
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
            }));
        }

        /// <summary>
        /// Same logic as the first indoor branch, applied to pipeline2_14 to pipeline2_16.
        /// </summary>
        private void V6_ColdSysDiagram2_IduExv3(double value)
        {
            Dispatcher.Invoke(new Action(() =>
            {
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
            }));
        }

        /// <summary>
        /// Existence events show or hide the whole first indoor-unit group through Idu1IsExist, on
        /// the UI thread.
        /// </summary>
        private void V6_ColdSysDiagram2_Idu1IsExist(bool exist)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Idu1IsExist(exist);
            }));
        }

        /// <summary>
        /// Collapsed, unlike Hidden, also removes the elements from layout. The list matches the
        /// group made visible in the Loaded handler, including the three branch pipelines. Only
        /// visibility changes here; the flow state of those pipelines is left as it was.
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

        /// <summary>
        /// Same as the first existence handler, applied to the second indoor unit.
        /// </summary>
        private void V6_ColdSysDiagram2_Idu2IsExist(bool exist)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Idu2IsExist(exist);
            }));
        }

        /// <summary>
        /// Shows or collapses the second indoor unit's group, including pipeline2_11 to
        /// pipeline2_13.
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

        /// <summary>
        /// Same as the first existence handler, applied to the third indoor unit.
        /// </summary>
        private void V6_ColdSysDiagram2_Idu3IsExist(bool exist)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Idu3IsExist(exist);
            }));
        }

        /// <summary>
        /// Shows or collapses the third indoor unit's group, including pipeline2_14 to
        /// pipeline2_16.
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
        #endregion

        #region private

        /// <summary>
        /// 风速控制
        /// </summary>
        /// <param name="storyboard"></param>
        /// <param name="img"></param>
        /// <param name="runMode"></param>
        /// <param name="speed"></param>
        private void FanSpeedControl(ref Storyboard storyboard, Image img, SystemDiagramRunmode runMode, int speed)
        {
            // A fan stops when its mode is off or its speed is 0. The storyboard is removed from
            // the image, and the caller's field, passed by ref, is reset to null so that the next
            // nonzero speed builds a fresh one.
            if (runMode == SystemDiagramRunmode.关机 || speed == 0)
            {
                storyboard?.Remove(img);
                storyboard = null;
            }
            else if (storyboard.IsEmpty())
            {
                // With no running storyboard, a new one is built through StoryByOrient with the
                // image, a 0 argument and the speed.
                storyboard = new Storyboard();
                StoryByOrient(storyboard, img, 0, speed);
            }
            else
            {
                // A fan that is already running keeps its storyboard. The new speed becomes
                // SpeedRatio, and Begin is called again with the controllable flag. For example,
                // an indoor speed of 3 plays the rotation three times as fast as ratio 1.
                storyboard.SpeedRatio = speed;
                storyboard.Begin(img, true);
            }
        }

        /// <summary>
        /// Maps the off, cooling and heating modes to indoor images.
        /// </summary>
        private void IduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            switch (runMode)
            {
                case SystemDiagramRunmode.关机:
                    image.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.IDU_off);
                    break;
                case SystemDiagramRunmode.制冷:
                    image.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.IDU_EVAP);
                    break;
                case SystemDiagramRunmode.制热:
                    image.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.IDU_COND);
                    break;
                // Any other mode value lands here and leaves the image as it was.
                default:
                    break;
            }
        }

        private void OduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            // The mode is cached before anything else because INVRunSttaus reads oduRunmode.
            // Swapping the order would draw the flow against the previous mode.
            oduRunmode = runMode;
            // For any non-off mode the main loop is refreshed from compressor 1 alone. Starting in
            // cooling with compressor 1 at 0 and compressor 2 running leaves the loop stopped
            // until the next compressor speed event.
            if (runMode != SystemDiagramRunmode.关机)
            {
                INVRunSttaus(Odu_CompressorSpeed1 > 0);
            }
            // Off shows the idle condenser image and stops all flow, while cooling and heating
            // each pick their own condenser image. Any other mode value changes only the cached
            // field and the refresh above.
            if (runMode == SystemDiagramRunmode.关机)
            {
                image.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.condenser_off);
                INVRunSttaus(false);
            }
            if (runMode == SystemDiagramRunmode.制冷)
            {
                image.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.condenser_cond);
            }
            if (runMode == SystemDiagramRunmode.制热)
            {
                image.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.condenser_Evap);
            }
        }

        /// <summary>
        /// Switches the whole outdoor refrigerant loop on or off. Flow is drawn only when status is
        /// true and the cached outdoor mode is not off. The colours and directions used are the
        /// same for cooling and heating.
        /// </summary>
        private void INVRunSttaus(bool status)
        {
            if (status && oduRunmode != SystemDiagramRunmode.关机)
            {
                if (oduRunmode != SystemDiagramRunmode.关机)
                {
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

                    pipeline2_27.SetColor = colorCool;
                    pipeline2_27.Direction = OrientationEnum.Reverse;

                    pipeline2_28.SetColor = colorCool;
                    pipeline2_28.Direction = OrientationEnum.Reverse;

                    pipeline2_29.SetColor = colorCool;
                    pipeline2_29.Direction = OrientationEnum.Forward;

                    // pipeline2_30 is the one main-loop segment started explicitly with Start,
                    // which takes its colour and direction as arguments.
                    pipeline2_30.Start(colorHeat_Shallow, OrientationEnum.Reverse);


                    pipeline3_1.SetColor = colorHeat_Deep;
                    pipeline3_1.Direction = OrientationEnum.Forward;

                    pipeline3_2.SetColor = colorHeat_Deep;
                    pipeline3_2.Direction = OrientationEnum.Reverse;

                    pipeline3_3.SetColor = colorHeat_Deep;
                    pipeline3_3.Direction = OrientationEnum.Forward;

                    pipeline3_4.SetColor = colorHeat_Deep;
                    pipeline3_4.Direction = OrientationEnum.Reverse;

                    pipeline3_5.SetColor = colorHeat_Deep;
                    pipeline3_5.Direction = OrientationEnum.Reverse;

                    pipeline3_6.SetColor = colorHeat_Deep;
                    pipeline3_6.Direction = OrientationEnum.Reverse;

                    pipeline3_7.SetColor = colorHeat_Deep;
                    pipeline3_7.Direction = OrientationEnum.Reverse;

                    pipeline3_8.SetColor = colorHeat_Deep;
                    pipeline3_8.Direction = OrientationEnum.Reverse;
                    // The pipeline6 branch is lit only here. The pipeline5, pipeline7 and
                    // pipeline8 branches are lit only by their valve handlers.
                    pipeline6_1.Stroke = colorHeat_Deep;
                    pipeline6_2.Stroke = colorHeat_Deep;
                    pipeline6_4.Stroke = colorHeat_Shallow;
                    pipeline6_3.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary2_on);
                    // Replays the three expansion-valve handlers with the stored openings, so each
                    // indoor branch is redrawn for the new state. Because this already runs on the
                    // UI thread, their Dispatcher.Invoke calls run directly.
                    V6_ColdSysDiagram2_IduExv1(Idu_Exv_1);
                    V6_ColdSysDiagram2_IduExv2(Idu_Exv_2);
                    V6_ColdSysDiagram2_IduExv3(Idu_Exv_3);
                }
            }
            else
            {
                // Stopping clears every main-loop segment, including the indoor branches
                // pipeline2_8 to pipeline2_16, whatever their valve openings.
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


                pipeline3_1.Stop();
                pipeline3_2.Stop();
                pipeline3_3.Stop();
                pipeline3_4.Stop();
                pipeline3_5.Stop();
                pipeline3_6.Stop();
                pipeline3_7.Stop();
                pipeline3_8.Stop();


                // All four static branches are greyed and their capillary images set to off,
                // whatever the valve states. A valve branch then stays grey until its own valve-on
                // event arrives while the compressor is running.
                pipeline5_1.Stroke = colorOff;
                pipeline5_2.Stroke = colorOff;
                pipeline5_3.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary2_off);
                pipeline5_4.Stroke = colorOff;

                pipeline6_1.Stroke = colorOff;
                pipeline6_2.Stroke = colorOff;
                pipeline6_3.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary2_off);
                pipeline6_4.Stroke = colorOff;

                pipeline7_1.Stroke = colorOff;
                pipeline7_2.Stroke = colorOff;
                pipeline7_3.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary2_off);
                pipeline7_4.Stroke = colorOff;

                pipeline8_1.Stroke = colorOff;
                pipeline8_2.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary2_off);
                pipeline8_3.Stroke = colorOff;
            }

        }
        #endregion


    }
}
