/*
 * Shows live panels of online outdoor units (`OduCard`), indoor units (`IduCard`) and middleware
 * units (`MiddlewareCard`), all read from
 * `MonitorDeviceServiceImpl.Instance.MonitorDeviceService`. On `Loaded`, `LoadView` rebuilds the
 * panels off the UI thread. A background task then runs `RefreshData`, which updates the counters,
 * adds cards for newly online addresses and fills card details, then sleeps for
 * `SystemInfo.Instance.Frequency`. Indoor cards that are ticked, one by one or through the
 * all-select image, are gathered in `iduDataList` and handed to the embedded `HomeControll` via
 * `SetData`. Every UI change is marshalled with `Dispatcher.Invoke`, and `Unloaded` cancels the
 * loop and clears the selection.
 */
using Controll;
using frontend.Controll;
using handler;
using model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using util;

namespace frontend.Form
{
    /// <summary>
    /// FormSystemStatus.xaml 的交互逻辑
    /// </summary>
    public partial class FormSystemStatus : UserControl
    {
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger("FormSystemStatus");

    /// <summary>
    /// Raised with an outdoor unit's address whenever any `OduCard` raises its own `oduSkipEvent`;
    /// each card is wired to forward here when it is created.
    /// </summary>
    public Action<int> oduSkipEvent;
    /// <summary>
    /// Hosted in `grid_controlDevrice`; it receives the ticked indoor data through
    /// `ControlDevrice`.
    /// </summary>
    HomeControll deviceControl = new HomeControll();
    /// <summary>
    /// Holds the `IDUData` of ticked indoor cards. `IduCard_CheckStatus` and `IduSelectAll` keep it
    /// current, and `LoadView` empties it.
    /// </summary>
    List<IDUData> iduDataList = new List<IDUData>();
    public FormSystemStatus()
    {
      InitializeComponent();
      Unloaded += UserControl_Unloaded;
      Loaded +=UserControl_Loaded;
      allSelect.MouseUp += AllSelect_MouseUp;
      allSelect.MouseDown += AllSelect_MouseDown;
      grid_controlDevrice.Children.Add(deviceControl);
    }
    /// <summary>
    /// Toggle state of the all-select image, flipped on each mouse-up.
    /// </summary>
    bool isCheck = false;
    private void AllSelect_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
    }
    private void AllSelect_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {   
      isCheck = !isCheck;
      if (isCheck)
      {
        var onLines = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineLists_Practical();
        // When both 高温水力模块 and other indoor types are online, the user is asked first; confirming
        // the dialog selects only the 高温水力模块 cards, and cancelling falls through to selecting every
        // card.
        var c1 = onLines.Where(w => w.IduType != IduTypeEnum.高温水力模块).Count();
        var c2 = onLines.Where(w => w.IduType == IduTypeEnum.高温水力模块).Count();
        if (c1 > 0 && c2 > 0)
        {
          Form.Monitor.IduTypeSelect iduTypeSelect = new Form.Monitor.IduTypeSelect();
          if (iduTypeSelect.ShowDialog() == true)
          {
            IduSelectAll(isCheck, IduTypeEnum.高温水力模块);
            return;
          }
        }
      }
      // Reached when unticking, when only one kind of indoor unit is online, or when the type
      // dialog is cancelled; the new state then applies to every indoor card.
      IduSelectAll(isCheck);
    }
    private void UserControl_Unloaded(object sender, RoutedEventArgs e)
    {
      // `RefreshData` checks the token only at the start of each pass, so the loop stops after its
      // current pass and sleep.
      refreshDataToken?.Cancel();
      IduSelectAll(false);
    }
    private async void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      // `LoadView` runs on a pool thread so the service calls stay off the UI thread. Awaiting it
      // means the panels are rebuilt before the refresh task starts.
      await Task.Run(new Action(() =>
      {
        System.Threading.Thread.Sleep(1);
        LoadView();
      }));

