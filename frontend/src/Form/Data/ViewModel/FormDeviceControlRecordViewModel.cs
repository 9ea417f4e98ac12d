/*
 * Backs a paged list of device control records filtered by a start and end date string. The
 * refresh command resets to the first page and then runs the same query as the page-turning
 * command. Each query serializes the two date strings to JSON, passes them with the shared Paging
 * object to the DAL, and swaps in a new collection of results. Errors on either path are logged,
 * not rethrown.
 */
using backend.dal;
using backend.model.ControllMode;
using backend.ViewModel;
using log4net;
using model;
using System;
using System.Collections.ObjectModel;
using util;

namespace frontend.Form.Data.ViewModel
{
    public class FormDeviceControlRecordViewModel : BaseViewModel
    {
        static ILog log = log4net.LogManager.GetLogger("FormDeviceControlRecordViewModel");

        public DelegateCommands RefreshCommands { get; set; } = new DelegateCommands();

        public DelegateCommands PageTurningCommands { get; set; } = new DelegateCommands();

        private ObservableCollection<DeviceControlRecordInfo> deviceControlRecordEntity = new ObservableCollection<DeviceControlRecordInfo>();

        /// <summary>
        /// Holds the current page position; the DAL receives this same instance on every query.
        /// </summary>
        private Paging paging = new Paging();
        public FormDeviceControlRecordViewModel()
        {
            RefreshCommands.ExecuteparameterCommand = RefreshData;
            PageTurningCommands.ExecuteCommand = PageTurningQuery;
        }

        public ObservableCollection<DeviceControlRecordInfo> DeviceControlRecordEntity
        {
            get
            {
                return deviceControlRecordEntity;
            }
            set
            {
                deviceControlRecordEntity = value;
                this.OnPropertyChanged("DeviceControlRecordEntity");
            }
        }
        public Paging Paging
        {
            get
            {
                return paging;
            }
            set
            {
                paging = value;
                this.OnPropertyChanged("Paging");
            }
        }

        private string sDateTime;
        public string SDateTime
        {
            get
            {
                return sDateTime;
            }
            set
            {
                sDateTime = value;
                this.OnPropertyChanged("SDateTime");
            }
        }

        private string eDateTime;
        public string EDateTime
        {
            get
            {
                return eDateTime;
            }
            set
            {
                eDateTime = value;
                this.OnPropertyChanged("EDateTime");
            }
        }
        private void RefreshData(object param)
        {
            try
            {
                // A new search starts from page one so that an earlier page index does not carry
                // over to changed filters.
                Paging.PageIndex = 1;
                PageTurningQuery();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Runs as async void, so callers cannot observe its failures; its own catch is what
        /// records errors from the awaited DAL call.
        /// </summary>
        private async void PageTurningQuery()
        {
            try
            {
                var where = new { sDateTime = SDateTime, eDateTime = EDateTime };
                // Assigning a new collection rather than refilling the old one goes through the
                // setter and raises the change notification for bindings.
                DeviceControlRecordEntity = new ObservableCollection<DeviceControlRecordInfo>(await DeviceControlRecordDAL.Instance.GetAll(Paging, JsonUtil.ToJson(where)));
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
    }
}
