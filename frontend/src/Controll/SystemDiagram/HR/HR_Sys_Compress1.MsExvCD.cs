/*
 * Drives the flow display of four groups of pipe segments (pipeline9_*, 10_*, 11_* and 12_*) in
 * the HR_Sys_Compress1 diagram from integer readings. Each method takes one reading, moves onto
 * the UI thread through Dispatcher.Invoke, and then stops segments or sets their colour and
 * direction. Which segments change depends on the reading, an indoor run mode field (cool modes
 * tested through SystemRunmode_cool, heating through SystemDiagramRunmode.制热) and the two outdoor
 * compressor speeds. Ms_Merge_1 to Ms_Merge_3 decide which run mode groups 10 to 12 follow, and
 * Ms_Merge_4 adds extra segments to group 12. Within a call, branches run in order and later ones
 * overwrite earlier ones; pipeline9_11, pipeline10_11 and pipeline11_11 are also written by a
 * neighbouring group's method, so the last call to run decides their state.
 */
using System.Windows;
using System.Windows.Controls;
using model;


namespace frontend.Controll.SystemDiagram.HR
{
    /// <summary>
    /// HR_Sys_Compress1.xaml 的交互逻辑
    /// </summary>
    public partial class HR_Sys_Compress1 : SystemDiagramBaseV8
    {
        /// <summary>
        /// Updates pipeline9_1 to pipeline9_3. There is no merge flag here, so group 9 always
        /// follows iduRunmode_1. A reading of exactly 2250 lights one segment: 9_2 when cooling,
        /// 9_3 when heating. Any other reading lights two: 9_1 and 9_2 reversed when cooling, 9_2
        /// and 9_3 forward when heating. Example: value 1000 in a cool mode with
        /// Odu_CompressorSpeed1 = 0 and Odu_CompressorSpeed2 = 30 first stops all three segments,
        /// then gives 9_1 and 9_2 colorCool in reverse, which leaves 9_3 stopped.
        /// </summary>
        private void SysDiagram_MsExvD1(int value)
        {
            // Invoke runs the delegate synchronously on the thread that owns the pipeline
            // controls. The caller blocks until the update has finished, and every field below is
            // read on that thread at that moment.
            Dispatcher.Invoke(() =>
            {
                // The idle stop comes first so that the run branches below can overwrite it in the
                // same call. It tests only Odu_CompressorSpeed1, while the run branches accept
                // either compressor. So with speed1 at 0 and speed2 above 0, segments are stopped
                // here and then lit again below.
                if (iduRunmode_1 == 0 || Odu_CompressorSpeed1 <= 0)
                {
                    pipeline9_1.Stop();
                    pipeline9_2.Stop();
                    pipeline9_3.Stop();
                }
                // Exactly 2250 in a cool mode: only the middle segment flows, reversed. The outer
                // two are stopped explicitly because the idle stop above need not have fired while
                // compressor 1 is running.
                if (value == 2250 && SystemRunmode_cool.Contains(iduRunmode_1) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline9_1.Stop();
                    pipeline9_3.Stop();

                    pipeline9_2.SetColor = colorCool;
                    pipeline9_2.Direction = OrientationEnum.Reverse;
                }

                // Heating with 2250 lights only 9_3, in colorHeat_Deep and forward. Stopping 9_1
                // and 9_2 clears any state an earlier cooling call left on them.
                if (value == 2250 && iduRunmode_1 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline9_1.Stop();
                    pipeline9_2.Stop();

                    pipeline9_3.SetColor = colorHeat_Deep;
                    pipeline9_3.Direction = OrientationEnum.Forward;
                }

                // Cooling with any reading other than 2250 runs 9_1 and 9_2 reversed. 9_3 is
                // stopped because an earlier heating call may have left it flowing.
                if (value != 2250 && SystemRunmode_cool.Contains(iduRunmode_1) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline9_3.Stop();

                    pipeline9_1.SetColor = colorCool;
                    pipeline9_1.Direction = OrientationEnum.Reverse;

                    pipeline9_2.SetColor = colorCool;
                    pipeline9_2.Direction = OrientationEnum.Reverse;
                }

                // Heating with any other reading flows forward through 9_2 and 9_3. If the run
                // mode is non-zero but neither a cool mode nor 制热, no run branch writes anything,
                // so the segments keep their last state unless the idle stop caught compressor 1
                // at zero.
                if (value != 2250 && iduRunmode_1 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline9_1.Stop();

                    pipeline9_2.SetColor = colorHeat_Deep;
                    pipeline9_2.Direction = OrientationEnum.Forward;

                    pipeline9_3.SetColor = colorHeat_Deep;
                    pipeline9_3.Direction = OrientationEnum.Forward;
                }
            });
        }

