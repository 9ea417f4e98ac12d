/*
 * A WPF view model for a settings page. RefreshData loads the system settings, the two protocol
 * command lists and the unit list from DAL singletons into bindable properties. The constructor
 * routes each wired DelegateCommands to a handler. Most handlers copy the edited value into the
 * shared SystemInfo.Instance singleton and persist it through a DAL. They then call SaveHintAction
 * with an empty string, or with a message when input is rejected. Every handler catches its own
 * exceptions and only logs them, so a failed save leaves no trace in the UI. RefreshData also
 * starts one endless background loop that copies live send and receive data into
 * VarProtocolCommands once a second while monitoring is on.
 */
using System;
using backend.dal.System;
using backend.model;
using backend.model.System;
using backend.ViewModel;
using diagnosis_analysis.model;
using frontend.Controll;
using handler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using dal;
using helper;
using log4net;
using model;
using util;

namespace frontend.Form.Setting.ViewModel
{
    /// <summary>
    /// Holds page state in the private fields behind each property. The handlers also read those
    /// fields directly, for example serialPortInfo and monitorSetInfo, so the bound objects must be
    /// the same instances the handlers see.
    /// </summary>
    public class SystemSettingViewModel : BaseViewModel
    {
        /// <summary>
        /// Logger used by every catch block in this class. No exception leaves a handler; each is
        /// written here instead.
        /// </summary>
        private static ILog log = LogManager.GetLogger("SystemSettingViewModel");
        #region 属性
        private SystemSettingEntity systemSettingEntity;
        public SystemSettingEntity SystemSettingEntity
        {
            get { return systemSettingEntity; }
            set { systemSettingEntity = value; OnPropertyChanged("SystemSettingEntity"); }
        }
        private ObservableCollection<SystemProtocolCommandEntity> systemProtocolCommands;
        public ObservableCollection<SystemProtocolCommandEntity> SystemProtocolCommands
        {
            get { return systemProtocolCommands; }
            set
            {
                systemProtocolCommands = value;
                OnPropertyChanged("SystemProtocolCommands");
            }
        }
        private ObservableCollection<IntermediateVariableProtocolCommandEntity> varProtocolCommands;
        public ObservableCollection<IntermediateVariableProtocolCommandEntity> VarProtocolCommands
        {
            get { return varProtocolCommands; }
            set
            {
                varProtocolCommands = value;
                OnPropertyChanged("VarProtocolCommands");
            }
        }

        private ObservableCollection<UnitEntity> unitModels = new ObservableCollection<UnitEntity>();
        public ObservableCollection<UnitEntity> UnitModels
        {
            get { return unitModels; }
            set
            {
                unitModels = value;
                OnPropertyChanged("UnitModels");
            }
        }

        /// <summary>
        /// Passed to UnitDAL.Save together with UnitModels when units are saved.
        /// </summary>
        private ObservableCollection<UnitEntity> unitModelsDel = new ObservableCollection<UnitEntity>();

        /// <summary>
        /// Created up front so the view can bind to it before RefreshData runs. RefreshData writes
        /// BaudRate into this same instance rather than replacing it, so no SerialPortInfo change
        /// notification is raised for that update.
        /// </summary>
        private SerialPortInfoEntity serialPortInfo = new SerialPortInfoEntity();
        public SerialPortInfoEntity SerialPortInfo
        {
            get { return serialPortInfo; }
            set
            {
                serialPortInfo = value;
                OnPropertyChanged("SerialPortInfo");
            }
        }

        /// <summary>
        /// Starts with FunctionEnable 0 and all three addresses at -1, the "off / nothing chosen"
        /// values that MonitorSetSave checks for.
        /// </summary>
        private MonitorSetInfo monitorSetInfo = new MonitorSetInfo();
        public MonitorSetInfo MonitorSetInfo
        {
            get { return monitorSetInfo; }
            set
            {
                monitorSetInfo = value;
                OnPropertyChanged("MonitorSetInfo");
            }
        }

