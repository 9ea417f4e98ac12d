/*
 * Registers a firmware package from a .bin file chosen by the user. The OK handler validates the
 * hex address and size fields and reads firmware metadata from the file through the shared upgrade
 * handler. It rejects a version that is already stored, copies the file into the application's
 * firmware folder, and saves the record through the package DAL. Any exception in that path is
 * logged and shown to the user, and the dialog stays open.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using util;
using model;
using handler;
using dal;
using log4net;
using System.IO;

namespace frontend.Form
{
    /// <summary>
    /// FormAddFirmwarePackages.xaml 的交互逻辑
    /// </summary>
    public partial class FormAddFirmwarePackages : Window
    {
        private static readonly ILog log = LogManager.GetLogger("FormAddFirmwarePackages");
        /// <summary>
        /// Data access for stored packages, used both for the duplicate-version check and for the
        /// final insert.
        /// </summary>
        private FirmwarePackage_DAL firmwarePackage_DAL = new FirmwarePackage_DAL();
        private FirmwareUpgradeHandler firmwareUpgradeHandler = FirmwareUpgradeHandler.Instance;

        public FormAddFirmwarePackages()
        {
            InitializeComponent();
            button_upload.Click += Button_upload_Click;
            button_cancel.Click += Button_cancel_Click;
            button_ok.Click += Button_ok_Click;
        }

        private void Button_ok_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // At least four characters are required, for example "0x1A", so "0x1" fails here
                // and the Substring(0, 2) prefix checks below cannot run out of range.
                if (this.text_address.Text.Trim().Length == 0 || this.text_address.Text.Trim().Length < 4)
                {
                    MsgBox.ShowWarning(TryFindResource("firmwareAdd_msg_hintAddress")?.ToString(),false,3);
                    this.text_address.Focus();
                    return;
                }
                else if (this.text_size.Text.Trim().Length == 0 || this.text_size.Text.Trim().Length < 4)
                {
                    MsgBox.ShowWarning(TryFindResource("firmwareAdd_msg_hintSize")?.ToString(),false,3);
                    this.text_size.Focus();
                    return;
                }
                else if (!this.text_address.Text.Trim().Substring(0, 2).Equals("0x"))
                {
                    MsgBox.ShowWarning(TryFindResource("firmwareAdd_msg_hintFormat")?.ToString(),false,3);
                    text_address.Focus();
                    return;
                }
                else if (!this.text_size.Text.Trim().Substring(0, 2).Equals("0x"))
                {
                    MsgBox.ShowWarning(TryFindResource("firmwareAdd_msg_hintFormat")?.ToString(),false,3);
                    this.text_size.Focus();
                    return;
                }
                else if (!(this.text_file.Text.Trim().Length > 0))
                {
                    MsgBox.ShowWarning(TryFindResource("firmwareAdd_msg_hintFile")?.ToString(),false,3);
                    this.text_file.Focus();
                    return;
                }

                FirmwarePackageEntity model = new FirmwarePackageEntity();
                // The text after the first 'x' is parsed as hex into a byte, for example "0x1A"
                // gives "1A" and then 26. Only 0x00 to 0xFF fit, and a larger value such as
                // "0x100" throws OverflowException, which lands in the catch below.
                int code = Convert.ToByte(text_address.Text.Trim().Substring(text_address.Text.Trim().IndexOf('x') + 1), 16).ToInt();
                int size = Convert.ToByte(text_size.Text.Trim().Substring(text_size.Text.Trim().IndexOf('x') + 1), 16).ToInt();

                // The parsed address and size are passed along with the file path so the handler
                // can locate the firmware header fields in the file.
                FirmwareInformation info= firmwareUpgradeHandler.GetFirmwareInformation(text_file.Text.Trim(), code, size);
                // The record id is the first 10 hex digits of a new GUID, upper-cased.
                model.Uid = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 10).ToUpper();
                model.Main_Type =info.Unit_main_type;
                model.Sub_Type = info.Unit_sub_type;
                // The firmware name bytes are decoded as ASCII with NUL padding removed. The
                // result is the version key checked for duplicates next.
                model.Versions = Encoding.ASCII.GetString(info.FirmwareName).Replace("\0","");
                model.Address = Convert.ToUInt32(code);
                model.Size = Convert.ToUInt32(size);
                model.Remark = text_remark.Text.Trim();

                if (firmwarePackage_DAL.IsExistsVer(model.Versions))
                {
                    MsgBox.ShowWarning(TryFindResource("firmwareAdd_msg_hint")?.ToString(),false,3);
                    return;
                }

                // The stored copy is named by the local timestamp to the second, for example
                // 20240101120000, with no extension.
                string file_name = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                string binPath = AppDomain.CurrentDomain.BaseDirectory + SystemInfo.firmwareFilePath;
                string destinationPath = "";
                if (!Directory.Exists(binPath))
                {
                    // The folder is created hidden on first use only; an existing folder keeps its
                    // attributes.
                    DirectoryInfo di = Directory.CreateDirectory(binPath);
                    di.Attributes = FileAttributes.Hidden;
                }
                destinationPath = binPath + @"\" + file_name;
                File.Copy(this.text_file.Text.Trim(), destinationPath, true);
                // The saved path is relative, using the literal prefix "bin\" plus the timestamp
                // name.
                model.Path = @"bin\" + file_name;

                // The record is inserted only after the file copy succeeds, so a failed copy
                // leaves no database row.
                firmwarePackage_DAL.Add(model);
                this.DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                log.Error("Adding firmware package failed", ex);
                MsgBox.ShowWarning(ex.Message, false, 3);
            }
        }

        private void Button_cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void Button_upload_Click(object sender, RoutedEventArgs e)
        {
            // The WinForms file dialog is restricted to *.bin files.
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "bin|*.bin";
            openFileDialog.Title = TryFindResource("firmwareAdd_msg_hint")?.ToString();
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.text_file.Text = openFileDialog.FileName;
            }
            else
            {
                // Cancelling clears any earlier choice, so OK then stops at the empty-file
                // warning.
                this.text_file.Text = string.Empty;

            }
        }
    }
}
