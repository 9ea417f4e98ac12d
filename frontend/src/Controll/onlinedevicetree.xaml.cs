/*
 * Builds and maintains a tree of online devices as three collapsible groups of OnlineDeviceItem
 * rows: ODUs, IDUs, and middleware, where MS and CD devices share one group. Each row is stacked
 * by a top margin of 30 times its index. LoadView clears every group and rebuilds it from the
 * monitor service lists, while the Refresh methods only append addresses not yet shown. Row
 * clicks, select-all icons, the SYS icon and the programmatic select methods all report through
 * the single CheckStatus event. The load and refresh paths fetch lists on the calling thread and
 * marshal grid changes through Dispatcher.Invoke.
 */
using handler;
using model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace frontend.Controll
{
    /// <summary>
    /// OnlineDeviceTree.xaml 的交互逻辑
    /// </summary>
    public partial class OnlineDeviceTree : UserControl
    {
        //检测联网状态事件
        public event OnlineDeviceItem.CheckStatusHandler CheckStatus;
        /// <summary>
        /// The three expand flags start true because every group opens expanded; is_select_all,
        /// is_select_all_idu and is_select_all_ms hold the ODU, IDU and middleware select-all
        /// icons' states, so each icon toggles from its own state.
        /// </summary>
        bool isOduPut = true, isIduPut = true, isMsPut = true,is_select_all = false,is_select_sys= false,is_select_all_idu = false,is_select_all_ms = false;

        public OnlineDeviceTree()
        {
            InitializeComponent();

            // All three expand icons share one handler, which tells the groups apart by the name
            // of the grid two levels above the clicked image.
            odu_put.MouseUp += Put_MouseUp;
            idu_put.MouseUp += Put_MouseUp;
            middleware_put.MouseUp += Put_MouseUp;
        }

        /// <summary>
        /// 伸缩树形界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Put_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The icon's grandparent is cast to Grid. Any name other than group_odu or group_idu
            // falls through to the middleware branch, so another group would need its own branch.
            var put = (Image)sender;
            var group = (Grid)((FrameworkElement)put.Parent).Parent;
            if (group.Name.Equals("group_odu"))
            {
                if (isOduPut)
                {
                    // Collapsing fixes the group at 30, the height of one device row, so only its
                    // top 30 units stay visible. NaN (Auto) later restores sizing to the content.
                    group.Height = 30;
                    odu_put.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_retract3x);
                }
                else
                {
                    group.Height = double.NaN;
                    odu_put.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_pull_down3x);
                }
                // The flag flips after the change, so successive clicks alternate collapse and
                // expand, starting from expanded.
                isOduPut = !isOduPut;
            }
            else if (group.Name.Equals("group_idu"))
            {
                if (isIduPut)
                {
                    group.Height = 30;
                    idu_put.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_retract3x);
                }
                else
                {
                    group.Height = double.NaN;
                    idu_put.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_pull_down3x);
                }
                isIduPut = !isIduPut;
            }
            else
            {
                if (isMsPut)
                {
                    group.Height = 30;
                    middleware_put.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_retract3x);
                }
                else
                {
                    group.Height = double.NaN;
                    middleware_put.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_pull_down3x);
                }
                isMsPut = !isMsPut;
            }
        }

        /// <summary>
        /// 加载UI
        /// </summary>
        /// <param name="isVisibility"></param>
        public void Load(bool isVisibility = false)
        {
            try
            {
                // Visibility is set through the dispatcher so Load can be called from a worker
                // thread. Hidden, unlike Collapsed, keeps the SYS icon's layout space.
                this.Dispatcher.Invoke(() =>
                {
                    if (isVisibility)
                    {
                        select_sys.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        select_sys.Visibility = Visibility.Hidden;
                    }
                });

                // LoadView runs on the calling thread and fetches the service lists there,
                // marshalling only the grid changes.
                LoadView();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 在线设备集合
        /// </summary>
        private void LoadView()
        {
            try
            {
                #region 获取集合

                //获取所有在线对应设备存储号
                List<int> oduLists = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists();
                // IDU entries carry an address and an IDU type, while the ODU list holds plain
                // addresses.
                List<OnLineIdu> iduLists = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineLists_Practical();

                // All three groups are emptied before rebuilding, so earlier rows and their ticks
                // are discarded. The select-all and SYS flags are left unchanged.
                this.Dispatcher.Invoke(() =>
                {
                    grid_odu.Children.Clear();
                    grid_idu.Children.Clear();
                    grid_middleware.Children.Clear();
                });
                #endregion

                //在UI上插入ODU
                for (int i = 0; i < oduLists.Count(); i++)
                {
                    // Invoke is synchronous, so the loop index captured by the lambda still holds
                    // this iteration's value when CreateOdu runs. That index becomes the row's
                    // vertical slot.
                    this.Dispatcher.Invoke(() =>
                    {
                        CreateOdu(oduLists[i], i);
                    });
                }
                //在UI上插入IDU
                for (int i = 0; i < iduLists.Count(); i++)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        CreateIdu(iduLists[i], i);
                    });
                }
                //在UI上插入中间件

                #region 实际
                var msLists = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical();

                for (int i = 0; i < msLists.Count(); i++)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        // MS and CD items share grid_middleware, so the CD rows below continue
                        // after the MS rows.
                        CreateMiddleware(msLists[i], i, DeviceTypeEnum.Ms);
                    });
                }
                var cdLists = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetCDOnLineLists_Practical();
                for (int i = 0; i < cdLists.Count(); i++)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        // With 2 MS devices, the first CD device gets index 2, which gives it a
                        // top margin of 60.
                        CreateMiddleware(cdLists[i], msLists.Count() + i, DeviceTypeEnum.ChoppingDevice);
                    });
                }
                #endregion

                // DoEvents processes the messages waiting in the Windows Forms queue before
                // LoadView returns.
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #region ODU相关
        /// <summary>
        /// Labels the row ODU-address, places it at a top margin of 30 times num and wires its
        /// clicks to the tree's CheckStatus. Because it creates and adds a WPF control, it runs on
        /// the UI thread.
        /// </summary>
        private void CreateOdu(int address, int num)
        {
            OnlineDeviceItem onlineDevice = new OnlineDeviceItem();
            onlineDevice.SetText = $"ODU-{address}";
            onlineDevice.DeviceType = DeviceTypeEnum.ODU;
            onlineDevice.DeviceAddress = address;
            onlineDevice.Margin = new Thickness(0, 30 * num, 0, 0);
            onlineDevice.HorizontalAlignment = HorizontalAlignment.Left;
            onlineDevice.VerticalAlignment = VerticalAlignment.Top;
            onlineDevice.CheckStatus += OnlineDeviceItem_CheckStatus;
            grid_odu.Children.Add(onlineDevice);
        }
        /// <summary>
        /// 刷新ODU在线设备
        /// </summary>
        public void RefreshODU()
        {
            // Any exception during the ODU refresh is discarded, and rows already added stay.
            // RefreshIDU and RefreshMiddleware have no handler, so their exceptions reach the
            // caller.
            try
            {
                // Refresh only adds rows: addresses that have left the online list keep their
                // rows.
                List<int> odulist = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists();
                // Addresses already shown are captured once before the loop, and each listed
                // address is compared against this snapshot.
                List<int> tempAddr = new List<int>();
                this.Dispatcher.Invoke(() =>
                {
                    foreach (OnlineDeviceItem item in grid_odu.Children)
                    {
                        tempAddr.Add(item.DeviceAddress);
                    }
                });
                int controlCount = 0;
                //添加新发现的Item
                foreach (var item in odulist)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        // The child count is re-read on each pass, so a new row takes the next
                        // free slot. For example, with 3 rows showing, unseen address 7 becomes
                        // index 3 at margin 90.
                        controlCount = grid_odu.Children.Count;
                    });
                    // An empty grid skips the comparison. Because the snapshot is then empty,
                    // later items also pass the check below, so every listed address gets a row.
                    if (controlCount > 0)
                    {
                        var result = tempAddr.Where(w => w.Equals(item)).ToList();
                        if (result.Count == 0)
                        {
                            this.Dispatcher.Invoke(() =>
                            {
                                CreateOdu(item, controlCount);
                            });
                        }
                    }
                    else
                    {
                        if (odulist.Count > 0)
                        {
                            this.Dispatcher.Invoke(() =>
                            {
                                CreateOdu(item, controlCount);
                            });
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region IDU相关
        /// <summary>
        /// Uses the same layout as CreateOdu, but the row also keeps its IDU type, which its clicks
        /// report through CheckStatus.
        /// </summary>
        private void CreateIdu(OnLineIdu idu, int num)
        {
            OnlineDeviceItem onlineDevice = new OnlineDeviceItem();
            onlineDevice.SetText = $"IDU-{idu.Address}";
            onlineDevice.DeviceType = DeviceTypeEnum.IDU;
            onlineDevice.IduType = idu.IduType;
            onlineDevice.DeviceAddress = idu.Address;
            onlineDevice.Margin = new Thickness(0, 30 * num, 0, 0);
            onlineDevice.HorizontalAlignment = HorizontalAlignment.Left;
            onlineDevice.VerticalAlignment = VerticalAlignment.Top;
            onlineDevice.CheckStatus += OnlineDeviceItem_CheckStatus;
            grid_idu.Children.Add(onlineDevice);
        }
        public void RefreshIDU()
        {
            // Follows RefreshODU's add-only pattern and matches rows on Address alone, so an
            // already shown address keeps the IDU type it was created with.
            var iduLists = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineLists_Practical();
            List<int> tempAddr = new List<int>();
            this.Dispatcher.Invoke(() =>
            {
                foreach (OnlineDeviceItem item in grid_idu.Children)
                {
                    tempAddr.Add(item.DeviceAddress);
                }
            });
            int controlCount = 0;
            foreach (var item in iduLists)
            {
                this.Dispatcher.Invoke(() =>
                {
                    controlCount = grid_idu.Children.Count;
                });
                if (controlCount > 0)
                {
                    var result = tempAddr.Where(w => w.Equals(item.Address)).ToList();

                    if (result.Count == 0)
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            CreateIdu(item, controlCount);
                        });
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        CreateIdu(item, controlCount);
                    });
                }
            }
        }
        #endregion

        #region MS相关
        private void CreateMiddleware(int address, int num, DeviceTypeEnum deviceType)
        {
            OnlineDeviceItem onlineDevice = new OnlineDeviceItem();
            // The label prefix comes from the address resource. If that resource is not found,
            // TryFindResource returns null and the label is just a hyphen and the address.
            onlineDevice.SetText = $"{TryFindResource("address")?.ToString()}-{address}";
            onlineDevice.DeviceType = deviceType;
            onlineDevice.DeviceAddress = address;
            onlineDevice.Margin = new Thickness(0, 30 * num, 0, 0);
            onlineDevice.HorizontalAlignment = HorizontalAlignment.Left;
            onlineDevice.VerticalAlignment = VerticalAlignment.Top;
            onlineDevice.CheckStatus += OnlineDeviceItem_CheckStatus;
            grid_middleware.Children.Add(onlineDevice);
        }
        /// <summary>
        /// Both middleware kinds are refreshed, as in LoadView: new MS and CD devices are added.
        /// </summary>
        public void RefreshMiddleware()
        {
            // MS addresses come first and CD addresses follow, each tagged with its device type,
            // in the same order LoadView uses.
            var msLists = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical().Select(s => new { Address = s, DeviceType = DeviceTypeEnum.Ms })
                .Concat(MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetCDOnLineLists_Practical().Select(s => new { Address = s, DeviceType = DeviceTypeEnum.ChoppingDevice })).ToList();
            List<int> tempAddr = new List<int>();
            this.Dispatcher.Invoke(() =>
            {
                foreach (OnlineDeviceItem item in grid_middleware.Children)
                {
                    tempAddr.Add(item.DeviceAddress);
                }
            });
            int controlCount = 0;
            foreach (var item in msLists)
            {
                this.Dispatcher.Invoke(() =>
                {
                    controlCount = grid_middleware.Children.Count;
                });
                if (controlCount > 0)
                {
                    // Matching ignores device type: an address already shown in the middleware
                    // group is skipped whichever kind lists it.
                    var result = tempAddr.Where(w => w.Equals(item.Address)).ToList();
                    if (result.Count == 0)
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            CreateMiddleware(item.Address, controlCount, item.DeviceType);
                        });
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        CreateMiddleware(item.Address, controlCount, item.DeviceType);
                    });
                }
            }
        }

        #endregion

        /// <summary>
        /// 检测是否被选中
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="address"></param>
        /// <param name="check"></param>
        /// <param name="iduType"></param>
        private void OnlineDeviceItem_CheckStatus(DeviceTypeEnum deviceType, int address, bool check, IduTypeEnum? iduType)
        {
            // Row events from all three groups come into this one handler and are re-raised
            // unchanged, so subscribers only need to listen to the tree.
            CheckStatus?.Invoke(deviceType, address, check, iduType);
        }

        /// <summary>
        /// 获取选中的ODU
        /// </summary>
        /// <returns></returns>
        public List<int> GetSelectODU()
        {
            try
            {
                // Collects checked ODU addresses in display order. An exception returns null
                // instead of a list, so callers see either an empty list or null when nothing is
                // selected.
                List<int> lists = new List<int>();
                foreach (OnlineDeviceItem item in grid_odu.Children)
                {
                    if (item.IsCheckStatus)
                    {
                        lists.Add(item.DeviceAddress);
                    }
                }
                return lists;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取选中的IDU
        /// </summary>
        /// <returns></returns>
        public List<int> GetSelectIDU()
        {
            try
            {
                // Works like GetSelectODU for the IDU group and returns addresses only, without
                // IDU types.
                List<int> lists = new List<int>();
                foreach (OnlineDeviceItem item in grid_idu.Children)
                {
                    if (item.IsCheckStatus)
                    {
                        lists.Add(item.DeviceAddress);
                    }
                }
                return lists;
            }
            catch (Exception)
            {
                return null;
            }
        }



        /// <summary>
        /// 选择ODU
        /// </summary>
        /// <param name="lists"></param>
        public void OduSelect(List<int> lists)
        {
            try
            {
                foreach (OnlineDeviceItem item in grid_odu.Children)
                {
                    // Only ticks rows whose address is in the list and never unticks others. The
                    // event fires for every match, even when the row was already ticked, and
                    // listed addresses with no row are ignored.
                    var itmes = (from w in lists
                                 where w.Equals(item.DeviceAddress)
                                 select w).ToList();
                    if (itmes.Count > 0)
                    {
                        item.IsCheckStatus = true;
                        CheckStatus?.Invoke(item.DeviceType, item.DeviceAddress, true, item.IduType);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 选择IDU
        /// </summary>
        /// <param name="lists"></param>
        public void IduSelect(List<int> lists)
        {
            try
            {
                foreach (OnlineDeviceItem item in grid_idu.Children)
                {
                    // Works like OduSelect for the IDU group, reporting each matched row's IDU
                    // type with the event.
                    var itmes = (from w in lists
                                 where w.Equals(item.DeviceAddress)
                                 select w).ToList();
                    if (itmes.Count > 0)
                    {
                        item.IsCheckStatus = true;
                        CheckStatus?.Invoke(item.DeviceType, item.DeviceAddress, true, item.IduType);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 主机系统状态
        /// </summary>
        /// <param name="checkStatus"></param>
        public void SysSelect(bool checkStatus)
        {
            try
            {
                // Selecting always reports and ticks the SYS icon; deselecting reports only when
                // the SYS icon is currently ticked, then clears it.
                if (checkStatus)
                {
                    // SystemInfo supplies the address reported for SYS, and the IDU type is always
                    // null.
                    is_select_sys = true;
                    this.SetSelectAllImage(select_sys, is_select_sys);
                    CheckStatus?.Invoke(DeviceTypeEnum.SYS, SystemInfo.Instance.SystemAddress, checkStatus, null);
                }
                else
                {
                    if (is_select_sys == false)
                        return;  //已经不选中不发送

                    is_select_sys = false;
                    //选中状态修改
                    this.SetSelectAllImage(select_sys, is_select_sys);
                    CheckStatus?.Invoke(DeviceTypeEnum.SYS, SystemInfo.Instance.SystemAddress, checkStatus, null);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }


        /// <summary>
        /// 选择ODU
        /// </summary>
        /// <param name="checkStatus"></param>
        public void OduSelectAll(bool checkStatus)
        {
            try
            {
                foreach (OnlineDeviceItem item in grid_odu.Children)
                {
                    // Only rows whose state differs are changed and reported, so the event fires
                    // once per real change. ODU rows report a null IDU type.
                    if (item.IsCheckStatus != checkStatus)
                    {
                        item.IsCheckStatus = checkStatus;
                        CheckStatus?.Invoke(item.DeviceType, item.DeviceAddress, checkStatus, null);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 选所有的IDU
        /// </summary>
        /// <param name="checkStatus"></param>
        public void IduSelectAll(bool checkStatus)
        {
            try
            {
                foreach (OnlineDeviceItem item in grid_idu.Children)
                {
                    if (item.IsCheckStatus != checkStatus)
                    {
                        item.IsCheckStatus = checkStatus;
                        // IDU rows pass their own IDU type, unlike the ODU and middleware
                        // select-all methods, which pass null.
                        CheckStatus?.Invoke(item.DeviceType, item.DeviceAddress, checkStatus, item.IduType);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 选择所有的中间件
        /// </summary>
        /// <param name="checkStatus">boolean</param>
        public void MiddlewareSelectAll(bool checkStatus)
        {
            try
            {
                foreach (OnlineDeviceItem item in grid_middleware.Children)
                {
                    if (item.IsCheckStatus != checkStatus)
                    {
                        item.IsCheckStatus = checkStatus;
                        CheckStatus?.Invoke(item.DeviceType, item.DeviceAddress, checkStatus, null);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Exposes only the ODU select-all flag. Setting it changes neither the icon nor any row,
        /// and the next icon click toggles from the new value.
        /// </summary>
        public bool Is_select_all { get => is_select_all; set => is_select_all = value; }

        /// <summary>
        /// 全选ODU
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void select_all_odu_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The flag toggles from its own last value, not from the rows. If every row was ticked
            // by hand, the first click still selects all and changes nothing; only the second
            // click clears them.
            is_select_all = !is_select_all;
            SetSelectAllImage(sender, is_select_all);
            OduSelectAll(is_select_all);
        }

        /// <summary>
        /// 全选IDU
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void select_all_idu_MouseUp(object sender, MouseButtonEventArgs e)
        {
            is_select_all_idu = !is_select_all_idu;
            SetSelectAllImage(sender, is_select_all_idu);
            IduSelectAll(is_select_all_idu);
        }

        /// <summary>
        /// 设置全选image的索要文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="isAllSelect"></param>
        private void SetSelectAllImage(object sender, bool isAllSelect)
        {
            // Serves every select-all icon and the SYS icon; the sender is cast to Image.
            var put = (Image)sender;
            if (isAllSelect)
            {
                put.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_Select_1);
            }
            else
            {
                put.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_Select_0);
            }
        }

        private void select_sys_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Shares is_select_sys with SysSelect, so a click after SysSelect(true) deselects and
            // reports false.
            is_select_sys = !is_select_sys;
            SetSelectAllImage(sender, is_select_sys);
            CheckStatus?.Invoke(DeviceTypeEnum.SYS, SystemInfo.Instance.SystemAddress, is_select_sys, null);
        }

    

        private void select_all_middleware_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // MS and CD rows both live in grid_middleware, so this one icon selects or clears both
            // kinds.
            is_select_all_ms = !is_select_all_ms;
            SetSelectAllImage(sender, is_select_all_ms);
            MiddlewareSelectAll(is_select_all_ms);
        }
    }
}
