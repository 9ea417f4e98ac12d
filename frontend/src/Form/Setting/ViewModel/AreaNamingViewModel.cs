/*
 * Backs an editor of intermediate-variable area names for one device type. Loads, saves and
 * deletes go to the history database when the historical-data service reports loaded data,
 * otherwise to the config database. Add, save and delete are exposed as commands. Save and delete
 * reload the collection from the database afterwards, replacing it and raising the change notice.
 */
using backend.dal.System;
using backend.model.System;
using backend.ViewModel;
using helper;
using log4net;
using model;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using util;

namespace frontend.Form.Setting.ViewModel

{
    public class AreaNamingViewModel : BaseViewModel
    {
        private ObservableCollection<IntermediateVariableAreaEntity> intermediateVariableArea;

        /// <summary>
        /// 中间变量区域值
        /// </summary>
        public ObservableCollection<IntermediateVariableAreaEntity> IntermediateVariableArea
        {
            get { return intermediateVariableArea; }
            set
            {
                intermediateVariableArea = value;
                OnPropertyChanged(nameof(IntermediateVariableArea));
            }
        }
        private DeviceTypeEnum deviceType;
        bool isHistoricalData = false;
        private  static readonly ILog log = LogManager.GetLogger("AreaNamingViewModel");
        /// <summary>
        /// 保存按钮
        /// </summary>
        public DelegateCommands SaveCommands { get; set; } = new DelegateCommands();
        /// <summary>
        /// 添加按钮
        /// </summary>
        public DelegateCommands AddCommands { get; set; } = new DelegateCommands();
        /// <summary>
        /// 删除按钮
        /// </summary>
        public DelegateCommands DelCommands { get; set; } = new DelegateCommands();
        public AreaNamingViewModel(DeviceTypeEnum deviceType)       
        {
            this.deviceType = deviceType;
            SaveCommands.ExecuteparameterCommand = new Action<object>( SaveCommand );   
            AddCommands.ExecuteparameterCommand = new Action<object>( AddCommand );    
            DelCommands.ExecuteparameterCommand = new Action<object>( DelCommand );
            // Read once here; later changes to the historical-data tag do not switch the database
            // for this instance.
            isHistoricalData = handler.HistoricalDataServiceImpl.Instance.HistoricalDataService.GetSystemLoadDataTag(); ;
            LoadData();
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="obj"></param>
        private void SaveCommand( object obj )
        {
            try
            {
                // An empty collection saves nothing and shows no message. Only rows with an empty
                // Uid are checked for an AreaIndex already in the database, and the first clash
                // aborts the whole save, so no rows are written.
                if (intermediateVariableArea.Count > 0)
                {
                    foreach (var item in intermediateVariableArea.Where(w => w.Uid.IsEmpty()))
                    {
                        if (IntermediateVariableAreaDAL.Instance.IsExist(item.AreaIndex, deviceType, isHistoricalData ? SQLiteHelper.Db : SQLiteHelper.ConfigDb))
                        {
                            MsgBox.ShowMessage($"已有相同的区域ID <{item.AreaIndex}>", true);
                            return;
                        }
                    }
                    IntermediateVariableAreaDAL.Instance.Save(intermediateVariableArea, isHistoricalData ? SQLiteHelper.Db : SQLiteHelper.ConfigDb);
                    LoadData();
                    MsgBox.ShowMessage("已保存", true, 1);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, including a null collection left by a failed load.
                log.Error(ex);
            }
        }
        
        private void LoadData()
        {
            try
            {
                IntermediateVariableArea = new ObservableCollection<IntermediateVariableAreaEntity>(IntermediateVariableAreaDAL.Instance.QueryData(deviceType,isHistoricalData ? SQLiteHelper.Db : SQLiteHelper.ConfigDb));

            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="obj"></param>
        private void AddCommand( object obj )
        {          
            // New rows start flagged as modified and carry the view model's device type;
            // SaveCommand runs its duplicate check only on rows whose Uid is empty.
            intermediateVariableArea.Add(new IntermediateVariableAreaEntity { ModifyState = true,DeviceType=deviceType });
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="obj"></param>
        private void DelCommand( object obj )
        {
            // Continues only if at least one row is checked and the user confirms. The data
            // layer's Delete then receives the whole collection, not just the checked row, and the
            // list is reloaded.
            var titem= intermediateVariableArea.FirstOrDefault(f => f.Check);   
            if (titem == null) return;

            if (!MsgBox.ShowYesAndNo("是否确定删除？")) return;
            IntermediateVariableAreaDAL.Instance.Delete(intermediateVariableArea, isHistoricalData ? SQLiteHelper.Db : SQLiteHelper.ConfigDb);
            LoadData();
            MsgBox.ShowMessage("已删除", true, 1);

        }
    }
}
