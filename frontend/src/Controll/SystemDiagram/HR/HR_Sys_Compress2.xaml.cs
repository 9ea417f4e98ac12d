/*
 * Holds per-unit run-mode state for a WPF system-diagram control built on SystemDiagramBaseV8: one
 * oduRunmode, six iduRunmode slots and a boolean flag. Warning CS1591 (missing XML doc comment) is
 * suppressed from here to the closing restore.
 */
#pragma warning disable 1591

namespace frontend.Controll.SystemDiagram.HR
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using model;
    using backend;

    /// <summary>
    /// HR_Sys_Compress2.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HR_Sys_Compress2 : SystemDiagramBaseV8
    {
        #region "Default"

        #region "Field"

        /// <summary>
        /// Starts as true when the control is constructed.
        /// </summary>
        private bool oduIsSing_Acc = true;
        #endregion

        #region "Property"
        /// <summary>
        /// Created in the field initializer, so it is non-null before any constructor code runs.
        /// </summary>
        private SystemDiagramRunmode oduRunmode = new SystemDiagramRunmode();
        /// <summary>
        /// Slots 1 through 6 each get their own instance, so changing one slot's run mode does not
        /// change another's.
        /// </summary>
        private SystemDiagramRunmode iduRunmode_1 = new SystemDiagramRunmode();
        private SystemDiagramRunmode iduRunmode_2 = new SystemDiagramRunmode();
        private SystemDiagramRunmode iduRunmode_3 = new SystemDiagramRunmode();
        private SystemDiagramRunmode iduRunmode_4 = new SystemDiagramRunmode();
        private SystemDiagramRunmode iduRunmode_5 = new SystemDiagramRunmode();
        private SystemDiagramRunmode iduRunmode_6 = new SystemDiagramRunmode();
        #endregion
        #endregion
    }
}
#pragma warning restore 1591
