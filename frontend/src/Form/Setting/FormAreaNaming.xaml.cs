/*
 * Shows a grid of area-naming entries for one device type, backed by an AreaNamingViewModel set as
 * the window's DataContext. Ending a cell edit flags that row's entity as modified, and clicking
 * the check column toggles the row's Check flag directly. Closing uses those modified flags to ask
 * before discarding changes.
 */
using frontend.Form.Setting.ViewModel;
using log4net;
using model;
using backend.model.System;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace frontend.Form.Setting
{
    /// <summary>
    ///FormAreaNaming.xaml 的交互逻辑
    /// </summary>
    public partial class FormAreaNaming : Window
    {
        /// <summary>
        /// 日志对象
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("FormAreaNaming");
        /// <summary>
        /// 区域命名
        /// </summary>
        AreaNamingViewModel areaNamingViewModel;
        /// <summary>
        /// 选中的ID
        /// </summary>
        int? selectFields = null;

        /// <summary>
        ///构造函数
        /// </summary>
        public FormAreaNaming(DeviceTypeEnum deviceType)
        {
            InitializeComponent();
            areaNamingViewModel = new AreaNamingViewModel(deviceType);
            this.DataContext = this.areaNamingViewModel;
            this.btn_close.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(Btn_close);
            this.dataGrid.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(DataGrid_PreviewMouseLeftButtonUp);
            this.dataGrid.CellEditEnding += DataGrid_CellEditEnding;
            btn_save.Click += (s, e) =>
            {
                // Commits any in-progress row edit so the edited text reaches the bound entity and
                // CellEditEnding runs for it.
                this.dataGrid.CommitEdit(DataGridEditingUnit.Row, true);
            };
        }

        /// <summary>
        /// 关闭子窗口
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">单击了鼠标键</param>
        private void Btn_close(object sender, MouseButtonEventArgs e)
        {
            try
            {
                //存在更改的数据
                if (areaNamingViewModel.IntermediateVariableArea.Where(w=>w.ModifyState).Count() > 0)
                {
                    // Only rows flagged by DataGrid_CellEditEnding trigger this prompt; answering
                    // no keeps the window open.
                    if (MsgBox.ShowYesAndNo("未保存数据是否确实关闭？") == false)
                    {
                        return;
                    }
                }

                this.Close();
            }
            catch (Exception)
            {
            }
        }

        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (this.dataGrid.CurrentColumn != null)
            {
                var entity = (IntermediateVariableAreaEntity)dataGrid.CurrentItem;
                // The event args are not inspected, so the row is flagged even for an edit that
                // was cancelled or left the value unchanged.
                entity.ModifyState = true;
            }
        }

        /// <summary>
        /// 复选框切换选中状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.dataGrid.BeginEdit(e);

                if (this.dataGrid.CurrentColumn != null)
                {
                    //是选中列
                    if (this.dataGrid.CurrentColumn.DisplayIndex == 1)
                    {
                        //防止重复点击
                        if (dataGrid.CurrentItem != null)
                        {
                            var item = (IntermediateVariableAreaEntity)dataGrid.CurrentItem;
                            // selectFields holds the Uid of the last toggled row, so repeated
                            // clicks on one row toggle it once: after toggling Uid 5, clicking row
                            // 5 again returns here, while clicking row 7 toggles it and stores 7.
                            if (this.selectFields != null && this.selectFields.Equals(item.Uid))
                            {
                                return;
                            }
                            item.Check = item.Check ? false : true;
                            this.selectFields = item.Uid;
                        }

                        // Ends the edit mode begun above once the flag has been toggled.
                        this.dataGrid.CancelEdit();
                    }

                   
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
