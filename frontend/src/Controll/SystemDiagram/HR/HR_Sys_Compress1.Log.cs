/*
 * Gives the class one static log4net logger, named after its type and shared by every instance.
 */
using log4net;
using System.Windows;
using System.Windows.Controls;

namespace frontend.Controll.SystemDiagram.HR
{
    /// <summary>
    /// HR_Sys_Compress1.xaml 的交互逻辑
    /// </summary>
    public partial class HR_Sys_Compress1 : SystemDiagramBaseV8
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(HR_Sys_Compress1));
    }
}
