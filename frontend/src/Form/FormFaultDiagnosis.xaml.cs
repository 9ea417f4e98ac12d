/*
 * Runs a staged cooling-capacity fault diagnosis and shows each fault it finds as a card in a
 * result panel. Pressing start first checks that monitoring is running and has run long enough. It
 * then starts an elapsed-time display, loads outdoor-unit, indoor-unit and special data through
 * the DAL, and runs the checks on a background task in a fixed order: simple faults, sensors,
 * system, T4 availability, stability and refrigerant, then complex faults. Each stage runs only
 * when the earlier ones found nothing. The handlers share the data lists, unit counts, one
 * cancellation token source and a finish flag; the checks poll that token so the cancel button can
 * stop a run between checks.
 */
using dal;
using diagnosis_analysis.model;
using diagnosis_analysis.service;
using frontend.Controll;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using util;

namespace frontend.Form
{
    /// <summary>
    /// FormFaultDiagnosis.xaml 的交互逻辑
    /// </summary>
    public partial class FormFaultDiagnosis : UserControl
    {
        /// <summary>
        /// Errors caught in the diagnosis steps and in the start handler are written to this logger
        /// before the run is cancelled.
        /// </summary>
        private static ILog log = LogManager.GetLogger("FormFaultDiagnosis");
        /// <summary>
        /// Set by the host and called by the back button; it does not cancel a diagnosis that is
        /// still running.
        /// </summary>
        public Action Close = null;
        /// <summary>
        /// 诊断入口
        /// </summary>
        private InsufficientCoolingCapacityDiagnosisServiceImplV2 faultDiagnosisServiceImpl = InsufficientCoolingCapacityDiagnosisServiceImplV2.Instance;
        /// <summary>
        /// These three lists are replaced as a whole by the query task at the start of each run,
        /// and every check reads them only after that query has been awaited.
        /// </summary>
        private List<IduInformation> iduInformation = new List<IduInformation>();
        private List<OduInformation> oduInformation = new List<OduInformation>();
        private List<SpecialInformation> specialInformation = new List<SpecialInformation>();
        /// <summary>
        /// Number of distinct unit addresses in the loaded data, so rows that share an address
        /// count once (addresses 0, 0, 1 give 2). Each result card shows it as its statistics
        /// value.
        /// </summary>
        private int oduCount = 0;
        private int iduCount = 0;
        private FaultDiagnosisDAL faultDiagnosisDAL = FaultDiagnosisDAL.Instance;
        /// <summary>
        /// A new source is made for each run, so it is null until the first start; the checks, the
        /// timer loop and the cancel button all use the current one.
        /// </summary>
        private CancellationTokenSource diagnsisTokenSource = null;
        /// <summary>
        /// Only the Cold branch of each switch on this value does any work; every Heat branch is
        /// empty.
        /// </summary>
        private DiagnosisType diagnosisType = DiagnosisType.Cold;
        /// <summary>
        /// False from the start of a run until the analysis reaches its end. It stops the timer
        /// loop, lets refresh restart, and lets cancel skip its confirmation. A cancelled or failed
        /// run leaves it false.
        /// </summary>
        private bool diagnosisTaskFinish = false;

        private bool _config = true;
        private bool _status = true;
        private bool _environment = true;

        /// <summary>
        /// Wires the menu, start, refresh, cancel, back and solution-close handlers to the controls
        /// declared in the XAML.
        /// </summary>
        public FormFaultDiagnosis()
        {
            InitializeComponent();
            this.back.MouseUp += new MouseButtonEventHandler(Back_MouseUp);
            this.btn_refresh.Click += new RoutedEventHandler(Btn_refresh_Click);
            this.menu_diagnosisCold.MouseUp += new MouseButtonEventHandler(DiagnosisCold_MouseUp);
            this.btn_start.MouseUp += new MouseButtonEventHandler(Btn_start_MouseUp);
            this.btn_taskCancel.Click += new RoutedEventHandler((s, e) =>
            {
                // Cancelling needs a yes/no confirmation only while a run is still in progress;
                // after a finished run the cancel button just returns to the start screen.
                var taskCancel = false;
                if (!diagnosisTaskFinish) taskCancel = MsgBox.ShowYesAndNo(TryFindResource("faultDiagnosis_msg_taskCancel")?.ToString());
                if (diagnosisTaskFinish || taskCancel)
                {
                    //取消任务
                    this.diagnsisTokenSource?.Cancel();
                    // Cancelling before this switch matters, because DiagnosisCold_MouseUp ignores
                    // clicks while the current token is live and unfinished.
                    switch (diagnosisType)
                    {
                        case DiagnosisType.Cold: this.DiagnosisCold_MouseUp(null, null); break;
                        case DiagnosisType.Heat: break;
                    }
                }
            });
            // Closing the solution overlay only hides it; the result cards stay in the panel.
            this.solution_back.MouseLeftButtonUp += Solution_back_MouseLeftButtonUp;
        }

