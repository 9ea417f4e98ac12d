/*
 * Builds and drives a WPF system diagram for an outdoor unit, six indoor units and an MS section.
 * The diagram changes only through events from the SystemDiagramBaseV8 base. The constructor
 * subscribes a handler to each event and the Unloaded handler unsubscribes the same set. Each
 * handler marshals its work onto the UI thread with Dispatcher.Invoke, then toggles element
 * visibility, swaps images, recolors pipelines or passes the current compressor state to
 * INVRunSttaus. Loaded applies the single-accumulator layout and calls every existence handler
 * with false. Shared state is the storyboard fields, the four brushes, oduIsSing_Acc and the
 * oduRunmode and compressor-speed members.
 */
using model;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace frontend.Controll.SystemDiagram.HR
{
    public partial class HR_Sys_Compress2 : SystemDiagramBaseV8
    {
        /// <summary>
        /// Outdoor fan storyboards start null and are passed by ref to FanSpeedControl, which can
        /// therefore assign the field. A storyboard created in one call is then what the next call
        /// for the same fan receives.
        /// </summary>
        Storyboard storyboardOduFan1 = null;
        Storyboard storyboardOduFan2 = null;

        /// <summary>
        /// Indoor fan storyboards follow the same pattern as the outdoor pair: they start null and
        /// live in fields, so any storyboard assigned to them lasts between handler calls.
        /// </summary>
        Storyboard storyboardIduFan1 = null;
        Storyboard storyboardIduFan2 = null;
        Storyboard storyboardIduFan3 = null;
        Storyboard storyboardIduFan4 = null;
        Storyboard storyboardIduFan5 = null;
        Storyboard storyboardIduFan6 = null;

        /// <summary>
        /// Each brush is one shared instance, reused by every pipeline it is assigned to. Changing
        /// a brush's Color in place would therefore recolor all those elements at once. Assign a
        /// different brush instead.
        /// </summary>
        SolidColorBrush colorOff = new SolidColorBrush(System.Windows.Media.Color.FromRgb(184, 184, 184));
        SolidColorBrush colorCool = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x00, 0x91, 0xd7));
        SolidColorBrush colorHeat_Deep = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xff, 0x6a, 0x00));
        SolidColorBrush colorHeat_Shallow = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xff, 0xc4, 0x00));
        /// <summary>
        /// _Sing_Acc defaults to false and is stored before anything else. The Loaded handler reads
        /// it later to collapse the single-accumulator elements.
        /// </summary>
        public HR_Sys_Compress2(bool _Sing_Acc = false)
        {
            oduIsSing_Acc = _Sing_Acc;
            // Setting DataContext to the control itself before InitializeComponent makes any
            // bindings in the markup resolve against this class's own properties.
            this.DataContext = this;
            InitializeComponent();
            // Loaded and Unloaded are hooked here, but the diagram events below are subscribed
            // only once, in the constructor. The Unloaded handler removes them.
            this.Loaded += HR_Sys_Compress2_Loaded;
            this.Unloaded += HR_Sys_Compress2_Unloaded;

            #region ODU
            // Each += in these three regions has a matching -= in HR_Sys_Compress2_Unloaded.
            // Adding or renaming a subscription here needs the same change there, or the handler
            // stays attached after unload.
            OduRunEvent += SysDiagram_OduRun;
            OduFanSpeed1Event += SysDiagram_OduFanSpeed1;
            OduFanSpeed2Event += SysDiagram_OduFanSpeed2;
            Odu_CompressorSpeed1Event += SysDiagram_Odu_CompressorSpeed1;
            Odu_CompressorSpeed2Event += SysDiagram_Odu_CompressorSpeed2;
            OduSv5Event += SysDiagram_OduSv5;
            OduSv7Event += SysDiagram_OduSv7;
            OduSv3Event += SysDiagram_OduSv3;
            // OduSv4Event has no letter in its name, but it is routed to the handler named
            // SysDiagram_OduSv4A.
            OduSv4Event += SysDiagram_OduSv4A;
            OduSv4BEvent += SysDiagram_OduSv4B;
            OduSv4CEvent += SysDiagram_OduSv4C;
            OduHPSEvent += SysDiagram_OduHPS;
            OduExvAEvent += SysDiagram_OduExvA;
            OduExvBEvent += SysDiagram_OduExvB;
            OduExvCEvent += SysDiagram_OduExvC;
            OduExvDEvent += SysDiagram_OduExvD;
            OduExvEEvent += SysDiagram_OduExvE;
            Sys_EnthalpyEvent += SysDiagram_Sys_Enthalpy;
            #endregion

            #region IDU

            // The indoor-unit handlers come in sets of six, one per indoor unit index. Each set of
            // fan speed, run, EXV and existence events subscribes units 1 through 6.
            IduFanSpeed1Event += SysDiagram_IduFanSpeed1;
            IduFanSpeed2Event += SysDiagram_IduFanSpeed2;
            IduFanSpeed3Event += SysDiagram_IduFanSpeed3;
            IduFanSpeed4Event += SysDiagram_IduFanSpeed4;
            IduFanSpeed5Event += SysDiagram_IduFanSpeed5;
            IduFanSpeed6Event += SysDiagram_IduFanSpeed6;

            IduRun1Event += SysDiagram_IduRun1;
            IduRun2Event += SysDiagram_IduRun2;
            IduRun3Event += SysDiagram_IduRun3;
            IduRun4Event += SysDiagram_IduRun4;
            IduRun5Event += SysDiagram_IduRun5;
            IduRun6Event += SysDiagram_IduRun6;

            IduExv1Event += SysDiagram_IduExv1;
            IduExv2Event += SysDiagram_IduExv2;
            IduExv3Event += SysDiagram_IduExv3;
            IduExv4Event += SysDiagram_IduExv4;
            IduExv5Event += SysDiagram_IduExv5;
            IduExv6Event += SysDiagram_IduExv6;

            Idu1IsExistEvent += SysDiagram_Idu1IsExist;
            Idu2IsExistEvent += SysDiagram_Idu2IsExist;
            Idu3IsExistEvent += SysDiagram_Idu3IsExist;
            Idu4IsExistEvent += SysDiagram_Idu4IsExist;
            Idu5IsExistEvent += SysDiagram_Idu5IsExist;
            Idu6IsExistEvent += SysDiagram_Idu6IsExist;
            #endregion

            #region MS
            // MS subscriptions cover the EXV and SV events, the Ms_F group, the single
            // Ms_F_IsExistEvent (routed to SysDiagram_MsIsExist) and the six merge events handled
            // later in this file.
            MsExv1Event += SysDiagram_MsExv1;
            MsExv2Event += SysDiagram_MsExv2;
            MsExv3Event += SysDiagram_MsExv3;
            MsSvMC1Event += SysDiagram_MsSvMC1;
            MsExvC1Event += SysDiagram_MsExvC1;
            MsExvD1Event += SysDiagram_MsExvD1;
            MsExvC2Event += SysDiagram_MsExvC2;
            MsExvD2Event += SysDiagram_MsExvD2;
            MsExvC3Event += SysDiagram_MsExvC3;
            MsExvD3Event += SysDiagram_MsExvD3;
            MsExvC4Event += SysDiagram_MsExvC4;
            MsExvD4Event += SysDiagram_MsExvD4;

            Ms_F_Exv2Event += SysDiagram_Ms_F_Exv2;
            Ms_F_ExvC1Event += SysDiagram_Ms_F_ExvC1;
            Ms_F_ExvD1Event += SysDiagram_Ms_F_ExvD1;
            Ms_F_ExvC2Event += SysDiagram_Ms_F_ExvC2;
            Ms_F_ExvD2Event += SysDiagram_Ms_F_ExvD2;
            Ms_F_IsExistEvent += SysDiagram_MsIsExist;
            Ms_Merge_1Event += SysDiagram_Ms_Merge_1;
            Ms_Merge_2Event += SysDiagram_Ms_Merge_2;
            Ms_Merge_3Event += SysDiagram_Ms_Merge_3;
            Ms_Merge_4Event += SysDiagram_Ms_Merge_4;
            Ms_Merge_5Event += SysDiagram_Ms_Merge_5;
            Ms_Merge_6Event += SysDiagram_Ms_Merge_6;
            #endregion
        }
        /// <summary>
        /// Undoes exactly the subscriptions made in the constructor, group by group in the same
        /// order. Once this runs, diagram events no longer reach this control.
        /// </summary>
        private void HR_Sys_Compress2_Unloaded(object sender, RoutedEventArgs e)
        {
            #region ODU
            OduRunEvent -= SysDiagram_OduRun;
            OduFanSpeed1Event -= SysDiagram_OduFanSpeed1;
            OduFanSpeed2Event -= SysDiagram_OduFanSpeed2;
            Odu_CompressorSpeed1Event -= SysDiagram_Odu_CompressorSpeed1;
            Odu_CompressorSpeed2Event -= SysDiagram_Odu_CompressorSpeed2;
            OduSv5Event -= SysDiagram_OduSv5;
            OduSv7Event -= SysDiagram_OduSv7;
            OduSv3Event -= SysDiagram_OduSv3;
            OduSv4Event -= SysDiagram_OduSv4A;
            OduSv4BEvent -= SysDiagram_OduSv4B;
            OduSv4CEvent -= SysDiagram_OduSv4C;
            OduHPSEvent -= SysDiagram_OduHPS;
            OduExvAEvent -= SysDiagram_OduExvA;
            OduExvBEvent -= SysDiagram_OduExvB;
            OduExvCEvent -= SysDiagram_OduExvC;
            OduExvDEvent -= SysDiagram_OduExvD;
            OduExvEEvent -= SysDiagram_OduExvE;
            Sys_EnthalpyEvent -= SysDiagram_Sys_Enthalpy;
            #endregion

            #region IDU
            IduFanSpeed1Event -= SysDiagram_IduFanSpeed1;
            IduFanSpeed2Event -= SysDiagram_IduFanSpeed2;
            IduFanSpeed3Event -= SysDiagram_IduFanSpeed3;
            IduFanSpeed4Event -= SysDiagram_IduFanSpeed4;
            IduFanSpeed5Event -= SysDiagram_IduFanSpeed5;
            IduFanSpeed6Event -= SysDiagram_IduFanSpeed6;

            IduRun1Event -= SysDiagram_IduRun1;
            IduRun2Event -= SysDiagram_IduRun2;
            IduRun3Event -= SysDiagram_IduRun3;
            IduRun4Event -= SysDiagram_IduRun4;
            IduRun5Event -= SysDiagram_IduRun5;
            IduRun6Event -= SysDiagram_IduRun6;

            IduExv1Event -= SysDiagram_IduExv1;
            IduExv2Event -= SysDiagram_IduExv2;
            IduExv3Event -= SysDiagram_IduExv3;
            IduExv4Event -= SysDiagram_IduExv4;
            IduExv5Event -= SysDiagram_IduExv5;
            IduExv6Event -= SysDiagram_IduExv6;

            Idu1IsExistEvent -= SysDiagram_Idu1IsExist;
            Idu2IsExistEvent -= SysDiagram_Idu2IsExist;
            Idu3IsExistEvent -= SysDiagram_Idu3IsExist;
            Idu4IsExistEvent -= SysDiagram_Idu4IsExist;
            Idu5IsExistEvent -= SysDiagram_Idu5IsExist;
            Idu6IsExistEvent -= SysDiagram_Idu6IsExist;
            #endregion

            #region MS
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

            #endregion
        }
        /// <summary>
        /// Shows or hides the second branch as one unit: pipeline10 segments, the idu_way2
        /// segments, and the EEVC_2/EEVD_2 images and labels, all driven by obj.
        /// </summary>
        private void SysDiagram_Ms_Merge_1(bool obj)
        {
            // Dispatcher.Invoke runs the lambda on the control's UI thread and blocks the caller
            // until it finishes. The handler can therefore be raised from any thread, and the
            // caller sees the diagram already updated when it returns.
            this.Dispatcher.Invoke(new Action(() =>
            {
                pipeline10_1.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline10_2.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline10_3.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline10_4.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline10_5.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline10_6.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline10_7.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline10_8.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline10_9.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline10_10.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline10_11.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                // The pipeline10 list jumps from _11 to _13, so this handler never changes
                // pipeline10_12.
                pipeline10_13.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline10_14.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);

                idu_way2_1.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                idu_way2_2.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                idu_way2_3.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);

                img_ms_EEVC_2.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                ms_EEVC_2.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                img_ms_EEVD_2.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                ms_EEVD_2.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);

                // Widths are set even when the branch is hidden, so the segments have the right
                // length once shown again. True gives pipeline10_2 a width of 115 and
                // pipeline10_11 a width of 92. False gives them 258 and 125.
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
        /// Same pattern as Ms_Merge_1, but for the third branch: pipeline11 segments, idu_way3 and
        /// the EEVC_3/EEVD_3 elements, with the same width pair (115/92 when true, 258/125 when
        /// false).
        /// </summary>
        private void SysDiagram_Ms_Merge_2(bool obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                pipeline11_1.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline11_2.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline11_3.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline11_4.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline11_5.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline11_6.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline11_7.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline11_8.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline11_9.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline11_10.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline11_11.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline11_13.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline11_14.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);

                idu_way3_1.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                idu_way3_2.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                idu_way3_3.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);

                img_ms_EEVC_3.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                ms_EEVC_3.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                img_ms_EEVD_3.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                ms_EEVD_3.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);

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
        /// Same pattern for the fourth branch: pipeline12 segments (again skipping _12), idu_way4
        /// and the EEVC_4/EEVD_4 elements.
        /// </summary>
        private void SysDiagram_Ms_Merge_3(bool obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                pipeline12_1.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline12_2.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline12_3.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline12_4.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline12_5.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline12_6.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline12_7.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline12_8.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline12_9.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline12_10.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline12_11.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline12_13.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline12_14.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);

                idu_way4_1.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                idu_way4_2.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                idu_way4_3.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);

                img_ms_EEVC_4.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                ms_EEVC_4.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                img_ms_EEVD_4.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                ms_EEVD_4.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);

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
        /// Toggles only pipeline12_15 and pipeline12_16. These are separate from the pipeline12
        /// group in Ms_Merge_3, so the two events set their visibility independently.
        /// </summary>
        private void SysDiagram_Ms_Merge_4(bool obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                pipeline12_15.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline12_16.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
            }));
        }
        /// <summary>
        /// Same pattern as the other branch handlers, applied to the pipeline15 segments, idu_way6
        /// and the EEVC_6/EEVD_6 elements. No merge handler in this file touches an idu_way5 or EEV
        /// index 5.
        /// </summary>
        private void SysDiagram_Ms_Merge_5(bool obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                pipeline15_1.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline15_2.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline15_3.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline15_4.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline15_5.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline15_6.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline15_7.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline15_8.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline15_9.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline15_10.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline15_11.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline15_13.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline15_14.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);

                idu_way6_1.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                idu_way6_2.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                idu_way6_3.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);

                img_ms_EEVC_6.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                ms_EEVC_6.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                img_ms_EEVD_6.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                ms_EEVD_6.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);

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
        /// Toggles only pipeline15_15 and pipeline15_16, independent of the pipeline15 group driven
        /// by Ms_Merge_5.
        /// </summary>
        private void SysDiagram_Ms_Merge_6(bool obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                pipeline15_15.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
                pipeline15_16.Visibility = (obj ? Visibility.Visible : Visibility.Collapsed);
            }));
        }
        /// <summary>
        /// Runs on the UI thread. The Dispatcher.Invoke calls inside the existence handlers
        /// therefore execute their work directly, without queuing.
        /// </summary>
        private void HR_Sys_Compress2_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // In single-accumulator mode, the pipeline1/pipeline2 segments, the SV3 valve
                // image and label, and the second accumulator image are collapsed. This layout is
                // applied only here and is never reversed in this file.
                if (oduIsSing_Acc)
                {
                    pipeline1_22.Visibility = Visibility.Collapsed;
                    pipeline1_23.Visibility = Visibility.Collapsed;
                    pipeline1_24.Visibility = Visibility.Collapsed;
                    pipeline2_13.Visibility = Visibility.Collapsed;
                    pipeline2_14.Visibility = Visibility.Collapsed;

                    img_odu_SV3.Visibility = Visibility.Collapsed;
                    odu_SV3.Visibility = Visibility.Collapsed;
                    img_odu_acc2.Visibility = Visibility.Collapsed;
                }

                // Calls each existence handler with false for all six indoor units and the MS
                // section. The diagram starts in the false state, and later existence events can
                // change it.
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
                // Exceptions are logged and swallowed, so loading continues. If the collapse block
                // throws, however, the existence calls after it are skipped.
                log.Error(ex);
            }
        }


        /// <summary>
        /// obj is not read. The event only triggers a recalculation from current state: when
        /// oduRunmode is anything but SystemDiagramRunmode.关机, INVRunSttaus gets the mode and
        /// whether each compressor speed is above zero.
        /// </summary>
        private void SysDiagram_Sys_Enthalpy(bool obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // In SystemDiagramRunmode.关机 this handler does nothing, so no compressor status is
                // recomputed.
                if (oduRunmode != SystemDiagramRunmode.关机)
                {
                    INVRunSttaus(oduRunmode, Odu_CompressorSpeed1 > 0, Odu_CompressorSpeed2 > 0);
                }
            }));
        }
        /// <summary>
        /// Applies the new outdoor run mode first and then calls ResetIduData. Both run in one
        /// UI-thread call, so no other dispatched update can run between them.
        /// </summary>
        private void SysDiagram_OduRun(SystemDiagramRunmode runmode)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                OduRunMode(runmode);
                ResetIduData();
            }));
        }
        private void SysDiagram_OduFanSpeed1(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The integer fan speed is scaled by 0.005 before it is passed on. For example,
                // 200 becomes 1.0, 100 becomes 0.5, and 0 becomes 0.0.
                var t = Convert.ToDouble(0.005 * fanSpeed);
                // The storyboard field is passed by ref, so FanSpeedControl can store a new
                // storyboard in storyboardOduFan1. The next speed event then passes that same
                // storyboard. Odu_RunMode is passed as it stands.
                FanSpeedControl(ref storyboardOduFan1, img_odu_fan1, Odu_RunMode, t);
            }));
        }
        private void SysDiagram_OduFanSpeed2(int fanSpeed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                var t = Convert.ToDouble(0.005 * fanSpeed);
                FanSpeedControl(ref storyboardOduFan2, img_odu_fan2, Odu_RunMode, t);
            }));
        }
        /// <summary>
        /// Scales the first compressor's background height by 0.4867 per unit of speed. A speed of
        /// 100 gives a height of 48.67, and 0 gives 0. It then refreshes the combined compressor
        /// status.
        /// </summary>
        private void SysDiagram_Odu_CompressorSpeed1(int speed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                odu_compressorBakckground1.Height = 0.4867 * speed;
                // The new speed decides compressor 1's running flag, while compressor 2's flag
                // comes from the Odu_CompressorSpeed2 member. For example, speed 0 with
                // Odu_CompressorSpeed2 at 50 passes false, true.
                INVRunSttaus(oduRunmode, speed > 0, Odu_CompressorSpeed2 > 0);
            }));
        }
        /// <summary>
        /// Mirror of the compressor 1 handler. The incoming speed sets the second background's
        /// height and compressor 2's flag, and Odu_CompressorSpeed1 provides compressor 1's flag.
        /// </summary>
        private void SysDiagram_Odu_CompressorSpeed2(int speed)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                odu_compressorBakckground2.Height = 0.4867 * speed;
                INVRunSttaus(oduRunmode, Odu_CompressorSpeed1 > 0, speed > 0);
            }));
        }
        /// <summary>
        /// Opening SV5 shows the on image and sets pipeline3_33 and pipeline3_34 to
        /// colorHeat_Shallow with Forward direction. Closing it shows the off image and stops
        /// pipeline3_33.
        /// </summary>
        private void SysDiagram_OduSv5(bool off_on)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (off_on)
                {
                    img_odu_SV5.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_on);
                    pipeline3_33.SetColor = colorHeat_Shallow;
                    pipeline3_33.Direction = OrientationEnum.Forward;

                    pipeline3_34.SetColor = colorHeat_Shallow;
                    pipeline3_34.Direction = OrientationEnum.Forward;
                }
                else
                {
                    img_odu_SV5.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_off);
                    pipeline3_33.Stop();
                    // pipeline3_34 is stopped only when oduRunmode is 制冷 or 主制冷. In any other mode
                    // it keeps whatever color and direction it already has when SV5 closes.
                    if (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.主制冷)
                    {
                        pipeline3_34.Stop();
                    }
                }
            }));
        }
        /// <summary>
        /// SV7 switches its valve image and the pipeline6_2 image between on and off versions. It
        /// sets the pipeline6_1 and pipeline6_3 strokes to colorHeat_Deep when on and colorOff when
        /// off.
        /// </summary>
        private void SysDiagram_OduSv7(bool off_on)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Unlike SV5, this handler never calls Stop or sets a Direction. It only swaps
                // images and stroke brushes, and it ignores the run mode.
                if (off_on)
                {
                    img_odu_SV7.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_on);
                    pipeline6_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_on);
                    pipeline6_1.Stroke = colorHeat_Deep;
                    pipeline6_3.Stroke = colorHeat_Deep;
                }
                else
                {
                    img_odu_SV7.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.Solenoid_valve2_off);
                    pipeline6_2.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.capillary_off);
                    pipeline6_1.Stroke = colorOff;
                    pipeline6_3.Stroke = colorOff;
                }
            }));
        }
    }
}
