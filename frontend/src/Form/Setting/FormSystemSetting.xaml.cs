/*
 * Serial-port and system settings panel. On load it reads the stored serial settings for the
 * current protocol into the shared SystemInfo singleton. It then fills the port, parity, stop-bit,
 * language, unit and address lists and restores the saved single-unit address selections. The view
 * model is the data context and raises save hints, which the panel shows for about 800 ms.
 * port_ok_Click either runs baud-rate auto-negotiation while monitoring or validates the inputs
 * and calls the view model's port save command.
 */
using backend.dal.System;
using backend.model.System;
using frontend.Controll;
using helper;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using util;

namespace frontend.Form.Setting
{
    /// <summary>
    /// FormSystemSetting.xaml 的交互逻辑
    /// </summary>
    public partial class FormSystemSetting : UserControl
    {
        public Action Close;
        /// <summary>
        /// Static, so one list is shared by every instance of the panel.
        /// </summary>
        public static List< ComProtocol > protocol = new List< ComProtocol >();
        private static readonly ILog log = LogManager.GetLogger("FormSystemSetting");
        public Action RefreshControlAction;
        ViewModel.SystemSettingViewModel viewModel = new ViewModel.SystemSettingViewModel();
        string selectFields = string.Empty;

        public FormSystemSetting( )
        {
            InitializeComponent( );
            this.DataContext = viewModel;

            // Adds one ComProtocol per ProtocolVersionEnum value, named by the value's
            // description; ProId is left at its default of 0.
            protocol.AddRange( System.Enum.GetValues( typeof( ProtocolVersionEnum ) )
                .Cast< ProtocolVersionEnum >( )
                .Select( s => new ComProtocol { ProName = s.GetDescription( ) } ).ToList( ) );
           
            // A null or empty message falls back to the sysSet_save_hint resource. The hide runs
            // on a pool thread after an 800 ms wait, so it goes back through the Dispatcher to
            // touch the control.
            viewModel.SaveHintAction += async ( obj )=>  
            {
                save_hint.Visibility = Visibility.Visible;
                if (string.IsNullOrEmpty(obj))
                {
                    save_hint_text.Content = this.TryFindResource("sysSet_save_hint")?.ToString();
                }
                else
                {
                    save_hint_text.Content = obj;
                }
                await Task.Run(() =>
                {
                    Task.Delay(800).Wait();
                    this.Dispatcher.Invoke(() =>
                    {
                        save_hint.Visibility = Visibility.Collapsed;
                    });
                });
            };
            viewModel.RefreshControlAction += () => 
            {
              
            };
            back.MouseUp += Back_MouseUp;
            this.Loaded += FormSystemSetting_Loaded;
            functionEnable.SelectionChanged += FunctionEnable_SelectionChanged;
            text_oduAddress.SelectionChanged += Text_oduAddress_SelectionChanged;
            text_iduAddress.SelectionChanged += Text_iduAddress_SelectionChanged;
            c_box.Click += C_box_Click;
            datagrid_unit.CellEditEnding += DataGrid_CellEditEnding;
        }

        /// <summary>
        /// Checked: only the system address stays editable and the outdoor address is cleared.
        /// Unchecked: both are editable and both are cleared. LoadInitData also calls this with
        /// null arguments, so it must not read sender or e.
        /// </summary>
        private void C_box_Click(object sender, RoutedEventArgs e)
        {
            if (c_box.IsChecked.ToBool())
            {
                text_sysAddress.IsEnabled = true;
                text_oduAddress.IsEnabled = false;
                text_oduAddress.SelectedIndex = -1;
            }
            else
            {
                text_sysAddress.IsEnabled = true;
                text_oduAddress.IsEnabled = true;
                text_sysAddress.SelectedIndex = -1;
                text_oduAddress.SelectedIndex = -1;
            }
        }

        private void Text_iduAddress_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            text_oduAddress.SelectedIndex = -1;
        }