        /// <summary>
        /// Updates the lower segments of group 10 (pipeline10_4 to 10_7, plus 10_11 and 10_13). A
        /// reading of zero means stop, and any non-zero reading means flow, always in
        /// colorHeat_Shallow. With Ms_Merge_1 set, the group follows iduRunmode_1; otherwise it
        /// follows iduRunmode_2. The two halves share one layout, except that only the merged half
        /// writes 10_13, and only the merged heating branch writes 10_11.
        /// </summary>
        private void SysDiagram_MsExvC2(int value)
        {
            Dispatcher.Invoke(() =>
            {
                // SysDiagram_MsExvD2 reads the same flag, so the upper and lower segments of group
                // 10 switch run mode together.
                if (Ms_Merge_1)
                {
                    // 10_11 and 10_13 are not part of this idle stop, so they keep their last
                    // state unless a zero reading in a cool mode clears them.
                    if (iduRunmode_1 == 0 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline10_4.Stop();
                        pipeline10_5.Stop();
                        pipeline10_6.Stop();
                        pipeline10_7.Stop();
                    }
                    // A zero reading in a cool mode stops every segment this method writes,
                    // including 10_11 and 10_13. Unlike the non-zero branches, it does not test
                    // compressor speed, so it fires even while the compressors run.
                    if (value == 0 && SystemRunmode_cool.Contains(iduRunmode_1))
                    {
                        pipeline10_4.Stop();
                        pipeline10_5.Stop();
                        pipeline10_6.Stop();
                        pipeline10_7.Stop();
                        pipeline10_11.Stop();
                        pipeline10_13.Stop();
                    }

                    // A zero reading in heating stops 10_4 to 10_7 but leaves 10_11.
                    // SysDiagram_MsExvD3 may have set 10_11, and it stays as it was.
                    if (value == 0 && iduRunmode_1 == SystemDiagramRunmode.制热)
                    {
                        pipeline10_4.Stop();
                        pipeline10_5.Stop();
                        pipeline10_6.Stop();
                        pipeline10_7.Stop();
                    }
                    // Non-zero in a cool mode: 10_6, 10_7 and 10_11 run forward and 10_13 runs
                    // reverse, while 10_4 and 10_5 are stopped in case a heating call lit them.
                    if (value != 0 && SystemRunmode_cool.Contains(iduRunmode_1) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline10_4.Stop();
                        pipeline10_5.Stop();

                        pipeline10_6.SetColor = colorHeat_Shallow;
                        pipeline10_6.Direction = OrientationEnum.Forward;

                        pipeline10_7.SetColor = colorHeat_Shallow;
                        pipeline10_7.Direction = OrientationEnum.Forward;

                        pipeline10_11.SetColor = colorHeat_Shallow;
                        pipeline10_11.Direction = OrientationEnum.Forward;

                        pipeline10_13.SetColor = colorHeat_Shallow;
                        pipeline10_13.Direction = OrientationEnum.Reverse;
                    }
                    // Non-zero in heating reverses the path: 10_4, 10_5, 10_7 and 10_11 run
                    // backward and 10_6 is stopped. 10_13 is not touched and keeps the state a
                    // cool call gave it.
                    if (value != 0 && iduRunmode_1 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline10_6.Stop();

                        pipeline10_4.SetColor = colorHeat_Shallow;
                        pipeline10_4.Direction = OrientationEnum.Reverse;

                        pipeline10_5.SetColor = colorHeat_Shallow;
                        pipeline10_5.Direction = OrientationEnum.Reverse;

                        pipeline10_7.SetColor = colorHeat_Shallow;
                        pipeline10_7.Direction = OrientationEnum.Reverse;

                        pipeline10_11.SetColor = colorHeat_Shallow;
                        pipeline10_11.Direction = OrientationEnum.Reverse;
                    }
                }
                else
                {
                    // Unmerged: group 10 follows iduRunmode_2, but the idle test still uses
                    // Odu_CompressorSpeed1, as every idle stop in these methods does.
                    if (iduRunmode_2 == 0 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline10_4.Stop();
                        pipeline10_5.Stop();
                        pipeline10_6.Stop();
                        pipeline10_7.Stop();
                    }
                    // In this half, zero in a cool mode also stops 10_11. 10_13 is never written
                    // in this half.
                    if (value == 0 && SystemRunmode_cool.Contains(iduRunmode_2))
                    {
                        pipeline10_4.Stop();
                        pipeline10_5.Stop();
                        pipeline10_6.Stop();
                        pipeline10_7.Stop();
                        pipeline10_11.Stop();
                    }

                    if (value == 0 && iduRunmode_2 == SystemDiagramRunmode.制热)
                    {
                        pipeline10_4.Stop();
                        pipeline10_5.Stop();
                        pipeline10_6.Stop();
                        pipeline10_7.Stop();
                    }
                    // Same as the merged cooling branch, minus 10_13.
                    if (value != 0 && SystemRunmode_cool.Contains(iduRunmode_2) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline10_4.Stop();
                        pipeline10_5.Stop();

                        pipeline10_6.SetColor = colorHeat_Shallow;
                        pipeline10_6.Direction = OrientationEnum.Forward;

                        pipeline10_7.SetColor = colorHeat_Shallow;
                        pipeline10_7.Direction = OrientationEnum.Forward;

                        pipeline10_11.SetColor = colorHeat_Shallow;
                        pipeline10_11.Direction = OrientationEnum.Forward;
                    }
                    // Heating here leaves 10_11 untouched, so it shows whatever a cooling call or
                    // SysDiagram_MsExvD3 last set.
                    if (value != 0 && iduRunmode_2 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline10_6.Stop();

                        pipeline10_4.SetColor = colorHeat_Shallow;
                        pipeline10_4.Direction = OrientationEnum.Reverse;

                        pipeline10_5.SetColor = colorHeat_Shallow;
                        pipeline10_5.Direction = OrientationEnum.Reverse;

                        pipeline10_7.SetColor = colorHeat_Shallow;
                        pipeline10_7.Direction = OrientationEnum.Reverse;
                    }
                }


            });
        }

