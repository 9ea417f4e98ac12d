/*
 * Exports stored device data to an .xlsx file from a draggable window. On OK, if no SQLite data
 * file is set, it looks under BaseDirectory\Database\<ProtocolVersion>, takes the most recently
 * accessed subfolder, and uses the most recently accessed file inside it. It then reads the
 * ODU/IDU checkboxes and the date range, asks for a save path, and remembers that folder for next
 * time. The exporter for the current protocol runs on a background task while a loading overlay
 * shows and the monitor service's save-data status is true. On success a hint panel appears, which
 * btn_ok hides; on failure an error message is shown.
 */
using backend.dal.System;
using helper;
using log4net;
using model;
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using util;

namespace frontend.Form
{
    public partial class FormDataExport : Window
    {
        /// <summary>
        /// Logger used only by the catch block of Button_ok_Click.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("FormDataExport");

        public FormDataExport()
        {
            InitializeComponent();
            this.button_ok.Click += Button_ok_Click;
            this.button_cancel.Click += Button_cancel_Click;
            // Pressing on grid_serialPort drags the window; DragMove needs the left button to be
            // down, which holds inside a MouseLeftButtonDown handler.
            grid_serialPort.MouseLeftButtonDown += Grid_serialPort_MouseLeftButtonDown;
            // btn_ok only hides the success hint panel; it does not close the window.
            btn_ok.Click += (s, e) =>
            {
                hint.Visibility = Visibility.Hidden;
            };
        }

        private void Grid_serialPort_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Picks a data file if none is set, asks for a target .xlsx path, then runs the export off
        /// the UI thread. Any exception is logged, the loading overlay is hidden and an error
        /// message is shown.
        /// </summary>
        private async void Button_ok_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (SQLiteHelper.GetConnectPath() == null)
                {
                    string dataPath = string.Format($@"{AppDomain.CurrentDomain.BaseDirectory}Database\{SystemInfo.Instance.ProtocolVersion}");
                    if (Directory.Exists(dataPath))
                    {
                        //文件夹路径
                        DateTime maxDate = new DateTime(); string newPath = null;
                        string[] directoriess = Directory.GetDirectories(dataPath);
                        for (int i = 0; i < directoriess.Length; i++)
                        {
                            if (Directory.GetLastAccessTime(directoriess[i]) > maxDate)
                            {
                                maxDate = Directory.GetLastAccessTime(directoriess[i]);
                                newPath = directoriess[i];
                            }
                        }
                        // The second pass reuses maxDate and newPath for the files inside the
                        // chosen folder, so newPath ends up holding the most recently accessed
                        // file.
                        string[] filess = Directory.GetFiles(newPath);
                        maxDate = new DateTime(); newPath = null;
                        for (int i = 0; i < filess.Length; i++)
                        {
                            if (File.GetLastAccessTime(filess[i]) > maxDate)
                            {
                                maxDate = File.GetLastAccessTime(filess[i]);
                                newPath = filess[i];
                            }
                        }
                        SQLiteHelper.SetDataFilePath = newPath;
                    }
                    else
                    {
                        // With no database folder for the current protocol, the click does nothing
                        // and shows no message.
                        return;
                    }
                }
                // Checkbox and date values are read here on the UI thread, because the Task.Run
                // lambda below cannot touch controls.
                bool isOdu = check_odu.IsChecked.Value;
                bool isIdu = check_idu.IsChecked.Value;
                string sDate = text_startDate.DateTimeStr;
                string eDate = text_endDate.DateTimeStr;

                bool exportStatus = false;
                string errorMsg = string.Empty;

