/*
 * Lets the user pick a firmware upgrade main type and sub type. On load, each combo box gets one
 * TypeObjectEntity per member of UpgradeDeviceMainTypeEnum or UpgradeDeviceSubTypeEnum, named by
 * the member's description and indexed by its integer value. OK needs text in both boxes, stores
 * the selected entities in MainType and SubType, and closes with DialogResult true, so callers
 * read those fields after ShowDialog returns true.
 */
using model;
using System;
using System.Collections.Generic;
using System.Windows;
using util;

namespace frontend.Form
{
    public partial class FormFirmwareSelectType : Window
    {
        /// <summary>
        /// Set only by a successful OK, so both stay null after Cancel.
        /// </summary>
        public TypeObjectEntity MainType, SubType;
        public FormFirmwareSelectType()
        {
            InitializeComponent();
            this.Loaded += FormFirmwareSelectType_Loaded;
            this.button_cancel.Click += Button_cancel_Click;
            this.button_ok.Click += Button_ok_Click;
        }
        private void Button_ok_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Blank text in either box shows a hint and keeps the dialog open.
                if (combobox_mainType.Text.Trim().Length == 0)
                {
                    MsgBox.ShowInformation(this.TryFindResource("firmwareSelect_msg_hintMain")?.ToString(), false, 3, null);
                    return;
                }
                if (combobox_subType.Text.Trim().Length == 0)
                {
                    MsgBox.ShowInformation(this.TryFindResource("firmwareSelect_msg_hintSub")?.ToString(), false, 3, null);
                    return;
                }

                MainType = (TypeObjectEntity)combobox_mainType.SelectedItem;
                SubType = (TypeObjectEntity)combobox_subType.SelectedItem;
                DialogResult = true;
                this.Close();
            }
            catch (Exception)
            { }
        }
        private void Button_cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false.
            this.Close();
        }
        private void FormFirmwareSelectType_Loaded(object sender, RoutedEventArgs e)
        {
            List<TypeObjectEntity> list_mainType = new List<TypeObjectEntity>();
            List<TypeObjectEntity> list_subType = new List<TypeObjectEntity>();
            //主类型,根据造值判断,设备类型
            foreach (var item in Enum.GetNames(typeof(UpgradeDeviceMainTypeEnum)))
            {
                // Parsing the name gives back the enum member, and Convert.ToInt32 turns it into
                // its numeric value, which becomes Index.
                var main_type = (UpgradeDeviceMainTypeEnum)Enum.Parse(typeof(UpgradeDeviceMainTypeEnum), item);
                var value = Convert.ToInt32(main_type);
                DeviceTypeEnum type = DeviceTypeEnum.IDU;
                // Main types 0x7000, 0x10 and 0x11 are marked ODU; every other main type keeps the
                // IDU default.
                switch (value)
                {
                    case 0x7000:
                    case 0x10:
                    case 0x11:
                        type = DeviceTypeEnum.ODU;
                        break;
                }

                list_mainType.Add(new TypeObjectEntity() { Name = main_type.GetDescription(), Index = value, DeviceType = type });
            }
            //子类型
            foreach (var item in Enum.GetNames(typeof(UpgradeDeviceSubTypeEnum)))
            {
                var sub_type = (UpgradeDeviceSubTypeEnum)Enum.Parse(typeof(UpgradeDeviceSubTypeEnum), item);
                var value = Convert.ToInt32(sub_type);

                // Sub types leave DeviceType at the enum's default value.
                list_subType.Add(new TypeObjectEntity() { Name = sub_type.GetDescription(), Index = value });
            }

            combobox_mainType.ItemsSource = list_mainType;
            combobox_subType.ItemsSource = list_subType;
        }
    }
    /// <summary>
    /// One combo box row: Name is displayed, Index holds the enum's integer value, and DeviceType
    /// is set only for main types.
    /// </summary>
    public class TypeObjectEntity
    {
        public string Name { get; set; }
        public int Index { get; set; }
        public DeviceTypeEnum DeviceType { get; set; }
    }
}
