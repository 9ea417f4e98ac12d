/*
 * Draws a live schematic of one outdoor unit serving up to three indoor units, driven by events
 * from the base class. Each handler is marshalled onto the UI thread with Dispatcher.Invoke and
 * then swaps images, resizes a bar, animates fan storyboards, or sets the colour and direction of
 * pipeline elements. The outdoor run-mode handler stores the mode in oduRunmode, and the
 * compressor and expansion-valve handlers read that stored value to choose pipe colours, so the
 * result depends on the order in which mode and speed events arrive. On Loaded every indoor-unit
 * element is shown and each InfoBox takes its limits from the system parameter tables. On Unloaded
 * the device event handlers are detached.
 */
using dal;
using model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using util;

namespace frontend.Controll.SystemDiagram
{
    public partial class V8SysDiagram_s1 : SystemDiagramBaseV8
    {
        /// <summary>
        /// Holds the last mode passed to OduRunMode. INVRunSttaus and the three expansion-valve
        /// handlers read it to choose between cooling and heating pipe colours, so their output
        /// only matches the current mode once this has been set.
        /// </summary>
        SystemDiagramRunmode oduRunmode;
        /// <summary>
        /// Holds one fan animation per fan image, where null means no animation is attached.
        /// FanSpeedControl receives these by ref so it can create, reuse or clear the field itself.
        /// </summary>
        Storyboard storyboardOduFan1 = null, storyboardIduFan1 = null, storyboardIduFan2 = null, storyboardIduFan3 = null;
        /// <summary>
        /// These brushes are assigned to pipeline SetColor. Every pipe that shows the same state
        /// shares the same brush instance.
        /// </summary>
        SolidColorBrush colorOff = new SolidColorBrush(Color.FromRgb(0xb8, 0xb8, 0xb8));
        SolidColorBrush colorCool = new SolidColorBrush(Color.FromRgb(0x00, 0x91, 0xD7));
        SolidColorBrush colorHeat_Deep = new SolidColorBrush(Color.FromRgb(0xff, 0x6a, 0x00));
        SolidColorBrush colorHeat_Shallow = new SolidColorBrush(Color.FromRgb(0xff, 0xc4, 0x00));
        /// <summary>
        /// The shared DAL instance, read only in Loaded to fetch parameter limits.
        /// </summary>
        SystemParameter_DAL systemParameter_DAL = SystemParameter_DAL.Instance;
        /// <summary>
        /// Handlers are attached here, once per instance, and detached in the Unloaded handler; the
        /// Loaded and Unloaded handlers themselves stay attached.
        /// </summary>
        public V8SysDiagram_s1()
        {
            InitializeComponent();
            // Makes bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;

            Loaded += V8SysDiagram_s1_Loaded;
            Unloaded += V8SysDiagram_s1_Unloaded;
            // Outdoor-unit events: run mode, fan speed, compressor speed and the two pressure
            // switches.
            OduRunEvent += V8SysDiagram_s1_OduRun;
            OduFanSpeed1Event += V8SysDiagram_s1_OduFanSpeed1;
            Odu_CompressorSpeed1Event += V8SysDiagram_s1_Odu_CompressorSpeed1;
            OduHPSEvent += V8SysDiagram_s1_OduHPS;
            OduLPSEvent += V8SysDiagram_s1_OduLPS;


            // Indoor-unit events, one per slot from 1 to 3, follow for fan speed, run mode,
            // expansion valve and presence.
            IduFanSpeed1Event += V8SysDiagram_s1_IduFanSpeed1;
            IduFanSpeed2Event += V8SysDiagram_s1_IduFanSpeed2;
            IduFanSpeed3Event += V8SysDiagram_s1_IduFanSpeed3;

            IduRun1Event += V8SysDiagram_s1_IduRun1;
            IduRun2Event += V8SysDiagram_s1_IduRun2;
            IduRun3Event += V8SysDiagram_s1_IduRun3;

            IduExv1Event += V8SysDiagram_s1_IduExv1;
            IduExv2Event += V8SysDiagram_s1_IduExv2;
            IduExv3Event += V8SysDiagram_s1_IduExv3;

            Idu1IsExistEvent += V8SysDiagram_s1_Idu1IsExist;
            Idu2IsExistEvent += V8SysDiagram_s1_Idu2IsExist;
            Idu3IsExistEvent += V8SysDiagram_s1_Idu3IsExist;

        }