        private void Text_oduAddress_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            text_iduAddress.SelectedIndex = -1;
        }

        /// <summary>
        /// Index 1 enables the address pickers and the check box. Any other index disables and
        /// clears them and unchecks the box.
        /// </summary>
        private void FunctionEnable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (functionEnable.SelectedIndex == 1)
            {
                text_sysAddress.IsEnabled = true;
                text_oduAddress.IsEnabled = true;
                text_iduAddress.IsEnabled = true;
                c_box.IsEnabled = true;
            }
            else
            {
                text_sysAddress.IsEnabled = false;
                text_oduAddress.IsEnabled = false;
                text_iduAddress.IsEnabled = false;
                c_box.IsEnabled = false;
                text_sysAddress.SelectedIndex = -1;
                text_oduAddress.SelectedIndex = -1;
                text_iduAddress.SelectedIndex = -1;
                c_box.IsChecked = false;
            }
        }

        private void FormSystemSetting_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel.RefreshData();
            // The current protocol's row, where the save writes, holds the stored serial settings;
            // its parity, stop bits and register and coil widths overwrite the in-memory values
            // before the controls are filled.
            var serialPortInfo= SerialPortInfoDAL.Instance.GetSingleData(SQLiteHelper.ConfigDb, new { SystemInfo.Instance.ProtocolVersion }.ToJson());
            SystemInfo.Instance.Parity = serialPortInfo.Parity; 
            SystemInfo.Instance.StopBits = serialPortInfo.StopBits; 
            SystemInfo.Instance.RegisterAddressBit = serialPortInfo.RegisterNum; 
            SystemInfo.Instance.CoilAddressBit = serialPortInfo.CoilNum;
            // Under V4 the indoor address label, its picker and the check box are hidden; every
            // other protocol shows them.
            if (SystemInfo.Instance.ProtocolVersion ==  ProtocolVersionEnum.V4)
            {
                lab_idu.Visibility = Visibility.Collapsed;
                text_iduAddress.Visibility = Visibility.Collapsed;
                c_box.Visibility = Visibility.Collapsed;
            }
            else
            {
                lab_idu.Visibility = Visibility.Visible;
                text_iduAddress.Visibility = Visibility.Visible;
                c_box.Visibility = Visibility.Visible;
            }
            List<string> comports = new List<string>();
            // "Auto" is always the first port entry, ahead of the names reported by
            // SerialPort.GetPortNames.
            comports.Add("Auto");
            comports.AddRange(SerialPort.GetPortNames());
            // Loaded runs on the UI thread, so Invoke runs this block synchronously and the list
            // is filled before the stored port is selected below.
            this.Dispatcher.Invoke(new Action(() =>
            {
                combobox_portName.ClearItems();
                foreach (var item in comports)
                {
                        combobox_portName.AddItem = item;
                }
             
            }));
            // An empty stored port name leaves the port list with no selection.
            if (!string.IsNullOrEmpty(SystemInfo.Instance.PortName))
            {
                combobox_portName.SetSelectIndex = SystemInfo.Instance.PortName;
            }
          
            this.Dispatcher.Invoke(new Action(() =>
            {
                combobox_parity.ClearItems();
                // Items are the enum member names, so the stored Parity's ToString below matches
                // one of them; stop bits use the same scheme.
                foreach (var item in Enum.GetValues(typeof(Parity)))
                {
                    combobox_parity.AddItem = item.ToString();
                }
            }));
            combobox_parity.SetSelectIndex = SystemInfo.Instance.Parity.ToString();
            this.Dispatcher.Invoke(new Action(() =>
            {
                combobox_stopBits.ClearItems();
                foreach (var item in Enum.GetValues(typeof(StopBits)))
                {
                    
                    combobox_stopBits.AddItem = item.ToString();
                }
            }));
            combobox_stopBits.SetSelectIndex = SystemInfo.Instance.StopBits.ToString();
          
            text_register.Text = SystemInfo.Instance.RegisterAddressBit.ToString();
            text_coil.Text = SystemInfo.Instance.CoilAddressBit.ToString();
            text_baudrate.Text = SystemInfo.Instance.BaudRate.ToString();
            //language
            string[] languageTitle = new string[]
            {
            "简体中文","繁體中文","English","بالعربية","Español","Türk dili",
            "ჯორჯია","Português","한국어","Русский язык","Italiano",
            "Język polski","Français","Deutsch"
            };
            combobox_language.ClearItems();
            foreach (var item in languageTitle)
            {
                combobox_language.AddItem = item;
            }
            // The stored Language value is used as a zero-based index into the fixed list above,
            // so the list order must follow those values; for example, 2 selects the third entry,
            // English.
            combobox_language.SelectedIndex = Convert.ToInt32(SystemInfo.Instance.Language);
    
            //unit
            languageTitle = new string[]
            {
            this.TryFindResource("unit_txt_metric").ToString(),this.TryFindResource("unit_txt_imperial").ToString()
            };
            combobox_unit.ClearItems();
            foreach (var item in languageTitle)
            {
                combobox_unit.AddItem = item;
            }
            combobox_unit.SelectedIndex = Convert.ToInt32(SystemInfo.Instance.Unit);

            text_time.Text = (SystemInfo.Instance.Frequency / 1000).ToString();
            text_sysAddress.ClearItems();
            text_oduAddress.ClearItems();
            text_iduAddress.ClearItems();
            // System addresses 0 to 7, so each index equals its address.
            for (int i = 0; i < 8; i++)
            {
                text_sysAddress.AddItem = i.ToString();
            }
            // Index 0 is ALL and index n is address n-1, so outdoor addresses 0 to 3 sit at
            // indexes 1 to 4; the saved Single_OduAddress is applied as an index in this shifted
            // form.
            for (int i = 0; i <= 4; i++)
            {
                if (i == 0) text_oduAddress.AddItem = "ALL";
                else
                    text_oduAddress.AddItem = (i - 1).ToString();
            }

            // Same layout for indoor units: index 0 is ALL and indexes 1 to 64 are addresses 0 to
            // 63, so address 10 is index 11.
            for (int i = 0; i <= 64; i++)
            {
                if (i==0) text_iduAddress.AddItem = "ALL";
                else
                    text_iduAddress.AddItem = (i - 1).ToString();
            }

            // Register and coil widths can be edited only under Modbus.
            if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.Modbus)
            {
                text_register.IsEnabled = true;
                text_coil.IsEnabled= true;
            }
            else 
            { 
                text_register.IsEnabled = false;
                text_coil.IsEnabled= false;
            }

            // Runs last because it restores selections by index, which needs the address lists
            // filled first.
            LoadInitData();
        }
        /// <summary>
        /// Restores the saved single-unit addressing when the function is enabled. C_box_Click runs
        /// first, with the check box still in its prior state, to set enabling and clear the
        /// pickers. The saved indexes and check state are applied afterwards. Any exception, such
        /// as an unconvertible Single_FunctionEnable, is logged and the remaining values are left
        /// unapplied.
        /// </summary>
        private void LoadInitData()
        {
            try
            {
                functionEnable.SelectedIndex = Convert.ToInt32(SystemInfo.Instance.Single_FunctionEnable);
                if (functionEnable.SelectedIndex == 1)
                {
                    C_box_Click(null, null);
                    text_sysAddress.SelectedIndex = SystemInfo.Instance.Single_SystemAddress;
                    text_oduAddress.SelectedIndex = SystemInfo.Instance.Single_OduAddress;
                    text_iduAddress.SelectedIndex = SystemInfo.Instance.Single_IduAddress;
                    c_box.IsChecked = SystemInfo.Instance.Single_AloneLinkIdu;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

        }

        private void Back_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Close?.Invoke( );
        }
        private void port_ok_Click( object sender, RoutedEventArgs e )
        {
            // While monitoring under any protocol but Modbus, the port cannot be reconfigured.
            // Only auto-negotiation is allowed, and this branch always returns without saving.
            if (handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus()&& SystemInfo.Instance.ProtocolVersion != ProtocolVersionEnum.Modbus)
            {
                // With text_protocol at 关闭 only a hint is shown.
                if (text_protocol.Text == "关闭")
                {
                    viewModel.SaveHintAction?.Invoke("监听中无法修改串口");

                }
                if (text_protocol.Text == "开启")
                {
                    // The typed baud rate goes to the negotiation handler as text.
                    var baudrateInput = AutoNegotiationBaudRate.Text;
                    log.Info("Start automatic negotiation of serial communication.");
                    var  autoNegotiationCom =  handler.AutoNegotiationCommunicationHandler.Instance;
                    var autoNegotiationResult= autoNegotiationCom.StartAutoNegotiationCommunication(baudrateInput);
                    // Captured before any change, so both messages can quote the previous baud
                    // rate.
                    var currentSerialPortInfo = viewModel.SerialPortInfo;
                    if (autoNegotiationResult.IsNegotiationSuccess)
                    {
                        // On success only the baud rate is kept: the view model gets a new entity
                        // that carries just BaudRate, and SystemInfo is updated to match.
                        var tmpSerialPortInfo = new SerialPortInfoEntity() { BaudRate = autoNegotiationResult.BaudRate};
                        viewModel.SerialPortInfo = tmpSerialPortInfo;
                        SystemInfo.Instance.BaudRate = autoNegotiationResult.BaudRate;
                        MsgBox.ShowMessage($"完成串口通讯自动协商后,波特率从{currentSerialPortInfo.BaudRate}切换到{tmpSerialPortInfo.BaudRate}！");
                    }
                    else
                    {
                        MsgBox.ShowMessage($"完成串口通讯自动协商后,串口通讯参数维持{currentSerialPortInfo.BaudRate}不变！");
                    }
                }
                return;   
            }
            else if (!handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus()&& text_protocol.Text == "开启")
            {
                MsgBox.ShowMessage("请先开始监听，才能开启串口通讯自动协商！");
                return;
            }
            // An empty port name is reported first, then a blank register or coil width. Only when
            // both checks pass does the view model's save command run, with a null parameter.
            if (string.IsNullOrEmpty( combobox_portName.GetDisplayVaule ))
            {
                viewModel.SaveHintAction?.Invoke(this.TryFindResource("port_msg_hint")?.ToString( ));
            }
            else if (text_register.Text.Trim().Length == 0 || text_coil.Text.Trim().Length == 0)
            {
                viewModel.SaveHintAction?.Invoke("数据不可为空");
            }
            else
                viewModel.CommandPortSave.Execute( null );
        }

        /// <summary>
        /// Marks the edited row as modified so a later save can tell changed rows apart; an edit
        /// that ends with no current column leaves the state alone. The cast requires the grid's
        /// items to be UnitEntity.
        /// </summary>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            var grid = (DataGrid)sender;
            if (grid.CurrentColumn != null)
            {
                UnitEntity rowSelectedItem = (UnitEntity)grid.CurrentItem;
                rowSelectedItem.ModifyState = model.EditStatusEnum.Modify;
            }
        }
    }
    /// <summary>
    /// Item type of the static protocol list: a display name taken from the protocol enum
    /// description, and an id that the panel's constructor does not set.
    /// </summary>
    public class ComProtocol
    {
        public int ProId
        {
            get; set;
        }

        public string ProName
        {
            get; set;
        }
    }
}
