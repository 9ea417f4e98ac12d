/*
 * Keeps the Odu and Ms parts of an animated system diagram in step with incoming data. Each
 * handler takes one value from an event and uses Dispatcher.Invoke to run its changes on the UI
 * thread. There it swaps images and sets pipeline colour, flow direction, visibility or size.
 * Several handlers also read stored state (oduRunmode, Odu_CompressorSpeed1, Sys_Enthalpy), so
 * what they show depends on the most recent mode and compressor values as well as their own
 * argument. The Loaded handler fixes the fan layout and reports every Idu and the Ms section as
 * absent. The Unloaded handler detaches the listed handlers from their events.
 */
using model;
using static model.CommonEnum;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace frontend.Controll.SystemDiagram.HR
{
    /// <summary>
    /// HR_Sys_Compress1.xaml 的交互逻辑
    /// Sys_Set Odu 2号主机;G4 Series 热回收
    /// </summary>
    public partial class HR_Sys_Compress1 : SystemDiagramBaseV8
    {

        /// <summary>
        /// Runs when the control leaves the visual tree. It removes each handler from its event so
        /// the event sources stop calling into this control and keep no reference to it. Each line
        /// pairs an event with exactly one handler, and the order does not matter. A handler added
        /// later must also be removed here, or it keeps firing after unload.
        /// </summary>
        private void HR_Sys_Compress1_Unloaded(object sender, RoutedEventArgs e)
        {
            OduRunEvent -= SysDiagram_OduRun;
            OduFanSpeed1Event -= SysDiagram_OduFanSpeed1;
            OduFanSpeed2Event -= SysDiagram_OduFanSpeed2;
            Odu_CompressorSpeed1Event -= SysDiagram_Odu_CompressorSpeed1;
            OduSv5Event -= SysDiagram_OduSv5;
            OduSv7Event -= SysDiagram_OduSv7;
            // OduSv4Event drives the SV4A handler, not a handler named after the event itself.
            OduSv4Event -= SysDiagram_OduSv4A;
            OduSv4CEvent -= SysDiagram_OduSv4C;
            OduHPSEvent -= SysDiagram_OduHPS;
            OduExvAEvent -= SysDiagram_OduExvA;
            OduExvBEvent -= SysDiagram_OduExvB;

            OduExvCEvent -= SysDiagram_OduExvC;
            OduExvDEvent -= SysDiagram_OduExvD;
            OduExvEEvent -= SysDiagram_OduExvE;

            // Sys_EnthalpyEvent feeds SysDiagram_Sys_Enthalpy, which recomputes the inverter
            // status from stored fields.
            Sys_EnthalpyEvent -= SysDiagram_Sys_Enthalpy;

            //Idu2区域控制面板风机速度
            IduFanSpeed1Event -= SysDiagram_IduFanSpeed1;
            IduFanSpeed2Event -= SysDiagram_IduFanSpeed2;
            IduFanSpeed3Event -= SysDiagram_IduFanSpeed3;
            IduFanSpeed4Event -= SysDiagram_IduFanSpeed4;
            IduFanSpeed5Event -= SysDiagram_IduFanSpeed5;
            IduFanSpeed6Event -= SysDiagram_IduFanSpeed6;
            //Idu3区域控制面板运行模式
            IduRun1Event -= SysDiagram_IduRun1;
            IduRun2Event -= SysDiagram_IduRun2;
            IduRun3Event -= SysDiagram_IduRun3;
            IduRun4Event -= SysDiagram_IduRun4;
            IduRun5Event -= SysDiagram_IduRun5;
            IduRun6Event -= SysDiagram_IduRun6;
            //Idu4电子膨胀阀
            IduExv1Event -= SysDiagram_IduExv1;
            IduExv2Event -= SysDiagram_IduExv2;
            IduExv3Event -= SysDiagram_IduExv3;
            IduExv4Event -= SysDiagram_IduExv4;
            IduExv5Event -= SysDiagram_IduExv5;
            IduExv6Event -= SysDiagram_IduExv6;

            // The IsExist handlers for the six Idu slots are the same ones the Loaded handler
            // calls with false at startup.
            Idu1IsExistEvent -= SysDiagram_Idu1IsExist;
            Idu2IsExistEvent -= SysDiagram_Idu2IsExist;
            Idu3IsExistEvent -= SysDiagram_Idu3IsExist;
            Idu4IsExistEvent -= SysDiagram_Idu4IsExist;
            Idu5IsExistEvent -= SysDiagram_Idu5IsExist;
            Idu6IsExistEvent -= SysDiagram_Idu6IsExist;

            //新增一拖n从机
            MsExv1Event -= SysDiagram_MsExv1;
            MsExv2Event -= SysDiagram_MsExv2;
            MsExv3Event -= SysDiagram_MsExv3;
            MsSvMC1Event -= SysDiagram_MsSvMC1;
            MsExvC1Event -= SysDiagram_MsExvC1;
            MsExvD1Event -= SysDiagram_MsExvD1;
            MsExvC2Event -= SysDiagram_MsExvC2;
            MsExvD2Event -= SysDiagram_MsExvD2;
            MsExvC3Event -= SysDiagram_MsExvC3;
            MsExvD3Event -= SysDiagram_MsExvD3;
            MsExvC4Event -= SysDiagram_MsExvC4;
            MsExvD4Event -= SysDiagram_MsExvD4;
            Ms_F_Exv2Event -= SysDiagram_Ms_F_Exv2;
            Ms_F_ExvC1Event -= SysDiagram_Ms_F_ExvC1;
            Ms_F_ExvD1Event -= SysDiagram_Ms_F_ExvD1;
            Ms_F_ExvC2Event -= SysDiagram_Ms_F_ExvC2;
            Ms_F_ExvD2Event -= SysDiagram_Ms_F_ExvD2;
            Ms_F_IsExistEvent -= SysDiagram_MsIsExist;
            Ms_Merge_1Event -= SysDiagram_Ms_Merge_1;
            Ms_Merge_2Event -= SysDiagram_Ms_Merge_2;
            Ms_Merge_3Event -= SysDiagram_Ms_Merge_3;
            Ms_Merge_4Event -= SysDiagram_Ms_Merge_4;
            Ms_Merge_5Event -= SysDiagram_Ms_Merge_5;
            Ms_Merge_6Event -= SysDiagram_Ms_Merge_6;
        }
        /// <summary>
        /// Shows or hides the second merged branch as one unit: pipeline10 segments, the idu_way2
        /// pieces, and the EEVC_2/EEVD_2 images and labels. It also resizes two shared segments so
        /// the drawing fits either layout. All the changes run in one Invoke call, so the UI thread
        /// applies them together.
        /// </summary>
        private void SysDiagram_Ms_Merge_1(bool obj)
        {
            // Invoke blocks the raising thread until the UI thread has applied every change. WPF
            // elements can only be touched on the thread that owns them.
            this.Dispatcher.Invoke(new Action(() =>
            {

                // true maps to Visible and false to Collapsed. Collapsed removes the element from
                // layout instead of leaving an empty space. pipeline10_12 is not included in this
                // group.
                pipeline10_1.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_2.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_3.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_4.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_5.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_6.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_7.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_8.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_9.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_10.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_11.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_13.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_14.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;

                idu_way2_1.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                idu_way2_2.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                idu_way2_3.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;

                // The EEVC/EEVD image and its value display are toggled as pairs, so a valve never
                // appears without its reading.
                img_ms_EEVC_2.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVC_2.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVD_2.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVD_2.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                // With the branch shown, pipeline10_2 shrinks to 115 and pipeline10_11 to 92. With
                // it hidden they stretch back to 258 and 125 to close the gap the collapsed
                // segments leave.
                if (obj)
                {
                    pipeline10_2.Width = 115;
                    pipeline10_11.Width = 92;
                }
                else
                {
                    pipeline10_2.Width = 258;
                    pipeline10_11.Width = 125;
                }
            }));
        }

        /// <summary>
        /// Same pattern as Merge_1, applied to the pipeline11 segments, the idu_way3 pieces and the
        /// EEVC_3/EEVD_3 pair. It uses the same 115/92 and 258/125 widths.
        /// </summary>
        private void SysDiagram_Ms_Merge_2(bool obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {

                pipeline11_1.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_2.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_3.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_4.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_5.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_6.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_7.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_8.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_9.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_10.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_11.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_13.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_14.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;

                idu_way3_1.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                idu_way3_2.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                idu_way3_3.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;

                img_ms_EEVC_3.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVC_3.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVD_3.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVD_3.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                if (obj)
                {
                    pipeline11_2.Width = 115;
                    pipeline11_11.Width = 92;
                }
                else
                {
                    pipeline11_2.Width = 258;
                    pipeline11_11.Width = 125;
                }
            }));
        }

        /// <summary>
        /// Same pattern as Merge_1, applied to the pipeline12 segments, the idu_way4 pieces and the
        /// EEVC_4/EEVD_4 pair, with the same width switch.
        /// </summary>
        private void SysDiagram_Ms_Merge_3(bool obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {

                pipeline12_1.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_2.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_3.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_4.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_5.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_6.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_7.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_8.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_9.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_10.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_11.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_13.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_14.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;

                idu_way4_1.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                idu_way4_2.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                idu_way4_3.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;

                img_ms_EEVC_4.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVC_4.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVD_4.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVD_4.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                if (obj)
                {
                    pipeline12_2.Width = 115;
                    pipeline12_11.Width = 92;
                }
                else
                {
                    pipeline12_2.Width = 258;
                    pipeline12_11.Width = 125;
                }
            }));
        }

        /// <summary>
        /// Toggles only pipeline12_15 and pipeline12_16. No widths or valve images change here.
        /// </summary>
        private void SysDiagram_Ms_Merge_4(bool obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {

                pipeline12_15.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_16.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// Same pattern as Merge_1, applied to the pipeline15 segments, the idu_way6 pieces and the
        /// EEVC_6/EEVD_6 pair. Merge_5 therefore drives index 6 elements.
        /// </summary>
        private void SysDiagram_Ms_Merge_5(bool obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {

                pipeline15_1.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_2.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_3.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_4.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_5.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_6.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_7.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_8.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_9.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_10.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_11.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_13.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_14.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;

                idu_way6_1.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                idu_way6_2.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                idu_way6_3.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;

                img_ms_EEVC_6.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVC_6.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVD_6.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVD_6.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                if (obj)
                {
                    pipeline15_2.Width = 115;
                    pipeline15_11.Width = 92;
                }
                else
                {
                    pipeline15_2.Width = 258;
                    pipeline15_11.Width = 125;
                }
            }));
        }

        /// <summary>
        /// Toggles only pipeline15_15 and pipeline15_16, the pipeline15 counterpart of Merge_4.
        /// </summary>
        private void SysDiagram_Ms_Merge_6(bool obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {

                pipeline15_15.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_16.Visibility = obj ? Visibility.Visible : Visibility.Collapsed;
            }));
        }
        /// <summary>
        /// Prepares the static layout before any data event arrives. It adjusts the fan area for
        /// single-fan units and marks all Idu slots and the Ms section as absent. Any exception is
        /// logged rather than rethrown, so a layout problem does not stop the control from loading.
        /// </summary>
        private void HR_Sys_Compress1_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // For a single-fan unit the second fan is hidden, not collapsed, so it still takes
                // its space. Fan 1's base and blade move to margin (256, 65), and its info box
                // moves to (205, 73), which centres the single fan in the area.
                if (!oduIsDoubleFan)
                {
                    infoBox_Odu_fan2.Visibility = Visibility.Hidden;
                    img_odu_fan2.Visibility = Visibility.Hidden;
                    img_odu_fan2Base.Visibility = Visibility.Hidden;

                    img_odu_fan1Base.Margin = new Thickness(256, 65, 0, 0);
                    img_odu_fan1.Margin = new Thickness(256, 65, 0, 0);
                    infoBox_Odu_fan1.Margin = new Thickness(205, 73, 0, 0);
                }

                // These calls go straight to the event handlers with false, so the diagram starts
                // with every Idu and the Ms section absent. Later IsExist events can reveal them.
                SysDiagram_Idu1IsExist(false);
                SysDiagram_Idu2IsExist(false);
                SysDiagram_Idu3IsExist(false);
                SysDiagram_Idu4IsExist(false);
                SysDiagram_Idu5IsExist(false);
                SysDiagram_Idu6IsExist(false);
                SysDiagram_MsIsExist(false);

            }
            catch (Exception ex)
            {
                // Errors are only logged. A failure partway through leaves the steps already
                // applied in place and skips the rest.
                log.Error(ex);
            }
        }

        /// <summary>
        /// Refreshes the inverter run status using the stored oduRunmode and Odu_CompressorSpeed1
        /// rather than the event argument. This lets a change in the Sys_Enthalpy state take effect
        /// without waiting for a new mode or speed event.
        /// </summary>
        private void SysDiagram_Sys_Enthalpy(bool obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {

                // In mode 关机 nothing is redrawn, so the shut-down appearance set elsewhere stays
                // as it is.
                if (oduRunmode != SystemDiagramRunmode.关机)
                {
                    // The compressor counts as running only when the stored speed is above zero.
                    // For example, speed 0 passes false and speed 35 passes true.
                    INVRunSttaus(oduRunmode, Odu_CompressorSpeed1 > 0);
                }
            }));
        }


        /// <summary>
        /// Applies a new Odu run mode and then resets the Idu data. ResetIduData runs after
        /// OduRunMode, so it sees the diagram already switched to the new mode.
        /// </summary>
        private void SysDiagram_OduRun(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                OduRunMode(runmode);

                ResetIduData();
            }));

        }

        /// <summary>
        /// Converts the raw fan speed to an animation speed ratio of 0.005 per unit. For example,
        /// 200 gives 1.0 and 100 gives 0.5.
        /// </summary>
        private void SysDiagram_OduFanSpeed1(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double s1 = Convert.ToDouble(0.005 * fanSpeed);
                // storyboardOduFan1 is passed by ref so FanSpeedControl can replace the storyboard
                // it holds. The next speed update then works on that same storyboard.
                FanSpeedControl(ref storyboardOduFan1, img_odu_fan1, Odu_RunMode, s1);
            }));

        }

        /// <summary>
        /// Same conversion as fan 1 (0.005 per unit), driving the second fan's storyboard and
        /// image.
        /// </summary>
        private void SysDiagram_OduFanSpeed2(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double s1 = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan2, img_odu_fan2, Odu_RunMode, s1);
            }));

        }

        /// <summary>
        /// Fills the compressor gauge in proportion to speed at 0.4867 pixels per unit. For
        /// example, speed 100 gives a height of 48.67. The inverter status is then refreshed with
        /// running set to speed &gt; 0.
        /// </summary>
        private void SysDiagram_Odu_CompressorSpeed1(int speed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The argument is used directly. A negative speed would produce a negative height,
                // which WPF rejects.
                odu_compressorBakckground1.Height = 0.4867 * speed;

                INVRunSttaus(oduRunmode, speed > 0);
            }));
        }

        /// <summary>
        /// Shows SV5 as open only when the event says on and the mode is not 关机. In that case both
        /// pipeline3_33 and pipeline3_34 flow forward in colorHeat_Shallow.
        /// </summary>
        private void SysDiagram_OduSv5(bool off_on)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (off_on && oduRunmode != SystemDiagramRunmode.关机)
                {
                    img_odu_SV5.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve2_on);
                    pipeline3_33.SetColor = colorHeat_Shallow;
                    pipeline3_33.Direction = OrientationEnum.Forward;
                    pipeline3_34.SetColor = colorHeat_Shallow;
                    pipeline3_34.Direction = OrientationEnum.Forward;
                }
                else
                {
                    // Any other case shows the valve as off. This includes an "on" event arriving
                    // while in 关机.
                    img_odu_SV5.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve2_off);

                    // pipeline3_33 always stops when SV5 is off. pipeline3_34 stops only in 关机, 制热
                    // or 主制热, so in the cooling modes its current animation is left unchanged.
                    pipeline3_33.Stop();
                    if ((oduRunmode == SystemDiagramRunmode.关机 ||
                        oduRunmode == SystemDiagramRunmode.制热)
                         || oduRunmode == SystemDiagramRunmode.主制热)
                    {
                        pipeline3_34.Stop();
                    }
                }
            }));
        }

        /// <summary>
        /// SV7 on shows the open valve and the capillary_on image and paints the two adjoining
        /// strokes colorHeat_Deep. Off restores the off images and colorOff. The mode is not
        /// checked here.
        /// </summary>
        private void SysDiagram_OduSv7(bool off_on)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (off_on)
                {

                    img_odu_SV7.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve2_on);
                    pipeline6_2.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary_on);
                    pipeline6_1.Stroke = colorHeat_Deep;
                    pipeline6_3.Stroke = colorHeat_Deep;

                }
                else
                {
                    img_odu_SV7.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve2_off);
                    pipeline6_2.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary_off);
                    pipeline6_1.Stroke = colorOff;
                    pipeline6_3.Stroke = colorOff;
                }
            }));
        }

        /// <summary>
        /// SV4A uses the four-port valve images and the capillary2 images. Its on/off rule matches
        /// SV7, with strokes pipeline7_3 and pipeline7_5 set to colorHeat_Deep or colorOff.
        /// </summary>
        private void SysDiagram_OduSv4A(bool off_on)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (off_on)
                {

                    img_odu_SV4A.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve4_on);
                    pipeline7_4.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary2_on);
                    pipeline7_3.Stroke = colorHeat_Deep;
                    pipeline7_5.Stroke = colorHeat_Deep;

                }
                else
                {
                    img_odu_SV4A.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve4_off);
                    pipeline7_4.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary2_off);
                    pipeline7_3.Stroke = colorOff;
                    pipeline7_5.Stroke = colorOff;
                }
            }));

        }

        /// <summary>
        /// SV4C follows the same on/off rule as SV7, using the two-port valve images and strokes
        /// pipeline7_6 and pipeline7_8.
        /// </summary>
        private void SysDiagram_OduSv4C(bool off_on)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (off_on)
                {

                    img_odu_SV4C.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve2_on);
                    pipeline7_7.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary_on);
                    pipeline7_6.Stroke = colorHeat_Deep;
                    pipeline7_8.Stroke = colorHeat_Deep;

                }
                else
                {
                    img_odu_SV4C.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve2_off);
                    pipeline7_7.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.capillary_off);
                    pipeline7_6.Stroke = colorOff;
                    pipeline7_8.Stroke = colorOff;
                }
            }));
        }

        /// <summary>
        /// Picks the HPS image from the bool. false shows HPS_off and true shows HPS_on, with no
        /// other state involved.
        /// </summary>
        private void SysDiagram_OduHPS(bool off_on)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                switch (off_on)
                {
                    case false:
                        img_odu_HPS1.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.HPS_off);
                        break;
                    case true:
                        img_odu_HPS1.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.HPS_on);
                        break;
                }
            }));
        }

        /// <summary>
        /// Animates the pipeline3_14 to pipeline3_17 run for EXV A from the valve value, the stored
        /// mode and the enthalpy flag. The three if blocks are separate checks. Their conditions
        /// cannot overlap, so at most one of them changes the pipelines on a given call.
        /// </summary>
        private void SysDiagram_OduExvA(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // A closed valve (value 0 or less) or mode 关机 stops all four segments. Nothing
                // later repaints them, because both drawing blocks need value > 0 and an active
                // mode.
                if (oduRunmode == SystemDiagramRunmode.关机 || value <= 0)
                {
                    pipeline3_14.Stop();
                    pipeline3_15.Stop();
                    pipeline3_16.Stop();
                    pipeline3_17.Stop();
                }

                // The cooling branch does not check compressor speed, unlike the heating branch
                // below. For example, value 40 in 制冷 with the compressor at 0 still animates the
                // run.
                if ((value > 0) && (oduRunmode == SystemDiagramRunmode.制冷
                    || oduRunmode == SystemDiagramRunmode.主制冷))
                {
                    pipeline3_14.SetColor = colorCool;
                    pipeline3_14.Direction = OrientationEnum.Forward;
                    // 焓差灰色
                    if (Sys_Enthalpy == CommonOpenEnum.ON)
                    {
                        // With Sys_Enthalpy ON, the three downstream segments take the shallow
                        // heat colour while pipeline3_14 stays colorCool. Otherwise the whole run
                        // is colorCool.
                        pipeline3_15.SetColor = colorHeat_Shallow;
                        pipeline3_16.SetColor = colorHeat_Shallow;
                        pipeline3_17.SetColor = colorHeat_Shallow;
                        pipeline3_15.Direction = OrientationEnum.Forward;
                        pipeline3_16.Direction = OrientationEnum.Forward;
                        pipeline3_17.Direction = OrientationEnum.Forward;
                    }
                    // 焓差蓝色
                    else
                    {
                        pipeline3_15.SetColor = colorCool;
                        pipeline3_16.SetColor = colorCool;
                        pipeline3_17.SetColor = colorCool;
                        pipeline3_15.Direction = OrientationEnum.Forward;
                        pipeline3_16.Direction = OrientationEnum.Forward;
                        pipeline3_17.Direction = OrientationEnum.Forward;
                    }
                }

                // Heating draws all four segments in colorHeat_Shallow, but only while
                // Odu_CompressorSpeed1 > 0. For example, value 40 in 制热 with the compressor at 0
                // matches no block, so the segments keep whatever they last showed.
                if ((value > 0) && (oduRunmode == SystemDiagramRunmode.制热
                    || oduRunmode == SystemDiagramRunmode.主制热) && Odu_CompressorSpeed1 > 0)
                {
                    pipeline3_14.SetColor = colorHeat_Shallow;
                    pipeline3_15.SetColor = colorHeat_Shallow;
                    pipeline3_16.SetColor = colorHeat_Shallow;
                    pipeline3_17.SetColor = colorHeat_Shallow;
                    pipeline3_14.Direction = OrientationEnum.Forward;
                    pipeline3_15.Direction = OrientationEnum.Forward;
                    pipeline3_16.Direction = OrientationEnum.Forward;
                    pipeline3_17.Direction = OrientationEnum.Forward;
                }

            }));
        }

        /// <summary>
        /// Drives the pipeline3_27 to pipeline3_31 run and the img_odu_evap_2 picture from the EXV
        /// B value. It uses the same stop, cooling and heating split as EXV A, but both drawing
        /// branches require Odu_CompressorSpeed1 &gt; 0.
        /// </summary>
        private void SysDiagram_OduExvB(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Stopping also resets the exchanger picture to condenser_off, so a closed valve
                // or mode 关机 always shows it idle.
                if (oduRunmode == SystemDiagramRunmode.关机 || value <= 0)
                {
                    pipeline3_27.Stop();
                    pipeline3_28.Stop();
                    pipeline3_29.Stop();
                    pipeline3_30.Stop();
                    pipeline3_31.Stop();
                    img_odu_evap_2.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.condenser_off);
                }

                // Cooling needs value > 0, mode 制冷 or 主制冷, and a running compressor. Value 30 with
                // the compressor at 0 leaves every element unchanged.
                if ((value > 0) && (oduRunmode == SystemDiagramRunmode.制冷
                    || oduRunmode == SystemDiagramRunmode.主制冷) && Odu_CompressorSpeed1 > 0)
                {
                    // In cooling the exchanger shows as condenser_Evap, and the first three
                    // segments flow forward in colorCool.
                    img_odu_evap_2.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.condenser_Evap);

                    pipeline3_27.SetColor = colorCool;
                    pipeline3_28.SetColor = colorCool;
                    pipeline3_29.SetColor = colorCool;
                    pipeline3_27.Direction = OrientationEnum.Forward;
                    pipeline3_28.Direction = OrientationEnum.Forward;
                    pipeline3_29.Direction = OrientationEnum.Forward;

                    // With Sys_Enthalpy ON, the last two segments, pipeline3_30 and pipeline3_31,
                    // turn colorHeat_Shallow instead of colorCool.
                    if (Sys_Enthalpy == CommonOpenEnum.ON)
                    {
                        pipeline3_30.SetColor = colorHeat_Shallow;
                        pipeline3_31.SetColor = colorHeat_Shallow;
                        pipeline3_30.Direction = OrientationEnum.Forward;
                        pipeline3_31.Direction = OrientationEnum.Forward;
                    }
                    else
                    {
                        pipeline3_30.SetColor = colorCool;
                        pipeline3_31.SetColor = colorCool;
                        pipeline3_30.Direction = OrientationEnum.Forward;
                        pipeline3_31.Direction = OrientationEnum.Forward;
                    }
                }

                // Heating uses the same value and compressor checks, switching on 制热 or 主制热
                // instead.
                if ((value > 0) && (oduRunmode == SystemDiagramRunmode.制热
                    || oduRunmode == SystemDiagramRunmode.主制热) && Odu_CompressorSpeed1 > 0)
                {
                    // In heating the exchanger shows as condenser_cond. Sys_Enthalpy is not
                    // consulted in this branch.
                    img_odu_evap_2.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.condenser_cond);

                    // The first two segments are drawn colorHeat_Deep and the rest
                    // colorHeat_Shallow, all flowing forward.
                    pipeline3_27.SetColor = colorHeat_Deep;
                    pipeline3_28.SetColor = colorHeat_Deep;
                    pipeline3_29.SetColor = colorHeat_Shallow;
                    pipeline3_27.Direction = OrientationEnum.Forward;
                    pipeline3_28.Direction = OrientationEnum.Forward;
                    pipeline3_29.Direction = OrientationEnum.Forward;

                    pipeline3_30.SetColor = colorHeat_Shallow;
                    pipeline3_31.SetColor = colorHeat_Shallow;
                    pipeline3_30.Direction = OrientationEnum.Forward;
                    pipeline3_31.Direction = OrientationEnum.Forward;
                }

            }));
        }
    }
}
