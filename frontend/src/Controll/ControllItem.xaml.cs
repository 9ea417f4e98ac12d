/*
 * Builds a panel of control widgets for one device type and keeps references to them so they can
 * be read back, set together and searched later. SetData chooses where the entries come from,
 * based on the device type, the protocol version and the user level. It fills BoxWrapPanel on the
 * UI thread and records each widget in one of three lists. AddControllBox and AddControlBox filter
 * configuration entries by authority, level and visibility before creating combo boxes, and linked
 * combo boxes update one another through ControlLinkedEvent. OnSearch and OnUnified work only from
 * the three lists, so they act on whatever the most recent SetData produced.
 */
using backend.dal.modbus;
using constant;
using frontend.Controll;
using handler;
using log4net;
using log4net.Repository.Hierarchy;
using modbus;
using model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DeviceType = frontend.Controll.DeviceType;

namespace Controll
{
    /// <summary>
    /// ControllItem.xaml 的交互逻辑
    /// </summary>
    public partial class ControllItem : UserControl
    {
        private static ILog log = LogManager.GetLogger("ControllItem");

        /// <summary>
        /// 控制组件List
        /// </summary>
        private List<ControllComboBox> controllBoxList = new List<ControllComboBox>();
        /// <summary>
        /// Text boxes for points returned by ModbusPointDataDAL. SetData fills this list only when
        /// the device type is modbus and the user level is developer; otherwise it stays empty
        /// after SetData clears it.
        /// </summary>
        private List<ControllTextBox> controllBoxList_mBus=new List<ControllTextBox>();
        /// <summary>
        /// Same role as controllBoxList_mBus, but holds points from ModbusTcpPointDataDAL and is
        /// filled only for modbus_tcp at the developer level.
        /// </summary>
        private List<ControllTextBox> controllBoxList_mBus_tcp=new List<ControllTextBox>();

        /// <summary>
        /// 系统地址
        /// </summary>
        private int systemAddr;
        /// <summary>
        /// 设备地址
        /// </summary>
        private int deviceAddr;

        /// <summary>
        /// Starts as none. SetData overwrites it, while the DeviceType property setter changes it
        /// without rebuilding the panel.
        /// </summary>
        DeviceType deviceType = DeviceType.none;

        /// <summary>
        /// 当前用户等级
        /// </summary>
        LevelType curLevelType;

        bool isOpen = false;

        public ControllItem(LevelType levelType, DeviceType deviceType)
        {
            InitializeComponent();

            BoxWrapPanel.Children.Clear(); ;

            this.BoxWrapPanel.Orientation = Orientation.Vertical;
            curLevelType = levelType;
            isOpen = true;
            System.Threading.Thread.Sleep(1);

            // SetData runs on a pool thread and routes every panel change through
            // Dispatcher.Invoke, so the constructor returns before any boxes exist. The
            // constructor never assigns systemAddr or deviceAddr, so both are still 0 when they
            // are passed here.
            Task.Run(() =>
            {

                SetData(deviceType, systemAddr, deviceAddr);
            });

        

            // Modbus, Modbus TCP and exp views hide the device picker grid and pull the scroll
            // viewer's top margin up to 0.
            if(deviceType==DeviceType.modbus||deviceType==DeviceType.modbus_tcp||deviceType==DeviceType.exp)
            {
                this.devrice_grid.Visibility=Visibility.Collapsed;
                this.sv.Margin=new Thickness(0,0,6,0);
            }
            
           // The pipe picker always receives addresses 0 to 15, which gives 17 entries once the
           // select-all item is counted.
           List<int> MSadaddress_if = new List<int>();
            for(int i=0;i<16;i++)
            {
                MSadaddress_if.Add(i);
            }
            LoadPipeList(MSadaddress_if);
        }


        /// <summary>
        /// 获取选中设备
        /// </summary>
        /// <returns></returns>
        public List<MultiCbxBaseData> GetSelectDevice()
        {
            // ToList returns a new list, so callers get a snapshot of the checked items that later
            // checking does not change.
            return deviceSelect.ChekedItems.ToList();
        }