        public DelegateCommands CommandCheck { get; set; } = new DelegateCommands();
        public DelegateCommands CommandVarCheck { get; set; } = new DelegateCommands();
        public DelegateCommands CommandSetPollingCycles { get; set; } = new DelegateCommands();
        public DelegateCommands CommandSetPollingCycleTime { get; set; } = new DelegateCommands();
        public DelegateCommands CommandSetSerialTimeOut { get; set; } = new DelegateCommands();
        public DelegateCommands CommandSetCollectAllCommandIntervals { get; set; } = new DelegateCommands();
        public DelegateCommands CommandPortSave { get; set; } = new DelegateCommands();
        public DelegateCommands CommandLanguageSave { get; set; } = new DelegateCommands();
        public DelegateCommands CommandUnitSave { get; set; } = new DelegateCommands();
        public DelegateCommands CommandDataRefreshSave { get; set; } = new DelegateCommands();
        public DelegateCommands CommandMonitorSetSave { get; set; } = new DelegateCommands();
        public DelegateCommands CommandComBindingSave { get; set; } = new DelegateCommands();
        public DelegateCommands CommandReportToCloud { get; set; } = new DelegateCommands();
        public DelegateCommands CommandUnitsAdd { get; set; } = new DelegateCommands();
        public DelegateCommands CommandUnitsDel { get; set; } = new DelegateCommands();
        public DelegateCommands CommandUnitsSave { get; set; } = new DelegateCommands();

        public DelegateCommands CommandPortRtuSave { get; set; } = new DelegateCommands();
        #endregion

        /// <summary>
        /// Kept so that repeated RefreshData calls do not start a second polling loop while the
        /// first one is still running.
        /// </summary>
        private Task RefreshDataTask;

        /// <summary>
        /// Set by the view. It receives "" after a successful save, or a short message text when an
        /// action is refused (no row selected, or monitoring active).
        /// </summary>
        public Action<string> SaveHintAction;
        /// <summary>
        /// Called only by PortSaveCommand, after the serial port settings and the Modbus point
        /// caches have changed.
        /// </summary>
        public Action RefreshControlAction;

        /// <summary>
        /// Binds each command to its handler. Every handler takes the command parameter as an
        /// object and casts or converts it itself.
        /// </summary>
        public SystemSettingViewModel()
        {
            CommandCheck.ExecuteparameterCommand = new Action<object>(CheckCommand);
            CommandPortSave.ExecuteparameterCommand = new Action<object>(PortSaveCommand);
            CommandLanguageSave.ExecuteparameterCommand = new Action<object>(LanguageSave);
            CommandUnitSave.ExecuteparameterCommand = new Action<object>(UnitSave);
            CommandDataRefreshSave.ExecuteparameterCommand = new Action<object>(DataRefreshSave);
            CommandMonitorSetSave.ExecuteparameterCommand = new Action<object>(MonitorSetSave);
            CommandVarCheck.ExecuteparameterCommand = new Action<object>(VarCheckCommand);
            CommandSetPollingCycles.ExecuteparameterCommand = new Action<object>(SetPollingCycles);
            CommandSetPollingCycleTime.ExecuteparameterCommand = new Action<object>(SetPollingCycleTime);
            CommandSetSerialTimeOut.ExecuteparameterCommand = new Action<object>(SetSerialTimeOut);
            CommandSetCollectAllCommandIntervals.ExecuteparameterCommand = new Action<object>(SetCollectAllCommandIntervals);
            CommandUnitsAdd.ExecuteparameterCommand = new Action<object>(UnitsAdd);
            CommandUnitsDel.ExecuteparameterCommand = new Action<object>(UnitsDel);
            CommandUnitsSave.ExecuteparameterCommand = new Action<object>(UnitsSave);
            CommandPortRtuSave.ExecuteparameterCommand = new Action<object>(PortRtuSaveCommand);
        }

