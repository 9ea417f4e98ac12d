/*
 * Drives a live heat-pump system diagram for one ODU with two compressors and two fans, and up to
 * three IDUs. The constructor subscribes a handler to each unit event. Each handler moves its work
 * onto the UI thread and then swaps images, recolours pipelines, sets their direction or drives a
 * fan storyboard. OduRunMode caches the ODU mode in oduRunmode, and the valve, EXV and circuit
 * logic read that field. INVRunSttaus then either lights the whole circuit and replays the current
 * EXV, SV5 and SV6 values, or stops and greys every pipe. Loaded shows every IDU part and copies
 * display ranges from the parameter data into the InfoBox controls.
 */
using model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using util;

namespace frontend.Controll.SystemDiagram.V6.heat
{
    /// <summary>
    /// V6_HeatSysDiagram7.xaml 的交互逻辑
    /// </summary>
    public partial class V6_HeatSysDiagram7 : SystemDiagramBaseV6
    {
        #region 图片变量
        /// <summary>
        /// Each storyboard stays null until FanSpeedControl builds it for its own fan image. It is
        /// passed by ref so FanSpeedControl can replace it, or reset it to null when the fan stops.
        /// No two fans share a storyboard, so each can spin at its own rate.
        /// </summary>
        Storyboard storyboardOduFan1 = null;
        Storyboard storyboardOduFan2 = null;
        Storyboard storyboardIduFan1 = null;
        Storyboard storyboardIduFan2 = null;
        Storyboard storyboardIduFan3 = null;
        #endregion

