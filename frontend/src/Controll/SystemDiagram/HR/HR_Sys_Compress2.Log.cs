/*
 * Gives the partial HR_Sys_Compress2 class one log4net logger that all its instances share.
 */
using System.Windows;
using log4net;
namespace frontend.Controll.SystemDiagram.HR
{
    // Sys. HR Compress 2
    public partial class HR_Sys_Compress2 : SystemDiagramBaseV8
    {
        /// <summary>
        /// The logger is named after the class's full type name.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(HR_Sys_Compress2));

    }
}