        /// <summary>
        /// Updates the upper segments of group 10 (pipeline10_1 to 10_3) using the same 2250 rule
        /// as SysDiagram_MsExvD1. When merged, it follows iduRunmode_1 and also drives 10_14; a
        /// non-2250 cooling reading also writes pipeline9_11 in group 9. When not merged, it
        /// follows iduRunmode_2 and writes only 10_1 to 10_3.
        /// </summary>
        private void SysDiagram_MsExvD2(int value)
        {
            Dispatcher.Invoke(() =>
            {
                if (Ms_Merge_1)
                {
                    // The merged idle stop includes 10_14 but not pipeline9_11. No branch in this
                    // method stops 9_11, so it keeps its colour until another write changes it.
                    if (iduRunmode_1 == 0 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline10_1.Stop();
                        pipeline10_2.Stop();
                        pipeline10_3.Stop();
                        pipeline10_14.Stop();
                    }
                    // With a 2250 reading, neither run mode touches 10_14. It keeps the state of
                    // the last non-2250 call unless the idle stop ran.
                    if (value == 2250 && SystemRunmode_cool.Contains(iduRunmode_1) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline10_1.Stop();
                        pipeline10_3.Stop();

                        pipeline10_2.SetColor = colorCool;
                        pipeline10_2.Direction = OrientationEnum.Reverse;
                    }

                    if (value == 2250 && iduRunmode_1 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline10_1.Stop();
                        pipeline10_2.Stop();

                        pipeline10_3.SetColor = colorHeat_Deep;
                        pipeline10_3.Direction = OrientationEnum.Forward;
                    }

                    // Non-2250 cooling lights 10_1, 10_2 and 10_14, and also pipeline9_11 in
                    // colorHeat_Shallow, forward. 10_14 runs forward when cooling and reverse when
                    // heating.
                    if (value != 2250 && SystemRunmode_cool.Contains(iduRunmode_1) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline10_3.Stop();
                        pipeline10_1.SetColor = colorCool;
                        pipeline10_1.Direction = OrientationEnum.Reverse;

                        pipeline10_2.SetColor = colorCool;
                        pipeline10_2.Direction = OrientationEnum.Reverse;

                        pipeline10_14.SetColor = colorCool;
                        pipeline10_14.Direction = OrientationEnum.Forward;

                        pipeline9_11.SetColor = colorHeat_Shallow;
                        pipeline9_11.Direction = OrientationEnum.Forward;
                    }

                    // Heating runs 10_2 and 10_3 forward and 10_14 reverse, all in colorHeat_Deep.
                    // pipeline9_11 is left as it was.
                    if (value != 2250 && iduRunmode_1 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline10_1.Stop();

                        pipeline10_2.SetColor = colorHeat_Deep;
                        pipeline10_2.Direction = OrientationEnum.Forward;

                        pipeline10_3.SetColor = colorHeat_Deep;
                        pipeline10_3.Direction = OrientationEnum.Forward;

                        pipeline10_14.SetColor = colorHeat_Deep;
                        pipeline10_14.Direction = OrientationEnum.Reverse;
                    }
                }
                else
                {
                    // The unmerged idle stop clears only 10_1 to 10_3. No branch in this half
                    // writes 10_14.
                    if (iduRunmode_2 == 0 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline10_1.Stop();
                        pipeline10_2.Stop();
                        pipeline10_3.Stop();
                    }
                    // The unmerged 2250 branches match the merged ones and are keyed on
                    // iduRunmode_2 instead.
                    if (value == 2250 && SystemRunmode_cool.Contains(iduRunmode_2) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline10_1.Stop();
                        pipeline10_3.Stop();

                        pipeline10_2.SetColor = colorCool;
                        pipeline10_2.Direction = OrientationEnum.Reverse;
                    }

                    if (value == 2250 && iduRunmode_2 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline10_1.Stop();
                        pipeline10_2.Stop();

                        pipeline10_3.SetColor = colorHeat_Deep;
                        pipeline10_3.Direction = OrientationEnum.Forward;
                    }

                    // Mirrors the merged cooling branch without 10_14 and pipeline9_11.
                    if (value != 2250 && SystemRunmode_cool.Contains(iduRunmode_2) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline10_3.Stop();
                        pipeline10_1.SetColor = colorCool;
                        pipeline10_1.Direction = OrientationEnum.Reverse;

                        pipeline10_2.SetColor = colorCool;
                        pipeline10_2.Direction = OrientationEnum.Reverse;
                    }

                    if (value != 2250 && iduRunmode_2 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline10_1.Stop();

                        pipeline10_2.SetColor = colorHeat_Deep;
                        pipeline10_2.Direction = OrientationEnum.Forward;

                        pipeline10_3.SetColor = colorHeat_Deep;
                        pipeline10_3.Direction = OrientationEnum.Forward;
                    }
                }


            });
        }

