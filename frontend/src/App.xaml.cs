/*
 * Starts the WPF application. It configures logging, copies the stored system settings into the
 * shared SystemInfo singleton and loads the language resources. It then shows a modal login dialog
 * and opens the main window only if login succeeds. The language resources use the Language read
 * from settings and are applied before the login dialog is created.
 */
using System.Configuration;
using System.Windows;
using model;

namespace frontend
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 启动：读取系统设置，加载语言资源，登录，然后打开主窗体
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Reads the log4net settings from the application config file.
            log4net.Config.XmlConfigurator.Configure();

            SystemSettingEntity setting = dal.SystemSetting_DAL.Instance.GetSystemSettingInfo(helper.SQLiteHelper.ConfigDb);
            SystemEntity info = SystemInfo.Instance;
            info.Language = (LanguageEnum)setting.Language;
            info.Unit = (UnitEnum)setting.Unit;
            info.Frequency = setting.RefreshDataTime;
            info.IsPollTheIntermediateVariable = setting.PollTheIntermediateVariable;
            info.PollingCycleTime = setting.PollingCycleTime;
            info.PollingCycles = setting.PollingCycles;
            info.IsAutoCheckVarCommadPoll = setting.AutoCheckCommandPoll;
            info.PollTimeOut = setting.SerialTimeOut;
            info.PollAllVarCommandIntervals = setting.CollectAllCommandIntervals;
            info.CurveSubsection = setting.CurveSubsection;
            // ReportToCloud is stored as a number, and only 1 counts as enabled.
            info.ReportToCloud = setting.ReportToCloud == 1;
            info.VarConfigFilesUid = setting.VarConfigFilesUid;
            // 海外版（SOFTDOG=1）使用加密狗
            info.IsSoftdog = ConfigurationManager.AppSettings["SOFTDOG"] == "1";

            util.SystemCommon.SetLanguageResources(info.Language, true);

            // ShutdownMode is OnExplicitShutdown, so closing the login dialog does not end the program.
            if (new FormLogin().ShowDialog() != true)
            {
                Shutdown();
                return;
            }
            MainWindow = new MainWindow();
            // The mode is switched after the login succeeds and the main window is assigned, so
            // from now on closing that window ends the program.
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            MainWindow.Show();
        }
    }
}