        /// <summary>
        /// 增加单位数据
        /// </summary>
        /// <param name="obj"></param>
        void UnitsAdd(object obj)
        {
            try
            {
                // The new row is flagged EditStatusEnum.Add and exists only in the bound
                // collection until UnitsSave writes it.
                UnitModels.Add(new UnitEntity() { ModifyState = EditStatusEnum.Add });
            }
            catch (Exception ex) { log.Error(ex); }
        }

        void UnitsDel(object obj)
        {
            try
            {
                // With no selected row passed as the parameter, the user gets a hint and nothing
                // is removed.
                if (obj.IsEmpty())
                {
                    SaveHintAction?.Invoke("未选择任何行");
                    return;
                }

                // Declining the confirmation dialog leaves both the list and the database
                // untouched.
                bool b =MsgBox.ShowYesAndNo("是否确定删除？");
                if (!b)
                {
                    return;
                }

                // Unlike adding, deleting is not deferred to UnitsSave. The row is removed from
                // the bound list and deleted in the database at once. The tag from the historical
                // data service selects Db when true and ConfigDb when false, the same choice
                // RefreshData and UnitsSave make.
                UnitEntity u = (UnitEntity)obj;
                bool tag = HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag();
                UnitModels.Remove(u);
                UnitDAL.Instance.Delete(u, tag ? helper.SQLiteHelper.Db : helper.SQLiteHelper.ConfigDb);
            }
            catch (Exception ex) { log.Error(ex); }
        }

        /// <summary>
        /// 保存单位数据
        /// </summary>
        /// <param name="obj"></param>
        void UnitsSave(object obj)
        {
            try
            {
                // An empty list saves nothing and shows no hint.
                if (UnitModels.Count <= 0)
                {
                    return;
                }

                // Finds every UnitStr that occurs more than once. For example, units "kg", "m",
                // "kg" give a "kg" group of 2, so uList holds both "kg" rows, the message names
                // "kg", and nothing is saved. GroupBy accepts null keys, so two rows with a null
                // UnitStr also count as duplicates.
                List<UnitEntity> uList = UnitModels.GroupBy(p => p.UnitStr).Where(g => g.Count() > 1).SelectMany(g => g).ToList();
                if (uList.Count > 0)
                {
                    MsgBox.ShowMessage($"已有相同的单位 <{uList.First().UnitStr}>");
                    return;
                }

                bool tag = HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag();
                // After saving, RefreshData reloads everything from the database. This replaces
                // UnitModels, so new rows come back in their stored form. It also re-reads the
                // settings and command lists.
                UnitDAL.Instance.Save(UnitModels, unitModelsDel, tag ? helper.SQLiteHelper.Db : helper.SQLiteHelper.ConfigDb);
                RefreshData();
                SaveHintAction?.Invoke("");
            }
            catch (Exception ex) { log.Error(ex); }
        }
        /// <summary>
        /// Applies the polling cycle count to the runtime singleton first and then stores it.
        /// Convert.ToInt32 turns a bound string such as "5" into 5. A null parameter becomes 0.
        /// Non-numeric text throws FormatException, which is logged, so SystemInfo is unchanged and
        /// no hint is shown.
        /// </summary>
        void SetPollingCycles(object obj)
        {
            try
            {
                SystemInfo.Instance.PollingCycles = Convert.ToInt32(obj);
                SystemSetting_DAL.Instance.SetPollingCycles(Convert.ToInt32(obj));
                SaveHintAction?.Invoke("");
            }
            catch (Exception ex) { log.Error(ex); }
        }
        /// <summary>
        /// Same pattern as SetPollingCycles, for the polling cycle time: update SystemInfo, store
        /// the value, and signal success only if neither step threw.
        /// </summary>
        void SetPollingCycleTime(object obj)
        {
            try
            {
                SystemInfo.Instance.PollingCycleTime = Convert.ToInt32(obj);
                SystemSetting_DAL.Instance.SetPollingCycleTime(Convert.ToInt32(obj));
                SaveHintAction?.Invoke("");
            }
            catch (Exception ex) { log.Error(ex); }
        }
        /// <summary>
        /// Same pattern, for the poll timeout. A null parameter converts to 0, and that is written
        /// to both SystemInfo.PollTimeOut and the database.
        /// </summary>
        void SetSerialTimeOut(object obj)
        {
            try
            {
                SystemInfo.Instance.PollTimeOut = Convert.ToInt32(obj);
                SystemSetting_DAL.Instance.SetSerialTimeOut(Convert.ToInt32(obj));
                SaveHintAction?.Invoke("");
            }
            catch (Exception ex) { log.Error(ex); }
        }
        /// <summary>
        /// Same pattern, for the interval between commands when all variable commands are
        /// collected.
        /// </summary>
        void SetCollectAllCommandIntervals(object obj)
        {
            try
            {
                SystemInfo.Instance.PollAllVarCommandIntervals = Convert.ToInt32(obj);
                SystemSetting_DAL.Instance.SetCollectAllCommandIntervals(Convert.ToInt32(obj));
                SaveHintAction?.Invoke("");
            }
            catch (Exception ex) { log.Error(ex); }
        }


