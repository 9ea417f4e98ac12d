/*
 * Lets the user pick a value for SystemInfo.Instance.OduSeriesV6. When V6SeriesVersions is 0 the
 * choices are OduSeriesV6Enum descriptions and the selected position is stored; otherwise they
 * come from V6model.config for that version and the chosen item's ID is stored. Both handlers
 * branch on the same setting.
 */
using frontend.Controll;
using model;
using model.enums.v6;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using util;

namespace frontend.Form.Setting
{
    /// <summary>
    /// FormSelectV6Series.xaml 的交互逻辑
    /// </summary>
    public partial class FormSelectV6Series : Window
    {
        public FormSelectV6Series()
        {
            InitializeComponent();

            this.Loaded += FormSelectV6Series_Loaded;
            this.button_ok.Click += Button_ok_Click;
        }

        private void Button_ok_Click(object sender, RoutedEventArgs e)
        {
            if (SystemInfo.Instance.V6SeriesVersions == 0)
            {
                // The stored value is the position in Enum.GetValues order, which sorts members by
                // underlying value.
                SystemInfo.Instance.OduSeriesV6 = combobox_portName.SelectedIndex;
            }
            else
            {
                SystemInfo.Instance.OduSeriesV6 = combobox_portName.GetSelectValue;
            }

            // Setting DialogResult closes a window shown with ShowDialog and makes that call
            // return true.
            this.DialogResult = true;
        }

        private void FormSelectV6Series_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (SystemInfo.Instance.V6SeriesVersions == 0)
                {
                    foreach (var item in Enum.GetValues(typeof(OduSeriesV6Enum)))
                    {
                        this.combobox_portName.AddItem = SystemCommon.GetDescription((Enum)item);
                    }
                }
                else
                {
                    Dictionary<int, string> translateReplace = new Dictionary<int, string>();
                    using (StreamReader sr = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + "V6model.config"))
                    {
                        while (!sr.EndOfStream)
                        {
                            string s = sr.ReadLine();
                            if (s.Contains("##"))
                            {
                                continue;
                            }
                            // Only lines like $4&A:1;B:2 are used, mapping version 4 to A:1;B:2;
                            // text after a second & is dropped.
                            if (s.StartsWith("$"))
                            {
                                string[] strings = s.Split('&');
                                if (strings.Length < 2)
                                {
                                    continue;
                                }
                                // A non-numeric or repeated key throws here, and the catch below
                                // leaves the combo box unfilled.
                                translateReplace.Add(int.Parse(strings[0].Replace("$", "")), strings[1]);
                            }
                        }
                    }

                    var items = new List<ComBoxItems>();
                    //默认值
                    items.Add(new ComBoxItems() { Names = this.TryFindResource("OduSeriesV6Enum_0")?.ToString(), ID = 0 });

                    if (SystemInfo.Instance.V6SeriesVersions != 0 && translateReplace.ContainsKey(SystemInfo.Instance.V6SeriesVersions))
                    {
                        string[] values = translateReplace[SystemInfo.Instance.V6SeriesVersions].Split(';');
                        for (int i = 0; i < values.Length; i++)
                        {
                            var value = values[i].Split(':');
                            // A:1;B:2 yields items A with ID 1 and B with ID 2, after the default
                            // item with ID 0.
                            items.Add(new ComBoxItems() { Names = value[0], ID = int.Parse(value[1]) });
                        }
                        // Without a config entry for the current version the combo box gets no
                        // list, not even the default item.
                        combobox_portName.Items = items;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