                // The last export folder is kept as a misc property; when it is empty, the dialog
                // opens in the protocol's database folder instead.
                string lastFolderPath = MiscDataDAL.Instance.GetPropertyData("LastFolderPath");
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Title = "数据导出";
                dialog.Filter = "*.xlsx|*.xlsx";
                if (string.IsNullOrEmpty(lastFolderPath))
                {
                    dialog.InitialDirectory = string.Format($@"{AppDomain.CurrentDomain.BaseDirectory}Database\{SystemInfo.Instance.ProtocolVersion}");
                }
                else
                {
                    dialog.InitialDirectory = lastFolderPath;
                }
                string filePath = string.Empty;
                // The default name is "DataExport" plus the start time as yyyyMMddHHmmss, then "~"
                // and the end time in the same format; each part is added only when its date
                // string is non-null.
                string fileName = @"DataExport";
                if (text_startDate.DateTimeStr != null) fileName += Convert.ToDateTime(text_startDate.DateTimeStr).ToString("yyyyMMddHHmmss");
                if (text_endDate.DateTimeStr != null) fileName = fileName + "~" + Convert.ToDateTime(text_endDate.DateTimeStr).ToString("yyyyMMddHHmmss");
                dialog.FileName = fileName;
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                {
                    filePath = dialog.FileName;
                    // The remembered folder is made by stripping the default file name text out of
                    // the chosen path.
                    MiscDataDAL.Instance.Update("LastFolderPath", filePath.Replace(fileName, ""));
                }
                else
                {
                    // Cancelling the dialog warns and returns before the save-data status or the
                    // overlay is changed.
                    MsgBox.ShowWarning(this.TryFindResource("export_msg_hint")?.ToString(), false, 3, null);
                    return;
                }
                // The save-data status is set before the export and cleared once the export has
                // run.
                handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetSaveDataStatus(true);
                loading.Visibility = Visibility.Visible;
                // Only export style index 0 runs an exporter; any other index leaves exportStatus
                // false, so the error is shown with an empty errorMsg.
                if (combobox_exportStyle.SelectedIndex == 0)
                {

                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        // R32 and R134A have no exporter, so they leave exportStatus false and report
                        // an error.
                        switch (SystemInfo.Instance.ProtocolVersion)
                        {
                            case ProtocolVersionEnum.V8:
                                (exportStatus, errorMsg) = ExcelEx.ExportToExcelV8(isOdu, isIdu, sDate, eDate, filePath);
                                break;
                            case ProtocolVersionEnum.V6:
                                (exportStatus, errorMsg) = ExcelEx.ExportToExcelV6(isOdu, isIdu, sDate, eDate, filePath);
                                break;
                            case ProtocolVersionEnum.V4:
                                (exportStatus, errorMsg) = ExcelEx.ExportToExcelV4(isOdu, isIdu, sDate, eDate, filePath);
                                break;
                            case ProtocolVersionEnum.Modbus:
                                (exportStatus, errorMsg) = ExcelEx.ExportToExcel_Modbus(isOdu, isIdu, sDate, eDate, filePath);
                                break;
                            case ProtocolVersionEnum.R32:
                                break;
                            case ProtocolVersionEnum.R134A:
                                break;
                        }
                    });
                }

                // This runs after the await resumes on the UI thread, so the controls below can be
                // updated directly.
                handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetSaveDataStatus(false);
                if (!exportStatus)
                {
                    MsgBox.ShowError(this.TryFindResource("export_msg_error")?.ToString() + "\n" + errorMsg, false, 3, null);
                }
                else
                {
                    hint.Visibility = Visibility.Visible;
                }
                loading.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                // An exception thrown inside the exporter is rethrown at the await and lands here;
                // the status and overlay are reset just as on the normal path.
                log.Error(ex);
                handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.SetSaveDataStatus(false);
                loading.Visibility = Visibility.Hidden;
                MsgBox.ShowError(this.TryFindResource("export_msg_error")?.ToString() + "\n" + ex.Message, false, 3, null);
            }
        }
        private void Button_cancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to false lets a ShowDialog caller tell a cancel apart from a
            // completed export.
            this.DialogResult = false;
            this.Close();
        }
    }
}
