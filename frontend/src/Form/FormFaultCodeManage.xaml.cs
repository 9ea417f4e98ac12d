/*
 * Fault code lookup control. On load it fills the device type combo and runs a query, and the
 * query button runs it again. Query turns the trimmed code text and the selected combo index into
 * JSON, awaits the DAL and binds the returned list to the grid. Row buttons open the detail or
 * picture dialog for the selected entity. The back button raises the Close callback that the host
 * supplies.
 */
using dal;
using frontend.Controll;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using util;

namespace frontend.Form
{    
    public partial class FormFaultCodeManage : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger("FormFaultCodeManage");

        /// <summary>
        /// Set by the hosting view; Back_MouseUp invokes it only when it is assigned, so if it
        /// stays null the back button does nothing.
        /// </summary>
        public Action Close;

        FaultCodeManageDAL faultCodeManageDAL = FaultCodeManageDAL.Instance;
         List<FaultCodeEntity> faultCodeEntities = new List<FaultCodeEntity>();

        /// <summary>
        /// Fault code lookup screen; device type combo index 0 is ODU and 1 is IDU, and that index
        /// is sent as the DeviceType filter.
        /// </summary>
        public FormFaultCodeManage()
        {
            InitializeComponent();
            this.back.MouseUp += Back_MouseUp;
            this.Loaded += (s, e) =>
            {
                List<ComBoxItems> comBoxItems = new List<ComBoxItems>() { 
                new ComBoxItems() { ID = 0, Names = "ODU" },
                new ComBoxItems() { ID = 1, Names = "IDU" },
                
                };
                cb_deviceType.Items = comBoxItems;
                Query();
            };
            this.btn_query.Click += (s, e) =>
            {
                Query();
            };
        }

       
        /// <summary>
        /// Declared async void so event handlers can call it. Any exception inside the try, whether
        /// from serialization, the DAL or binding, is logged, and the grid keeps its previous
        /// items.
        /// </summary>
        private async  void Query()
        {
            try
            {
                var condition = new
                {
                    FaultCode = text_faultCode.Text.Trim(),
                    DeviceType = this.cb_deviceType.SelectedIndex,
                };
                faultCodeEntities = await faultCodeManageDAL.QueryDatas(JsonUtil.ToJson(condition));
                this.dataGrid.ItemsSource = faultCodeEntities;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        #region 按钮事件
        private void btn_detail_Click(object sender, RoutedEventArgs e)
        {
            // The cast yields null when no row is selected, and that null is passed on to the
            // detail dialog as it is.
            FaultCodeEntity faultCode = (FaultCodeEntity)dataGrid.SelectedItem;
            FormFaultCodeManageDetail formFaultCodeManageDetail = new FormFaultCodeManageDetail(faultCode);
            formFaultCodeManageDetail.ShowDialog();
        }

        private void Back_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.Close?.Invoke();
        }

        private void btn_pictureView_Click(object sender, RoutedEventArgs e)
        {
            FaultCodeEntity faultCode =(FaultCodeEntity) dataGrid.SelectedItem;
            FormFaultCodeView formFaultCodeView = new FormFaultCodeView(faultCode);
            formFaultCodeView.ShowDialog();
        }
        #endregion
    }
}