        /// <summary>
        /// Group 11 counterpart of SysDiagram_MsExvC2. Ms_Merge_2 selects iduRunmode_2 when set and
        /// iduRunmode_3 otherwise. A zero reading stops segments, and a non-zero reading drives
        /// them in colorHeat_Shallow. Unlike C2, no heating branch here writes pipeline11_11.
        /// </summary>
        private void SysDiagram_MsExvC3(int value)
        {
            Dispatcher.Invoke(() =>
            {
                // SysDiagram_MsExvD3 reads the same flag, so both halves of group 11 change layout
                // together.
                if (Ms_Merge_2)
                {
                    if (iduRunmode_2 == 0 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline11_4.Stop();
                        pipeline11_5.Stop();
                        pipeline11_6.Stop();
                        pipeline11_7.Stop();
                    }
                    // A zero reading in a cool mode stops 11_11 but not 11_13. A reverse flow that
                    // an earlier non-zero cooling call set on 11_13 therefore remains.
                    if (value == 0 && SystemRunmode_cool.Contains(iduRunmode_2))
                    {
                        pipeline11_4.Stop();
                        pipeline11_5.Stop();
                        pipeline11_6.Stop();
                        pipeline11_7.Stop();
                        pipeline11_11.Stop();
                    }

                    if (value == 0 && iduRunmode_2 == SystemDiagramRunmode.制热)
                    {
                        pipeline11_4.Stop();
                        pipeline11_5.Stop();
                        pipeline11_6.Stop();
                        pipeline11_7.Stop();
                    }
                    // 11_11 is also set by SysDiagram_MsExvD4 when Ms_Merge_3 is on, and the later
                    // of the two calls decides its colour and direction.
                    if (value != 0 && SystemRunmode_cool.Contains(iduRunmode_2) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline11_4.Stop();
                        pipeline11_5.Stop();

                        pipeline11_6.SetColor = colorHeat_Shallow;
                        pipeline11_6.Direction = OrientationEnum.Forward;

                        pipeline11_7.SetColor = colorHeat_Shallow;
                        pipeline11_7.Direction = OrientationEnum.Forward;

                        pipeline11_11.SetColor = colorHeat_Shallow;
                        pipeline11_11.Direction = OrientationEnum.Forward;

                        pipeline11_13.SetColor = colorHeat_Shallow;
                        pipeline11_13.Direction = OrientationEnum.Reverse;
                    }
                    // Heating reverses 11_4, 11_5 and 11_7 and stops 11_6. 11_11 and 11_13 are
                    // left as they were.
                    if (value != 0 && iduRunmode_2 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline11_6.Stop();

                        pipeline11_4.SetColor = colorHeat_Shallow;
                        pipeline11_4.Direction = OrientationEnum.Reverse;

                        pipeline11_5.SetColor = colorHeat_Shallow;
                        pipeline11_5.Direction = OrientationEnum.Reverse;

                        pipeline11_7.SetColor = colorHeat_Shallow;
                        pipeline11_7.Direction = OrientationEnum.Reverse;
                    }
                }
                else
                {
                    // The unmerged half follows iduRunmode_3, which is also the run mode group 12
                    // follows when Ms_Merge_3 is set.
                    if (iduRunmode_3 == 0 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline11_4.Stop();
                        pipeline11_5.Stop();
                        pipeline11_6.Stop();
                        pipeline11_7.Stop();
                    }
                    if (value == 0 && SystemRunmode_cool.Contains(iduRunmode_3))
                    {
                        pipeline11_4.Stop();
                        pipeline11_5.Stop();
                        pipeline11_6.Stop();
                        pipeline11_7.Stop();
                        pipeline11_11.Stop();
                    }

                    if (value == 0 && iduRunmode_3 == SystemDiagramRunmode.制热)
                    {
                        pipeline11_4.Stop();
                        pipeline11_5.Stop();
                        pipeline11_6.Stop();
                        pipeline11_7.Stop();
                    }
                    // Same as the merged cooling branch, minus 11_13.
                    if (value != 0 && SystemRunmode_cool.Contains(iduRunmode_3) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline11_4.Stop();
                        pipeline11_5.Stop();

                        pipeline11_6.SetColor = colorHeat_Shallow;
                        pipeline11_6.Direction = OrientationEnum.Forward;

                        pipeline11_7.SetColor = colorHeat_Shallow;
                        pipeline11_7.Direction = OrientationEnum.Forward;

                        pipeline11_11.SetColor = colorHeat_Shallow;
                        pipeline11_11.Direction = OrientationEnum.Forward;
                    }
                    if (value != 0 && iduRunmode_3 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline11_6.Stop();

                        pipeline11_4.SetColor = colorHeat_Shallow;
                        pipeline11_4.Direction = OrientationEnum.Reverse;

                        pipeline11_5.SetColor = colorHeat_Shallow;
                        pipeline11_5.Direction = OrientationEnum.Reverse;

                        pipeline11_7.SetColor = colorHeat_Shallow;
                        pipeline11_7.Direction = OrientationEnum.Reverse;
                    }
                }


            });
        }

