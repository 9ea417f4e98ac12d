/*
 * Drives the animated refrigerant pipelines, fan spin and element visibility of the
 * HR_Sys_Compress1 system diagram from incoming valve openings, fan speeds, run modes and presence
 * flags. Every handler wraps its work in Dispatcher.Invoke, so it can be called from a non-UI
 * thread and returns only after the controls have been updated. The handlers share state held
 * elsewhere in the class: oduRunmode, the per-unit iduRunmode_1 to iduRunmode_6 fields,
 * Odu_CompressorSpeed1 and Odu_CompressorSpeed2, DefrostingState and the Ms_Merge_n flags. The
 * SysDiagram_IduRunN handlers store each unit's mode, and the matching SysDiagram_IduExvN handler
 * reads it later, so a mode update must arrive before the valve update it should affect. Each
 * pipeline handler first stops the segments whose flow conditions fail, then recolours and
 * re-orients the segments whose conditions hold; these are separate if blocks, so one call can run
 * both.
 */
using model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace frontend.Controll.SystemDiagram.HR
{
    /// <summary>
    /// HR_Sys_Compress1.xaml 的互動邏輯
    /// </summary>
    public partial class HR_Sys_Compress1 : SystemDiagramBaseV8
    {
        #region 室外機

        #region 管路渦輪量
        /// <summary>
        /// Maps the ExvC opening onto pipelines 3_19 to 3_26. The stop test covers a closed valve
        /// (value &lt;= 0) or the 关机, 主制冷 and 制冷 modes, but the animate test looks only at the
        /// opening and compressor 1 speed, not at the mode. For example, in 制热 with value 40 and
        /// Odu_CompressorSpeed1 30, nothing is stopped, 3_19 and 3_20 get colorHeat_Shallow and
        /// 3_21 to 3_26 get colorCool. With value 40 in 制冷, the stop block runs first and the
        /// animate block still assigns colour and direction afterwards.
        /// </summary>
        private void SysDiagram_OduExvC(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // A value of 0 or below reaches this block in every mode, so a closed valve is
                // enough to stop all eight segments.
                if (value <= 0 || oduRunmode == SystemDiagramRunmode.关机 || oduRunmode == SystemDiagramRunmode.主制冷 || oduRunmode == SystemDiagramRunmode.制冷)
                {
                    pipeline3_19.Stop();
                    pipeline3_20.Stop();
                    pipeline3_21.Stop();
                    pipeline3_22.Stop();
                    pipeline3_23.Stop();
                    pipeline3_24.Stop();
                    pipeline3_25.Stop();
                    pipeline3_26.Stop();
                }
                if (value > 0 && Odu_CompressorSpeed1 > 0)
                {
                    pipeline3_19.SetColor = colorHeat_Shallow;
                    pipeline3_20.SetColor = colorHeat_Shallow;
                    pipeline3_21.SetColor = colorCool;
                    pipeline3_22.SetColor = colorCool;
                    pipeline3_23.SetColor = colorCool;
                    pipeline3_24.SetColor = colorCool;
                    pipeline3_25.SetColor = colorCool;
                    pipeline3_26.SetColor = colorCool;
                    pipeline3_19.Direction = OrientationEnum.Forward;
                    pipeline3_20.Direction = OrientationEnum.Forward;
                    pipeline3_21.Direction = OrientationEnum.Forward;
                    pipeline3_22.Direction = OrientationEnum.Forward;
                    pipeline3_23.Direction = OrientationEnum.Forward;
                    pipeline3_24.Direction = OrientationEnum.Reverse;
                    pipeline3_25.Direction = OrientationEnum.Reverse;
                    pipeline3_26.Direction = OrientationEnum.Forward;
                }
            }));
        }

        /// <summary>
        /// Drives pipelines 3_34 to 3_36 from the ExvD opening, with heating modes (制热, 主制热) and
        /// cooling modes (主制冷, 制冷) handled separately. 关机 stops only 3_35 and 3_36, and 3_34 is
        /// stopped only when the valve is closed in a heating mode. A mode other than these five
        /// leaves all three segments untouched.
        /// </summary>
        private void SysDiagram_OduExvD(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (oduRunmode == SystemDiagramRunmode.关机)
                {
                    pipeline3_35.Stop();
                    pipeline3_36.Stop();
                }
                if (value <= 0 && (oduRunmode == SystemDiagramRunmode.制热 || oduRunmode == SystemDiagramRunmode.主制热))
                {
                    pipeline3_34.Stop();
                }
                if (value <= 0 && (oduRunmode == SystemDiagramRunmode.主制冷 || oduRunmode == SystemDiagramRunmode.制冷))
                {
                    pipeline3_35.Stop();
                    pipeline3_36.Stop();
                }
                // Heating with flow: 3_34 carries colorHeat_Shallow while 3_35 and 3_36 carry
                // colorCool, and 3_36 runs against the other two.
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制热 || oduRunmode == SystemDiagramRunmode.主制热) && Odu_CompressorSpeed1 > 0)
                {
                    pipeline3_34.SetColor = colorHeat_Shallow;
                    pipeline3_34.Direction = OrientationEnum.Forward;
                    pipeline3_35.SetColor = colorCool;
                    pipeline3_35.Direction = OrientationEnum.Forward;
                    pipeline3_36.SetColor = colorCool;
                    pipeline3_36.Direction = OrientationEnum.Reverse;
                }
                // Cooling with flow recolours 3_35 and 3_36 to colorHeat_Shallow and keeps the
                // same directions as in heating. 3_34 is not touched here, so it keeps whatever
                // state earlier calls left it in.
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.主制冷 || oduRunmode == SystemDiagramRunmode.制冷) && Odu_CompressorSpeed1 > 0)
                {
                    pipeline3_35.SetColor = colorHeat_Shallow;
                    pipeline3_35.Direction = OrientationEnum.Forward;
                    pipeline3_36.SetColor = colorHeat_Shallow;
                    pipeline3_36.Direction = OrientationEnum.Reverse;
                }
            }));
        }

        /// <summary>
        /// Animates pipelines 3_11 to 3_13 in just two modes: 主制热 gives a reversed colorCool flow
        /// and 制冷 gives a forward colorHeat_Deep flow. In 制热 or 主制冷 with an open valve neither
        /// animate block matches, so the segments keep their previous colour, direction and running
        /// state. Example: value 0 in any mode stops all three, while value 25 in 主制冷 with
        /// compressor 1 running changes nothing.
        /// </summary>
        private void SysDiagram_OduExvE(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (oduRunmode == SystemDiagramRunmode.关机 || value <= 0)
                {
                    pipeline3_11.Stop();
                    pipeline3_12.Stop();
                    pipeline3_13.Stop();
                }
                if (value > 0 && oduRunmode == SystemDiagramRunmode.主制热 && Odu_CompressorSpeed1 > 0)
                {
                    pipeline3_11.SetColor = colorCool;
                    pipeline3_12.SetColor = colorCool;
                    pipeline3_13.SetColor = colorCool;
                    pipeline3_11.Direction = OrientationEnum.Reverse;
                    pipeline3_12.Direction = OrientationEnum.Reverse;
                    pipeline3_13.Direction = OrientationEnum.Reverse;
                }
                if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷 && Odu_CompressorSpeed1 > 0)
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
        #endregion


        #endregion

        #region 室內機
        private void SysDiagram_IduFanSpeed1(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double speed = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardIduFan1, img_idu_fan1, Odu_RunMode, speed);
            }));
        }

        /// <summary>
        /// Same 0.005 scaling and by-ref hand-off as SysDiagram_IduFanSpeed1, applied to
        /// storyboardIduFan2 and img_idu_fan2.
        /// </summary>
        private void SysDiagram_IduFanSpeed2(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double speed = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardIduFan2, img_idu_fan2, Odu_RunMode, speed);
            }));
        }

        /// <summary>
        /// Same scaling and hand-off, applied to storyboardIduFan3 and img_idu_fan3.
        /// </summary>
        private void SysDiagram_IduFanSpeed3(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double speed = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardIduFan3, img_idu_fan3, Odu_RunMode, speed);
            }));
        }

        /// <summary>
        /// Same scaling and hand-off, applied to storyboardIduFan4 and img_idu_fan4.
        /// </summary>
        private void SysDiagram_IduFanSpeed4(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double speed = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardIduFan4, img_idu_fan4, Odu_RunMode, speed);
            }));
        }

        /// <summary>
        /// Same scaling and hand-off, applied to storyboardIduFan5 and img_idu_fan5.
        /// </summary>
        private void SysDiagram_IduFanSpeed5(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double speed = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardIduFan5, img_idu_fan5, Odu_RunMode, speed);
            }));
        }

        /// <summary>
        /// Same scaling and hand-off, applied to storyboardIduFan6 and img_idu_fan6.
        /// </summary>
        private void SysDiagram_IduFanSpeed6(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double speed = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardIduFan6, img_idu_fan6, Odu_RunMode, speed);
            }));
        }

        /// <summary>
        /// Records unit 1's mode for later pipeline decisions and updates its image. While
        /// DefrostingState is set, the stored iduRunmode_1 is forced to 主制冷 whatever the input, yet
        /// IduRunMode still receives the reported runmode. As a result, img_idu1 reflects the
        /// reported mode while SysDiagram_IduExv1 treats the unit as 主制冷. ResetIduData runs last,
        /// after both the stored mode and the image have changed.
        /// </summary>
        private void SysDiagram_IduRun1(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Example: runmode 制热 during defrost stores 主制冷, so a later SysDiagram_IduExv1
                // call skips both 制热 blocks even though the image was updated for 制热.
                if (DefrostingState)
                {
                    iduRunmode_1 = SystemDiagramRunmode.主制冷;
                }
                else
                {
                    iduRunmode_1 = runmode;
                }
                IduRunMode(runmode, img_idu1);
                ResetIduData();
            }));
        }

        /// <summary>
        /// Same defrost override and call order as SysDiagram_IduRun1, writing iduRunmode_2 and
        /// updating img_idu2.
        /// </summary>
        private void SysDiagram_IduRun2(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (DefrostingState)
                {
                    iduRunmode_2 = SystemDiagramRunmode.主制冷;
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
        /// Same defrost override and call order, writing iduRunmode_3 and updating img_idu3.
        /// </summary>
        private void SysDiagram_IduRun3(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (DefrostingState)
                {
                    iduRunmode_3 = SystemDiagramRunmode.主制冷;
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
        /// Same defrost override and call order, writing iduRunmode_4 and updating img_idu4.
        /// </summary>
        private void SysDiagram_IduRun4(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (DefrostingState)
                {
                    iduRunmode_4 = SystemDiagramRunmode.主制冷;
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
        /// Same defrost override and call order, writing iduRunmode_5 and updating img_idu5.
        /// </summary>
        private void SysDiagram_IduRun5(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (DefrostingState)
                {
                    iduRunmode_5 = SystemDiagramRunmode.主制冷;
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
        /// Same defrost override and call order, writing iduRunmode_6 and updating img_idu6.
        /// </summary>
        private void SysDiagram_IduRun6(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (DefrostingState)
                {
                    iduRunmode_6 = SystemDiagramRunmode.主制冷;
                }
                else
                {
                    iduRunmode_6 = runmode;
                }
                IduRunMode(runmode, img_idu6);
                ResetIduData();
            }));
        }

        #region 渦輪量
        //1
        private void SysDiagram_IduExv1(double value)
        {
            // Drives unit 1's branch pipelines 9_11 and 9_12 and, when Ms_Merge_1 is set,
            // pipelines 10_11 and 10_13 of the next group. An opening of 17 or less counts as
            // closed: at 17 the leg for the current mode stops, and at 17.5 it animates. The mode
            // comes from iduRunmode_1 as stored by SysDiagram_IduRun1, not from a parameter. Only
            // 制热 itself selects the heating blocks; any other mode animates only if
            // SystemRunmode_cool contains it.
            this.Dispatcher.Invoke(new Action(() =>
            {
                // 关机 or a stopped compressor 1 stops both branch legs. The merged segments are
                // stopped only when Ms_Merge_1 is set; otherwise they are left to
                // SysDiagram_IduExv2, which also drives 10_11.
                if (iduRunmode_1 == SystemDiagramRunmode.关机 || Odu_CompressorSpeed1 <= 0)
                {
                    pipeline9_11.Stop();
                    pipeline9_12.Stop();
                    if (Ms_Merge_1)
                    {
                        pipeline10_11.Stop();
                        pipeline10_13.Stop();
                    }
                }
                // The closed-valve stops work per leg: in cooling only 9_12 stops and in 制热 only
                // 9_11 stops, leaving the other leg and the merged segments as they were.
                if (value <= 17 && SystemRunmode_cool.Contains(iduRunmode_1))
                {
                    pipeline9_12.Stop();
                }
                if (value <= 17 && iduRunmode_1 == SystemDiagramRunmode.制热)
                {
                    pipeline9_11.Stop();
                }
                // Cooling flow only moves 9_12; 9_11 is neither stopped nor set here, so it keeps
                // its earlier state. With Ms_Merge_1 set, 10_11 is set Forward in
                // colorHeat_Shallow, overwriting whatever SysDiagram_IduExv2 last assigned to that
                // shared segment, so whichever handler runs last decides its look.
                if (value > 17 && SystemRunmode_cool.Contains(iduRunmode_1) && Odu_CompressorSpeed1 > 0)
                {
                    pipeline9_12.SetColor = colorCool;
                    pipeline9_12.Direction = OrientationEnum.Forward;
                    if (Ms_Merge_1)
                    {
                        pipeline10_11.SetColor = colorHeat_Shallow;
                        pipeline10_11.Direction = OrientationEnum.Forward;
                    }
                }
                // Heating reverses both branch legs. With Ms_Merge_1 set, it also reverses 10_11
                // and runs 10_13 Forward.
                if (value > 17 && iduRunmode_1 == SystemDiagramRunmode.制热 && Odu_CompressorSpeed1 > 0)
                {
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
        //2
        private void SysDiagram_IduExv2(double value)
        {
            // Unit 2 counterpart of SysDiagram_IduExv1, driving 10_11 and 10_12, and 11_11 and
            // 11_13 when Ms_Merge_2 is set. SysDiagram_IduExv1 also writes 10_11 when Ms_Merge_1
            // is set, so the order in which the two run decides that segment's final state.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (iduRunmode_2 == SystemDiagramRunmode.关机 || Odu_CompressorSpeed1 <= 0)
                {
                    pipeline10_11.Stop();
                    pipeline10_12.Stop();
                    if (Ms_Merge_2)
                    {
                        pipeline11_11.Stop();
                        pipeline11_13.Stop();
                    }
                }
                if (value <= 17 && SystemRunmode_cool.Contains(iduRunmode_2))
                {
                    pipeline10_12.Stop();
                }
                if (value <= 17 && iduRunmode_2 == SystemDiagramRunmode.制热)
                {
                    pipeline10_11.Stop();
                }
                if (value > 17 && SystemRunmode_cool.Contains(iduRunmode_2) && Odu_CompressorSpeed1 > 0)
                {
                    pipeline10_12.SetColor = colorCool;
                    pipeline10_12.Direction = OrientationEnum.Forward;
                    if (Ms_Merge_2)
                    {
                        pipeline11_11.SetColor = colorHeat_Shallow;
                        pipeline11_11.Direction = OrientationEnum.Forward;
                    }
                }
                if (value > 17 && iduRunmode_2 == SystemDiagramRunmode.制热 && Odu_CompressorSpeed1 > 0)
                {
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
        //3
        private void SysDiagram_IduExv3(double value)
        {
            // Unit 3 counterpart, driving 11_11 and 11_12, and 12_11 and 12_13 when Ms_Merge_3 is
            // set. 11_11 is shared with SysDiagram_IduExv2, and 12_11 is shared with
            // SysDiagram_IduExv4.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (iduRunmode_3 == SystemDiagramRunmode.关机 || Odu_CompressorSpeed1 <= 0)
                {
                    pipeline11_11.Stop();
                    pipeline11_12.Stop();
                    if (Ms_Merge_3)
                    {
                        pipeline12_11.Stop();
                        pipeline12_13.Stop();
                    }
                }
                if (value <= 17 && SystemRunmode_cool.Contains(iduRunmode_3))
                {
                    pipeline11_12.Stop();
                }
                if (value <= 17 && iduRunmode_3 == SystemDiagramRunmode.制热)
                {
                    pipeline11_11.Stop();
                }
                if (value > 17 && SystemRunmode_cool.Contains(iduRunmode_3) && Odu_CompressorSpeed1 > 0)
                {
                    pipeline11_12.SetColor = colorCool;
                    pipeline11_12.Direction = OrientationEnum.Forward;
                    if (Ms_Merge_3)
                    {
                        pipeline12_11.SetColor = colorHeat_Shallow;
                        pipeline12_11.Direction = OrientationEnum.Forward;
                    }
                }
                if (value > 17 && iduRunmode_3 == SystemDiagramRunmode.制热 && Odu_CompressorSpeed1 > 0)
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
        //4
        private void SysDiagram_IduExv4(double value)
        {
            // Unit 4 differs from units 1 to 3 because its merge leg is 12_15 inside its own
            // group. The stop block stops 12_15 whatever Ms_Merge_4 is, the cooling block never
            // touches it, and only the heating block runs it Forward, and only when Ms_Merge_4 is
            // set.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (iduRunmode_4 == SystemDiagramRunmode.关机 || Odu_CompressorSpeed1 <= 0)
                {
                    pipeline12_11.Stop();
                    pipeline12_12.Stop();
                    pipeline12_15.Stop();
                }
                if (value <= 17 && SystemRunmode_cool.Contains(iduRunmode_4))
                {
                    pipeline12_12.Stop();
                }
                if (value <= 17 && iduRunmode_4 == SystemDiagramRunmode.制热)
                {
                    pipeline12_11.Stop();
                }
                if (value > 17 && SystemRunmode_cool.Contains(iduRunmode_4) && Odu_CompressorSpeed1 > 0)
                {
                    pipeline12_12.SetColor = colorCool;
                    pipeline12_12.Direction = OrientationEnum.Forward;
                }
                if (value > 17 && iduRunmode_4 == SystemDiagramRunmode.制热 && Odu_CompressorSpeed1 > 0)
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
        //5
        private void SysDiagram_IduExv5(double value)
        {
            // Unit 5 follows the unit 1 pattern on 14_11 and 14_12, with 15_11 and 15_13 when
            // Ms_Merge_5 is set. 15_11 is shared with SysDiagram_IduExv6.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (iduRunmode_5 == SystemDiagramRunmode.关机 || Odu_CompressorSpeed1 <= 0)
                {
                    pipeline14_11.Stop();
                    pipeline14_12.Stop();
                    if (Ms_Merge_5)
                    {
                        pipeline15_11.Stop();
                        pipeline15_13.Stop();
                    }
                }
                if (value <= 17 && SystemRunmode_cool.Contains(iduRunmode_5))
                {
                    pipeline14_12.Stop();
                }
                if (value <= 17 && iduRunmode_5 == SystemDiagramRunmode.制热)
                {
                    pipeline14_11.Stop();
                }
                if (value > 17 && SystemRunmode_cool.Contains(iduRunmode_5) && Odu_CompressorSpeed1 > 0)
                {
                    pipeline14_12.SetColor = colorCool;
                    pipeline14_12.Direction = OrientationEnum.Forward;
                    if (Ms_Merge_5)
                    {
                        pipeline15_11.SetColor = colorHeat_Shallow;
                        pipeline15_11.Direction = OrientationEnum.Forward;
                    }
                }
                if (value > 17 && iduRunmode_5 == SystemDiagramRunmode.制热 && Odu_CompressorSpeed1 > 0)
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
        //6
        private void SysDiagram_IduExv6(double value)
        {
            // Unit 6 mirrors unit 4: the stop block stops 15_15 regardless of Ms_Merge_6, and
            // 15_15 runs Forward only when heating with Ms_Merge_6 set.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (iduRunmode_6 == SystemDiagramRunmode.关机 || Odu_CompressorSpeed1 <= 0)
                {
                    pipeline15_11.Stop();
                    pipeline15_12.Stop();
                    pipeline15_15.Stop();
                }
                if (value <= 17 && SystemRunmode_cool.Contains(iduRunmode_6))
                {
                    pipeline15_12.Stop();
                }
                if (value <= 17 && iduRunmode_6 == SystemDiagramRunmode.制热)
                {
                    pipeline15_11.Stop();
                }
                if (value > 17 && SystemRunmode_cool.Contains(iduRunmode_6) && Odu_CompressorSpeed1 > 0)
                {
                    pipeline15_12.SetColor = colorCool;
                    pipeline15_12.Direction = OrientationEnum.Forward;
                }
                if (value > 17 && iduRunmode_6 == SystemDiagramRunmode.制热 && Odu_CompressorSpeed1 > 0)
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
        #endregion

        /// <summary>
        /// Shows or collapses pipelines 13_1 to 13_6, 2_12, 4_9 and 5_11, together with the ms_f
        /// icons and labels, as one group. When the group is present, the stop test checks only
        /// Odu_CompressorSpeed1 while the animate test accepts either compressor. So with
        /// compressor 1 at 0 and compressor 2 at 40, both blocks run, stop first. When the group is
        /// absent, only visibility changes and the animation state is left as it was.
        /// </summary>
        private void SysDiagram_MsIsExist(bool exist)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                pipeline13_1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline13_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline13_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline13_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline13_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline13_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;

                pipeline2_12.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline4_9.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline5_11.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;

                img_ms_f_Tm2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_f_Tm2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_f_Tm3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_f_Tm3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_f_Tm4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_f_Tm4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_f_EEV2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_f_EEV2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_f_PHE.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;

                // 13_2 is shown or collapsed with the rest but is neither stopped nor animated
                // here, and 13_1 is stopped but never given a colour or direction.
                if (exist && Odu_CompressorSpeed1 <= 0)
                {
                    pipeline13_1.Stop();
                    pipeline13_3.Stop();
                    pipeline13_4.Stop();
                    pipeline13_5.Stop();
                    pipeline13_6.Stop();
                }
                if (exist && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0)) //該系統是否存在壓縮機啟動
                {
                    pipeline13_3.SetColor = colorHeat_Shallow;
                    pipeline13_4.SetColor = colorHeat_Shallow;
                    pipeline13_5.SetColor = colorHeat_Shallow;
                    pipeline13_6.SetColor = colorHeat_Shallow;
                    pipeline13_3.Direction = OrientationEnum.Reverse;
                    pipeline13_4.Direction = OrientationEnum.Reverse;
                    pipeline13_5.Direction = OrientationEnum.Reverse;
                    pipeline13_6.Direction = OrientationEnum.Forward;
                }
            }));
        }

        /// <summary>
        /// Shows or collapses every unit 1 element together: pipelines 9_1 to 9_12, the unit and
        /// fan images, the title, the way markers, and the valve, temperature and fan labels.
        /// ResetIduData is called before any visibility changes. This handler sets only visibility,
        /// so the colour, direction and running state that SysDiagram_IduExv1 gave 9_11 and 9_12
        /// are not changed by hiding or showing them.
        /// </summary>
        private void SysDiagram_Idu1IsExist(bool exist)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                ResetIduData();
                pipeline9_1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline9_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline9_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline9_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline9_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline9_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline9_7.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline9_8.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline9_9.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline9_10.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline9_11.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline9_12.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;

                img_idu1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_fan1Base.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_fan1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu1_title.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way1_1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way1_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way1_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVC1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVC1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVD1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVD1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_EXV1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_EXV.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2A.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2B.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2A.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2B.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_Fan.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
            }));
        }
        #endregion
    }
}
