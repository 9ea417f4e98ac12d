/*
 * Turns outdoor-unit valve readings and run modes into the animated refrigerant diagram. The four
 * SysDiagram_Ms_F_Exv* callbacks take an integer valve value and move onto the UI thread with
 * Dispatcher.Invoke. Each one then stops pipeline segments, or sets their colour and flow
 * direction, using an indoor run mode (iduRunmode_5, or iduRunmode_6 when Ms_Merge_5 is false) and
 * the two compressor speeds. The callbacks share these fields, and several of them write to the
 * same segments, so a segment shows whatever the last callback set. FanSpeedControl starts,
 * retunes or discards a fan storyboard. IduRunMode and OduRunMode swap unit images by mode, and
 * OduRunMode also records oduRunmode and calls INVRunSttaus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using model;
using System.Windows.Media.Animation;
using frontend.Properties;
using util;
using System.Collections.Generic;
using System.Linq;

namespace frontend.Controll.SystemDiagram.HR
{
    /// <summary>
    /// HR_Sys_Compress1.xaml 的互動邏輯
    /// </summary>
    public partial class HR_Sys_Compress1 : SystemDiagramBaseV8
    {
        #region 回調方式更新UI
        #region F-EXVC1
        /// <summary>
        /// Drives segments 14_4 to 14_7 and 14_11 from the F-EXVC1 value, where only zero versus
        /// non-zero matters. Example in cooling with a compressor running: value 0 stops 14_4, 14_5
        /// and 14_11. Value 350 stops 14_4 and 14_5 and runs 14_6, 14_7 and 14_11 forward in
        /// shallow heat colour. Modes that are neither in SystemRunmode_cool nor 制热 leave the
        /// segments as the guard below left them.
        /// </summary>
        void SysDiagram_Ms_F_ExvC1(int value)
        {
            //界面呈現開度與管道流向
            this.Dispatcher.Invoke(delegate ()
            {
                // This guard does not return early, so the branches below still run. It tests only
                // compressor 1, so with compressor 1 at 0 and compressor 2 running, the segments
                // are stopped here and a later branch can set colour and direction on them again.
                if (iduRunmode_5 == SystemDiagramRunmode.关机 || Odu_CompressorSpeed1 <= 0)
                {
                    pipeline14_4.Stop();
                    pipeline14_5.Stop();
                    pipeline14_6.Stop();
                    pipeline14_7.Stop();
                }

                if (value == 0)
                {
                    // A zero value stops these segments whatever the compressor speeds are. 14_6
                    // and 14_7 are left untouched in cooling.
                    if (SystemRunmode_cool.Contains(iduRunmode_5))
                    {
                        pipeline14_4.Stop();
                        pipeline14_5.Stop();
                        pipeline14_11.Stop();
                    }
                    else if (iduRunmode_5 == SystemDiagramRunmode.制热)
                    {
                        pipeline14_4.Stop();
                        pipeline14_5.Stop();
                        pipeline14_6.Stop();
                        pipeline14_7.Stop();
                    }
                }
                else
                {
                    // In cooling an open valve animates the 14_6, 14_7 and 14_11 path. In heating
                    // it animates 14_4, 14_5 and 14_7 in reverse instead, and 14_7 is shared by
                    // both paths with opposite directions.
                    if (SystemRunmode_cool.Contains(iduRunmode_5) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline14_4.Stop();
                        pipeline14_5.Stop();
                        pipeline14_6.SetColor = colorHeat_Shallow;
                        pipeline14_6.Direction = OrientationEnum.Forward;
                        pipeline14_7.SetColor = colorHeat_Shallow;
                        pipeline14_7.Direction = OrientationEnum.Forward;
                        pipeline14_11.SetColor = colorHeat_Shallow;
                        pipeline14_11.Direction = OrientationEnum.Forward;
                    }
                    else if (iduRunmode_5 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline14_6.Stop();
                        pipeline14_4.SetColor = colorHeat_Shallow;
                        pipeline14_4.Direction = OrientationEnum.Reverse;
                        pipeline14_5.SetColor = colorHeat_Shallow;
                        pipeline14_5.Direction = OrientationEnum.Reverse;
                        pipeline14_7.SetColor = colorHeat_Shallow;
                        pipeline14_7.Direction = OrientationEnum.Reverse;
                    }
                }
            });
        }

        #endregion

        #region F-EXVD1
        /// <summary>
        /// Drives segments 14_1 to 14_3 from the F-EXVD1 value. A value of exactly 2250 is handled
        /// apart from every other value, including 0. At 2250, cooling runs only 14_2 (cool colour,
        /// reverse) and heating runs only 14_3 (deep heat, forward). Any other value in cooling
        /// runs 14_1 and 14_2 in reverse and stops 14_3. In heating it runs 14_2 and 14_3 forward
        /// and stops 14_1.
        /// </summary>
        void SysDiagram_Ms_F_ExvD1(int value)
        {
            //界面呈現開度與管道流向
            this.Dispatcher.Invoke(delegate ()
            {
                // Same compressor-1-only guard as in F-EXVC1, with no early return.
                if (iduRunmode_5 == SystemDiagramRunmode.关机 || Odu_CompressorSpeed1 <= 0)
                {
                    pipeline14_1.Stop();
                    pipeline14_2.Stop();
                    pipeline14_3.Stop();
                }

                // Nothing here changes 14_1 to 14_3 in modes outside cooling and 制热, so they keep
                // their last state unless the guard above stopped them.
                if (value == 2250)
                {
                    //冷媒動畫與開度
                    if (SystemRunmode_cool.Contains(iduRunmode_5) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline14_1.Stop();
                        pipeline14_3.Stop();
                        pipeline14_2.SetColor = colorCool;
                        pipeline14_2.Direction = OrientationEnum.Reverse;
                    }
                    else if (iduRunmode_5 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline14_1.Stop();
                        pipeline14_2.Stop();
                        pipeline14_3.SetColor = colorHeat_Deep;
                        pipeline14_3.Direction = OrientationEnum.Forward;
                    }
                }
                else
                {
                    if (SystemRunmode_cool.Contains(iduRunmode_5) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline14_3.Stop();
                        pipeline14_1.SetColor = colorCool;
                        pipeline14_1.Direction = OrientationEnum.Reverse;
                        pipeline14_2.SetColor = colorCool;
                        pipeline14_2.Direction = OrientationEnum.Reverse;
                    }
                    else if (iduRunmode_5 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline14_1.Stop();
                        pipeline14_2.SetColor = colorHeat_Deep;
                        pipeline14_2.Direction = OrientationEnum.Forward;
                        pipeline14_3.SetColor = colorHeat_Deep;
                        pipeline14_3.Direction = OrientationEnum.Forward;
                    }
                }
            });
        }

        #endregion

        #region F_EXVC2
        /// <summary>
        /// Same logic as F-EXVC1 on the 15_* segments. Ms_Merge_5 chooses whether iduRunmode_5 or
        /// iduRunmode_6 decides the mode. Both branches share the valve and colour rules and differ
        /// only in the extra segment they drive during cooling.
        /// </summary>
        void SysDiagram_Ms_F_ExvC2(int value)
        {
            //界面呈現開度與管道流向
            this.Dispatcher.Invoke(delegate ()
            {
                if (Ms_Merge_5)
                {
                    // In the merged branch the guard still reads iduRunmode_5 and compressor 1
                    // only.
                    if (iduRunmode_5 == SystemDiagramRunmode.关机 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline15_4.Stop();
                        pipeline15_5.Stop();
                        pipeline15_6.Stop();
                        pipeline15_7.Stop();
                    }

                    if (value == 0)
                    {
                        if (SystemRunmode_cool.Contains(iduRunmode_5))
                        {
                            pipeline15_4.Stop();
                            pipeline15_5.Stop();
                            pipeline15_11.Stop();
                        }
                        else if (iduRunmode_5 == SystemDiagramRunmode.制热)
                        {
                            pipeline15_4.Stop();
                            pipeline15_5.Stop();
                            pipeline15_6.Stop();
                            pipeline15_7.Stop();
                        }
                    }
                    else
                    {
                        if (SystemRunmode_cool.Contains(iduRunmode_5) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                        {
                            pipeline15_4.Stop();
                            pipeline15_5.Stop();
                            pipeline15_6.SetColor = colorHeat_Shallow;
                            pipeline15_6.Direction = OrientationEnum.Forward;
                            pipeline15_7.SetColor = colorHeat_Shallow;
                            pipeline15_7.Direction = OrientationEnum.Forward;
                            pipeline15_11.SetColor = colorHeat_Shallow;
                            pipeline15_11.Direction = OrientationEnum.Forward;
                            // 15_13 is animated only in the merged cooling path, and this method
                            // never stops it.
                            pipeline15_13.SetColor = colorHeat_Shallow;
                            pipeline15_13.Direction = OrientationEnum.Reverse;
                        }
                        else if (iduRunmode_5 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                        {
                            pipeline15_6.Stop();
                            pipeline15_4.SetColor = colorHeat_Shallow;
                            pipeline15_4.Direction = OrientationEnum.Reverse;
                            pipeline15_5.SetColor = colorHeat_Shallow;
                            pipeline15_5.Direction = OrientationEnum.Reverse;
                            pipeline15_7.SetColor = colorHeat_Shallow;
                            pipeline15_7.Direction = OrientationEnum.Reverse;
                        }
                    }
                }
                else
                {
                    // In the unmerged branch the mode comes from iduRunmode_6, while the
                    // compressor test stays on compressor 1.
                    if (iduRunmode_6 == SystemDiagramRunmode.关机 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline15_4.Stop();
                        pipeline15_5.Stop();
                        pipeline15_6.Stop();
                        pipeline15_7.Stop();
                    }

                    if (value == 0)
                    {
                        if (SystemRunmode_cool.Contains(iduRunmode_6))
                        {
                            pipeline15_4.Stop();
                            pipeline15_5.Stop();
                            pipeline15_11.Stop();
                        }
                        else if (iduRunmode_6 == SystemDiagramRunmode.制热)
                        {
                            pipeline15_4.Stop();
                            pipeline15_5.Stop();
                            pipeline15_6.Stop();
                            pipeline15_7.Stop();
                        }
                    }
                    else
                    {
                        if (SystemRunmode_cool.Contains(iduRunmode_6) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                        {
                            pipeline15_4.Stop();
                            pipeline15_5.Stop();
                            pipeline15_6.SetColor = colorHeat_Shallow;
                            pipeline15_6.Direction = OrientationEnum.Forward;
                            pipeline15_7.SetColor = colorHeat_Shallow;
                            pipeline15_7.Direction = OrientationEnum.Forward;
                            pipeline15_11.SetColor = colorHeat_Shallow;
                            pipeline15_11.Direction = OrientationEnum.Forward;
                            // 15_15 is driven only when Ms_Merge_6 is set. No branch in this
                            // method stops it, so it keeps its last colour and direction.
                            if (Ms_Merge_6)
                            {
                                pipeline15_15.SetColor = colorHeat_Shallow;
                                pipeline15_15.Direction = OrientationEnum.Reverse;
                            }

                        }
                        else if (iduRunmode_6 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                        {
                            pipeline15_6.Stop();
                            pipeline15_4.SetColor = colorHeat_Shallow;
                            pipeline15_4.Direction = OrientationEnum.Reverse;
                            pipeline15_5.SetColor = colorHeat_Shallow;
                            pipeline15_5.Direction = OrientationEnum.Reverse;
                            pipeline15_7.SetColor = colorHeat_Shallow;
                            pipeline15_7.Direction = OrientationEnum.Reverse;
                        }

                    }
                }
            });
        }
        #endregion

        #region F_EXVD2
        /// <summary>
        /// Mirrors F-EXVD1 on segments 15_1 to 15_3, with the same special value 2250 and the mode
        /// source chosen by Ms_Merge_5. In the merged branch it also drives 15_14, and in cooling
        /// 15_11. In the unmerged branch it drives 15_16 when Ms_Merge_6 is set.
        /// </summary>
        void SysDiagram_Ms_F_ExvD2(int value)
        {
            //界面呈現開度與管道流向
            this.Dispatcher.Invoke(delegate ()
            {
                if (Ms_Merge_5)
                {

                    if (iduRunmode_5 == SystemDiagramRunmode.关机 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline15_1.Stop();
                        pipeline15_2.Stop();
                        pipeline15_3.Stop();
                    }


                    // At 2250 neither 15_14 nor 15_11 is changed, so they keep the state from an
                    // earlier call.
                    if (value == 2250)
                    {
                        //冷媒動畫與開度
                        if (SystemRunmode_cool.Contains(iduRunmode_5) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                        {
                            pipeline15_1.Stop();
                            pipeline15_3.Stop();
                            pipeline15_2.SetColor = colorCool;
                            pipeline15_2.Direction = OrientationEnum.Reverse;
                        }
                        else if (iduRunmode_5 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                        {
                            pipeline15_1.Stop();
                            pipeline15_2.Stop();
                            pipeline15_3.SetColor = colorHeat_Deep;
                            pipeline15_3.Direction = OrientationEnum.Forward;
                        }
                    }
                    else
                    {
                        if (SystemRunmode_cool.Contains(iduRunmode_5) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                        {
                            pipeline15_3.Stop();
                            pipeline15_1.SetColor = colorCool;
                            pipeline15_1.Direction = OrientationEnum.Reverse;
                            pipeline15_2.SetColor = colorCool;
                            pipeline15_2.Direction = OrientationEnum.Reverse;

                            pipeline15_14.SetColor = colorCool;
                            pipeline15_14.Direction = OrientationEnum.Forward;
                            // 15_11 is also written by F-EXVC2. In cooling, a zero F-EXVC2 value
                            // stops it while this line runs it, so the segment shows whichever of
                            // the two callbacks ran last.
                            pipeline15_11.SetColor = colorHeat_Shallow;
                            pipeline15_11.Direction = OrientationEnum.Forward;
                        }
                        else if (iduRunmode_5 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                        {
                            pipeline15_1.Stop();
                            pipeline15_2.SetColor = colorHeat_Deep;
                            pipeline15_2.Direction = OrientationEnum.Forward;
                            pipeline15_3.SetColor = colorHeat_Deep;
                            pipeline15_3.Direction = OrientationEnum.Forward;

                            // In heating 15_14 flips to reverse with the deep heat colour, the
                            // opposite of its cooling direction.
                            pipeline15_14.SetColor = colorHeat_Deep;
                            pipeline15_14.Direction = OrientationEnum.Reverse;
                        }
                    }
                }
                else
                {
                    // The unmerged guard reads iduRunmode_6 but still only compressor 1.
                    if (iduRunmode_6 == SystemDiagramRunmode.关机 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline15_1.Stop();
                        pipeline15_2.Stop();
                        pipeline15_3.Stop();
                    }


                    // The 2250 case never touches 15_16, even when Ms_Merge_6 is set.
                    if (value == 2250)
                    {
                        //冷媒動畫與開度
                        if (SystemRunmode_cool.Contains(iduRunmode_6) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                        {
                            pipeline15_1.Stop();
                            pipeline15_3.Stop();
                            pipeline15_2.SetColor = colorCool;
                            pipeline15_2.Direction = OrientationEnum.Reverse;
                        }
                        else if (iduRunmode_6 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                        {
                            pipeline15_1.Stop();
                            pipeline15_2.Stop();
                            pipeline15_3.SetColor = colorHeat_Deep;
                            pipeline15_3.Direction = OrientationEnum.Forward;
                        }
                    }
                    else
                    {
                        if (SystemRunmode_cool.Contains(iduRunmode_6) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                        {
                            pipeline15_3.Stop();
                            pipeline15_1.SetColor = colorCool;
                            pipeline15_1.Direction = OrientationEnum.Reverse;
                            pipeline15_2.SetColor = colorCool;
                            pipeline15_2.Direction = OrientationEnum.Reverse;
                            // 15_16 runs forward in cool colour in cooling, and in reverse with
                            // deep heat in heating below, only under Ms_Merge_6.
                            if (Ms_Merge_6)
                            {
                                pipeline15_16.SetColor = colorCool;
                                pipeline15_16.Direction = OrientationEnum.Forward;
                            }
                        }
                        else if (iduRunmode_6 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                        {
                            pipeline15_1.Stop();
                            pipeline15_2.SetColor = colorHeat_Deep;
                            pipeline15_2.Direction = OrientationEnum.Forward;
                            pipeline15_3.SetColor = colorHeat_Deep;
                            pipeline15_3.Direction = OrientationEnum.Forward;
                            if (Ms_Merge_6)
                            {
                                pipeline15_16.SetColor = colorHeat_Deep;
                                pipeline15_16.Direction = OrientationEnum.Reverse;
                            }
                        }
                    }
                }
            });
        }
        #endregion
        #endregion
        /// <summary>
        /// storyboard is passed by ref so the caller's field is replaced when a storyboard is
        /// created or discarded. Off mode or a speed of exactly 0 tears the animation down. Any
        /// other speed either builds a new storyboard or retunes the existing one.
        /// </summary>
        private void FanSpeedControl(ref Storyboard storyboard, Image img, RunModeEnum runMode, double speed)
        {
            if (runMode == RunModeEnum.关机 || speed == 0)
            {
                // The null-conditional call does nothing when no storyboard exists. Remove(img)
                // undoes a storyboard that was begun as controllable on img, which the Begin call
                // below does.
                storyboard?.Remove(img);
                storyboard = null;
            }
            else
            {
                // When IsEmpty() reports true, a new Storyboard is created and handed to
                // StoryByOrient with 0 and the speed, so the caller's field holds the new instance
                // afterwards.
                if (storyboard.IsEmpty())
                {
                    storyboard = new Storyboard();
                    StoryByOrient(storyboard, img, 0, speed);
                }
                else
                {
                    // The speed is used directly as the playback ratio, so 2 plays twice as fast
                    // as 1. Begin(img, true) restarts the storyboard as controllable on img, which
                    // the Remove call above relies on.
                    storyboard.SpeedRatio = speed;
                    storyboard.Begin(img, true);
                }
            }
        }

        /// <summary>
        /// Sets an indoor unit's image from its mode. Only 关机, 制冷, 制热, 送风 and 除湿 are mapped. Any
        /// other value, such as 主制冷 or 主制热, leaves the image as it was.
        /// </summary>
        private void IduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            switch (runMode)
            {
                case SystemDiagramRunmode.关机:
                    {
                        image.Source = Properties.Resources.IDU_off.BitmapToBitmapSource();
                    }
                    break;
                case SystemDiagramRunmode.制冷:
                    {
                        image.Source = Properties.Resources.IDU_EVAP.BitmapToBitmapSource();
                    }
                    break;
                case SystemDiagramRunmode.制热:
                    {
                        image.Source = Properties.Resources.IDU_COND.BitmapToBitmapSource();
                    }
                    break;
                case SystemDiagramRunmode.送风:
                    {
                        image.Source = Properties.Resources.IDU_Fan.BitmapToBitmapSource();
                    }
                    break;
                case SystemDiagramRunmode.除湿:
                    {
                        image.Source = Properties.Resources.IDU_Dry.BitmapToBitmapSource();
                    }
                    break;
            }
        }
        #region 室外機運行狀態
        /// <summary>
        /// oduRunmode is stored before any image changes. The two ifs that follow split off from
        /// on. Off resets all three coil images and both four-way valve images and calls
        /// INVRunSttaus with false. Any other mode turns the valves on and passes whether
        /// compressor 1 is running.
        /// </summary>
        private void OduRunMode(SystemDiagramRunmode runMode)
        {
            oduRunmode = runMode;

            if (runMode != SystemDiagramRunmode.关机)
            {
                img_odu_ESC_1.Source = Properties.Resources.four_way_valve_on.BitmapToBitmapSource();
                img_odu_ESC_2.Source = Properties.Resources.four_way_valve_on.BitmapToBitmapSource();
                // Only compressor 1 decides the running flag here. Compressor 2 is not considered.
                INVRunSttaus(runMode, Odu_CompressorSpeed1 > 0);
            }



            if (runMode == SystemDiagramRunmode.关机)
            {
                img_odu_evap_1.Source = Properties.Resources.condenser_off.BitmapToBitmapSource();
                img_odu_evap_2.Source = Properties.Resources.condenser_off.BitmapToBitmapSource();
                img_odu_evap_3.Source = Properties.Resources.condenser_off.BitmapToBitmapSource();



                img_odu_ESC_1.Source = Properties.Resources.four_way_valve_off.BitmapToBitmapSource();
                img_odu_ESC_2.Source = Properties.Resources.four_way_valve_off.BitmapToBitmapSource();
                INVRunSttaus(runMode, false);
            }
            // These mode checks are separate ifs, but the modes are distinct values, so at most
            // one coil block runs. 送风 and 除湿 reach neither block and change only the valve images.
            // img_odu_evap_2 is changed only when the mode is off.
            if (runMode == SystemDiagramRunmode.制冷 || runMode == SystemDiagramRunmode.主制冷)
            {
                img_odu_evap_1.Source = Properties.Resources.condenser_cond.BitmapToBitmapSource();
                img_odu_evap_3.Source = Properties.Resources.condenser_cond.BitmapToBitmapSource();
            }

            if (runMode == SystemDiagramRunmode.制热 || runMode == SystemDiagramRunmode.主制热)
            {
                // Heating switches coil 1 to the condenser_Evap image, while coil 3 shows
                // condenser_cond in both cooling and heating.
                img_odu_evap_1.Source = Properties.Resources.condenser_Evap.BitmapToBitmapSource();
                img_odu_evap_3.Source = Properties.Resources.condenser_cond.BitmapToBitmapSource();
            }

        }
        #endregion
    }
}