        public List<MultiCbxBaseData> GetSelectPipe()
        {
            return pipeSelect.ChekedItems.ToList();
        }

        /// <summary>
        /// 加载设备列表数据
        /// </summary>
        /// <param name="addressList"></param>
        /// <param name="deviceType"></param>
        public void LoadDeviceList(List<int> addressList,DeviceType deviceType)
        {
            try
            {
                List<MultiCbxBaseData> deviceList = new List<MultiCbxBaseData>();
                // ID -1 marks the select-all entry. If the resource key is missing,
                // TryFindResource returns null and the ?. operator leaves the caption null.
                deviceList.Add(new MultiCbxBaseData() { ID = -1, ViewName = TryFindResource("controllItem_msg_selectAll")?.ToString() });

                foreach (int address in addressList)
                {
                    String prefix = String.Empty;

                    // The prefix depends on deviceType. For example, idu with address 3 gives
                    // "IDU-3", ms with address 3 gives the "address" resource text followed by
                    // "-3", and modbus with address 3 gives just "3".
                    switch (deviceType)
                    {
                        case DeviceType.none:
                            break;
                        case DeviceType.idu:
                            prefix = "IDU-";
                            break;
                        case DeviceType.odu:
                            prefix = "ODU-";
                            break;
                        case DeviceType.var:
                            break;
                        case DeviceType.modbus:
                            break;
                        case DeviceType.ms:prefix=TryFindResource("address")?.ToString()+"-";
                            break;
                        case DeviceType.choppingDevice:prefix=TryFindResource("address")?.ToString()+"-";
                            break;
                        default:
                            break;
                    }

                    deviceList.Add(new MultiCbxBaseData() { ID = address, ViewName = prefix + address.ToString() });
                }

                // Only the ms type shows the pipe picker, and it pushes the scroll viewer down by
                // 82 to make room for it.
                if (deviceType==DeviceType.ms)
                {
                    Dispatcher.Invoke(() =>
                    {
                        this.pipe_grid.Visibility=Visibility.Visible;
                        this.sv.Margin=new Thickness(0,82,6,0);
                    });
                }

                // Assigning ItemsSource happens through Dispatcher.Invoke, so this method can be
                // called from a background thread.
                Dispatcher.Invoke(() =>
                {

                    deviceSelect.ItemsSource = deviceList;
                });
                
                
            }
            catch (Exception e)
            {
                log.Error(e);
            }
            

        }
        //ms
        public void LoadPipeList(List<int> addressList)
        {
            try {
                List<MultiCbxBaseData> deviceList = new List<MultiCbxBaseData>();
                deviceList.Add(new MultiCbxBaseData() { ID = -1,  ViewName = this.TryFindResource("controllItem_msg_selectAll")?.ToString() });
                foreach (int address in addressList)
                {
                    // Each pipe caption is the "controllItem_txt_gh1" resource text, a dash, and
                    // the address; for example, address 5 becomes "<text>-5".
                    string text =this.TryFindResource("controllItem_txt_gh1")?.ToString()+ "-";
                    deviceList.Add(new MultiCbxBaseData() { ID = address, ViewName = text + address.ToString() });
                }
                Dispatcher.Invoke(() =>
                {

                    pipeSelect.ItemsSource = deviceList;
                });
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

        }

        /// <summary>
        /// The setter only stores the value; the panel is rebuilt only when SetData runs.
        /// </summary>
        public int SystemAddr
        {
            get
            {
                return systemAddr;
            }

            set
            {

                systemAddr = value;
            }
        }
        public int DeviceAddr
        {
            get
            {
                return deviceAddr;
            }

            set
            {
                deviceAddr = value;
            }
        }

        public DeviceType DeviceType
        {
            get { return deviceType; }
            set { deviceType = value; }
        }

        /// <summary>
        /// Stores the three values, then rebuilds the panel and the three widget lists from scratch
        /// for the given device type. It is meant to run off the UI thread, because every UI change
        /// goes through Dispatcher.Invoke.
        /// </summary>
        public void SetData(DeviceType deviceType, int systemAddr, int deviceAddr)
        {
            this.deviceType=deviceType;
            this.systemAddr = systemAddr;
            this.deviceAddr = deviceAddr;

            // For none, the method returns before anything is cleared, so the previous panel
            // contents and lists stay in place.
            if (deviceType == DeviceType.none)
                return;

            
            this.Dispatcher.Invoke(() =>
            {
                // BeginInit here is paired with the EndInit after all boxes are added, so layout
                // is deferred while the panel is being refilled.
                this.BoxWrapPanel.BeginInit();
                this.BoxWrapPanel.Children.Clear();
            });
            // The combo list and the two Modbus text-box lists are cleared here, matching the
            // cleared panel.
            controllBoxList.Clear();
            controllBoxList_mBus.Clear();
            controllBoxList_mBus_tcp.Clear();
            // Only odu and idu assign tags to this list. For every other type that reaches the
            // final else branch (var, exp, choppingDevice, or modbus below developer level), the
            // loop has nothing to iterate and the panel stays empty. The same is true for idu
            // under V4 or any unlisted protocol version.
            List<string> tagArr = new List<string>();
           
            if (deviceType == DeviceType.odu)
            {

               
                // If the protocol version matches none of these cases, tagArr stays empty and no
                // outdoor-unit boxes are added.
                switch (SystemInfo.Instance.ProtocolVersion)
                {
                    case ProtocolVersionEnum.V8:
                        tagArr = CommandConstants.oduControllKeysV8;
                        break;
                    case ProtocolVersionEnum.V6:
                        tagArr = CommandConstants.oduControllKeysV6;
                        break;
                    case ProtocolVersionEnum.V4:
                        tagArr = CommandConstants.oduControllKeysV4;
                        break;
                } 
            }
            if (deviceType == DeviceType.idu)
            {

                switch (SystemInfo.Instance.ProtocolVersion)
                {
                    case ProtocolVersionEnum.V8:
                        // V8 indoor units copy the shared key list into the local list before
                        // appending "2B_1". Adding the extra key this way leaves the shared
                        // constant list unchanged. V6 uses the shared list as is.
                        tagArr.AddRange( CommandConstants.iduControllKeysV8);
                        tagArr.Add("2B_1");
                        break;
                    case ProtocolVersionEnum.V6:
                        tagArr = CommandConstants.iduControllKeysV6;
                        break;
                }
            }


            // Modbus points are shown only at the developer level. For any other level the code falls
            // through to the tag-based branch in the final else.
            if (deviceType == DeviceType.modbus && curLevelType == LevelType.developer)
            {
                // A null result is skipped without adding anything. Each text box is created
                // inside Dispatcher.Invoke because it is a UI element.
                List<ModbusDevicePointInfo> controlPoints = ModbusPointDataDAL.Instance.GetControllDataList();

                if (controlPoints != null)
                {
                    foreach (ModbusDevicePointInfo item in controlPoints)
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            ControllTextBox controllTextBox = new ControllTextBox();
                            controllTextBox.ModbusDevicePointInfo = item;
                            controllTextBox.DeviceType = deviceType;
                            BoxWrapPanel.Children.Add(controllTextBox);
                            controllBoxList_mBus.Add(controllTextBox);
                        });
                    }
                }
            }
            else if (deviceType == DeviceType.modbus_tcp && curLevelType == LevelType.developer)
            {
                List<ModbusDevicePointInfo> controlPoints = ModbusTcpPointDataDAL.Instance.GetControllDataList();

                if (controlPoints != null)
                {
                    foreach (ModbusDevicePointInfo item in controlPoints)
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            ControllTextBox controllTextBox = new ControllTextBox();
                            controllTextBox.ModbusDevicePointInfo = item;
                            controllTextBox.DeviceType = deviceType;
                            BoxWrapPanel.Children.Add(controllTextBox);
                            controllBoxList_mBus_tcp.Add(controllTextBox);
                        });
                    }
                }
            }
            else if (deviceType == DeviceType.ms)
            {
                // The ms branch always uses the V8 key list, whatever SystemInfo reports as the
                // protocol version.
                List<string> tagArr_ms = constant.CommandConstants.msControllKeysV8;
                foreach (String tag in tagArr_ms)
                {
                    List<ControlDeviceConfigData> dataList = ControlDeviceHandler.Instance.GetControllDataList(tag);
                    foreach (ControlDeviceConfigData data in dataList)
                    {
                        // Entries named "模板" are skipped, in both the ms branch and the tag
                        // branch.
                        if (data.name != "模板")
                            this.Dispatcher.Invoke(() =>
                            {
                                AddControllBox(data);
                                
                                //裁剪设备模板时，部分下拉框内容会显示提前
                                System.Windows.Forms.Application.DoEvents();
                            });
                    }
                }
            }
            else
            {
                // Each tag's configuration entries go through AddControllBox, which applies the
                // authority and level filters.
                foreach (String tag in tagArr)
                {
                    // Tags containing "2D" are skipped in this branch only; the ms branch does not
                    // apply this filter.
                    if (tag.Contains("2D"))
                    {
                        continue;
                    }
                  
                    List<ControlDeviceConfigData> dataList = ControlDeviceHandler.Instance.GetControllDataList(tag);

                    foreach (ControlDeviceConfigData data in dataList)
                    {
                        if (data.name != "模板")
                            this.Dispatcher.Invoke(() =>
                            {
                                AddControllBox(data);
                               
                                //裁剪设备模板时，部分下拉框内容会显示提前
                                System.Windows.Forms.Application.DoEvents();
                            });
                    }
                }

            }

            // Layout resumes only after every box has been added.
            this.Dispatcher.Invoke(() =>
            {
                this.BoxWrapPanel.EndInit();
            });
        }

        /// <summary>
        /// 添加组件
        /// </summary>
        private void AddControllBox(ControlDeviceConfigData data)
        {

            // A merged entry becomes a single combo box built from GetMergeDBobject, and its own
            // parameter list is not examined.
            if (data.isMerge)
            {
                // When the current authority is 555, the entry's authority must match it exactly.
                // Any other authority accepts entries at or below it. In both cases the entry's
                // level must equal the current user level.
                if ((int)AuthorityConstants.curAuthority == 555)
                {
                    if ((int)AuthorityConstants.curAuthority == data.authority && curLevelType == (LevelType)data.level)
                    {
                        ControllComboBox box = new ControllComboBox(data.GetMergeDBobject(), this);
                        // Merged boxes get an empty handler, so selecting in them never updates
                        // linked boxes.
                        box.ControlLinkedEvent += (arg1, arg2, obj) =>
                        {
                        };
                        BoxWrapPanel.Children.Add(box);
                        controllBoxList.Add(box);
                    }
                }
                else
                {
                    if ((int)AuthorityConstants.curAuthority >= data.authority && curLevelType == (LevelType)data.level)
                    {
                        ControllComboBox box = new ControllComboBox(data.GetMergeDBobject(), this);
                        box.ControlLinkedEvent += (arg1, arg2, obj) =>
                        {
                        };
                        BoxWrapPanel.Children.Add(box);
                        controllBoxList.Add(box);
                    }
                }
                // Returning here stops a merged entry from also being processed by the
                // per-parameter loop below.
                return;
            }

            List<DeviceCommandParameterInformation> dataList = data.myDev_list;
            for (int i = 0; i < dataList.Count; i++)
            {
                // valueToSet is reset from values every time the panel is built, so earlier
                // selections on these parameter objects are overwritten.
                dataList[i].valueToSet = dataList[i].values;
                // Worked example: with authority 3, a visible parameter with authority 2 and a
                // matching level is shown. With authority 555, that same parameter is hidden,
                // because 2 is not equal to 555.
                if ((int)AuthorityConstants.curAuthority == 555)
                {
                    if ((int)AuthorityConstants.curAuthority == dataList[i].authority && curLevelType == (LevelType)dataList[i].level && dataList[i].visible == 1)
                    {
                        AddControlBox(dataList[i]);
                    }
                }
                else
                {
                    if ((int)AuthorityConstants.curAuthority >= dataList[i].authority && curLevelType == (LevelType)dataList[i].level && dataList[i].visible == 1)
                    {
                        AddControlBox(dataList[i]);
                    }
                }


            }
        }

        private void AddControlBox(DeviceCommandParameterInformation information)
        {
            try
            {
                //控制组件
                ControllComboBox box = new ControllComboBox(information, this);
                // When a box raises its event with a linked tag other than -1, every other box
                // whose linkedTAG matches arg1 and whose key matches arg2 gets SetSelectIndex.
                // This keeps linked boxes in step with one another.
                box.ControlLinkedEvent += (arg1, arg2, obj) =>
                {
                    if (!arg1.Equals(-1))
                    {
                        // The loop walks the panel's current children, not controllBoxList, so
                        // boxes removed by an active search filter are not updated. Each child is
                        // cast to ControllComboBox.
                        foreach (ControllComboBox item in BoxWrapPanel.Children)
                        {
                            if (item.linkedTAG.Equals(arg1) && item.GetKey().Equals(arg2))
                            {
                                // The box that raised the event is skipped, so it is not reset by
                                // its own change.
                                if (obj != item)
                                {
                                    item.SetSelectIndex();
                                }
                            }
                        }
                    }                  

                };
                BoxWrapPanel.Children.Add(box);
                controllBoxList.Add(box);
            }
            catch (Exception e)
            {
                log.Error(e);
            }

        }


        /// <summary>
        /// The live list is returned, not a copy, so the next SetData clears it under any caller
        /// that is still holding it.
        /// </summary>
        public List<ControllComboBox> GetComboList()
        {
            return controllBoxList;
        }

        public List<ControllTextBox> GetmBusList()
        {
            return controllBoxList_mBus;
        }

        public List<ControllTextBox> GetmBusTcpList()
        {
            return controllBoxList_mBus_tcp;
        }

        /// <summary>
        /// 统一设置 触发单选逻辑
        /// </summary>
        /// <param name="isUnified"></param>
        public void OnUnified (bool isUnified)
        {
            // The unified flag is passed to every recorded widget; widgets hidden by a search
            // still receive it.
            try
            {
                foreach (ControllComboBox item in controllBoxList)
                {
                    item.OnUnifiedControl(isUnified);

                }

                foreach (ControllTextBox item in controllBoxList_mBus)
                {
                    item.OnUnifiedControl(isUnified);
                }

                foreach (ControllTextBox item in controllBoxList_mBus_tcp)
                {
                    item.OnUnifiedControl(isUnified);
                }
            }
            catch (Exception e )
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// Rebuilds the panel from the three lists, keeping only widgets whose ContentName contains
        /// the search text. Widgets are never destroyed, so clearing the search restores them all.
        /// </summary>
        internal void OnSearch(string searchStr)
        {
            try
            {
                BoxWrapPanel.Children.Clear();
                // An empty string restores every widget in list order: combo boxes first, then
                // Modbus, then Modbus TCP.
                if (searchStr == "")
                {
                    foreach (ControllComboBox item in controllBoxList)
                    {
                        BoxWrapPanel.Children.Add(item);
                    }
                    foreach (ControllTextBox item in controllBoxList_mBus)
                    {
                        BoxWrapPanel.Children.Add(item);
                    }
                    foreach (ControllTextBox item in controllBoxList_mBus_tcp)
                    {
                        BoxWrapPanel.Children.Add(item);
                    }
                }
                else
                {
                    // string.Contains is ordinal and case-sensitive. A null searchStr makes
                    // Contains throw, and because the panel was cleared first, the catch logs the
                    // error and leaves the panel empty.
                    foreach (ControllComboBox item in controllBoxList)
                    {
                        if (item.ContentName.Contains(searchStr))
                        {
                            BoxWrapPanel.Children.Add(item);
                        }

                    }
                    foreach (ControllTextBox item in controllBoxList_mBus)
                    {
                        if (item.ContentName.Contains(searchStr))
                        {
                            BoxWrapPanel.Children.Add(item);
                        }

                    }
                    foreach (ControllTextBox item in controllBoxList_mBus_tcp)
                    {
                        if (item.ContentName.Contains(searchStr))
                        {
                            BoxWrapPanel.Children.Add(item);
                        }

                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);

            }
        }
    }
}