        /// <summary>
        /// Starts from a fully visible diagram, and Idu1IsExist to Idu3IsExist later collapse any
        /// slot reported absent. It then matches each InfoBox to a parameter row to set its range.
        /// </summary>
        private void V8SysDiagram_s1_Loaded(object sender, RoutedEventArgs e)
        {
            // This is the same element set that Idu1IsExist toggles for slot 1, and the blocks
            // below mirror slots 2 and 3. Adding an element to a slot means adding it both here
            // and in the matching IsExist method.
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

            // Any exception from the queries or the matching is swallowed. If a query throws, no
            // box gets limits; if the loop throws partway, boxes already handled keep their new
            // limits and the rest keep their defaults.
            try
            {
                var outdataParameters = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU, false);
                var indataParameters = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU, false);

                // Only direct children of layout are visited, so an InfoBox nested inside another
                // panel is not reached.
                foreach (var item in layout.Children)
                {
                    // Uses an exact type comparison, so controls of a type derived from InfoBox
                    // are skipped.
                    if (item.GetType() == typeof(InfoBox))
                    {
                        InfoBox infoBox = (InfoBox)item;
                        var fieldsName = infoBox.Name;
                        // Matching is by substring in opposite directions: an outdoor row matches
                        // when its Fields text contains the box name, and an indoor row matches
                        // when the box name contains the row's Fields text. The first match wins,
                        // and outdoor rows are always tried first.
                        var model = outdataParameters.FirstOrDefault(f => f.Fields.Contains(fieldsName));
                        if (model == null)
                            model = indataParameters.FirstOrDefault(f => fieldsName.Contains(f.Fields));

                        if (model != null)
                        {
                            infoBox.MaxValue = model.MaxValue;
                            infoBox.MinValue = model.MinValue;
                        }
                    }
                }
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// Detaches every handler attached in the constructor except Loaded and Unloaded, so the
        /// device events stop driving this control once it leaves the visual tree.
        /// </summary>
        private void V8SysDiagram_s1_Unloaded(object sender, RoutedEventArgs e)
        {
            OduRunEvent -= V8SysDiagram_s1_OduRun;
            OduFanSpeed1Event -= V8SysDiagram_s1_OduFanSpeed1;
            Odu_CompressorSpeed1Event -= V8SysDiagram_s1_Odu_CompressorSpeed1;
            OduHPSEvent -= V8SysDiagram_s1_OduHPS;
            OduLPSEvent -= V8SysDiagram_s1_OduLPS;
            IduFanSpeed1Event -= V8SysDiagram_s1_IduFanSpeed1;
            IduFanSpeed2Event -= V8SysDiagram_s1_IduFanSpeed2;
            IduFanSpeed3Event -= V8SysDiagram_s1_IduFanSpeed3;
            IduRun1Event -= V8SysDiagram_s1_IduRun1;
            IduRun2Event -= V8SysDiagram_s1_IduRun2;
            IduRun3Event -= V8SysDiagram_s1_IduRun3;
            IduExv1Event -= V8SysDiagram_s1_IduExv1;
            IduExv2Event -= V8SysDiagram_s1_IduExv2;
            IduExv3Event -= V8SysDiagram_s1_IduExv3;
            Idu1IsExistEvent -= V8SysDiagram_s1_Idu1IsExist;
            Idu2IsExistEvent -= V8SysDiagram_s1_Idu2IsExist;
            Idu3IsExistEvent -= V8SysDiagram_s1_Idu3IsExist;
        }
        /// <summary>
        /// Dispatcher.Invoke runs the update on the control's UI thread and blocks the raising
        /// thread until it finishes; every handler below follows the same pattern.
        /// </summary>
        private void V8SysDiagram_s1_OduRun(SystemDiagramRunmode mode)
        {
            this.Dispatcher.Invoke(() =>
            {
                OduRunMode(mode, img_odu_evap);
            });
        }
        private void V8SysDiagram_s1_OduFanSpeed1(int fanSpeed)
        {
            this.Dispatcher.Invoke(() =>
            {
                // Scales the reported fan speed down to a storyboard speed ratio, rounded to an
                // integer. For example, 800 gives 4, while 60 gives 0.3 and rounds to 0, which
                // FanSpeedControl treats as a stopped fan.
                int speedRatio = Convert.ToInt32(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan1, img_odu_fan1, Odu_RunMode, speedRatio);
            });
        }
        private void V8SysDiagram_s1_Odu_CompressorSpeed1(int speed)
        {
            this.Dispatcher.Invoke(() =>
            {
                // The bar height grows linearly with compressor speed: speed 100 gives a height of
                // 48.67, and speed 0 shrinks the bar to zero height.
                odu_compressorBakckground.Height = 0.4867 * speed;
                // Any positive speed starts the flow pipes and zero stops them. INVRunSttaus also
                // checks oduRunmode, so a positive speed while the outdoor unit is off still stops
                // them.
                INVRunSttaus(speed > 0);
            });
        }

