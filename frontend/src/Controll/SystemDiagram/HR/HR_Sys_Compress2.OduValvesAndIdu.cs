/*
 * Repaints the outdoor-unit valves, the expansion-valve pipe runs and six indoor units of the
 * system diagram from incoming values. Each method moves its work onto the control's UI thread
 * through Dispatcher.Invoke. It then sets images, stroke brushes, or the colour, direction or Stop
 * state of pipeline controls. The decisions read shared fields: oduRunmode, the two compressor
 * speeds, Sys_Enthalpy, DefrostingState, and the per-unit iduRunmode_N and Ms_Merge_N flags.
 * SysDiagram_IduRunN writes iduRunmode_N, which SysDiagram_IduExvN reads, so the run-mode call
 * must come first for the pipes to match a new mode; adjacent indoor units share some pipe
 * segments, so the later call decides their look.
 */
using model;
using static model.CommonEnum;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace frontend.Controll.SystemDiagram.HR
{
    /// <summary>
    /// HR_Sys_Compress2.xaml 的交互逻辑
    /// </summary>
    public partial class HR_Sys_Compress2 : SystemDiagramBaseV8
    {
        /// <summary>
        /// Shows the valve as on only when off_on is true and at least one compressor speed is
        /// above zero. In that case pipeline2_13 runs Forward and pipeline2_14 runs Reverse, both
        /// in colorCool. For example, off_on true with both speeds at 0 takes the else branch: the
        /// valve is drawn off and both pipes are stopped.
        /// </summary>
        private void SysDiagram_OduSv3(bool off_on)
        {
            // Dispatcher.Invoke runs the lambda synchronously on the dispatcher's thread, so a
            // caller on a worker thread blocks until the controls have been updated.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if(off_on && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    img_odu_SV3.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve4_on);
                    pipeline2_13.Direction = OrientationEnum.Forward;
                    pipeline2_13.SetColor = colorCool;
                    pipeline2_14.Direction = OrientationEnum.Reverse;
                    pipeline2_14.SetColor = colorCool;
                }
                else
                {
                    img_odu_SV3.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve4_off);
                    pipeline2_13.Stop();
                    pipeline2_14.Stop();
                }
            }));
        }
        /// <summary>
        /// Unlike SV3, this method ignores compressor speeds. off_on alone picks the valve image,
        /// the capillary image shown on pipeline7_4, and the stroke brush of pipeline7_5:
        /// colorHeat_Deep when on, colorOff when off.
        /// </summary>
        private void SysDiagram_OduSv4A(bool off_on)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (off_on)
                {
                    img_odu_SV4A.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve4_on);
                    // pipeline7_4 is an image element changed through Source, while pipeline7_5 is
                    // changed through its Stroke brush.
                    pipeline7_4.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary2_on);
                    pipeline7_5.Stroke = colorHeat_Deep;
                }
                else
                {
                    img_odu_SV4A.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve4_off);
                    pipeline7_4.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary2_off);
                    pipeline7_5.Stroke = colorOff;
                }
            }));
        }

        /// <summary>
        /// Same on/off pattern as SV4A, applied to img_odu_SV4B, the capillary image on
        /// pipeline7_10 and the stroke of pipeline7_11.
        /// </summary>
        private void SysDiagram_OduSv4B(bool off_on)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (off_on)
                {
                    img_odu_SV4B.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve4_on);
                    pipeline7_10.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary2_on);
                    pipeline7_11.Stroke = colorHeat_Deep;
                }
                else
                {
                    img_odu_SV4B.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve4_off);
                    pipeline7_10.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary2_off);
                    pipeline7_11.Stroke = colorOff;
                }
            }));
        }

        /// <summary>
        /// Uses the Solenoid_valve2 and capillary resources rather than the valve4/capillary2 ones.
        /// Its on/off stroke goes to two pipes, pipeline7_6 and pipeline7_8.
        /// </summary>
        private void SysDiagram_OduSv4C(bool off_on)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (off_on)
                {
                    img_odu_SV4C.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_on);
                    pipeline7_7.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_on);
                    pipeline7_6.Stroke = colorHeat_Deep;
                    pipeline7_8.Stroke = colorHeat_Deep;
                }
                else
                {
                    img_odu_SV4C.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_off);
                    pipeline7_7.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_off);
                    pipeline7_6.Stroke = colorOff;
                    pipeline7_8.Stroke = colorOff;
                }
            }));
        }

        /// <summary>
        /// Only swaps the img_odu_HPS1 image between HPS_on and HPS_off; no pipes are affected.
        /// </summary>
        private void SysDiagram_OduHPS(bool off_on)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (off_on)
                {
                    img_odu_HPS1.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.HPS_on);
                }
                else
                {
                    img_odu_HPS1.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.HPS_off);
                }
            }));
        }

        /// <summary>
        /// The three checks below are separate ifs, not else-if, so a later block can overwrite
        /// what an earlier one set. The stop check fires on 关机, on value ≤ 0, or when both
        /// compressors are at or below zero. The cooling block needs only value &gt; 0 and 制冷 or
        /// 主制冷, with no compressor test. So with value 50 in 制冷 and both speeds at 0, the four
        /// pipes are first stopped and then given colour and direction again.
        /// </summary>
        private void SysDiagram_OduExvA(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                //停机
                if (oduRunmode == SystemDiagramRunmode.关机 || value <= 0 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                {
                    // Stop case: all four pipes of this run, pipeline3_14 to pipeline3_17, are
                    // stopped together.
                    pipeline3_14.Stop();
                    pipeline3_15.Stop();
                    pipeline3_16.Stop();
                    pipeline3_17.Stop();
                }
                //制冷
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.主制冷))
                {
                    // pipeline3_14 is cool and Reverse in every cooling case. pipeline3_15 to
                    // pipeline3_17 get the same directions in both Sys_Enthalpy branches and
                    // differ only in colour.
                    pipeline3_14.SetColor = colorCool;
                    pipeline3_14.Direction = OrientationEnum.Reverse;
                    // With Sys_Enthalpy ON, the three downstream pipes are painted
                    // colorHeat_Shallow instead of colorCool.
                    if (Sys_Enthalpy == CommonOpenEnum.ON)
                    {
                        pipeline3_15.SetColor = colorHeat_Shallow;
                        pipeline3_16.SetColor = colorHeat_Shallow;
                        pipeline3_17.SetColor = colorHeat_Shallow;
                        pipeline3_15.Direction = OrientationEnum.Reverse;
                        pipeline3_16.Direction = OrientationEnum.Reverse;
                        pipeline3_17.Direction = OrientationEnum.Forward;
                    }
                    else
                    {
                        pipeline3_15.SetColor = colorCool;
                        pipeline3_16.SetColor = colorCool;
                        pipeline3_17.SetColor = colorCool;
                        pipeline3_15.Direction = OrientationEnum.Reverse;
                        pipeline3_16.Direction = OrientationEnum.Reverse;
                        pipeline3_17.Direction = OrientationEnum.Forward;
                    }
                }
                //制热
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制热 || oduRunmode == SystemDiagramRunmode.主制热) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    // Heating requires value > 0, 制热 or 主制热, and a running compressor. It sets
                    // pipeline3_14 to pipeline3_16 Forward and pipeline3_17 Reverse, exactly
                    // opposite to the cooling directions, all in colorHeat_Shallow.
                    pipeline3_14.SetColor = colorHeat_Shallow;
                    pipeline3_15.SetColor = colorHeat_Shallow;
                    pipeline3_16.SetColor = colorHeat_Shallow;
                    pipeline3_17.SetColor = colorHeat_Shallow;
                    pipeline3_14.Direction = OrientationEnum.Forward;
                    pipeline3_15.Direction = OrientationEnum.Forward;
                    pipeline3_16.Direction = OrientationEnum.Forward;
                    pipeline3_17.Direction = OrientationEnum.Reverse;
                }
            }));
        }

        /// <summary>
        /// Also switches the img_odu_evap_2 image: condenser_off when stopped, condenser_Evap in
        /// cooling, condenser_cond in heating. The stop check has no compressor test, while both
        /// active blocks require a compressor above zero. So with value &gt; 0 in 制冷 and both
        /// speeds at 0, no block runs and the pipes and image keep their previous state.
        /// </summary>
        private void SysDiagram_OduExvB(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                //停机
                if (oduRunmode == SystemDiagramRunmode.关机 || value <= 0)
                {
                    // Stop case stops all five pipes of this run and resets the heat-exchanger
                    // image to condenser_off.
                    pipeline3_27.Stop();
                    pipeline3_28.Stop();
                    pipeline3_29.Stop();
                    pipeline3_30.Stop();
                    pipeline3_31.Stop();
                    img_odu_evap_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.condenser_off);
                }
                //制冷
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.主制冷) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    img_odu_evap_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.condenser_Evap);
                    // In cooling, pipeline3_27 runs Forward and pipeline3_28/3_29 run Reverse in
                    // colorCool. pipeline3_30 and pipeline3_31 get the same directions in both
                    // Sys_Enthalpy branches; only their colour follows the setting.
                    pipeline3_27.SetColor = colorCool;
                    pipeline3_28.SetColor = colorCool;
                    pipeline3_29.SetColor = colorCool;
                    pipeline3_27.Direction = OrientationEnum.Forward;
                    pipeline3_28.Direction = OrientationEnum.Reverse;
                    pipeline3_29.Direction = OrientationEnum.Reverse;
                    if (Sys_Enthalpy == CommonOpenEnum.ON)
                    {
                        pipeline3_30.SetColor = colorHeat_Shallow;
                        pipeline3_31.SetColor = colorHeat_Shallow;
                        pipeline3_30.Direction = OrientationEnum.Reverse;
                        pipeline3_31.Direction = OrientationEnum.Forward;
                    }
                    else
                    {
                        pipeline3_30.SetColor = colorCool;
                        pipeline3_31.SetColor = colorCool;
                        pipeline3_30.Direction = OrientationEnum.Reverse;
                        pipeline3_31.Direction = OrientationEnum.Forward;
                    }
                }
                //制热
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制热 || oduRunmode == SystemDiagramRunmode.主制热) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    img_odu_evap_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.condenser_cond);
                    // In heating, every direction is the reverse of the cooling one. pipeline3_27
                    // and pipeline3_28 take colorHeat_Deep, and pipeline3_29 to pipeline3_31 take
                    // colorHeat_Shallow; Sys_Enthalpy is not read here.
                    pipeline3_27.SetColor = colorHeat_Deep;
                    pipeline3_28.SetColor = colorHeat_Deep;
                    pipeline3_29.SetColor = colorHeat_Shallow;
                    pipeline3_27.Direction = OrientationEnum.Reverse;
                    pipeline3_28.Direction = OrientationEnum.Forward;
                    pipeline3_29.Direction = OrientationEnum.Forward;
                    pipeline3_30.SetColor = colorHeat_Shallow;
                    pipeline3_31.SetColor = colorHeat_Shallow;
                    pipeline3_30.Direction = OrientationEnum.Forward;
                    pipeline3_31.Direction = OrientationEnum.Reverse;
                }
            }));
        }

        /// <summary>
        /// This run animates only in cooling. The stop check includes both 制热 and 主制热, so in
        /// heating the ten pipes are stopped whatever the value. In cooling with value &gt; 0 but
        /// both compressors at or below zero, no block runs and the pipes keep their previous
        /// state.
        /// </summary>
        private void SysDiagram_OduExvC(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                //停机
                if(oduRunmode == SystemDiagramRunmode.关机 || oduRunmode == SystemDiagramRunmode.制热 || value <= 0 || oduRunmode == SystemDiagramRunmode.主制热)
                {
                    // The ten pipes of this run are pipeline3_19 to pipeline3_26 plus pipeline3_42
                    // and pipeline3_43.
                    pipeline3_19.Stop();
                    pipeline3_20.Stop();
                    pipeline3_21.Stop();
                    pipeline3_22.Stop();
                    pipeline3_23.Stop();
                    pipeline3_24.Stop();
                    pipeline3_25.Stop();
                    pipeline3_26.Stop();
                    pipeline3_42.Stop();
                    pipeline3_43.Stop();
                }

                //制冷
                if(value > 0 && (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.主制冷) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    // Sys_Enthalpy is not read here: pipeline3_19 and pipeline3_20 are always
                    // colorHeat_Shallow, and the other eight are colorCool.
                    pipeline3_19.SetColor = colorHeat_Shallow;
                    pipeline3_20.SetColor = colorHeat_Shallow;
                    pipeline3_21.SetColor = colorCool;
                    pipeline3_22.SetColor = colorCool;
                    pipeline3_23.SetColor = colorCool;
                    pipeline3_24.SetColor = colorCool;
                    pipeline3_25.SetColor = colorCool;
                    pipeline3_26.SetColor = colorCool;
                    pipeline3_42.SetColor = colorCool;
                    pipeline3_43.SetColor = colorCool;
                    pipeline3_19.Direction = OrientationEnum.Forward;
                    pipeline3_20.Direction= OrientationEnum.Forward;
                    pipeline3_21.Direction = OrientationEnum.Forward;
                    pipeline3_22.Direction = OrientationEnum.Forward;
                    pipeline3_23.Direction = OrientationEnum.Forward;
                    pipeline3_24.Direction = OrientationEnum.Reverse;
                    pipeline3_25.Direction = OrientationEnum.Reverse;
                    pipeline3_26.Direction = OrientationEnum.Forward;
                    pipeline3_42.Direction = OrientationEnum.Forward;
                    pipeline3_43.Direction = OrientationEnum.Reverse;
                }
            }));
        }

        /// <summary>
        /// Here the stop rules depend on the mode. 关机 stops all three pipes. Value ≤ 0 in cooling
        /// stops only pipeline3_34, and value ≤ 0 in heating stops only pipeline3_35 and
        /// pipeline3_36. In those two cases the other pipes keep whatever state they had.
        /// </summary>
        private void SysDiagram_OduExvD(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                //停机
                if(oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline3_34.Stop();
                    pipeline3_35.Stop();
                    pipeline3_36.Stop();
                }
                //制冷
                if (value <= 0 && (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.主制冷))
                {
                    pipeline3_34.Stop();
                }
                //制热
                if (value <= 0 && (oduRunmode == SystemDiagramRunmode.制热 || oduRunmode == SystemDiagramRunmode.主制热))
                {
                    pipeline3_35.Stop();
                    pipeline3_36.Stop();
                }
                //制冷
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.主制冷) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0)) 
                {
                    // Cooling animates all three pipes. pipeline3_34 is colorHeat_Shallow and
                    // Forward under either Sys_Enthalpy setting, while the colour of pipeline3_35
                    // and pipeline3_36 follows that setting.
                    pipeline3_34.SetColor = colorHeat_Shallow;
                    pipeline3_34.Direction = OrientationEnum.Forward;
                    if (Sys_Enthalpy == CommonOpenEnum.ON)
                    {
                        pipeline3_35.SetColor = colorHeat_Shallow;
                        pipeline3_36.SetColor = colorHeat_Shallow;
                        pipeline3_35.Direction = OrientationEnum.Forward;
                        pipeline3_36.Direction = OrientationEnum.Reverse;
                    }
                    else
                    {
                        pipeline3_35.SetColor = colorCool;
                        pipeline3_36.SetColor = colorCool;
                        pipeline3_35.Direction = OrientationEnum.Forward;
                        pipeline3_36.Direction = OrientationEnum.Reverse;
                    }
                }
                //制热
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制热 || oduRunmode == SystemDiagramRunmode.主制热) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    // Heating sets only pipeline3_35 and pipeline3_36, with the same directions as
                    // in cooling. pipeline3_34 is not touched and keeps its earlier state.
                    pipeline3_35.SetColor = colorHeat_Shallow;
                    pipeline3_35.Direction = OrientationEnum.Forward;
                    pipeline3_36.SetColor = colorHeat_Shallow;
                    pipeline3_36.Direction = OrientationEnum.Reverse;
                }
            }));
        }

        /// <summary>
        /// Reacts only to 主制冷 and 主制热. In plain 制冷 or 制热 with value &gt; 0, no block runs and the
        /// three pipes keep their previous state.
        /// </summary>
        private void SysDiagram_OduExvE(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                //停机
                if(oduRunmode == SystemDiagramRunmode.关机 || value <= 0)
                {
                    pipeline3_11.Stop();
                    pipeline3_12.Stop();
                    pipeline3_13.Stop();
                }

                //制冷
                if(value > 0 && oduRunmode ==SystemDiagramRunmode.主制冷 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    // All three pipes move together: colorCool and Reverse in 主制冷, colorHeat_Deep
                    // and Forward in 主制热.
                    pipeline3_11.SetColor = colorCool;
                    pipeline3_12.SetColor = colorCool;
                    pipeline3_13.SetColor = colorCool;
                    pipeline3_11.Direction = OrientationEnum.Reverse;
                    pipeline3_12.Direction = OrientationEnum.Reverse;
                    pipeline3_13.Direction = OrientationEnum.Reverse;
                }

                //制热
                if (value > 0 && oduRunmode == SystemDiagramRunmode.主制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline3_11.SetColor = colorHeat_Deep;
                    pipeline3_12.SetColor = colorHeat_Deep;
                    pipeline3_13.SetColor = colorHeat_Deep;
                    pipeline3_11.Direction = OrientationEnum.Forward;
                    pipeline3_12.Direction = OrientationEnum.Forward;
                    pipeline3_13.Direction = OrientationEnum.Forward;
                }
            }));
        }

        /// <summary>
        /// Scales the fan value by 0.005, then passes the result to FanSpeedControl with this
        /// unit's storyboard, fan image and Odu_RunMode. For example, fanSpeed 200 gives 1.0 and 0
        /// gives 0.0. The storyboard field is passed by ref, so FanSpeedControl can replace the
        /// stored storyboard.
        /// </summary>
        private void SysDiagram_IduFanSpeed1(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double speedValue = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardIduFan1, img_idu_fan1, Odu_RunMode, speedValue);
            }));

        }

        /// <summary>
        /// Same 0.005 scaling as fan 1, using storyboardIduFan2 and img_idu_fan2.
        /// </summary>
        private void SysDiagram_IduFanSpeed2(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double speedValue = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardIduFan2, img_idu_fan2, Odu_RunMode, speedValue);
            }));
        }
        /// <summary>
        /// Same scaling, using storyboardIduFan3 and img_idu_fan3.
        /// </summary>
        private void SysDiagram_IduFanSpeed3(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double speedValue = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardIduFan3, img_idu_fan3, Odu_RunMode, speedValue);
            }));
        }
        /// <summary>
        /// Same scaling, using storyboardIduFan4 and img_idu_fan4.
        /// </summary>
        private void SysDiagram_IduFanSpeed4(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double speedValue = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardIduFan4, img_idu_fan4, Odu_RunMode, speedValue);
            }));
        }
        /// <summary>
        /// Same scaling, using storyboardIduFan5 and img_idu_fan5.
        /// </summary>
        private void SysDiagram_IduFanSpeed5(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double speedValue = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardIduFan5, img_idu_fan5, Odu_RunMode, speedValue);
            }));
        }
        /// <summary>
        /// Same scaling, using storyboardIduFan6 and img_idu_fan6.
        /// </summary>
        private void SysDiagram_IduFanSpeed6(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double speedValue = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardIduFan6, img_idu_fan6, Odu_RunMode, speedValue);
            }));
        }

        /// <summary>
        /// While DefrostingState is true, the stored iduRunmode_1 is forced to 制热 whatever mode was
        /// requested. SysDiagram_IduExv1 later tests that stored value. IduRunMode, however,
        /// receives the requested runmode rather than the stored one, so during defrost the image
        /// and the pipe logic work from different modes.
        /// </summary>
        private void SysDiagram_IduRun1(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (DefrostingState)
                {
                    iduRunmode_1 = SystemDiagramRunmode.制热;
                }
                else
                {
                    iduRunmode_1 = runmode;
                }
                IduRunMode(runmode, img_idu1);
                // ResetIduData runs after the mode field and the unit image have both been set.
                ResetIduData();
            }));
        }
        /// <summary>
        /// Same defrost override as unit 1, writing iduRunmode_2 and drawing img_idu2.
        /// </summary>
        private void SysDiagram_IduRun2(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (DefrostingState)
                {
                    iduRunmode_2 = SystemDiagramRunmode.制热;
                }
                else
                {
                    iduRunmode_2 = runmode;
                }
                IduRunMode(runmode, img_idu2);
                ResetIduData();
            }));
        }
        /// <summary>
        /// Same defrost override, writing iduRunmode_3 and drawing img_idu3.
        /// </summary>
        private void SysDiagram_IduRun3(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (DefrostingState)
                {
                    iduRunmode_3 = SystemDiagramRunmode.制热;
                }
                else
                {
                    iduRunmode_3 = runmode;
                }
                IduRunMode(runmode, img_idu3);
                ResetIduData();
            }));
        }
        /// <summary>
        /// Same defrost override, writing iduRunmode_4 and drawing img_idu4.
        /// </summary>
        private void SysDiagram_IduRun4(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (DefrostingState)
                {
                    iduRunmode_4 = SystemDiagramRunmode.制热;
                }
                else
                {
                    iduRunmode_4 = runmode;
                }
                IduRunMode(runmode, img_idu4);
                ResetIduData();
            }));
        }
        /// <summary>
        /// Same defrost override, writing iduRunmode_5 and drawing img_idu5.
        /// </summary>
        private void SysDiagram_IduRun5(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (DefrostingState)
                {
                    iduRunmode_5 = SystemDiagramRunmode.制热;
                }
                else
                {
                    iduRunmode_5 = runmode;
                }
                IduRunMode(runmode, img_idu5);
                ResetIduData();
            }));
        }
        /// <summary>
        /// Same defrost override, writing iduRunmode_6 and drawing img_idu6.
        /// </summary>
        private void SysDiagram_IduRun6(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (DefrostingState)
                {
                    iduRunmode_6 = SystemDiagramRunmode.制热;
                }
                else
                {
                    iduRunmode_6 = runmode;
                }
                IduRunMode(runmode, img_idu6);
                ResetIduData();
            }));
        }
        /// <summary>
        /// The threshold is 17: at or below it, this unit's pipes are stopped for the matching
        /// mode; above it, they are animated only if a compressor runs. The checks are separate
        /// ifs, so later blocks override earlier ones. When Ms_Merge_1 is true, the method also
        /// drives pipeline10_11, which SysDiagram_IduExv2 drives as well, so whichever call runs
        /// last wins.
        /// </summary>
        private void SysDiagram_IduExv1(double value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                //停机
                if (iduRunmode_1 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                {
                    // 关机, or both compressors at or below zero, stops the unit's two pipes. The
                    // merged pipes are stopped only when Ms_Merge_1 is true.
                    pipeline9_11.Stop();
                    pipeline9_12.Stop();

                    if (Ms_Merge_1)
                    {
                        pipeline10_11.Stop();
                        pipeline10_13.Stop();
                    }
                }
                //停机
                if (value <= 17 && SystemRunmode_cool.Contains(iduRunmode_1))
                {
                    // With value ≤ 17, membership in SystemRunmode_cool stops pipeline9_12, while
                    // exact 制冷 stops pipeline9_11. For example, value 10 in 制冷 stops pipeline9_11,
                    // and also pipeline9_12 if that set contains 制冷.
                    pipeline9_12.Stop();
                }
                if (value <= 17 && iduRunmode_1 == SystemDiagramRunmode.制冷)
                {
                    pipeline9_11.Stop();
                }
                //制冷
                if (value > 17 && SystemRunmode_cool.Contains(iduRunmode_1) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    // In a SystemRunmode_cool mode above 17, only pipeline9_12 is animated, in
                    // colorCool and Forward. When merged, pipeline10_11 is shown Forward in
                    // colorHeat_Shallow.
                    pipeline9_12.SetColor = colorCool;
                    pipeline9_12.Direction = OrientationEnum.Forward;
                    if (Ms_Merge_1)
                    {
                        pipeline10_11.SetColor = colorHeat_Shallow;
                        pipeline10_11.Direction = OrientationEnum.Forward;
                    }
                }
                //制热
                if (value > 17 && iduRunmode_1 == SystemDiagramRunmode.制冷 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    // This block requires exactly 制冷 and runs after the previous one. When
                    // SystemRunmode_cool contains 制冷, it replaces pipeline9_12's colorCool/Forward
                    // with colorHeat_Shallow/Reverse and turns pipeline10_11 to Reverse.
                    pipeline9_11.SetColor = colorHeat_Shallow;
                    pipeline9_12.SetColor = colorHeat_Shallow;
                    pipeline9_11.Direction = OrientationEnum.Reverse;
                    pipeline9_12.Direction = OrientationEnum.Reverse;

                    if (Ms_Merge_1)
                    {
                        pipeline10_11.SetColor = colorHeat_Shallow;
                        pipeline10_11.Direction = OrientationEnum.Reverse;
                        pipeline10_13.SetColor = colorHeat_Shallow;
                        pipeline10_13.Direction = OrientationEnum.Forward;
                    }
                }
            }));
        }
        /// <summary>
        /// Same rules and threshold as unit 1, applied to pipeline10_11 and pipeline10_12, with
        /// pipeline11_11 and pipeline11_13 as merged pipes. pipeline10_11 is also driven by
        /// SysDiagram_IduExv1, and pipeline11_11 by SysDiagram_IduExv3.
        /// </summary>
        private void SysDiagram_IduExv2(double value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                //停机
                if(iduRunmode_2 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                {
                    // Stopping pipeline10_11 here also clears whatever SysDiagram_IduExv1 set on
                    // it under Ms_Merge_1.
                    pipeline10_11.Stop();
                    pipeline10_12.Stop();

                    if(Ms_Merge_2)
                    {
                        pipeline11_11.Stop();
                        pipeline11_13.Stop();
                    }
                }
                //停机
                if(value <= 17 && SystemRunmode_cool.Contains(iduRunmode_2))
                {
                    pipeline10_12.Stop();
                }
                if (value <= 17 && iduRunmode_2 == SystemDiagramRunmode.制冷)
                {
                    pipeline10_11.Stop();
                }
                //制冷
                if (value > 17 && SystemRunmode_cool.Contains(iduRunmode_2) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline10_12.SetColor = colorCool;
                    pipeline10_12.Direction = OrientationEnum.Forward;
                    if (Ms_Merge_2)
                    {
                        pipeline11_11.SetColor = colorHeat_Shallow;
                        pipeline11_11.Direction = OrientationEnum.Forward;
                    }
                }
                //制热
                if (value > 17 && iduRunmode_2 == SystemDiagramRunmode.制冷 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    // As for unit 1, this 制冷-only block overrides the colorCool/Forward just set
                    // on pipeline10_12 whenever both blocks apply.
                    pipeline10_11.SetColor = colorHeat_Shallow;
                    pipeline10_12.SetColor = colorHeat_Shallow;
                    pipeline10_11.Direction = OrientationEnum.Reverse;
                    pipeline10_12.Direction = OrientationEnum.Reverse;

                    if (Ms_Merge_2)
                    {
                        pipeline11_11.SetColor = colorHeat_Shallow;
                        pipeline11_11.Direction = OrientationEnum.Reverse;
                        pipeline11_13.SetColor = colorHeat_Shallow;
                        pipeline11_13.Direction = OrientationEnum.Forward;
                    }
                }
            }));
        }
        /// <summary>
        /// Same rules as unit 1, applied to pipeline11_11 and pipeline11_12, with merged pipes
        /// pipeline12_11 and pipeline12_13. pipeline11_11 is shared with SysDiagram_IduExv2 and
        /// pipeline12_11 with SysDiagram_IduExv4.
        /// </summary>
        private void SysDiagram_IduExv3(double value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {

                //停机
                if (iduRunmode_3 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                {
                    // Stopping pipeline11_11 here also clears whatever SysDiagram_IduExv2 set on
                    // it under Ms_Merge_2.
                    pipeline11_11.Stop();
                    pipeline11_12.Stop();

                    if (Ms_Merge_3)
                    {
                        pipeline12_11.Stop();
                        pipeline12_13.Stop();
                    }
                }
                //停机
                if (value <= 17 && SystemRunmode_cool.Contains(iduRunmode_3))
                {
                    pipeline11_12.Stop();
                }
                if (value <= 17 && iduRunmode_3 == SystemDiagramRunmode.制冷)
                {
                    pipeline11_11.Stop();
                }
                //制冷
                if (value > 17 && SystemRunmode_cool.Contains(iduRunmode_3) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline11_12.SetColor = colorCool;
                    pipeline11_12.Direction = OrientationEnum.Forward;
                    if (Ms_Merge_3)
                    {
                        pipeline12_11.SetColor = colorHeat_Shallow;
                        pipeline12_11.Direction = OrientationEnum.Forward;
                    }
                }
                //制热
                if (value > 17 && iduRunmode_3 == SystemDiagramRunmode.制冷 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline11_11.SetColor = colorHeat_Shallow;
                    pipeline11_12.SetColor = colorHeat_Shallow;
                    pipeline11_11.Direction = OrientationEnum.Reverse;
                    pipeline11_12.Direction = OrientationEnum.Reverse;

                    if (Ms_Merge_3)
                    {
                        pipeline12_11.SetColor = colorHeat_Shallow;
                        pipeline12_11.Direction = OrientationEnum.Reverse;
                        pipeline12_13.SetColor = colorHeat_Shallow;
                        pipeline12_13.Direction = OrientationEnum.Forward;
                    }
                }
            }));
        }
        /// <summary>
        /// Differs from units 1–3 in three ways. The stop check stops pipeline12_15 without testing
        /// Ms_Merge_4. The cooling block drives no merged pipe. Ms_Merge_4 only adds pipeline12_15
        /// in the 制冷-only block. pipeline12_11 is shared with SysDiagram_IduExv3.
        /// </summary>
        private void SysDiagram_IduExv4(double value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                //停机
                if (iduRunmode_4 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                {
                    // Stopping pipeline12_11 here also clears whatever SysDiagram_IduExv3 set on
                    // it under Ms_Merge_3.
                    pipeline12_11.Stop();
                    pipeline12_12.Stop();
                    pipeline12_15.Stop();
                }
                //停机
                if (value <= 17 && SystemRunmode_cool.Contains(iduRunmode_4))
                {
                    pipeline12_12.Stop();
                }
                if (value <= 17 && iduRunmode_4 == SystemDiagramRunmode.制冷)
                {
                    pipeline12_11.Stop();
                }
                //制冷
                if (value > 17 && SystemRunmode_cool.Contains(iduRunmode_4) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline12_12.SetColor = colorCool;
                    pipeline12_12.Direction = OrientationEnum.Forward;
                }
                //制热
                if (value > 17 && iduRunmode_4 == SystemDiagramRunmode.制冷 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline12_11.SetColor = colorHeat_Shallow;
                    pipeline12_12.SetColor = colorHeat_Shallow;
                    pipeline12_11.Direction = OrientationEnum.Reverse;
                    pipeline12_12.Direction = OrientationEnum.Reverse;
                    if (Ms_Merge_4)
                    {
                        pipeline12_15.SetColor = colorHeat_Shallow;
                        pipeline12_15.Direction = OrientationEnum.Forward;
                    }
                }
            }));
        }
        /// <summary>
        /// Same rules as unit 1, applied to pipeline14_11 and pipeline14_12, with merged pipes
        /// pipeline15_11 and pipeline15_13. pipeline15_11 is also driven by SysDiagram_IduExv6.
        /// </summary>
        private void SysDiagram_IduExv5(double value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                //停机
                if (iduRunmode_5 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                {
                    pipeline14_11.Stop();
                    pipeline14_12.Stop();

                    if (Ms_Merge_5)
                    {
                        pipeline15_11.Stop();
                        pipeline15_13.Stop();
                    }
                }
                //停机
                if (value <= 17 && SystemRunmode_cool.Contains(iduRunmode_5))
                {
                    pipeline14_12.Stop();
                }
                if (value <= 17 && iduRunmode_5 == SystemDiagramRunmode.制冷)
                {
                    pipeline14_11.Stop();
                }
                //制冷
                if (value > 17 && SystemRunmode_cool.Contains(iduRunmode_5) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline14_12.SetColor = colorCool;
                    pipeline14_12.Direction = OrientationEnum.Forward;
                    if (Ms_Merge_5)
                    {
                        pipeline15_11.SetColor = colorHeat_Shallow;
                        pipeline15_11.Direction = OrientationEnum.Forward;
                    }
                }
                //制热
                if (value > 17 && iduRunmode_5 == SystemDiagramRunmode.制冷 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline14_11.SetColor = colorHeat_Shallow;
                    pipeline14_12.SetColor = colorHeat_Shallow;
                    pipeline14_11.Direction = OrientationEnum.Reverse;
                    pipeline14_12.Direction = OrientationEnum.Reverse;

                    if (Ms_Merge_5)
                    {
                        pipeline15_11.SetColor = colorHeat_Shallow;
                        pipeline15_11.Direction = OrientationEnum.Reverse;
                        pipeline15_13.SetColor = colorHeat_Shallow;
                        pipeline15_13.Direction = OrientationEnum.Forward;
                    }
                }
            }));
        }

        /// <summary>
        /// Follows the unit 4 pattern, with pipeline15_15 as the merged pipe, driven only in the
        /// 制冷-only block. pipeline15_11 is shared with SysDiagram_IduExv5.
        /// </summary>
        private void SysDiagram_IduExv6(double value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                //停机
                if (iduRunmode_6 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                {
                    // Stopping pipeline15_11 here also clears whatever SysDiagram_IduExv5 set on
                    // it under Ms_Merge_5. pipeline15_15 is stopped regardless of Ms_Merge_6.
                    pipeline15_11.Stop();
                    pipeline15_12.Stop();
                    pipeline15_15.Stop();
                }
                //停机
                if (value <= 17 && SystemRunmode_cool.Contains(iduRunmode_6))
                {
                    pipeline15_12.Stop();
                }
                if (value <= 17 && iduRunmode_6 == SystemDiagramRunmode.制冷)
                {
                    pipeline15_11.Stop();
                }
                //制冷
                if (value > 17 && SystemRunmode_cool.Contains(iduRunmode_6) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline15_12.SetColor = colorCool;
                    pipeline15_12.Direction = OrientationEnum.Forward;
                }
                //制热
                if (value > 17 && iduRunmode_6 == SystemDiagramRunmode.制冷 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline15_11.SetColor = colorHeat_Shallow;
                    pipeline15_12.SetColor = colorHeat_Shallow;
                    pipeline15_11.Direction = OrientationEnum.Reverse;
                    pipeline15_12.Direction = OrientationEnum.Reverse;
                    if (Ms_Merge_6)
                    {
                        pipeline15_15.SetColor = colorHeat_Shallow;
                        pipeline15_15.Direction = OrientationEnum.Forward;
                    }
                }
            }));
        }
    }
}
