/*
 * Turns valve readings, indoor and outdoor run modes and compressor speeds into the animated state
 * of the system diagram. Each valve handler runs on the UI thread. A merge flag picks which indoor
 * unit's mode governs the pipe group. The handler then runs a series of independent checks that
 * stop, recolour or reverse single pipeline segments. The checks are not chained with else, so one
 * call can match more than one of them (for example a shutdown and a closed valve), and the later
 * check sets the final state. The results depend on the shared run-mode, compressor-speed,
 * merge-flag and colour fields as they stand at the time of the call. Fan, indoor and outdoor
 * helpers swap storyboards and images for the matching units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using frontend.Properties;
using model;
using util;

namespace frontend.Controll.SystemDiagram.HR
{
    /// <summary>
    /// HR_Sys_Compress2.xaml 的交互逻辑
    /// </summary>
    public partial class HR_Sys_Compress2 : SystemDiagramBaseV8
    {
        #region [四通阀数据]
        /// <summary>
        /// Updates segments 4–7, 11 and 13/15 of pipe group 12 from one valve reading: 0 counts as
        /// closed and any other value as open. Example: value 120, indoor mode in
        /// SystemRunmode_cool, Odu_CompressorSpeed1 = 40. Only the open-while-cooling block runs;
        /// it stops 4 and 5 and animates 6, 7 and 11 forward in colorHeat_Shallow. If the valve is
        /// open, a compressor runs, and the mode is neither in the cool set nor 制热, no block
        /// matches and every segment keeps its previous state.
        /// </summary>
        private void SysDiagram_MsExvC4(int value)
        {
            // Dispatcher.Invoke runs the body synchronously on the UI thread, which owns the
            // pipeline controls, so the calling thread waits until the updates finish.
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Ms_Merge_3 decides whose run mode drives this group: iduRunmode_3 when set,
                // iduRunmode_4 otherwise. Only the merged branch touches segment 13, and only the
                // other branch touches segment 15.
                if (this.Ms_Merge_3)
                {
                    // Stops the four main segments when the indoor unit is off or when neither
                    // compressor has a speed above zero. Example: speed1 = 0 and speed2 = 35 make
                    // the second part false, so nothing stops here. Segments 11 and 13 are not
                    // stopped by this check.
                    if (iduRunmode_3 == SystemDiagramRunmode.关机 || (this.Odu_CompressorSpeed1 <= 0 && !(this.Odu_CompressorSpeed2 > 0)))
                    {
                        this.pipeline12_4.Stop();
                        this.pipeline12_5.Stop();
                        this.pipeline12_6.Stop();
                        this.pipeline12_7.Stop();
                    }
                    // The closed-valve checks do not test compressor speed, so a closed valve
                    // stops these segments even while the compressors run. While cooling, segment
                    // 11 is stopped as well.
                    if (value == 0 && SystemRunmode_cool.Contains(iduRunmode_3))
                    {
                        this.pipeline12_4.Stop();
                        this.pipeline12_5.Stop();
                        this.pipeline12_6.Stop();
                        this.pipeline12_7.Stop();
                        this.pipeline12_11.Stop();
                    }
                    // A closed valve while heating stops 4, 5 and 6 in this branch; segment 7 is
                    // left as the earlier checks set it.
                    if (value == 0 && iduRunmode_3 == SystemDiagramRunmode.制热)
                    {
                        this.pipeline12_4.Stop();
                        this.pipeline12_5.Stop();
                        this.pipeline12_6.Stop();
                    }

                    // Open valve while cooling with a compressor running: 4 and 5 go idle, flow is
                    // shown through 6, 7 and 11 running forward, and 13 runs in reverse.
                    if (value != 0 && SystemRunmode_cool.Contains(iduRunmode_3) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline12_4.Stop();
                        this.pipeline12_5.Stop();
                        this.pipeline12_6.SetColor = colorHeat_Shallow; this.pipeline12_6.Direction = OrientationEnum.Forward;
                        this.pipeline12_7.SetColor = colorHeat_Shallow; this.pipeline12_7.Direction = OrientationEnum.Forward;
                        this.pipeline12_11.SetColor = colorHeat_Shallow; this.pipeline12_11.Direction = OrientationEnum.Forward;
                        this.pipeline12_13.SetColor = colorHeat_Shallow; this.pipeline12_13.Direction = OrientationEnum.Reverse;
                    }
                    // Open valve while heating: 6 stops and 4, 5 and 7 animate in reverse. Segment
                    // 11 is not touched, so it keeps any state an earlier cooling call gave it.
                    if (value != 0 && iduRunmode_3 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline12_6.Stop();
                        this.pipeline12_4.SetColor = colorHeat_Shallow; this.pipeline12_4.Direction = OrientationEnum.Reverse;
                        this.pipeline12_5.SetColor = colorHeat_Shallow; this.pipeline12_5.Direction = OrientationEnum.Reverse;
                        this.pipeline12_7.SetColor = colorHeat_Shallow; this.pipeline12_7.Direction = OrientationEnum.Reverse;
                    }
                }
                else
                {
                    // Same sequence as the merged branch, but keyed on iduRunmode_4.
                    if (iduRunmode_4 == SystemDiagramRunmode.关机 || (this.Odu_CompressorSpeed1 <= 0 && !(this.Odu_CompressorSpeed2 > 0)))
                    {
                        this.pipeline12_4.Stop();
                        this.pipeline12_5.Stop();
                        this.pipeline12_6.Stop();
                        this.pipeline12_7.Stop();
                    }
                    if (value == 0 && SystemRunmode_cool.Contains(iduRunmode_4))
                    {
                        this.pipeline12_4.Stop();
                        this.pipeline12_5.Stop();
                        this.pipeline12_6.Stop();
                        this.pipeline12_7.Stop();
                        this.pipeline12_11.Stop();
                    }
                    if (value == 0 && iduRunmode_4 == SystemDiagramRunmode.制热)
                    {
                        this.pipeline12_4.Stop();
                        this.pipeline12_5.Stop();
                        this.pipeline12_7.Stop();
                        this.pipeline12_6.Stop();
                    }

                    if (value != 0 && SystemRunmode_cool.Contains(iduRunmode_4) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline12_4.Stop();
                        this.pipeline12_5.Stop();
                        this.pipeline12_6.SetColor = colorHeat_Shallow; this.pipeline12_6.Direction = OrientationEnum.Forward;
                        this.pipeline12_7.SetColor = colorHeat_Shallow; this.pipeline12_7.Direction = OrientationEnum.Forward;
                        this.pipeline12_11.SetColor = colorHeat_Shallow; this.pipeline12_11.Direction = OrientationEnum.Forward;
                        // Segment 15 is animated only when Ms_Merge_4 is set. When the flag is
                        // clear, this method neither starts nor stops segment 15.
                        if (Ms_Merge_4)
                        {
                            this.pipeline12_15.SetColor = colorHeat_Shallow; this.pipeline12_15.Direction = OrientationEnum.Reverse;
                        }
                    }
                    if (value != 0 && iduRunmode_4 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline12_6.Stop();
                        this.pipeline12_4.SetColor = colorHeat_Shallow; this.pipeline12_4.Direction = OrientationEnum.Reverse;
                        this.pipeline12_5.SetColor = colorHeat_Shallow; this.pipeline12_5.Direction = OrientationEnum.Reverse;
                        this.pipeline12_7.SetColor = colorHeat_Shallow; this.pipeline12_7.Direction = OrientationEnum.Reverse;
                    }
                }
            }));
        }
        /// <summary>
        /// Updates segments 1–3 and 14/16 of group 12 from a second valve reading. The reading is
        /// compared with exactly 2250. That value selects the narrow path: only segment 2 while
        /// cooling, only segment 3 while heating. Any other value, including 0 or 2249, selects the
        /// wider path. Every value-based check here also requires a running compressor, so with
        /// both speeds at zero only the stop check applies.
        /// </summary>
        private void SysDiagram_MsExvD4(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Ms_Merge_3 again selects iduRunmode_3 or iduRunmode_4, as in SysDiagram_MsExvC4,
                // so both valve handlers for group 12 read the same mode.
                if (this.Ms_Merge_3)
                {
                    // Besides segments 1–3, this merged stop check also stops 14, which only the
                    // merged branch animates.
                    if (iduRunmode_3 == SystemDiagramRunmode.关机 || (this.Odu_CompressorSpeed1 <= 0 && !(this.Odu_CompressorSpeed2 > 0)))
                    {
                        this.pipeline12_1.Stop();
                        this.pipeline12_2.Stop();
                        this.pipeline12_3.Stop();
                        this.pipeline12_14.Stop();
                    }
                    // Exactly 2250 while cooling leaves only segment 2 running, reversed in
                    // colorCool. Neither 2250 case touches segment 14, so it keeps its earlier
                    // state.
                    if (value == 2250 && SystemRunmode_cool.Contains(iduRunmode_3) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline12_1.Stop();
                        this.pipeline12_3.Stop();
                        this.pipeline12_2.SetColor = colorCool; this.pipeline12_2.Direction = OrientationEnum.Reverse;
                    }
                    // Exactly 2250 while heating leaves only segment 3 running, forward in
                    // colorHeat_Deep.
                    if (value == 2250 && iduRunmode_3 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline12_1.Stop();
                        this.pipeline12_2.Stop();
                        this.pipeline12_3.SetColor = colorHeat_Deep; this.pipeline12_3.Direction = OrientationEnum.Forward;
                    }

                    // Any other value while cooling runs 1 and 2 in reverse in colorCool and 14
                    // forward. It also recolours pipeline11_11 of group 11, the only segment
                    // outside group 12 that this method changes.
                    if (value != 2250 && SystemRunmode_cool.Contains(iduRunmode_3) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline12_3.Stop();
                        this.pipeline12_1.SetColor = colorCool; this.pipeline12_1.Direction = OrientationEnum.Reverse;
                        this.pipeline12_2.SetColor = colorCool; this.pipeline12_2.Direction = OrientationEnum.Reverse;
                        this.pipeline12_14.SetColor = colorCool; this.pipeline12_14.Direction = OrientationEnum.Forward;
                        this.pipeline11_11.SetColor = colorHeat_Shallow; this.pipeline11_11.Direction = OrientationEnum.Forward;
                    }
                    // Heating reverses the roles: 1 stops, 2 and 3 run forward in colorHeat_Deep,
                    // and 14 runs in reverse.
                    if (value != 2250 && iduRunmode_3 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline12_1.Stop();
                        this.pipeline12_2.SetColor = colorHeat_Deep; this.pipeline12_2.Direction = OrientationEnum.Forward;
                        this.pipeline12_3.SetColor = colorHeat_Deep; this.pipeline12_3.Direction = OrientationEnum.Forward;
                        this.pipeline12_14.SetColor = colorHeat_Deep; this.pipeline12_14.Direction = OrientationEnum.Reverse;
                    }
                }
                else
                {
                    // Unlike the merged branch, this stop check covers only 1–3. Segment 16 is set
                    // but never stopped by this method.
                    if (iduRunmode_4 == SystemDiagramRunmode.关机 || (this.Odu_CompressorSpeed1 <= 0 && !(this.Odu_CompressorSpeed2 > 0)))
                    {
                        this.pipeline12_1.Stop();
                        this.pipeline12_2.Stop();
                        this.pipeline12_3.Stop();
                    }
                    if (value == 2250 && SystemRunmode_cool.Contains(iduRunmode_4) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline12_1.Stop();
                        this.pipeline12_3.Stop();
                        this.pipeline12_2.SetColor = colorCool; this.pipeline12_2.Direction = OrientationEnum.Reverse;
                    }
                    if (value == 2250 && iduRunmode_4 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline12_1.Stop();
                        this.pipeline12_2.Stop();
                        this.pipeline12_3.SetColor = colorHeat_Deep; this.pipeline12_3.Direction = OrientationEnum.Forward;
                    }

                    if (value != 2250 && SystemRunmode_cool.Contains(iduRunmode_4) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline12_3.Stop();
                        this.pipeline12_1.SetColor = colorCool; this.pipeline12_1.Direction = OrientationEnum.Reverse;
                        this.pipeline12_2.SetColor = colorCool; this.pipeline12_2.Direction = OrientationEnum.Reverse;
                        // Segment 16 joins only when Ms_Merge_4 is set. Its colour and direction
                        // follow the mode: colorCool forward for cooling, colorHeat_Deep reverse
                        // for heating.
                        if (Ms_Merge_4)
                        {
                            this.pipeline12_16.SetColor = colorCool; this.pipeline12_16.Direction = OrientationEnum.Forward;
                        }
                    }
                    if (value != 2250 && iduRunmode_4 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline12_1.Stop();
                        this.pipeline12_2.SetColor = colorHeat_Deep; this.pipeline12_2.Direction = OrientationEnum.Forward;
                        this.pipeline12_3.SetColor = colorHeat_Deep; this.pipeline12_3.Direction = OrientationEnum.Forward;
                        if (Ms_Merge_4)
                        {
                            this.pipeline12_16.SetColor = colorHeat_Deep; this.pipeline12_16.Direction = OrientationEnum.Reverse;
                        }
                    }
                }
            }));
        }
        #endregion

        #region [电子阀数据]
        /// <summary>
        /// Handles the valve for pipe group 14, driven only by iduRunmode_5 with no merge flag.
        /// Otherwise it follows the closed-or-open rules of SysDiagram_MsExvC4: 0 is closed,
        /// anything else open. Open while cooling animates 6, 7 and 11 forward; open while heating
        /// animates 4, 5 and 7 in reverse. No extra merge segment such as 13 or 15 exists for this
        /// group here.
        /// </summary>
        private void SysDiagram_Ms_F_ExvC1(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Stops the main segments when iduRunmode_5 is off or when neither compressor
                // speed is above zero.
                if (iduRunmode_5 == SystemDiagramRunmode.关机 || (this.Odu_CompressorSpeed1 <= 0 && !(this.Odu_CompressorSpeed2 > 0)))
                {
                    this.pipeline14_4.Stop();
                    this.pipeline14_5.Stop();
                    this.pipeline14_6.Stop();
                    this.pipeline14_7.Stop();
                }
                // A closed valve while cooling also stops segment 11, whatever the compressor
                // speeds are.
                if (value == 0 && SystemRunmode_cool.Contains(iduRunmode_5))
                {
                    this.pipeline14_4.Stop();
                    this.pipeline14_5.Stop();
                    this.pipeline14_6.Stop();
                    this.pipeline14_7.Stop();
                    this.pipeline14_11.Stop();
                }
                // Valve closed while heating stops all of segments 4–7.
                if (value == 0 && iduRunmode_5 == SystemDiagramRunmode.制热)
                {
                    this.pipeline14_4.Stop();
                    this.pipeline14_5.Stop();
                    this.pipeline14_6.Stop();
                    this.pipeline14_7.Stop();
                }

                if (value != 0 && SystemRunmode_cool.Contains(iduRunmode_5) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                {
                    this.pipeline14_4.Stop();
                    this.pipeline14_5.Stop();
                    this.pipeline14_6.SetColor = colorHeat_Shallow; this.pipeline14_6.Direction = OrientationEnum.Forward;
                    this.pipeline14_7.SetColor = colorHeat_Shallow; this.pipeline14_7.Direction = OrientationEnum.Forward;
                    this.pipeline14_11.SetColor = colorHeat_Shallow; this.pipeline14_11.Direction = OrientationEnum.Forward;
                }
                // Segment 11 is not reset here. After a switch from cooling to heating it keeps
                // its forward animation unless a closed-valve cooling call stopped it.
                if (value != 0 && iduRunmode_5 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                {
                    this.pipeline14_6.Stop();
                    this.pipeline14_4.SetColor = colorHeat_Shallow; this.pipeline14_4.Direction = OrientationEnum.Reverse;
                    this.pipeline14_5.SetColor = colorHeat_Shallow; this.pipeline14_5.Direction = OrientationEnum.Reverse;
                    this.pipeline14_7.SetColor = colorHeat_Shallow; this.pipeline14_7.Direction = OrientationEnum.Reverse;
                }
            }));
        }
        /// <summary>
        /// Segments 1–3 of group 14 follow the 2250 rule of SysDiagram_MsExvD4. Exactly 2250 leaves
        /// a single segment running: 2 reversed in colorCool while cooling, 3 forward in
        /// colorHeat_Deep while heating. Any other value runs 1 and 2 reversed for cooling, or 2
        /// and 3 forward for heating. There is no merge flag and no segment 14 or 16 here.
        /// </summary>
        private void SysDiagram_Ms_F_ExvD1(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The stop check runs even when a later check will restart some of these segments,
                // because they share no else chain.
                if (iduRunmode_5 == SystemDiagramRunmode.关机 || (this.Odu_CompressorSpeed1 <= 0 && !(this.Odu_CompressorSpeed2 > 0)))
                {
                    this.pipeline14_1.Stop();
                    this.pipeline14_2.Stop();
                    this.pipeline14_3.Stop();
                }
                if (value == 2250 && SystemRunmode_cool.Contains(iduRunmode_5) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                {
                    this.pipeline14_1.Stop();
                    this.pipeline14_3.Stop();
                    this.pipeline14_2.SetColor = colorCool; this.pipeline14_2.Direction = OrientationEnum.Reverse;
                }
                if (value == 2250 && iduRunmode_5 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                {
                    this.pipeline14_1.Stop();
                    this.pipeline14_2.Stop();
                    this.pipeline14_3.SetColor = colorHeat_Deep; this.pipeline14_3.Direction = OrientationEnum.Forward;
                }

                // Any value other than 2250 while cooling stops 3 and runs 1 and 2 reversed in
                // colorCool.
                if (value != 2250 && SystemRunmode_cool.Contains(iduRunmode_5) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                {
                    this.pipeline14_3.Stop();
                    this.pipeline14_1.SetColor = colorCool; this.pipeline14_1.Direction = OrientationEnum.Reverse;
                    this.pipeline14_2.SetColor = colorCool; this.pipeline14_2.Direction = OrientationEnum.Reverse;
                }
                if (value != 2250 && iduRunmode_5 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                {
                    this.pipeline14_1.Stop();
                    this.pipeline14_2.SetColor = colorHeat_Deep; this.pipeline14_2.Direction = OrientationEnum.Forward;
                    this.pipeline14_3.SetColor = colorHeat_Deep; this.pipeline14_3.Direction = OrientationEnum.Forward;
                }
            }));
        }

        /// <summary>
        /// Applies the logic of SysDiagram_MsExvC4 to group 15. Ms_Merge_5 chooses between
        /// iduRunmode_5 and iduRunmode_6, and Ms_Merge_6 gates segment 15. In both branches a
        /// closed valve while heating stops all of 4–7.
        /// </summary>
        private void SysDiagram_Ms_F_ExvC2(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // When merged, group 15 reads iduRunmode_5, the same mode that drives group 14, so
                // both groups then follow one indoor unit's mode.
                if (this.Ms_Merge_5)
                {
                    if (iduRunmode_5 == SystemDiagramRunmode.关机 || (this.Odu_CompressorSpeed1 <= 0 && !(this.Odu_CompressorSpeed2 > 0)))
                    {
                        this.pipeline15_4.Stop();
                        this.pipeline15_5.Stop();
                        this.pipeline15_6.Stop();
                        this.pipeline15_7.Stop();
                    }
                    if (value == 0 && SystemRunmode_cool.Contains(iduRunmode_5))
                    {
                        this.pipeline15_4.Stop();
                        this.pipeline15_5.Stop();
                        this.pipeline15_6.Stop();
                        this.pipeline15_7.Stop();
                        this.pipeline15_11.Stop();
                    }
                    if (value == 0 && iduRunmode_5 == SystemDiagramRunmode.制热)
                    {
                        this.pipeline15_4.Stop();
                        this.pipeline15_5.Stop();
                        this.pipeline15_6.Stop();
                        this.pipeline15_7.Stop();
                    }

                    if (value != 0 && SystemRunmode_cool.Contains(iduRunmode_5) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline15_4.Stop();
                        this.pipeline15_5.Stop();
                        this.pipeline15_6.SetColor = colorHeat_Shallow; this.pipeline15_6.Direction = OrientationEnum.Forward;
                        this.pipeline15_7.SetColor = colorHeat_Shallow; this.pipeline15_7.Direction = OrientationEnum.Forward;
                        this.pipeline15_11.SetColor = colorHeat_Shallow; this.pipeline15_11.Direction = OrientationEnum.Forward;
                        this.pipeline15_13.SetColor = colorHeat_Shallow; this.pipeline15_13.Direction = OrientationEnum.Reverse;
                    }
                    if (value != 0 && iduRunmode_5 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline15_6.Stop();
                        this.pipeline15_4.SetColor = colorHeat_Shallow; this.pipeline15_4.Direction = OrientationEnum.Reverse;
                        this.pipeline15_5.SetColor = colorHeat_Shallow; this.pipeline15_5.Direction = OrientationEnum.Reverse;
                        this.pipeline15_7.SetColor = colorHeat_Shallow; this.pipeline15_7.Direction = OrientationEnum.Reverse;
                    }
                }
                else
                {
                    // Unmerged, the group follows iduRunmode_6, and segment 13 is never touched in
                    // this branch.
                    if (iduRunmode_6 == SystemDiagramRunmode.关机 || (this.Odu_CompressorSpeed1 <= 0 && !(this.Odu_CompressorSpeed2 > 0)))
                    {
                        this.pipeline15_4.Stop();
                        this.pipeline15_5.Stop();
                        this.pipeline15_6.Stop();
                        this.pipeline15_7.Stop();
                    }
                    if (value == 0 && SystemRunmode_cool.Contains(iduRunmode_6))
                    {
                        this.pipeline15_4.Stop();
                        this.pipeline15_5.Stop();
                        this.pipeline15_6.Stop();
                        this.pipeline15_7.Stop();
                        this.pipeline15_11.Stop();
                    }
                    if (value == 0 && iduRunmode_6 == SystemDiagramRunmode.制热)
                    {
                        this.pipeline15_4.Stop();
                        this.pipeline15_5.Stop();
                        this.pipeline15_6.Stop();
                        this.pipeline15_7.Stop();
                    }

                    if (value != 0 && SystemRunmode_cool.Contains(iduRunmode_6) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline15_4.Stop();
                        this.pipeline15_5.Stop();
                        this.pipeline15_6.SetColor = colorHeat_Shallow; this.pipeline15_6.Direction = OrientationEnum.Forward;
                        this.pipeline15_7.SetColor = colorHeat_Shallow; this.pipeline15_7.Direction = OrientationEnum.Forward;
                        this.pipeline15_11.SetColor = colorHeat_Shallow; this.pipeline15_11.Direction = OrientationEnum.Forward;
                        // Segment 15 is animated only when Ms_Merge_6 is set; nothing in this
                        // method stops it.
                        if (Ms_Merge_6)
                        {
                            this.pipeline15_15.SetColor = colorHeat_Shallow; this.pipeline15_15.Direction = OrientationEnum.Reverse;
                        }
                    }
                    if (value != 0 && iduRunmode_6 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline15_6.Stop();
                        this.pipeline15_4.SetColor = colorHeat_Shallow; this.pipeline15_4.Direction = OrientationEnum.Reverse;
                        this.pipeline15_5.SetColor = colorHeat_Shallow; this.pipeline15_5.Direction = OrientationEnum.Reverse;
                        this.pipeline15_7.SetColor = colorHeat_Shallow; this.pipeline15_7.Direction = OrientationEnum.Reverse;
                    }
                }
            }));
        }
        /// <summary>
        /// Group 15 counterpart of SysDiagram_MsExvD4. Exactly 2250 versus any other value picks
        /// the narrow or wide path. Ms_Merge_5 picks the mode source, and Ms_Merge_6 gates segment
        /// 16.
        /// </summary>
        private void SysDiagram_Ms_F_ExvD2(int value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The merged branch reads iduRunmode_5 and also covers segment 14 in its stop and
                // heating checks.
                if (this.Ms_Merge_5)
                {
                    if (iduRunmode_5 == SystemDiagramRunmode.关机 || (this.Odu_CompressorSpeed1 <= 0 && !(this.Odu_CompressorSpeed2 > 0)))
                    {
                        this.pipeline15_1.Stop();
                        this.pipeline15_2.Stop();
                        this.pipeline15_3.Stop();
                        this.pipeline15_14.Stop();
                    }
                    if (value == 2250 && SystemRunmode_cool.Contains(iduRunmode_5) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline15_1.Stop();
                        this.pipeline15_3.Stop();
                        this.pipeline15_2.SetColor = colorCool; this.pipeline15_2.Direction = OrientationEnum.Reverse;
                    }
                    if (value == 2250 && iduRunmode_5 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline15_1.Stop();
                        this.pipeline15_2.Stop();
                        this.pipeline15_3.SetColor = colorHeat_Deep; this.pipeline15_3.Direction = OrientationEnum.Forward;
                    }

                    if (value != 2250 && SystemRunmode_cool.Contains(iduRunmode_5) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline15_3.Stop();
                        this.pipeline15_1.SetColor = colorCool; this.pipeline15_1.Direction = OrientationEnum.Reverse;
                        this.pipeline15_2.SetColor = colorCool; this.pipeline15_2.Direction = OrientationEnum.Reverse;
                        this.pipeline15_14.SetColor = colorCool; this.pipeline15_14.Direction = OrientationEnum.Forward;
                        // In this merged cooling path, segment 11 of group 15 itself is
                        // recoloured, whereas SysDiagram_MsExvD4 recolours pipeline11_11 of group
                        // 11.
                        this.pipeline15_11.SetColor = colorHeat_Shallow; this.pipeline15_11.Direction = OrientationEnum.Forward;
                    }
                    if (value != 2250 && iduRunmode_5 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline15_1.Stop();
                        this.pipeline15_2.SetColor = colorHeat_Deep; this.pipeline15_2.Direction = OrientationEnum.Forward;
                        this.pipeline15_3.SetColor = colorHeat_Deep; this.pipeline15_3.Direction = OrientationEnum.Forward;
                        this.pipeline15_14.SetColor = colorHeat_Deep; this.pipeline15_14.Direction = OrientationEnum.Reverse;
                    }
                }
                else
                {
                    // The unmerged stop check covers 1–3 only; this method never stops segment 16.
                    if (iduRunmode_6 == SystemDiagramRunmode.关机 || (this.Odu_CompressorSpeed1 <= 0 && !(this.Odu_CompressorSpeed2 > 0)))
                    {
                        this.pipeline15_1.Stop();
                        this.pipeline15_2.Stop();
                        this.pipeline15_3.Stop();
                    }
                    if (value == 2250 && SystemRunmode_cool.Contains(iduRunmode_6) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline15_1.Stop();
                        this.pipeline15_3.Stop();
                        this.pipeline15_2.SetColor = colorCool; this.pipeline15_2.Direction = OrientationEnum.Reverse;
                    }
                    if (value == 2250 && iduRunmode_6 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline15_1.Stop();
                        this.pipeline15_2.Stop();
                        this.pipeline15_3.SetColor = colorHeat_Deep; this.pipeline15_3.Direction = OrientationEnum.Forward;
                    }

                    if (value != 2250 && SystemRunmode_cool.Contains(iduRunmode_6) && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline15_3.Stop();
                        this.pipeline15_1.SetColor = colorCool; this.pipeline15_1.Direction = OrientationEnum.Reverse;
                        this.pipeline15_2.SetColor = colorCool; this.pipeline15_2.Direction = OrientationEnum.Reverse;
                        // Segment 16 is set only when Ms_Merge_6 is set, forward in colorCool here
                        // and reverse in colorHeat_Deep for heating.
                        if (Ms_Merge_6)
                        {
                            this.pipeline15_16.SetColor = colorCool; this.pipeline15_16.Direction = OrientationEnum.Forward;
                        }
                    }
                    if (value != 2250 && iduRunmode_6 == SystemDiagramRunmode.制热 && (this.Odu_CompressorSpeed1 > 0 || this.Odu_CompressorSpeed2 > 0))
                    {
                        this.pipeline15_1.Stop();
                        this.pipeline15_2.SetColor = colorHeat_Deep; this.pipeline15_2.Direction = OrientationEnum.Forward;
                        this.pipeline15_3.SetColor = colorHeat_Deep; this.pipeline15_3.Direction = OrientationEnum.Forward;
                        if (Ms_Merge_6)
                        {
                            this.pipeline15_16.SetColor = colorHeat_Deep; this.pipeline15_16.Direction = OrientationEnum.Reverse;
                        }
                    }
                }
            }));
        }
        #endregion

        #region [风机数据]
        /// <summary>
        /// Drives a fan animation. The storyboard is passed by ref so the caller's field can be
        /// cleared or replaced. 关机 mode or a speed of exactly 0 removes the animation and sets
        /// the field to null, so the next non-zero speed builds a new storyboard.
        /// </summary>
        private void FanSpeedControl(ref Storyboard storyboard, Image img, RunModeEnum runMode, double speed)
        {
            // Only 关机 or a speed of exactly 0 stops the fan; any other speed, a negative one
            // included, takes an animating branch.
            if (runMode == RunModeEnum.关机 || speed == 0D)
            {
                // Remove(img) clears the storyboard's effect from the image. The null-conditional
                // lets a stop call pass when the field is already null.
                storyboard?.Remove(img);
                storyboard = null;
            }
            else if (storyboard.IsEmpty())
            {
                // A fresh storyboard is handed to StoryByOrient with 0 and the requested speed,
                // and written back through ref so later calls reuse it. On later calls the
                // existing storyboard gets SpeedRatio = speed (1.5 plays it at one and a half
                // times its normal rate). It is begun again with isControllable true, which
                // Remove(img) needs to stop it.
                storyboard = new Storyboard(); StoryByOrient(storyboard, img, 0, speed);
            }
            else { storyboard.SpeedRatio = speed; storyboard.Begin(img, true); }
        }
        #endregion

        #region [IDU RunMode]
        /// <summary>
        /// Picks the indoor-unit picture for a run mode. 主制冷, 主制热 and any other unlisted mode match
        /// no case and leave the current image as it is.
        /// </summary>
        private void IduRunMode(SystemDiagramRunmode runMode, Image image)
        {
            switch (runMode)
            {
                case SystemDiagramRunmode.关机:
                    // Each case converts the embedded bitmap to a BitmapSource on every call. The
                    // image is a WPF element, so the call has to happen on its UI thread.
                    image.Source = frontend.Properties.Resources.IDU_off.BitmapToBitmapSource(); break;
                case SystemDiagramRunmode.制冷:
                    image.Source = frontend.Properties.Resources.IDU_EVAP.BitmapToBitmapSource(); break;
                case SystemDiagramRunmode.制热:
                    image.Source = frontend.Properties.Resources.IDU_COND.BitmapToBitmapSource(); break;
                case SystemDiagramRunmode.送风:
                    image.Source = frontend.Properties.Resources.IDU_Fan.BitmapToBitmapSource(); break;
                case SystemDiagramRunmode.除湿:
                    image.Source = frontend.Properties.Resources.IDU_Dry.BitmapToBitmapSource(); break;
            }
        }
        #endregion

        #region [ODU RunMode]
        /// <summary>
        /// Updates the outdoor-unit pictures and the inverter status for a new outdoor run mode.
        /// </summary>
        private void OduRunMode(SystemDiagramRunmode runMode)
        {
            // Stored in oduRunmode first and unconditionally, for every mode including 关机.
            oduRunmode = runMode;

            // Off and on are two separate checks rather than if/else. For cooling or heating, the
            // valve images and inverter status are set here first and the coil images by the later
            // checks.
            if (runMode != SystemDiagramRunmode.关机)
            {
                this.img_odu_ESC_1.Source = frontend.Properties.Resources.four_way_valve_on.BitmapToBitmapSource();
                this.img_odu_ESC_2.Source = frontend.Properties.Resources.four_way_valve_on.BitmapToBitmapSource();
                // Each compressor is reported as running when its speed is above zero at this
                // moment. A later speed change does not reach INVRunSttaus through this method.
                INVRunSttaus(runMode, Odu_CompressorSpeed1 > 0, Odu_CompressorSpeed2 > 0);
            }
            if (runMode == SystemDiagramRunmode.关机)
            {
                this.img_odu_evap_1.Source = frontend.Properties.Resources.condenser_off.BitmapToBitmapSource();
                this.img_odu_evap_2.Source = frontend.Properties.Resources.condenser_off.BitmapToBitmapSource();
                this.img_odu_evap_3.Source = frontend.Properties.Resources.condenser_off.BitmapToBitmapSource();
                this.img_odu_ESC_1.Source = frontend.Properties.Resources.four_way_valve_off.BitmapToBitmapSource();
                this.img_odu_ESC_2.Source = frontend.Properties.Resources.four_way_valve_off.BitmapToBitmapSource();
                // When off, INVRunSttaus is told that neither compressor runs, whatever the speed
                // fields hold.
                INVRunSttaus(runMode, false, false);
            }
            // Cooling and 主制冷 set coils 1 and 3 to the condenser picture. In this method coil 2
            // changes only in the off case, so it keeps condenser_off or whatever it showed
            // before.
            if (runMode == SystemDiagramRunmode.制冷 || runMode == SystemDiagramRunmode.主制冷)
            {
                this.img_odu_evap_1.Source = frontend.Properties.Resources.condenser_cond.BitmapToBitmapSource();
                this.img_odu_evap_3.Source = frontend.Properties.Resources.condenser_cond.BitmapToBitmapSource();
            }
            // Heating shows coil 1 as an evaporator while coil 3 stays a condenser. 送风, 除湿 and
            // other non-off modes turn the valve images on but leave all three coil images
            // unchanged.
            if (runMode == SystemDiagramRunmode.制热 || runMode == SystemDiagramRunmode.主制热)
            {
                this.img_odu_evap_1.Source = frontend.Properties.Resources.condenser_Evap.BitmapToBitmapSource();
                this.img_odu_evap_3.Source = frontend.Properties.Resources.condenser_cond.BitmapToBitmapSource();
            }
        }
        #endregion
    }
}
