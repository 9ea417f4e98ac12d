/*
 * Drives a live refrigerant system diagram for one outdoor unit and up to three indoor units,
 * turning readings into images, fan spin animations and coloured, directed pipeline flows. The
 * constructor subscribes handlers to events of the base class, and each handler moves its work
 * onto the UI thread with Dispatcher.Invoke before touching elements. OduRunMode caches the
 * outdoor mode in oduRunmode, and INVRunSttaus and the expansion-valve handlers read that cache,
 * so pipeline colours depend on a mode event having arrived. On Loaded the indoor-unit groups
 * start hidden until their existence events switch them, and the info boxes take min/max ranges
 * from the parameter store.
 */
using frontend.Properties;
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
    /// V8SysDiagram_s2.xaml 的交互逻辑
    /// </summary>
    public partial class V8SysDiagram_s2 : SystemDiagramBaseV8
    {
        /// <summary>
        /// Fixed at construction; when true, Loaded shows the second outdoor fan info box and moves
        /// the first fan and the HPS elements to make room for it.
        /// </summary>
        private bool oduIsDoubleFan;

        /// <summary>
        /// Last outdoor run mode stored by OduRunMode; INVRunSttaus and the IduExv handlers branch
        /// on it, so until a mode event arrives it holds the enum's default value.
        /// </summary>
        private SystemDiagramRunmode oduRunmode;

        /// <summary>
        /// ODU风机运行动画
        /// </summary>
        private Storyboard storyboardOduFan1 = null;

        /// <summary>
        /// ODU风机2运行动画
        /// </summary>
        private Storyboard storyboardOduFan2 = null;

        /// <summary>
        /// IDU风机运行动画
        /// </summary>
        private Storyboard storyboardIduFan1 = null;

        /// <summary>
        /// IDU2风机运行动画
        /// </summary>
        private Storyboard storyboardIduFan2 = null;

        /// <summary>
        /// IDU3风机运行动画
        /// </summary>
        private Storyboard storyboardIduFan3 = null;

        /// <summary>
        /// 灰色
        /// </summary>
        private SolidColorBrush colorOff = new SolidColorBrush(Color.FromRgb(184, 184, 184));

        /// <summary>
        /// 制冷蓝
        /// </summary>
        private SolidColorBrush colorCool = new SolidColorBrush(Color.FromRgb(0, 145, 215));

        /// <summary>
        /// 制热深橙
        /// </summary>
        private SolidColorBrush colorHeat_Deep = new SolidColorBrush(Color.FromRgb(255, 106, 0));

        /// <summary>
        /// 制热浅橙
        /// </summary>
        private SolidColorBrush colorHeat_Shallow = new SolidColorBrush(Color.FromRgb(255, 196, 0));

        /// <summary>
        /// Shared parameter store instance; in this class it is read only in Loaded to fetch the
        /// value ranges for the info boxes.
        /// </summary>
        private dal.SystemParameter_DAL systemParameter_DAL = dal.SystemParameter_DAL.Instance;

        /// <summary>
        /// The double-fan choice only changes layout applied later in Loaded. Handlers are attached
        /// here, once per construction, and detached in Unloaded rather than reattached on a later
        /// Loaded.
        /// </summary>
        public V8SysDiagram_s2(bool _doubleFan = false)
        {
            oduIsDoubleFan = _doubleFan;
            InitializeComponent();
            // Setting DataContext to the control itself lets XAML bindings resolve against this
            // control's own properties.
            DataContext = this;
            Loaded += V8SysDiagram_s2_Loaded;
            Unloaded += V8SysDiagram_s2_Unloaded;

            OduRunEvent += V8SysDiagram_s2_OduRun;
            OduFanSpeed1Event += V8SysDiagram_s2_OduFanSpeed1;
            OduFanSpeed2Event += V8SysDiagram_s2_OduFanSpeed2;
            Odu_CompressorSpeed1Event += V8SysDiagram_s2_Odu_CompressorSpeed1;
            OduHPSEvent += V8SysDiagram_s2_OduHPS;
            OduSv4Event += V8SysDiagram_s2_OduSv4;

            IduFanSpeed1Event += V8SysDiagram_s2_IduFanSpeed1;
            IduFanSpeed2Event += V8SysDiagram_s2_IduFanSpeed2;
            IduFanSpeed3Event += V8SysDiagram_s2_IduFanSpeed3;
            IduRun1Event += V8SysDiagram_s2_IduRun1;
            IduRun2Event += V8SysDiagram_s2_IduRun2;
            IduRun3Event += V8SysDiagram_s2_IduRun3;
            IduExv1Event += V8SysDiagram_s2_IduExv1;
            IduExv2Event += V8SysDiagram_s2_IduExv2;
            IduExv3Event += V8SysDiagram_s2_IduExv3;

            Idu1IsExistEvent += V8SysDiagram_s2_Idu1IsExist;
            Idu2IsExistEvent += V8SysDiagram_s2_Idu2IsExist;
            Idu3IsExistEvent += V8SysDiagram_s2_Idu3IsExist;
        }

        /// <summary>
        /// 界面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void V8SysDiagram_s2_Loaded(object sender, RoutedEventArgs e)
        {
            #region 初始化按照双风机输入
            // Double-fan layout: the first fan and its info box shift to new margins so the second
            // fan's info box fits beside them.
            if (oduIsDoubleFan)
            {
                infoBox_Odu_fan2.Visibility = Visibility.Visible;
                img_odu_fan1Base.Margin = new Thickness(305, 36, 0, 0);
                img_odu_fan1.Margin = new Thickness(305, 36, 0, 0);
                infoBox_Odu_fan1.Margin = new Thickness(250, 44, 0, 0);
                #region 调整视图
                // Assigning a new RotateTransform at angle 0 replaces whatever render transform
                // the HPS image had, so it is drawn unrotated at its new position.
                RotateTransform rotateTransform = new RotateTransform();
                rotateTransform.Angle = 0;
                img_odu_HPS.RenderTransform = rotateTransform;
                infoBox_Odu_HPS.Margin = new Thickness(131, 267, 0, 0);
                img_odu_HPS.Margin = new Thickness(180, 270, 0, 0);
                #endregion
            }

            // Each indoor unit has seventeen elements here, set Hidden so they keep their layout
            // space; the Idu1/2/3IsExist handlers later make them Visible or Collapsed.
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
            #endregion

            #region 设置参数范围
            // Any exception from the two queries or the loop is caught and ignored, so the diagram
            // still loads; boxes not reached before the exception keep the ranges they already
            // had.
            try
            {
                var outData = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU, false);
                var inData = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU, false);

                ParametersInfoEntity parametersDefaultValue;

                // Only direct children of layout are scanned, and the exact GetType comparison
                // means a subclass of InfoBox would not be matched.
                foreach (UIElement item in layout.Children)
                {
                    if (item.GetType() == typeof(InfoBox))
                    {
                        var _ = (InfoBox)item;
                        string fieldsName = _.Name;
                        // Outdoor entries match when their Fields string contains the box name;
                        // the first such entry wins and outdoor entries are always tried before
                        // indoor ones.
                        parametersDefaultValue = outData.FirstOrDefault(f => f.Fields.Contains(fieldsName));

                        // The indoor lookup matches the other way round: the box name must contain
                        // the entry's Fields, so a box named Indoor_temp_t2a_1 would match an
                        // entry whose Fields is Indoor_temp_t2a.
                        if (parametersDefaultValue == null)
                            parametersDefaultValue = inData.FirstOrDefault(f => fieldsName.Contains(f.Fields));

                        // A box with no match in either list keeps the range set in its XAML.
                        if (parametersDefaultValue != null)
                        {
                            _.MaxValue = parametersDefaultValue.MaxValue;
                            _.MinValue = parametersDefaultValue.MinValue;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            #endregion
        }

        /// <summary>
        /// Detaches the handlers attached in the constructor so the base events stop updating this
        /// control after it leaves the visual tree.
        /// </summary>
        private void V8SysDiagram_s2_Unloaded(object sender, RoutedEventArgs e)
        {
            OduRunEvent -= V8SysDiagram_s2_OduRun;
            OduFanSpeed1Event -= V8SysDiagram_s2_OduFanSpeed1;
            OduFanSpeed2Event -= V8SysDiagram_s2_OduFanSpeed2;
            Odu_CompressorSpeed1Event -= V8SysDiagram_s2_Odu_CompressorSpeed1;
            OduHPSEvent -= V8SysDiagram_s2_OduHPS;

            IduFanSpeed1Event -= V8SysDiagram_s2_IduFanSpeed1;
            IduFanSpeed2Event -= V8SysDiagram_s2_IduFanSpeed2;
            IduFanSpeed3Event -= V8SysDiagram_s2_IduFanSpeed3;
            IduRun1Event -= V8SysDiagram_s2_IduRun1;
            IduRun2Event -= V8SysDiagram_s2_IduRun2;
            IduRun3Event -= V8SysDiagram_s2_IduRun3;
            IduExv1Event -= V8SysDiagram_s2_IduExv1;
            IduExv2Event -= V8SysDiagram_s2_IduExv2;
            IduExv3Event -= V8SysDiagram_s2_IduExv3;

            Idu1IsExistEvent -= V8SysDiagram_s2_Idu1IsExist;
            Idu2IsExistEvent -= V8SysDiagram_s2_Idu2IsExist;
            Idu3IsExistEvent -= V8SysDiagram_s2_Idu3IsExist;
        }

        /// <summary>
        /// Dispatcher.Invoke runs the update on the UI thread and blocks the raising thread until
        /// it finishes; img_odu_evap is the outdoor coil image that OduRunMode swaps.
        /// </summary>
        private void V8SysDiagram_s2_OduRun(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() =>
            {
                OduRunMode(mode, img_odu_evap);
            });
        }
        private void V8SysDiagram_s2_OduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                // The raw outdoor fan reading is scaled by 0.005 and rounded to an integer speed
                // ratio: 800 gives 4, 1000 gives 5, and anything up to 99 rounds to 0, which
                // FanSpeedControl treats as stopped.
                var _fanSpeed = Convert.ToInt32(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan1, img_odu_fan1, Odu_RunMode, _fanSpeed);
            });
        }
        private void V8SysDiagram_s2_OduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                // When the second fan image is Hidden, the reading is dropped and no storyboard is
                // created or changed for it.
                if (img_odu_fan2.Visibility == Visibility.Hidden)
                    return;

                var _fanSpeed = Convert.ToInt32(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan2, img_odu_fan2, Odu_RunMode, _fanSpeed);
            });
        }
        private void V8SysDiagram_s2_Odu_CompressorSpeed1(int speed)
        {
            Dispatcher.Invoke(() =>
            {
                // The compressor bar height grows linearly with speed: a speed of 100 gives a
                // height of 48.67 device-independent units, and 0 collapses it to zero height.
                odu_compressorBakckground.Height = 0.4867 * speed;
                // Any positive speed counts as running, but INVRunSttaus still paints flows only
                // when the cached outdoor mode is not off.
                INVRunSttaus(speed > 0);
            });
        }
        private void V8SysDiagram_s2_OduHPS(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                    img_odu_HPS.Source = Properties.Resources.HPS_on.BitmapToBitmapSource();
                else
                    img_odu_HPS.Source = Properties.Resources.HPS_off.BitmapToBitmapSource();
            });
        }
        private void V8SysDiagram_s2_OduSv4(bool on)
        {
            Dispatcher.Invoke(() =>
            {
                if (on)
                {
                    img_odu_SV4.Source = Properties.Resources.Solenoid_valve4_on.BitmapToBitmapSource();
                }
                else
                    img_odu_SV4.Source = Properties.Resources.Solenoid_valve4_off.BitmapToBitmapSource();
            });
        }

        private void V8SysDiagram_s2_IduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                // Indoor fan readings go to FanSpeedControl unscaled, unlike the outdoor fans, and
                // Idu_RunMode_1 decides whether the fan spins at all.
                FanSpeedControl(ref storyboardIduFan1, img_idu_fan1, Idu_RunMode_1, fanSpeed);
            });
        }
        private void V8SysDiagram_s2_IduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                FanSpeedControl(ref storyboardIduFan2, img_idu_fan2, Idu_RunMode_2, fanSpeed);
            });
        }
        private void V8SysDiagram_s2_IduFanSpeed3(int fanSpeed)
        {
            Dispatcher.Invoke(() =>
            {
                FanSpeedControl(ref storyboardIduFan3, img_idu_fan3, Idu_RunMode_3, fanSpeed);
            });
        }
        private void V8SysDiagram_s2_IduRun1(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() =>
            {
                // The image is chosen from the mode alone; the unit number passed last does not
                // change which bitmap is shown.
                IduRunMode(mode, img_idu1,1);
            });
        }
        private void V8SysDiagram_s2_IduRun2(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() =>
            {
                IduRunMode(mode, img_idu2,2);
            });
        }
        private void V8SysDiagram_s2_IduRun3(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(() =>
            {
                IduRunMode(mode,img_idu3,3);
            });
        }
        private void V8SysDiagram_s2_IduExv1(double value)
        {
            Dispatcher.Invoke(() =>
            {
                // A closed valve (0) or an outdoor unit that is off stops this indoor unit's three
                // pipelines; the checks below are independent ifs, so an off mode never falls
                // through into colouring.
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline1_4.Stop();
                    pipeline2_10.Stop();
                    pipeline2_11.Stop();
                }
                // With the valve open in cooling, pipeline1_4 runs blue in reverse, pipeline2_10
                // light orange forward and pipeline2_11 blue forward. Negative values, or an open
                // valve in a mode other than cooling or heating, change nothing and leave the
                // previous pipeline state.
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    pipeline1_4.SetColor = colorCool;
                    pipeline1_4.Direction = OrientationEnum.Reverse;
                    pipeline2_10.SetColor = colorHeat_Shallow;
                    pipeline2_10.Direction = OrientationEnum.Forward;
                    pipeline2_11.SetColor = colorCool;
                    pipeline2_11.Direction = OrientationEnum.Forward;
                }
                // Heating flips pipeline1_4 to deep orange forward and runs both pipeline2_10 and
                // pipeline2_11 light orange in reverse. INVRunSttaus also calls this handler
                // directly with Idu_Exv_1, so a mode change repaints these lines without a new
                // valve event.
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
                {
                    pipeline1_4.SetColor = colorHeat_Deep;
                    pipeline1_4.Direction = OrientationEnum.Forward;
                    pipeline2_10.SetColor = colorHeat_Shallow;
                    pipeline2_10.Direction = OrientationEnum.Reverse;
                    pipeline2_11.SetColor = colorHeat_Shallow;
                    pipeline2_11.Direction = OrientationEnum.Reverse;
                }
            });
        }
        private void V8SysDiagram_s2_IduExv2(double value)
        {
            Dispatcher.Invoke(() =>
            {
                // Same rules as the first indoor unit's valve handler, applied to pipeline1_5,
                // pipeline2_12 and pipeline2_13.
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
            });
        }
        private void V8SysDiagram_s2_IduExv3(double value)
        {
            Dispatcher.Invoke(() =>
            {
                // Same rules as the first indoor unit's valve handler, applied to pipeline1_6,
                // pipeline2_14 and pipeline2_15.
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
            });
        }

        private void V8SysDiagram_s2_Idu1IsExist(bool exist)
        {
            Dispatcher.Invoke(() =>
            {
                Idu1IsExist(exist);
            });
        }
        /// <summary>
        /// Absent units use Collapsed, unlike the Hidden set in Loaded, so their elements give up
        /// their layout space entirely; the element list mirrors the first group in Loaded.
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
        private void V8SysDiagram_s2_Idu2IsExist(bool exist)
        {
            Dispatcher.Invoke(() =>
            {
                Idu2IsExist(exist);
            });
        }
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
        private void V8SysDiagram_s2_Idu3IsExist(bool exist)
        {
            Dispatcher.Invoke(() =>
            {
                Idu3IsExist(exist);
            });
        }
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
        /// The storyboard field is passed by ref so this method can replace or clear the caller's
        /// field. A stopped mode or zero speed tears the animation down. Otherwise a new storyboard
        /// is built, or the existing one has its speed changed and is restarted.
        /// </summary>
        private void FanSpeedControl(ref Storyboard storyboard, Image img, RunModeEnum runMode, int speed)
        {
            // Either an off mode or a zero speed stops the spin; for outdoor fans a zero speed
            // also covers any raw reading small enough to round to 0.
            if (runMode == RunModeEnum.关机 || speed == 0)
            {
                // Remove detaches the storyboard's clocks from img, which needs it to have been
                // begun as controllable. Clearing the field makes the next non-zero speed build a
                // fresh storyboard instead of reusing this one.
                storyboard?.Remove(img);
                storyboard = null;
            }
            else if (storyboard.IsEmpty())
            {
                // When IsEmpty reports the storyboard empty, a new one is created and handed to
                // StoryByOrient with the image, 0 and the speed.
                storyboard = new Storyboard();
                StoryByOrient(storyboard, img, 0, speed);
            }
            else
            {
                // An existing storyboard only takes the new SpeedRatio, for example 4 for an
                // outdoor reading of 800. Begin with isControllable true restarts it on img and
                // keeps it removable by the branch above.
                storyboard.SpeedRatio = speed;
                storyboard.Begin(img, true);
            }
        }
        /// <summary>
        /// Cooling shows the indoor coil as evaporator and heating as condenser; a mode value not
        /// listed in the switch leaves the current image unchanged.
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
            // Cached before anything else, because INVRunSttaus and the valve handlers read the
            // field, not the argument.
            oduRunmode = runMode;
            // For any mode other than off, the four-way valve image switches on and the flows are
            // re-evaluated from Odu_CompressorSpeed1. A mode change therefore repaints the
            // pipelines without waiting for a new compressor event.
            if (runMode != SystemDiagramRunmode.关机)
            {
                img_odu_ESC.Source = Properties.Resources.four_way_valve_on.BitmapToBitmapSource();
                INVRunSttaus(Odu_CompressorSpeed1 > 0);
            }
            // Off greys the coil and valve images and forces INVRunSttaus down its stop branch
            // whatever the compressor speed is.
            if (runMode == SystemDiagramRunmode.关机)
            {
                image.Source = Properties.Resources.condenser_off.BitmapToBitmapSource();
                img_odu_ESC.Source = Properties.Resources.four_way_valve_off.BitmapToBitmapSource();
                INVRunSttaus(false);
            }

            //制冷
            if (runMode == SystemDiagramRunmode.制冷)
            {
                // In cooling the outdoor coil is shown as condenser; in heating below it is shown
                // as evaporator, the reverse of the indoor images.
                image.Source = Properties.Resources.condenser_cond.BitmapToBitmapSource();
            }

            //制热
            if (runMode == SystemDiagramRunmode.制热)
            {
                image.Source = Properties.Resources.condenser_Evap.BitmapToBitmapSource();
            }
        }
        /// <summary>
        /// Paints or stops every pipeline driven by the compressor; it is called on compressor
        /// speed changes and on outdoor mode changes.
        /// </summary>
        private void INVRunSttaus(bool status)
        {
            // Flows are painted only when the compressor is running and the cached mode is not
            // off; any other combination takes the stop branch below.
            if (status && oduRunmode != SystemDiagramRunmode.关机)
            {
                if (oduRunmode != SystemDiagramRunmode.关机)
                {
                    // Settings shared by all running modes: pipeline3 lines deep orange, pipeline4
                    // lines blue, and pipeline6 strokes and the capillary image in their on state.
                    // pipeline2_4 and pipeline2_9 get only their colour here; their direction is
                    // set per mode below.
                    pipeline2_4.SetColor = colorHeat_Shallow;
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
                    pipeline4_5.Direction = OrientationEnum.Reverse;
                    pipeline4_10.SetColor = colorCool;
                    pipeline4_10.Direction = OrientationEnum.Forward;
                    pipeline6_1.Stroke = colorHeat_Deep;
                    pipeline6_2.Stroke = colorHeat_Deep;
                    pipeline6_3.Source = Properties.Resources.capillary_on.BitmapToBitmapSource();
                    // Replays the three valve handlers with the current Idu_Exv values so the
                    // indoor pipelines follow the current mode. Because this already runs on the
                    // UI thread, their Dispatcher.Invoke calls run inline before the mode-specific
                    // colours below.
                    V8SysDiagram_s2_IduExv1(Idu_Exv_1);
                    V8SysDiagram_s2_IduExv2(Idu_Exv_2);
                    V8SysDiagram_s2_IduExv3(Idu_Exv_3);
                }
                // Cooling: pipeline1 lines blue, pipeline2_1 and pipeline2_2 deep orange,
                // pipeline2_3 light orange, with pipeline2_4 and pipeline2_9 forward.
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
                    pipeline2_9.Direction = OrientationEnum.Forward;
                }
                // Heating mirrors cooling: blue and orange swap on these lines and every direction
                // set here is the reverse of its cooling value. A running mode other than cooling
                // or heating gets only the shared settings above.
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
                    pipeline2_9.Direction = OrientationEnum.Reverse;
                }
            }
            else
            {
                //管道 外机
                pipeline1_1.Stop();
                // The stop branch also stops every indoor-unit line whatever its valve reading, so
                // a stopped compressor or an off mode clears the flows that the valve handlers
                // painted.
                pipeline1_2.Stop();
                pipeline1_3.Stop();
                pipeline2_1.Stop();
                pipeline2_2.Stop();
                pipeline2_3.Stop();
                pipeline2_4.Stop();
                pipeline2_9.Stop();

                //内机回油阀
                pipeline2_11.Stop();
                pipeline2_13.Stop();
                pipeline2_15.Stop();

                //内机节流阀
                pipeline1_4.Stop();
                pipeline2_10.Stop();
                pipeline1_5.Stop();
                pipeline2_12.Stop();
                pipeline1_6.Stop();
                pipeline2_14.Stop();

                //压机
                pipeline3_1.Stop();
                pipeline3_2.Stop();
                pipeline3_3.Stop();
                pipeline3_4.Stop();

                //SV4
                pipeline4_1.Stop();
                pipeline4_2.Stop();
                pipeline4_3.Stop();
                pipeline4_4.Stop();
                pipeline4_5.Stop();
                pipeline4_10.Stop();

                //SV2
                pipeline6_1.Stroke = colorOff;
                // pipeline6_1 and pipeline6_2 are coloured through Stroke rather than SetColor and
                // Stop, so they are greyed with colorOff, and the capillary is an image switched
                // to its off bitmap.
                pipeline6_2.Stroke = colorOff;
                pipeline6_3.Source = Properties.Resources.capillary_off.BitmapToBitmapSource();
            }
        }
    }
}