        private void V8SysDiagram_s1_OduHPS(bool on)
        {
            this.Dispatcher.Invoke(() =>
            {
                // The bitmap resource is converted to a BitmapSource again on every event.
                img_odu_HPS.Source = on ? Properties.Resources.HPS_on.BitmapToBitmapSource() : Properties.Resources.HPS_off.BitmapToBitmapSource();
            });
        }
        private void V8SysDiagram_s1_OduLPS(bool on)
        {
            this.Dispatcher.Invoke(() =>
            {
                // The low-pressure indicator uses the same on/off images as the high-pressure one.
                img_odu_LPS.Source = on ? Properties.Resources.HPS_on.BitmapToBitmapSource() : Properties.Resources.HPS_off.BitmapToBitmapSource();
            });
        }
        /// <summary>
        /// Indoor fan speeds reach FanSpeedControl unscaled, so the raw value becomes the
        /// storyboard speed ratio, unlike the outdoor fan. Each fan is gated by its own indoor run
        /// mode.
        /// </summary>
        private void V8SysDiagram_s1_IduFanSpeed1(int fanSpeed)
        {
            this.Dispatcher.Invoke(() =>
            {
                FanSpeedControl(ref storyboardIduFan1, img_idu_fan1, Idu_RunMode_1, fanSpeed);
            });
        }
        private void V8SysDiagram_s1_IduFanSpeed2(int fanSpeed)
        {
            this.Dispatcher.Invoke(() =>
            {
                FanSpeedControl(ref storyboardIduFan2, img_idu_fan2, Idu_RunMode_2, fanSpeed);
            });
        }
        private void V8SysDiagram_s1_IduFanSpeed3(int fanSpeed)
        {
            this.Dispatcher.Invoke(() =>
            {
                FanSpeedControl(ref storyboardIduFan3, img_idu_fan3, Idu_RunMode_3, fanSpeed);
            });
        }
        /// <summary>
        /// Only the indoor unit image changes here; the slot's pipes are driven by its
        /// expansion-valve event and by INVRunSttaus.
        /// </summary>
        private void V8SysDiagram_s1_IduRun1(SystemDiagramRunmode mode)
        {
            this.Dispatcher.Invoke(() =>
            {
                IduRunMode(mode, img_idu1, 1);
            });
        }
        private void V8SysDiagram_s1_IduRun2(SystemDiagramRunmode mode)
        {
            this.Dispatcher.Invoke(() =>
            {
                IduRunMode(mode, img_idu2, 2);
            });
        }
        private void V8SysDiagram_s1_IduRun3(SystemDiagramRunmode mode)
        {
            this.Dispatcher.Invoke(() =>
            {
                IduRunMode(mode, img_idu3, 3);

            });
        }
        /// <summary>
        /// Sets the three pipes of indoor slot 1 from its valve opening and the stored outdoor
        /// mode. A zero opening or off mode stops them, and a positive opening colours and directs
        /// them for cooling or heating. A negative opening, or a positive one in any other mode,
        /// leaves them as they were. INVRunSttaus also calls this with the current Idu_Exv_1 value
        /// to refresh the pipes.
        /// </summary>
        private void V8SysDiagram_s1_IduExv1(double value)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline1_4.Stop();
                    pipeline2_10.Stop();
                    pipeline2_11.Stop();
                }

