/*
 * Combo box that lets several MultiCbxBaseData items be checked through a ListBox in its template
 * and shows the checked IDs as comma-separated text. The IsCheck flag on each item and the
 * ChekedItems collection are kept in step by the ListBox SelectionChanged handler. The template's
 * ListBox and TextBlock are located in OnApplyTemplate, and the checked items found there are
 * selected. Whenever the items change, ChekedItems is rebuilt from the IsCheck flags. An item with
 * ID -1 acts as "select all". The number of checked items is capped by LimitLenght.
 */
using frontend.Controll;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace frontend.Controll
{
    public class MultiTitleComboBox : ComboBox
    {
        /// <summary>
        /// Called after each handled selection change with the current ChekedItems count, boxed as
        /// object.
        /// </summary>
        public Action<object> SelectionChanged;//选中项变化事件

        /// <summary>
        /// The upper bound on checked items, 10 unless set.
        /// </summary>
        public static readonly DependencyProperty LimitLenghtProperty =
         DependencyProperty.Register("LimitLenght",
             typeof(int),
             typeof(MultiTitleComboBox), new PropertyMetadata(10));
        /// <summary>
        /// 保存已勾选项
        /// </summary>
        public ObservableCollection<MultiCbxBaseData> ChekedItems = new ObservableCollection<MultiCbxBaseData>();
        private string displayText;
        public int LimitLenght
        {
            get { return (int)GetValue(LimitLenghtProperty); }
            set { SetValue(LimitLenghtProperty, value); }
        }

        static MultiTitleComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MultiTitleComboBox), new FrameworkPropertyMetadata(typeof(MultiTitleComboBox)));
        }
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.SetValue(e.Property, e.NewValue);

        }

        ListBox _ListBoxV;
        TextBlock _DisplayTextH;
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            try
            {
                // Runs only for a non-empty ObservableCollection<MultiCbxBaseData> source; any
                // other source type fails the cast and lands in the empty catch, so nothing is
                // rebuilt.
                if (this.ItemsSource != null && (this.ItemsSource as ObservableCollection<MultiCbxBaseData>).Count > 0)
                {
                    ChekedItems.Clear();
                    string chk_str = string.Empty;
                    foreach (Object item in this.ItemsSource)
                    {
                        MultiCbxBaseData setData = item as MultiCbxBaseData;
                        if (setData.IsCheck)
                        {
                            // Before the template is applied the ListBox is null and this step is
                            // skipped; OnApplyTemplate selects checked items later.
                            _ListBoxV?.SelectedItems.Add(setData);
                            if (ChekedItems.IndexOf(setData) < 0)
                            {
                                ChekedItems.Add(setData);
                            }
                            // Builds the same comma list as the selection handler, e.g. checked
                            // IDs 3 and 7 give "3,7".
                            if (string.IsNullOrEmpty(chk_str))
                            {
                                chk_str += setData.ID.ToString();
                            }
                            else
                            {
                                chk_str += "," + setData.ID.ToString();
                            }

                        }
                    }
                    if (_DisplayTextH != null)
                    {
                        _DisplayTextH.Text = chk_str;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The control template must provide both named parts, because they are used below
            // without a null check.
            _ListBoxV = this.Template.FindName("PART_ListBox", this) as ListBox;
            _DisplayTextH = this.Template.FindName("PART_ListBoxChk", this) as TextBlock;
            _ListBoxV.SelectionChanged += _ListBoxV_SelectionChanged;
            // Text stored through SetDisplayText reaches the TextBlock only here, so it must be
            // set before the template is applied.
            _DisplayTextH.Text = displayText;
            if (ItemsSource != null)
            {
                foreach (Object item in this.ItemsSource)
                {
                    MultiCbxBaseData setData = item as MultiCbxBaseData;
                    if (setData.IsCheck)
                    {
                        _ListBoxV.SelectedItems.Add(setData);
                    }
                }
            }
        }

        private void _ListBoxV_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The cap is checked only for single additions, so a change that adds several
                // items at once is not limited here.
                if (e.AddedItems.Count == 1)
                {
                    if (ChekedItems.Count >= LimitLenght)
                    {
                        // With the default limit of 10 and ten items already checked, an eleventh
                        // pick is removed again and a warning naming the limit is shown.
                        _ListBoxV.SelectedItems.RemoveAt(_ListBoxV.SelectedItems.Count - 1);
                        MsgBox.ShowWarning(string.Format(this.TryFindResource("FormSystemCycleDiagram_msg_hint2")?.ToString(), LimitLenght),false,3);
                        return;
                    }
                }
                string chk_str;
                foreach (Object item in e.AddedItems)
                {
                    MultiCbxBaseData setData = item as MultiCbxBaseData;
                    // Checking the ID -1 entry checks and selects every item in the source, the ID
                    // -1 entry included; it never goes into ChekedItems itself.
                    if (setData.ID.Equals(-1))
                    {
                        foreach (MultiCbxBaseData temp in ItemsSource)
                        {
                            temp.IsCheck = true;
                            _ListBoxV.SelectedItems.Add(temp);
                        }
                    }
                    else
                    {
                        setData.IsCheck = true;
                        if (ChekedItems.IndexOf(setData) < 0)
                        {
                            ChekedItems.Add(setData);
                        }
                    }
                }
                foreach (Object item in e.RemovedItems)
                {
                    MultiCbxBaseData setData = item as MultiCbxBaseData;
                    // Unchecking the ID -1 entry clears the flag and the selection on every item
                    // in the source.
                    if (setData.ID.Equals(-1))
                    {

                        foreach (MultiCbxBaseData temp in ItemsSource)
                        {
                            temp.IsCheck = false;
                            _ListBoxV.SelectedItems.Remove(temp);
                        }

                    }
                    else
                    {
                        setData.IsCheck = false;
                        ChekedItems.Remove(setData);
                    }
                }


                chk_str = string.Empty;
                // The text is rebuilt from ChekedItems in check order, not source order, so it is
                // empty once nothing is checked.
                if (ChekedItems.Count > 0)
                {
                    for (int i = 0; i < ChekedItems.Count; i++)
                    {

                        if (string.IsNullOrEmpty(chk_str))
                        {
                            chk_str += ChekedItems[i].ID.ToString();
                        }
                        else
                        {
                            chk_str += "," + ChekedItems[i].ID.ToString();
                        }
                    }
                    _DisplayTextH.Text = chk_str;
                }
                else
                {
                    _DisplayTextH.Text = "";
                }
                if (SelectionChanged != null)
                {
                    SelectionChanged(ChekedItems.Count);

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns an empty string until the template has supplied the TextBlock.
        /// </summary>
        public string GetDisplayText { get { if (_DisplayTextH == null) { return ""; } else { return _DisplayTextH?.Text; } } }
        /// <summary>
        /// Only stores the text; see OnApplyTemplate for when it is shown.
        /// </summary>
        public string SetDisplayText { set { displayText = value; } }

        /// <summary>
        /// Clears only the text and ChekedItems; the IsCheck flags and the ListBox selection are
        /// left unchanged. Needs the template to have been applied.
        /// </summary>
        public void ClearItems()
        {
            _DisplayTextH.Text = "";
            ChekedItems.Clear();
        }

    }
}