        #region 颜色变量
        /// <summary>
        /// colorOff greys the Stroke-based pipes when idle. The other three brushes are the fills
        /// given to running pipes through SetColor, Start or Stroke. The same four brush instances
        /// are reused by every pipe in the diagram.
        /// </summary>
        SolidColorBrush colorOff = new SolidColorBrush(Color.FromRgb(184, 184, 184));
        SolidColorBrush colorCool = new SolidColorBrush(Color.FromRgb(0, 145, 215));
        SolidColorBrush colorHeat_Deep = new SolidColorBrush(Color.FromRgb(255, 106, 0));
        SolidColorBrush colorHeat_Shallow = new SolidColorBrush(Color.FromRgb(255, 196, 0));
        #endregion
        /// <summary>
        /// Singleton accessor, used only in Loaded to read the ODU and IDU parameter rows that
        /// carry each InfoBox's range.
        /// </summary>
        dal.SystemParameter_DAL systemParameter_DAL = dal.SystemParameter_DAL.Instance;
        /// <summary>
        /// Last mode received through the OduRun event, written only by OduRunMode. The SV, EXV and
        /// INVRunSttaus code reads it to decide whether pipes may animate, so it must be current
        /// before those run.
        /// </summary>
        SystemDiagramRunmode oduRunmode;
        #region 初始化
        /// <summary>
        /// Handlers are attached once per instance here, not in Loaded. A control that is unloaded
        /// and then loaded again therefore stays detached from these events.
        /// </summary>
        public V6_HeatSysDiagram7()
        {
            InitializeComponent();
            // Pointing DataContext at the control itself lets the XAML bindings resolve against
            // this instance's properties.
            this.DataContext = this;
            // Loaded sets up visibility and ranges. Unloaded detaches the handlers added below.
            this.Loaded += V6_HeatSysDiagram7_Loaded;
            this.Unloaded += V6_HeatSysDiagram7_Unloaded;
            OduRunEvent += V6_HeatSysDiagram7_OduRun;
            OduFanSpeed1Event += V6_HeatSysDiagram7_OduFanSpeed1;
            OduFanSpeed2Event += V6_HeatSysDiagram7_OduFanSpeed2;
            Odu_CompressorSpeed1Event += V6_HeatSysDiagram7_Odu_CompressorSpeed1;
            Odu_CompressorSpeed2Event += V6_HeatSysDiagram7_Odu_CompressorSpeed2;

            OduSv2Event += V6_HeatSysDiagram7_OduSv2;
            OduSv4Event += V6_HeatSysDiagram7_OduSv4;
            OduSv5Event += V6_HeatSysDiagram7_OduSv5;
            OduSv6Event += V6_HeatSysDiagram7_OduSv6;
            OduSv9Event += V6_HeatSysDiagram7_OduSv9;
            OduHPSEvent += V6_HeatSysDiagram7_OduHPS;

            IduFanSpeed1Event += V6_HeatSysDiagram7_IduFanSpeed1;
            IduFanSpeed2Event += V6_HeatSysDiagram7_IduFanSpeed2;
            IduFanSpeed3Event += V6_HeatSysDiagram7_IduFanSpeed3;

            IduRun1Event += V6_HeatSysDiagram7_IduRun1;
            IduRun2Event += V6_HeatSysDiagram7_IduRun2;
            IduRun3Event += V6_HeatSysDiagram7_IduRun3;
            IduExv1Event += V6_HeatSysDiagram7_IduExv1;
            IduExv2Event += V6_HeatSysDiagram7_IduExv2;
            IduExv3Event += V6_HeatSysDiagram7_IduExv3;
            Idu1IsExistEvent += V6_HeatSysDiagram7_Idu1IsExist;
            Idu2IsExistEvent += V6_HeatSysDiagram7_Idu2IsExist;
            Idu3IsExistEvent += V6_HeatSysDiagram7_Idu3IsExist;
        }
        /// <summary>
        ///  初始化控件设备连接状态
        /// </summary>
        private void V6_HeatSysDiagram7_Loaded(object sender, RoutedEventArgs e)
        {
                        //---------------初始化控件--------------------------
            img_idu_EXV_1.Visibility = Visibility.Visible;
            // Every IDU part starts visible. The Idu1IsExist, Idu2IsExist and Idu3IsExist handlers
            // later collapse the groups of units reported absent, and each block here lists
            // exactly the controls its handler toggles.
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

            pipeline2_10.Visibility = Visibility.Visible;
            pipeline2_11.Visibility = Visibility.Visible;
            pipeline1_4.Visibility = Visibility.Visible;

            //idu2 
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

            pipeline2_12.Visibility = Visibility.Visible;
            pipeline2_13.Visibility = Visibility.Visible;
            pipeline1_5.Visibility = Visibility.Visible;

            //idu3 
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
            pipeline1_6.Visibility = Visibility.Visible;




            // Any exception while querying or assigning is swallowed. Boxes already handled keep
            // their new ranges, and the rest keep whatever MaxValue and MinValue they had.
            try
            {
                //热泵量程初始化
                var shreData = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU, false);
                var iduData = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU, false);
                // Only direct children of layout are scanned. The exact type comparison skips
                // anything that is not precisely InfoBox, including subclasses.
                foreach (var item in layout.Children)
                {
                    if (item.GetType() == typeof(InfoBox))
                    {
                        InfoBox infoBox = (InfoBox)item;
                        string fieldsName = infoBox.Name;
                        // An ODU row matches when its Fields text contains the box name.
                        // FirstOrDefault keeps the first such row.
                        var queryName = shreData.FirstOrDefault(c => c.Fields.Contains(fieldsName));
                        if (queryName == null)
                        {
                            // The IDU fallback reverses the test: the box name must contain the
                            // row's Fields. For example, a box named X_2 matches a row whose
                            // Fields is X.
                            queryName = iduData.FirstOrDefault(c => fieldsName.Contains(c.Fields));
                        }
                        // With no match in either list, the box's range is left untouched.
                        if (queryName != null)
                        {
                            infoBox.MaxValue = queryName.MaxValue;
                            infoBox.MinValue = queryName.MinValue;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

        }
        private void V6_HeatSysDiagram7_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removes exactly the handlers added in the constructor, so the control stops reacting
            // to unit updates once it is unloaded.
            OduRunEvent -= V6_HeatSysDiagram7_OduRun;
            OduFanSpeed1Event -= V6_HeatSysDiagram7_OduFanSpeed1;
            OduFanSpeed2Event -= V6_HeatSysDiagram7_OduFanSpeed2;
            Odu_CompressorSpeed1Event -= V6_HeatSysDiagram7_Odu_CompressorSpeed1;
            Odu_CompressorSpeed2Event -= V6_HeatSysDiagram7_Odu_CompressorSpeed2;

            OduSv2Event -= V6_HeatSysDiagram7_OduSv2;
            OduSv4Event -= V6_HeatSysDiagram7_OduSv4;
            OduSv5Event -= V6_HeatSysDiagram7_OduSv5;
            OduSv6Event -= V6_HeatSysDiagram7_OduSv6;
            OduSv9Event -= V6_HeatSysDiagram7_OduSv9;
            OduHPSEvent -= V6_HeatSysDiagram7_OduHPS;

            IduFanSpeed1Event -= V6_HeatSysDiagram7_IduFanSpeed1;
            IduFanSpeed2Event -= V6_HeatSysDiagram7_IduFanSpeed2;
            IduFanSpeed3Event -= V6_HeatSysDiagram7_IduFanSpeed3;

            IduRun1Event -= V6_HeatSysDiagram7_IduRun1;
            IduRun2Event -= V6_HeatSysDiagram7_IduRun2;
            IduRun3Event -= V6_HeatSysDiagram7_IduRun3;
            IduExv1Event -= V6_HeatSysDiagram7_IduExv1;
            IduExv2Event -= V6_HeatSysDiagram7_IduExv2;
            IduExv3Event -= V6_HeatSysDiagram7_IduExv3;
            Idu1IsExistEvent -= V6_HeatSysDiagram7_Idu1IsExist;
            Idu2IsExistEvent -= V6_HeatSysDiagram7_Idu2IsExist;
            Idu3IsExistEvent -= V6_HeatSysDiagram7_Idu3IsExist;
        }
        #endregion

        #region 事件回调
        #region ODU
        /// <summary>
        /// 模式
        /// </summary>
        /// <param name="mode"></param>
        private void V6_HeatSysDiagram7_OduRun(SystemDiagramRunmode mode)
        {
            // Every handler in the event-callback region wraps its work in Dispatcher.Invoke, so
            // controls are touched only on the dispatcher thread whichever thread raises the
            // event. Invoke blocks the caller until the UI work is done, and on the UI thread
            // itself it runs the delegate directly.
            Dispatcher.Invoke(() =>
            {
                // img_odu_evap is the condenser image that OduRunMode swaps. The same call records
                // the mode and starts or stops the whole circuit.
                OduRunMode(mode, img_odu_evap);
            });
        }
        /// <summary>
        /// 风机转速
        /// </summary>
        /// <param name="fanSpeed"></param>
        private void V6_HeatSysDiagram7_OduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                // Speed is scaled by 0.14 and rounded by Convert.ToInt32 before becoming an
                // animation speed ratio. For example, 500 gives 70, and 0 stays 0, which stops the
                // fan.
                int speed = Convert.ToInt32(0.14 * fanSpeed);
                // Gated by the Odu_RunMode value, not by the oduRunmode field.
                FanSpeedControl(ref storyboardOduFan1, img_odu_fan1, Odu_RunMode, speed);
            });
        }
        /// <summary>
        /// 风机转速
        /// </summary>
        /// <param name="fanSpeed"></param>
        private void V6_HeatSysDiagram7_OduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                // Same scaling as fan 1, applied to the second fan's own storyboard and image.
                int speed = Convert.ToInt32(0.14 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan2, img_odu_fan2, Odu_RunMode, speed);
            });
        }
        /// <summary>
        /// 压缩机转速
        /// </summary>
        private void V6_HeatSysDiagram7_Odu_CompressorSpeed1(int speed)
        {
            Dispatcher.Invoke(() =>
            {
                // The bar height is 0.4867 per unit of speed, so 100 gives 48.67 and 0 flattens
                // the bar.
                odu_compressor1Bakckground.Height = 0.4867 * speed;
                // The flow is re-evaluated from this compressor's speed and the other compressor's
                // last known speed.
                INVRunSttaus(speed > 0 || Odu_CompressorSpeed2 > 0);
            });
        }
        /// <summary>
        /// 压缩机转速
        /// </summary>
        private void V6_HeatSysDiagram7_Odu_CompressorSpeed2(int speed)
        {
            Dispatcher.Invoke(() =>
            {
                odu_compressor2Bakckground.Height = 0.4867 * speed;
                // Example: this compressor reporting 0 while Odu_CompressorSpeed1 is 30 keeps the
                // circuit running. Only when neither speed is above zero does INVRunSttaus get
                // false.
                INVRunSttaus(speed > 0 || Odu_CompressorSpeed1 > 0);
            });
        }
        /// <summary>
        /// 器件
        /// </summary>
        private void V6_HeatSysDiagram7_OduSv2(bool on)
        {
            Dispatcher.Invoke(() =>
            
            {
                // When on, the icon always switches. Pipes 7_x are lit only if oduRunmode is not
                // 关机 and a compressor speed is above zero. Otherwise they keep their previous
                // colours until the valve turns off or INVRunSttaus stops the circuit.
                if (on)
                {
                    img_odu_SV2.Source = Properties.Resources.Solenoid_valve4_on.BitmapToBitmapSource();
                    
                    if (oduRunmode != SystemDiagramRunmode.关机 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0) )
                    {
                        pipeline7_1.Stroke = colorHeat_Shallow;
                        pipeline7_2.Stroke = colorHeat_Shallow;
                        pipeline7_4.Stroke = colorHeat_Shallow;
                        pipeline7_3.Source = Properties.Resources.capillary2_on.BitmapToBitmapSource();
                    }
                }
                else
                {
                    // Turning off always greys pipes 7_x and swaps in the capillary2_off image,
                    // whatever the mode or compressor state.
                    img_odu_SV2.Source = Properties.Resources.Solenoid_valve4_off.BitmapToBitmapSource();
                    pipeline7_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
                    pipeline7_1.Stroke = colorOff;
                    pipeline7_2.Stroke = colorOff;
                    pipeline7_4.Stroke = colorOff;
                }
            });
        }
        /// <summary>
        /// 器件
        /// </summary>
        private void V6_HeatSysDiagram7_OduSv4(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    img_odu_SV4.Source = Properties.Resources.Solenoid_valve4_on.BitmapToBitmapSource();
                    // Same gate as SV2. Pipes 5_1 and 5_2 take the deep colour, 5_4 the shallow
                    // one, and pipeline5_3 shows the lit capillary image.
                    if (oduRunmode != SystemDiagramRunmode.关机 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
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
        /// <summary>
        /// 器件
        /// </summary>
        private void V6_HeatSysDiagram7_OduSv5(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    img_odu_SV5.Source = Properties.Resources.Solenoid_valve1_on.BitmapToBitmapSource();
                    // Only the animated pipeline2_18 is driven here, given the shallow colour and
                    // the Forward direction under the same mode and compressor gate as SV2.
                    if (oduRunmode != SystemDiagramRunmode.关机 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline2_18.SetColor = colorHeat_Shallow;
                        pipeline2_18.Direction = OrientationEnum.Forward;
                    }
                }
                else
                {
                    img_odu_SV5.Source = Properties.Resources.Solenoid_valve1_off.BitmapToBitmapSource();
                    // Stop runs whenever the valve is off, whatever the mode.
                    pipeline2_18.Stop();
                }
            });
        }
        /// <summary>
        /// 器件
        /// </summary>
        private void V6_HeatSysDiagram7_OduSv6(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                // Here the compressor test is part of the on condition. An on valve with both
                // compressors stopped therefore shows the off icon and stops pipes 2_28 to 2_30.
                if (on && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    img_odu_SV6.Source = Properties.Resources.Solenoid_valve2_on.BitmapToBitmapSource();
                    // The three pipes animate only in 制冷. In any other mode the icon shows on, but
                    // the pipes are left as they were.
                    if (oduRunmode == SystemDiagramRunmode.制冷)
                    {
                        pipeline2_28.SetColor = colorHeat_Shallow;
                        pipeline2_28.Direction = OrientationEnum.Forward;
                        pipeline2_29.SetColor = colorHeat_Shallow;
                        pipeline2_29.Direction = OrientationEnum.Forward;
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
        /// <summary>
        /// 器件
        /// </summary>
        private void V6_HeatSysDiagram7_OduSv9(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                // Like SV6, the compressor test is folded into the on condition, but no mode is
                // checked. pipeline3_10 runs deep-coloured in any mode, 关机 included, whenever the
                // valve is on and a compressor speed is above zero.
                if (on && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    img_odu_SV9.Source = Properties.Resources.Solenoid_valve2_on.BitmapToBitmapSource();
                    pipeline3_10.SetColor = colorHeat_Deep;
                    pipeline3_10.Direction = OrientationEnum.Forward;
                }
                else
                {
                    img_odu_SV9.Source = Properties.Resources.Solenoid_valve2_off.BitmapToBitmapSource();
                    pipeline3_10.Stop();
                }
            });
        }
        /// <summary>
        /// 传感器
        /// </summary>
        private void V6_HeatSysDiagram7_OduHPS(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                // One flag drives both img_odu_HPS and img_odu_LPS, so the two images always show
                // the same state.
                if (on)
                {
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
   
        #endregion
        #region IDU

        private void V6_HeatSysDiagram7_IduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                // Unlike the ODU fans, IDU speeds are passed unscaled, so a speed of 3 gives a
                // speed ratio of 3. Each unit's own Idu_RunMode value gates its fan.
                FanSpeedControl(ref storyboardIduFan1, img_idu_fan1, Idu_RunMode_1, fanSpeed);
            });
        }
        private void V6_HeatSysDiagram7_IduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                // Same unscaled path for the second IDU, with its own storyboard and
                // Idu_RunMode_2.
                FanSpeedControl(ref storyboardIduFan2, img_idu_fan2, Idu_RunMode_2, fanSpeed);
            });
        }
        private void V6_HeatSysDiagram7_IduFanSpeed3(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                // Same unscaled path for the third IDU, with its own storyboard and Idu_RunMode_3.
                FanSpeedControl(ref storyboardIduFan3, img_idu_fan3, Idu_RunMode_3, fanSpeed);
            });
        }

        private void V6_HeatSysDiagram7_IduRun1(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() =>
            {
                // Only the unit image changes here. IDU pipes follow the EXV handlers, which are
                // gated by the ODU mode, not this IDU mode.
                IduRunMode(mode, img_idu1);
            });
        }
        private void V6_HeatSysDiagram7_IduRun2(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() =>
            {
                IduRunMode(mode, img_idu2);
            });
        }
        private void V6_HeatSysDiagram7_IduRun3(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() =>
            {
                IduRunMode(mode, img_idu3);
            });
        }
        private void V6_HeatSysDiagram7_IduExv1(double value)
        {
            Dispatcher.Invoke(() =>
            {
                // The stop test and the start tests are separate ifs. A value of 0, or mode 关机,
                // stops the three pipes. A positive value in 制冷 or 制热 recolours them. A negative
                // value in a running mode changes nothing.
                if (oduRunmode == SystemDiagramRunmode.关机 || value == 0)
                {
                    pipeline1_4.Stop();
                    pipeline2_10.Stop();
                    pipeline2_11.Stop();
                }
                // In 制冷, pipeline1_4 and pipeline2_11 turn cool and pipeline2_10 shallow. In 制热,
                // pipeline1_4 turns deep and both pipeline2 segments shallow. Compressor speeds
                // are not checked here; INVRunSttaus stops these pipes when the circuit stops.
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    pipeline1_4.SetColor = colorCool;
                    pipeline1_4.Direction = OrientationEnum.Forward;
                    pipeline2_10.SetColor = colorHeat_Shallow;
                    pipeline2_10.Direction = OrientationEnum.Forward;
                    pipeline2_11.SetColor = colorCool;
                    pipeline2_11.Direction = OrientationEnum.Forward;
                }
                else if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
                {
                    pipeline1_4.SetColor = colorHeat_Deep;
                    pipeline1_4.Direction = OrientationEnum.Forward;
                    pipeline2_10.SetColor = colorHeat_Shallow;
                    pipeline2_10.Direction = OrientationEnum.Forward;
                    pipeline2_11.SetColor = colorHeat_Shallow;
                    pipeline2_11.Direction = OrientationEnum.Forward;
                }
            });
        }
        private void V6_HeatSysDiagram7_IduExv2(double value)
        {
            Dispatcher.Invoke(() =>
            {
                // Same rules as unit 1, applied to pipeline1_5, pipeline2_12 and pipeline2_13.
                if (oduRunmode == SystemDiagramRunmode.关机 || value == 0)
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
                    pipeline2_12.Direction = OrientationEnum.Forward;
                    pipeline2_13.SetColor = colorCool;
                    pipeline2_13.Direction = OrientationEnum.Forward;
                }
                else if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
                {
                    pipeline1_5.SetColor = colorHeat_Deep;
                    pipeline1_5.Direction = OrientationEnum.Forward;
                    pipeline2_12.SetColor = colorHeat_Shallow;
                    pipeline2_12.Direction = OrientationEnum.Forward;
                    pipeline2_13.SetColor = colorHeat_Shallow;
                    pipeline2_13.Direction = OrientationEnum.Forward;
                }
            });
        }
        private void V6_HeatSysDiagram7_IduExv3(double value)
        {
            Dispatcher.Invoke(() =>
            {
                // Same rules as unit 1, applied to pipeline1_6, pipeline2_14 and pipeline2_15.
                if (oduRunmode == SystemDiagramRunmode.关机 || value == 0)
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
                    pipeline2_14.Direction = OrientationEnum.Forward;
                    pipeline2_15.SetColor = colorCool;
                    pipeline2_15.Direction = OrientationEnum.Forward;
                }
                else if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
                {
                    pipeline1_6.SetColor = colorHeat_Deep;
                    pipeline1_6.Direction = OrientationEnum.Forward;
                    pipeline2_14.SetColor = colorHeat_Shallow;
                    pipeline2_14.Direction = OrientationEnum.Forward;
                    pipeline2_15.SetColor = colorHeat_Shallow;
                    pipeline2_15.Direction = OrientationEnum.Forward;
                }
            });
        }
        private void V6_HeatSysDiagram7_Idu1IsExist(bool exist)
        {
            // Moves onto the UI thread and leaves the toggling to Idu1IsExist.
            Dispatcher.Invoke(() => { Idu1IsExist(exist); });
        }
        /// <summary>
        /// Shows or collapses the whole control group of IDU 1, the same set Loaded makes visible.
        /// Collapsed also frees the parts' layout space. Running pipe animations are not stopped,
        /// only hidden.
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
        private void V6_HeatSysDiagram7_Idu2IsExist(bool exist)
        {
            // Moves onto the UI thread and leaves the toggling to Idu2IsExist.
            Dispatcher.Invoke(() => { Idu2IsExist(exist); });
        }
        /// <summary>
        /// Shows or collapses the control group of IDU 2, mirroring Idu1IsExist for that unit's
        /// EXV, temperature, fan, title and pipe controls.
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
        private void V6_HeatSysDiagram7_Idu3IsExist(bool exist)
        {
            // Moves onto the UI thread and leaves the toggling to Idu3IsExist.
            Dispatcher.Invoke(() => { Idu3IsExist(exist); });
        }
        /// <summary>
        /// Shows or collapses the control group of IDU 3, mirroring Idu1IsExist for that unit's
        /// EXV, temperature, fan, title and pipe controls.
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
        #endregion

        #region 图片动画
        /// <summary>
        /// 风机
        /// </summary>
        /// <param name="storyboard"></param>
        /// <param name="img"></param>
        /// <param name="runMode"></param>
        /// <param name="speed"></param>
        private void FanSpeedControl(ref Storyboard storyboard, Image img, SystemDiagramRunmode runMode, int speed)
        {
            // A stop removes the storyboard from the image and drops the reference. The next
            // non-zero speed then builds a fresh storyboard instead of resuming the old one.
            if (runMode == SystemDiagramRunmode.关机 || speed == 0)
            {
                storyboard?.Remove(img);
                storyboard = null;
                return;
            }
            // With no storyboard yet, one is built through StoryByOrient from the image, 0 and the
            // speed.
            if (storyboard.IsEmpty())
            {
                storyboard = new Storyboard();
                StoryByOrient(storyboard, img, 0, speed);
            }
            else
            {
                // An existing storyboard takes the new speed as its SpeedRatio, for example 70 for
                // ODU fan speed 500. It is then begun again on img as a controllable storyboard.
                storyboard.SpeedRatio = speed;
                storyboard.Begin(img, true);
            }
        }
        #endregion

        #region 图片显示
        /// <summary>
        /// 模式
        /// </summary>
        /// <param name="runMode"></param>
        /// <param name="image"></param>
        private void IduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            // Modes other than 关机, 制冷 and 制热 leave the image unchanged.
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
        /// 模式
        /// </summary>
        /// <param name="runMode"></param>
        /// <param name="image"></param>
        private void OduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            // The field is written first because INVRunSttaus, called just below, and every EXV
            // and valve handler it replays read oduRunmode.
            oduRunmode = runMode;
            // Any mode other than 关机 switches the four-way valve image on and re-evaluates the
            // circuit from the current compressor speeds. A mode change while the compressors are
            // already turning starts the pipes at once.
            if(runMode != SystemDiagramRunmode.关机)
            {
                img_odu_ESC.Source = Properties.Resources.four_way_valve_on.BitmapToBitmapSource();
                INVRunSttaus(Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0);
            }
            // 关机 forces INVRunSttaus(false) whatever the compressor speeds, greying the whole
            // circuit and showing the valve and condenser as off.
            if (runMode == SystemDiagramRunmode.关机) 
            {
                image.Source = Properties.Resources.condenser_off.BitmapToBitmapSource();
                img_odu_ESC.Source = Properties.Resources.four_way_valve_off.BitmapToBitmapSource();
                INVRunSttaus(false);
            }
            // 制冷 and 制热 select opposite condenser images. Any other running mode keeps the
            // previous image.
            if (runMode == SystemDiagramRunmode.制冷) 
            {
                image.Source = Properties.Resources.condenser_cond.BitmapToBitmapSource();
            }
            if (runMode == SystemDiagramRunmode.制热) 
            {
                image.Source = Properties.Resources.condenser_Evap.BitmapToBitmapSource();
            }
        }
        #endregion

        #region 管道方向和动画
        /// <summary>
        /// 压缩机状态
        /// </summary>
        private void INVRunSttaus(bool status)
        {
            // The running branch needs both a true status and a mode other than 关机. Everything
            // else falls to the else branch, which stops every animated pipe this control drives
            // and greys the Stroke-based ones.
            if (status && oduRunmode != SystemDiagramRunmode.关机)//运行
            {
                if (oduRunmode != SystemDiagramRunmode.关机)
                {
                    // Pipes 2_4 to 2_9 and 2_32 to 2_35 only get their colour here. Their
                    // Direction is set in the 制冷 and 制热 blocks below, so in any other running mode
                    // this method gives them a colour but no direction.
                    pipeline2_4.SetColor = colorHeat_Shallow;
                    pipeline2_5.SetColor = colorHeat_Shallow;
                    pipeline2_6.SetColor = colorHeat_Shallow;
                    pipeline2_7.SetColor = colorHeat_Shallow;
                    pipeline2_8.SetColor = colorHeat_Shallow;
                    pipeline2_9.SetColor = colorHeat_Shallow;
                    pipeline2_32.SetColor = colorHeat_Shallow;
                    pipeline2_33.SetColor = colorHeat_Shallow;
                    pipeline2_34.SetColor = colorHeat_Shallow;
                    pipeline2_35.SetColor = colorHeat_Shallow;

                    // Pipes 3_1 to 3_9 run deep-coloured and 4_1 to 4_13 cool-coloured in every
                    // running mode. Group 6 is lit through Stroke and its capillary image.
                    pipeline3_1.SetColor = colorHeat_Deep;
                    pipeline3_1.Direction = OrientationEnum.Forward;
                    pipeline3_2.SetColor = colorHeat_Deep;
                    pipeline3_2.Direction = OrientationEnum.Forward;
                    pipeline3_3.SetColor = colorHeat_Deep;
                    pipeline3_3.Direction = OrientationEnum.Forward;
                    pipeline3_4.SetColor = colorHeat_Deep;
                    pipeline3_4.Direction = OrientationEnum.Forward;
                    pipeline3_5.SetColor = colorHeat_Deep;
                    pipeline3_5.Direction = OrientationEnum.Forward;
                    pipeline3_6.SetColor = colorHeat_Deep;
                    pipeline3_6.Direction = OrientationEnum.Forward;
                    pipeline3_7.SetColor = colorHeat_Deep;
                    pipeline3_7.Direction = OrientationEnum.Forward;
                    pipeline3_8.SetColor = colorHeat_Deep;
                    pipeline3_8.Direction = OrientationEnum.Forward;
                    pipeline3_9.SetColor = colorHeat_Deep;
                    pipeline3_9.Direction = OrientationEnum.Forward;

                    pipeline4_1.SetColor = colorCool;
                    pipeline4_1.Direction = OrientationEnum.Forward;
                    pipeline4_2.SetColor = colorCool;
                    pipeline4_2.Direction = OrientationEnum.Forward;
                    pipeline4_3.SetColor = colorCool;
                    pipeline4_3.Direction = OrientationEnum.Forward;
                    pipeline4_4.SetColor = colorCool;
                    pipeline4_4.Direction = OrientationEnum.Forward;
                    pipeline4_5.SetColor = colorCool;
                    pipeline4_5.Direction = OrientationEnum.Forward;
                    pipeline4_6.SetColor = colorCool;
                    pipeline4_6.Direction = OrientationEnum.Forward;
                    pipeline4_7.SetColor = colorCool;
                    pipeline4_7.Direction = OrientationEnum.Forward;
                    pipeline4_8.SetColor = colorCool;
                    pipeline4_8.Direction = OrientationEnum.Forward;
                    pipeline4_9.SetColor = colorCool;
                    pipeline4_9.Direction = OrientationEnum.Forward;
                    pipeline4_10.SetColor = colorCool;
                    pipeline4_10.Direction = OrientationEnum.Forward;
                    pipeline4_11.SetColor = colorCool;
                    pipeline4_11.Direction = OrientationEnum.Forward;
                    pipeline4_12.SetColor = colorCool;
                    pipeline4_12.Direction = OrientationEnum.Forward;
                    pipeline4_13.SetColor = colorCool;
                    pipeline4_13.Direction = OrientationEnum.Forward;

                    pipeline6_1.Stroke = colorHeat_Deep;
                    pipeline6_2.Stroke = colorHeat_Deep;
                    pipeline6_4.Stroke = colorHeat_Shallow;
                    pipeline6_3.Source = Properties.Resources.capillary2_on.BitmapToBitmapSource();

                    // Replays the current Idu_Exv, Odu_Sv6 and Odu_Sv5 values so those branches
                    // catch up with the new state. Since this already runs on the UI thread, their
                    // Dispatcher.Invoke calls run at once. SV2, SV4 and SV9 are not replayed, so
                    // pipes 7_x, 5_x and 3_10 keep their state until their own events fire.
                    V6_HeatSysDiagram7_IduExv1(Idu_Exv_1);
                    V6_HeatSysDiagram7_IduExv2(Idu_Exv_2);
                    V6_HeatSysDiagram7_IduExv3(Idu_Exv_3);
                    // Each string must pass IsEmpty and contain upper-case ON. For example, "ON"
                    // counts as on, while "OFF" and "on" do not.
                    V6_HeatSysDiagram7_OduSv6(!Odu_Sv6.IsEmpty() && Odu_Sv6.Contains("ON"));
                    V6_HeatSysDiagram7_OduSv5(!Odu_Sv5.IsEmpty() && Odu_Sv5.Contains("ON"));
                   
                }
                // 制冷 colours pipes 1_1 to 1_3 cool, 2_1 and 2_2 deep, and 2_3 and 2_31 shallow,
                // all Forward.
                if (oduRunmode == SystemDiagramRunmode.制冷)
                {

                    pipeline1_1.SetColor = colorCool;
                    pipeline1_1.Direction = OrientationEnum.Forward;
                    pipeline1_2.SetColor = colorCool;
                    pipeline1_2.Direction = OrientationEnum.Forward;
                    pipeline1_3.SetColor = colorCool;
                    pipeline1_3.Direction = OrientationEnum.Forward;

                    pipeline2_1.SetColor = colorHeat_Deep;
                    pipeline2_1.Direction = OrientationEnum.Forward;
                    pipeline2_2.SetColor = colorHeat_Deep;
                    pipeline2_2.Direction = OrientationEnum.Forward;
                    pipeline2_3.SetColor = colorHeat_Shallow;
                    pipeline2_3.Direction = OrientationEnum.Forward;
                    pipeline2_4.Direction = OrientationEnum.Forward;
                    pipeline2_5.Direction = OrientationEnum.Forward;
                    pipeline2_6.Direction = OrientationEnum.Forward;
                    pipeline2_7.Direction = OrientationEnum.Forward;
                    pipeline2_8.Direction = OrientationEnum.Forward;
                    pipeline2_9.Direction = OrientationEnum.Forward;
                    pipeline2_31.SetColor = colorHeat_Shallow;
                    pipeline2_31.Direction = OrientationEnum.Forward;
                    pipeline2_32.Direction = OrientationEnum.Forward;
                    pipeline2_33.Direction = OrientationEnum.Forward;
                    pipeline2_34.Direction = OrientationEnum.Forward;
                    pipeline2_35.Direction = OrientationEnum.Forward;
                    pipeline2_36.Start(colorHeat_Shallow, OrientationEnum.Forward);
                }
                // 制热 swaps those colours: 1_1 to 1_3 deep, and 2_1 to 2_3 and 2_31 cool.
                // pipeline2_36 is started shallow and Forward in both modes.
                if (oduRunmode == SystemDiagramRunmode.制热)
                {
                    pipeline1_1.SetColor = colorHeat_Deep;
                    pipeline1_1.Direction = OrientationEnum.Forward;
                    pipeline1_2.SetColor = colorHeat_Deep;
                    pipeline1_2.Direction = OrientationEnum.Forward;
                    pipeline1_3.SetColor = colorHeat_Deep;
                    pipeline1_3.Direction = OrientationEnum.Forward;

                    pipeline2_1.SetColor = colorCool;
                    pipeline2_1.Direction = OrientationEnum.Forward;
                    pipeline2_2.SetColor = colorCool;
                    pipeline2_2.Direction = OrientationEnum.Forward;
                    pipeline2_3.SetColor = colorCool;
                    pipeline2_3.Direction = OrientationEnum.Forward;
                    pipeline2_4.Direction = OrientationEnum.Forward;
                    pipeline2_5.Direction = OrientationEnum.Forward;
                    pipeline2_6.Direction = OrientationEnum.Forward;
                    pipeline2_7.Direction = OrientationEnum.Forward;
                    pipeline2_8.Direction = OrientationEnum.Forward;
                    pipeline2_9.Direction = OrientationEnum.Forward;
                    pipeline2_31.SetColor = colorCool;
                    pipeline2_31.Direction = OrientationEnum.Forward;
                    pipeline2_32.Direction = OrientationEnum.Forward;
                    pipeline2_33.Direction = OrientationEnum.Forward;
                    pipeline2_34.Direction = OrientationEnum.Forward;
                    pipeline2_35.Direction = OrientationEnum.Forward;
                    pipeline2_36.Start(colorHeat_Shallow, OrientationEnum.Forward);
                }

            }
            else
            {
                // Includes the IDU pipes that the EXV handlers start and the pipes the SV5, SV6
                // and SV9 handlers drive, so nothing lit while running stays animated after a
                // stop.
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
                pipeline2_18.Stop();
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
                pipeline3_5.Stop();
                pipeline3_6.Stop();
                pipeline3_7.Stop();
                pipeline3_8.Stop();
                pipeline3_9.Stop();
                pipeline3_10.Stop();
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
                pipeline4_11.Stop();
                pipeline4_12.Stop();
                pipeline4_13.Stop();
                // The Stroke-based groups 5_x, 6_x and 7_x are reset to colorOff and their
                // capillary images to capillary2_off. This overrides whatever SV4 and SV2 had lit.
                pipeline5_1.Stroke = colorOff;
                pipeline5_2.Stroke = colorOff;
                pipeline5_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
                pipeline5_4.Stroke = colorOff;
                pipeline6_1.Stroke = colorOff;
                pipeline6_2.Stroke = colorOff;
                pipeline6_4.Stroke = colorOff;
                pipeline6_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
                pipeline7_1.Stroke = colorOff;
                pipeline7_2.Stroke = colorOff;
                pipeline7_4.Stroke = colorOff;
                pipeline7_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
            }
        }
        #endregion
    }
}
