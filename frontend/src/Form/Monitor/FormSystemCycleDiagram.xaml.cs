/*
 * Shows a live refrigerant-cycle diagram for one outdoor unit (ODU), together with chosen indoor
 * units (IDUs) and MS units, refreshed from the monitor service. Loading fills the IDU, MS and ODU
 * pickers. Setting the ODU picker's index then builds one diagram control, places it in frame and
 * starts a polling task. The control is chosen by protocol version (V8 or V6) and by rule tables
 * over the unit's model data. That task wakes every second, reads system, ODU and MS rows plus the
 * cached IDU rows in iduData and iduData_ms, and copies their values onto whichever diagram field
 * is set. Picker changes clear diagram slots and rebuild the cached rows under lockIduBaseData;
 * unloading cancels the task's token, empties the frame and drops the cached rows.
 */
using frontend.Controll;
using frontend.Controll.SystemDiagram;
using model;
using static model.CommonEnum;
using model.enums.v6;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using util;
using System.Collections.ObjectModel;

namespace frontend.Form.Monitor
{
    /// <summary>
    /// FormSystemCycleDiagram.xaml 的交互逻辑
    /// </summary>
    public partial class FormSystemCycleDiagram : UserControl
    {
        /// <summary>
        /// Polling task that runs DataRefresh. Combox_selectOdu_SelectionChanged creates a new one
        /// only when this is null or not in the Running state. So changing the ODU while it polls
        /// reuses the same task, which picks up the new diagram through the shared control fields.
        /// </summary>
        private Task taskRefresh = null;
        /// <summary>
        /// Created afresh in each Loaded and cancelled in Unloaded. DataRefresh checks it at the
        /// top of every loop, and the polling task is built with its token, so Loaded must run
        /// before an ODU selection starts polling.
        /// </summary>
        private CancellationTokenSource tokenSource;
        /// <summary>
        /// 返回键委托
        /// </summary>
        public Action Close;
        /// <summary>
        /// Logger for exceptions caught in MsCancelSelect and in each DataRefresh pass.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger(nameof(FormSystemCycleDiagram));
        /// <summary>
        /// 系统图v8
        /// </summary>
        Controll.SystemDiagram.SystemDiagramBaseV8 control_SystemDiagramV8 = null;
        /// <summary>
        /// 系统图v6
        /// </summary>
        Controll.SystemDiagram.V6.SystemDiagramBaseV6 control_SystemDiagramV6 = null;
        /// <summary>
        /// Holds the ODU address parsed from the "ODU-n" text selected in combox_selectOdu.
        /// The ODU tables are filtered with odu='&lt;address&gt;'. -1 means nothing has been
        /// chosen yet.
        /// </summary>
        private int oduSelectAddress = -1;
        /// <summary>
        /// Address read from combox_selectMs. The value 1 is handled as the main MS, whose IDUs
        /// already sit in combox_selectIdu; any other value switches to the MS IDU picker. It stays
        /// -1 until a selection arrives.
        /// </summary>
        private int msSelectAddress = -1;
        /// <summary>
        /// Addresses of IDUs pre-checked in the pickers. Loaded clears it and refills it from the
        /// first limitLen IDUs, and the MS selection handler adds the first two IDUs of the chosen
        /// MS.
        /// </summary>
        private List<int> iduSelectAddressList = new List<int>();
        /// <summary>
        /// 单机室内机
        /// </summary>
        private List<model.OnLineIdu> onLineIdus = new List<model.OnLineIdu>();
        /// <summary>
        /// 是否存在ms
        /// </summary>
        private bool existMs = false;
        /// <summary>
        /// IDU基础数据锁
        /// </summary>
        private object lockIduBaseData = new object();
        /// <summary>
        /// Base-data rows for the IDUs checked in combox_selectIdu, with index i matching checked
        /// item i; an entry stays null when no row was found. LoadIduLoad rebuilds it under
        /// lockIduBaseData, the V6 branch of DataRefresh replaces it each pass, and DataRefresh
        /// maps it to diagram slots 1 to 4.
        /// </summary>
        private DataRow[] iduData = null;
        /// <summary>
        /// Rows for the IDUs checked in combox_selectIdu_ms, built by LoadIduLoad_Ms and shown in
        /// V8 slots 5 and 6. It is null when no MS other than address 1 is chosen.
        /// </summary>
        private DataRow[] iduData_ms = null;
        /// <summary>
        /// Base-data row of the MS picked in combox_selectMs when its address is not 1. DataRefresh
        /// uses it for the Ms_F_ properties and for the EXV openings of slots 5 and 6. It is null
        /// when no such MS is selected or no row matched.
        /// </summary>
        private DataRow msData = null;
        /// <summary>
        /// Wires the picker, image, back-button and lifecycle events. The pickers are filled in
        /// FormSystemCycleDiagram_Loaded, whose index assignments are what first raise the
        /// selection handlers.
        /// </summary>
        public FormSystemCycleDiagram()
        {
            InitializeComponent();
            back.MouseUp += Back_MouseUp;
            Loaded += FormSystemCycleDiagram_Loaded;
            Unloaded += FormSystemCycleDiagram_Unloaded;
            combox_selectOdu.SelectionChanged += Combox_selectOdu_SelectionChanged;
            // Clicking the image beside a picker just opens that picker's drop-down; the same
            // pattern is used for both IDU pickers below.
            selectOduImg.MouseLeftButtonDown += (s, e) =>
            {
                combox_selectOdu.IsDropDownOpen = true;
            };
            selectIduImg.MouseLeftButtonDown += (s, e) =>
            {
                combox_selectIdu.IsDropDownOpen = true;
            };
            // The custom SelectionChanged passes an int, and every diagram slot numbered above
            // that value is reset to -1 so IDUs dropped from the selection disappear. For example,
            // 1 keeps slot 1 and clears slots 2 to 4 on V8 (2 and 3 on V6); values above 3 clear
            // nothing.
            combox_selectIdu.SelectionChanged += (e) =>
            {
                // With no diagram (no ODU accepted yet, or after unload) there are no slots to
                // clear, and the cached rows are left as they are.
                if (control_SystemDiagramV8 == null && control_SystemDiagramV6 == null )
                {
                    return;
                }
                switch (e)
                {
                    case 0:
                        // IsEmpty on the V8 field decides which diagram is active. When it reports
                        // true the V6 control's three slots are reset, otherwise the V8 control's
                        // four.
                        if (control_SystemDiagramV8.IsEmpty())
                        {
                            control_SystemDiagramV6.Idu_Address_1 = -1;
                            control_SystemDiagramV6.Idu_Address_2 = -1;
                            control_SystemDiagramV6.Idu_Address_3 = -1;
                        }
                        else
                        {
                            control_SystemDiagramV8.Idu_Address_1 = -1;
                            control_SystemDiagramV8.Idu_Address_2 = -1;
                            control_SystemDiagramV8.Idu_Address_3 = -1;
                            control_SystemDiagramV8.Idu_Address_4 = -1;
                        }

                        break;
                    case 1:
                        if (control_SystemDiagramV8.IsEmpty())
                        {
                            control_SystemDiagramV6.Idu_Address_2 = -1;
                            control_SystemDiagramV6.Idu_Address_3 = -1;
                        }
                        else
                        {
                            control_SystemDiagramV8.Idu_Address_2 = -1;
                            control_SystemDiagramV8.Idu_Address_3 = -1;
                            control_SystemDiagramV8.Idu_Address_4 = -1;
                        }
                        break;
                    case 2:
                        if (control_SystemDiagramV8.IsEmpty())
                        {
                            control_SystemDiagramV6.Idu_Address_3 = -1;
                        }
                        else
                        {
                            control_SystemDiagramV8.Idu_Address_3 = -1;
                            control_SystemDiagramV8.Idu_Address_4 = -1;
                        }

                        break;
                    // V6 diagrams have only three IDU slots, so slot 4 is cleared on the V8
                    // control alone.
                    case 3:
                        if (!control_SystemDiagramV8.IsEmpty())
                        {
                            control_SystemDiagramV8.Idu_Address_4 = -1;
                        }
                        break;
                    default:
                        break;
                }
                // Merge flags are reset before the rows are reloaded, so the next DataRefresh pass
                // recomputes the slot layout from the new selection rather than from flags of IDUs
                // no longer chosen.
                control_SystemDiagramV8?.ResetMs_Merge();
                LoadIduLoad();
            };
            // Same pattern for the MS IDU picker, which feeds V8 slots 5 and 6: 0 clears both, 1
            // clears slot 6, and larger values clear nothing. V6 diagrams have no such slots.
            combox_selectIdu_ms.SelectionChanged += e =>
            {
                if (control_SystemDiagramV8 == null && control_SystemDiagramV6 == null)
                {
                    return;
                }
                switch (e)
                {
                    case 0:
                        if (!control_SystemDiagramV8.IsEmpty())
                        {
                            control_SystemDiagramV8.Idu_Address_5 = -1;
                            control_SystemDiagramV8.Idu_Address_6 = -1;
                        }
                        break;
                    case 1:
                        if (!control_SystemDiagramV8.IsEmpty())
                        {
                            control_SystemDiagramV8.Idu_Address_6 = -1;
                        }
                        break;
                    default:
                        break;
                }
                // Reset merges, then rebuild iduData_ms for the new check state.
                control_SystemDiagramV8?.ResetMs_Merge();
                LoadIduLoad_Ms();
            };
            selectIduImg_ms.MouseLeftButtonDown += (s, e) =>
            {
                combox_selectIdu_ms.IsDropDownOpen = true;
            };
            // Cancelling the MS picker drops the selected MS row first. MsCancelSelect then
            // returns the picker to index 0 and clears slots 5 and 6.
            combox_selectMs.CancelSelectEvent += () => {
                msData = null;
                MsCancelSelect();
            };
            // Runs for each MS selection, including the index 0 set during Loaded.
            combox_selectMs.SelectionChanged += (s,e) => {
                // A deselection raises the event with nothing added, and the previous MS state is
                // kept.
                if (e.AddedItems.Count == 0)
                {
                    return;

                }
                msSelectAddress = combox_selectMs.GetSelectValue;
                // Address 1 is the main MS. Its IDUs are already listed in combox_selectIdu
                // (Loaded filters on Mid_addr 1 when an MS exists), so the MS IDU picker is hidden
                // and the MS-specific state is reset.
                if (msSelectAddress.Equals(1))
                {
                    msData = null;
                    MsCancelSelect();
                    combox_selectIdu_ms_grid.Visibility = Visibility.Collapsed;
                    combox_selectIdu_grid.Visibility = Visibility.Visible;
                }
                else
                {
                    // For any other address, the main IDU picker is hidden and the MS IDU picker
                    // is filled with that MS's IDUs.
                    combox_selectIdu_grid.Visibility = Visibility.Collapsed;
                    combox_selectIdu_ms_grid.Visibility = Visibility.Visible;
                    ObservableCollection<MultiCbxBaseData> iduItems = new ObservableCollection<MultiCbxBaseData>();
                    int count = 0;
                    List<OnLineIdu> iduSelectAddressList = new List<OnLineIdu>();
                    // Picks the online IDUs whose Mid_addr equals the chosen address. A null list
                    // from the service skips the picker refill and leaves its previous items in
                    // place.
                    iduSelectAddressList = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineLists_Practical()?.Where(w => w.Mid_addr.Equals(msSelectAddress)).ToList();
                    if (iduSelectAddressList != null)
                    {
                        foreach (var item in iduSelectAddressList)
                        {
                            // The first two IDUs are pre-checked to match the two MS slots. For
                            // IDUs 10, 11 and 12 under the MS, 10 and 11 are checked and 12 is
                            // listed unchecked.
                            if (count < 2)
                            {
                                iduItems.Add(new MultiCbxBaseData() { ID = item.Address, ViewName = $"IDU-{item.Address}", IsCheck = true });
                                this.iduSelectAddressList.Add(item.Address);
                            }
                            else
                            {
                                iduItems.Add(new MultiCbxBaseData() { ID = item.Address, ViewName = $"IDU-{item.Address}" });
                            }
                            count++;
                        }
                        combox_selectIdu_ms.ItemsSource = iduItems;
                    }
                    // Row of the chosen MS from MS base data, filtered by address. It is null when
                    // the service returns no table or no row matches.
                    msData = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsBaseData()?.Select($"address={msSelectAddress}")?.FirstOrDefault();
                }
            };
        }
        /// <summary>
        /// MS取消选择
        /// </summary>
        private void MsCancelSelect()
        {
            // Any exception here is logged rather than propagated, so a failure part-way leaves
            // the rest of the reset undone.
            try
            {
                if (control_SystemDiagramV8 == null && control_SystemDiagramV6 == null)
                {
                    return;
                }
                // Index 0 returns the MS picker to its first entry.
                combox_selectMs.SelectedIndex = 0;
                control_SystemDiagramV8.Ms_F_Address = -1;
                combox_selectIdu_grid.Visibility = Visibility.Visible;
                combox_selectIdu_ms_grid.Visibility = Visibility.Collapsed;
                // Clears the MS IDU items so a later MS selection starts from an empty list.
                combox_selectIdu_ms.ClearItems();
                if (!control_SystemDiagramV8.IsEmpty())
                {
                    control_SystemDiagramV8.Idu_Address_5 = -1;
                    control_SystemDiagramV8.Idu_Address_6 = -1;
                }
                control_SystemDiagramV8.ResetMs_Merge();
                // With iduData_ms null, the MS IDU block of DataRefresh is skipped until
                // LoadIduLoad_Ms fills it again.
                iduData_ms = null;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 读取Idu数据
        /// </summary>
        private void LoadIduLoad()
        {
            // The same lock guards LoadIduLoad_Ms, so the two never rebuild the cached rows at the
            // same time.
            lock (lockIduBaseData)
            {
                iduData = null;
                if (combox_selectIdu.ChekedItems.Count > 0)
                {
                    // The array length equals the checked count. Its order follows ChekedItems,
                    // which DataRefresh maps to slots 1 upward.
                    iduData = new DataRow[combox_selectIdu.ChekedItems.Count];
                    for (int i = 0; i < combox_selectIdu.ChekedItems.Count; i++)
                    {
                        // Runs one query per checked IDU; for ID 12 the filter reads idu = (12).
                        // Only the first matching row is kept. A missing table or no match leaves
                        // that entry null, which DataRefresh and the SetIdu helpers skip as an
                        // empty slot.
                        var row = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduBaseData()?.Select($"idu = ({string.Join(",", combox_selectIdu.ChekedItems[i].ID)})");
                        if (row != null && row.Length != 0)
                        {
                            iduData[i] = row[0];
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 读取MSIdu数据
        /// </summary>
        private void LoadIduLoad_Ms()
        {
            // Same rebuild as LoadIduLoad, for the MS IDU picker and under the same lock.
            lock (lockIduBaseData)
            {
                iduData_ms = null;
                DataRow[] t_row;
                // The pickers are read through Dispatcher.Invoke, which runs the body on the UI
                // thread and returns when it finishes, so the array is complete before the lock is
                // released.
                this.Dispatcher.Invoke(() =>
                {
                    // Rows are loaded only when at least one IDU is checked and the MS picker's
                    // value is above 0; otherwise iduData_ms stays null.
                    if (combox_selectIdu_ms.ChekedItems.Count > 0 && combox_selectMs.GetSelectValue > 0)
                    {
                        iduData_ms = new DataRow[combox_selectIdu_ms.ChekedItems.Count];
                        for (int i = 0; i < combox_selectIdu_ms.ChekedItems.Count; i++)
                        {
                            t_row = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduBaseData()?.Select($"idu = ({string.Join(",", combox_selectIdu_ms.ChekedItems[i].ID)})");
                            if (t_row != null && t_row.Length > 0)
                            {
                                iduData_ms[i] = t_row[0];
                            }

                        }
                    }
                });
            }

        }
        /// <summary>
        /// Odu选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Combox_selectOdu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Exceptions anywhere in the selection are swallowed, so a failure leaves the frame as
            // it stood at that point, with no message shown.
            try
            {
                // A deselection with nothing added keeps the current diagram.
                if (e.AddedItems.Count == 0)
                {
                    return;
                }
                DataRow sysRow = null;
                DataRow oduRow = null;
                // Both fields are cleared first. Whatever protocol branch runs, at most one
                // diagram is then live, and DataRefresh stops updating the old one.
                control_SystemDiagramV6 = null;
                control_SystemDiagramV8 = null;
                // The frame holds at most one diagram, and the previous one is removed before a
                // new one is chosen.
                if (frame.Children.Count > 0)
                {
                    frame.Children.RemoveAt(0);
                }
                // See oduSelectAddress: the address is read from the selected "ODU-n" text.
                oduSelectAddress = util.Extensions.ToInt(combox_selectOdu.SelectedItem?.ToString().Replace("ODU-", ""));
                // On the V8 path, the diagram class is chosen from the ODU's base-data row.
                if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8)
                {
                    // A missing ODU row shows the hint1 warning and returns before a polling task
                    // is created.
                    oduRow = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduBaseData()?.Select(String.Format("odu='{0}'", oduSelectAddress))?.FirstOrDefault();
                    if (oduRow == null)
                    {
                        MsgBox.ShowWarning((this.TryFindResource("FormSystemCycleDiagram_msg_hint1"))?.ToString());
                        return;
                    }
                    // A value that does not parse leaves the out variable at its enum's zero
                    // value.
                    Enum.TryParse(oduRow["Odu_max_min_model"].ToString(), out MultiTypeEnum multiType);//机组类型
                    Enum.TryParse(oduRow["Odu_wind_way"].ToString(), out DeviceWindTypeEnum windWay);//风扇类型
                    Enum.TryParse(oduRow["Odu_water_model"].ToString(), out CommonYesEnum waterModel);
                    Enum.TryParse(oduRow["Odu_model_way"].ToString(), out RecyclingTypeEnum modelWay);//机型类型
                    Enum.TryParse(oduRow["Refrigerant_type"].ToString(), out RefrigerantTypeEnum refrigerantType);//制冷剂类型
                    int busWay = util.Extensions.ToInt(oduRow["Odu_link_way"]);//器件拓扑结构
                    Enum.TryParse(oduRow["Odu_compressor_brand"].ToString(), out CompressorBrandEnum compressorBrand);//压缩机品牌
                    // horses comes from ToInt, so it holds whole numbers; the later thresholds at
                    // 4.9 therefore split 4 HP from 5 HP.
                    double horses = util.Extensions.ToInt(oduRow["Odu_nameplate_horses"]);//额定匹数
                    Enum.TryParse(oduRow["Odu_device_release"].ToString(), out OduSerialTypeEnum oduSerialType);//产品系列
                    int compressor = util.Extensions.ToInt(oduRow["odu_compressor_fit"]);//压缩机适配
                    // The rules below are evaluated in sequence and each match overwrites
                    // control_SystemDiagramV8. Where ranges overlap, the later rule wins. For
                    // example, a 日立 基准版 top-discharge unit of 20 HP with compressor fit 0 matches the
                    // V8SysDiagram3 block, not the 1_2 blocks. Keep this order when adding rules.
                    bool conditionOne = false;
                    bool conditionTwo = false;
                    bool conditionThree = false;
                    // First band: small top-discharge units of the first brand tested, across
                    // three series, each with its own HP range, use V8SysDiagram1_2(false, true).
                    // For example, 18 HP matches in the conditionOne series (8 to 18) and the
                    // conditionTwo series (8 to 22), but not in the conditionThree series (8 to
                    // 16).
                    conditionOne = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 8 && horses <= 18) && (oduSerialType == OduSerialTypeEnum.基准版 || oduSerialType == OduSerialTypeEnum.欧盟版) && windWay == DeviceWindTypeEnum.顶出风);
                    conditionTwo = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 8 && horses <= 22) && oduSerialType == OduSerialTypeEnum.多联王 && windWay == DeviceWindTypeEnum.顶出风);
                    conditionThree = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 8 && horses <= 16) && oduSerialType == OduSerialTypeEnum.欧盟高能效 && windWay == DeviceWindTypeEnum.顶出风);
                    // A match in any one of the three series is enough.
                    if (conditionOne || conditionTwo || conditionThree)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram1_2(false,true);
                    }
                    // The mid-capacity 日立 band splits on odu_compressor_fit: 1 selects the 1_2
                    // layout with true, 0 selects V8SysDiagram3. Any other value matches neither.
                    conditionOne = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 20 && horses <= 26) && (oduSerialType == OduSerialTypeEnum.基准版 || oduSerialType == OduSerialTypeEnum.欧盟版) && windWay == DeviceWindTypeEnum.顶出风 && compressor == 1);
                    conditionTwo = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 24 && horses <= 30) && oduSerialType == OduSerialTypeEnum.多联王 && windWay == DeviceWindTypeEnum.顶出风 && compressor == 1);
                    conditionThree = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 18 && horses <= 24) && oduSerialType == OduSerialTypeEnum.欧盟高能效 && windWay == DeviceWindTypeEnum.顶出风 && compressor == 1);

                    if (conditionOne || conditionTwo || conditionThree)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram1_2(true,true);
                    }

                    // Same HP bands as the rule above, keyed on compressor fit 0. With fit 1 the
                    // earlier rule applies, so these two never both match the same unit.
                    conditionOne = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 20 && horses <= 26) && (oduSerialType == OduSerialTypeEnum.基准版 || oduSerialType == OduSerialTypeEnum.欧盟版) && windWay == DeviceWindTypeEnum.顶出风 && compressor == 0);
                    conditionTwo = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 24 && horses <= 30) && oduSerialType == OduSerialTypeEnum.多联王 && windWay == DeviceWindTypeEnum.顶出风 && compressor == 0);
                    conditionThree = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 18 && horses <= 24) && oduSerialType == OduSerialTypeEnum.欧盟高能效 && windWay == DeviceWindTypeEnum.顶出风 && compressor == 0);

                    if (conditionOne || conditionTwo || conditionThree)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram3();
                    }

                    // Large 日立 top-discharge units use the 4/5 layout with false. There is no
                    // compressor-fit split in this band.
                    conditionOne = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 28 && horses <= 36) && (oduSerialType == OduSerialTypeEnum.基准版 || oduSerialType == OduSerialTypeEnum.欧盟版) && windWay == DeviceWindTypeEnum.顶出风);
                    conditionTwo = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 32 && horses <= 38) && oduSerialType == OduSerialTypeEnum.多联王 && windWay == DeviceWindTypeEnum.顶出风);
                    conditionThree = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 26 && horses <= 32) && oduSerialType == OduSerialTypeEnum.欧盟高能效 && windWay == DeviceWindTypeEnum.顶出风);
                    // For example, a 34 HP unit in the conditionTwo series matches here (32 to 38)
                    // and no earlier rule, giving V8SysDiagram4_5(false).
                    if (conditionOne || conditionTwo || conditionThree)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram4_5(false);
                    }
                    // 美芝 and 三菱 share the same capacity bands. 多联王 has no rule for
                    // these brands.
                    conditionOne = (compressorBrand == CompressorBrandEnum.美芝 || compressorBrand == CompressorBrandEnum.三菱) && (horses >= 8 && horses <= 18) && (oduSerialType == OduSerialTypeEnum.基准版 || oduSerialType == OduSerialTypeEnum.欧盟版) && windWay == DeviceWindTypeEnum.顶出风;
                    // conditionTwo still holds the previous block's result, but the test below
                    // reads only conditionOne and conditionThree.
                    conditionThree = (compressorBrand == CompressorBrandEnum.美芝 || compressorBrand == CompressorBrandEnum.三菱) && (horses >= 8 && horses <= 16 && oduSerialType == OduSerialTypeEnum.欧盟高能效) && windWay == DeviceWindTypeEnum.顶出风;
                    if (conditionOne || conditionThree)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram1_2(false,true);
                    }

                    conditionOne = (compressorBrand == CompressorBrandEnum.美芝 || compressorBrand == CompressorBrandEnum.三菱) && (horses >= 20 && horses <= 24) && (oduSerialType == OduSerialTypeEnum.基准版 || oduSerialType == OduSerialTypeEnum.欧盟版) && windWay == DeviceWindTypeEnum.顶出风;
                    conditionThree = (compressorBrand == CompressorBrandEnum.美芝 || compressorBrand == CompressorBrandEnum.三菱) && (horses >= 18 && horses <= 24 && oduSerialType == OduSerialTypeEnum.欧盟高能效) && windWay == DeviceWindTypeEnum.顶出风;
                    if (conditionOne || conditionThree)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram1_2(true,true);
                    }

                    conditionOne = (compressorBrand == CompressorBrandEnum.美芝 || compressorBrand == CompressorBrandEnum.三菱) && (horses >= 26 && horses <= 36) && (oduSerialType == OduSerialTypeEnum.基准版 || oduSerialType == OduSerialTypeEnum.欧盟版) && windWay == DeviceWindTypeEnum.顶出风;
                    conditionThree = (compressorBrand == CompressorBrandEnum.美芝 || compressorBrand == CompressorBrandEnum.三菱) && (horses >= 26 && horses <= 32 && oduSerialType == OduSerialTypeEnum.欧盟高能效) && windWay == DeviceWindTypeEnum.顶出风;
                    if (conditionOne || conditionThree)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram4_5(false);
                    }
                    // The conditionTwo range (38 to 42) contains the conditionOne range (38 to 40)
                    // for the same series. Together they select V8SysDiagram4_5(true) for 38 to 42
                    // HP; 41 HP matches through conditionTwo alone.
                    conditionOne = (compressorBrand == CompressorBrandEnum.美芝 || compressorBrand == CompressorBrandEnum.三菱) && (horses >= 38 && horses <= 40 && oduSerialType == OduSerialTypeEnum.基准版) && windWay == DeviceWindTypeEnum.顶出风;
                    conditionTwo = (compressorBrand == CompressorBrandEnum.美芝 || compressorBrand == CompressorBrandEnum.三菱) && (horses >= 38 && horses <= 42 && oduSerialType == OduSerialTypeEnum.基准版) && windWay == DeviceWindTypeEnum.顶出风;
                    if (conditionOne || conditionTwo)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram4_5(true);
                    }
                    // Side-discharge units. The 印度版本 series matches only at exactly 15 or
                    // 20 HP.
                    conditionOne = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 8 && horses <= 16) && (oduSerialType == OduSerialTypeEnum.基准版 || oduSerialType == OduSerialTypeEnum.欧盟版) && windWay == DeviceWindTypeEnum.侧出风);
                    conditionTwo = (compressorBrand == CompressorBrandEnum.日立 && horses == 15 && oduSerialType == OduSerialTypeEnum.印度版本 && windWay == DeviceWindTypeEnum.侧出风);
                    if (conditionOne || conditionTwo)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram1_2(true, true);
                    }
                    // 16 HP 日立 基准版/欧盟版 side-discharge units match both this rule and the one above; this later
                    // rule wins, giving (true, false).
                    conditionOne = (compressorBrand == CompressorBrandEnum.日立 && (horses >= 16 && horses <= 18) && (oduSerialType == OduSerialTypeEnum.基准版 || oduSerialType == OduSerialTypeEnum.欧盟版) && windWay == DeviceWindTypeEnum.侧出风);
                    conditionTwo = (compressorBrand == CompressorBrandEnum.日立 && horses == 20 && oduSerialType == OduSerialTypeEnum.印度版本 && windWay == DeviceWindTypeEnum.侧出风);
                    if (conditionOne || conditionTwo)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram1_2(true, false);
                    }
                    // Side-discharge units of the brand named in this test, 20 to 24 HP in the
                    // first two series, use the same (true, false) layout as the rule above.
                    conditionOne = (compressorBrand == CompressorBrandEnum.美芝 && (horses >= 20 && horses <= 24) && (oduSerialType == OduSerialTypeEnum.基准版 || oduSerialType == OduSerialTypeEnum.欧盟版) && windWay == DeviceWindTypeEnum.侧出风);
                    if (conditionOne)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram1_2(true, false);
                    }

                    // This conditionOne ignores brand and series. It checks the multi-unit type,
                    // side discharge, water model NO, the single-cool model, R410A refrigerant and
                    // link way 1.
                    conditionOne = (multiType == MultiTypeEnum.大多联 && windWay == DeviceWindTypeEnum.侧出风
                                    && waterModel == CommonYesEnum.NO
                                    && modelWay == RecyclingTypeEnum.单冷
                                    && refrigerantType == RefrigerantTypeEnum.R410A && busWay == 1);

                    // Because horses is whole, these three tests split cleanly. 0 to 2 HP gives
                    // V8SysDiagram_s1, 3 or 4 HP gives V8SysDiagram_s2(false), and 5 HP or more
                    // gives V8SysDiagram_s2(true); a match overrides earlier rules.
                    if (horses < 3 && conditionOne)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram_s1();
                    }
                    if (horses >= 3 && horses < 4.9 && conditionOne)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram_s2(false);
                    }
                    if (horses >= 4.9 && conditionOne)
                    {
                        control_SystemDiagramV8 = new Controll.SystemDiagram.V8SysDiagram_s2(true);
                    }
                    // Heat_recovery_type is read as an int and compared with 0 and 1 below; other
                    // values select no heat-recovery layout.
                    int standbyAddress = util.Extensions.ToInt(oduRow["Heat_recovery_type"]);
                    Enum.TryParse(oduRow["Odu_model_way"].ToString(), out RecyclingTypeEnum recyclingType);//机型类型
                    // Heat-recovery layouts are applied last and override everything above. They
                    // apply only when the model is heat recovery and at least one MS was found
                    // online in Loaded.
                    if (recyclingType == RecyclingTypeEnum.热回收 && existMs)
                    {
                        // With a type value of 0, 8 to 9 HP gives HR_Sys_Compress1(false) and 10
                        // to 14 HP gives HR_Sys_Compress1(true). 15 to 22 HP gives
                        // HR_Sys_Compress2(true), and 23 HP and up gives HR_Sys_Compress2(false).
                        // Below 8 HP keeps whatever earlier rules chose. For example, 12 HP with
                        // value 0 gives HR_Sys_Compress1(true).
                        if (horses >= 8 && horses < 10 && standbyAddress.Equals(0))
                        {
                            control_SystemDiagramV8 = new Controll.SystemDiagram.HR.HR_Sys_Compress1(false);
                        }
                        if (horses >= 10 && horses < 15 && standbyAddress.Equals(0))
                        {
                            control_SystemDiagramV8 = new Controll.SystemDiagram.HR.HR_Sys_Compress1(true);
                        }
                        if (horses >= 15 && horses < 23 && standbyAddress.Equals(0))
                        {
                            control_SystemDiagramV8 = new Controll.SystemDiagram.HR.HR_Sys_Compress2(true);
                        }
                        if (horses >= 23 && standbyAddress.Equals(0))
                        {
                            control_SystemDiagramV8 = new Controll.SystemDiagram.HR.HR_Sys_Compress2(false);
                        }
                        // With a type value of 1 the bands are shorter: 8 to 9 HP gives
                        // HR_Sys_Compress1(true) and 10 to 13 HP gives HR_Sys_Compress2(true). 14
                        // HP and above keeps the earlier result.
                        if (horses >= 8 && horses < 10 && standbyAddress.Equals(1))
                        {
                            control_SystemDiagramV8 = new Controll.SystemDiagram.HR.HR_Sys_Compress1(true);
                        }
                        if (horses >= 10 && horses < 14 && standbyAddress.Equals(1))
                        {
                            control_SystemDiagramV8 = new Controll.SystemDiagram.HR.HR_Sys_Compress2(true);
                        }
                    }
                    // If no rule matched, show the hint and return without adding a diagram or
                    // starting polling.
                    if (control_SystemDiagramV8 == null)
                    {
                        //无组合框图形
                        MsgBox.ShowWarning((this.TryFindResource("FormSystemCycleDiagram_msg_hint1"))?.ToString());
                        return;
                    }
                    frame.Children.Add(control_SystemDiagramV8);
                }
                // V6 path. ProtocolVersion holds one value, so at most one of the two branches
                // runs per selection.
                if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6)
                {
                    oduRow = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduAllData()?.Select($"odu='{oduSelectAddress}'")?.FirstOrDefault();
                    // The V6 diagram also requires IsSoftdog; without it the same hint is shown
                    // and nothing is added.
                    if (oduRow == null || !SystemInfo.Instance.IsSoftdog)
                    {
                        MsgBox.ShowWarning((this.TryFindResource("FormSystemCycleDiagram_msg_hint1"))?.ToString());
                        return;
                    }
                    // HP comes from the OduHp column of the all-data table, but the series comes
                    // from SystemInfo rather than the row. So every ODU on a V6 system is matched
                    // against the same series.
                    int oduHp = Extensions.ToInt(oduRow["OduHp"]);
                    OduSeriesV6Enum oduSeriesV6 = (OduSeriesV6Enum)SystemInfo.Instance.OduSeriesV6;
                    // Each rule pairs a series group, checked by a helper, with one extra series
                    // that uses a band mostly two HP higher. Later matches overwrite earlier ones.
                    if ((oduHp >= 8 && oduHp <= 16 && ColdCondition(oduSeriesV6))
                        || (oduHp >= 8 && oduHp <= 18 && oduSeriesV6 == OduSeriesV6Enum.VC_PRO_220V))
                    {
                        control_SystemDiagramV6 = new Controll.SystemDiagram.V6.cold.V6_ColdSysDiagram1();
                    }
                    if ((oduHp >= 18 && oduHp <= 22 && ColdCondition(oduSeriesV6)) ||
                       (oduHp >= 20 && oduHp <= 24 && oduSeriesV6 == OduSeriesV6Enum.VC_PRO_220V))
                    {
                        control_SystemDiagramV6 = new Controll.SystemDiagram.V6.cold.V6_ColdSysDiagram2();
                    }
                    if ((oduHp >= 24 && oduHp <= 30 && ColdCondition(oduSeriesV6)) ||
                       (oduHp >= 26 && oduHp <= 32 && oduSeriesV6 == OduSeriesV6Enum.VC_PRO_220V))
                    {
                        control_SystemDiagramV6 = new Controll.SystemDiagram.V6.cold.V6_ColdSysDiagram3();
                    }
                    // For the HeatCondition1 series the bands are 8-12, 14-16, 18-22, 24-28 and
                    // 30-32 HP. Whole values between them, such as 13 or 17, match nothing and end
                    // in the hint below.
                    if ((oduHp >= 8 && oduHp <= 12 && HeatCondition1(oduSeriesV6)) ||
                       (oduHp >= 8 && oduHp <= 14 && oduSeriesV6 == OduSeriesV6Enum.VXi))
                    {
                        control_SystemDiagramV6 = new Controll.SystemDiagram.V6.heat.V6_HeatSysDiagram1_2_6();
                    }
                    if ((oduHp >= 14 && oduHp <= 16 && HeatCondition1(oduSeriesV6)) ||
                       (oduHp >= 16 && oduHp <= 18 && oduSeriesV6 == OduSeriesV6Enum.VXi))
                    {
                        control_SystemDiagramV6 = new Controll.SystemDiagram.V6.heat.V6_HeatSysDiagram1_2_6() { isFigure2 = true };
                    }
                    if ((oduHp >= 18 && oduHp <= 22 && HeatCondition1(oduSeriesV6)) ||
                       (oduHp >= 20 && oduHp <= 24 && oduSeriesV6 == OduSeriesV6Enum.VXi))
                    {
                        control_SystemDiagramV6 = new Controll.SystemDiagram.V6.heat.V6_HeatSysDiagram3();
                    }
                    if ((oduHp >= 24 && oduHp <= 28 && HeatCondition1(oduSeriesV6)) ||
                       (oduHp >= 26 && oduHp <= 30 && oduSeriesV6 == OduSeriesV6Enum.VXi))
                    {
                        control_SystemDiagramV6 = new Controll.SystemDiagram.V6.heat.V6_HeatSysDiagram4_5() { isFigure4 = true };
                    }
                    if ((oduHp >= 30 && oduHp <= 32 && HeatCondition1(oduSeriesV6)) ||
                       (oduHp >= 32 && oduHp <= 34 && oduSeriesV6 == OduSeriesV6Enum.VXi))
                    {
                        control_SystemDiagramV6 = new Controll.SystemDiagram.V6.heat.V6_HeatSysDiagram4_5();
                    }

                    // The HeatCondition2 series reuse V6_HeatSysDiagram1_2_6 and
                    // V6_HeatSysDiagram4_5 with other flag properties (isFigure6, isFigure8,
                    // isFigure9) and add V6_HeatSysDiagram7 for 20 to 24 HP. Their bands leave 13,
                    // 19, 25 and 29 HP unmatched.
                    if ((oduHp >= 8 && oduHp <= 12 && HeatCondition2(oduSeriesV6)) ||
                       (oduHp >= 8 && oduHp <= 14 && oduSeriesV6 == OduSeriesV6Enum.Vi_PRO_top_discharge独立式))
                    {
                        control_SystemDiagramV6 = new Controll.SystemDiagram.V6.heat.V6_HeatSysDiagram1_2_6();
                    }
                    if ((oduHp >= 14 && oduHp <= 18 && HeatCondition2(oduSeriesV6)) ||
                       (oduHp >= 16 && oduHp <= 20 && oduSeriesV6 == OduSeriesV6Enum.Vi_PRO_top_discharge独立式))
                    {
                        control_SystemDiagramV6 = new Controll.SystemDiagram.V6.heat.V6_HeatSysDiagram1_2_6() { isFigure6 = true };
                    }
                    if ((oduHp >= 20 && oduHp <= 24 && HeatCondition2(oduSeriesV6)) ||
                       (oduHp >= 22 && oduHp <= 26 && oduSeriesV6 == OduSeriesV6Enum.Vi_PRO_top_discharge独立式))
                    {
                        control_SystemDiagramV6 = new Controll.SystemDiagram.V6.heat.V6_HeatSysDiagram7();
                    }
                    if ((oduHp >= 26 && oduHp <= 28 && HeatCondition2(oduSeriesV6)) ||
                       (oduHp >= 28 && oduHp <= 30 && oduSeriesV6 == OduSeriesV6Enum.Vi_PRO_top_discharge独立式))
                    {
                        control_SystemDiagramV6 = new Controll.SystemDiagram.V6.heat.V6_HeatSysDiagram4_5() { isFigure8 = true };
                    }
                    if ((oduHp >= 30 && oduHp <= 32 && HeatCondition2(oduSeriesV6)) ||
                       (oduHp >= 32 && oduHp <= 34 && oduSeriesV6 == OduSeriesV6Enum.Vi_PRO_top_discharge独立式))
                    {
                        control_SystemDiagramV6 = new Controll.SystemDiagram.V6.heat.V6_HeatSysDiagram4_5() { isFigure9 = true };
                    }
                    // No V6 rule matched.
                    if (control_SystemDiagramV6 == null)
                    {
                        //无组合框图形
                        MsgBox.ShowWarning((this.TryFindResource("FormSystemCycleDiagram_msg_hint1"))?.ToString());
                        return;
                    }
                    frame.Children.Add(control_SystemDiagramV6);
                }
                // A task that is already polling is left running. It reads the control fields on
                // each pass, so it switches to the new diagram by itself; its status stays Running
                // while it sleeps.
                if (taskRefresh == null || taskRefresh.Status != TaskStatus.Running)
                {
                    taskRefresh = new Task(DataRefresh, tokenSource.Token);
                    taskRefresh.Start();
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns true for the two listed series and false otherwise; the cold-only V6 rules use
        /// it.
        /// </summary>
        private bool ColdCondition(OduSeriesV6Enum oduSeriesV6)
        {
            bool conditionOne = false;
            switch (oduSeriesV6)
            {
                case OduSeriesV6Enum.VC_Pro_India:
                case OduSeriesV6Enum.VC_Pro_Standard:
                    conditionOne = true;
                    break;
                default:
                    break;

            }
            return conditionOne;
        }

        /// <summary>
        /// Returns true for the four listed series; the first set of heat V6 rules use it.
        /// </summary>
        private bool HeatCondition1(OduSeriesV6Enum oduSeriesV6)
        {
            bool conditionOne = false;
            switch (oduSeriesV6)
            {
                case OduSeriesV6Enum.V6:
                case OduSeriesV6Enum.Vx:
                case OduSeriesV6Enum.V6_220V:
                case OduSeriesV6Enum.V6_EU:
                    conditionOne = true;
                    break;
                default:
                    break;

            }
            return conditionOne;
        }
        /// <summary>
        /// Returns true for the three listed series; the second set of heat V6 rules use it.
        /// </summary>
        private bool HeatCondition2(OduSeriesV6Enum oduSeriesV6)
        {
            bool conditionOne = false;
            switch (oduSeriesV6)
            {
                case OduSeriesV6Enum.Vi_PRO_top_discharge并联式:
                case OduSeriesV6Enum.V6i_top_discharge:
                case OduSeriesV6Enum.V6i_EU:
                    conditionOne = true;
                    break;
                default:
                    break;

            }
            return conditionOne;
        }
        /// <summary>
        /// 关闭页面释放事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSystemCycleDiagram_Unloaded(object sender, RoutedEventArgs e)
        {
            // Cancellation makes DataRefresh return at its next check, which comes after at most
            // one sleep and one pass.
            tokenSource?.Cancel();
            control_SystemDiagramV6 = null;
            control_SystemDiagramV8 = null;
            // The checked items of both IDU pickers are cleared along with the cached rows below.
            combox_selectIdu.ChekedItems.Clear();
            combox_selectIdu_ms.ChekedItems.Clear();
            if (frame.Children.Count > 0)
            {
                frame.Children.RemoveAt(0);
            }
            iduData = null;
            iduData_ms = null;
            msData = null;
            // A full garbage collection is forced after the references above are dropped.
            GC.Collect();
        }
        /// <summary>
        /// 加载界面获取数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSystemCycleDiagram_Loaded(object sender, RoutedEventArgs e)
        {
            // A new source per load lets the view be unloaded and loaded again; the source
            // cancelled in Unloaded is not reused.
            tokenSource = new CancellationTokenSource();

            //获取IDU列表
            onLineIdus = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineLists_Practical();
            //加载Itdu选择框
            ObservableCollection<MultiCbxBaseData> iduItems = new ObservableCollection<MultiCbxBaseData>();
            int count = 0;
            int limitLen = 0;
            //获取设置过网关的IDU列表
            List<OnLineIdu> idusHasGm = new List<OnLineIdu>();
            iduSelectAddressList.Clear();
            // existMs decides the main picker's content and limit below, and it also gates the
            // heat-recovery layouts in the ODU handler.
            existMs = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical().Count > 0;
            if (existMs)
            {
                // With an MS, the main picker lists only the IDUs under MS address 1 and allows
                // four checks, matching V8 slots 1 to 4. Without one, it lists all online IDUs and
                // allows three.
                idusHasGm = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineLists_Practical()?.Where(w => w.Mid_addr.Equals(1)).ToList();
                limitLen = 4;//存在ms,Idu最大显示行数4行
            }
            else
            {
                idusHasGm = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineLists_Practical();
                limitLen = 3;//不存在ms,Idu最大显示行数3行
            }
            // The picker's check limit matches the number pre-checked below.
            combox_selectIdu.LimitLenght = limitLen;
            if (idusHasGm != null)
            {
                foreach (var item in idusHasGm)
                {
                    // The first limitLen IDUs are pre-checked. With 5 IDUs and a limit of 3, the
                    // first three are checked and two are listed unchecked.
                    if (count < limitLen)
                    {
                        iduItems.Add(new MultiCbxBaseData() { ID = item.Address, ViewName = $"IDU-{item.Address}", IsCheck = true });
                        this.iduSelectAddressList.Add(item.Address);
                    }
                    else
                    {
                        iduItems.Add(new MultiCbxBaseData() { ID = item.Address, ViewName = $"IDU-{item.Address}" });
                    }
                    count++;
                }
                combox_selectIdu.ItemsSource = iduItems;
            }


            //加载MS选择框
            List<ComBoxItems> msItems = new List<ComBoxItems>();
            // Each online MS address becomes an item named "MS-n".
            foreach (var item in handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical())
            {
                msItems.Add(new ComBoxItems()
                {
                    ID = item,
                    Names = $"MS-{item}"
                });
            }
            combox_selectMs.Items = msItems;
            if (msItems.Count > 0)
            {
                // Setting index 0 raises the MS SelectionChanged handler before any diagram
                // exists. If the first MS has address 1, MsCancelSelect returns early because both
                // control fields are null.
                combox_selectMs.SelectedIndex = 0;
            }


            //加载Odu选择框
            combox_selectOdu.Items.Clear();
            var oduAddressList = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists();
            foreach (var item in oduAddressList)
            {
                combox_selectOdu.Items.Add("ODU-" + item.ToString());
            }
            // Selecting index 0 runs Combox_selectOdu_SelectionChanged, which builds the diagram
            // and starts polling for the first ODU in the list.
            combox_selectOdu.SelectedIndex = 0;
            // Loads rows for the IDUs pre-checked above, so the polling passes have slots to fill.
            LoadIduLoad();
        }
        /// <summary>
        /// 读取数据
        /// </summary>
        private void DataRefresh()
        {
            // Loops until the token is cancelled. Each pass sleeps one second, reads fresh rows
            // and writes them onto whichever diagram field is set. It runs as a task off the UI
            // thread and assigns the diagram properties directly.
            while (true)
            {
                try
                {
                    // The check comes before the sleep, so cancellation ends the loop at the start
                    // of the next pass.
                    if (tokenSource.IsCancellationRequested)
                    {
                        return;
                    }
                    Thread.Sleep(1000);
                    // Nothing is refreshed unless monitoring is running or the system-load data
                    // tag is set; the loop keeps sleeping meanwhile.
                    if (handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus() || handler.HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag())
                    {
                        if (control_SystemDiagramV8 != null)
                        {
                            // The system row for the configured system address and the ODU row for
                            // the selected ODU are re-read from base data on each pass.
                            DataRow sysRow = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetSysBaseData()?.Select($"sys='{SystemInfo.Instance.SystemAddress}'")?.FirstOrDefault();
                            DataRow oduRow = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduBaseData()?.Select(String.Format("odu='{0}'", oduSelectAddress))?.FirstOrDefault();

                            // ms_row is always the MS at address 1 and feeds slots 1 to 4 and the
                            // Ms_ properties. The separately selected MS in msData feeds slots 5
                            // and 6 and the Ms_F_ properties.
                            DataRow ms_row = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsBaseData()?.Select("address=1")?.FirstOrDefault();
                            if (sysRow != null && oduRow != null)
                            {
                                OduRunModelEnum specialMode = (OduRunModelEnum)util.Extensions.ToInt(sysRow["Special_mode"]);
                                int startUpStage = util.Extensions.ToInt(sysRow["Start_up_stage"]);
                                RecyclingTypeEnum model = (RecyclingTypeEnum)util.Extensions.ToInt(oduRow["Odu_model_way"]);
                                RunModeEnum runMode = RunModeEnum.关机;
                                // Defrost is shown only for heat-recovery models when Special_mode
                                // is Defrost and Start_up_stage is 6, 7 or 8. Otherwise
                                // Real_run_mode is cast straight to RunModeEnum.
                                if (specialMode.Equals(OduRunModelEnum.Defrost) && startUpStage >= 6 && startUpStage <= 8 && model.Equals(RecyclingTypeEnum.热回收))
                                {
                                    runMode = RunModeEnum.Defrost;
                                    control_SystemDiagramV8.DefrostingState = true;
                                }
                                else
                                {
                                    runMode = (RunModeEnum)util.Extensions.ToInt(sysRow["Real_run_mode"]);
                                }
                                control_SystemDiagramV8.Odu_RunMode = runMode;
                                control_SystemDiagramV8.Odu_CompressorSpeed1 = System.Convert.ToInt32(oduRow["Compressor_speed_1"]);
                                control_SystemDiagramV8.Odu_CompressorSpeed2 = System.Convert.ToInt32(oduRow["Compressor_speed_2"]);
                                control_SystemDiagramV8.Sys_Enthalpy = (CommonOpenEnum)util.Extensions.ToInt(sysRow["Enthalpy_injection_signal"]);
                                // HPS and LPS get the same value. An Odu_fault of "--" becomes
                                // true, Convert.ToInt32 turns it into 1, and the cast gives the
                                // CommonOpenEnum member for 1, whose name is the displayed text.
                                // Any other fault text gives the member for 0.
                                control_SystemDiagramV8.Odu_HPS = ((CommonOpenEnum)Convert.ToInt32(oduRow["Odu_fault"].ToString() == "--")).ToString();
                                control_SystemDiagramV8.Odu_LPS = ((CommonOpenEnum)Convert.ToInt32(oduRow["Odu_fault"].ToString() == "--")).ToString();
                                control_SystemDiagramV8.Odu_FanSpeed1 = System.Convert.ToInt32(oduRow["Fan_speed_1"]);
                                control_SystemDiagramV8.Odu_FanSpeed2 = System.Convert.ToInt32(oduRow["Fan_speed_2"]);
                                control_SystemDiagramV8.Odu_T3 = System.Convert.ToDouble(oduRow["Odu_temperature_T3"]);
                                control_SystemDiagramV8.Odu_T3B = System.Convert.ToDouble(oduRow["Odu_temperature_T3B"]);
                                control_SystemDiagramV8.Odu_T4 = System.Convert.ToDouble(oduRow["Odu_temperature_T4"]);
                                control_SystemDiagramV8.Odu_T5 = System.Convert.ToDouble(oduRow["Odu_temperature_T5"]);
                                control_SystemDiagramV8.Odu_T6A = System.Convert.ToDouble(oduRow["Odu_temperature_T6A"]);
                                control_SystemDiagramV8.Odu_T6B = System.Convert.ToDouble(oduRow["Odu_temperature_T6B"]);
                                control_SystemDiagramV8.Odu_T71 = System.Convert.ToDouble(oduRow["Odu_temperature_T71"]);
                                control_SystemDiagramV8.Odu_T72 = System.Convert.ToDouble(oduRow["Odu_temperature_T72"]);
                                control_SystemDiagramV8.Odu_T7C1 = System.Convert.ToDouble(oduRow["T7C1"]);
                                control_SystemDiagramV8.Odu_T7C2 = System.Convert.ToDouble(oduRow["T7C2"]);
                                control_SystemDiagramV8.Odu_T8 = System.Convert.ToDouble(oduRow["Odu_temperature_T8"]);
                                control_SystemDiagramV8.Odu_TL = System.Convert.ToDouble(oduRow["Odu_temperature_TL"]);
                                control_SystemDiagramV8.Odu_TG = System.Convert.ToDouble(oduRow["Odu_temperature_Tg"]);
                                control_SystemDiagramV8.Odu_Sv3 = oduRow["Odu_SV3"].ToString();
                                control_SystemDiagramV8.Odu_Sv4 = oduRow["Odu_SV4"].ToString();
                                control_SystemDiagramV8.Odu_Sv5 = oduRow["Odu_SV5"].ToString();
                                control_SystemDiagramV8.Odu_Sv6 = oduRow["Odu_SV6"].ToString();
                                control_SystemDiagramV8.Odu_Sv7 = oduRow["Odu_SV7"].ToString();
                                control_SystemDiagramV8.Odu_Sv8A = oduRow["Odu_SV8"].ToString();
                                control_SystemDiagramV8.Odu_Sv8B = oduRow["Odu_SV8B"].ToString();
                                control_SystemDiagramV8.Odu_ExvC = System.Convert.ToInt32(oduRow["Odu_EXV3"]);
                                control_SystemDiagramV8.Odu_ExvA = System.Convert.ToInt32(oduRow["Odu_EXV1"]);
                                control_SystemDiagramV8.Odu_ExvB = System.Convert.ToInt32(oduRow["Odu_EXV2"]);
                                control_SystemDiagramV8.Odu_PC = System.Convert.ToDouble(oduRow["Hight_pressure"]);
                                control_SystemDiagramV8.Odu_PE = System.Convert.ToDouble(oduRow["Low_pressure"]);
                                control_SystemDiagramV8.Odu_Heat = ((CommonOpenEnum)util.Extensions.ToInt(oduRow["Is_electric_chassis_heating_enable"])).ToString();
                                control_SystemDiagramV8.Odu_St1 = ((CommonOpenEnum)util.Extensions.ToInt(oduRow["Odu_ST1"])).ToString();
                                control_SystemDiagramV8.Odu_St2 = ((CommonOpenEnum)util.Extensions.ToInt(oduRow["Odu_ST2"])).ToString();
                                // These columns go through Verify, so a DBNull becomes "0" and
                                // converts to 0. The plain Convert calls above have no such step,
                                // and a DBNull there throws, ending the pass in the catch below.
                                control_SystemDiagramV8.Odu_Sv4B = Verify(oduRow["Odu_Sv4B"]);
                                control_SystemDiagramV8.Odu_Sv4C = Verify(oduRow["Odu_Sv4C"]);
                                control_SystemDiagramV8.Odu_T82 = System.Convert.ToDouble(Verify(oduRow["Odu_temperature_T82"]));
                                control_SystemDiagramV8.Odu_TL2 = System.Convert.ToDouble(Verify(oduRow["Odu_temperature_TL2"]));
                                control_SystemDiagramV8.Odu_ExvD = System.Convert.ToInt32(Verify(oduRow["Odu_EXV4"]));
                                control_SystemDiagramV8.Odu_ExvE = System.Convert.ToInt32(Verify(oduRow["Odu_EXV5"]));
                            }

                            // Slots 1 to 4 are filled from iduData, and each MS pipe merge can
                            // shift the IDUs one slot down. Without merges, iduData[0] to [3] go
                            // to slots 1 to 4. If IDU A on orifice 0 has Pipeline_merge_0_1 set
                            // and the other merge flags are false, slot 2 shows orifice 1 of A,
                            // iduData[1] goes to slot 3 and iduData[2] to slot 4.
                            if (iduData != null)
                            {
                                // Slot 1 needs a non-null first row. It also fixes
                                // Idu_Ms_Pipeorifice_1, from which slot 2 may continue.
                                if (iduData.Length >= 1 && iduData[0] != null)
                                {
                                    control_SystemDiagramV8.Idu_RunMode_1 = (RunModeEnum)util.Extensions.ToInt(iduData[0]["Run_mode"]);
                                    control_SystemDiagramV8.Idu_FanSpeed_1 = System.Convert.ToInt32(iduData[0]["Fan_speed"]);
                                    control_SystemDiagramV8.Idu_Exv_1 = System.Convert.ToDouble(iduData[0]["Electronic_ex"]);
                                    control_SystemDiagramV8.Idu_T1_1 = System.Convert.ToDouble(iduData[0]["Inner_board_t1"]);
                                    control_SystemDiagramV8.Idu_T2_1 = System.Convert.ToDouble(iduData[0]["Indoor_temp_t2"]);
                                    control_SystemDiagramV8.Idu_T2A_1 = System.Convert.ToDouble(Verify(iduData[0]["Indoor_temp_t2a"]));
                                    control_SystemDiagramV8.Idu_T2B_1 = System.Convert.ToDouble(Verify(iduData[0]["Indoor_temp_t2b"]));
                                    control_SystemDiagramV8.Idu_Rotate_speed_1 = System.Convert.ToInt32(Verify(iduData[0]["Rotate_speed"]));
                                    control_SystemDiagramV8.Idu_Ms_Pipeorifice_1 = System.Convert.ToInt32(Verify(iduData[0]["Binding_mid_num"]));
                                    // Valve opening for the IDU's MS orifice: the column index is
                                    // Binding_mid_num plus one, and its value is taken as a
                                    // percentage of ExvnC_opening and rounded. For orifice 2 the
                                    // column is Ms_exv3_C; a value of 50 with ExvnC_opening 480
                                    // gives 50 × 0.01 × 480 = 240, labelled EEVC-2. The D valve
                                    // below works the same way with the _D columns.
                                    control_SystemDiagramV8.Ms_ExvC1 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_1 + 1}_C"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnC_opening"]))));
                                    control_SystemDiagramV8.Ms_ExvD1 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_1 + 1}_D"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnD_opening"]))));
                                    control_SystemDiagramV8.Ms_ExvC1_Name = $"EEVC-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_1}";
                                    control_SystemDiagramV8.Ms_ExvD1_Name = $"EEVD-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_1}";
                                    // Ms_Merge_1 says, per GetMerge, whether the orifice is merged
                                    // with its pair partner; it decides the layout of slot 2.
                                    control_SystemDiagramV8.Ms_Merge_1 = GetMerge(control_SystemDiagramV8.Idu_Ms_Pipeorifice_1, ms_row);
                                    control_SystemDiagramV8.Idu_Address_1 = System.Convert.ToInt32(iduData[0]["Idu"]);
                                }
                                // A merged orifice continues into the next orifice number. Slot 2
                                // then shows orifice n+1 of the same IDU with its own valve
                                // columns, and no second IDU row is read here.
                                if (control_SystemDiagramV8.Ms_Merge_1)
                                {
                                    control_SystemDiagramV8.Idu_Ms_Pipeorifice_2 = control_SystemDiagramV8.Idu_Ms_Pipeorifice_1 + 1;
                                    control_SystemDiagramV8.Ms_ExvC2 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_2 + 1}_C"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnC_opening"]))));
                                    control_SystemDiagramV8.Ms_ExvD2 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_2 + 1}_D"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnD_opening"]))));
                                    control_SystemDiagramV8.Ms_ExvC2_Name = $"EEVC-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_2}";
                                    control_SystemDiagramV8.Ms_ExvD2_Name = $"EEVD-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_2}";
                                }
                                else
                                {
                                    // When not merged, slot 2 takes the second IDU row, and
                                    // SetIdu2Info also sets Ms_Merge_2 for the next step.
                                    if (iduData.Length > 1)
                                    {
                                        SetIdu2Info(iduData?[1], ms_row);
                                    }
                                }

                                // Ms_Merge_2 is written in this class only by SetIdu2Info. When
                                // slot 2 was a merge continuation, it holds the value from an
                                // earlier pass or from ResetMs_Merge.
                                if (control_SystemDiagramV8.Ms_Merge_2)
                                {
                                    control_SystemDiagramV8.Idu_Ms_Pipeorifice_3 = control_SystemDiagramV8.Idu_Ms_Pipeorifice_2 + 1;
                                    control_SystemDiagramV8.Ms_ExvC3 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_3 + 1}_C"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnC_opening"]))));
                                    control_SystemDiagramV8.Ms_ExvD3 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_3 + 1}_D"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnD_opening"]))));
                                    control_SystemDiagramV8.Ms_ExvC3_Name = $"EEVC-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_3}";
                                    control_SystemDiagramV8.Ms_ExvD3_Name = $"EEVD-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_3}";
                                }
                                else
                                {
                                    // Slot 3 takes the row after the last one shown: iduData[1]
                                    // when slot 2 was a merge continuation, or iduData[2] when
                                    // neither earlier merge applied.
                                    if (control_SystemDiagramV8.Ms_Merge_1 && iduData.Length > 1)
                                    {
                                        SetIdu3Info(iduData?[1], ms_row);
                                    }
                                    if (!control_SystemDiagramV8.Ms_Merge_1 && !control_SystemDiagramV8.Ms_Merge_2 && iduData.Length > 2)
                                    {
                                        SetIdu3Info(iduData?[2], ms_row);
                                    }
                                }
                                if (control_SystemDiagramV8.Ms_Merge_3)
                                {
                                    control_SystemDiagramV8.Idu_Ms_Pipeorifice_4 = control_SystemDiagramV8.Idu_Ms_Pipeorifice_3 + 1;
                                    control_SystemDiagramV8.Ms_ExvC4 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_4 + 1}_C"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnC_opening"]))));
                                    control_SystemDiagramV8.Ms_ExvD4 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_4 + 1}_D"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnD_opening"]))));
                                    control_SystemDiagramV8.Ms_ExvC4_Name = $"EEVC-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_4}";
                                    control_SystemDiagramV8.Ms_ExvD4_Name = $"EEVD-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_4}";
                                }
                                else
                                {
                                    // Slot 4 likewise takes iduData[2] after one merge
                                    // continuation, or iduData[3] with no merges.
                                    if ((control_SystemDiagramV8.Ms_Merge_1 || control_SystemDiagramV8.Ms_Merge_2) && iduData.Length > 2)
                                    {
                                        SetIdu4Info(iduData?[2], ms_row);
                                    }
                                    if (!control_SystemDiagramV8.Ms_Merge_1 && !control_SystemDiagramV8.Ms_Merge_2 && iduData.Length > 3)
                                    {
                                        SetIdu4Info(iduData?[3], ms_row);
                                    }
                                }
                            }
                            // Slots 5 and 6 follow the same merge pattern from iduData_ms, with
                            // valve columns read from msData instead of ms_row.
                            if (iduData_ms != null)
                            {
                                if (iduData_ms.Length >= 1 && iduData_ms[0] != null)
                                {
                                    control_SystemDiagramV8.Idu_RunMode_5 = (RunModeEnum)util.Extensions.ToInt(iduData_ms[0]["Run_mode"]);
                                    control_SystemDiagramV8.Idu_FanSpeed_5 = System.Convert.ToInt32(iduData_ms[0]["Fan_speed"]);
                                    control_SystemDiagramV8.Idu_Exv_5 = System.Convert.ToDouble(iduData_ms[0]["Electronic_ex"]);
                                    control_SystemDiagramV8.Idu_T1_5 = System.Convert.ToDouble(iduData_ms[0]["Inner_board_t1"]);
                                    control_SystemDiagramV8.Idu_T2_5 = System.Convert.ToDouble(iduData_ms[0]["Indoor_temp_t2"]);
                                    control_SystemDiagramV8.Idu_T2A_5 = System.Convert.ToDouble(Verify(iduData_ms[0]["Indoor_temp_t2a"]));
                                    control_SystemDiagramV8.Idu_T2B_5 = System.Convert.ToDouble(Verify(iduData_ms[0]["Indoor_temp_t2b"]));
                                    control_SystemDiagramV8.Idu_Rotate_speed_5 = System.Convert.ToInt32(Verify(iduData_ms[0]["Rotate_speed"]));
                                    control_SystemDiagramV8.Idu_Ms_Pipeorifice_5 = System.Convert.ToInt32(Verify(iduData_ms[0]["Binding_mid_num"]));
                                    // When msData is null the opening factor becomes 0, so the
                                    // valve reads 0. For example, Binding_mid_num 4 reads
                                    // Ms_exv5_C from msData.
                                    control_SystemDiagramV8.Ms_F_ExvC1 = util.Extensions.ToInt(Math.Round(util.Extensions.ToDouble((msData?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_5 + 1}_C"])) * 0.01 * (msData != null ? util.Extensions.ToDouble(msData["ExvnC_opening"]) : 0)));
                                    control_SystemDiagramV8.Ms_F_ExvD1 = util.Extensions.ToInt(Math.Round(util.Extensions.ToDouble((msData?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_5 + 1}_D"])) * 0.01 * (msData != null ? util.Extensions.ToDouble(msData["ExvnD_opening"]) : 0)));
                                    control_SystemDiagramV8.Ms_F_ExvC1_Name = $"EEVC-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_5}";
                                    control_SystemDiagramV8.Ms_F_ExvD1_Name = $"EEVD-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_5}";
                                    control_SystemDiagramV8.Ms_Merge_5 = GetMerge(control_SystemDiagramV8.Idu_Ms_Pipeorifice_5, msData);
                                    control_SystemDiagramV8.Idu_Address_5 = System.Convert.ToInt32(iduData_ms[0]["Idu"]);
                                }
                                // This continuation indexes msData directly. Ms_Merge_5 is set
                                // from GetMerge, which returns false when msData is null.
                                if(control_SystemDiagramV8.Ms_Merge_5)
                                {
                                    control_SystemDiagramV8.Idu_Ms_Pipeorifice_6 = control_SystemDiagramV8.Idu_Ms_Pipeorifice_5 + 1;
                                    control_SystemDiagramV8.Ms_F_ExvC2 = util.Extensions.ToInt(Math.Round(System.Convert.ToDouble((msData[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_6 + 1}_C"])) * 0.01 * System.Convert.ToDouble(msData["ExvnC_opening"])));
                                    control_SystemDiagramV8.Ms_F_ExvD2 = util.Extensions.ToInt(Math.Round(System.Convert.ToDouble((msData[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_6 + 1}_D"])) * 0.01 * System.Convert.ToDouble(msData["ExvnD_opening"])));
                                    control_SystemDiagramV8.Ms_F_ExvC2_Name = $"EEVC-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_6}";
                                    control_SystemDiagramV8.Ms_F_ExvD2_Name = $"EEVD-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_6}";
                                }
                                else
                                {
                                    // When not merged, slot 6 shows the second MS IDU row and sets
                                    // Ms_Merge_6 from its own orifice.
                                    if (iduData_ms.Length >= 2)
                                    {
                                        control_SystemDiagramV8.Idu_RunMode_6 = (RunModeEnum)util.Extensions.ToInt(iduData_ms[1]["Run_mode"]);
                                        control_SystemDiagramV8.Idu_FanSpeed_6 = System.Convert.ToInt32(iduData_ms[1]["Fan_speed"]);
                                        control_SystemDiagramV8.Idu_Exv_6 = System.Convert.ToDouble(iduData_ms[1]["Electronic_ex"]);
                                        control_SystemDiagramV8.Idu_T1_6 = System.Convert.ToDouble(iduData_ms[1]["Inner_board_t1"]);
                                        control_SystemDiagramV8.Idu_T2_6 = System.Convert.ToDouble(iduData_ms[1]["Indoor_temp_t2"]);
                                        control_SystemDiagramV8.Idu_T2A_6 = System.Convert.ToDouble(Verify(iduData_ms[1]["Indoor_temp_t2a"]));
                                        control_SystemDiagramV8.Idu_T2B_6 = System.Convert.ToDouble(Verify(iduData_ms[1]["Indoor_temp_t2b"]));
                                        control_SystemDiagramV8.Idu_Rotate_speed_6 = System.Convert.ToInt32(Verify(iduData_ms[1]["Rotate_speed"]));
                                        control_SystemDiagramV8.Idu_Ms_Pipeorifice_6 = System.Convert.ToInt32(Verify(iduData_ms[1]["Binding_mid_num"]));
                                        control_SystemDiagramV8.Ms_F_ExvC2 = util.Extensions.ToInt(Math.Round(util.Extensions.ToDouble((msData?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_6 + 1}_C"])) * 0.01 * (msData != null ? util.Extensions.ToDouble(msData["ExvnC_opening"]) : 0)));
                                        control_SystemDiagramV8.Ms_F_ExvD2 = util.Extensions.ToInt(Math.Round(util.Extensions.ToDouble((msData?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_6 + 1}_D"])) * 0.01 * (msData != null ? util.Extensions.ToDouble(msData["ExvnD_opening"]) : 0)));
                                        control_SystemDiagramV8.Ms_F_ExvC2_Name = $"EEVC-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_6}";
                                        control_SystemDiagramV8.Ms_F_ExvD2_Name = $"EEVD-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_6}";
                                        control_SystemDiagramV8.Ms_Merge_6 = GetMerge(control_SystemDiagramV8.Idu_Ms_Pipeorifice_6, msData);
                                        control_SystemDiagramV8.Idu_Address_6 = System.Convert.ToInt32(iduData_ms[1]["Idu"]);
                                    }
                                }
                            }
                            // Main MS values. The three EXV openings use the same
                            // percentage-times-opening formula as above; for example, Ms_exv1 of
                            // 25 with Exv1_opening 480 gives 120.
                            if (ms_row != null)
                            {
                                control_SystemDiagramV8.Ms_Tm1 = System.Convert.ToDouble(ms_row["Ms_Tm1"]);
                                control_SystemDiagramV8.Ms_Tm2 = System.Convert.ToDouble(ms_row["Ms_Tm2"]);
                                control_SystemDiagramV8.Ms_Tm4 = System.Convert.ToDouble(ms_row["Ms_Tm4"]);
                                control_SystemDiagramV8.Ms_Ps1 = System.Convert.ToDouble(ms_row["Ms_ps1"]);
                                control_SystemDiagramV8.Ms_Ps2 = System.Convert.ToDouble(ms_row["Ms_ps2"]);
                                control_SystemDiagramV8.Ms_Ps3 = System.Convert.ToDouble(ms_row["Ms_ps3"]);
                                control_SystemDiagramV8.Ms_Exv1 = util.Extensions.ToInt(Math.Round(util.Extensions.ToDouble((ms_row?["Ms_exv1"])) * 0.01 * System.Convert.ToDouble(ms_row["Exv1_opening"])));
                                control_SystemDiagramV8.Ms_Exv2 = util.Extensions.ToInt(Math.Round(util.Extensions.ToDouble((ms_row?["Ms_exv2"])) * 0.01 * System.Convert.ToDouble(ms_row["Exv2_opening"])));
                                control_SystemDiagramV8.Ms_Exv3 = util.Extensions.ToInt(Math.Round(util.Extensions.ToDouble((ms_row?["Ms_exv3"])) * 0.01 * System.Convert.ToDouble(ms_row["Exv3_opening"])));
                                control_SystemDiagramV8.Ms_SVMC1 = ms_row["Ms_SVMC1"].ToString();
                            }
                            // Selected MS values, including its address, which MsCancelSelect
                            // resets to -1.
                            if (msData != null)
                            {
                                control_SystemDiagramV8.Ms_F_Address=System.Convert.ToInt32(msData["address"]);
                                control_SystemDiagramV8.Ms_F_Tm2 = System.Convert.ToDouble(msData["Ms_Tm2"]);
                                control_SystemDiagramV8.Ms_F_Tm3 = System.Convert.ToDouble(msData["Ms_Tm3"]);
                                control_SystemDiagramV8.Ms_F_Tm4 = System.Convert.ToDouble(msData["Ms_Tm4"]);
                                control_SystemDiagramV8.Ms_F_Exv2 = util.Extensions.ToInt(Math.Round(util.Extensions.ToDouble((msData?["Ms_exv2"])) * 0.01 * System.Convert.ToDouble(msData["Exv2_opening"])));
                            }


                        }
                        if (control_SystemDiagramV6 != null)
                        {
                            // The V6 path re-queries system, ODU and IDU rows from the all-data
                            // tables on each pass, instead of using rows cached by LoadIduLoad.
                            DataRow sysRow = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetSystemAllData()?.Select($"sys='{SystemInfo.Instance.SystemAddress}'")?.FirstOrDefault();
                            DataRow oduRow = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduAllData()?.Select(String.Format("odu='{0}'", oduSelectAddress))?.FirstOrDefault();
                            // Uses one query for all checked IDs: IDs 3, 5 and 8 give idu in
                            // (3,5,8). Rows come back in the order DataTable.Select returns them,
                            // which need not match the check order, and that order sets slots 1 to
                            // 3.
                            if (combox_selectIdu.ChekedItems.Count > 0)
                            {
                                iduData = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduAllData()?.Select($"idu in ({string.Join(",", combox_selectIdu.ChekedItems.Select(s => s.ID))})");
                            }
                            else
                            {
                                iduData = null;
                            }
                            // The ODU run mode is parsed from the RunningMode text by keyword.
                            if (sysRow != null)
                            {
                                control_SystemDiagramV6.Odu_RunMode = GetIduRunMode(sysRow["RunningMode"].ToString());
                            }
                            if (oduRow != null)
                            {
                                // Same fault-to-switch mapping as on the V8 path: "--" gives the
                                // member for 1 in both HPS and LPS.
                                control_SystemDiagramV6.Odu_HPS = ((CommonOpenEnum)Convert.ToInt32(oduRow["Odu_fault"].ToString() == "--")).ToString();
                                control_SystemDiagramV6.Odu_LPS = ((CommonOpenEnum)Convert.ToInt32(oduRow["Odu_fault"].ToString() == "--")).ToString();
                                control_SystemDiagramV6.Odu_FanSpeed1 = System.Convert.ToInt32(oduRow["windProfile1"]);
                                control_SystemDiagramV6.Odu_FanSpeed2 = System.Convert.ToInt32(oduRow["windProfile2"]);
                                control_SystemDiagramV6.Odu_CompressorSpeed1 = System.Convert.ToInt32(oduRow["Compressor1Frequency"]);
                                control_SystemDiagramV6.Odu_CompressorSpeed2 = System.Convert.ToInt32(oduRow["Compressor2Frequency"]);
                                control_SystemDiagramV6.Odu_T3 = System.Convert.ToDouble(oduRow["T3"]);
                                control_SystemDiagramV6.Odu_T4 = System.Convert.ToDouble(oduRow["T4"]);
                                control_SystemDiagramV6.Odu_T6A = System.Convert.ToDouble(oduRow["T6a"]);
                                control_SystemDiagramV6.Odu_T6B = System.Convert.ToDouble(oduRow["T6b"]);
                                control_SystemDiagramV6.Odu_T7C1 = System.Convert.ToDouble(oduRow["oduDeviceExhaustTemp1"]);
                                control_SystemDiagramV6.Odu_T7C2 = System.Convert.ToDouble(oduRow["oduDeviceExhaustTemp2"]);
                                control_SystemDiagramV6.Odu_Tf = System.Convert.ToDouble(oduRow["RefrigerantHeatDissipationTemp"]);
                                control_SystemDiagramV6.Odu_Sv2 = oduRow["Sv2"].ToString();
                                control_SystemDiagramV6.Odu_Sv4 = oduRow["Sv4"].ToString();
                                control_SystemDiagramV6.Odu_Sv5 = oduRow["Sv5"].ToString();
                                control_SystemDiagramV6.Odu_Sv6 = oduRow["Sv6"].ToString();
                                control_SystemDiagramV6.Odu_Sv7 = oduRow["Sv7"].ToString();
                                control_SystemDiagramV6.Odu_Sv8A = oduRow["Sv8"].ToString();
                                control_SystemDiagramV6.Odu_Sv8B = oduRow["Sv8b"].ToString();
                                control_SystemDiagramV6.Odu_Sv9 = oduRow["Sv9"].ToString();
                                control_SystemDiagramV6.Odu_ExvA = System.Convert.ToInt32(oduRow["OduDeviceElectronicExpansion1"]);
                                control_SystemDiagramV6.Odu_ExvB = System.Convert.ToInt32(oduRow["OduDeviceElectronicExpansion2"]);
                                control_SystemDiagramV6.Odu_ExvC = System.Convert.ToInt32(oduRow["OduDeviceElectronicExpansion3"]);
                                control_SystemDiagramV6.Odu_PE = System.Convert.ToDouble(oduRow["LowerPressure"]);
                                control_SystemDiagramV6.Odu_Heat1 = oduRow["ElectricAuxiliaryHeat1"].ToString();
                                control_SystemDiagramV6.Odu_Heat2 = oduRow["ElectricAuxiliaryHeat2"].ToString();
                                control_SystemDiagramV6.Odu_St1 = oduRow["St1"].ToString();
                            }
                            if (iduData != null)
                            {
                                if (iduData.Length >= 1 && iduData[0] != null)
                                {
                                    control_SystemDiagramV6.Idu_Address_1 = System.Convert.ToInt32(iduData[0]["Idu"]);
                                    control_SystemDiagramV6.Idu_RunMode_1 = GetIduRunMode(iduData[0]["RunMode"].ToString());
                                    control_SystemDiagramV6.Idu_FanSpeed_1 = util.Extensions.ToInt(iduData[0]["WindSpeed"]);
                                    control_SystemDiagramV6.Idu_Exv_1 = System.Convert.ToDouble(util.Extensions.ToDouble(iduData[0]["Exv"]));
                                    control_SystemDiagramV6.Idu_T1_1 = System.Convert.ToDouble(util.Extensions.ToDouble(iduData[0]["IduT1Temperature"]));
                                    control_SystemDiagramV6.Idu_T2_1 = System.Convert.ToDouble(util.Extensions.ToDouble(iduData[0]["IduT2Temperature"]));
                                    control_SystemDiagramV6.Idu_T2B_1 = System.Convert.ToDouble(util.Extensions.ToDouble(iduData[0]["IduT2bTemperature"]));
                                }
                                if (iduData.Length >= 2 && iduData[1] != null)
                                {
                                    control_SystemDiagramV6.Idu_Address_2 = System.Convert.ToInt32(iduData[1]["Idu"]);
                                    control_SystemDiagramV6.Idu_RunMode_2 = GetIduRunMode(iduData[1]["RunMode"].ToString());
                                    control_SystemDiagramV6.Idu_FanSpeed_2 = util.Extensions.ToInt(iduData[1]["WindSpeed"]);
                                    control_SystemDiagramV6.Idu_Exv_2 = System.Convert.ToDouble(util.Extensions.ToDouble(iduData[1]["Exv"]));
                                    control_SystemDiagramV6.Idu_T1_2 = System.Convert.ToDouble(util.Extensions.ToDouble(iduData[1]["IduT1Temperature"]));
                                    control_SystemDiagramV6.Idu_T2_2 = System.Convert.ToDouble(util.Extensions.ToDouble(iduData[1]["IduT2Temperature"]));
                                    control_SystemDiagramV6.Idu_T2B_2 = System.Convert.ToDouble(util.Extensions.ToDouble(iduData[1]["IduT2bTemperature"]));
                                }
                                if (iduData.Length >= 3 && iduData[2] != null)
                                {
                                    control_SystemDiagramV6.Idu_Address_3 = System.Convert.ToInt32(iduData[2]["Idu"]);
                                    control_SystemDiagramV6.Idu_RunMode_3 = GetIduRunMode(iduData[2]["RunMode"].ToString());
                                    control_SystemDiagramV6.Idu_FanSpeed_3 = util.Extensions.ToInt(iduData[2]["WindSpeed"]);
                                    control_SystemDiagramV6.Idu_Exv_3 = System.Convert.ToDouble(util.Extensions.ToDouble(iduData[2]["Exv"]));
                                    control_SystemDiagramV6.Idu_T1_3 = System.Convert.ToDouble(util.Extensions.ToDouble(iduData[2]["IduT1Temperature"]));
                                    control_SystemDiagramV6.Idu_T2_3 = System.Convert.ToDouble(util.Extensions.ToDouble(iduData[2]["IduT2Temperature"]));
                                    control_SystemDiagramV6.Idu_T2B_3 = System.Convert.ToDouble(util.Extensions.ToDouble(iduData[2]["IduT2bTemperature"]));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                    // The exception is logged and the loop carries on, so one bad row costs one
                    // pass, not the task.
                    log.Error(ex);

                }
            }

        }
        /// <summary>
        /// Defaults to 制冷 for any text. Heat keywords switch it to 制热, and off keywords, tested
        /// second, override both; for example, text containing both "Heat" and "OFF" gives 关机.
        /// </summary>
        private model.SystemDiagramRunmode GetIduRunMode(string strValue)
        {
            model.SystemDiagramRunmode runMode = model.SystemDiagramRunmode.制冷;
            if (strValue.Contains("热") || strValue.Contains("采暖") || strValue.Contains("Heat") || strValue.Contains("熱"))
            {
                runMode = model.SystemDiagramRunmode.制热;
            }
            if (strValue.Contains("关机") || strValue.Contains("OFF") || strValue.Contains("Shutdown") || strValue.Contains("關"))
            {
                runMode = model.SystemDiagramRunmode.关机;
            }
            return runMode;
        }

        /// <summary>
        /// Back button: raises the Close delegate if a host set it; the view does not unload itself
        /// here.
        /// </summary>
        private void Back_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Close?.Invoke();
        }
        /// <summary>
        /// 类型验证
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private string Verify(object obj)
        {
            // A DBNull becomes "0", so the Convert calls that wrap Verify parse it as zero; any
            // other object yields its ToString text.
            if (obj is DBNull)
            {
                return "0";
            }
            return obj.ToString();
        }
        /// <summary>
        /// Fills V8 slot 2 from one IDU row and ms_row. It sets Ms_Merge_2 from the row's orifice
        /// so DataRefresh can decide whether slot 3 continues it. A null row leaves slot 2 as it
        /// was.
        /// </summary>
        private void SetIdu2Info(DataRow row, DataRow ms_row)
        {
            if (row != null)
            {
                control_SystemDiagramV8.Idu_RunMode_2 = (RunModeEnum)util.Extensions.ToInt(row["Run_mode"]);
                control_SystemDiagramV8.Idu_FanSpeed_2 = System.Convert.ToInt32(row["Fan_speed"]);
                control_SystemDiagramV8.Idu_Exv_2 = System.Convert.ToDouble(row["Electronic_ex"]);
                control_SystemDiagramV8.Idu_T1_2 = System.Convert.ToDouble(row["Inner_board_t1"]);
                control_SystemDiagramV8.Idu_T2_2 = System.Convert.ToDouble(row["Indoor_temp_t2"]);
                control_SystemDiagramV8.Idu_T2A_2 = System.Convert.ToDouble(Verify(row["Indoor_temp_t2a"]));
                control_SystemDiagramV8.Idu_T2B_2 = System.Convert.ToDouble(Verify(row["Indoor_temp_t2b"]));
                control_SystemDiagramV8.Idu_Rotate_speed_2 = System.Convert.ToInt32(Verify(row["Rotate_speed"]));
                control_SystemDiagramV8.Idu_Ms_Pipeorifice_2 = System.Convert.ToInt32(Verify(row["Binding_mid_num"]));
                // Same valve formula as slot 1, using this row's orifice; for example, orifice 0
                // reads Ms_exv1_C and Ms_exv1_D.
                control_SystemDiagramV8.Ms_ExvC2 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_2 + 1}_C"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnC_opening"]))));

                control_SystemDiagramV8.Ms_ExvD2 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_2 + 1}_D"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnD_opening"]))));
                control_SystemDiagramV8.Ms_ExvC2_Name = $"EEVC-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_2}";
                control_SystemDiagramV8.Ms_ExvD2_Name = $"EEVD-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_2}";
                control_SystemDiagramV8.Ms_Merge_2 = GetMerge(control_SystemDiagramV8.Idu_Ms_Pipeorifice_2, ms_row);
                control_SystemDiagramV8.Idu_Address_2 = System.Convert.ToInt32(row["Idu"]);
            }
        }

        /// <summary>
        /// Slot 3 counterpart of SetIdu2Info; it sets Ms_Merge_3, which decides how slot 4 is
        /// filled.
        /// </summary>
        private void SetIdu3Info(DataRow row, DataRow ms_row)
        {
            if (row != null)
            {
                control_SystemDiagramV8.Idu_RunMode_3 = (RunModeEnum)util.Extensions.ToInt(row["Run_mode"]);
                control_SystemDiagramV8.Idu_FanSpeed_3 = System.Convert.ToInt32(row["Fan_speed"]);
                control_SystemDiagramV8.Idu_Exv_3 = System.Convert.ToDouble(row["Electronic_ex"]);
                control_SystemDiagramV8.Idu_T1_3 = System.Convert.ToDouble(row["Inner_board_t1"]);
                control_SystemDiagramV8.Idu_T2_3 = System.Convert.ToDouble(row["Indoor_temp_t2"]);
                control_SystemDiagramV8.Idu_T2A_3 = System.Convert.ToDouble(Verify(row["Indoor_temp_t2a"]));
                control_SystemDiagramV8.Idu_T2B_3 = System.Convert.ToDouble(Verify(row["Indoor_temp_t2b"]));
                control_SystemDiagramV8.Idu_Rotate_speed_3 = System.Convert.ToInt32(Verify(row["Rotate_speed"]));
                control_SystemDiagramV8.Idu_Ms_Pipeorifice_3 = System.Convert.ToInt32(Verify(row["Binding_mid_num"]));
                control_SystemDiagramV8.Ms_ExvC3 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_3 + 1}_C"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnC_opening"]))));
                control_SystemDiagramV8.Ms_ExvD3 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_3 + 1}_D"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnD_opening"]))));
                control_SystemDiagramV8.Ms_ExvC3_Name = $"EEVC-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_3}";
                control_SystemDiagramV8.Ms_ExvD3_Name = $"EEVD-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_3}";
                control_SystemDiagramV8.Ms_Merge_3 = GetMerge(control_SystemDiagramV8.Idu_Ms_Pipeorifice_3, ms_row);
                control_SystemDiagramV8.Idu_Address_3 = System.Convert.ToInt32(row["Idu"]);
            }
        }
        /// <summary>
        /// Slot 4 counterpart. Ms_Merge_4 is set, but the layout in DataRefresh stops at slot 4.
        /// </summary>
        private void SetIdu4Info(DataRow row, DataRow ms_row)
        {
            if (row != null)
            {
                control_SystemDiagramV8.Idu_RunMode_4 = (RunModeEnum)util.Extensions.ToInt(row["Run_mode"]);
                control_SystemDiagramV8.Idu_FanSpeed_4 = System.Convert.ToInt32(row["Fan_speed"]);
                control_SystemDiagramV8.Idu_Exv_4 = System.Convert.ToDouble(row["Electronic_ex"]);
                control_SystemDiagramV8.Idu_T1_4 = System.Convert.ToDouble(row["Inner_board_t1"]);
                control_SystemDiagramV8.Idu_T2_4 = System.Convert.ToDouble(row["Indoor_temp_t2"]);
                control_SystemDiagramV8.Idu_T2A_4 = System.Convert.ToDouble(Verify(row["Indoor_temp_t2a"]));
                control_SystemDiagramV8.Idu_T2B_4 = System.Convert.ToDouble(Verify(row["Indoor_temp_t2b"]));
                control_SystemDiagramV8.Idu_Rotate_speed_4 = System.Convert.ToInt32(Verify(row["Rotate_speed"]));
                control_SystemDiagramV8.Idu_Ms_Pipeorifice_4 = System.Convert.ToInt32(Verify(row["Binding_mid_num"]));
                control_SystemDiagramV8.Ms_ExvC4 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_4 + 1}_C"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnC_opening"]))));
                control_SystemDiagramV8.Ms_ExvD4 = util.Extensions.ToInt(Math.Round((util.Extensions.ToDouble(ms_row?[$"Ms_exv{control_SystemDiagramV8.Idu_Ms_Pipeorifice_4 + 1}_D"]) * 0.01) * (util.Extensions.ToDouble(ms_row?["ExvnD_opening"]))));
                control_SystemDiagramV8.Ms_ExvC4_Name = $"EEVC-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_4}";
                control_SystemDiagramV8.Ms_ExvD4_Name = $"EEVD-{control_SystemDiagramV8.Idu_Ms_Pipeorifice_4}";
                control_SystemDiagramV8.Ms_Merge_4 = GetMerge(control_SystemDiagramV8.Idu_Ms_Pipeorifice_4, ms_row);
                control_SystemDiagramV8.Idu_Address_4 = System.Convert.ToInt32(row["Idu"]);
            }
        }
        /// <summary>
        /// Maps an orifice number to the merge column of its pair: 0 and 1 read Pipeline_merge_0_1,
        /// 2 and 3 read Pipeline_merge_2_3, and so on up to 14 and 15. A null row or a number
        /// outside 0 to 15 gives false.
        /// </summary>
        private bool GetMerge(int p, DataRow row)
        {
            if (row == null)
            {
                return false;
            }
            bool isMerge = false;
            switch (p)
            {
                case 0:
                case 1:
                    // Convert.ToBoolean on an int is true for any non-zero value, so a column
                    // value of 2 counts as merged, the same as 1.
                    isMerge = Convert.ToBoolean(Extensions.ToInt(row["Pipeline_merge_0_1"]));
                    break;
                case 2:
                case 3:
                    isMerge = Convert.ToBoolean(Extensions.ToInt(row["Pipeline_merge_2_3"]));
                    break;
                case 4:
                case 5:
                    isMerge = Convert.ToBoolean(Extensions.ToInt(row["Pipeline_merge_4_5"]));
                    break;
                case 6:
                case 7:
                    isMerge = Convert.ToBoolean(Extensions.ToInt(row["Pipeline_merge_6_7"]));
                    break;
                case 8:
                case 9:
                    isMerge = Convert.ToBoolean(Extensions.ToInt(row["Pipeline_merge_8_9"]));
                    break;
                case 10:
                case 11:
                    isMerge = Convert.ToBoolean(Extensions.ToInt(row["Pipeline_merge_10_11"]));
                    break;
                case 12:
                case 13:
                    isMerge = Convert.ToBoolean(Extensions.ToInt(row["Pipeline_merge_12_13"]));
                    break;
                case 14:
                case 15:
                    isMerge = Convert.ToBoolean(Extensions.ToInt(row["Pipeline_merge_14_15"]));
                    break;
                default:
                    break;
            }
            return isMerge;
        }
    }
}
