/*
 * Holds the code side of a system diagram control for an outdoor unit, six indoor-unit slots and
 * Ms units, built on SystemDiagramBaseV8. The constructor stores the fan flag, makes the control
 * its own binding source, loads the XAML, then attaches one handler of this class to each event
 * declared in the base class. Data raised by those events therefore reaches the view only through
 * the handlers wired here. Storyboard fields start null and the brushes fix the colors used for
 * off, cooling and heating states.
 */
using model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace frontend.Controll.SystemDiagram.HR
{
    public partial class HR_Sys_Compress1 : SystemDiagramBaseV8
    {
        /// <summary>
        /// Set once from the constructor argument, which defaults to true, so callers passing
        /// nothing get the double-fan case.
        /// </summary>
        bool oduIsDoubleFan;
        /// <summary>
        /// One run-mode value for the outdoor unit and one per indoor slot, numbered 1 to 6 like
        /// the IduRun events.
        /// </summary>
        SystemDiagramRunmode oduRunmode, iduRunmode_1, iduRunmode_2, iduRunmode_3, iduRunmode_4, iduRunmode_5, iduRunmode_6;

        public HR_Sys_Compress1(bool _doubleFan = true)
        {
            oduIsDoubleFan = _doubleFan;

            // Assigned before InitializeComponent so bindings created while the XAML loads resolve
            // against this control's own properties.
            this.DataContext = this;
            InitializeComponent();

            // Lifecycle handlers are attached in code, once per instance, before any base-class
            // event is subscribed.
            this.Loaded += HR_Sys_Compress1_Loaded;
            this.Unloaded += HR_Sys_Compress1_Unloaded;

            // Outdoor group: run state, two fan speeds and compressor speed, each event bound to
            // exactly one handler.
            OduRunEvent += SysDiagram_OduRun;
            OduFanSpeed1Event += SysDiagram_OduFanSpeed1;
            OduFanSpeed2Event += SysDiagram_OduFanSpeed2;
            Odu_CompressorSpeed1Event += SysDiagram_Odu_CompressorSpeed1;

            // Valve and pressure-switch events; OduSv4Event goes to the A-suffixed handler,
            // OduSv4CEvent to the C one.
            OduSv5Event += SysDiagram_OduSv5;
            OduSv7Event += SysDiagram_OduSv7;
            OduSv4Event += SysDiagram_OduSv4A;
            OduSv4CEvent += SysDiagram_OduSv4C;
            OduHPSEvent += SysDiagram_OduHPS;

            OduExvAEvent += SysDiagram_OduExvA;
            OduExvBEvent += SysDiagram_OduExvB;
            OduExvCEvent += SysDiagram_OduExvC;
            OduExvDEvent += SysDiagram_OduExvD;
            OduExvEEvent += SysDiagram_OduExvE;
            Sys_EnthalpyEvent += SysDiagram_Sys_Enthalpy;

            // Indoor events come in six numbered copies per kind, each routed to the handler
            // carrying the same number.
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

            // Existence events per slot, separate from run and fan events.
            Idu1IsExistEvent += SysDiagram_Idu1IsExist;
            Idu2IsExistEvent += SysDiagram_Idu2IsExist;
            Idu3IsExistEvent += SysDiagram_Idu3IsExist;
            Idu4IsExistEvent += SysDiagram_Idu4IsExist;
            Idu5IsExistEvent += SysDiagram_Idu5IsExist;
            Idu6IsExistEvent += SysDiagram_Idu6IsExist;


            // Ms valve events; the C and D handlers form four numbered pairs after the three plain
            // EXV ones.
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

            // The Ms_F group has two C/D pairs, and its existence event is routed to
            // SysDiagram_MsIsExist.
            Ms_F_Exv2Event += SysDiagram_Ms_F_Exv2;
            Ms_F_ExvC1Event += SysDiagram_Ms_F_ExvC1;
            Ms_F_ExvD1Event += SysDiagram_Ms_F_ExvD1;
            Ms_F_ExvC2Event += SysDiagram_Ms_F_ExvC2;
            Ms_F_ExvD2Event += SysDiagram_Ms_F_ExvD2;
            Ms_F_IsExistEvent += SysDiagram_MsIsExist;


            // Six merge events, numbered like the indoor slots.
            Ms_Merge_1Event += SysDiagram_Ms_Merge_1;
            Ms_Merge_2Event += SysDiagram_Ms_Merge_2;
            Ms_Merge_3Event += SysDiagram_Ms_Merge_3;
            Ms_Merge_4Event += SysDiagram_Ms_Merge_4;
            Ms_Merge_5Event += SysDiagram_Ms_Merge_5;
            Ms_Merge_6Event += SysDiagram_Ms_Merge_6;
        }



        /// <summary>
        /// Null until an animation is assigned; one storyboard per fan, two outdoor and six indoor.
        /// </summary>
        Storyboard storyboardOduFan1 = null;
        Storyboard storyboardOduFan2 = null;
        Storyboard storyboardIduFan1 = null;
        Storyboard storyboardIduFan2 = null;
        Storyboard storyboardIduFan3 = null;
        Storyboard storyboardIduFan4 = null;
        Storyboard storyboardIduFan5 = null;
        Storyboard storyboardIduFan6 = null;

        /// <summary>
        /// 關機灰色
        /// </summary>
        SolidColorBrush colorOff = new SolidColorBrush(Color.FromRgb(0xB8, 0xB8, 0xB8));
        /// <summary>
        /// 製冷藍色
        /// </summary>
        SolidColorBrush colorCool = new SolidColorBrush(Color.FromRgb(0x00, 0x91, 0xd7));
        /// <summary>
        /// 制熱橙色深
        /// </summary>
        SolidColorBrush colorHeat_Deep = new SolidColorBrush(Color.FromRgb(0xff, 0x6a, 0x00));
        /// <summary>
        /// 制熱橙色淺
        /// </summary>
        SolidColorBrush colorHeat_Shallow = new SolidColorBrush(Color.FromRgb(0xff, 0xc4, 0x00));
    }
}