        /// <summary>
        /// Updates the upper segments of group 11 using the 2250 rule. With Ms_Merge_2 set, it
        /// follows iduRunmode_2, adds pipeline11_14 and writes pipeline10_11 in group 10. Otherwise
        /// iduRunmode_3 drives only 11_1 to 11_3.
        /// </summary>
        private void SysDiagram_MsExvD3(int value)
        {
            Dispatcher.Invoke(() =>
            {
                // Merged: group 11 follows iduRunmode_2, the run mode group 10 follows when
                // Ms_Merge_1 is clear.
                if (Ms_Merge_2)
                {
                    // Pipeline11_14 is part of this idle stop. Once set by a merged run branch,
                    // it stays animated until this stop or a later branch overwrites it.
                    if (iduRunmode_2 == 0 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline11_1.Stop();
                        pipeline11_2.Stop();
                        pipeline11_3.Stop();
                        pipeline11_14.Stop();
                    }
                    // Exactly 2250: only 11_2 flows when cooling and only 11_3 when heating. 11_14
                    // is left as it was.
                    if (value == 2250 && SystemRunmode_cool.Contains(iduRunmode_2) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline11_1.Stop();
                        pipeline11_3.Stop();

                        pipeline11_2.SetColor = colorCool;
                        pipeline11_2.Direction = OrientationEnum.Reverse;
                    }

                    if (value == 2250 && iduRunmode_2 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline11_1.Stop();
                        pipeline11_2.Stop();

                        pipeline11_3.SetColor = colorHeat_Deep;
                        pipeline11_3.Direction = OrientationEnum.Forward;
                    }

                    // Also sets pipeline10_11 forward in colorHeat_Shallow. SysDiagram_MsExvC2
                    // writes the same segment, so when both have run, its state comes from
                    // whichever dispatched call executed last.
                    if (value != 2250 && SystemRunmode_cool.Contains(iduRunmode_2) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline11_3.Stop();
                        pipeline11_1.SetColor = colorCool;
                        pipeline11_1.Direction = OrientationEnum.Reverse;

                        pipeline11_2.SetColor = colorCool;
                        pipeline11_2.Direction = OrientationEnum.Reverse;

                        pipeline11_14.SetColor = colorCool;
                        pipeline11_14.Direction = OrientationEnum.Forward;

                        pipeline10_11.SetColor = colorHeat_Shallow;
                        pipeline10_11.Direction = OrientationEnum.Forward;
                    }

                    // Heating sends 11_14 in reverse in colorHeat_Deep and does not touch
                    // pipeline10_11.
                    if (value != 2250 && iduRunmode_2 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline11_1.Stop();

                        pipeline11_2.SetColor = colorHeat_Deep;
                        pipeline11_2.Direction = OrientationEnum.Forward;

                        pipeline11_3.SetColor = colorHeat_Deep;
                        pipeline11_3.Direction = OrientationEnum.Forward;
                        pipeline11_14.SetColor = colorHeat_Deep;
                        pipeline11_14.Direction = OrientationEnum.Reverse;
                    }
                }
                else
                {
                    // The unmerged idle stop clears 11_1 to 11_3 only. No branch in this half
                    // writes 11_14 or pipeline10_11.
                    if (iduRunmode_3 == 0 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline11_1.Stop();
                        pipeline11_2.Stop();
                        pipeline11_3.Stop();
                    }
                    if (value == 2250 && SystemRunmode_cool.Contains(iduRunmode_3) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline11_1.Stop();
                        pipeline11_3.Stop();

                        pipeline11_2.SetColor = colorCool;
                        pipeline11_2.Direction = OrientationEnum.Reverse;
                    }

                    if (value == 2250 && iduRunmode_3 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline11_1.Stop();
                        pipeline11_2.Stop();

                        pipeline11_3.SetColor = colorHeat_Deep;
                        pipeline11_3.Direction = OrientationEnum.Forward;
                    }

                    // Cooling here runs 11_1 and 11_2 reversed, with no segments outside group 11.
                    if (value != 2250 && SystemRunmode_cool.Contains(iduRunmode_3) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline11_3.Stop();
                        pipeline11_1.SetColor = colorCool;
                        pipeline11_1.Direction = OrientationEnum.Reverse;

                        pipeline11_2.SetColor = colorCool;
                        pipeline11_2.Direction = OrientationEnum.Reverse;
                    }

                    if (value != 2250 && iduRunmode_3 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline11_1.Stop();

                        pipeline11_2.SetColor = colorHeat_Deep;
                        pipeline11_2.Direction = OrientationEnum.Forward;

                        pipeline11_3.SetColor = colorHeat_Deep;
                        pipeline11_3.Direction = OrientationEnum.Forward;
                    }
                }


            });
        }