        /// <summary>
        /// 刷新数据
        /// </summary>
        public void RefreshData()
        {
            try
            {
                // System settings always come from ConfigDb, whereas the unit list further down
                // uses whichever database the load-data tag selects.
                SystemSettingEntity = SystemSetting_DAL.Instance.GetSystemSettingInfo(helper.SQLiteHelper.ConfigDb);
                // Both command lists are rebuilt as new collections. The background loop reads the
                // VarProtocolCommands property on every pass, so it follows the replacement.
                SystemProtocolCommands = new ObservableCollection<SystemProtocolCommandEntity>(SystemProtocolCommandDAL.Instance.QuerySystemSettingInfo());
                VarProtocolCommands = new ObservableCollection<IntermediateVariableProtocolCommandEntity>(IntermediateVariableProtocolCommandDAL.Instance.QuerySystemSettingInfo());
                // The baud rate shown on the page is taken from the runtime SystemInfo, not from
                // the database record.
                serialPortInfo.BaudRate = SystemInfo.Instance.BaudRate;
                // The loop below never returns, so once started its task stays Running and later
                // calls skip creating another one.
                if (RefreshDataTask == null || RefreshDataTask.Status != TaskStatus.Running)
                {
                    RefreshDataTask = new Task(() =>
                    {
                        // Runs for the lifetime of the process. An exception in one pass is logged
                        // and the next pass starts after the next one-second sleep.
                        while (true)
                        {
                            try
                            {
                                Thread.Sleep(1000);
                                // While monitoring is off, nothing is copied and the loop just
                                // waits another second.
                                if(!MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus())
                                {
                                    continue;
                                }

                                // Each incoming entry is matched to a row by its Command value.
                                // Only the first matching row receives the new Receive and Send
                                // values. Entries with no matching row are ignored.
                                List< IntermediateVariableProtocolCommandEntity >varModels = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIntermediateVariableCommandTransceiverData();
                                if(varModels!= null && varModels.Count> 0)
                                {
                                    foreach (IntermediateVariableProtocolCommandEntity model in varModels)
                                    {
                                        foreach (IntermediateVariableProtocolCommandEntity vm in VarProtocolCommands)
                                        {
                                            if (vm.Command.Equals(model.Command))
                                            {
                                                vm.Receive = model.Receive;
                                                vm.Send = model.Send;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex) { log.Error(ex); }
                        }
                    });
                    RefreshDataTask.Start();
                }

                bool tag = HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag();
                // Loads the unit list from Db or ConfigDb according to the load-data tag. This
                // replaces UnitModels and drops any unsaved in-memory additions.
                UnitModels = new ObservableCollection<UnitEntity>(UnitDAL.Instance.QueryData(tag ? helper.SQLiteHelper.Db : helper.SQLiteHelper.ConfigDb));
            }
            catch (Exception ex) { log.Error(ex); }
        }
        /// <summary>
        /// 保存命令选中状态
        /// </summary>
        /// <param name="parameter"></param>
        private void CheckCommand(object parameter)
        {
            try
            {
                // The parameter must be the row whose check state changed. Any other type throws
                // InvalidCastException and is logged. Only that one row is written to the
                // database, but the whole current list is handed to the monitor service.
                SystemProtocolCommandEntity model = (SystemProtocolCommandEntity)parameter;
                SystemProtocolCommandDAL.Instance.UpdateCommand(model);
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetSystemProtocolCommand(systemProtocolCommands.ToList());
                SaveHintAction?.Invoke("");
            }
            catch (Exception ex) { log.Error(ex); }
        }

        /// <summary>
        /// 保存轮询命令选中状态
        /// </summary>
        /// <param name="parameter"></param>
        private void VarCheckCommand(object parameter)
        {
            try
            {
                // Same as CheckCommand for the intermediate-variable list. The full list goes to
                // IntermediateVariableHandler instead of the monitor service.
                IntermediateVariableProtocolCommandEntity model = (IntermediateVariableProtocolCommandEntity)parameter;
                IntermediateVariableProtocolCommandDAL.Instance.UpdateCommand(model);
                IntermediateVariableHandler.Instance.SetSystemProtocolCommand(varProtocolCommands.ToList());
                SaveHintAction?.Invoke("");
            }
            catch (Exception ex) { log.Error(ex); }
        }

        /// <summary>
        /// 保存串口设置
        /// </summary>
        /// <param name="parameter"></param>
        private void PortSaveCommand(object parameter)
        {
            try
            {
                // Snapshot passed to SerialPortInfoDAL.Updata. MonitorPortName is copied into
                // SystemInfo below but is not part of this snapshot.
                SerialPortInfoEntity port = new SerialPortInfoEntity()
                {
                    PortName = serialPortInfo.PortName,
                    BaudRate = serialPortInfo.BaudRate,
                    Parity = serialPortInfo.Parity,
                    StopBits = serialPortInfo.StopBits,
                    RegisterNum = serialPortInfo.RegisterNum,
                    CoilNum = serialPortInfo.CoilNum
                };
                
                SystemInfo.Instance.BaudRate = serialPortInfo.BaudRate;
                SystemInfo.Instance.PortName = serialPortInfo.PortName;
                SystemInfo.Instance.Parity = serialPortInfo.Parity;
                SystemInfo.Instance.StopBits = serialPortInfo.StopBits;
                SystemInfo.Instance.MonitorPortName = serialPortInfo.MonitorPortName;
                SystemInfo.Instance.RegisterAddressBit = serialPortInfo.RegisterNum;
                SystemInfo.Instance.CoilAddressBit = serialPortInfo.CoilNum;
                // The address-bit arguments come from systemSettingEntity, which RefreshData
                // loads. If RefreshData has not run, that field is null, the call throws, and
                // Updata and the cache clearing below are skipped, although SystemInfo has already
                // been changed.
                SystemSetting_DAL.Instance.SetSerialPortName(serialPortInfo.PortName, 
                    serialPortInfo.Parity, serialPortInfo.StopBits, 
                    systemSettingEntity.RegisterAddressBit, 
                    systemSettingEntity.CoilAddressBit);
                SerialPortInfoDAL.Instance.Updata(port);
                // Both the RTU and TCP device point caches are emptied so that no points gathered
                // under the old port settings stay in use.
                helper.ModbusHelper.Instance.ModbusRtuDevicePoints.Clear();
                helper.ModbusHelper.Instance.ModbusTcpDevicePoints.Clear();
                RefreshControlAction?.Invoke();
                SaveHintAction?.Invoke("");
            }
            catch (Exception ex) { log.Error(ex); }
        }


        /// <summary>
        /// Saves only the RTU port name and baud rate, and refuses while monitoring is running.
        /// </summary>
        private void PortRtuSaveCommand(object parameter)
        {
            try
            {
                if(MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus())
                {
                    SaveHintAction?.Invoke("监听中无法修改串口");
                    return;
                }
                SerialPortInfoEntity port = new SerialPortInfoEntity()
                {
                    PortName_Rtu = serialPortInfo.PortName_Rtu,
                    BaudRate_Rtu = serialPortInfo.BaudRate_Rtu,
                };

                // The runtime values are updated before the database write, so if
                // SetSerialPortName throws, SystemInfo keeps the new values while the stored ones
                // stay old.
                SystemInfo.Instance.PortName_RTU = serialPortInfo.PortName_Rtu;
                SystemInfo.Instance.BaudRate_RTU = serialPortInfo.BaudRate_Rtu;
                SystemSetting_DAL.Instance.SetSerialPortName(serialPortInfo.PortName_Rtu, serialPortInfo.BaudRate_Rtu);
                // Only the RTU point cache is cleared here; the TCP cache is left as it is.
                helper.ModbusHelper.Instance.ModbusRtuDevicePoints.Clear();
                SaveHintAction?.Invoke("");
            }
            catch (Exception ex) { log.Error(ex); }
        }

        /// <summary>
        /// 保存语系
        /// </summary>
        /// <param name="parameter"></param>
        private void LanguageSave(object parameter)
        {
            try
            {
                // SelectedIndex is cast straight to LanguageEnum, so the combo box items must be
                // in the enum's value order. An index of -1 (nothing selected) changes nothing.
                ComBoxEx comBox = (ComBoxEx)parameter;
                if (comBox.SelectedIndex < 0)
                {
                    return;
                }

                SystemInfo.Instance.Language = (LanguageEnum)comBox.SelectedIndex;
                // Language resources are switched in the running UI before the choice is stored.
                SystemCommon.SetLanguageResources(SystemInfo.Instance.Language);
                if (SystemSetting_DAL.Instance.SetLanguage(SystemInfo.Instance.Language))
                {
                }

                SaveHintAction?.Invoke("");
            }
            catch (Exception ex) { log.Error(ex); }
        }

        /// <summary>
        /// 保存单位
        /// </summary>
        /// <param name="parameter"></param>
        private void UnitSave(object parameter)
        {
            try
            {
                // As with language, the combo box item order must match UnitEnum, and no selection
                // (-1) is ignored.
                ComBoxEx comBox = (ComBoxEx)parameter;
                if (comBox.SelectedIndex < 0)
                {
                    return;
                }

                SystemInfo.Instance.Unit = (UnitEnum)comBox.SelectedIndex;
                if (SystemSetting_DAL.Instance.SetUnit(SystemInfo.Instance.Unit))
                {
                }

                SaveHintAction?.Invoke("");
            }
            catch (Exception ex) { log.Error(ex); }
        }

        /// <summary>
        /// 保存界面刷新时间
        /// </summary>
        /// <param name="parameter"></param>
        private void DataRefreshSave(object parameter)
        {
            try
            {
                // The parameter is the TextBox itself. Blank or whitespace-only text shows a
                // localized hint and saves nothing.
                TextBox tb = (TextBox)parameter;
                if (tb.Text.Trim().Length == 0)
                {
                    MsgBox.ShowInformation(Application.Current.TryFindResource("parSetting_msg_hint")?.ToString());
                    return;
                }

                // The text is read as milliseconds, and the stored value is divided by 1000 using
                // integer division. "2500" gives Frequency 2500 and stores 2; "500" stores 0.
                // Non-numeric text throws and is logged before anything changes.
                SystemInfo.Instance.Frequency = Convert.ToInt32(tb.Text);
                SystemSetting_DAL.Instance.SetDataRefreshTime(SystemInfo.Instance.Frequency / 1000);
                SaveHintAction?.Invoke("");
            }
            catch (Exception ex) { log.Error(ex); }
        }

        /// <summary>
        /// 监视模式
        /// </summary>
        /// <param name="parameter"></param>
        private void MonitorSetSave(object parameter)
        {
            try
            {
                // 0 means disabled, and any other value is treated as enabled. Disabling resets
                // the single-device addresses to -1 and both flags to false. All changes here stay
                // in SystemInfo only; no DAL call persists them.
                if (monitorSetInfo.FunctionEnable == 0)
                {
                    SystemInfo.Instance.Single_FunctionEnable = false;
                    SystemInfo.Instance.Single_SystemAddress = -1;
                    SystemInfo.Instance.Single_OduAddress = -1;
                    SystemInfo.Instance.Single_IduAddress = -1;
                    SystemInfo.Instance.Single_AloneLinkIdu = false;
                }
                else
                {
                    // -1 means "not selected". A system address is required, and at least one of
                    // the ODU and IDU addresses must be set. For example, Sys 1, ODU -1, IDU 3 is
                    // accepted, while Sys 1 with both at -1 is refused.
                    if (monitorSetInfo.SysAddress == -1)
                    {
                        MsgBox.ShowWarning(Application.Current.TryFindResource("monitorSet_msg_hint1")?.ToString());
                        return;
                    }

                    if (monitorSetInfo.OduAddress == -1 && monitorSetInfo.IduAddress == -1)
                    {
                        MsgBox.ShowWarning(Application.Current.TryFindResource("monitorSet_msg_hint2")?.ToString());
                        return;
                    }

                    SystemInfo.Instance.Single_FunctionEnable = true;
                    SystemInfo.Instance.Single_SystemAddress = monitorSetInfo.SysAddress;
                    SystemInfo.Instance.Single_OduAddress = monitorSetInfo.OduAddress;
                    SystemInfo.Instance.Single_IduAddress = monitorSetInfo.IduAddress;
                    SystemInfo.Instance.Single_AloneLinkIdu = monitorSetInfo.AloneLinkIdu;
                }

                SaveHintAction?.Invoke("");
            }
            catch (Exception ex) { log.Error(ex); }
        }
    }




    /// <summary>
    /// Bindable holder for the single-device monitor choices that MonitorSetSave reads. Each setter
    /// raises a change notification under its property's name.
    /// </summary>
    public class MonitorSetInfo : BaseViewModel
    {
        // 0关闭 1开启
        private int functionEnable;
        public int FunctionEnable
        {
            get { return functionEnable; }
            set
            {
                functionEnable = value;
                OnPropertyChanged("FunctionEnable");
            }
        }

        public int SysAddress
        {
            get { return sysAddress; }
            set
            {
                sysAddress = value;
                OnPropertyChanged("SysAddress");
            }
        }

        public int OduAddress
        {
            get { return oduAddress; }
            set
            {
                oduAddress = value;
                OnPropertyChanged("OduAddress");
            }
        }

        public int IduAddress
        {
            get { return iduAddress; }
            set
            {
                iduAddress = value;
                OnPropertyChanged("IduAddress");
            }
        }

        public bool AloneLinkIdu
        {
            get { return aloneLinkIdu; }
            set
            {
                aloneLinkIdu = value;
                OnPropertyChanged("AloneLinkIdu");
            }
        }

        /// <summary>
        /// The -1 defaults mean no address is chosen, which is the value MonitorSetSave tests for.
        /// </summary>
        private int sysAddress = -1;
        private int oduAddress = -1;
        private int iduAddress = -1;
        private bool aloneLinkIdu = false;
    }
    

}
