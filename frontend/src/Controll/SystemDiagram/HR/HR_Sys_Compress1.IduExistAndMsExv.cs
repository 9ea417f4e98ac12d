/*
 * Shows or hides the diagram parts for indoor units 2 to 6, and sets the flow state of the pipes
 * around the mode-switch and outdoor expansion valves and one solenoid valve. Each method does its
 * work inside Dispatcher.Invoke, which runs the lambda on the UI thread and blocks the caller
 * until it finishes, so these can be called from any thread. The methods only read shared state:
 * oduRunmode, iduRunmode_1, Odu_CompressorSpeed1/2, Sys_Enthalpy, the Ms_Merge_N flags and
 * Ms_F_Address. The flow methods first stop pipes whose conditions fail, then give colour and
 * direction to the pipes of the matching run-mode branch, so later assignments override earlier
 * ones.
 */
using model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace frontend.Controll.SystemDiagram.HR
{
    /// <summary>
    /// HR_Sys_Compress1.xaml 的交互逻辑
    /// </summary>
    public partial class HR_Sys_Compress1 : SystemDiagramBaseV8
    {
        /// <summary>
        /// Toggles every control of indoor unit 2 and its pipeline10 group together, so the unit
        /// appears or disappears as a whole. It then resizes two connecting pipes and collapses the
        /// merge pipes when Ms_Merge_1 is off.
        /// </summary>
        private void SysDiagram_Idu2IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                // ResetIduData runs before any control changes, on both the show and the hide
                // path, so it happens on every call.
                ResetIduData();
                // Collapsed, not Hidden, is used when the unit is absent: in WPF a collapsed
                // element takes no layout space, so the remaining diagram closes up.
                pipeline10_1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_7.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_8.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_9.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_10.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_11.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline10_12.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_fan2Base.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_fan2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu2_title.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way2_1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way2_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way2_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVC_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVC_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVD_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVD_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_Exv_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_Exv_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2A_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2B_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2A_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2B_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_Fan_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T1_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T1_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;

                // The two pipe widths depend only on exist. With exist true, pipeline10_2 is 258
                // and pipeline10_11 is 125; with exist false they shrink to 115 and 92. The
                // visibility lines above have already made these same pipes visible or collapsed.
                if (exist)
                {
                    pipeline10_2.Width = 258;
                    pipeline10_11.Width = 125;
                }
                else
                {
                    pipeline10_2.Width = 115;
                    pipeline10_11.Width = 92;
                }

                // Only collapses the two merge pipes. When Ms_Merge_1 is true this method does not
                // touch them, so they keep whatever visibility they had before, even after exist
                // set the rest of the group.
                if (!Ms_Merge_1)
                {
                    pipeline10_13.Visibility = Visibility.Collapsed;
                    pipeline10_14.Visibility = Visibility.Collapsed;
                }
            });
        }

        /// <summary>
        /// Works like the unit 2 method, but for indoor unit 3, its pipeline11 group and the
        /// Ms_Merge_2 flag.
        /// </summary>
        private void SysDiagram_Idu3IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                ResetIduData();
                pipeline11_1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_7.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_8.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_9.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_10.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_11.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline11_12.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_fan3Base.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_fan3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu3_title.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way3_1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way3_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way3_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVC_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVC_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVD_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVD_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_Exv_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_Exv_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2A_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2B_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2A_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2B_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_Fan_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T1_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T1_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;

                // Uses the same width pairs as unit 2: 258 and 125 when present, 115 and 92 when
                // absent.
                if (exist)
                {
                    pipeline11_2.Width = 258;
                    pipeline11_11.Width = 125;
                }
                else
                {
                    pipeline11_2.Width = 115;
                    pipeline11_11.Width = 92;
                }

                // Ms_Merge_2 is read at call time. If it changes later, these pipes stay as they
                // are until this method runs again.
                if (!Ms_Merge_2)
                {
                    pipeline11_13.Visibility = Visibility.Collapsed;
                    pipeline11_14.Visibility = Visibility.Collapsed;
                }
            });
        }

        /// <summary>
        /// Works like the unit 2 method for indoor unit 4 and its pipeline12 group. It checks two
        /// merge flags, each guarding its own pair of pipes.
        /// </summary>
        private void SysDiagram_Idu4IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                ResetIduData();
                pipeline12_1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_7.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_8.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_9.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_10.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_11.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline12_12.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_fan4Base.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_fan4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu4_title.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way4_1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way4_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way4_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVC_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVC_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVD_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVD_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_Exv_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_Exv_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2A_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2B_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2A_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2B_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_Fan_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T1_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T1_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;

                if (exist)
                {
                    pipeline12_2.Width = 258;
                    pipeline12_11.Width = 125;
                }
                else
                {
                    pipeline12_2.Width = 115;
                    pipeline12_11.Width = 92;
                }

                // Ms_Merge_3 controls pipeline12_13 and pipeline12_14.
                if (!Ms_Merge_3)
                {
                    pipeline12_13.Visibility = Visibility.Collapsed;
                    pipeline12_14.Visibility = Visibility.Collapsed;
                }

                // Ms_Merge_4 is checked on its own, so either pair can be collapsed while the
                // other is left unchanged.
                if (!Ms_Merge_4)
                {
                    pipeline12_15.Visibility = Visibility.Collapsed;
                    pipeline12_16.Visibility = Visibility.Collapsed;
                }
            });
        }

        /// <summary>
        /// Shows or hides indoor unit 5 and its pipeline14 group. Unlike the other unit methods, it
        /// changes no pipe widths and checks no merge flag, so pipeline14 sizes stay as they were
        /// laid out.
        /// </summary>
        private void SysDiagram_Idu5IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                ResetIduData();

                pipeline14_1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline14_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline14_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline14_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline14_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline14_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline14_7.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline14_8.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline14_9.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline14_10.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline14_11.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline14_12.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;

                img_idu5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_fan5Base.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_fan5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu5_title.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way5_1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way5_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way5_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVC_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVC_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVD_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVD_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_Exv_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_Exv_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2A_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2B_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2A_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2B_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_Fan_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T1_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T1_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;

            });
        }

        /// <summary>
        /// Works like the unit 4 method for indoor unit 6 and its pipeline15 group, with the same
        /// width pairs. Its two merge checks use Ms_Merge_5 and Ms_Merge_6.
        /// </summary>
        private void SysDiagram_Idu6IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                ResetIduData();

                pipeline15_1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_4.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_5.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_7.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_8.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_9.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_10.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_11.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                pipeline15_12.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                
                img_idu6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_fan6Base.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_fan6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu6_title.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way6_1.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way6_2.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_way6_3.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVC_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVC_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_ms_EEVD_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                ms_EEVD_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_Exv_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_Exv_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2A_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T2B_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2A_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T2B_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_Fan_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                img_idu_T1_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;
                idu_T1_6.Visibility = exist ? Visibility.Visible : Visibility.Collapsed;

                if (exist)
                {
                    pipeline15_2.Width = 258;
                    pipeline15_11.Width = 125;
                }
                else
                {
                    pipeline15_2.Width = 115;
                    pipeline15_11.Width = 92;
                }

                // Ms_Merge_5 guards pipeline15_13 and pipeline15_14. Ms_Merge_6, below, guards
                // pipeline15_15 and pipeline15_16.
                if (!Ms_Merge_5)
                {
                    pipeline15_13.Visibility = Visibility.Collapsed;
                    pipeline15_14.Visibility = Visibility.Collapsed;
                }

                if (!Ms_Merge_6)
                {
                    pipeline15_15.Visibility = Visibility.Collapsed;
                    pipeline15_16.Visibility = Visibility.Collapsed;
                }
            });
        }

        /// <summary>
        /// Sets the flow state of pipeline5_1 and pipeline5_5 from the valve opening value, the
        /// outdoor run mode and compressor 1 speed.
        /// </summary>
        private void SysDiagram_MsExv1(int value)
        {
            this.Dispatcher.Invoke(() =>
            {
                // Stops both pipes when the outdoor mode is SystemDiagramRunmode.关机, when value is
                // zero or negative, or when Odu_CompressorSpeed1 is not positive. Any one of these
                // is enough.
                if (!(oduRunmode != SystemDiagramRunmode.关机 && value > 0) || !(Odu_CompressorSpeed1 > 0))
                {
                    pipeline5_1.Stop();
                    pipeline5_5.Stop();
                }
                
                // Only the 制冷 and 主制冷 modes give these pipes colour and a forward direction. In
                // any other running mode with value > 0 and speed > 0, neither this branch nor the
                // stop above runs, so the pipes keep their previous state.
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.主制冷) && Odu_CompressorSpeed1 > 0)
                {
                    pipeline5_1.SetColor = colorHeat_Shallow;
                    pipeline5_5.SetColor = colorHeat_Shallow;
                    pipeline5_1.Direction = model.OrientationEnum.Forward;
                    pipeline5_5.Direction = model.OrientationEnum.Forward;
                }
            });
        }

        /// <summary>
        /// Drives pipeline5_13 and pipeline5_13_2 from the valve value, using the same stop rule as
        /// MsExv1 but with branches for both heating and cooling modes.
        /// </summary>
        private void SysDiagram_MsExv2(int value)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (!(oduRunmode != SystemDiagramRunmode.关机 && value > 0) || !(Odu_CompressorSpeed1 > 0))
                {
                    pipeline5_13.Stop();
                    pipeline5_13_2.Stop();
                }

                // Heating branch (制热 or 主制热): both pipes run in reverse, the first shallow-heat
                // coloured and the second cool coloured.
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制热 || oduRunmode == SystemDiagramRunmode.主制热) && Odu_CompressorSpeed1 > 0)
                {
                    pipeline5_13.SetColor = colorHeat_Shallow;
                    pipeline5_13_2.SetColor = colorCool;
                    pipeline5_13.Direction = model.OrientationEnum.Reverse;
                    pipeline5_13_2.Direction = model.OrientationEnum.Reverse;
                    // This override must come after the colorCool assignment. With Sys_Enthalpy
                    // ON, pipeline5_13_2 ends up colorHeat_Shallow instead.
                    if (Sys_Enthalpy == CommonEnum.CommonOpenEnum.ON)
                    {
                        pipeline5_13_2.SetColor = colorHeat_Shallow;
                    }
                }

                // Cooling branch (制冷 or 主制冷): it sets the same colours and directions as heating
                // but has no enthalpy override. A mode cannot match both branches, so at most one
                // runs per call.
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.主制冷) && Odu_CompressorSpeed1 > 0)
                {
                    pipeline5_13.SetColor = colorHeat_Shallow;
                    pipeline5_13_2.SetColor = colorCool;
                    pipeline5_13.Direction = model.OrientationEnum.Reverse;
                    pipeline5_13_2.Direction = model.OrientationEnum.Reverse;
                }
            });
        }

        /// <summary>
        /// Drives pipeline5_14 and pipeline5_15 with the same stop rule as MsExv1. Only heating
        /// modes give them colour and direction.
        /// </summary>
        private void SysDiagram_MsExv3(int value)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (!(oduRunmode != SystemDiagramRunmode.关机 && value > 0) || !(Odu_CompressorSpeed1 > 0))
                {
                    pipeline5_14.Stop();
                    pipeline5_15.Stop();
                }

                // In heating the two pipes run in opposite directions, 5_14 forward and 5_15
                // reverse, both cool coloured. In cooling with value > 0 and speed > 0, nothing
                // here runs and the pipes stay as they were.
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制热 || oduRunmode == SystemDiagramRunmode.主制热) && Odu_CompressorSpeed1 > 0)
                {
                    pipeline5_14.SetColor = colorCool;
                    pipeline5_15.SetColor = colorCool;
                    pipeline5_14.Direction = model.OrientationEnum.Forward;
                    pipeline5_15.Direction = model.OrientationEnum.Reverse;
                    // With Sys_Enthalpy ON, both colours are replaced by colorHeat_Shallow. The
                    // directions set above are kept.
                    if (Sys_Enthalpy == CommonEnum.CommonOpenEnum.ON)
                    {
                        pipeline5_14.SetColor = colorHeat_Shallow;
                        pipeline5_15.SetColor = colorHeat_Shallow;
                    }
                }

            });
        }

        /// <summary>
        /// Swaps the valve image between its on and off bitmaps and sets pipes 5_2, 5_3 and 5_4 to
        /// match. Because this is a full if/else, every call leaves the valve either fully on or
        /// fully off.
        /// </summary>
        private void SysDiagram_MsSvMC1(bool off_on)
        {
            this.Dispatcher.Invoke(() =>
            {
                // The valve counts as on only when off_on is true, the outdoor mode is 制冷 or 主制冷,
                // and compressor 1 speed is positive. If any of these fails, the off branch runs.
                if (off_on && (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.主制冷) && Odu_CompressorSpeed1 > 0)
                {
                    img_ms_SVMC1.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve4_on);
                    pipeline5_2.SetColor = colorHeat_Shallow;
                    pipeline5_3.SetColor = colorHeat_Shallow;
                    pipeline5_4.SetColor = colorHeat_Shallow;
                    // 5_2 and 5_3 flow forward while 5_4 flows in reverse, all shallow-heat
                    // coloured.
                    pipeline5_2.Direction = model.OrientationEnum.Forward;
                    pipeline5_3.Direction = model.OrientationEnum.Forward;
                    pipeline5_4.Direction = model.OrientationEnum.Reverse;
                }
                else
                {
                    // The off state uses the off bitmap and stops all three pipes, regardless of
                    // which condition failed.
                    img_ms_SVMC1.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve4_off);
                    pipeline5_2.Stop();
                    pipeline5_3.Stop();
                    pipeline5_4.Stop();
                }

            });
        }

        /// <summary>
        /// Sets the flow of pipeline13_1 and pipeline13_2 from the value and compressor 1 speed
        /// alone; the run mode is not used.
        /// </summary>
        private void SysDiagram_Ms_F_Exv2(int value)
        {
            this.Dispatcher.Invoke(() =>
            {
                // An Ms_F_Address of -1 leaves the lambda at once, so both pipes keep their
                // previous state instead of being stopped.
                if (Ms_F_Address == -1)
                    return;
                // For example, value 10 and speed 0 take the else branch and stop both pipes.
                // value 10 and speed 40 make 13_1 flow forward and 13_2 in reverse, both cool
                // coloured.
                if (value > 0 && Odu_CompressorSpeed1 > 0)
                {
                    pipeline13_1.SetColor = colorCool;
                    pipeline13_2.SetColor = colorCool;
                    pipeline13_1.Direction = model.OrientationEnum.Forward;
                    pipeline13_2.Direction = model.OrientationEnum.Reverse;
                }
                else
                {
                    pipeline13_1.Stop();
                    pipeline13_2.Stop();
                }
            });
        }

        /// <summary>
        /// Sets pipes 9_4 to 9_7 and 9_11 from the valve value and indoor unit 1's run mode. The
        /// checks run in sequence, so a later matching block overrides an earlier stop.
        /// </summary>
        private void SysDiagram_MsExvC1(int value)
        {
            this.Dispatcher.Invoke(() =>
            {
                // This first stop checks only compressor 1, but the two flow blocks below accept
                // either compressor. Example: iduRunmode_1 = 制热, value 5, speed1 0, speed2 30.
                // This block stops 9_4 to 9_7, then the heating block sets 9_4, 9_5 and 9_7 to
                // reverse flow, leaving 9_6 stopped.
                if (iduRunmode_1 == SystemDiagramRunmode.关机 || !(Odu_CompressorSpeed1 > 0))
                {
                    pipeline9_4.Stop();
                    pipeline9_5.Stop();
                    pipeline9_6.Stop();
                    pipeline9_7.Stop();
                }
                // A closed valve in a mode found in SystemRunmode_cool also stops 9_11. The 制热
                // case below leaves 9_11 untouched.
                if (value == 0 && SystemRunmode_cool.Contains(iduRunmode_1))
                {
                    pipeline9_4.Stop();
                    pipeline9_5.Stop();
                    pipeline9_6.Stop();
                    pipeline9_7.Stop();
                    pipeline9_11.Stop();
                }
                if (value == 0 && iduRunmode_1 == SystemDiagramRunmode.制热)
                {
                    pipeline9_4.Stop();
                    pipeline9_5.Stop();
                    pipeline9_6.Stop();
                    pipeline9_7.Stop();
                }
                // The flow blocks test value != 0 rather than > 0, so a negative value counts as
                // open here. In cooling, 9_4 and 9_5 stop while 9_6, 9_7 and 9_11 flow forward in
                // shallow-heat colour.
                if (value != 0 && SystemRunmode_cool.Contains(iduRunmode_1) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline9_4.Stop();
                    pipeline9_5.Stop();
                    pipeline9_6.SetColor = colorHeat_Shallow;
                    pipeline9_6.Direction = model.OrientationEnum.Forward;
                    pipeline9_7.SetColor = colorHeat_Shallow;
                    pipeline9_7.Direction = model.OrientationEnum.Forward;
                    pipeline9_11.SetColor = colorHeat_Shallow;
                    pipeline9_11.Direction = model.OrientationEnum.Forward;
                }
                // In 制热 the flow reverses through 9_4, 9_5 and 9_7 and 9_6 is stopped, the
                // opposite of the cooling pattern. 9_11 is not changed in this branch.
                if (value != 0 && iduRunmode_1 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline9_4.SetColor = colorHeat_Shallow;
                    pipeline9_4.Direction = model.OrientationEnum.Reverse;
                    pipeline9_5.SetColor = colorHeat_Shallow;
                    pipeline9_5.Direction = model.OrientationEnum.Reverse;
                    pipeline9_6.Stop();
                    pipeline9_7.SetColor = colorHeat_Shallow;
                    pipeline9_7.Direction = model.OrientationEnum.Reverse;
                }
            });
        }
    }
}