        /// <summary>
        /// Group 12 counterpart of the lower-segment methods. Ms_Merge_3 selects iduRunmode_3 when
        /// set and iduRunmode_4 otherwise. Ms_Merge_4 is read only in the unmerged cooling branch,
        /// where it adds pipeline12_15.
        /// </summary>
        private void SysDiagram_MsExvC4(int value)
        {
            Dispatcher.Invoke(() =>
            {
                // SysDiagram_MsExvD4 reads the same flag for the upper segments of group 12.
                if (Ms_Merge_3)
                {
                    if (iduRunmode_3 == 0 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline12_4.Stop();
                        pipeline12_5.Stop();
                        pipeline12_6.Stop();
                        pipeline12_7.Stop();
                    }
                    if (value == 0 && SystemRunmode_cool.Contains(iduRunmode_3))
                    {
                        pipeline12_4.Stop();
                        pipeline12_5.Stop();
                        pipeline12_6.Stop();
                        pipeline12_7.Stop();
                        pipeline12_11.Stop();
                    }

                    // A zero reading in heating stops the four path segments and leaves 12_11 and
                    // 12_13 as they were.
                    if (value == 0 && iduRunmode_3 == SystemDiagramRunmode.制热)
                    {
                        pipeline12_4.Stop();
                        pipeline12_5.Stop();
                        pipeline12_7.Stop();
                        pipeline12_6.Stop();
                    }
                    // Non-zero cooling runs 12_6, 12_7 and 12_11 forward and 12_13 reverse. 12_13
                    // is written only in this merged half.
                    if (value != 0 && SystemRunmode_cool.Contains(iduRunmode_3) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline12_4.Stop();
                        pipeline12_5.Stop();

                        pipeline12_6.SetColor = colorHeat_Shallow;
                        pipeline12_6.Direction = OrientationEnum.Forward;

                        pipeline12_7.SetColor = colorHeat_Shallow;
                        pipeline12_7.Direction = OrientationEnum.Forward;

                        pipeline12_11.SetColor = colorHeat_Shallow;
                        pipeline12_11.Direction = OrientationEnum.Forward;

                        pipeline12_13.SetColor = colorHeat_Shallow;
                        pipeline12_13.Direction = OrientationEnum.Reverse;
                    }
                    if (value != 0 && iduRunmode_3 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline12_6.Stop();

                        pipeline12_4.SetColor = colorHeat_Shallow;
                        pipeline12_4.Direction = OrientationEnum.Reverse;

                        pipeline12_5.SetColor = colorHeat_Shallow;
                        pipeline12_5.Direction = OrientationEnum.Reverse;

                        pipeline12_7.SetColor = colorHeat_Shallow;
                        pipeline12_7.Direction = OrientationEnum.Reverse;
                    }
                }
                else
                {
                    // Unmerged: group 12 follows iduRunmode_4, a run mode no other method in this
                    // file reads.
                    if (iduRunmode_4 == 0 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline12_4.Stop();
                        pipeline12_5.Stop();
                        pipeline12_6.Stop();
                        pipeline12_7.Stop();
                    }
                    // Stops 12_11 as in the merged half. pipeline12_15 is not included.
                    if (value == 0 && SystemRunmode_cool.Contains(iduRunmode_4))
                    {
                        pipeline12_4.Stop();
                        pipeline12_5.Stop();
                        pipeline12_6.Stop();
                        pipeline12_7.Stop();
                        pipeline12_11.Stop();
                    }

                    if (value == 0 && iduRunmode_4 == SystemDiagramRunmode.制热)
                    {
                        pipeline12_4.Stop();
                        pipeline12_5.Stop();
                        pipeline12_7.Stop();
                        pipeline12_6.Stop();
                    }
                    if (value != 0 && SystemRunmode_cool.Contains(iduRunmode_4) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline12_4.Stop();
                        pipeline12_5.Stop();

                        pipeline12_6.SetColor = colorHeat_Shallow;
                        pipeline12_6.Direction = OrientationEnum.Forward;

                        pipeline12_7.SetColor = colorHeat_Shallow;
                        pipeline12_7.Direction = OrientationEnum.Forward;

                        pipeline12_11.SetColor = colorHeat_Shallow;
                        pipeline12_11.Direction = OrientationEnum.Forward;

                        // pipeline12_15 is written only here, and only when Ms_Merge_4 is set. No
                        // branch in this method stops it, so it keeps its reverse flow through
                        // later zero readings and idle stops.
                        if (Ms_Merge_4)
                        {
                            pipeline12_15.SetColor = colorHeat_Shallow;
                            pipeline12_15.Direction = OrientationEnum.Reverse;
                        }
                    }
                    // Heating reverses 12_4, 12_5 and 12_7 and leaves 12_11 and 12_15 untouched.
                    if (value != 0 && iduRunmode_4 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline12_6.Stop();

                        pipeline12_4.SetColor = colorHeat_Shallow;
                        pipeline12_4.Direction = OrientationEnum.Reverse;

                        pipeline12_5.SetColor = colorHeat_Shallow;
                        pipeline12_5.Direction = OrientationEnum.Reverse;

                        pipeline12_7.SetColor = colorHeat_Shallow;
                        pipeline12_7.Direction = OrientationEnum.Reverse;
                    }
                }


            });
        }

