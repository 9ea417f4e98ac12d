/*
 * Repaints the pipelines of a two-compressor system diagram from the outdoor-unit mode in
 * oduRunmode, two running flags and the two compressor speeds. INVRunSttaus works in three passes.
 * First, while either flag is true and the mode is not 关机, it calls ResetOduData and ResetIduData
 * and then assigns colours and flow directions group by group. Next, it stops the segments of any
 * compressor whose flag is false. Last, when the mode is 关机 or both flags are false, it calls
 * ResetOduData again and stops a fixed shutdown list. Later assignments overwrite earlier ones, so
 * the order of the blocks decides what is finally drawn.
 */
using model;

namespace frontend.Controll.SystemDiagram.HR
{
    /// <summary>
    /// Interaction logic for HR_Sys_Compress2.xaml
    /// </summary>
    public partial class HR_Sys_Compress2 : SystemDiagramBaseV8
    {
        /// <summary>
        /// Works only through side effects on the pipeline members and returns nothing. status1
        /// governs 1_6 to 1_12, 3_1, 3_2 and 3_40, and status2 governs 1_15 to 1_21 and 3_37 to
        /// 3_39. Example: status1 true, status2 false and oduRunmode 制热. The painting pass runs,
        /// then the status2 block stops the compressor 2 segments, and the shutdown block is
        /// skipped because one flag is still true.
        /// </summary>
        private void INVRunSttaus(SystemDiagramRunmode runMode, bool status1, bool status2)
        {
            // The non-short-circuit OR evaluates both flags, which for plain bools gives the same
            // result as ||. Colouring happens only when at least one compressor reports running.
            if (status1 | status2)
            {
                // Mode decisions below read the oduRunmode field, not the runMode argument. With
                // OduStop, nothing is repainted here, and the shutdown block at the end takes
                // over.
                if (oduRunmode != SystemDiagramRunmode.关机)
                {
                    //清除所有数据
                    this.ResetOduData();
                    // Both resets run before any SetColor or Direction assignment in this pass, so
                    // nothing they change can undo the painting that follows them.
                    this.ResetIduData();
                    //制热
                    if (oduRunmode == SystemDiagramRunmode.制热)
                    {
                        // 制热 and 制冷 are tested with separate ifs, and since they are different
                        // values at most one of these two blocks runs. 主制冷 and 主制热 skip both,
                        // which leaves 4_1 to the economizer branch and 4_2 and 4_6 to 4_9 to the
                        // 主 discharge block further down.
                        this.pipeline4_1.SetColor = this.colorHeat_Shallow;
                        this.pipeline4_2.SetColor = this.colorHeat_Shallow;
                        this.pipeline4_1.Direction = OrientationEnum.Forward;
                        this.pipeline4_2.Direction = OrientationEnum.Forward;
                        // Overwritten later in this pass: the non-OduCool block below sets
                        // pipeline2_12 to left, and OduHeat always enters that block.
                        this.pipeline2_12.Direction = OrientationEnum.Forward;
                        // In heat mode the 4_6 to 4_9 branch is shown idle, while 4_1 and 4_2
                        // carry the shallow heat colour.
                        this.pipeline4_6.Stop();
                        this.pipeline4_7.Stop();
                        this.pipeline4_8.Stop();
                        this.pipeline4_9.Stop();
                    }
                    //制冷（单冷，热回收）
                    if (oduRunmode == SystemDiagramRunmode.制冷)
                    {
                        this.pipeline4_1.SetColor = this.colorHeat_Deep;
                        this.pipeline4_2.SetColor = this.colorHeat_Deep;
                        this.pipeline4_6.SetColor = this.colorHeat_Deep;
                        this.pipeline4_7.SetColor = this.colorHeat_Deep;
                        this.pipeline4_8.SetColor = this.colorHeat_Deep;
                        this.pipeline4_9.SetColor = this.colorHeat_Deep;
                        this.pipeline4_1.Direction = OrientationEnum.Forward;
                        this.pipeline4_2.Direction = OrientationEnum.Forward;
                        // 4_6 is the only segment of the 4 group drawn in reverse. The same
                        // Reverse then Forward pattern for 4_6 to 4_9 is repeated in the 主制冷/主制热
                        // discharge block, so both modes show this branch flowing the same way.
                        this.pipeline4_6.Direction = OrientationEnum.Reverse;
                        this.pipeline4_7.Direction = OrientationEnum.Forward;
                        this.pipeline4_8.Direction = OrientationEnum.Forward;
                        this.pipeline4_9.Direction = OrientationEnum.Forward;
                        // Like the heat block, this direction is replaced by the non-OduCool block
                        // that follows, since OduCoolSingle also enters it.
                        this.pipeline2_12.Direction = OrientationEnum.Forward;
                    }
                    //制冷
                    if (oduRunmode == SystemDiagramRunmode.制热 || oduRunmode == SystemDiagramRunmode.制冷)
                    {
                        // This if/else splits the modes in two. 制热 and 制冷 draw 2_1 to 2_4 and 2_7
                        // in the cool colour. Every other mode that reaches this point, including
                        // 主制冷 and 主制热, takes the else branch, where 2_1 to 2_4 run in exactly the
                        // opposite directions.
                        this.pipeline2_1.SetColor = this.colorCool;
                        this.pipeline2_2.SetColor = this.colorCool;
                        this.pipeline2_3.SetColor = this.colorCool;
                        this.pipeline2_4.SetColor = this.colorCool;
                        this.pipeline2_7.SetColor = this.colorCool;
                        this.pipeline2_1.Direction = OrientationEnum.Forward;
                        this.pipeline2_2.Direction = OrientationEnum.Forward;
                        this.pipeline2_3.Direction = OrientationEnum.Reverse;
                        this.pipeline2_4.Direction = OrientationEnum.Reverse;
                        this.pipeline2_7.Direction = OrientationEnum.Reverse;
                        // 3_18 and 5_0 show shallow heat only in 制热 and 制冷. The else branch stops
                        // them for the other modes, and the shutdown list stops them again.
                        this.pipeline3_18.SetColor = this.colorHeat_Shallow;
                        this.pipeline3_18.Direction = OrientationEnum.Forward;
                        this.pipeline5_0.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_0.Direction = OrientationEnum.Forward;
                        // pipeline2_5 and 2_6 are idle in these two modes. In OduCool/OduDefrost,
                        // 2_6 gets its colour from the economizer branch instead.
                        this.pipeline2_5.Stop();
                        this.pipeline2_6.Stop();
                    }
                    else
                    {
                        // The else branch colours 2_5 rather than 2_7. In 主制冷 and 主制热, 2_7 is set
                        // by the economizer branch, which picks shallow heat or cool from
                        // Sys_Enthalpy.
                        this.pipeline2_1.SetColor = this.colorHeat_Deep;
                        this.pipeline2_2.SetColor = this.colorHeat_Deep;
                        this.pipeline2_3.SetColor = this.colorHeat_Deep;
                        this.pipeline2_4.SetColor = this.colorHeat_Deep;
                        this.pipeline2_5.SetColor = this.colorHeat_Deep;
                        this.pipeline2_1.Direction = OrientationEnum.Reverse;
                        this.pipeline2_2.Direction = OrientationEnum.Reverse;
                        this.pipeline2_3.Direction = OrientationEnum.Forward;
                        this.pipeline2_4.Direction = OrientationEnum.Forward;
                        this.pipeline2_5.Direction = OrientationEnum.Reverse;
                        this.pipeline3_18.Stop();
                        this.pipeline5_0.Stop();
                        // pipeline5_1 and 5_5 are stopped only here. The shutdown list at the end
                        // leaves them out.
                        this.pipeline5_1.Stop();
                        this.pipeline5_5.Stop();
                    }
                    //辅热除霜判断
                    if (oduRunmode != SystemDiagramRunmode.主制冷)
                    {
                        // 主制冷 is the only mode that skips this block, so in 主制冷 the segments 2_8
                        // to 2_12 get neither a colour nor a direction in this pass. 主制热, 制热 and
                        // 制冷 all paint them cool.
                        this.pipeline2_8.SetColor = this.colorCool;
                        this.pipeline2_9.SetColor = this.colorCool;
                        this.pipeline2_10.SetColor = this.colorCool;
                        this.pipeline2_11.SetColor = this.colorCool;
                        this.pipeline2_12.SetColor = this.colorCool;
                        this.pipeline2_8.Direction = OrientationEnum.Reverse;
                        this.pipeline2_9.Direction = OrientationEnum.Forward;
                        this.pipeline2_10.Direction = OrientationEnum.Reverse;
                        this.pipeline2_11.Direction = OrientationEnum.Reverse;
                        this.pipeline2_12.Direction = OrientationEnum.Reverse;
                    }
                    //1系统回气
                    if (this.Odu_CompressorSpeed1 > 0)
                    {
                        // The return-gas groups are chosen by compressor speed, not by the status
                        // flags. A speed above zero paints them, and zero or a negative speed
                        // leaves them unpainted in this pass. When status1 is false, the stop
                        // block further down clears 1_6 to 1_12 anyway, so a nonzero speed alone
                        // does not keep them animated.
                        this.pipeline1_6.SetColor = this.colorCool;
                        this.pipeline1_7.SetColor = this.colorCool;
                        this.pipeline1_8.SetColor = this.colorCool;
                        this.pipeline1_9.SetColor = this.colorCool;
                        this.pipeline1_10.SetColor = this.colorCool;
                        this.pipeline1_11.SetColor = this.colorCool;
                        this.pipeline1_12.SetColor = this.colorCool;
                        this.pipeline1_6.Direction = OrientationEnum.Reverse;
                        this.pipeline1_7.Direction = OrientationEnum.Forward;
                        this.pipeline1_8.Direction = OrientationEnum.Forward;
                        this.pipeline1_9.Direction = OrientationEnum.Reverse;
                        this.pipeline1_10.Direction = OrientationEnum.Reverse;
                        this.pipeline1_11.Direction = OrientationEnum.Reverse;
                        this.pipeline1_12.Direction = OrientationEnum.Forward;
                    }
                    //2系统回气
                    if (this.Odu_CompressorSpeed2 > 0)
                    {
                        // Compressor 2 follows the same rule: Odu_CompressorSpeed2 above zero
                        // paints 1_15 to 1_21, and the status2 stop block overrides that when
                        // status2 is false. For example, speed 40 with status2 false ends with all
                        // seven of these segments stopped.
                        this.pipeline1_15.SetColor = this.colorCool;
                        this.pipeline1_16.SetColor = this.colorCool;
                        this.pipeline1_17.SetColor = this.colorCool;
                        this.pipeline1_18.SetColor = this.colorCool;
                        this.pipeline1_19.SetColor = this.colorCool;
                        this.pipeline1_20.SetColor = this.colorCool;
                        this.pipeline1_21.SetColor = this.colorCool;
                        this.pipeline1_15.Direction = OrientationEnum.Reverse;
                        this.pipeline1_16.Direction = OrientationEnum.Reverse;
                        this.pipeline1_17.Direction = OrientationEnum.Forward;
                        this.pipeline1_18.Direction = OrientationEnum.Reverse;
                        this.pipeline1_19.Direction = OrientationEnum.Reverse;
                        this.pipeline1_20.Direction = OrientationEnum.Reverse;
                        this.pipeline1_21.Direction = OrientationEnum.Forward;
                    }
                    //输气
                    if (oduRunmode == SystemDiagramRunmode.制热 || oduRunmode == SystemDiagramRunmode.制冷)
                    {
                        // This block and the 主制冷/主制热 block below test disjoint modes, so exactly
                        // one of them runs for each of the four painting modes. Both set the 1
                        // discharge group, 3_1 to 3_6 and 3_37 to 3_41 identically. They differ in
                        // 3_7 to 3_10, the 4 group, the directions of 5_7 and 5_9 to 5_11, and
                        // 5_12.
                        this.pipeline1_1.SetColor = this.colorCool;
                        this.pipeline1_2.SetColor = this.colorCool;
                        this.pipeline1_3.SetColor = this.colorCool;
                        this.pipeline1_4.SetColor = this.colorCool;
                        this.pipeline1_5.SetColor = this.colorCool;
                        this.pipeline1_13.SetColor = this.colorCool;
                        this.pipeline1_14.SetColor = this.colorCool;
                        this.pipeline1_22.SetColor = this.colorCool;
                        this.pipeline1_23.SetColor = this.colorCool;
                        this.pipeline1_24.SetColor = this.colorCool;
                        this.pipeline1_1.Direction = OrientationEnum.Reverse;
                        this.pipeline1_2.Direction = OrientationEnum.Reverse;
                        this.pipeline1_3.Direction = OrientationEnum.Forward;
                        this.pipeline1_4.Direction = OrientationEnum.Forward;
                        this.pipeline1_5.Direction = OrientationEnum.Forward;
                        this.pipeline1_13.Direction = OrientationEnum.Reverse;
                        this.pipeline1_14.Direction = OrientationEnum.Reverse;
                        this.pipeline1_22.Direction = OrientationEnum.Forward;
                        this.pipeline1_23.Direction = OrientationEnum.Reverse;
                        this.pipeline1_24.Direction = OrientationEnum.Reverse;
                        //3系统1
                        this.pipeline3_1.SetColor = this.colorHeat_Deep;
                        // 3_1 and 3_2 here, and 3_40 in the next list, are stopped again when
                        // status1 is false. 3_3 to 3_6 stay painted until the full shutdown block
                        // runs.
                        this.pipeline3_2.SetColor = this.colorHeat_Deep;
                        this.pipeline3_3.SetColor = this.colorHeat_Deep;
                        this.pipeline3_4.SetColor = this.colorHeat_Deep;
                        this.pipeline3_5.SetColor = this.colorHeat_Deep;
                        this.pipeline3_6.SetColor = this.colorHeat_Deep;
                        //3系统2
                        this.pipeline3_37.SetColor = this.colorHeat_Deep;
                        this.pipeline3_38.SetColor = this.colorHeat_Deep;
                        this.pipeline3_39.SetColor = this.colorHeat_Deep;
                        this.pipeline3_40.SetColor = this.colorHeat_Deep;
                        this.pipeline3_41.SetColor = this.colorHeat_Deep;
                        this.pipeline3_1.Direction = OrientationEnum.Reverse;
                        this.pipeline3_2.Direction = OrientationEnum.Reverse;
                        this.pipeline3_3.Direction = OrientationEnum.Forward;
                        this.pipeline3_4.Direction = OrientationEnum.Reverse;
                        this.pipeline3_5.Direction = OrientationEnum.Reverse;
                        this.pipeline3_6.Direction = OrientationEnum.Reverse;
                        //3系统2
                        this.pipeline3_37.Direction = OrientationEnum.Reverse;
                        this.pipeline3_38.Direction = OrientationEnum.Reverse;
                        this.pipeline3_39.Direction = OrientationEnum.Reverse;
                        this.pipeline3_40.Direction = OrientationEnum.Forward;
                        this.pipeline3_41.Direction = OrientationEnum.Reverse;
                        // In these modes, 3_7 to 3_10 carry the deep heat colour. In
                        // OduCool/OduDefrost they switch to the cool colour with reversed
                        // directions.
                        this.pipeline3_7.SetColor = this.colorHeat_Deep;
                        this.pipeline3_8.SetColor = this.colorHeat_Deep;
                        this.pipeline3_9.SetColor = this.colorHeat_Deep;
                        this.pipeline3_10.SetColor = this.colorHeat_Deep;
                        this.pipeline3_32.SetColor = this.colorHeat_Deep;
                        this.pipeline3_7.Direction = OrientationEnum.Reverse;
                        this.pipeline3_8.Direction = OrientationEnum.Forward;
                        this.pipeline3_9.Direction = OrientationEnum.Forward;
                        this.pipeline3_10.Direction = OrientationEnum.Forward;
                        this.pipeline3_32.Direction = OrientationEnum.Forward;
                        // 5_6 to 5_11 take the shallow heat colour in every painting mode. Only
                        // their directions depend on which discharge block runs.
                        this.pipeline5_6.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_7.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_8.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_9.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_10.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_11.SetColor = this.colorHeat_Shallow;
                        // pipeline5_12 is fixed to the cool colour here. Only OduCool/OduDefrost
                        // let the economizer state choose its colour.
                        this.pipeline5_12.SetColor = this.colorCool;
                        //5系统4
                        this.pipeline5_16.SetColor = this.colorHeat_Shallow;
                        // 5_16 to 5_19 get the same colour and directions in both discharge
                        // blocks, so the mode never changes how they are drawn.
                        this.pipeline5_17.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_18.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_19.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_6.Direction = OrientationEnum.Forward;
                        this.pipeline5_7.Direction = OrientationEnum.Forward;
                        this.pipeline5_8.Direction = OrientationEnum.Reverse;
                        this.pipeline5_9.Direction = OrientationEnum.Forward;
                        this.pipeline5_10.Direction = OrientationEnum.Forward;
                        this.pipeline5_11.Direction = OrientationEnum.Forward;
                        // 5_12 runs in reverse in every mode that paints it, here and in both
                        // economizer branches. Only its colour varies.
                        this.pipeline5_12.Direction = OrientationEnum.Reverse;
                        //5系统4
                        this.pipeline5_16.Direction = OrientationEnum.Reverse;
                        this.pipeline5_17.Direction = OrientationEnum.Reverse;
                        this.pipeline5_18.Direction = OrientationEnum.Forward;
                        this.pipeline5_19.Direction = OrientationEnum.Reverse;
                        // The 7 group is set through Stroke only, with no direction or flow. The
                        // shutdown block sets it back to colorOff.
                        this.pipeline7_1.Stroke = this.colorHeat_Deep;
                        this.pipeline7_2.Stroke = this.colorHeat_Deep;
                        this.pipeline7_3.Stroke = this.colorHeat_Deep;
                        this.pipeline7_9.Stroke = this.colorHeat_Deep;
                        this.pipeline7_12.Stroke = this.colorHeat_Deep;
                        this.pipeline7_13.Stroke = this.colorHeat_Deep;
                    }
                    //节能器2
                    if (oduRunmode == SystemDiagramRunmode.主制冷 || oduRunmode == SystemDiagramRunmode.主制热)
                    {
                        // This block repeats the 1 group and the 3_1 to 3_6 and 3_37 to 3_41
                        // assignments from the block above. A change to any of those segments has
                        // to be made in both places, or the 主 modes and the 制热/制冷 modes will draw
                        // them differently.
                        this.pipeline1_1.SetColor = this.colorCool;
                        this.pipeline1_2.SetColor = this.colorCool;
                        this.pipeline1_3.SetColor = this.colorCool;
                        this.pipeline1_4.SetColor = this.colorCool;
                        this.pipeline1_5.SetColor = this.colorCool;
                        this.pipeline1_13.SetColor = this.colorCool;
                        this.pipeline1_14.SetColor = this.colorCool;
                        this.pipeline1_22.SetColor = this.colorCool;
                        this.pipeline1_23.SetColor = this.colorCool;
                        this.pipeline1_24.SetColor = this.colorCool;
                        this.pipeline1_1.Direction = OrientationEnum.Reverse;
                        this.pipeline1_2.Direction = OrientationEnum.Reverse;
                        this.pipeline1_3.Direction = OrientationEnum.Forward;
                        this.pipeline1_4.Direction = OrientationEnum.Forward;
                        this.pipeline1_5.Direction = OrientationEnum.Forward;
                        this.pipeline1_13.Direction = OrientationEnum.Reverse;
                        this.pipeline1_14.Direction = OrientationEnum.Reverse;
                        this.pipeline1_22.Direction = OrientationEnum.Forward;
                        this.pipeline1_23.Direction = OrientationEnum.Reverse;
                        this.pipeline1_24.Direction = OrientationEnum.Reverse;
                        //3系统1
                        this.pipeline3_1.SetColor = this.colorHeat_Deep;
                        this.pipeline3_2.SetColor = this.colorHeat_Deep;
                        this.pipeline3_3.SetColor = this.colorHeat_Deep;
                        this.pipeline3_4.SetColor = this.colorHeat_Deep;
                        this.pipeline3_5.SetColor = this.colorHeat_Deep;
                        this.pipeline3_6.SetColor = this.colorHeat_Deep;
                        //3系统2
                        this.pipeline3_37.SetColor = this.colorHeat_Deep;
                        this.pipeline3_38.SetColor = this.colorHeat_Deep;
                        this.pipeline3_39.SetColor = this.colorHeat_Deep;
                        this.pipeline3_40.SetColor = this.colorHeat_Deep;
                        this.pipeline3_41.SetColor = this.colorHeat_Deep;
                        this.pipeline3_1.Direction = OrientationEnum.Reverse;
                        this.pipeline3_2.Direction = OrientationEnum.Reverse;
                        this.pipeline3_3.Direction = OrientationEnum.Forward;
                        this.pipeline3_4.Direction = OrientationEnum.Reverse;
                        this.pipeline3_5.Direction = OrientationEnum.Reverse;
                        this.pipeline3_6.Direction = OrientationEnum.Reverse;
                        //3系统2
                        this.pipeline3_37.Direction = OrientationEnum.Reverse;
                        this.pipeline3_38.Direction = OrientationEnum.Reverse;
                        this.pipeline3_39.Direction = OrientationEnum.Reverse;
                        this.pipeline3_40.Direction = OrientationEnum.Forward;
                        this.pipeline3_41.Direction = OrientationEnum.Reverse;
                        // Cool colour with the opposite directions to the heat/single-cool block.
                        // pipeline3_32 keeps the deep heat colour and right direction in both.
                        this.pipeline3_7.SetColor = this.colorCool;
                        this.pipeline3_8.SetColor = this.colorCool;
                        this.pipeline3_9.SetColor = this.colorCool;
                        this.pipeline3_10.SetColor = this.colorCool;
                        this.pipeline3_32.SetColor = this.colorHeat_Deep;
                        this.pipeline3_7.Direction = OrientationEnum.Forward;
                        this.pipeline3_8.Direction = OrientationEnum.Reverse;
                        this.pipeline3_9.Direction = OrientationEnum.Reverse;
                        this.pipeline3_10.Direction = OrientationEnum.Reverse;
                        this.pipeline3_32.Direction = OrientationEnum.Forward;
                        //4系统
                        this.pipeline4_2.SetColor = this.colorHeat_Deep;
                        this.pipeline4_6.SetColor = this.colorHeat_Deep;
                        this.pipeline4_7.SetColor = this.colorHeat_Deep;
                        this.pipeline4_8.SetColor = this.colorHeat_Deep;
                        this.pipeline4_9.SetColor = this.colorHeat_Deep;
                        this.pipeline4_2.Direction = OrientationEnum.Forward;
                        this.pipeline4_6.Direction = OrientationEnum.Reverse;
                        this.pipeline4_7.Direction = OrientationEnum.Forward;
                        this.pipeline4_8.Direction = OrientationEnum.Forward;
                        this.pipeline4_9.Direction = OrientationEnum.Forward;
                        this.pipeline5_6.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_7.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_8.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_9.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_10.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_11.SetColor = this.colorHeat_Shallow;
                        //5系统4
                        this.pipeline5_16.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_17.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_18.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_19.SetColor = this.colorHeat_Shallow;
                        this.pipeline5_6.Direction = OrientationEnum.Forward;
                        // 5_7 and 5_9 to 5_11 run left here but right in the heat/single-cool
                        // block. pipeline5_6 and 5_8 keep the same directions in both.
                        this.pipeline5_7.Direction = OrientationEnum.Reverse;
                        this.pipeline5_8.Direction = OrientationEnum.Forward;
                        this.pipeline5_9.Direction = OrientationEnum.Reverse;
                        this.pipeline5_10.Direction = OrientationEnum.Reverse;
                        this.pipeline5_11.Direction = OrientationEnum.Reverse;
                        //5系统4
                        this.pipeline5_16.Direction = OrientationEnum.Reverse;
                        this.pipeline5_17.Direction = OrientationEnum.Reverse;
                        this.pipeline5_18.Direction = OrientationEnum.Forward;
                        this.pipeline5_19.Direction = OrientationEnum.Reverse;
                        // The 7 group gets the same deep heat Stroke as in the 制热/制冷 block, so it
                        // is lit in all four painting modes.
                        this.pipeline7_1.Stroke = this.colorHeat_Deep;
                        this.pipeline7_2.Stroke = this.colorHeat_Deep;
                        this.pipeline7_3.Stroke = this.colorHeat_Deep;
                        this.pipeline7_9.Stroke = this.colorHeat_Deep;
                        this.pipeline7_12.Stroke = this.colorHeat_Deep;
                        this.pipeline7_13.Stroke = this.colorHeat_Deep;
                        //节能器
                        if (this.Sys_Enthalpy == model.CommonEnum.CommonOpenEnum.ON)
                        {
                            // Sys_Enthalpy is compared only with CommonOpenEnum.ON, and any other
                            // value falls to the cool colour. Both branches set the same four
                            // segments, all with Reverse direction, so the flag changes only their
                            // colour: ON gives colorHeat_Shallow, otherwise colorCool.
                            this.pipeline2_6.SetColor = this.colorHeat_Shallow;
                            this.pipeline2_7.SetColor = this.colorHeat_Shallow;
                            this.pipeline4_1.SetColor = this.colorHeat_Shallow;
                            this.pipeline5_12.SetColor = this.colorHeat_Shallow;
                            this.pipeline2_6.Direction = OrientationEnum.Reverse;
                            this.pipeline2_7.Direction = OrientationEnum.Reverse;
                            this.pipeline4_1.Direction = OrientationEnum.Reverse;
                            this.pipeline5_12.Direction = OrientationEnum.Reverse;
                        }
                        else
                        {
                            //节能器2
                            this.pipeline2_6.SetColor = this.colorCool;
                            this.pipeline2_7.SetColor = this.colorCool;
                            this.pipeline4_1.SetColor = this.colorCool;
                            this.pipeline5_12.SetColor = this.colorCool;
                            this.pipeline2_6.Direction = OrientationEnum.Reverse;
                            this.pipeline2_7.Direction = OrientationEnum.Reverse;
                            this.pipeline4_1.Direction = OrientationEnum.Reverse;
                            this.pipeline5_12.Direction = OrientationEnum.Reverse;
                        }
                    }
                }
            }
            // These stop blocks run after all colouring and also when oduRunmode is OduStop. That
            // order lets a stopped compressor override whatever the mode blocks drew on its
            // segments.
            if (!status1)
            {
                // Example: oduRunmode 主制热, status1 false, status2 true and Odu_CompressorSpeed1
                // 20. The painting pass colours 1_6 to 1_12 because the speed is above zero, and
                // then these lines stop them along with 3_1, 3_2 and 3_40.
                this.pipeline3_1.Stop();
                this.pipeline3_2.Stop();
                // pipeline3_40 is stopped with compressor 1 even though it is painted alongside
                // the compressor 2 group above.
                this.pipeline3_40.Stop();
                //回气1
                this.pipeline1_6.Stop();
                this.pipeline1_7.Stop();
                this.pipeline1_8.Stop();
                this.pipeline1_9.Stop();
                this.pipeline1_10.Stop();
                this.pipeline1_11.Stop();
                this.pipeline1_12.Stop();
            }
            // Only 3_37 to 3_39 of the compressor 2 group stop here. pipeline3_41 is stopped only
            // by the full shutdown below.
            if (!status2)
            {
                // Example: status2 false with status1 true stops only these ten segments. The
                // discharge, 4 and 5 groups stay painted, because the shutdown block needs both
                // flags false or the mode 关机.
                this.pipeline3_37.Stop();
                this.pipeline3_38.Stop();
                this.pipeline3_39.Stop();
                //回气2
                this.pipeline1_15.Stop();
                this.pipeline1_16.Stop();
                this.pipeline1_17.Stop();
                this.pipeline1_18.Stop();
                this.pipeline1_19.Stop();
                this.pipeline1_20.Stop();
                this.pipeline1_21.Stop();
            }
            //停机
            if (oduRunmode == SystemDiagramRunmode.关机 || (!status1 && !status2))
            {
                // This block runs for 关机 whatever the flags are, when the painting pass was
                // skipped, and for any mode when both flags are false. The per-compressor segments
                // 1_6 to 1_12, 1_15 to 1_21, 3_1, 3_2 and 3_37 to 3_40 are not in this list. They
                // are stopped only by the two flag blocks above. Example: both flags false in 制冷.
                // The painting pass is skipped, both flag blocks stop their groups, and this block
                // stops the rest.
                this.ResetOduData();
                //3逻辑1
                this.pipeline1_1.Stop();
                // The 1 discharge group is painted in all four painting modes and no flag block
                // clears it, so this list is the only place it returns to stopped.
                this.pipeline1_2.Stop();
                this.pipeline1_3.Stop();
                this.pipeline1_4.Stop();
                this.pipeline1_5.Stop();
                this.pipeline1_13.Stop();
                this.pipeline1_14.Stop();
                this.pipeline1_22.Stop();
                this.pipeline1_23.Stop();
                this.pipeline1_24.Stop();
                //逻辑2
                this.pipeline2_1.Stop();
                // All twelve segments of the 2 group are stopped here. That covers 2_8 to 2_12,
                // which 主制冷 never paints, and 2_6 and 2_7, which the economizer branch may have
                // coloured.
                this.pipeline2_2.Stop();
                this.pipeline2_3.Stop();
                this.pipeline2_4.Stop();
                this.pipeline2_5.Stop();
                this.pipeline2_6.Stop();
                this.pipeline2_7.Stop();
                this.pipeline2_8.Stop();
                this.pipeline2_9.Stop();
                this.pipeline2_10.Stop();
                this.pipeline2_11.Stop();
                this.pipeline2_12.Stop();
                //3系统1
                this.pipeline3_3.Stop();
                // 3_3 to 3_10 and 3_18 have no per-compressor stop. They stay painted while either
                // flag is true, whichever compressor has stopped.
                this.pipeline3_4.Stop();
                this.pipeline3_5.Stop();
                this.pipeline3_6.Stop();
                this.pipeline3_7.Stop();
                this.pipeline3_8.Stop();
                this.pipeline3_9.Stop();
                this.pipeline3_10.Stop();
                this.pipeline3_18.Stop();
                // 3_27, 3_28 and 4_3 to 4_5 appear only in this shutdown list. No running mode
                // animates them in this method.
                this.pipeline3_27.Stop();
                this.pipeline3_28.Stop();
                this.pipeline3_32.Stop();
                this.pipeline3_41.Stop();
                //4系统
                this.pipeline4_1.Stop();
                // 4_1 and 4_2 are painted in every painting mode, either by the 制热/制冷 blocks or by
                // the 主 discharge and economizer branches, and this is the only place they are
                // stopped. 4_6 to 4_9 are also stopped by the 制热 block.
                this.pipeline4_2.Stop();
                this.pipeline4_3.Stop();
                this.pipeline4_4.Stop();
                this.pipeline4_5.Stop();
                this.pipeline4_6.Stop();
                this.pipeline4_7.Stop();
                this.pipeline4_8.Stop();
                this.pipeline4_9.Stop();
                //5系统：3
                this.pipeline5_0.Stop();
                // 5_0 is also stopped by the else branch taken in the 主 modes, while 5_6 to 5_12
                // are stopped only here.
                this.pipeline5_6.Stop();
                this.pipeline5_7.Stop();
                this.pipeline5_8.Stop();
                this.pipeline5_9.Stop();
                this.pipeline5_10.Stop();
                this.pipeline5_11.Stop();
                this.pipeline5_12.Stop();
                //5系统：4
                this.pipeline5_16.Stop();
                // 5_16 to 5_19 look the same in every painting mode, so this stop is the only
                // other state they take in this method.
                this.pipeline5_17.Stop();
                this.pipeline5_18.Stop();
                this.pipeline5_19.Stop();
                // Returning the 7 group to colorOff undoes the deep heat Stroke set by both
                // discharge blocks.
                this.pipeline7_1.Stroke = this.colorOff;
                this.pipeline7_2.Stroke = this.colorOff;
                this.pipeline7_3.Stroke = this.colorOff;
                this.pipeline7_9.Stroke = this.colorOff;
                this.pipeline7_12.Stroke = this.colorOff;
                this.pipeline7_13.Stroke = this.colorOff;
            }
        }
    }
}
