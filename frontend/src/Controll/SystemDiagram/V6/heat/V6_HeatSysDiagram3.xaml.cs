/*
 * Animates a refrigerant flow diagram with one outdoor unit, two compressors and up to three
 * indoor units, driven by status events raised by the SystemDiagramBaseV6 base. The constructor
 * subscribes one handler per event. Each handler marshals onto the dispatcher, then swaps valve
 * images, resizes compressor bars, drives fan storyboards or starts and stops pipe segments. Most
 * pipe decisions read the oduRunmode field, which only OduRunMode writes, together with the base's
 * compressor speeds, valve strings and EXV values. INVRunSttaus draws or clears the whole
 * compressor path and replays several handlers so they catch up. Loaded shows every unit and sets
 * InfoBox limits, and Unloaded detaches every handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using frontend.Properties;
using dal;
using model;
using util;
using System.Collections.Generic;
using System.Linq;
namespace frontend.Controll.SystemDiagram.V6.heat
{
    /// <summary>
    /// V6_HeatSysDiagram3.xaml 的交互逻辑
    /// </summary>
    public partial class V6_HeatSysDiagram3 : SystemDiagramBaseV6
    {
        /// <summary>
        /// 室外机工作模式
        /// </summary>
        SystemDiagramRunmode oduRunmode;

        /// <summary>
        /// Each fan image owns one storyboard field. FanSpeedControl takes the field by ref, so it
        /// can store a newly built storyboard there or set the field back to null when the fan
        /// stops, and the next call sees that state.
        /// </summary>
        Storyboard storyboardOduFan1 = null;
        Storyboard storyboardOduFan2 = null;

        /// <summary>
        /// Indoor fan storyboards for units 1, 2 and 3. They are handled like the outdoor pair, but
        /// they receive unscaled speeds and each unit's own run mode.
        /// </summary>
        Storyboard storyboardIduFan1 = null;
        Storyboard storyboardIduFan2 = null;
        Storyboard storyboardIduFan3 = null;

        /// <summary>
        /// Four brushes are built once and reused by every handler: grey for idle static lines,
        /// blue for colorCool, orange for colorHeat_Deep and amber for colorHeat_Shallow. Static
        /// lines take them through Stroke, and animated segments take them through SetColor or
        /// Start.
        /// </summary>
        SolidColorBrush colorOff = new SolidColorBrush(Color.FromRgb(184, 184, 184));
        SolidColorBrush colorCool = new SolidColorBrush(Color.FromRgb(0, 145, 215));
        SolidColorBrush colorHeat_Deep = new SolidColorBrush(Color.FromRgb(255, 106, 0));
        SolidColorBrush colorHeat_Shallow = new SolidColorBrush(Color.FromRgb(255, 196, 0));
        /// <summary>
        /// The data layer singleton is read only in Loaded, where it supplies the parameter limits
        /// copied onto the InfoBox readouts.
        /// </summary>
        SystemParameter_DAL systemParameter_DAL = SystemParameter_DAL.Instance;
        /// <summary>
        /// Each status event of the base gets exactly one handler here, and Unloaded removes the
        /// same list. A handler added to one list must also be added to the other.
        /// </summary>
        public V6_HeatSysDiagram3()
        {
            // InitializeComponent creates the named pipes, images and readouts that every handler
            // touches, so it comes before the subscriptions that lead to them.
            InitializeComponent();
            // With the control as its own data context, bindings in the markup resolve against
            // this control's properties, including the ones it inherits.
            this.DataContext = this;
            // Loaded can fire each time the control enters a visual tree, so every unit is reset
            // to visible and the limits are read again on each load.
            Loaded += V6_HeatSysDiagram3_Loaded;
            Unloaded += V6_HeatSysDiagram3_Unloaded;
            OduRunEvent += V6_HeatSysDiagram3_OduRun;
            OduFanSpeed1Event += V6_HeatSysDiagram3_OduFanSpeed1;
            OduFanSpeed2Event += V6_HeatSysDiagram3_OduFanSpeed2;
            Odu_CompressorSpeed1Event += V6_HeatSysDiagram3_Odu_CompressorSpeed1;
            Odu_CompressorSpeed2Event += V6_HeatSysDiagram3_Odu_CompressorSpeed2;
            OduSv4Event += V6_HeatSysDiagram3_OduSv4;
            OduSv5Event += V6_HeatSysDiagram3_OduSv5;
            OduSv6Event += V6_HeatSysDiagram3_OduSv6;
            OduSv8AEvent += V6_HeatSysDiagram3_OduSv8A;
            OduSv8BEvent += V6_HeatSysDiagram3_OduSv8B;
            OduSv9Event += V6_HeatSysDiagram3_OduSv9;
            OduHPSEvent += V6_HeatSysDiagram3_OduHPS;
            OduExvBEvent += V6_HeatSysDiagram3_OduExvB;
            OduExvCEvent += V6_HeatSysDiagram3_OduExvC;
            IduFanSpeed1Event += V6_HeatSysDiagram3_IduFanSpeed1;
            IduFanSpeed2Event += V6_HeatSysDiagram3_IduFanSpeed2;
            IduFanSpeed3Event += V6_HeatSysDiagram3_IduFanSpeed3;
            IduRun1Event += V6_HeatSysDiagram3_IduRun1;
            IduRun2Event += V6_HeatSysDiagram3_IduRun2;
            IduRun3Event += V6_HeatSysDiagram3_IduRun3;
            IduExv1Event += V6_HeatSysDiagram3_IduExv1;
            IduExv2Event += V6_HeatSysDiagram3_IduExv2;
            IduExv3Event += V6_HeatSysDiagram3_IduExv3;
            Idu1IsExistEvent += V6_HeatSysDiagram3_Idu1IsExist;
            Idu2IsExistEvent += V6_HeatSysDiagram3_Idu2IsExist;
            Idu3IsExistEvent += V6_HeatSysDiagram3_Idu3IsExist;

        }
        /// <summary>
        /// Every indoor unit is shown on load. The IsExist events then collapse the absent ones.
        /// </summary>
        private void V6_HeatSysDiagram3_Loaded(object sender, RoutedEventArgs e)
        {
            // Unit 1's group has fifteen elements: the EXV image and value, the T1, T2 and T2B
            // sensor images and readouts, the unit, fan base and fan images, the title, and its
            // pipe segments 2_10, 2_11 and 1_4.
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
            pipeline2_10.Visibility = Visibility.Visible;
            pipeline2_11.Visibility = Visibility.Visible;
            pipeline1_4.Visibility = Visibility.Visible;


            // Unit 2 repeats the same fifteen elements with the _2 suffix, and its pipes are 2_12,
            // 2_13 and 1_5.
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

            // Unit 3 uses the _3 suffix and the pipes 2_14, 2_15 and 1_6.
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
            // Any exception from the queries or the loop is caught and dropped, so the diagram
            // still loads. Boxes the loop had not reached before the failure keep whatever limits
            // they had.
            try
            {
                // Both lists are fetched once before the loop, so the scan below makes no query
                // per box. The second argument is false in both calls.
                var odu = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU, false);
                var idu = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU, false);
                // Only the direct children of layout are scanned, so an InfoBox placed inside a
                // nested panel gets no limits from this loop.
                foreach (var item in layout.Children)
                {
                    // The exact type comparison skips any subclass of InfoBox, which an is test
                    // would accept.
                    if (item.GetType() == typeof(InfoBox))
                    {
                        InfoBox infoBox = (InfoBox)item;
                        // The box's element name is the matching key for both lists.
                        string fieldsName = infoBox.Name;
                        // Outdoor limits match when the field name contains the box name. Indoor
                        // boxes carry a unit suffix such as "_1", so for them the box name must
                        // contain the field name, and all three units get the same limits.
                        var pEntity = odu.FirstOrDefault(f => f.Fields.Contains(fieldsName));
                        // The indoor list is tried only when no outdoor entry matched, so a name
                        // that fits both lists takes the outdoor limits. Within each list
                        // FirstOrDefault lets the first matching entry win.
                        if (pEntity == null)
                        {
                            pEntity = idu.FirstOrDefault(f => fieldsName.Contains(f.Fields));
                        }
                        if (pEntity != null)
                        {
                            // A box that matches nothing in either list keeps its existing
                            // MaxValue and MinValue.
                            infoBox.MaxValue = pEntity.MaxValue;
                            infoBox.MinValue = pEntity.MinValue;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Handlers are detached on unload so status updates stop reaching a control that is no
        /// longer in the tree.
        /// </summary>
        private void V6_HeatSysDiagram3_Unloaded(object sender, RoutedEventArgs e)
        {
            // The same events are removed in the same order as the constructor added them.
            // Removing a delegate that is not attached does nothing in C#, so running this twice
            // does not throw.
            OduRunEvent -= V6_HeatSysDiagram3_OduRun;
            OduFanSpeed1Event -= V6_HeatSysDiagram3_OduFanSpeed1;
            OduFanSpeed2Event -= V6_HeatSysDiagram3_OduFanSpeed2;
            Odu_CompressorSpeed1Event -= V6_HeatSysDiagram3_Odu_CompressorSpeed1;
            Odu_CompressorSpeed2Event -= V6_HeatSysDiagram3_Odu_CompressorSpeed2;
            OduSv4Event -= V6_HeatSysDiagram3_OduSv4;
            OduSv5Event -= V6_HeatSysDiagram3_OduSv5;
            OduSv6Event -= V6_HeatSysDiagram3_OduSv6;
            OduSv8AEvent -= V6_HeatSysDiagram3_OduSv8A;
            OduSv8BEvent -= V6_HeatSysDiagram3_OduSv8B;
            OduSv9Event -= V6_HeatSysDiagram3_OduSv9;
            OduHPSEvent -= V6_HeatSysDiagram3_OduHPS;
            OduExvBEvent -= V6_HeatSysDiagram3_OduExvB;
            OduExvCEvent -= V6_HeatSysDiagram3_OduExvC;
            IduFanSpeed1Event -= V6_HeatSysDiagram3_IduFanSpeed1;
            IduFanSpeed2Event -= V6_HeatSysDiagram3_IduFanSpeed2;
            IduFanSpeed3Event -= V6_HeatSysDiagram3_IduFanSpeed3;
            IduRun1Event -= V6_HeatSysDiagram3_IduRun1;
            IduRun2Event -= V6_HeatSysDiagram3_IduRun2;
            IduRun3Event -= V6_HeatSysDiagram3_IduRun3;
            IduExv1Event -= V6_HeatSysDiagram3_IduExv1;
            IduExv2Event -= V6_HeatSysDiagram3_IduExv2;
            IduExv3Event -= V6_HeatSysDiagram3_IduExv3;
            Idu1IsExistEvent -= V6_HeatSysDiagram3_Idu1IsExist;
            Idu2IsExistEvent -= V6_HeatSysDiagram3_Idu2IsExist;
            Idu3IsExistEvent -= V6_HeatSysDiagram3_Idu3IsExist;
        }
        private void V6_HeatSysDiagram3_OduRun(SystemDiagramRunmode mode)
        {
            // Status events may be raised off the UI thread. Invoke marshals the work onto the
            // dispatcher and blocks the caller until it is done.
            Dispatcher.Invoke(new Action(() =>
            {
                // img_odu_evap is the outdoor coil image. OduRunMode swaps its picture and also
                // redraws or clears the pipes for the new mode.
                OduRunMode(mode, img_odu_evap);
            }));
        }
        private void V6_HeatSysDiagram3_OduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // The raw fan speed is scaled into a storyboard speed ratio, so 500 becomes 70 and
                // 1000 becomes 140. Convert.ToInt32 rounds half to even, and any speed below 4
                // rounds to 0, which stops the fan.
                int speed = Convert.ToInt32(0.14 * fanSpeed);
                // This passes the base's Odu_RunMode, not the oduRunmode field that OduRunMode
                // writes, so the outdoor fans stop when that property is Off.
                FanSpeedControl(ref storyboardOduFan1, img_odu_fan1, Odu_RunMode, speed);
            }));
        }
        private void V6_HeatSysDiagram3_OduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Same scaling as fan 1: 250 becomes 35, and 5 becomes 1 because 0.7 rounds up.
                int speed = Convert.ToInt32(0.14 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan2, img_odu_fan2, Odu_RunMode, speed);
            }));
        }
        private void V6_HeatSysDiagram3_Odu_CompressorSpeed1(int speed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // The bar height grows linearly with compressor speed: 100 gives 48.67 and 200
                // gives 97.34. Nothing caps it, so very high speeds overflow the background area.
                odu_compressor1Bakckground.Height = 0.4867 * speed;
                // Either compressor reporting a speed redraws the whole refrigerant path from the
                // shared run state. The other compressor's last speed is consulted as well.
                INVRunSttaus(speed > 0 || Odu_CompressorSpeed2 > 0);
            }));
        }
        private void V6_HeatSysDiagram3_Odu_CompressorSpeed2(int speed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Compressor 2 uses the same factor, so speed 0 flattens its bar and 150 gives
                // about 73.
                odu_compressor2Bakckground.Height = 0.4867 * speed;
                // For example, speed 0 here with compressor 1 still at 30 calls INVRunSttaus(true)
                // and keeps the path drawn. Only when both compressors read 0 does the path clear.
                INVRunSttaus(speed > 0 || Odu_CompressorSpeed1 > 0);
            }));
        }
        private void V6_HeatSysDiagram3_OduSv4(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (on)
                {
                    // The open image is set before the run check, so the valve shows open whenever
                    // the flag is on, even with the unit Off.
                    img_odu_SV4.Source = Properties.Resources.Solenoid_valve4_on.BitmapToBitmapSource(); ;
                    // The SV4 lines light up only while the unit runs and a compressor turns. An
                    // open valve with idle compressors shows the open valve image but grey lines.
                    if (oduRunmode != SystemDiagramRunmode.关机 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // These SV4 lines are static shapes set through Stroke and an image
                        // Source, so no direction applies. INVRunSttaus greys them when the path
                        // stops but never lights them, so after a restart they light again only on
                        // a later SV4 event.
                        pipeline5_1.Stroke = colorHeat_Deep;
                        pipeline5_2.Stroke = colorHeat_Deep;
                        pipeline5_4.Stroke = colorHeat_Shallow;
                        pipeline5_3.Source = Properties.Resources.capillary2_on.BitmapToBitmapSource();
                    }
                }
                else
                {
                    // Closing greys all four SV4 elements, whatever the mode or compressor state.
                    img_odu_SV4.Source = Properties.Resources.Solenoid_valve4_off.BitmapToBitmapSource(); ;
                    pipeline5_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
                    pipeline5_1.Stroke = colorOff;
                    pipeline5_2.Stroke = colorOff;
                    pipeline5_4.Stroke = colorOff;
                }
            }));
        }
        private void V6_HeatSysDiagram3_OduSv5(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (on)
                {
                    // SV5 uses the valve1 image pair, which no other valve in this diagram uses.
                    img_odu_SV5.Source = Properties.Resources.Solenoid_valve1_on.BitmapToBitmapSource();
                    // SV5's segment animates only above 17, matching the threshold in the ExvC
                    // handler, which also stops 2_18 whenever SV5 reads "OFF".
                    if (oduRunmode != SystemDiagramRunmode.关机 && Odu_ExvC > 17)
                    {
                        // Only colour and direction are set. With ExvC at 17 or below, or with the
                        // unit Off, 2_18 keeps whatever state it had.
                        pipeline2_18.SetColor = colorHeat_Shallow;
                        pipeline2_18.Direction = OrientationEnum.Forward;
                    }
                }
                else
                {
                    img_odu_SV5.Source = Properties.Resources.Solenoid_valve1_off.BitmapToBitmapSource();
                    // Closing stops only 2_18. The other segments that the ExvC handler started
                    // keep running.
                    pipeline2_18.Stop();
                }
            }));
        }
        private void V6_HeatSysDiagram3_OduSv6(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // SV6 shows as open only while a compressor turns. Its pipes animate only in Cond
                // mode, and any other mode leaves them as they were.
                if (on && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    // SV6 and SV9 share the valve2 image pair.
                    img_odu_SV6.Source = Properties.Resources.Solenoid_valve2_on.BitmapToBitmapSource();
                    if (oduRunmode == SystemDiagramRunmode.制冷)
                    {
                        pipeline2_28.SetColor = colorHeat_Shallow;
                        // In Cond, 2_28 and 2_29 run Reverse and 2_30 runs Forward, all in amber.
                        // INVRunSttaus replays this handler with true when Odu_Sv6 contains "ON",
                        // so the branch is redrawn whenever the path starts.
                        pipeline2_28.Direction = OrientationEnum.Reverse;
                        pipeline2_29.SetColor = colorHeat_Shallow;
                        pipeline2_29.Direction = OrientationEnum.Reverse;
                        pipeline2_30.SetColor = colorHeat_Shallow;
                        pipeline2_30.Direction = OrientationEnum.Forward;
                    }
                }
                else
                {
                    // The else branch also catches an open flag while both compressors read 0. In
                    // that case the valve shows closed and 2_28 to 2_30 stop.
                    img_odu_SV6.Source = Properties.Resources.Solenoid_valve2_off.BitmapToBitmapSource();
                    pipeline2_28.Stop();
                    pipeline2_29.Stop();
                    pipeline2_30.Stop();
                }
            }));
        }
        private void V6_HeatSysDiagram3_OduSv8A(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (on)
                {
                    // SV8A changes only its image. Its pipes 2_22, 2_23 and 2_36 are started and
                    // stopped by the ExvC handler, so opening or closing SV8A redraws nothing
                    // until the next ExvC update.
                    img_odu_SV8A.Source = Properties.Resources.Solenoid_valve3_on.BitmapToBitmapSource();
                }
                else
                {
                    img_odu_SV8A.Source = Properties.Resources.Solenoid_valve3_off.BitmapToBitmapSource();
                }
            }));
        }
        private void V6_HeatSysDiagram3_OduSv8B(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (on)
                {
                    // SV8A and SV8B share the valve3 image pair.
                    img_odu_SV8B.Source = Properties.Resources.Solenoid_valve3_on.BitmapToBitmapSource();
                    // Unlike SV5, this check does not look at the run mode. Closing SV8B stops
                    // its pipes, as the ExvC handler does.
                    if (Odu_ExvC > 17)
                    {
                        // 2_38 gets only a colour here and keeps its last direction. The ExvC
                        // handler is what sets it to Reverse.
                        pipeline2_37.SetColor = colorHeat_Shallow;
                        pipeline2_37.Direction = OrientationEnum.Forward;
                        pipeline2_38.SetColor = colorHeat_Shallow;
                    }
                }
                else
                {
                    // Closing stops 2_37 and 2_38 at once, without waiting for an ExvC update.
                    img_odu_SV8B.Source = Properties.Resources.Solenoid_valve3_off.BitmapToBitmapSource();
                    pipeline2_37.Stop();
                    pipeline2_38.Stop();
                }
            }));
        }
        private void V6_HeatSysDiagram3_OduSv9(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // SV9 also needs a running compressor both to show as open and to animate its
                // bypass segment.
                if (on && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    // Both compressor speeds are read here when the event arrives, so a flag that
                    // comes before the first nonzero speed shows the valve closed. INVRunSttaus
                    // does not replay this handler, so only a later SV9 event changes that.
                    img_odu_SV9.Source = Properties.Resources.Solenoid_valve2_on.BitmapToBitmapSource();
                    pipeline3_10.SetColor = colorHeat_Deep;
                    // INVRunSttaus stops 3_10 with the other bypass segments but never starts it,
                    // so this branch is the only place it runs.
                    pipeline3_10.Direction = OrientationEnum.Reverse;
                }
                else
                {
                    img_odu_SV9.Source = Properties.Resources.Solenoid_valve2_off.BitmapToBitmapSource();
                    pipeline3_10.Stop();
                }
            }));
        }
        private void V6_HeatSysDiagram3_OduHPS(bool on)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // One flag drives both the high- and low-pressure switch images together.
                if (on)
                {
                    // No mode or compressor check applies, so the switch images follow the flag
                    // even while the unit is Off.
                    img_odu_HPS.Source = Properties.Resources.HPS_on.BitmapToBitmapSource();
                    img_odu_LPS.Source = Properties.Resources.LPS_on.BitmapToBitmapSource();
                }
                else
                {
                    img_odu_HPS.Source = Properties.Resources.HPS_off.BitmapToBitmapSource();
                    img_odu_LPS.Source = Properties.Resources.LPS_off.BitmapToBitmapSource();
                }
            }));
        }
        private void V6_HeatSysDiagram3_OduExvB(int value)
        {
            // Same early return as ExvC: updates during Off are dropped, and the pipes are left to
            // the stop branch of INVRunSttaus.
            if (oduRunmode == SystemDiagramRunmode.关机) { return; }
            Dispatcher.Invoke(new Action(() =>
            {
                // A zero or negative opening stops all four branch segments, whatever the mode or
                // compressor state.
                if (value <= 0)
                {
                    pipeline2_24.Stop();
                    pipeline2_25.Stop();
                    pipeline2_26.Stop();
                    pipeline2_27.Stop();
                }
                // With ExvB above 0 but neither compressor running, or a mode other than Cond or
                // Evap, neither block runs and the pipes keep their previous state.
                if (value > 0 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0) && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    // Cond draws the whole branch amber, with 2_24 forward and the rest reversed.
                    // INVRunSttaus sets the same values in its Cond block, so replaying this
                    // handler from there gives a consistent picture.
                    pipeline2_24.SetColor = colorHeat_Shallow;
                    pipeline2_24.Direction = OrientationEnum.Forward;
                    pipeline2_25.SetColor = colorHeat_Shallow;
                    pipeline2_25.Direction = OrientationEnum.Reverse;
                    pipeline2_26.SetColor = colorHeat_Shallow;
                    pipeline2_26.Direction = OrientationEnum.Reverse;
                    pipeline2_27.SetColor = colorHeat_Shallow;
                    pipeline2_27.Direction = OrientationEnum.Reverse;
                }
                if (value > 0 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0) && oduRunmode == SystemDiagramRunmode.制热)
                {
                    // Evap turns 2_24 and 2_25 blue and flips every direction used in Cond. 2_26
                    // and 2_27 stay amber.
                    pipeline2_24.SetColor = colorCool;
                    pipeline2_24.Direction = OrientationEnum.Reverse;
                    pipeline2_25.SetColor = colorCool;
                    pipeline2_25.Direction = OrientationEnum.Forward;
                    pipeline2_26.SetColor = colorHeat_Shallow;
                    pipeline2_26.Direction = OrientationEnum.Forward;
                    pipeline2_27.SetColor = colorHeat_Shallow;
                    pipeline2_27.Direction = OrientationEnum.Forward;
                }
            }));
        }
        private void V6_HeatSysDiagram3_OduExvC(int value)
        {
            // This returns before dispatching, so while the outdoor unit is off an ExvC update
            // changes nothing on screen. INVRunSttaus stops these pipes itself when the unit goes
            // off.
            if (oduRunmode == SystemDiagramRunmode.关机) { return; }
            Dispatcher.Invoke(new Action(() =>
            {
                // Stopping every segment first and then restarting them all above 17 lets the
                // later per-valve checks below decide the final state. Those checks must stay
                // after the start block, or a closed valve's segments would keep animating.
                if (value <= 17 || (value > 17 && Odu_Sv5.Equals("OFF") && Odu_Sv8A.Equals("OFF") && Odu_Sv8B.Equals("OFF")))
                {
                    pipeline2_16.Stop();
                    pipeline2_17.Stop();
                    pipeline2_18.Stop();
                    pipeline2_19.Stop();
                    pipeline2_20.Stop();
                    pipeline2_21.Stop();
                    pipeline2_22.Stop();
                    pipeline2_23.Stop();
                    pipeline2_36.Stop();
                    pipeline2_37.Stop();
                    pipeline2_38.Stop();
                }
                if (value > 17)
                {
                    // Above 17 every segment is amber. 2_20, 2_23 and 2_38 run Reverse and the
                    // rest run Forward.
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
                    pipeline2_36.SetColor = colorHeat_Shallow;
                    pipeline2_36.Direction = OrientationEnum.Forward;
                    pipeline2_37.SetColor = colorHeat_Shallow;
                    pipeline2_37.Direction = OrientationEnum.Forward;
                    pipeline2_38.SetColor = colorHeat_Shallow;
                    pipeline2_38.Direction = OrientationEnum.Reverse;
                }
                // Each closed valve stops only the segments that belong to it. So with SV8A off
                // and SV8B on, 2_37 and 2_38 keep running while 2_22, 2_23 and 2_36 stop.
                if (value > 17 && Odu_Sv5.Equals("OFF"))
                {
                    // This matches the SV5 handler, which likewise stops only 2_18 when the valve
                    // closes.
                    pipeline2_18.Stop();
                }
                if (value > 17 && Odu_Sv8A.Equals("OFF"))
                {
                    pipeline2_22.Stop();
                    pipeline2_23.Stop();
                    pipeline2_36.Stop();
                }
                if (value > 17 && Odu_Sv8B.Equals("OFF"))
                {
                    pipeline2_37.Stop();
                    pipeline2_38.Stop();
                }
                // Segments 2_20 and 2_21 are shared by both SV8 branches, so they stop only when
                // both valves report "OFF".
                if (value > 17 && Odu_Sv8A.Equals("OFF") && Odu_Sv8B.Equals("OFF"))
                {
                    pipeline2_20.Stop();
                    pipeline2_21.Stop();
                }
            }));
        }
        private void V6_HeatSysDiagram3_IduFanSpeed1(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Indoor speeds go to FanSpeedControl unscaled, so a reported 3 becomes a speed
                // ratio of 3. Each unit passes its own Idu_RunMode_n, so one unit being Off stops
                // only that unit's fan.
                FanSpeedControl(ref storyboardIduFan1, img_idu_fan1, Idu_RunMode_1, fanSpeed);
            }));
        }
        private void V6_HeatSysDiagram3_IduFanSpeed2(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Unit 2 makes the same call with its own storyboard field, fan image and run
                // mode.
                FanSpeedControl(ref storyboardIduFan2, img_idu_fan2, Idu_RunMode_2, fanSpeed);
            }));
        }
        private void V6_HeatSysDiagram3_IduFanSpeed3(int fanSpeed)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                FanSpeedControl(ref storyboardIduFan3, img_idu_fan3, Idu_RunMode_3, fanSpeed);
            }));
        }
        private void V6_HeatSysDiagram3_IduRun1(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Only the unit image changes here. This unit's pipes follow its EXV value and the
                // outdoor mode instead.
                IduRunMode(mode, img_idu1);
            }));
        }
        private void V6_HeatSysDiagram3_IduRun2(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                IduRunMode(mode, img_idu2);
            }));
        }
        private void V6_HeatSysDiagram3_IduRun3(SystemDiagramRunmode mode)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                IduRunMode(mode, img_idu3);
            }));
            
        }
        private void V6_HeatSysDiagram3_IduExv1(double value)
        {
            // These indoor handlers make no compressor check. The EXV value and the oduRunmode
            // field alone decide the branch, and INVRunSttaus(false) stops it along with every
            // other pipe.
            Dispatcher.Invoke(new Action(() =>
            {
                // A value of zero or Off mode stops this unit's branch. A negative value matches
                // neither block, so the pipes keep their last state.
                if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline1_4.Stop();
                    pipeline2_10.Stop();
                    pipeline2_11.Stop();
                }
                // In Cond the liquid line is drawn cool and flows forward. Evap reverses every
                // segment and draws the pipe in heat colours.
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
                {
                    // Cond: 1_4 runs forward in blue, 2_10 runs reversed in amber and 2_11 runs
                    // reversed in blue.
                    pipeline1_4.SetColor = colorCool;
                    pipeline1_4.Direction = OrientationEnum.Forward;
                    pipeline2_10.SetColor = colorHeat_Shallow;
                    pipeline2_10.Direction = OrientationEnum.Reverse;
                    pipeline2_11.SetColor = colorCool;
                    pipeline2_11.Direction = OrientationEnum.Reverse;
                }
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
                {
                    // Evap: 1_4 runs reversed in deep orange, and 2_10 and 2_11 run forward in
                    // amber.
                    pipeline1_4.SetColor = colorHeat_Deep;
                    pipeline1_4.Direction = OrientationEnum.Reverse;
                    pipeline2_10.SetColor = colorHeat_Shallow;
                    pipeline2_10.Direction = OrientationEnum.Forward;
                    pipeline2_11.SetColor = colorHeat_Shallow;
                    pipeline2_11.Direction = OrientationEnum.Forward;
                }
            }));
        }
        private void V6_HeatSysDiagram3_IduExv2(double value)
        {
            // Unit 2 follows the same rules on 1_5, 2_12 and 2_13.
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
            }));
        }
        private void V6_HeatSysDiagram3_IduExv3(double value)
        {
            // Unit 3 follows the same rules on 1_6, 2_14 and 2_15.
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
            }));
        }
        /// <summary>
        /// Visibility changes are marshalled to the UI thread before this unit's elements are
        /// toggled.
        /// </summary>
        private void V6_HeatSysDiagram3_Idu1IsExist(bool exist)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Idu1IsExist(exist);
            }));
        }
        /// <summary>
        /// This covers the same elements Loaded makes visible. Keep both lists in step when adding
        /// elements to a unit.
        /// </summary>
        private void Idu1IsExist(bool e)
        {
            // Collapsed removes each element from layout as well as from view, so an absent unit
            // takes up no space.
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
        private void V6_HeatSysDiagram3_Idu2IsExist(bool exist)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Idu2IsExist(exist);
            }));
        }
        private void Idu2IsExist(bool e)
        {
            // These are unit 2's fifteen elements, matching its group in Loaded.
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
        private void V6_HeatSysDiagram3_Idu3IsExist(bool exist)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Idu3IsExist(exist);
            }));
        }
        private void Idu3IsExist(bool e)
        {
            // These are unit 3's fifteen elements, matching its group in Loaded.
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
        /// <summary>
        /// Off mode or zero speed removes the animation and clears the field, so the next nonzero
        /// speed builds a fresh storyboard. Otherwise a running storyboard only has its speed ratio
        /// changed.
        /// </summary>
        private void FanSpeedControl(ref Storyboard storyboard, Image img, SystemDiagramRunmode runMode, int speed)
        {
            // The mode counts even with a nonzero speed: a fan still reporting 70 while its mode
            // is Off is stopped. If no storyboard exists yet, nothing happens.
            if (runMode == SystemDiagramRunmode.关机 || speed == 0)
            {
                if (storyboard != null)
                {
                    // Remove is given the same image that Begin used, and that is how the
                    // controllable storyboard is found on the element.
                    storyboard.Remove(img);
                    storyboard = null;
                }
            }
            else if (storyboard.IsEmpty())
            {
                // The new instance is stored in the caller's field through ref and handed to
                // StoryByOrient with the image and the speed, so later calls can retune or remove
                // it.
                storyboard = new Storyboard();
                StoryByOrient(storyboard, img, 0, speed);
            }
            else
            {
                // Begin is called with isControllable true so the same storyboard can be removed
                // later through Remove.
                storyboard.SpeedRatio = speed;
                storyboard.Begin(img, true);
            }
        }
        /// <summary>
        /// The indoor picture is drawn opposite to the outdoor mode: when the outdoor unit
        /// condenses (Cond) the indoor coil evaporates, and the reverse. Any mode not listed leaves
        /// the image unchanged.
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
            }
        }
        private void OduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            // The mode must be stored before INVRunSttaus runs, because that method and every
            // valve handler it calls read oduRunmode rather than the argument.
            oduRunmode = runMode;
            if (runMode != SystemDiagramRunmode.关机)
            {
                // Every mode other than Off shows the four-way valve as on, including any mode
                // that has no coil image case below.
                img_odu_ESC.Source = Properties.Resources.four_way_valve_on.BitmapToBitmapSource();
                // Switching out of Off while a compressor already runs rebuilds the pipe animation
                // at once, without waiting for the next speed update.
                INVRunSttaus(Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0);
            }
            // Off resets the condenser and four-way valve images and stops every pipe through
            // INVRunSttaus(false).
            if (runMode == SystemDiagramRunmode.关机)
            {
                // The image argument here is img_odu_evap, passed in from the run handler.
                image.Source = Properties.Resources.condenser_off.BitmapToBitmapSource();
                img_odu_ESC.Source = Properties.Resources.four_way_valve_off.BitmapToBitmapSource();
                INVRunSttaus(false);
            }
            if (runMode == SystemDiagramRunmode.制冷)
            {
                // Cond shows the condensing coil and Evap the evaporating one. Any other running
                // mode keeps the previous coil picture.
                image.Source = Properties.Resources.condenser_cond.BitmapToBitmapSource();
            }
            if (runMode == SystemDiagramRunmode.制热)
            {
                image.Source = Properties.Resources.condenser_Evap.BitmapToBitmapSource();
            }
        }
        /// <summary>
        /// Draws or clears every compressor-driven pipe. It runs only when status is true and the
        /// unit is not Off; otherwise it falls through to stop everything.
        /// </summary>
        private void INVRunSttaus(bool status)
        {
            if (status && oduRunmode != SystemDiagramRunmode.关机)
            {
                //INV与ODU主管的管道是否有液体流动
                #region INV与ODU主管

                if (oduRunmode != SystemDiagramRunmode.关机)
                {
                    // 2_4 to 2_9, 2_26, 2_27 and 2_32 to 2_35 get only a colour here. Each mode
                    // block below gives them their direction.
                    pipeline2_4.SetColor = colorHeat_Shallow;//暖气常开通路
                    pipeline2_5.SetColor = colorHeat_Shallow;
                    pipeline2_6.SetColor = colorHeat_Shallow;
                    pipeline2_7.SetColor = colorHeat_Shallow;
                    pipeline2_8.SetColor = colorHeat_Shallow;
                    pipeline2_9.SetColor = colorHeat_Shallow;
                    pipeline2_26.SetColor = colorHeat_Shallow;
                    pipeline2_27.SetColor = colorHeat_Shallow;
                    pipeline2_32.SetColor = colorHeat_Shallow;
                    pipeline2_33.SetColor = colorHeat_Shallow;
                    pipeline2_34.SetColor = colorHeat_Shallow;
                    pipeline2_35.SetColor = colorHeat_Shallow;

                    // Bypass segments 3_1 to 3_9 are deep orange with the same directions in every
                    // running mode. 3_10 is left to the SV9 handler.
                    pipeline3_1.SetColor = colorHeat_Deep;//INV旁通管道
                    pipeline3_1.Direction = OrientationEnum.Forward;
                    pipeline3_2.SetColor = colorHeat_Deep;
                    pipeline3_2.Direction = OrientationEnum.Forward;
                    pipeline3_3.SetColor = colorHeat_Deep;
                    pipeline3_3.Direction = OrientationEnum.Reverse;
                    pipeline3_4.SetColor = colorHeat_Deep;
                    pipeline3_4.Direction = OrientationEnum.Forward;
                    pipeline3_5.SetColor = colorHeat_Deep;
                    pipeline3_5.Direction = OrientationEnum.Forward;
                    pipeline3_6.SetColor = colorHeat_Deep;
                    pipeline3_6.Direction = OrientationEnum.Forward;
                    pipeline3_7.SetColor = colorHeat_Deep;
                    pipeline3_7.Direction = OrientationEnum.Forward;
                    pipeline3_8.SetColor = colorHeat_Deep;
                    pipeline3_8.Direction = OrientationEnum.Reverse;
                    pipeline3_9.SetColor = colorHeat_Deep;
                    pipeline3_9.Direction = OrientationEnum.Forward;

                    // Suction segments 4_1 to 4_13 are blue, with fixed directions that do not
                    // depend on the mode.
                    pipeline4_1.SetColor = colorCool;//INV吸气管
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
                    pipeline4_11.SetColor = colorCool;
                    pipeline4_11.Direction = OrientationEnum.Forward;
                    pipeline4_12.SetColor = colorCool;
                    pipeline4_12.Direction = OrientationEnum.Forward;
                    pipeline4_13.SetColor = colorCool;
                    pipeline4_13.Direction = OrientationEnum.Reverse;

                    //IDU连接管与管2-No
                    pipeline6_1.Stroke = colorHeat_Deep;
                    // The 6_x lines light whenever the path runs, while the 5_x lines also need
                    // SV4 to be open.
                    pipeline6_2.Stroke = colorHeat_Deep;
                    pipeline6_4.Stroke = colorHeat_Shallow;
                    pipeline6_3.Source = Properties.Resources.capillary2_on.BitmapToBitmapSource();
                    // The indoor EXV, SV6 and ExvB handlers are replayed with their last values.
                    // Their own updates may have arrived while the compressor was idle and drawn
                    // nothing, so this brings those branches up to date.
                    V6_HeatSysDiagram3_IduExv1(Idu_Exv_1);
                    // This code runs on the UI thread, where each replayed handler's
                    // Dispatcher.Invoke runs its body at once, before the next line starts.
                    V6_HeatSysDiagram3_IduExv2(Idu_Exv_2);
                    V6_HeatSysDiagram3_IduExv3(Idu_Exv_3);
                    //GPS状态
                    V6_HeatSysDiagram3_OduSv6(
               !Odu_Sv6.IsEmpty() && Odu_Sv6.Contains("ON"));
                    //中间换热器管
                    V6_HeatSysDiagram3_OduExvB(Odu_ExvB);
                }


                //制冷模式
                if (oduRunmode == SystemDiagramRunmode.制冷)
                {
                    //连接管1
                    pipeline1_1.SetColor = colorCool;
                    pipeline1_1.Direction = OrientationEnum.Reverse;
                    pipeline1_2.SetColor = colorCool;
                    pipeline1_2.Direction = OrientationEnum.Forward;
                    pipeline1_3.SetColor = colorCool;
                    pipeline1_3.Direction = OrientationEnum.Forward;
                    //主回路：INV-->室外机-->IDU(制冷模式)
                    pipeline2_1.SetColor = colorHeat_Deep;
                    // Cond: 2_1 and 2_2 are deep orange and 2_3 is amber. 2_1 runs forward and the
                    // other two run reversed.
                    pipeline2_1.Direction = OrientationEnum.Forward;
                    pipeline2_2.SetColor = colorHeat_Deep;
                    pipeline2_2.Direction = OrientationEnum.Reverse;
                    pipeline2_3.SetColor = colorHeat_Shallow;
                    pipeline2_3.Direction = OrientationEnum.Reverse;
                    // Segments 2_4 to 2_9 got their colour in the common block above, so only the
                    // direction is set per mode. Adding a mode without directions here would leave
                    // them at their last direction.
                    pipeline2_4.Direction = OrientationEnum.Reverse;
                    pipeline2_5.Direction = OrientationEnum.Reverse;
                    pipeline2_6.Direction = OrientationEnum.Reverse;
                    pipeline2_7.Direction = OrientationEnum.Forward;
                    pipeline2_8.Direction = OrientationEnum.Reverse;
                    pipeline2_9.Direction = OrientationEnum.Reverse;

                    //分流器到amv6，ODU主管到管线1-1
                    pipeline2_24.SetColor = colorHeat_Shallow;
                    // These lines run after the ExvB replay above, so in Cond 2_24 and 2_25 always
                    // end with these colours and directions, whatever that replay drew.
                    pipeline2_24.Direction = OrientationEnum.Forward;
                    pipeline2_25.SetColor = colorHeat_Shallow;
                    pipeline2_25.Direction = OrientationEnum.Reverse;
                    pipeline2_26.Direction = OrientationEnum.Reverse;
                    pipeline2_27.Direction = OrientationEnum.Reverse;
                    //底部环路主管是否有液体流动
                    pipeline2_31.SetColor = colorHeat_Shallow;
                    // 2_31 gets its colour here because the common block leaves it out.
                    pipeline2_31.Direction = OrientationEnum.Reverse;
                    pipeline2_32.Direction = OrientationEnum.Reverse;
                    pipeline2_33.Direction = OrientationEnum.Forward;
                    pipeline2_34.Direction = OrientationEnum.Reverse;
                    pipeline2_35.Direction = OrientationEnum.Reverse;

                    // The bend segment uses Start instead of the SetColor and Direction pair, with
                    // the opposite direction in Evap.
                    pipeline2_39.Start(colorHeat_Shallow, OrientationEnum.Reverse);

                }

                //制热模式
                if (oduRunmode == SystemDiagramRunmode.制热)
                {
                    //连接管1
                    pipeline1_1.SetColor = colorHeat_Deep;
                    // Every direction in this block is the opposite of its Cond counterpart.
                    // Colours swap between blue and the heat shades, while 2_39 stays amber in
                    // both modes.
                    pipeline1_1.Direction = OrientationEnum.Forward;
                    pipeline1_2.SetColor = colorHeat_Deep;
                    pipeline1_2.Direction = OrientationEnum.Reverse;
                    pipeline1_3.SetColor = colorHeat_Deep;
                    pipeline1_3.Direction = OrientationEnum.Reverse;
                    //主回路：INV-->室外机-->IDU(制热模式)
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
                    //分流器到amv6，ODU主管到管线1-1
                    pipeline2_24.SetColor = colorCool;
                    // As in Cond, these lines come after the ExvB replay and decide the final
                    // state of 2_24 and 2_25.
                    pipeline2_24.Direction = OrientationEnum.Reverse;
                    pipeline2_25.SetColor = colorCool;
                    pipeline2_25.Direction = OrientationEnum.Forward;
                    pipeline2_26.Direction = OrientationEnum.Forward;
                    pipeline2_27.Direction = OrientationEnum.Forward;
                    //底部环路主管是否有液体流动
                    pipeline2_31.SetColor = colorCool;
                    pipeline2_31.Direction = OrientationEnum.Forward;
                    pipeline2_32.Direction = OrientationEnum.Forward;
                    pipeline2_33.Direction = OrientationEnum.Reverse;
                    pipeline2_34.Direction = OrientationEnum.Forward;
                    pipeline2_35.Direction = OrientationEnum.Forward;

                    pipeline2_39.Start(colorHeat_Shallow, OrientationEnum.Forward);
                }
                #endregion
            }
            else
            {
                #region 室外机的各个管

                #endregion
                // This list also stops indoor branches 2_10 to 2_15 and 1_4 to 1_6, so stale flow
                // never stays on a unit once the compressors stop.
                pipeline1_1.Stop();
                //连接管1
                pipeline1_2.Stop();
                pipeline1_3.Stop();
                //主回路：INV-->室外机-->IDU(制热模式)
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
                // 2_16 to 2_23 and 2_36 to 2_38 belong to ExvC. They stop here even though the
                // ExvC handler returns early while the unit is Off.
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
                // 2_28 to 2_30 belong to SV6. They stop here while the SV6 valve image keeps its
                // last picture.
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
                pipeline2_39.Stop();
                pipeline1_4.Stop();
                pipeline2_10.Stop();

                pipeline1_5.Stop();
                pipeline2_12.Stop();

                pipeline1_6.Stop();
                pipeline2_14.Stop();

                // The bypass group 3_1 to 3_10 stops together, and the SV9 valve image keeps
                // whatever picture it last had.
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

                //IDU连接管与管2-No
                pipeline5_1.Stroke = colorOff;
                // The 5_x lines are static, so greying the strokes and swapping in the off
                // capillary image is how they stop. Closing SV4 performs the same reset.
                pipeline5_2.Stroke = colorOff;
                pipeline5_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
                pipeline5_4.Stroke = colorOff;
                //IDU连接管与管2-No
                pipeline6_1.Stroke = colorOff;
                // The 6_x lines are reset the same way, which undoes the running block. Neither
                // branch of this method touches the fans or the compressor bars.
                pipeline6_2.Stroke = colorOff;
                pipeline6_4.Stroke = colorOff;
                pipeline6_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
            }

        }
    }
}