        /// <summary>
        /// Updates the upper segments of group 12. Merged under Ms_Merge_3, it follows
        /// iduRunmode_3, adds 12_14 and writes pipeline11_11. Unmerged, it follows iduRunmode_4
        /// and, when Ms_Merge_4 is set, also drives pipeline12_16 in both run modes.
        /// </summary>
        private void SysDiagram_MsExvD4(int value)
        {
            Dispatcher.Invoke(() =>
            {
                if (Ms_Merge_3)
                {
                    // The merged idle stop covers 12_14 but not pipeline11_11, which keeps the
                    // state this method or SysDiagram_MsExvC3 last gave it.
                    if (iduRunmode_3 == 0 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline12_1.Stop();
                        pipeline12_2.Stop();
                        pipeline12_3.Stop();
                        pipeline12_14.Stop();
                    }
                    if (value == 2250 && SystemRunmode_cool.Contains(iduRunmode_3) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline12_1.Stop();
                        pipeline12_3.Stop();

                        pipeline12_2.SetColor = colorCool;
                        pipeline12_2.Direction = OrientationEnum.Reverse;
                    }

                    if (value == 2250 && iduRunmode_3 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline12_1.Stop();
                        pipeline12_2.Stop();

                        pipeline12_3.SetColor = colorHeat_Deep;
                        pipeline12_3.Direction = OrientationEnum.Forward;
                    }

                    // Non-2250 cooling sets 12_14 forward in colorCool and also lights
                    // pipeline11_11, which SysDiagram_MsExvC3 writes as well.
                    if (value != 2250 && SystemRunmode_cool.Contains(iduRunmode_3) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline12_3.Stop();
                        pipeline12_1.SetColor = colorCool;
                        pipeline12_1.Direction = OrientationEnum.Reverse;

                        pipeline12_2.SetColor = colorCool;
                        pipeline12_2.Direction = OrientationEnum.Reverse;

                        pipeline12_14.SetColor = colorCool;
                        pipeline12_14.Direction = OrientationEnum.Forward;

                        pipeline11_11.SetColor = colorHeat_Shallow;
                        pipeline11_11.Direction = OrientationEnum.Forward;
                    }

                    // Heating runs 12_2 and 12_3 forward and 12_14 reverse in colorHeat_Deep.
                    // pipeline11_11 is left as it was.
                    if (value != 2250 && iduRunmode_3 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline12_1.Stop();

                        pipeline12_2.SetColor = colorHeat_Deep;
                        pipeline12_2.Direction = OrientationEnum.Forward;

                        pipeline12_3.SetColor = colorHeat_Deep;
                        pipeline12_3.Direction = OrientationEnum.Forward;
                        pipeline12_14.SetColor = colorHeat_Deep;
                        pipeline12_14.Direction = OrientationEnum.Reverse;
                    }
                }
                else
                {
                    // The unmerged idle stop clears 12_1 to 12_3 and does not include
                    // pipeline12_16.
                    if (iduRunmode_4 == 0 || Odu_CompressorSpeed1 <= 0)
                    {
                        pipeline12_1.Stop();
                        pipeline12_2.Stop();
                        pipeline12_3.Stop();
                    }
                    // Exactly 2250 does not write 12_16 in either run mode, so it keeps its last
                    // state.
                    if (value == 2250 && SystemRunmode_cool.Contains(iduRunmode_4) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline12_1.Stop();
                        pipeline12_3.Stop();

                        pipeline12_2.SetColor = colorCool;
                        pipeline12_2.Direction = OrientationEnum.Reverse;
                    }

                    if (value == 2250 && iduRunmode_4 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline12_1.Stop();
                        pipeline12_2.Stop();

                        pipeline12_3.SetColor = colorHeat_Deep;
                        pipeline12_3.Direction = OrientationEnum.Forward;
                    }

                    if (value != 2250 && SystemRunmode_cool.Contains(iduRunmode_4) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline12_3.Stop();
                        pipeline12_1.SetColor = colorCool;
                        pipeline12_1.Direction = OrientationEnum.Reverse;

                        pipeline12_2.SetColor = colorCool;
                        pipeline12_2.Direction = OrientationEnum.Reverse;
                        // With Ms_Merge_4 set, 12_16 runs forward in colorCool when cooling and
                        // reverse in colorHeat_Deep when heating. This follows the same direction
                        // pattern as 12_14 in the merged half.
                        if (Ms_Merge_4)
                        {
                            pipeline12_16.SetColor = colorCool;
                            pipeline12_16.Direction = OrientationEnum.Forward;
                        }
                    }

                    // Heating with any reading other than 2250 runs 12_2 and 12_3 forward and
                    // stops 12_1.
                    if (value != 2250 && iduRunmode_4 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        pipeline12_1.Stop();

                        pipeline12_2.SetColor = colorHeat_Deep;
                        pipeline12_2.Direction = OrientationEnum.Forward;

                        pipeline12_3.SetColor = colorHeat_Deep;
                        pipeline12_3.Direction = OrientationEnum.Forward;
                        if (Ms_Merge_4)
                        {
                            pipeline12_16.SetColor = colorHeat_Deep;
                            pipeline12_16.Direction = OrientationEnum.Reverse;
                        }
                    }
                }


            });
        }
    }
}
