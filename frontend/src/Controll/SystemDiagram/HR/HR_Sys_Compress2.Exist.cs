/*
 * Shows or hides groups of diagram elements on the HR_Sys_Compress2 control according to boolean
 * existence flags. There is one handler for the MS block and one for each of the IDU1 to IDU6
 * blocks. Each handler runs its work through a synchronous Dispatcher.Invoke at Send priority, so
 * a caller on any thread waits until the WPF elements have changed on the UI thread. Each IDU
 * handler first calls ResetIduData and then switches its own pipeline, image and label elements
 * between Visible and Collapsed; several also resize two pipeline segments and collapse extra
 * segments when a Ms_Merge flag is false. The MS handler also reads Odu_CompressorSpeed1 and
 * Odu_CompressorSpeed2 to stop, recolor and re-orient its pipeline segments.
 */
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;

namespace frontend.Controll.SystemDiagram.HR
{
    /// <summary>
    /// HR_Sys_Compress2.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HR_Sys_Compress2 : SystemDiagramBaseV8
    {
        #region ===== MS Exist =====

        /// <summary>
        /// Switches the pipeline13 group, the single segments pipeline2_12, pipeline4_9 and
        /// pipeline5_11, and the ms_f images and labels between Visible and Collapsed. It has no
        /// return value; its whole effect is on the visual tree. After the visibility switch, and
        /// only when exist is true, it adjusts the pipeline segments from the current compressor
        /// speeds. Those speeds are read inside the UI-thread callback, so it uses whatever values
        /// they hold at the moment the callback runs.
        /// </summary>
        private void SysDiagram_MsIsExist(bool exist)
        {
            // Invoke is synchronous, so the caller blocks until the lambda finishes. Send is the
            // highest dispatcher priority, so this work runs ahead of queued render and input
            // work, and when the caller is already on the UI thread it runs inline. Any exception
            // thrown inside the lambda is rethrown to the caller of Invoke.
            this.Dispatcher.Invoke(() =>
            {
                if (exist)
                {
                    // All six pipeline13 segments become visible together, including pipeline13_2.
                    // The speed checks further down treat pipeline13_2 differently from the other
                    // five.
                    pipeline13_1.Visibility = Visibility.Visible;
                    pipeline13_2.Visibility = Visibility.Visible;
                    pipeline13_3.Visibility = Visibility.Visible;
                    pipeline13_4.Visibility = Visibility.Visible;
                    pipeline13_5.Visibility = Visibility.Visible;
                    pipeline13_6.Visibility = Visibility.Visible;

                    // These three single segments come from the pipeline2, pipeline4 and pipeline5
                    // numbering but are switched together with the pipeline13 group. As far as
                    // this method is concerned, they are visible exactly when the MS block is.
                    pipeline2_12.Visibility = Visibility.Visible;

                    pipeline4_9.Visibility = Visibility.Visible;

                    pipeline5_11.Visibility = Visibility.Visible;

                    // Sensors appear as an image plus a label, and both are switched so that
                    // neither shows on its own. img_ms_f_PHE is the one image in this list with no
                    // matching label switched here.
                    img_ms_f_Tm2.Visibility = Visibility.Visible;
                    ms_f_Tm2.Visibility = Visibility.Visible;
                    img_ms_f_Tm3.Visibility = Visibility.Visible;
                    ms_f_Tm3.Visibility = Visibility.Visible;
                    img_ms_f_Tm4.Visibility = Visibility.Visible;
                    ms_f_Tm4.Visibility = Visibility.Visible;
                    img_ms_f_EEV2.Visibility = Visibility.Visible;
                    ms_f_EEV2.Visibility = Visibility.Visible;
                    img_ms_f_PHE.Visibility = Visibility.Visible;
                }
                else
                {
                    // Collapsed is used rather than Hidden, so the elements give up their layout
                    // space and surrounding layout can reflow. The list mirrors the true branch
                    // element for element. An element added to one branch needs the same addition
                    // in the other, or it will stay in whichever state it last had.
                    pipeline13_1.Visibility = Visibility.Collapsed;
                    pipeline13_2.Visibility = Visibility.Collapsed;
                    pipeline13_3.Visibility = Visibility.Collapsed;
                    pipeline13_4.Visibility = Visibility.Collapsed;
                    pipeline13_5.Visibility = Visibility.Collapsed;
                    pipeline13_6.Visibility = Visibility.Collapsed;

                    pipeline2_12.Visibility = Visibility.Collapsed;

                    pipeline4_9.Visibility = Visibility.Collapsed;

                    pipeline5_11.Visibility = Visibility.Collapsed;

                    img_ms_f_Tm2.Visibility = Visibility.Collapsed;
                    ms_f_Tm2.Visibility = Visibility.Collapsed;
                    img_ms_f_Tm3.Visibility = Visibility.Collapsed;
                    ms_f_Tm3.Visibility = Visibility.Collapsed;
                    img_ms_f_Tm4.Visibility = Visibility.Collapsed;
                    ms_f_Tm4.Visibility = Visibility.Collapsed;
                    img_ms_f_EEV2.Visibility = Visibility.Collapsed;
                    ms_f_EEV2.Visibility = Visibility.Collapsed;
                    img_ms_f_PHE.Visibility = Visibility.Collapsed;

                }

                // Runs only when exist is true and the first speed is zero or negative, for
                // example 0 or -1. Five of the six pipeline13 segments are stopped; pipeline13_2
                // is left in whatever running state it had. Odu_CompressorSpeed2 plays no part in
                // this test, so it runs even if the second compressor speed is positive.
                if (exist && Odu_CompressorSpeed1 <= 0)
                {
                    this.pipeline13_1.Stop();
                    this.pipeline13_3.Stop();
                    this.pipeline13_4.Stop();
                    this.pipeline13_5.Stop();
                    this.pipeline13_6.Stop();
                }

                // Either positive speed is enough to enter. With speed1 = 0 and speed2 = 1200, the
                // stop block above has already run, and this block then recolors and re-orients
                // the same segments. With speed1 = 800 and speed2 = 0, only this block runs. With
                // both speeds at 0 or below, only the stop block runs. When exist is false,
                // neither block runs, so the collapsed segments keep their previous color,
                // direction and running state.
                if (exist && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    // Only segments 3 to 6 get colorHeat_Shallow. pipeline13_1 and pipeline13_2
                    // keep whatever color they already had, even though pipeline13_1 is stopped in
                    // the block above.
                    this.pipeline13_3.SetColor = this.colorHeat_Shallow;
                    this.pipeline13_4.SetColor = this.colorHeat_Shallow;
                    this.pipeline13_5.SetColor = this.colorHeat_Shallow;
                    this.pipeline13_6.SetColor = this.colorHeat_Shallow;

                    // Segments 3, 4 and 5 are set Forward and pipeline13_6 is set Reverse, so the
                    // last segment's direction is opposite to the other three. Assigning the same
                    // values again on a later call leaves the result unchanged.
                    this.pipeline13_3.Direction = model.OrientationEnum.Forward;
                    this.pipeline13_4.Direction = model.OrientationEnum.Forward;
                    this.pipeline13_5.Direction = model.OrientationEnum.Forward;
                    this.pipeline13_6.Direction = model.OrientationEnum.Reverse;
                }


            }, System.Windows.Threading.DispatcherPriority.Send);
        }

        #endregion




        #region ===== IDU1 =====
        /// <summary>
        /// Switches the first IDU block's elements between Visible and Collapsed: the pipeline9
        /// segments, the unit and fan images, the title and way labels, and the EEVC, EEVD, EXV,
        /// T1, T2 and fan readouts. Unlike the IDU2, IDU3, IDU4 and IDU6 handlers, it sets no
        /// pipeline widths and checks no Ms_Merge flag.
        /// </summary>
        private void SysDiagram_Idu1IsExist(bool exist)
        {
            // Uses the same synchronous Send-priority marshalling as the MS handler, so it can be
            // called from a non-UI thread and returns only after the change is applied.
            this.Dispatcher.Invoke(() =>
            {
                // ResetIduData runs on every call, whether exist is true or false. It runs before
                // any visibility change and inside the UI-thread callback. Because each IDU
                // handler makes this call, switching any one unit also triggers the reset.
                this.ResetIduData();
                if (exist)
                {
                    // The twelve pipeline9 segments form this unit's piping and are switched as
                    // one set. No segment is resized or animated here.
                    pipeline9_1.Visibility = Visibility.Visible;
                    pipeline9_2.Visibility = Visibility.Visible;
                    pipeline9_3.Visibility = Visibility.Visible;
                    pipeline9_4.Visibility = Visibility.Visible;
                    pipeline9_5.Visibility = Visibility.Visible;
                    pipeline9_6.Visibility = Visibility.Visible;
                    pipeline9_7.Visibility = Visibility.Visible;
                    pipeline9_8.Visibility = Visibility.Visible;
                    pipeline9_9.Visibility = Visibility.Visible;
                    pipeline9_10.Visibility = Visibility.Visible;
                    pipeline9_11.Visibility = Visibility.Visible;
                    pipeline9_12.Visibility = Visibility.Visible;

                    // The fan is drawn as a base image plus a separate fan image. Both are
                    // switched together so that neither is left showing without the other.
                    img_idu1.Visibility = Visibility.Visible;
                    img_idu_fan1Base.Visibility = Visibility.Visible;
                    img_idu_fan1.Visibility = Visibility.Visible;

                    // The title and the three way labels are switched with the unit image, so they
                    // are visible exactly when img_idu1 is.
                    idu1_title.Visibility = Visibility.Visible;
                    idu_way1_1.Visibility = Visibility.Visible;
                    idu_way1_2.Visibility = Visibility.Visible;
                    idu_way1_3.Visibility = Visibility.Visible;

                    img_ms_EEVC1.Visibility = Visibility.Visible;
                    ms_EEVC1.Visibility = Visibility.Visible;
                    img_ms_EEVD1.Visibility = Visibility.Visible;
                    ms_EEVD1.Visibility = Visibility.Visible;
                    // Element names in this block carry no unit suffix (idu_EXV, idu_T2, idu_Fan,
                    // idu_T1). The EEV names here end in 1 (ms_EEVC1, ms_EEVD1), while the IDU2 to
                    // IDU6 blocks use _2 to _6 suffixes. A search on the suffixed pattern will
                    // therefore miss the first unit's elements.
                    img_idu_EXV1.Visibility = Visibility.Visible;
                    idu_EXV.Visibility = Visibility.Visible;
                    img_idu_T2.Visibility = Visibility.Visible;
                    img_idu_T2A.Visibility = Visibility.Visible;
                    img_idu_T2B.Visibility = Visibility.Visible;
                    idu_T2.Visibility = Visibility.Visible;
                    idu_T2A.Visibility = Visibility.Visible;
                    idu_T2B.Visibility = Visibility.Visible;
                    idu_Fan.Visibility = Visibility.Visible;
                    img_idu_T1.Visibility = Visibility.Visible;
                    idu_T1.Visibility = Visibility.Visible;

                }
                else
                {
                    // The else branch collapses exactly the elements the true branch shows. Both
                    // lists must be kept in step when an element is added or removed.
                    pipeline9_1.Visibility = Visibility.Collapsed;
                    pipeline9_2.Visibility = Visibility.Collapsed;
                    pipeline9_3.Visibility = Visibility.Collapsed;
                    pipeline9_4.Visibility = Visibility.Collapsed;
                    pipeline9_5.Visibility = Visibility.Collapsed;
                    pipeline9_6.Visibility = Visibility.Collapsed;
                    pipeline9_7.Visibility = Visibility.Collapsed;
                    pipeline9_8.Visibility = Visibility.Collapsed;
                    pipeline9_9.Visibility = Visibility.Collapsed;
                    pipeline9_10.Visibility = Visibility.Collapsed;
                    pipeline9_11.Visibility = Visibility.Collapsed;
                    pipeline9_12.Visibility = Visibility.Collapsed;

                    img_idu1.Visibility = Visibility.Collapsed;
                    img_idu_fan1Base.Visibility = Visibility.Collapsed;
                    img_idu_fan1.Visibility = Visibility.Collapsed;

                    idu1_title.Visibility = Visibility.Collapsed;
                    idu_way1_1.Visibility = Visibility.Collapsed;
                    idu_way1_2.Visibility = Visibility.Collapsed;
                    idu_way1_3.Visibility = Visibility.Collapsed;

                    img_ms_EEVC1.Visibility = Visibility.Collapsed;
                    ms_EEVC1.Visibility = Visibility.Collapsed;
                    img_ms_EEVD1.Visibility = Visibility.Collapsed;
                    ms_EEVD1.Visibility = Visibility.Collapsed;
                    img_idu_EXV1.Visibility = Visibility.Collapsed;
                    idu_EXV.Visibility = Visibility.Collapsed;
                    img_idu_T2.Visibility = Visibility.Collapsed;
                    img_idu_T2A.Visibility = Visibility.Collapsed;
                    img_idu_T2B.Visibility = Visibility.Collapsed;
                    idu_T2.Visibility = Visibility.Collapsed;
                    idu_T2A.Visibility = Visibility.Collapsed;
                    idu_T2B.Visibility = Visibility.Collapsed;
                    idu_Fan.Visibility = Visibility.Collapsed;
                    img_idu_T1.Visibility = Visibility.Collapsed;
                    idu_T1.Visibility = Visibility.Collapsed;
                }

            }, System.Windows.Threading.DispatcherPriority.Send);
        }
        #endregion

        #region ===== IDU2 =====
        /// <summary>
        /// Switches the pipeline10 group and the _2-suffixed elements of the second IDU block, in
        /// the same way as the first IDU handler. It also resizes two segments depending on exist.
        /// Whether or not the unit exists, it then collapses two more segments when Ms_Merge_1 is
        /// false.
        /// </summary>
        private void SysDiagram_Idu2IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                // The reset comes first here as well, so any state it changes is already updated
                // before the visibility switch and width changes below.
                this.ResetIduData();
                if (exist)
                {
                    // Segments pipeline10_1 to pipeline10_12 are shown. pipeline10_13 and
                    // pipeline10_14 are not in this list and are not made visible by this handler
                    // in either branch.
                    pipeline10_1.Visibility = Visibility.Visible;
                    pipeline10_2.Visibility = Visibility.Visible;
                    pipeline10_3.Visibility = Visibility.Visible;
                    pipeline10_4.Visibility = Visibility.Visible;
                    pipeline10_5.Visibility = Visibility.Visible;
                    pipeline10_6.Visibility = Visibility.Visible;
                    pipeline10_7.Visibility = Visibility.Visible;
                    pipeline10_8.Visibility = Visibility.Visible;
                    pipeline10_9.Visibility = Visibility.Visible;
                    pipeline10_10.Visibility = Visibility.Visible;
                    pipeline10_11.Visibility = Visibility.Visible;
                    pipeline10_12.Visibility = Visibility.Visible;

                    img_idu2.Visibility = Visibility.Visible;
                    img_idu_fan2Base.Visibility = Visibility.Visible;
                    img_idu_fan2.Visibility = Visibility.Visible;

                    idu2_title.Visibility = Visibility.Visible;
                    idu_way2_1.Visibility = Visibility.Visible;
                    idu_way2_2.Visibility = Visibility.Visible;
                    idu_way2_3.Visibility = Visibility.Visible;

                    img_ms_EEVC_2.Visibility = Visibility.Visible;
                    ms_EEVC_2.Visibility = Visibility.Visible;
                    img_ms_EEVD_2.Visibility = Visibility.Visible;
                    ms_EEVD_2.Visibility = Visibility.Visible;
                    img_idu_Exv_2.Visibility = Visibility.Visible;
                    idu_Exv_2.Visibility = Visibility.Visible;
                    img_idu_T2_2.Visibility = Visibility.Visible;
                    img_idu_T2A_2.Visibility = Visibility.Visible;
                    img_idu_T2B_2.Visibility = Visibility.Visible;
                    idu_T2_2.Visibility = Visibility.Visible;
                    idu_T2A_2.Visibility = Visibility.Visible;
                    idu_T2B_2.Visibility = Visibility.Visible;
                    idu_Fan_2.Visibility = Visibility.Visible;
                    img_idu_T1_2.Visibility = Visibility.Visible;
                    idu_T1_2.Visibility = Visibility.Visible;

                    // Widths go to 258 and 125 when the unit exists, and back to 115 and 92 in the
                    // else branch. That is a difference of 143 for pipeline10_2 and 33 for
                    // pipeline10_11. Repeated calls with the same flag leave the widths unchanged.
                    this.pipeline10_2.Width = 258;
                    this.pipeline10_11.Width = 125;

                }
                else
                {
                    pipeline10_1.Visibility = Visibility.Collapsed;
                    pipeline10_2.Visibility = Visibility.Collapsed;
                    pipeline10_3.Visibility = Visibility.Collapsed;
                    pipeline10_4.Visibility = Visibility.Collapsed;
                    pipeline10_5.Visibility = Visibility.Collapsed;
                    pipeline10_6.Visibility = Visibility.Collapsed;
                    pipeline10_7.Visibility = Visibility.Collapsed;
                    pipeline10_8.Visibility = Visibility.Collapsed;
                    pipeline10_9.Visibility = Visibility.Collapsed;
                    pipeline10_10.Visibility = Visibility.Collapsed;
                    pipeline10_11.Visibility = Visibility.Collapsed;
                    pipeline10_12.Visibility = Visibility.Collapsed;

                    img_idu2.Visibility = Visibility.Collapsed;
                    img_idu_fan2Base.Visibility = Visibility.Collapsed;
                    img_idu_fan2.Visibility = Visibility.Collapsed;

                    idu2_title.Visibility = Visibility.Collapsed;
                    idu_way2_1.Visibility = Visibility.Collapsed;
                    idu_way2_2.Visibility = Visibility.Collapsed;
                    idu_way2_3.Visibility = Visibility.Collapsed;

                    img_ms_EEVC_2.Visibility = Visibility.Collapsed;
                    ms_EEVC_2.Visibility = Visibility.Collapsed;
                    img_ms_EEVD_2.Visibility = Visibility.Collapsed;
                    ms_EEVD_2.Visibility = Visibility.Collapsed;
                    img_idu_Exv_2.Visibility = Visibility.Collapsed;
                    idu_Exv_2.Visibility = Visibility.Collapsed;
                    img_idu_T2_2.Visibility = Visibility.Collapsed;
                    img_idu_T2A_2.Visibility = Visibility.Collapsed;
                    img_idu_T2B_2.Visibility = Visibility.Collapsed;
                    idu_T2_2.Visibility = Visibility.Collapsed;
                    idu_T2A_2.Visibility = Visibility.Collapsed;
                    idu_T2B_2.Visibility = Visibility.Collapsed;
                    idu_Fan_2.Visibility = Visibility.Collapsed;
                    img_idu_T1_2.Visibility = Visibility.Collapsed;
                    idu_T1_2.Visibility = Visibility.Collapsed;
                    // The widths are set even though these segments have just been Collapsed.
                    // Their stored width is already the short value if they become visible again
                    // without passing through the true branch.
                    this.pipeline10_2.Width = 115;
                    this.pipeline10_11.Width = 92;
                }

                // The check runs after the exist branch, for both exist values. If Ms_Merge_1 is
                // false, pipeline10_13 and pipeline10_14 are collapsed. If it is true, nothing
                // here touches them and they keep their previous visibility. So exist = false with
                // Ms_Merge_1 = true leaves both segments as they were.
                if (!Ms_Merge_1)
                {
                    this.pipeline10_13.Visibility = Visibility.Collapsed;
                    this.pipeline10_14.Visibility = Visibility.Collapsed;
                }

            }, System.Windows.Threading.DispatcherPriority.Send);
        }
        #endregion

        #region ===== IDU3 =====
        /// <summary>
        /// Same pattern for the third IDU block: the pipeline11 group and the _3-suffixed elements
        /// are switched. pipeline11_2 and pipeline11_11 are resized with the same width pair as the
        /// IDU2 block. Ms_Merge_2 decides whether pipeline11_13 and pipeline11_14 are collapsed.
        /// </summary>
        private void SysDiagram_Idu3IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                // Calls the same reset as the other IDU handlers, before any element changes.
                this.ResetIduData();
                if (exist)
                {
                    pipeline11_1.Visibility = Visibility.Visible;
                    pipeline11_2.Visibility = Visibility.Visible;
                    pipeline11_3.Visibility = Visibility.Visible;
                    pipeline11_4.Visibility = Visibility.Visible;
                    pipeline11_5.Visibility = Visibility.Visible;
                    pipeline11_6.Visibility = Visibility.Visible;
                    pipeline11_7.Visibility = Visibility.Visible;
                    pipeline11_8.Visibility = Visibility.Visible;
                    pipeline11_9.Visibility = Visibility.Visible;
                    pipeline11_10.Visibility = Visibility.Visible;
                    pipeline11_11.Visibility = Visibility.Visible;
                    pipeline11_12.Visibility = Visibility.Visible;

                    img_idu3.Visibility = Visibility.Visible;
                    img_idu_fan3Base.Visibility = Visibility.Visible;
                    img_idu_fan3.Visibility = Visibility.Visible;

                    idu3_title.Visibility = Visibility.Visible;
                    idu_way3_1.Visibility = Visibility.Visible;
                    idu_way3_2.Visibility = Visibility.Visible;
                    idu_way3_3.Visibility = Visibility.Visible;

                    img_ms_EEVC_3.Visibility = Visibility.Visible;
                    ms_EEVC_3.Visibility = Visibility.Visible;
                    img_ms_EEVD_3.Visibility = Visibility.Visible;
                    ms_EEVD_3.Visibility = Visibility.Visible;
                    img_idu_Exv_3.Visibility = Visibility.Visible;
                    idu_Exv_3.Visibility = Visibility.Visible;
                    img_idu_T2_3.Visibility = Visibility.Visible;
                    img_idu_T2A_3.Visibility = Visibility.Visible;
                    img_idu_T2B_3.Visibility = Visibility.Visible;
                    idu_T2_3.Visibility = Visibility.Visible;
                    idu_T2A_3.Visibility = Visibility.Visible;
                    idu_T2B_3.Visibility = Visibility.Visible;
                    idu_Fan_3.Visibility = Visibility.Visible;
                    img_idu_T1_3.Visibility = Visibility.Visible;
                    idu_T1_3.Visibility = Visibility.Visible;

                    // 258 and 125 when the unit exists, 115 and 92 in the else branch. These are
                    // the same values used for the IDU2, IDU4 and IDU6 blocks.
                    this.pipeline11_2.Width = 258;
                    this.pipeline11_11.Width = 125;

                }
                else
                {
                    pipeline11_1.Visibility = Visibility.Collapsed;
                    pipeline11_2.Visibility = Visibility.Collapsed;
                    pipeline11_3.Visibility = Visibility.Collapsed;
                    pipeline11_4.Visibility = Visibility.Collapsed;
                    pipeline11_5.Visibility = Visibility.Collapsed;
                    pipeline11_6.Visibility = Visibility.Collapsed;
                    pipeline11_7.Visibility = Visibility.Collapsed;
                    pipeline11_8.Visibility = Visibility.Collapsed;
                    pipeline11_9.Visibility = Visibility.Collapsed;
                    pipeline11_10.Visibility = Visibility.Collapsed;
                    pipeline11_11.Visibility = Visibility.Collapsed;
                    pipeline11_12.Visibility = Visibility.Collapsed;

                    img_idu3.Visibility = Visibility.Collapsed;
                    img_idu_fan3Base.Visibility = Visibility.Collapsed;
                    img_idu_fan3.Visibility = Visibility.Collapsed;

                    idu3_title.Visibility = Visibility.Collapsed;
                    idu_way3_1.Visibility = Visibility.Collapsed;
                    idu_way3_2.Visibility = Visibility.Collapsed;
                    idu_way3_3.Visibility = Visibility.Collapsed;

                    img_ms_EEVC_3.Visibility = Visibility.Collapsed;
                    ms_EEVC_3.Visibility = Visibility.Collapsed;
                    img_ms_EEVD_3.Visibility = Visibility.Collapsed;
                    ms_EEVD_3.Visibility = Visibility.Collapsed;
                    img_idu_Exv_3.Visibility = Visibility.Collapsed;
                    idu_Exv_3.Visibility = Visibility.Collapsed;
                    img_idu_T2_3.Visibility = Visibility.Collapsed;
                    img_idu_T2A_3.Visibility = Visibility.Collapsed;
                    img_idu_T2B_3.Visibility = Visibility.Collapsed;
                    idu_T2_3.Visibility = Visibility.Collapsed;
                    idu_T2A_3.Visibility = Visibility.Collapsed;
                    idu_T2B_3.Visibility = Visibility.Collapsed;
                    idu_Fan_3.Visibility = Visibility.Collapsed;
                    img_idu_T1_3.Visibility = Visibility.Collapsed;
                    idu_T1_3.Visibility = Visibility.Collapsed;
                    this.pipeline11_2.Width = 115;
                    this.pipeline11_11.Width = 92;
                }

                // Evaluated for both exist values. A true Ms_Merge_2 leaves pipeline11_13 and
                // pipeline11_14 unchanged rather than showing them.
                if (!Ms_Merge_2)
                {
                    this.pipeline11_13.Visibility = Visibility.Collapsed;
                    this.pipeline11_14.Visibility = Visibility.Collapsed;
                }

            }, System.Windows.Threading.DispatcherPriority.Send);
        }
        #endregion

        #region ===== IDU4 =====
        /// <summary>
        /// Switches the fourth IDU block: the pipeline12 group and the _4-suffixed elements. It
        /// resizes pipeline12_2 and pipeline12_11 like the IDU2 and IDU3 blocks. It then applies
        /// two independent merge checks covering four extra segments.
        /// </summary>
        private void SysDiagram_Idu4IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                // Resets first, on the UI thread, so the reset and the visibility change cannot
                // interleave with other dispatcher work.
                this.ResetIduData();
                if (exist)
                {
                    pipeline12_1.Visibility = Visibility.Visible;
                    pipeline12_2.Visibility = Visibility.Visible;
                    pipeline12_3.Visibility = Visibility.Visible;
                    pipeline12_4.Visibility = Visibility.Visible;
                    pipeline12_5.Visibility = Visibility.Visible;
                    pipeline12_6.Visibility = Visibility.Visible;
                    pipeline12_7.Visibility = Visibility.Visible;
                    pipeline12_8.Visibility = Visibility.Visible;
                    pipeline12_9.Visibility = Visibility.Visible;
                    pipeline12_10.Visibility = Visibility.Visible;
                    pipeline12_11.Visibility = Visibility.Visible;
                    pipeline12_12.Visibility = Visibility.Visible;

                    img_idu4.Visibility = Visibility.Visible;
                    img_idu_fan4Base.Visibility = Visibility.Visible;
                    img_idu_fan4.Visibility = Visibility.Visible;

                    idu4_title.Visibility = Visibility.Visible;
                    idu_way4_1.Visibility = Visibility.Visible;
                    idu_way4_2.Visibility = Visibility.Visible;
                    idu_way4_3.Visibility = Visibility.Visible;

                    img_ms_EEVC_4.Visibility = Visibility.Visible;
                    ms_EEVC_4.Visibility = Visibility.Visible;
                    img_ms_EEVD_4.Visibility = Visibility.Visible;
                    ms_EEVD_4.Visibility = Visibility.Visible;
                    img_idu_Exv_4.Visibility = Visibility.Visible;
                    idu_Exv_4.Visibility = Visibility.Visible;
                    img_idu_T2_4.Visibility = Visibility.Visible;
                    img_idu_T2A_4.Visibility = Visibility.Visible;
                    img_idu_T2B_4.Visibility = Visibility.Visible;
                    idu_T2_4.Visibility = Visibility.Visible;
                    idu_T2A_4.Visibility = Visibility.Visible;
                    idu_T2B_4.Visibility = Visibility.Visible;
                    idu_Fan_4.Visibility = Visibility.Visible;
                    img_idu_T1_4.Visibility = Visibility.Visible;
                    idu_T1_4.Visibility = Visibility.Visible;
                    // The width pair is set directly after the last visibility assignment. It is
                    // the same 258 and 125 as in the IDU2 and IDU3 true branches.
                    this.pipeline12_2.Width = 258;
                    this.pipeline12_11.Width = 125;

                }
                else
                {
                    pipeline12_1.Visibility = Visibility.Collapsed;
                    pipeline12_2.Visibility = Visibility.Collapsed;
                    pipeline12_3.Visibility = Visibility.Collapsed;
                    pipeline12_4.Visibility = Visibility.Collapsed;
                    pipeline12_5.Visibility = Visibility.Collapsed;
                    pipeline12_6.Visibility = Visibility.Collapsed;
                    pipeline12_7.Visibility = Visibility.Collapsed;
                    pipeline12_8.Visibility = Visibility.Collapsed;
                    pipeline12_9.Visibility = Visibility.Collapsed;
                    pipeline12_10.Visibility = Visibility.Collapsed;
                    pipeline12_11.Visibility = Visibility.Collapsed;
                    pipeline12_12.Visibility = Visibility.Collapsed;

                    img_idu4.Visibility = Visibility.Collapsed;
                    img_idu_fan4Base.Visibility = Visibility.Collapsed;
                    img_idu_fan4.Visibility = Visibility.Collapsed;

                    idu4_title.Visibility = Visibility.Collapsed;
                    idu_way4_1.Visibility = Visibility.Collapsed;
                    idu_way4_2.Visibility = Visibility.Collapsed;
                    idu_way4_3.Visibility = Visibility.Collapsed;

                    img_ms_EEVC_4.Visibility = Visibility.Collapsed;
                    ms_EEVC_4.Visibility = Visibility.Collapsed;
                    img_ms_EEVD_4.Visibility = Visibility.Collapsed;
                    ms_EEVD_4.Visibility = Visibility.Collapsed;
                    img_idu_Exv_4.Visibility = Visibility.Collapsed;
                    idu_Exv_4.Visibility = Visibility.Collapsed;
                    img_idu_T2_4.Visibility = Visibility.Collapsed;
                    img_idu_T2A_4.Visibility = Visibility.Collapsed;
                    img_idu_T2B_4.Visibility = Visibility.Collapsed;
                    idu_T2_4.Visibility = Visibility.Collapsed;
                    idu_T2A_4.Visibility = Visibility.Collapsed;
                    idu_T2B_4.Visibility = Visibility.Collapsed;
                    idu_Fan_4.Visibility = Visibility.Collapsed;
                    img_idu_T1_4.Visibility = Visibility.Collapsed;
                    idu_T1_4.Visibility = Visibility.Collapsed;
                    // The short width pair 115 and 92 is applied while the segments are collapsed,
                    // matching the IDU2 and IDU3 else branches.
                    this.pipeline12_2.Width = 115;
                    this.pipeline12_11.Width = 92;
                }
                // Ms_Merge_3 governs only pipeline12_13 and pipeline12_14. A false flag collapses
                // them whatever exist is; a true flag leaves them alone.
                if (!Ms_Merge_3)
                {
                    this.pipeline12_13.Visibility = Visibility.Collapsed;
                    this.pipeline12_14.Visibility = Visibility.Collapsed;
                }
                // This check is independent of the one above. For example, Ms_Merge_3 = true and
                // Ms_Merge_4 = false collapses only pipeline12_15 and pipeline12_16. Both false
                // collapses all four extra segments, and both true changes none of them.
                if (!Ms_Merge_4)
                {
                    this.pipeline12_15.Visibility = Visibility.Collapsed;
                    this.pipeline12_16.Visibility = Visibility.Collapsed;
                }

            }, System.Windows.Threading.DispatcherPriority.Send);
        }
        #endregion

        #region ===== IDU5 =====
        /// <summary>
        /// Switches the fifth IDU block: the pipeline14 group and the _5-suffixed elements. Like
        /// the first IDU handler, it sets no widths and checks no Ms_Merge flag, so calling it
        /// changes only visibility after the reset.
        /// </summary>
        private void SysDiagram_Idu5IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                // Resets before switching, as in every IDU handler.
                this.ResetIduData();
                if (exist)
                {
                    // Only pipeline14_1 to pipeline14_12 are switched. No higher-numbered
                    // pipeline14 segment is touched by this handler.
                    pipeline14_1.Visibility = Visibility.Visible;
                    pipeline14_2.Visibility = Visibility.Visible;
                    pipeline14_3.Visibility = Visibility.Visible;
                    pipeline14_4.Visibility = Visibility.Visible;
                    pipeline14_5.Visibility = Visibility.Visible;
                    pipeline14_6.Visibility = Visibility.Visible;
                    pipeline14_7.Visibility = Visibility.Visible;
                    pipeline14_8.Visibility = Visibility.Visible;
                    pipeline14_9.Visibility = Visibility.Visible;
                    pipeline14_10.Visibility = Visibility.Visible;
                    pipeline14_11.Visibility = Visibility.Visible;
                    pipeline14_12.Visibility = Visibility.Visible;

                    img_idu5.Visibility = Visibility.Visible;
                    img_idu_fan5Base.Visibility = Visibility.Visible;
                    img_idu_fan5.Visibility = Visibility.Visible;

                    idu5_title.Visibility = Visibility.Visible;
                    idu_way5_1.Visibility = Visibility.Visible;
                    idu_way5_2.Visibility = Visibility.Visible;
                    idu_way5_3.Visibility = Visibility.Visible;

                    img_ms_EEVC_5.Visibility = Visibility.Visible;
                    ms_EEVC_5.Visibility = Visibility.Visible;
                    img_ms_EEVD_5.Visibility = Visibility.Visible;
                    ms_EEVD_5.Visibility = Visibility.Visible;
                    img_idu_Exv_5.Visibility = Visibility.Visible;
                    idu_Exv_5.Visibility = Visibility.Visible;
                    img_idu_T2_5.Visibility = Visibility.Visible;
                    img_idu_T2A_5.Visibility = Visibility.Visible;
                    img_idu_T2B_5.Visibility = Visibility.Visible;
                    idu_T2_5.Visibility = Visibility.Visible;
                    idu_T2A_5.Visibility = Visibility.Visible;
                    idu_T2B_5.Visibility = Visibility.Visible;
                    idu_Fan_5.Visibility = Visibility.Visible;
                    img_idu_T1_5.Visibility = Visibility.Visible;
                    idu_T1_5.Visibility = Visibility.Visible;
                }
                else
                {
                    // Mirrors the true branch. Because no widths are set for this block, the
                    // pipeline14 segments keep whatever size they already have whichever branch
                    // runs.
                    pipeline14_1.Visibility = Visibility.Collapsed;
                    pipeline14_2.Visibility = Visibility.Collapsed;
                    pipeline14_3.Visibility = Visibility.Collapsed;
                    pipeline14_4.Visibility = Visibility.Collapsed;
                    pipeline14_5.Visibility = Visibility.Collapsed;
                    pipeline14_6.Visibility = Visibility.Collapsed;
                    pipeline14_7.Visibility = Visibility.Collapsed;
                    pipeline14_8.Visibility = Visibility.Collapsed;
                    pipeline14_9.Visibility = Visibility.Collapsed;
                    pipeline14_10.Visibility = Visibility.Collapsed;
                    pipeline14_11.Visibility = Visibility.Collapsed;
                    pipeline14_12.Visibility = Visibility.Collapsed;

                    img_idu5.Visibility = Visibility.Collapsed;
                    img_idu_fan5Base.Visibility = Visibility.Collapsed;
                    img_idu_fan5.Visibility = Visibility.Collapsed;

                    idu5_title.Visibility = Visibility.Collapsed;
                    idu_way5_1.Visibility = Visibility.Collapsed;
                    idu_way5_2.Visibility = Visibility.Collapsed;
                    idu_way5_3.Visibility = Visibility.Collapsed;

                    img_ms_EEVC_5.Visibility = Visibility.Collapsed;
                    ms_EEVC_5.Visibility = Visibility.Collapsed;
                    img_ms_EEVD_5.Visibility = Visibility.Collapsed;
                    ms_EEVD_5.Visibility = Visibility.Collapsed;
                    img_idu_Exv_5.Visibility = Visibility.Collapsed;
                    idu_Exv_5.Visibility = Visibility.Collapsed;
                    img_idu_T2_5.Visibility = Visibility.Collapsed;
                    img_idu_T2A_5.Visibility = Visibility.Collapsed;
                    img_idu_T2B_5.Visibility = Visibility.Collapsed;
                    idu_T2_5.Visibility = Visibility.Collapsed;
                    idu_T2A_5.Visibility = Visibility.Collapsed;
                    idu_T2B_5.Visibility = Visibility.Collapsed;
                    idu_Fan_5.Visibility = Visibility.Collapsed;
                    img_idu_T1_5.Visibility = Visibility.Collapsed;
                    idu_T1_5.Visibility = Visibility.Collapsed;
                }

            }, System.Windows.Threading.DispatcherPriority.Send);
        }
        #endregion

        #region ===== IDU6 =====
        /// <summary>
        /// Switches the sixth IDU block: the pipeline15 group and the _6-suffixed elements. It
        /// applies the same width pair as the IDU2, IDU3 and IDU4 blocks. Two merge checks, on
        /// Ms_Merge_5 and Ms_Merge_6, cover pipeline15_13 to pipeline15_16.
        /// </summary>
        private void SysDiagram_Idu6IsExist(bool exist)
        {
            this.Dispatcher.Invoke(() =>
            {
                // Resets before the visibility and width changes, as the other IDU handlers do.
                this.ResetIduData();
                if (exist)
                {
                    pipeline15_1.Visibility = Visibility.Visible;
                    pipeline15_2.Visibility = Visibility.Visible;
                    pipeline15_3.Visibility = Visibility.Visible;
                    pipeline15_4.Visibility = Visibility.Visible;
                    pipeline15_5.Visibility = Visibility.Visible;
                    pipeline15_6.Visibility = Visibility.Visible;
                    pipeline15_7.Visibility = Visibility.Visible;
                    pipeline15_8.Visibility = Visibility.Visible;
                    pipeline15_9.Visibility = Visibility.Visible;
                    pipeline15_10.Visibility = Visibility.Visible;
                    pipeline15_11.Visibility = Visibility.Visible;
                    pipeline15_12.Visibility = Visibility.Visible;

                    img_idu6.Visibility = Visibility.Visible;
                    img_idu_fan6Base.Visibility = Visibility.Visible;
                    img_idu_fan6.Visibility = Visibility.Visible;

                    idu6_title.Visibility = Visibility.Visible;
                    idu_way6_1.Visibility = Visibility.Visible;
                    idu_way6_2.Visibility = Visibility.Visible;
                    idu_way6_3.Visibility = Visibility.Visible;

                    img_ms_EEVC_6.Visibility = Visibility.Visible;
                    ms_EEVC_6.Visibility = Visibility.Visible;
                    img_ms_EEVD_6.Visibility = Visibility.Visible;
                    ms_EEVD_6.Visibility = Visibility.Visible;
                    img_idu_Exv_6.Visibility = Visibility.Visible;
                    idu_Exv_6.Visibility = Visibility.Visible;
                    img_idu_T2_6.Visibility = Visibility.Visible;
                    img_idu_T2A_6.Visibility = Visibility.Visible;
                    img_idu_T2B_6.Visibility = Visibility.Visible;
                    idu_T2_6.Visibility = Visibility.Visible;
                    idu_T2A_6.Visibility = Visibility.Visible;
                    idu_T2B_6.Visibility = Visibility.Visible;
                    idu_Fan_6.Visibility = Visibility.Visible;
                    img_idu_T1_6.Visibility = Visibility.Visible;
                    idu_T1_6.Visibility = Visibility.Visible;

                    // The true branch widens pipeline15_2 to 258 and pipeline15_11 to 125. The
                    // else branch narrows them to 115 and 92.
                    this.pipeline15_2.Width = 258;
                    this.pipeline15_11.Width = 125;
                }
                else
                {
                    pipeline15_1.Visibility = Visibility.Collapsed;
                    pipeline15_2.Visibility = Visibility.Collapsed;
                    pipeline15_3.Visibility = Visibility.Collapsed;
                    pipeline15_4.Visibility = Visibility.Collapsed;
                    pipeline15_5.Visibility = Visibility.Collapsed;
                    pipeline15_6.Visibility = Visibility.Collapsed;
                    pipeline15_7.Visibility = Visibility.Collapsed;
                    pipeline15_8.Visibility = Visibility.Collapsed;
                    pipeline15_9.Visibility = Visibility.Collapsed;
                    pipeline15_10.Visibility = Visibility.Collapsed;
                    pipeline15_11.Visibility = Visibility.Collapsed;
                    pipeline15_12.Visibility = Visibility.Collapsed;

                    img_idu6.Visibility = Visibility.Collapsed;
                    img_idu_fan6Base.Visibility = Visibility.Collapsed;
                    img_idu_fan6.Visibility = Visibility.Collapsed;

                    idu6_title.Visibility = Visibility.Collapsed;
                    idu_way6_1.Visibility = Visibility.Collapsed;
                    idu_way6_2.Visibility = Visibility.Collapsed;
                    idu_way6_3.Visibility = Visibility.Collapsed;

                    img_ms_EEVC_6.Visibility = Visibility.Collapsed;
                    ms_EEVC_6.Visibility = Visibility.Collapsed;
                    img_ms_EEVD_6.Visibility = Visibility.Collapsed;
                    ms_EEVD_6.Visibility = Visibility.Collapsed;
                    img_idu_Exv_6.Visibility = Visibility.Collapsed;
                    idu_Exv_6.Visibility = Visibility.Collapsed;
                    img_idu_T2_6.Visibility = Visibility.Collapsed;
                    img_idu_T2A_6.Visibility = Visibility.Collapsed;
                    img_idu_T2B_6.Visibility = Visibility.Collapsed;
                    idu_T2_6.Visibility = Visibility.Collapsed;
                    idu_T2A_6.Visibility = Visibility.Collapsed;
                    idu_T2B_6.Visibility = Visibility.Collapsed;
                    idu_Fan_6.Visibility = Visibility.Collapsed;
                    img_idu_T1_6.Visibility = Visibility.Collapsed;
                    idu_T1_6.Visibility = Visibility.Collapsed;
                    // The narrow widths are stored while the segments are collapsed, so a later
                    // switch back to Visible by this handler widens them again to 258 and 125.
                    this.pipeline15_2.Width = 115;
                    this.pipeline15_11.Width = 92;
                }
                // Runs for both exist values. A false Ms_Merge_5 collapses pipeline15_13 and
                // pipeline15_14. A true one leaves them in their previous state, because this
                // method never sets them Visible.
                if (!Ms_Merge_5)
                {
                    this.pipeline15_13.Visibility = Visibility.Collapsed;
                    this.pipeline15_14.Visibility = Visibility.Collapsed;
                }
                // Independent of Ms_Merge_5. For example, Ms_Merge_5 = false and Ms_Merge_6 = true
                // collapses pipeline15_13 and pipeline15_14 but leaves pipeline15_15 and
                // pipeline15_16 untouched.
                if (!Ms_Merge_6)
                {
                    this.pipeline15_15.Visibility = Visibility.Collapsed;
                    this.pipeline15_16.Visibility = Visibility.Collapsed;
                }

            }, System.Windows.Threading.DispatcherPriority.Send);
        }
        #endregion
    }
}