      // `RefreshData` reads this field on every pass, not a captured token, so a loop still
      // running from an earlier load now follows this new source.
      refreshDataToken = new System.Threading.CancellationTokenSource();
      // A new loop is started only when none exists or the previous one is no longer `Running`; a
      // loop inside `Thread.Sleep` still counts as `Running`.
      if (refreshDataTask == null || refreshDataTask.Status != TaskStatus.Running)
      {
        refreshDataTask = new System.Threading.Tasks.Task(RefreshData, refreshDataToken.Token);
        refreshDataTask.Start();
      }
    }
    private System.Threading.Tasks.Task refreshDataTask;
    private System.Threading.CancellationTokenSource refreshDataToken;
    /// <summary>
    /// Runs one pass per `Frequency` period until cancelled. An exception anywhere in a pass is
    /// logged at the outer catch, and the loop goes on with the next pass without that pass's
    /// sleep.
    /// </summary>
    private void RefreshData()
    {
      while (true)
      {
        try
        {
          if (refreshDataToken.IsCancellationRequested) { return; }

          this.Dispatcher.Invoke(new Action(() =>
          {
            this.text_oduNumber.Content = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineCount();
            this.text_iduNumber.Content = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineCount();
          }));

          List<int> msLists = new List<int>();
          // Middleware addresses come from the MS list. When it is empty, the CD list is used
          // instead, and both are shown in the same `ms_group`.
          msLists = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical();
          if (msLists.Count() <= 0)
          {
            msLists = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetCDOnLineLists_Practical();
          }
          // The label and the group are shown only while at least one address is online. `Hidden`
          // keeps their layout space.
          if (msLists.Count() > 0)
          {//存在线数据
            this.Dispatcher.Invoke(new Action(() =>
            {
              label_ms.Visibility = Visibility.Visible;
              this.ms_group.Visibility = Visibility.Visible;
            }));
          }
          else
          {
            this.Dispatcher.Invoke(new Action(() =>
            {
              label_ms.Visibility = Visibility.Hidden;
              this.ms_group.Visibility = Visibility.Hidden;
            }));
          }
          // The card addresses are taken on the UI thread before any card is added. The loop only
          // adds cards, so a unit that goes offline keeps its card until `LoadView` runs again.
          List<int> tempAddr = new List<int>();
          this.Dispatcher.Invoke(new Action(() =>
          {
            foreach (frontend.Controll.MiddlewareCard card in ms_group.Children)
            {
              tempAddr.Add(card.Address);
            }
          }));
          try
          {
            foreach (var item in msLists)
            {
this.Dispatcher.Invoke(new Action(() =>
              {
                // When the group is empty, a card is added without checking the address snapshot;
                // otherwise one is added only when its address is not already in the snapshot.
                if (ms_group.Children.Count > 0)
                {
                  List<int> temp1 = tempAddr.Where(w => w.Equals(item)).ToList();
                  if (temp1.Count == 0)
                  {
                      MiddlewareCard card = new MiddlewareCard();
                      card.Margin = new Thickness(5, 5, 5, 5);
                      card.Address = item;
                      ms_group.Children.Add(card);
                  }
                }
                else
                {
                    MiddlewareCard card = new MiddlewareCard();
                    card.Margin = new Thickness(5, 5, 5, 5);
                    card.Address = item;
                    ms_group.Children.Add(card);
                }
              }));
            }
          }
          catch (Exception ex)
          {
          }
          // Outdoor cards store the service's address plus one, for example 0 becomes 1. The
          // detail lookup further down compares `OduAddress` with this shifted value.
          List<int> oduOnLife = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists();
          tempAddr = new List<int>();
          this.Dispatcher.Invoke(new Action(() =>
          {
            foreach (frontend.Controll.OduCard card in odu_group.Children)
            {
              tempAddr.Add(card.Address);
            }
          }));
          try
          {
            foreach (var item in oduOnLife)
            {
this.Dispatcher.Invoke(new Action(() =>
              {
                if (odu_group.Children.Count > 0)
                {
                  // The snapshot holds shifted addresses, so the comparison also uses `item + 1`.
                  List<int> temp1 = tempAddr.Where(w => w.Equals(item + 1)).ToList();
                  if (temp1.Count == 0)
                  {
                      OduCard card = new OduCard();
                      card.Margin = new Thickness(5, 5, 5, 5);
                      card.Address = item + 1;
                      // The name suffix is the child count before the add. A card that becomes the
                      // third child is named "<ove_txt_fellower>-2", while a card added to an
                      // empty group gets no name.
                      card.SetName = string.Format("{0}-{1}", this.TryFindResource("ove_txt_fellower")?.ToString(), odu_group.Children.Count);
                      card.oduSkipEvent += (int address) => oduSkipEvent?.Invoke(address);
                      odu_group.Children.Add(card);
                  }
                }
                else
                {
                    OduCard card = new OduCard();
                    card.Margin = new Thickness(5, 5, 5, 5);
                    card.Address = item + 1;
                    card.oduSkipEvent += (int address) => oduSkipEvent?.Invoke(address);
                    odu_group.Children.Add(card);
                }
              }));
            }
          }
          catch (Exception ex)
          {
          }

          // Indoor cards use the service address unchanged.
          List<OnLineIdu> iduOnLife = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineLists_Practical();
          tempAddr = new List<int>();
          this.Dispatcher.Invoke(new Action(() =>
          {
            foreach (frontend.Controll.IduCard card in idu_group.Children)
            {
              tempAddr.Add(card.Address);
            }
          }));
          try
          {
                    foreach (var item in iduOnLife)
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            if (idu_group.Children.Count > 0)
                            {
                                List<int> temp1 = tempAddr.Where(w => w.Equals(item.Address)).ToList();
                                if (temp1.Count == 0)
                                {
                                    IduCard card = new IduCard();
                                    card.Address = item.Address;
                                    card.Margin = new Thickness(5, 5, 5, 5);
                                    // Ticking or unticking this card updates `iduDataList` through
                                    // `IduCard_CheckStatus`.
                                    card.CheckStatus += IduCard_CheckStatus;
                                    idu_group.Children.Add(card);
                                }
                            }
                            else
                            {
                                IduCard card = new IduCard();
                                card.Address = item.Address;
                                card.Margin = new Thickness(5, 5, 5, 5);
                                card.CheckStatus += IduCard_CheckStatus;
                                idu_group.Children.Add(card);
                            }
                        }));
                    }
          }
          catch (Exception ex)
          { }
          // For each outdoor card, the detail entry with the matching address is looked up. Cards
          // without an entry are skipped, and a per-card try stops one bad entry from blocking the
          // rest.
          List<OduInfoEntity> oduOnLines = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineInfo();
          this.Dispatcher.Invoke(new Action(() =>
          {
            foreach (frontend.Controll.OduCard card in odu_group.Children)
            {
              try
              {
                OduInfoEntity temp = oduOnLines.Where(w => w.OduAddress.Equals(card.Address)).FirstOrDefault();
                if (temp == null) { continue; }
                // The protocol version chooses which enum reads the raw codes: V8 uses
                // `OduTypeEnum` and `RunModeEnum`, any other version uses the `model.enums.v6`
                // enums. A null code shows as an empty string.
                card.SetType = temp.OduType == null ? "" : SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8 ? ((OduTypeEnum)temp.OduType).GetDescription() : ((model.enums.v6.OduTypeEnum)temp.OduType).GetDescription();
                card.SetMode = temp.RunModel == null ? "" : SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V8 ? ((RunModeEnum)temp.RunModel).GetDescription() : ((model.enums.v6.OduRunModeEnum)temp.RunModel).GetDescription();
                card.SetHp = temp.Hp.ToString();
                card.SetInv1 = temp.InvRps1.ToString();
                card.SetInv2 = temp.InvRps2.ToString();
                card.SetErrorCode = temp.ErrorCode;
              }
              catch (Exception ex)
              {
              }
            }
          }));
          List<IduInfoEntity> iduOnLines = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineInfo();
          this.Dispatcher.Invoke(new Action(() =>
          {
            foreach (frontend.Controll.IduCard card in idu_group.Children)
            {
              try
              {
                // Indoor details are matched on `IduData.Device_Address` against the card address.
                IduInfoEntity temp = iduOnLines.Where(w => w.IduData.Device_Address.Equals(card.Address)).FirstOrDefault();
                if (temp == null) { continue; }
                card.SetType = (IduTypeEnum)temp.IduType;
                card.SetRunMode = temp.RunModel;
                card.SetRunModeIndex = temp.RunModelIndex;
                // The fan speed shows "A" when automatic fan speed is set; otherwise it shows the
                // numeric speed.
                card.SetFanSpeed = temp.IduData.AutoFanSpeed ? "A" : temp.IduData.FanSpeed.ToString();
                card.SetRoomTemp = temp.IduData.RoomTemp.ToString();
                card.SetSettingTemp = temp.IduData.SetTemp;
                // The lock value is read as `LockEnum` and converted to bool, so an underlying
                // value of 0 is unlocked and any other value is locked.
                card.SetLock = Convert.ToBoolean((LockEnum)temp.Lock);
                card.SetErrorCode = temp.IduData.ErrorCode;
                card.SetHp = temp.IduData.Horse;
                // `IduSelectAll` reads this data back; a card whose data has not arrived yet stays
                // out of the ticked list.
                card.SetIDUData = temp.IduData;
              }
              catch (Exception ex)
              {
              }
            }
          }));
          System.Threading.Thread.Sleep(SystemInfo.Instance.Frequency);
        }
        catch (Exception ex)
        {
          log.Error(ex);
        }
      }
    }
    /// <summary>
    /// Clears the ticked list and all three panels, then recreates the outdoor and indoor cards
    /// from the current online lists. Middleware cards are left for `RefreshData` to add. The
    /// lambdas capture `i` safely because `Dispatcher.Invoke` blocks until each one has run.
    /// </summary>
    public void LoadView()
    {
      try
      {
        this.Dispatcher.Invoke(new Action(() =>
        {
          iduDataList.Clear();
          this.ms_group.Children.Clear();
          this.odu_group.Children.Clear();
          this.idu_group.Children.Clear();
        }));
        List<int> oduOnLine = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists();
        for (int i = 0; i < oduOnLine.Count; i++)
        {
this.Dispatcher.Invoke(new Action(() =>
          {
                OduCard card = new OduCard();
                card.Margin = new Thickness(5, 5, 5, 5);
                // The address is shifted by one in the same way as in `RefreshData`.
                card.Address = oduOnLine[i] + 1;
                card.oduSkipEvent += (int address) => oduSkipEvent?.Invoke(address);
                // The first outdoor card gets no name, and later ones get the resource text plus
                // their index, for example index 2 gives "<ove_txt_fellower>-2".
                if (i > 0) { card.SetName = string.Format("{0}-{1}", this.TryFindResource("ove_txt_fellower")?.ToString(), i); }
                this.odu_group.Children.Add(card);
            }));
        }
        List<OnLineIdu> iduOnLine = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineLists_Practical();
        for (int i = 0; i < iduOnLine.Count; i++)
        {
this.Dispatcher.Invoke(new Action(() =>
          {
                IduCard card = new IduCard();
                card.Address = iduOnLine[i].Address;
                card.Margin = new Thickness(5, 5, 5, 5);
                card.CheckStatus += IduCard_CheckStatus;
                this.idu_group.Children.Add(card);
            }));
        }
      }
      catch (Exception ex)
      {
        log.Error(ex);
      }
    }
    /// <summary>
    /// Pushes the current ticked list to the device control panel. It is called after every change
    /// to the selection.
    /// </summary>
    private void ControlDevrice()
    {
      try
      {
        if (iduDataList != null)
        {
          deviceControl?.SetData(iduDataList);
        }
      }
      catch (Exception ex)
      {
        log.Error(ex);
      }
    }
    /// <summary>
    /// A null argument is ignored. Ticking appends the data; unticking removes the first entry with
    /// the same `Device_Address`, so an entry for address 5 is removed by any unticked card whose
    /// data has address 5.
    /// </summary>
    private void IduCard_CheckStatus(IDUData data, bool isCheck)
    {
      try
      {
        if (data == null) { return; }
        if (isCheck)
        {
          iduDataList.Add(data);
        }
        else
        {
          IDUData temp = iduDataList.Where(w => w.Device_Address.Equals(data.Device_Address)).FirstOrDefault();
          if (temp != null) { iduDataList.Remove(temp); }
        }
        ControlDevrice();
      }
      catch (Exception ex)
      {
        log.Error(ex);
      }
    }
    /// <summary>
    /// Any type but 高温水力模块 (the default) means every card is affected; 高温水力模块 limits the change to those cards.
    /// The ticked list is rebuilt from the card data, and cards that have no data yet are left out
    /// of it.
    /// </summary>
    public void IduSelectAll(bool checkStatus, IduTypeEnum iduType = IduTypeEnum.老内机)
    {
      try
      {
        if (checkStatus)
        {
          // The all-select image shows the requested state.
          allSelect.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_Select_1);
        }
        else
        {
          allSelect.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_Select_0);
        }
        // The list is rebuilt from scratch. When only 高温水力模块 is targeted, cards of other types
        // keep their tick but their data is no longer in the list.
        iduDataList.Clear();
        foreach (var item in idu_group.Children)
        {
          // Children that are not `IduCard` are skipped by matching the runtime type name.
          string typeName = item.GetType().Name;
          if (typeName.Equals("IduCard"))
          {
            frontend.Controll.IduCard card = (frontend.Controll.IduCard)item;
            if (iduType == IduTypeEnum.高温水力模块)
            {
              if (card.SetType == IduTypeEnum.高温水力模块)
              {
                card.IsCheckStatus = checkStatus;
                if (checkStatus && card.SetIDUData != null)
                {
                  iduDataList.Add(card.SetIDUData);
                }
                card.SetCheckImg(isCheck);
              }
            }
            else
            {
              card.IsCheckStatus = checkStatus;
              if (checkStatus && card.SetIDUData != null)
              {
                iduDataList.Add(card.SetIDUData);
              }
             card.SetCheckImg(isCheck);
            }
          }
        }
        ControlDevrice();
      }
      catch (Exception ex)
      {
        log.Error(ex);
      }
    }
  }
}