                // Cooling and heating reverse every direction in this slot: in cooling pipeline1_4
                // runs forward and the other two run in reverse, and in heating it is the
                // opposite. pipeline1_4 switches from the cool colour to deep heat, and
                // pipeline2_11 from cool to shallow heat.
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
        /// Applies the same rules as slot 1 to slot 2's pipes: pipeline1_5, pipeline2_12 and
        /// pipeline2_13.
        /// </summary>
        private void V8SysDiagram_s1_IduExv2(double value)
        {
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
        /// Applies the same rules as slot 1 to slot 3's pipes: pipeline1_6, pipeline2_14 and
        /// pipeline2_15.
        /// </summary>
        private void V8SysDiagram_s1_IduExv3(double value)
        {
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

        /// <summary>
        /// Presence events can show or hide a slot at any time after Loaded has made all three
        /// slots visible.
        /// </summary>
        private void V8SysDiagram_s1_Idu1IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                Idu1IsExist(exist);
            });
        }
        /// <summary>
        /// Uses Collapsed rather than Hidden, so absent elements take no layout space. The slot's
        /// pipes are hidden here but their animation is not stopped.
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

        private void V8SysDiagram_s1_Idu2IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                Idu2IsExist(exist);
            });
        }
        /// <summary>
        /// Slot 2 counterpart of Idu1IsExist, toggling the same kinds of elements with suffix 2 and
        /// pipes pipeline2_12, pipeline2_13 and pipeline1_5.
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

        private void V8SysDiagram_s1_Idu3IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                Idu3IsExist(exist);
            });
        }
        /// <summary>
        /// Slot 3 counterpart of Idu1IsExist, toggling suffix-3 elements and pipes pipeline2_14,
        /// pipeline2_15 and pipeline1_6.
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


        #region 设备开关机模式
        /// <summary>
        /// Starts, re-speeds or removes the rotation of one fan image. Off mode or zero speed
        /// removes the storyboard from the image and nulls the caller's field through ref, so the
        /// next non-zero speed builds a fresh storyboard.
        /// </summary>
        private void FanSpeedControl(ref Storyboard storyboard, Image img, RunModeEnum runMode, int speed)
        {
            if (runMode == RunModeEnum.关机 || speed == 0)
            {
                // A null storyboard means the fan is already stopped, so there is nothing to
                // remove.
                if (storyboard != null)
                {
                    storyboard.Remove(img);
                    storyboard = null;
                }

                return;
            }
            else
            {
                // The field starts null, so on the first run this check is made on a null
                // reference. A new storyboard is then built by StoryByOrient, passing 0 and the
                // speed.
                if (storyboard.IsEmpty())
                {
                    storyboard = new Storyboard();
                    StoryByOrient(storyboard, img, 0, speed);
                }
                else
                {
                    // A reused storyboard only gets a new speed ratio and is restarted on the
                    // image with Begin(img, true). The true argument makes it controllable, which
                    // lets the later Remove call detach it from the image.
                    storyboard.SpeedRatio = speed;
                    storyboard.Begin(img, true);
                }
            }
        }
        /// <summary>
        /// Picks the indoor unit image for the given mode; any mode other than the three handled
        /// leaves the image unchanged.
        /// </summary>
        private void IduRunMode(SystemDiagramRunmode runMode, Image image, int serialNumber)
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
            }
        }

        private void OduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            // The mode is stored before anything else because INVRunSttaus below reads oduRunmode
            // to choose pipe colours.
            oduRunmode = runMode;
            // In any running mode the four-way valve shows as on, and the pipes are refreshed from
            // the compressor speed held in Odu_CompressorSpeed1. This lets a mode change re-colour
            // running pipes without waiting for a new speed event. For example, switching from
            // cooling to heating at speed 50 calls INVRunSttaus(true), which applies the heating
            // branch.
            if (runMode != SystemDiagramRunmode.关机)
            {
               
                img_odu_ESC.Source = Properties.Resources.four_way_valve_on.BitmapToBitmapSource();
                INVRunSttaus(Odu_CompressorSpeed1 > 0);
            }
            // Off resets the condenser and valve images and stops every pipe, whatever the
            // compressor speed.
            if (runMode == SystemDiagramRunmode.关机)
            {
                image.Source = Properties.Resources.condenser_off.BitmapToBitmapSource();
                img_odu_ESC.Source = Properties.Resources.four_way_valve_off.BitmapToBitmapSource();
                INVRunSttaus(false);
            }
            // Cooling shows condenser_cond and heating shows condenser_Evap. Any other running
            // mode keeps the previous condenser image, although the valve still shows as on.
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
        /// Sets or stops the flow pipes. When status is true and the outdoor unit is not off,
        /// shared pipes get fixed colours, each indoor slot is refreshed from its current valve
        /// value, and the mode-dependent pipes get cooling or heating colours and directions.
        /// Otherwise every pipe, including the per-slot ones, is stopped.
        /// </summary>
        private void INVRunSttaus(bool status)
        {
            if (status && oduRunmode != SystemDiagramRunmode.关机)
            {
                if (oduRunmode != SystemDiagramRunmode.关机)
                {
                    // pipeline2_4 and pipeline2_9 get only their colour here; their direction is
                    // set by the cooling or heating branch below.
                    pipeline2_4.SetColor = colorHeat_Shallow;
                    pipeline2_9.SetColor = colorHeat_Shallow;
                    pipeline3_1.SetColor = colorHeat_Deep;
                    pipeline3_1.Direction = OrientationEnum.Forward;
                    pipeline3_2.SetColor = colorHeat_Deep;
                    pipeline3_2.Direction = OrientationEnum.Forward;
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
                    pipeline4_6.Direction = OrientationEnum.Forward;
                    pipeline4_9.SetColor = colorCool;
                    pipeline4_9.Direction = OrientationEnum.Forward;
                    pipeline4_10.SetColor = colorCool;
                    pipeline4_10.Direction = OrientationEnum.Reverse;
                    // Re-applies each slot's valve value so slot pipes follow a compressor start
                    // or mode change. Every caller already runs inside Dispatcher.Invoke, so these
                    // nested Invoke calls execute at once on the same thread.
                    V8SysDiagram_s1_IduExv1(Idu_Exv_1);
                    V8SysDiagram_s1_IduExv2(Idu_Exv_2);
                    V8SysDiagram_s1_IduExv3(Idu_Exv_3);
                }
                // The two branches invert every direction in this group. pipeline1_1 to
                // pipeline1_3 take the cool colour in cooling and deep heat in heating, while
                // pipeline2_1 to pipeline2_3 take heat colours in cooling and the cool colour in
                // heating.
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
                    pipeline2_4.Direction = OrientationEnum.Reverse;
                    pipeline2_9.Direction = OrientationEnum.Reverse;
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
                    pipeline2_9.Direction = OrientationEnum.Forward;
                }

            }
            else
            {
                // Stops the shared pipes and all nine per-slot pipes, which also overrides
                // whatever the valve handlers last set.
                pipeline1_1.Stop();
                pipeline1_2.Stop();
                pipeline1_3.Stop();
                pipeline2_1.Stop();
                pipeline2_2.Stop();
                pipeline2_3.Stop();
                pipeline2_4.Stop();
                pipeline2_9.Stop();
                pipeline2_11.Stop();
                pipeline2_13.Stop();
                pipeline2_15.Stop();
                pipeline1_4.Stop();
                pipeline2_10.Stop();
                pipeline1_5.Stop();
                pipeline2_12.Stop();
                pipeline1_6.Stop();
                pipeline2_14.Stop();
                pipeline3_1.Stop();
                pipeline3_2.Stop();
                pipeline4_1.Stop();
                pipeline4_2.Stop();
                pipeline4_3.Stop();
                pipeline4_4.Stop();
                pipeline4_5.Stop();
                pipeline4_6.Stop();
                pipeline4_9.Stop();
                pipeline4_10.Stop();
            }

        }
        #endregion
    }
}
