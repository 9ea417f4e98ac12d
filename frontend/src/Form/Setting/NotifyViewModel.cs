/*
 * Loads the notifications for display and, on creation, updates their state through the notify
 * data layer. The load is started without being awaited, so UpdateState runs as soon as the load
 * yields, possibly before the list is filled. A failed load is logged and leaves NotifyList null.
 */
using backend.dal.System;
using backend.model.System;
using backend.ViewModel;
using log4net;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace frontend.Form.Setting
{
    public class NotifyViewModel : BaseViewModel
    {
        private static readonly ILog log = LogManager.GetLogger("NotifyViewModel");
        private ObservableCollection<NotifyEntity> notifyList;

        /// <summary>
        /// 通知数据集合
        /// </summary>
        public ObservableCollection<NotifyEntity> NotifyList
        {
            get { return notifyList; }
            set
            {
                notifyList = value;
                OnPropertyChanged(nameof(NotifyList));
            }
        }
        public NotifyViewModel()
        {
            LoadData();
            NotifyDAL.Instance.UpdateState();
        }

        private async Task LoadData()
        {
            try
            {
                NotifyList = new ObservableCollection<NotifyEntity>(await NotifyDAL.Instance.GetDataAsync());        

            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
    }
}