        private void Solution_back_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.grid_solution.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Refresh reruns the diagnosis only after a run has finished, and warns otherwise, so two
        /// runs never share the token source and panel.
        /// </summary>
        private void Btn_refresh_Click(object sender, RoutedEventArgs e)
        {
            if (!diagnosisTaskFinish) MsgBox.ShowWarning(TryFindResource("faultDiagnosis_msg_taskRefresh")?.ToString());
            else Btn_start_MouseUp(null, null);
        }

        /// <summary>
        /// Because this is async void, every exception is caught here and logged rather than passed
        /// on. The outer catch also cancels the token so the timer loop and any pending checks
        /// stop.
        /// </summary>
        private async void Btn_start_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A diagnosis needs live monitoring data, so the run is refused while monitoring
                // is off.
                if (!handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus())
                {
                    MsgBox.ShowWarning(TryFindResource("faultDiagnosis_msg_taskStart1")?.ToString());
                    return;
                }
                // Integer division by 60, then a 30 threshold: a value of 1799 gives 29, and the
                // warning is formatted with 30 - 29 = 1 as the remaining amount.
                int outTime = (model.SystemInfo.Instance.SystemRunMonitorTime/60);
                if (outTime < 30)
                {
                    MsgBox.ShowWarning(string.Format(TryFindResource("faultDiagnosis_msg_taskStart2")?.ToString(),30-outTime));
                    return;
                }
                // Reset before anything else so refresh and cancel treat the run as in progress
                // from here on.
                diagnosisTaskFinish = false;
                this.grid_start.Visibility = Visibility.Hidden;
                switch (diagnosisType)
                {
                    case DiagnosisType.Cold: this.start_title.Content = TryFindResource("faultDiagnosis_txt_startTitle1")?.ToString(); break;
                    case DiagnosisType.Heat: break;
                }
                // Cards from the previous run are removed so this run's progress, which grows by 4
                // per card, starts from zero.
                this.wrapPanel_config.Children.Clear();
                this.Dispatcher.Invoke(() => { progress.Value = 0; });
                // Must be created before the timer task and DiagnosisCold_Run start, because both
                // read it right away.
                diagnsisTokenSource = new CancellationTokenSource();
                // The elapsed-time display runs on its own thread-pool task and is not awaited. It
                // counts 100 ms sleeps rather than reading a clock and pushes minutes and seconds
                // to the labels through the dispatcher.
                Task keyBoardTask = Task.Run(() =>
                {
                    int currTime = 0, second = 0, minute = 0;
                    while (!diagnsisTokenSource.IsCancellationRequested)
                    {
                        // Ten sleeps bring currTime to 1000 and add one second; at second 59 the
                        // same tick rolls over to the next minute and sets seconds back to 0.
                        // Minutes have no upper limit, so PadLeft only pads and never trims.
                        if (second == 59 && currTime == 1000)
                        {
                            minute += 1;
                            second = 0;
                            currTime = 0;
                        }
                        else if (currTime == 1000)
                        {
                            second += 1;
                            currTime = 0;
                        }
                        Dispatcher.Invoke(() =>
                        {
                            start_minute.Content = minute.ToString().PadLeft(2,'0');
                            start_second.Content = second.ToString().PadLeft(2, '0');
                        });
                        Thread.Sleep(100);
                        currTime += 100;
                        // The loop also ends once the analysis sets the finish flag, so the
                        // displayed time freezes at the moment the run completed.
                        if (diagnosisTaskFinish) return;
                    }
                });
                try
                {
                    switch (diagnosisType)
                    {
                        // The first await waits for the data query and the second waits for the
                        // analysis task it returns. A token cancelled before the analysis starts
                        // surfaces as an OperationCanceledException, which the empty catch below
                        // swallows.
                        case DiagnosisType.Cold: await await DiagnosisCold_Run();break;
                        case DiagnosisType.Heat: break;
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
            catch (Exception exception)
            {
                // Reached for failures such as a DAL error during the query. Cancelling makes any
                // still-pending analysis return at its first cancellation check.
                log.Error(exception);
                this.diagnsisTokenSource.Cancel();
            }
        }

        /// <summary>
        /// Polled between checks. The checks do not take the token, so a cancel takes effect only
        /// at the next poll.
        /// </summary>
        private bool TaskCancel() => this.diagnsisTokenSource.IsCancellationRequested;

        /// <summary>
        /// Adds one result card; it is called from the background analysis task. Every caller in
        /// this file passes true as status. deviceList is null for results reported without
        /// per-device addresses, and statistics is the total ODU or IDU count.
        /// </summary>
        private void AddListView(string key, int statistics, bool status, List<Nullable<int>> deviceList, DeviceTypeEnum deviceType)
         {
            try
            {
                FaultDiagnosisViewList faultDiagnosisViewList = null;
                // Each Dispatcher.Invoke runs its delegate on the UI thread and blocks this worker
                // until it is done. The card must therefore be created inside the first delegate,
                // before the next one adds it to the panel.
                Dispatcher.Invoke(new Action(() =>
                {
                    faultDiagnosisViewList = new FaultDiagnosisViewList();
                    faultDiagnosisViewList.SetKey = key;
                    faultDiagnosisViewList.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    faultDiagnosisViewList.SetName = TryFindResource(key)?.ToString();
                    faultDiagnosisViewList.SetStatistics = statistics;
                    faultDiagnosisViewList.SetStatus = status;
                    faultDiagnosisViewList.SetDeviceList(deviceList, deviceType);
                    // The card raises ClickSee with its key; the key plus "_faultCause" and "_sln"
                    // selects the cause and solution resources, which are shown with a four-space
                    // indent.
                    faultDiagnosisViewList.ClickSee += (msg) =>
                    {
                        cause_text.Text = string.Concat("    ",TryFindResource(string.Concat(msg,"_faultCause"))?.ToString());
                        solution_text.Text = string.Concat("    ", TryFindResource(string.Concat(msg, "_sln"))?.ToString());
                        // The overlay's visibility is set to the user control's own Visibility
                        // value, so it appears when the form itself is visible.
                        this.grid_solution.Visibility = Visibility;
                    };
                }));
                Dispatcher.Invoke(new Action(() =>
                {
                    this.wrapPanel_config.Children.Add(faultDiagnosisViewList);
                }));
                Dispatcher.Invoke(new Action(() =>
                {
                    // Every card adds 4 to the bar; at the end the analysis sets it to 100. With
                    // three cards the bar goes 4, 8, 12 and then jumps to 100.
                    this.progress.Value += 4;
                }));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Awaiting the outer task only waits for the data query. The analysis runs in the returned
        /// inner task, which Btn_start_MouseUp awaits as well, so its errors reach the caller.
        /// </summary>
        private async Task<Task> DiagnosisCold_Run()
        {
            // The stage flags start as true so that a stage that is skipped blocks every later
            // stage. If Step1 finds a fault, the sensor, system and T4 checks never run and
            // isT4Anomaly stays null.
            try
            {
                //单一故障诊断
                var isSimpleDiagnosisAnomaly = true;
                //传感器异常 
                var isSensorAnomaly = true;
                // 系统层异常
                var isSystemAnomaly = true;
                // T4传感器可用
                var isT4Anomaly = (bool?)null;
                // 系统稳定
                var isSystemStable = true;
                // 多制冷剂
                var isMultiRefrigerant = true;

                // The V8 protocol uses separate DAL queries for unit data; any other version uses
                // the V6 queries. Special data has a single query.
                Task queryData = Task.Run(() =>
                {
                    this.oduInformation = model.SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8 ?
                     this.faultDiagnosisDAL.GetOduInformationV8() : this.faultDiagnosisDAL.GetOduInformationV6();
                    this.iduInformation = model.SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8 ?
                        this.faultDiagnosisDAL.GetIduInformationV8() : this.faultDiagnosisDAL.GetIduInformationV6();
                    this.specialInformation = this.faultDiagnosisDAL.GetSpecialInformation();

                    // The counts are derived here, after the lists are loaded, because every
                    // AddListView call in the analysis uses them.
                    oduCount = oduInformation.GroupBy(g => g.OduAddress).Count();
                    iduCount = iduInformation.GroupBy(g => g.IduAddress).Count();
                });
                // Awaiting the query before building the analysis task ensures the analysis sees
                // the newly loaded lists and counts.
                await queryData;
               // The token passed to Task.Run only prevents a start that was already cancelled.
               // After it starts, the analysis stops only through the TaskCancel checks, and
               // returns without setting the finish flag or 100% progress.
               return Task.Run(() =>
               {
                   if (TaskCancel()) return;
                   isSimpleDiagnosisAnomaly = Step1();
                   if (TaskCancel()) return;
                   // Sensor checks run only when Step1 reported no simple fault. A Step1 that was
                   // cancelled or failed also returns true and so skips them.
                   if (!isSimpleDiagnosisAnomaly)
                   {
                       isSensorAnomaly = CheckSensorAnomaly();
                   }
                   if (TaskCancel()) return;
                   if (!isSensorAnomaly)
                   {
                       isSystemAnomaly = CheckSystemAnomaly();
                   }
                   // The T4 check runs only after the simple, sensor and system stages all came
                   // back clean. Its alarm status is stored as true or false, which is what makes
                   // the two branches below reachable.
                   if (!isSystemAnomaly)
                   {
                       isT4Anomaly = faultDiagnosisServiceImpl.CheckIfT4Available(this.oduInformation).AlarmStatus.ToBool();
                   }

                   if (TaskCancel()) return;

                   // T4 check true: the stability check comes first. An unstable system gets one
                   // card and no further checks; a stable one goes on to the refrigerant checks
                   // and then the complex diagnosis.
                   if (isT4Anomaly != null && isT4Anomaly.Value)
                   {
                       isSystemStable = faultDiagnosisServiceImpl.CheckIfSystemStable(this.oduInformation, this.iduInformation, this.specialInformation).AlarmStatus.ToBool();
                       if (TaskCancel()) return;
                       // The refrigerant checks are exclusive: a multiple-refrigerant result is
                       // reported on its own, and the lacking-refrigerant check runs only when
                       // that result is false.
                       if (isSystemStable)
                       {
                           isMultiRefrigerant = faultDiagnosisServiceImpl.CheckIfSystemMultipleRefrigerant(this.oduInformation, this.iduInformation, this.specialInformation).AlarmStatus.ToBool();
                           if (TaskCancel()) return;
                           if (!isMultiRefrigerant)
                           {
                               var checkIfSystemLacksrRefrigerant = faultDiagnosisServiceImpl.CheckIfSystemLacksrRefrigerant(this.oduInformation, this.iduInformation, this.specialInformation).AlarmStatus.ToBool();
                               if (checkIfSystemLacksrRefrigerant)
                               {
                                   AddListView("faultDiagnosis_checkIfSystemLacksrRefrigerant", oduCount, checkIfSystemLacksrRefrigerant, null, DeviceTypeEnum.ODU);
                               }
                           }
                           else
                           {
                               AddListView("faultDiagnosis_checkIfSystemMultipleRefrigerant", oduCount, isMultiRefrigerant, null, DeviceTypeEnum.ODU);
                           }
                           if (TaskCancel()) return;
                           HandlerComplexDiagnosis();
                       }
                       else
                       {
                           // The check result is false here, so it is negated to pass true as the
                           // card's status.
                           AddListView("faultDiagnosis_checkIfSystemStable", oduCount, !isSystemStable, null, DeviceTypeEnum.ODU);
                       }
                   }
                   //当T4传感器不可用时出现
                   if (isT4Anomaly != null && !isT4Anomaly.Value)
                   {
                       // T4 check false: its own card is added, and the complex diagnosis runs
                       // without the stability and refrigerant checks.
                       AddListView("faultDiagnosis_checkIfT4Available", oduCount, !((bool?)isT4Anomaly).ToBool(), null, DeviceTypeEnum.ODU);
                       HandlerComplexDiagnosis();
                   }
                   if (TaskCancel()) return;
                   // Reached only if no cancellation was seen, so a finished run always shows 100%
                   // and the finish title. This happens even when no card was added.
                   Dispatcher.Invoke(() => 
                   {
                       this.progress.Value = 100;
                       switch (diagnosisType)
                       {
                           case DiagnosisType.Cold: this.start_title.Content = TryFindResource("faultDiagnosis_txt_startTitle2")?.ToString(); break;
                           case DiagnosisType.Heat: break;
                       }
                   });
                   // Setting this last stops the timer loop and allows refresh, and lets cancel
                   // return without asking.
                   diagnosisTaskFinish = true;
               }, diagnsisTokenSource.Token);
            }
            catch(Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Runs every simple-fault check in a fixed order and adds one card for each that flags
        /// anything; a later check still runs after an earlier one found a fault. Returns true if
        /// any check fired. It also returns true when cancelled or when a check throws, so
        /// DiagnosisCold_Run skips its later stages.
        /// </summary>
        private bool Step1()
        {
            try
            {
                // Stays false only if every check below returns nothing, which is the one case
                // where the sensor stage runs.
                var isSimpleDiagnosisAnomaly = false;

                //添加室内机风机风速低
                var checkIfIduFanLow = this.faultDiagnosisServiceImpl.CheckIfIduFanLow(this.iduInformation,specialInformation);
                if (checkIfIduFanLow.Count > 0)
                {
                    isSimpleDiagnosisAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfIduFanLow", iduCount, checkIfIduFanLow.Count > 0, checkIfIduFanLow.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.IDU);
                }
                // Each check is followed by a cancellation poll; returning true here makes the
                // caller treat the run as having found a fault and stop.
                if (TaskCancel()) return true;

                var checkIfIduWindOnly = this.faultDiagnosisServiceImpl.CheckIfIduWindOnly(this.iduInformation);
                if (checkIfIduWindOnly.Count > 0)
                {
                    isSimpleDiagnosisAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfIduWindOnly", iduCount, checkIfIduWindOnly.Count > 0, checkIfIduWindOnly.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.IDU);
                }
                if (TaskCancel()) return true;

                var checkIfIduModeConflict = this.faultDiagnosisServiceImpl.CheckIfIduModeConflict(this.iduInformation);
                if (checkIfIduModeConflict.Count > 0)
                {
                    isSimpleDiagnosisAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfIduModeConflict", iduCount, checkIfIduModeConflict.Count > 0, checkIfIduModeConflict.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.IDU);
                }
                if (TaskCancel()) return true;

                // Overload is judged for the whole system by its alarm status rather than by a
                // device list, so its card uses the ODU count and no addresses.
                var checkIfIduRunOverload = this.faultDiagnosisServiceImpl.CheckIfIduRunOverload(this.oduInformation, this.iduInformation, this.specialInformation);
                if (checkIfIduRunOverload.AlarmStatus.ToBool())
                {
                    isSimpleDiagnosisAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfIduRunOverload", oduCount, checkIfIduRunOverload.AlarmStatus.ToBool(), null, DeviceTypeEnum.ODU);
                }
                if (TaskCancel()) return true;

                var checkIfIduFilterDirtyPlugging = this.faultDiagnosisServiceImpl.CheckIfIduFilterDirtyPlugging(this.iduInformation,this.specialInformation);
                if (checkIfIduFilterDirtyPlugging.Count > 0)
                {
                    isSimpleDiagnosisAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfIduFilterDirtyPlugging", iduCount,  checkIfIduFilterDirtyPlugging.Count > 0, checkIfIduFilterDirtyPlugging.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.IDU);
                }
                if (TaskCancel()) return true;

                var checkIfOduLimitPowerEnable = this.faultDiagnosisServiceImpl.CheckIfOduLimitPowerEnable(this.oduInformation,this.specialInformation);
                if (checkIfOduLimitPowerEnable.Count > 0)
                {
                    isSimpleDiagnosisAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfOduLimitPowerEnable", oduCount,  checkIfOduLimitPowerEnable.Count > 0, checkIfOduLimitPowerEnable.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.ODU);
                }
                if (TaskCancel()) return true;

                var checkIfOduLowVoltageEnable = this.faultDiagnosisServiceImpl.CheckIfOduLowVoltageEnable(this.oduInformation,this.specialInformation);
                if(checkIfOduLowVoltageEnable.Count > 0)
                {
                    isSimpleDiagnosisAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfOduLowVoltageEnable", oduCount, checkIfOduLowVoltageEnable.Count > 0, checkIfOduLowVoltageEnable.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.ODU);
                }
                if (TaskCancel()) return true;

                var checkIfOduSilent = this.faultDiagnosisServiceImpl.CheckIfOduSilent(this.oduInformation, this.iduInformation, this.specialInformation);
                // The silent check returns a list, but its card is added without device addresses.
                if (checkIfOduSilent.Count > 0)
                {
                    isSimpleDiagnosisAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfOduSilent", oduCount, checkIfOduSilent.Count > 0, null, DeviceTypeEnum.ODU);
                }
                if (TaskCancel()) return true;

                var checkIfOduDirtyBlocking = this.faultDiagnosisServiceImpl.CheckIfOduDirtyBlocking(this.oduInformation,this.specialInformation);
                if (checkIfOduDirtyBlocking.Count > 0)
                {
                    isSimpleDiagnosisAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfOduDirtyBlocking", oduCount, checkIfOduDirtyBlocking.Count > 0, checkIfOduDirtyBlocking.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.ODU);
                }
                if (TaskCancel()) return true;

                var checkIfOduHaveFault = this.faultDiagnosisServiceImpl.CheckIfOduHaveFault(this.oduInformation, this.iduInformation, this.specialInformation);
                if (checkIfOduHaveFault.Count > 0)
                {
                    isSimpleDiagnosisAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfOduHaveFault", oduCount, checkIfOduHaveFault.Count > 0, checkIfOduHaveFault.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.ODU);
                }

                if (TaskCancel()) return true;
                var checkIfIduHaveFault = this.faultDiagnosisServiceImpl.CheckIfIduHaveFault(this.oduInformation, this.iduInformation, this.specialInformation);
                if (checkIfIduHaveFault.Count > 0)
                {
                    isSimpleDiagnosisAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfIduHaveFault", iduCount, checkIfIduHaveFault.Count > 0, checkIfIduHaveFault.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.IDU);
                }
                // Reaching here means no cancellation occurred during the checks.
                return isSimpleDiagnosisAnomaly;
            }
            catch (Exception exception)
            {
                // Any failing check ends the whole run: the token is cancelled and true is
                // returned, so the caller adds nothing more and stops at its next TaskCancel.
                log.Error(exception);
                this.diagnsisTokenSource.Cancel();
                return true;
            }
        }

        /// <summary>
        /// Same pattern as Step1 for the four sensor checks: all run unless cancelled, each
        /// positive one adds an IDU card, and the result is true if any fired, on cancel, or on
        /// error.
        /// </summary>
        private bool CheckSensorAnomaly()
        {
            try
            {
                var isSensorAnomaly = false;

                var checkIfIduT1SensorExcption = this.faultDiagnosisServiceImpl.CheckIfIduT1SensorExcption(this.iduInformation, this.specialInformation);
                if (checkIfIduT1SensorExcption.Count > 0)
                {
                    isSensorAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfIduT1SensorExcption", iduCount, checkIfIduT1SensorExcption.Count > 0, checkIfIduT1SensorExcption.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.IDU);
                }
                if (TaskCancel()) return true;

                var checkIfIduT2aSensorExcption = this.faultDiagnosisServiceImpl.CheckIfIduT2aSensorExcption(this.oduInformation, this.iduInformation, this.specialInformation);
                if (checkIfIduT2aSensorExcption.Count > 0)
                {
                    isSensorAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfIduT2aSensorExcption", iduCount, checkIfIduT2aSensorExcption.Count > 0, checkIfIduT2aSensorExcption.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.IDU);
                }
                if (TaskCancel()) return true;

                var checkIfIduT2SensorExcption = this.faultDiagnosisServiceImpl.CheckIfIduT2SensorExcption(this.iduInformation, this.specialInformation);
                if (checkIfIduT2SensorExcption.Count > 0)
                {
                    isSensorAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfIduiduT2SensorExcption", iduCount, checkIfIduT2SensorExcption.Count > 0, checkIfIduT2SensorExcption.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.IDU);
                }
                if (TaskCancel()) return true;

                var checkIfIduT2bSensorExcption = this.faultDiagnosisServiceImpl.CheckIfIduT2bSensorExcption(this.iduInformation, this.specialInformation);
                if (checkIfIduT2bSensorExcption.Count > 0)
                {
                    isSensorAnomaly = true;
                    // 展示模块
                    AddListView("faultDiagnosis_checkIfIduT2bSensorExcption", iduCount,  checkIfIduT2bSensorExcption.Count > 0, checkIfIduT2bSensorExcption.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.IDU);
                }
                // False here lets DiagnosisCold_Run move on to the system checks.
                return isSensorAnomaly;
            }
            catch (Exception exception)
            {
                log.Error(exception);
                this.diagnsisTokenSource.Cancel();
                return true;
            }
        }

        /// <summary>
        /// Unlike the other stages, this one stops at the first positive result. The stop-valve
        /// check runs only when the pipelines are consistent, and each positive result returns true
        /// immediately after adding its card.
        /// </summary>
        private bool CheckSystemAnomaly()
        {
            try
            {
                // The pipeline result is added with device type SYS but still shows the
                // outdoor-unit count.
                var checkIfSystemPipelinesInconsistent = this.faultDiagnosisServiceImpl.CheckIfSystemPipelinesInconsistent(this.oduInformation, this.iduInformation, this.specialInformation);
                if (checkIfSystemPipelinesInconsistent.AlarmStatus.ToBool())
                {
                    AddListView("faultDiagnosis_checkIfSystemPipelinesInconsistent", oduCount, checkIfSystemPipelinesInconsistent.AlarmStatus.ToBool(), null, DeviceTypeEnum.SYS);
                    // Returning true keeps isSystemAnomaly true, so the T4 check and every later
                    // check are skipped.
                    return true;
                }
                if (TaskCancel()) return true;
                var checkIfOduStopValveNotOpen = this.faultDiagnosisServiceImpl.CheckIfOduStopValveNotOpen(this.oduInformation, this.iduInformation, this.specialInformation);
                if (checkIfOduStopValveNotOpen.AlarmStatus.ToBool())
                {
                    AddListView("faultDiagnosis_checkIfOduStopValveNotOpen", oduCount, checkIfOduStopValveNotOpen.AlarmStatus.ToBool(), null, DeviceTypeEnum.ODU);
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                log.Error(exception);
                this.diagnsisTokenSource.Cancel();
                return true;
            }
        }

        /// <summary>
        /// Runs three groups of complex-fault checks and returns true if any card was added, on
        /// cancel, or on error. Within the first two groups only the first positive result is
        /// reported. The EXV leak check always runs unless cancelled.
        /// </summary>
        private bool HandlerComplexDiagnosis()
        {
            try
            {
                var isStatement = false;

                // Selection suitability is checked only when no outdoor unit shows poor heat
                // dissipation, so at most one of these two cards appears.
                var checkIfOduPoorHeatDissipation = faultDiagnosisServiceImpl.CheckIfOduPoorHeatDissipation(oduInformation);
                if (checkIfOduPoorHeatDissipation.Count > 0)
                {
                    isStatement = true;
                    //根据条件添加诊断模块
                    AddListView("faultDiagnosis_checkIfOduPoorHeatDissipation", oduCount, checkIfOduPoorHeatDissipation.Count > 0, checkIfOduPoorHeatDissipation.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.ODU);
                }
                else
                {
                    if (TaskCancel()) return true;
                    var checkIfSystemSelectionIsInappropriate = faultDiagnosisServiceImpl.CheckIfSystemSelectionIsInappropriate(oduInformation, iduInformation, specialInformation);
                    if (checkIfSystemSelectionIsInappropriate.Count > 0)
                    {
                        isStatement = true;
                        //根据条件添加诊断模块
                        AddListView("faultDiagnosis_checkIfSystemSelectionIsInappropriate", oduCount, checkIfSystemSelectionIsInappropriate.Count > 0, checkIfSystemSelectionIsInappropriate.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.ODU);
                    }
                }

                if (TaskCancel()) return true;
                // Pressure loss is checked from the broadest case to the narrowest: all IDUs, then
                // some, then a single one. Only the first positive case is reported.
                var checkIfAllIduLossPressure = faultDiagnosisServiceImpl.CheckIfAllIduLossPressure(oduInformation, iduInformation, specialInformation);
                if (checkIfAllIduLossPressure.Count > 0)
                {
                    isStatement = true;
                    //根据条件添加诊断模块
                    AddListView("faultDiagnosis_checkIfAllIduLossPressure", oduCount, checkIfAllIduLossPressure.Count > 0, checkIfAllIduLossPressure.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.ODU);
                }
                else
                {
                    // The partial and single cases are reported per indoor unit, so they use the
                    // IDU count and type, while the all-IDU case uses the ODU count.
                    if (TaskCancel()) return true;
                    var checkIfPartIduLossPressure = faultDiagnosisServiceImpl.CheckIfPartIduLossPressure(oduInformation, iduInformation, specialInformation);
                    if (checkIfPartIduLossPressure.Count > 0)
                    {
                        isStatement = true;
                        //根据条件添加诊断模块
                        AddListView("faultDiagnosis_checkIfPartIduLossPressure", iduCount, checkIfPartIduLossPressure.Count > 0, checkIfPartIduLossPressure.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.IDU);
                    }
                    else
                    {
                        if (TaskCancel()) return true;
                        var checkIfSingleIduLossPressure = faultDiagnosisServiceImpl.CheckIfSingleIduLossPressure(oduInformation, iduInformation, specialInformation);
                        if (checkIfSingleIduLossPressure.Count > 0)
                        {
                            isStatement = true;
                            //根据条件添加诊断模块
                            AddListView("faultDiagnosis_checkIfSingleIduLossPressure", iduCount, checkIfSingleIduLossPressure.Count > 0, checkIfSingleIduLossPressure.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.IDU);
                        }
                    }
                }
                if (TaskCancel()) return true;

                // Not tied to the pressure-loss results; it runs even when one of those was
                // reported.
                var checkIfIduExvLeaks = faultDiagnosisServiceImpl.CheckIfIduExvLeaks(oduInformation, iduInformation, specialInformation);
                if (checkIfIduExvLeaks.Count > 0)
                {
                    isStatement = true;
                    //根据条件添加诊断模块
                    AddListView("faultDiagnosis_checkIfIduExvLeaks", iduCount, checkIfIduExvLeaks.Count > 0, checkIfIduExvLeaks.Select(s => s.DeviceAddress).ToList(), DeviceTypeEnum.IDU);
                }

                // True when at least one complex-fault card was added.
                return isStatement;
            }
            catch (Exception exception)
            {
                log.Error(exception);
                this.diagnsisTokenSource.Cancel();
                return true;
            }
        }

        /// <summary>
        /// Selects cold diagnosis and shows the start screen. It is the menu handler and also the
        /// way the cancel button resets the view.
        /// </summary>
        private void DiagnosisCold_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!diagnosisTaskFinish)
            {
                // A click is ignored only while a run is live, meaning the current token exists
                // and is not cancelled and the run has not finished, so the start screen never
                // covers a running diagnosis.
                if (this.diagnsisTokenSource != null && !this.diagnsisTokenSource.IsCancellationRequested) return;
            }
            // Highlights the cold-diagnosis menu entry with the RGB colour 0, 145, 215.
            this.menu_diagnosisCold.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 145, 215));
            this.text_functionTitle.Content = TryFindResource("faultDiagnosis_txt_diagnosisCold")?.ToString();
            this.grid_start.Visibility = Visibility.Visible;
            diagnosisType = DiagnosisType.Cold;
        }

        /// <summary>
        /// Leaves the form through the host's Close callback and does nothing if no callback was
        /// set.
        /// </summary>
        private void Back_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.Close?.Invoke();
        }
    }
}
