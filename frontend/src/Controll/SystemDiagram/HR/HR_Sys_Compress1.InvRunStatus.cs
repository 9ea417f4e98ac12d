/*
 * Sets the colour, flow direction or stopped state of every refrigerant pipeline on this
 * compressor circuit diagram from the outdoor unit's run mode, the running flag passed in, the
 * first compressor speed and the enthalpy setting. The method first resets unit data, then takes
 * exactly one of two paths: a running path made of independent mode checks, or a shutdown path
 * that stops a fixed list of pipelines. Because the mode checks are separate ifs and not else-ifs,
 * several can apply in one call. A pipeline assigned by more than one of them ends with whichever
 * assignment runs last.
 */
using model;
using System.Windows;

namespace frontend.Controll.SystemDiagram.HR
{
    public partial class HR_Sys_Compress1 : SystemDiagramBaseV8
    {
        #region 회로도 동작상태 설정하기  --> 

        // 회로도 운전상태별 경로 동작지정
        void INVRunSttaus(SystemDiagramRunmode runMode, bool status1)
        {
            // 회로도 상태 및 경고 데이터 초기화
            ResetOduData();
            // Both resets run before any branch, so whatever state they establish is the baseline
            // that the assignments below override. Pipelines that no branch touches for the
            // current mode keep that baseline.
            ResetIduData();

            // 1) 동작상태에 따른 회로도 경로 설정
            if (status1) //true:INV압축기 가동중,false:INV압축기 미가동
            {

                // The branch is chosen by the oduRunmode field, not by the runMode argument. For
                // example, with status1 true and oduRunmode 制热, the heating block, both 制冷/制热
                // blocks and the oil block run, while the 主制冷/主制热 block and the shutdown block are
                // skipped.
                if (oduRunmode != SystemDiagramRunmode.关机)
                {
                    // Cooling 경로
                    if (oduRunmode == SystemDiagramRunmode.制冷)
                    {
                        // Cooling gives the first two group-4 pipelines the shallow heat colour,
                        // while heating gives them the deep heat colour with the same Reverse
                        // direction.
                        pipeline4_1.SetColor = colorHeat_Shallow;
                        pipeline4_2.SetColor = colorHeat_Shallow;

                        pipeline4_1.Direction = OrientationEnum.Reverse;
                        pipeline4_2.Direction = OrientationEnum.Reverse;

                        // This Reverse does not survive: the oil block further down runs for 制冷
                        // and sets pipeline2_12 to Forward. Cooling therefore ends with Forward.
                        pipeline2_12.Direction = OrientationEnum.Reverse;

                        // In cooling, the group-4 pipelines from 4_6 to 4_9 are stopped. The
                        // heating block and the 主制冷/主制热 block colour them instead.
                        pipeline4_6.Stop();
                        pipeline4_7.Stop();
                        pipeline4_8.Stop();
                        pipeline4_9.Stop();
                    }

                    // Heating 경로
                    if (oduRunmode == SystemDiagramRunmode.制热)
                    {
                        // Heating colours six group-4 pipelines deep heat. Only 4_6 runs Forward;
                        // the rest run Reverse.
                        pipeline4_1.SetColor = colorHeat_Deep;
                        pipeline4_2.SetColor = colorHeat_Deep;
                        pipeline4_6.SetColor = colorHeat_Deep;
                        pipeline4_7.SetColor = colorHeat_Deep;
                        pipeline4_8.SetColor = colorHeat_Deep;
                        pipeline4_9.SetColor = colorHeat_Deep;

                        pipeline4_1.Direction = OrientationEnum.Reverse;
                        pipeline4_2.Direction = OrientationEnum.Reverse;
                        pipeline4_6.Direction = OrientationEnum.Forward;
                        pipeline4_7.Direction = OrientationEnum.Reverse;
                        pipeline4_8.Direction = OrientationEnum.Reverse;
                        pipeline4_9.Direction = OrientationEnum.Reverse;

                        // As in cooling, this Reverse is later replaced by the oil block's
                        // Forward, because that block also runs for 制热.
                        pipeline2_12.Direction = OrientationEnum.Reverse;
                    }

                    // Cooling & Heating 경로
                    if (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.制热)
                    {
                        // These settings apply to both 制冷 and 制热. The 2_1 to 2_4 directions are
                        // the opposite of the else branch below, which covers every other non-关机
                        // mode.
                        pipeline2_1.SetColor = colorCool;
                        pipeline2_2.SetColor = colorCool;
                        pipeline2_3.SetColor = colorCool;
                        pipeline2_4.SetColor = colorCool;
                        pipeline2_7.SetColor = colorCool;

                        pipeline2_1.Direction = OrientationEnum.Reverse;
                        pipeline2_2.Direction = OrientationEnum.Reverse;
                        pipeline2_3.Direction = OrientationEnum.Forward;
                        pipeline2_4.Direction = OrientationEnum.Forward;
                        pipeline2_7.Direction = OrientationEnum.Forward;

                        pipeline3_18.SetColor = colorHeat_Shallow;
                        pipeline3_18.Direction = OrientationEnum.Reverse;

                        pipeline5_0.SetColor = colorHeat_Shallow;
                        pipeline5_0.Direction = OrientationEnum.Reverse;

                        // 2_5 and 2_6 are stopped here only for 制冷/制热. In the 主制冷/主制热 path, 2_5 is
                        // coloured by the else branch and 2_6 by the enthalpy check further down.
                        pipeline2_5.Stop();
                        pipeline2_6.Stop();
                    }
                    else
                    {
                        // Reached for 主制冷, 主制热 and any other mode value that is not 关机, 制冷 or 制热.
                        // Here 2_1 and 2_2 run Forward and 2_3 and 2_4 run Reverse, all deep heat.
                        pipeline2_1.SetColor = colorHeat_Deep;
                        pipeline2_2.SetColor = colorHeat_Deep;
                        pipeline2_3.SetColor = colorHeat_Deep;
                        pipeline2_4.SetColor = colorHeat_Deep;
                        pipeline2_5.SetColor = colorHeat_Deep;

                        pipeline2_1.Direction = OrientationEnum.Forward;
                        pipeline2_2.Direction = OrientationEnum.Forward;
                        pipeline2_3.Direction = OrientationEnum.Reverse;
                        pipeline2_4.Direction = OrientationEnum.Reverse;
                        pipeline2_5.Direction = OrientationEnum.Forward;

                        // 3_18 and 5_0 are driven in the 制冷/制热 branch and stopped here. 5_1 and
                        // 5_5 are stopped only in this branch.
                        pipeline3_18.Stop();

                        pipeline5_0.Stop();
                        pipeline5_1.Stop();
                        pipeline5_5.Stop();
                    }

                    // Oil Process R22(cooling)
                    if (oduRunmode != SystemDiagramRunmode.主制冷)
                    {
                        // The only mode this check skips is 主制冷, so the oil pipelines run for 制冷,
                        // 制热 and 주制热 alike. In 主制冷, 2_8 to 2_12 keep their reset state.
                        pipeline2_8.SetColor = colorCool;
                        pipeline2_9.SetColor = colorCool;
                        pipeline2_10.SetColor = colorCool;
                        pipeline2_11.SetColor = colorCool;
                        pipeline2_12.SetColor = colorCool;

                        pipeline2_8.Direction = OrientationEnum.Forward;
                        pipeline2_9.Direction = OrientationEnum.Reverse;
                        pipeline2_10.Direction = OrientationEnum.Forward;
                        pipeline2_11.Direction = OrientationEnum.Forward;
                        // Because this block runs after the cooling and heating blocks, this
                        // Forward is the final direction of pipeline2_12 in every mode where the
                        // block runs.
                        pipeline2_12.Direction = OrientationEnum.Forward;
                    }

                    //  INV1,INV2 압축기 운전 시
                    if (Odu_CompressorSpeed1 > 0)
                    {
                        // The speed check does not depend on the mode. When Odu_CompressorSpeed1
                        // is zero or negative, 1_6 to 1_12 are not touched on this path. They are
                        // not stopped either, because the shutdown block is not reached while
                        // running.
                        pipeline1_6.SetColor = colorCool;
                        pipeline1_7.SetColor = colorCool;
                        pipeline1_8.SetColor = colorCool;
                        pipeline1_9.SetColor = colorCool;
                        pipeline1_10.SetColor = colorCool;
                        pipeline1_11.SetColor = colorCool;
                        pipeline1_12.SetColor = colorCool;

                        pipeline1_6.Direction = OrientationEnum.Forward;
                        pipeline1_7.Direction = OrientationEnum.Forward;
                        pipeline1_8.Direction = OrientationEnum.Reverse;
                        pipeline1_9.Direction = OrientationEnum.Forward;
                        pipeline1_10.Direction = OrientationEnum.Forward;
                        pipeline1_11.Direction = OrientationEnum.Forward;
                        pipeline1_12.Direction = OrientationEnum.Reverse;

                    }

                    // Cooling & Heating 경로
                    if (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.制热)
                    {
                        // 압축기 >> 어숙냉유분리기 <<오일쿨러
                        pipeline1_1.SetColor = colorCool;
                        // These group-1 colours and directions are identical to those in the
                        // 주制冷/주制热 block. The two blocks test disjoint modes, so at most one of
                        // them writes these pipelines in a call.
                        pipeline1_2.SetColor = colorCool;
                        pipeline1_3.SetColor = colorCool;
                        pipeline1_4.SetColor = colorCool;
                        pipeline1_5.SetColor = colorCool;
                        pipeline1_13.SetColor = colorCool;
                        pipeline1_14.SetColor = colorCool;

                        pipeline1_1.Direction = OrientationEnum.Forward;
                        pipeline1_2.Direction = OrientationEnum.Forward;
                        pipeline1_3.Direction = OrientationEnum.Reverse;
                        pipeline1_4.Direction = OrientationEnum.Reverse;
                        pipeline1_5.Direction = OrientationEnum.Reverse;
                        pipeline1_13.Direction = OrientationEnum.Forward;
                        pipeline1_14.Direction = OrientationEnum.Forward;

                        // 실외기>>액분리기>>소용량멀팁밸브>>필터드라이어>>인젝션가열기>>EEV>>압축기

                        pipeline3_1.SetColor = colorHeat_Deep;
                        // Pipelines 3_1 to 3_6 get the same deep heat colour and the same
                        // directions in both mode blocks. Only 3_3 runs Reverse.
                        pipeline3_2.SetColor = colorHeat_Deep;
                        pipeline3_3.SetColor = colorHeat_Deep;
                        pipeline3_4.SetColor = colorHeat_Deep;
                        pipeline3_5.SetColor = colorHeat_Deep;
                        pipeline3_6.SetColor = colorHeat_Deep;

                        pipeline3_1.Direction = OrientationEnum.Forward;
                        pipeline3_2.Direction = OrientationEnum.Forward;
                        pipeline3_3.Direction = OrientationEnum.Reverse;
                        pipeline3_4.Direction = OrientationEnum.Forward;
                        pipeline3_5.Direction = OrientationEnum.Forward;
                        pipeline3_6.Direction = OrientationEnum.Forward;

                        // In 制冷/制热, 3_7 to 3_10 are deep heat, with 3_7 Forward and the rest
                        // Reverse. The 主 modes flip each of these directions and use the cool
                        // colour. 3_32 is deep heat Reverse in both.
                        pipeline3_7.SetColor = colorHeat_Deep;
                        pipeline3_8.SetColor = colorHeat_Deep;
                        pipeline3_9.SetColor = colorHeat_Deep;
                        pipeline3_10.SetColor = colorHeat_Deep;
                        pipeline3_32.SetColor = colorHeat_Deep;

                        pipeline3_7.Direction = OrientationEnum.Forward;
                        pipeline3_8.Direction = OrientationEnum.Reverse;
                        pipeline3_9.Direction = OrientationEnum.Reverse;
                        pipeline3_10.Direction = OrientationEnum.Reverse;
                        pipeline3_32.Direction = OrientationEnum.Reverse;

                        // 인젝션압력할출관
                        pipeline5_6.SetColor = colorHeat_Shallow;
                        // In this block 5_7 runs Reverse and 5_8 runs Forward. The 主 block swaps
                        // those two, and it also turns 5_9 to 5_11 to Forward.
                        pipeline5_7.SetColor = colorHeat_Shallow;
                        pipeline5_8.SetColor = colorHeat_Shallow;
                        pipeline5_9.SetColor = colorHeat_Shallow;
                        pipeline5_10.SetColor = colorHeat_Shallow;
                        pipeline5_11.SetColor = colorHeat_Shallow;
                        // 5_12 is the one injection pipeline coloured cool in this list. In the 主
                        // modes its colour depends on the enthalpy setting instead.
                        pipeline5_12.SetColor = colorCool;
                        pipeline5_16.SetColor = colorHeat_Shallow;
                        pipeline5_17.SetColor = colorHeat_Shallow;
                        pipeline5_18.SetColor = colorHeat_Shallow;
                        pipeline5_19.SetColor = colorHeat_Shallow;

                        pipeline5_6.Direction = OrientationEnum.Reverse;
                        pipeline5_7.Direction = OrientationEnum.Reverse;
                        pipeline5_8.Direction = OrientationEnum.Forward;
                        pipeline5_9.Direction = OrientationEnum.Reverse;
                        pipeline5_10.Direction = OrientationEnum.Reverse;
                        pipeline5_11.Direction = OrientationEnum.Reverse;
                        pipeline5_12.Direction = OrientationEnum.Forward;
                        pipeline5_16.Direction = OrientationEnum.Forward;
                        pipeline5_17.Direction = OrientationEnum.Forward;
                        pipeline5_18.Direction = OrientationEnum.Reverse;
                        pipeline5_19.Direction = OrientationEnum.Forward;


                        // Group-7 pipelines are only recoloured through Stroke; no direction is
                        // set for them in any branch. 7_3 is written only in the shutdown block.
                        pipeline7_1.Stroke = colorHeat_Deep;
                        pipeline7_2.Stroke = colorHeat_Deep;
                    }

                    // V-INJ(DryCooling&DryHeating)
                    if (oduRunmode == SystemDiagramRunmode.主制冷 || oduRunmode == SystemDiagramRunmode.主制热)
                    {
                        // 압축기 >> 어숙냉유분리기 <<오일쿨러
                        pipeline1_1.SetColor = colorCool;
                        // Same group-1 pattern as the 制冷/制热 block, applied here for 주制冷 and 주制热.
                        pipeline1_2.SetColor = colorCool;
                        pipeline1_3.SetColor = colorCool;
                        pipeline1_4.SetColor = colorCool;
                        pipeline1_5.SetColor = colorCool;
                        pipeline1_13.SetColor = colorCool;
                        pipeline1_14.SetColor = colorCool;

                        pipeline1_1.Direction = OrientationEnum.Forward;
                        pipeline1_2.Direction = OrientationEnum.Forward;
                        pipeline1_3.Direction = OrientationEnum.Reverse;
                        pipeline1_4.Direction = OrientationEnum.Reverse;
                        pipeline1_5.Direction = OrientationEnum.Reverse;
                        pipeline1_13.Direction = OrientationEnum.Forward;
                        pipeline1_14.Direction = OrientationEnum.Forward;

                        // 실외기>>액분리기>>소용량멀팁밸브>>필터드라이어>>인젝션가열기>>EEV>>압축기

                        pipeline3_1.SetColor = colorHeat_Deep;
                        pipeline3_2.SetColor = colorHeat_Deep;
                        pipeline3_3.SetColor = colorHeat_Deep;
                        pipeline3_4.SetColor = colorHeat_Deep;
                        pipeline3_5.SetColor = colorHeat_Deep;
                        pipeline3_6.SetColor = colorHeat_Deep;

                        pipeline3_1.Direction = OrientationEnum.Forward;
                        pipeline3_2.Direction = OrientationEnum.Forward;
                        pipeline3_3.Direction = OrientationEnum.Reverse;
                        pipeline3_4.Direction = OrientationEnum.Forward;
                        pipeline3_5.Direction = OrientationEnum.Forward;
                        pipeline3_6.Direction = OrientationEnum.Forward;

                        // Unlike 制冷/制热, 3_7 to 3_10 are cool here, with 3_7 Reverse and 3_8 to
                        // 3_10 Forward.
                        pipeline3_7.SetColor = colorCool;
                        pipeline3_8.SetColor = colorCool;
                        pipeline3_9.SetColor = colorCool;
                        pipeline3_10.SetColor = colorCool;
                        pipeline3_32.SetColor = colorHeat_Deep;

                        pipeline3_7.Direction = OrientationEnum.Reverse;
                        pipeline3_8.Direction = OrientationEnum.Forward;
                        pipeline3_9.Direction = OrientationEnum.Forward;
                        pipeline3_10.Direction = OrientationEnum.Forward;
                        pipeline3_32.Direction = OrientationEnum.Reverse;

                        // The group-4 pipelines take the heating block's colour and directions,
                        // but 4_1 is omitted. Its colour comes from the enthalpy check below, with
                        // Forward instead of heating's Reverse.
                        pipeline4_2.SetColor = colorHeat_Deep;
                        pipeline4_6.SetColor = colorHeat_Deep;
                        pipeline4_7.SetColor = colorHeat_Deep;
                        pipeline4_8.SetColor = colorHeat_Deep;
                        pipeline4_9.SetColor = colorHeat_Deep;

                        pipeline4_2.Direction = OrientationEnum.Reverse;
                        pipeline4_6.Direction = OrientationEnum.Forward;
                        pipeline4_7.Direction = OrientationEnum.Reverse;
                        pipeline4_8.Direction = OrientationEnum.Reverse;
                        pipeline4_9.Direction = OrientationEnum.Reverse;

                        // 인젝션압력할출관
                        pipeline5_6.SetColor = colorHeat_Shallow;
                        pipeline5_7.SetColor = colorHeat_Shallow;
                        pipeline5_8.SetColor = colorHeat_Shallow;
                        pipeline5_9.SetColor = colorHeat_Shallow;
                        pipeline5_10.SetColor = colorHeat_Shallow;
                        pipeline5_11.SetColor = colorHeat_Shallow;
                        pipeline5_16.SetColor = colorHeat_Shallow;
                        pipeline5_17.SetColor = colorHeat_Shallow;
                        pipeline5_18.SetColor = colorHeat_Shallow;
                        pipeline5_19.SetColor = colorHeat_Shallow;

                        // 5_12 is left out of these lists and is set only in the enthalpy
                        // branches.
                        pipeline5_6.Direction = OrientationEnum.Reverse;
                        pipeline5_7.Direction = OrientationEnum.Forward;
                        pipeline5_8.Direction = OrientationEnum.Reverse;
                        pipeline5_9.Direction = OrientationEnum.Forward;
                        pipeline5_10.Direction = OrientationEnum.Forward;
                        pipeline5_11.Direction = OrientationEnum.Forward;
                        pipeline5_16.Direction = OrientationEnum.Forward;
                        pipeline5_17.Direction = OrientationEnum.Forward;
                        pipeline5_18.Direction = OrientationEnum.Reverse;
                        pipeline5_19.Direction = OrientationEnum.Forward;

                        pipeline7_1.Stroke = colorHeat_Deep;
                        pipeline7_2.Stroke = colorHeat_Deep;

                        // Both branches give 2_6, 2_7, 4_1 and 5_12 the Forward direction. Only
                        // the colour differs: shallow heat when Sys_Enthalpy is ON, cool for any
                        // other value. For example, 主制冷 with enthalpy OFF shows these four
                        // pipelines cool and Forward.
                        if (Sys_Enthalpy == CommonEnum.CommonOpenEnum.ON)
                        {
                            pipeline2_6.SetColor = colorHeat_Shallow;
                            pipeline2_7.SetColor = colorHeat_Shallow;
                            pipeline4_1.SetColor = colorHeat_Shallow;
                            pipeline5_12.SetColor = colorHeat_Shallow;

                            pipeline2_6.Direction = OrientationEnum.Forward;
                            pipeline2_7.Direction = OrientationEnum.Forward;
                            pipeline4_1.Direction = OrientationEnum.Forward;
                            pipeline5_12.Direction = OrientationEnum.Forward;
                        }
                        else
                        {
                            pipeline2_6.SetColor = colorCool;
                            pipeline2_7.SetColor = colorCool;
                            pipeline4_1.SetColor = colorCool;
                            pipeline5_12.SetColor = colorCool;

                            pipeline2_6.Direction = OrientationEnum.Forward;
                            pipeline2_7.Direction = OrientationEnum.Forward;
                            pipeline4_1.Direction = OrientationEnum.Forward;
                            pipeline5_12.Direction = OrientationEnum.Forward;
                        }
                    }
                }
            }

            // This condition is the exact complement of the running path: it holds when status1 is
            // false or the mode is 关机. So each call takes exactly one of the two paths. Stopping
            // happens here and not through the resets.
            if (oduRunmode == SystemDiagramRunmode.关机 || !status1)  //2) 압축기 전체 미가동
            {
                // All fourteen group-1 pipelines are stopped, including 1_6 to 1_12, which the
                // running path sets only when the compressor speed is positive.
                pipeline1_1.Stop();
                pipeline1_2.Stop();
                pipeline1_3.Stop();
                pipeline1_4.Stop();
                pipeline1_5.Stop();
                pipeline1_6.Stop();
                pipeline1_7.Stop();
                pipeline1_8.Stop();
                pipeline1_9.Stop();
                pipeline1_10.Stop();
                pipeline1_11.Stop();
                pipeline1_12.Stop();
                pipeline1_13.Stop();
                pipeline1_14.Stop();

                pipeline2_1.Stop();
                pipeline2_2.Stop();
                pipeline2_3.Stop();
                pipeline2_4.Stop();
                pipeline2_5.Stop();
                pipeline2_6.Stop();
                pipeline2_7.Stop();
                pipeline2_8.Stop();
                pipeline2_9.Stop();
                pipeline2_10.Stop();
                pipeline2_11.Stop();
                pipeline2_12.Stop();

                // 3_27 and 3_28 are stopped here, although no running branch sets them.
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
                pipeline3_18.Stop();
                pipeline3_27.Stop();
                pipeline3_28.Stop();
                pipeline3_32.Stop();

                // 4_3 to 4_5 appear only in this stop list. Every group-4 pipeline the running
                // branches colour is also stopped here.
                pipeline4_1.Stop();
                pipeline4_2.Stop();
                pipeline4_3.Stop();
                pipeline4_4.Stop();
                pipeline4_5.Stop();
                pipeline4_6.Stop();
                pipeline4_7.Stop();
                pipeline4_8.Stop();
                pipeline4_9.Stop();

                // A pipeline added to a running branch needs a matching entry here, otherwise it
                // keeps its running appearance after shutdown. 5_1 and 5_5 are not in this list.
                pipeline5_0.Stop();
                pipeline5_6.Stop();
                pipeline5_7.Stop();
                pipeline5_8.Stop();
                pipeline5_9.Stop();
                pipeline5_10.Stop();
                pipeline5_11.Stop();
                pipeline5_12.Stop();
                pipeline5_16.Stop();
                pipeline5_17.Stop();
                pipeline5_18.Stop();
                pipeline5_19.Stop();
                // The group-7 pipelines are switched off by setting their Stroke to colorOff
                // rather than calling Stop. 7_3 is included, although the running path never
                // colours it.
                pipeline7_1.Stroke = colorOff;
                pipeline7_2.Stroke = colorOff;
                pipeline7_3.Stroke = colorOff;


            }
        }
        #endregion
    }
}
