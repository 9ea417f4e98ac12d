/*
 * Wraps a ComboBox of ComBoxItems with a title, a clear image and dependency properties that
 * mirror the selection. Choosing an item stores its ID and Names in ComBoxExId and ComBoxExText
 * and swaps the clear image to the close icon. It then raises SelectionChanged and after that
 * TextChangedEvent. Clicking the image opens the drop-down, or, when something is selected, clears
 * the selection, which runs the same selection handler with a null item and resets the id to "-1".
 * Items come either from a bound list through Items or from AddItem, and ClearItems empties both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace frontend.Controll
{
    /// <summary>
    /// ComboxEx.xaml 的交互逻辑
    /// </summary>
    public partial class ComBoxEx : UserControl
    {
        /// <summary>
        /// Only remembers the list given to Items; the combo box reads from that list through
        /// ItemsSource.
        /// </summary>
        private List<ComBoxItems> _items;
        /// <summary>
        /// True while the clear image shows the close icon; set on every non-null selection and
        /// cleared only by the clear image's handler.
        /// </summary>
        private bool isSelect = false;

        public static readonly DependencyProperty TextTitleProperty =
                 DependencyProperty.Register("TextTitle", typeof(string), typeof(ComBoxEx), new PropertyMetadata("标题："));

        public static readonly DependencyProperty TextTitleVisibilityProperty =
            DependencyProperty.Register("TextTitleVisibility", typeof(Visibility), typeof(ComBoxEx), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// The default is written as 30.0 because a dependency property's default must match its
        /// registered type double exactly.
        /// </summary>
        public static readonly DependencyProperty ComboxWidthProperty =
            DependencyProperty.Register("ComboxWidth", typeof(double), typeof(ComBoxEx), new PropertyMetadata(30.0));

        public static readonly DependencyProperty ComBoxExIdProperty =
                DependencyProperty.Register("ComBoxExId", typeof(string), typeof(ComBoxEx), new PropertyMetadata("", OnTargetPropertyListenerChanged));

        public static readonly DependencyProperty ComBoxExTextProperty =
                DependencyProperty.Register("ComBoxExText", typeof(string), typeof(ComBoxEx));

        public event TextChangedEventHandler TextChangedEvent;

        public string TextTitle
        {
            get { return (string)GetValue(TextTitleProperty); }
            set { SetValue(TextTitleProperty, value); }
        }

        public Visibility TextTitleVisibility
        {
            get { return (Visibility)GetValue(TextTitleVisibilityProperty); }
            set { SetValue(TextTitleVisibilityProperty, value); }
        }

        public double ComboxWidth
        {
            get { return (double)GetValue(ComboxWidthProperty); }
            set { SetValue(ComboxWidthProperty, value); }
        }

        public string ComBoxExId
        {
            get
            {
                return (string)GetValue(ComBoxExIdProperty);
            }
            set
            {
                SetValue(ComBoxExIdProperty, value);
            }
        }

        public string ComBoxExText
        {
            get
            {
                return (string)GetValue(ComBoxExTextProperty);
            }
            set
            {
                SetValue(ComBoxExTextProperty, value);
            }
        }

        private static void OnTargetPropertyListenerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ComBoxEx comBoxEx = (ComBoxEx)d;
        }

        public ComBoxEx()
        {
            InitializeComponent();

            clear.MouseDown += (s, e) =>
            {
                if (!isSelect)
                {
                    combox.IsDropDownOpen = true;
                }
                else
                {
                    // Reset before clearing SelectedItem, because that assignment runs the
                    // SelectionChanged handler at once; CancelSelectEvent is raised only after the
                    // id has become "-1".
                    isSelect = false;
                    combox.SelectedItem = null;
                    clear.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.new_open_icon);
                    this.CancelSelectEvent?.Invoke();
                }

            };

            combox.SelectionChanged += (s, e) =>
            {
                try
                {
                    if (combox.SelectedItem == null)
                    {
                        // An empty selection is recorded as id "-1" and empty text, the same -1
                        // that GetSelectValue returns, and no events are raised in this case.
                        this.SetValue(ComBoxExIdProperty, "-1");
                        this.SetValue(ComBoxExTextProperty, "");
                        clear.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.new_open_icon);
                        return;
                    }
                    clear.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.new_close_icon_2);
                    isSelect = true;
                    this.SetValue(ComBoxExIdProperty, ((ComBoxItems)combox.SelectedItem).ID.ToString());
                    this.SetValue(ComBoxExTextProperty, ((ComBoxItems)combox.SelectedItem).Names.ToString());


                    SelectionChanged?.Invoke(s, e);
                    //通过获取数据值改变事件向外传递数据值
                    TextBox textBox = new TextBox();
                    textBox.Text = ((ComBoxItems)combox.SelectedItem).Names.ToString();
                    this.TextChangedEvent?.Invoke(textBox, null);
                }
                catch (Exception ex)
                {
                }
            };
        }

        public event SelectionChangedEventHandler SelectionChanged;

        public System.Action CancelSelectEvent;

        #region 公共方法

        /// <summary>
        /// 下拉框点开
        /// </summary>
        public void IsDropDownOpen()
        {
            combox.IsDropDownOpen = true;
        }

        /// <summary>
        /// 获取选中Item
        /// </summary>
        public ComBoxItems GetSelectItem
        {
            // Returns null with no selection; the as cast also gives null for an item that is not
            // a ComBoxItems.
            get
            {
                if (combox.SelectedItem == null)
                {
                    return null;
                }
                else
                    return combox.SelectedItem as ComBoxItems;
            }
        }

        /// <summary>
        /// 获取选中的DisplayVaule
        /// </summary>
        public string GetDisplayVaule
        {
            get
            {
                // Gives an empty string, not null, when nothing is selected.
                string selectKey = string.Empty;
                if (combox.SelectedItem != null)
                {
                    selectKey = ((ComBoxItems)combox.SelectedItem).Names;
                }
                return selectKey;
            }
        }

        /// <summary>
        /// 获取选中的Value
        /// </summary>
        public int GetSelectValue
        {
            get
            {
                if (combox.SelectedItem != null)
                {
                    return ((ComBoxItems)combox.SelectedItem).ID;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        ///  设置选中Items值
        /// </summary>
        public string SetSelectIndex
        {
            set
            {
                if (combox.Items == null || combox.Items.Count == 0)
                    combox.SelectedIndex = -1;
                else
                {
                    // The items are copied because ItemCollection is not generic. Every item's
                    // Names must be non-null. A name that matches nothing makes FirstOrDefault
                    // give null and IndexOf give -1, which leaves no selection.
                    List<ComBoxItems> items = new List<ComBoxItems>();
                    foreach (ComBoxItems item in combox.Items)
                    {
                        items.Add(item);
                    }

                    combox.SelectedIndex = combox.Items.IndexOf(items.Where(w => w.Names.Equals(value)).FirstOrDefault());
                }
            }
        }
        /// <summary>
        ///  设置选中Items值
        /// </summary>
        public string SetSelectIndex_Tag
        {
            set
            {
                if (combox.Items == null || combox.Items.Count == 0)
                    combox.SelectedIndex = -1;
                else
                {
                    List<ComBoxItems> items = new List<ComBoxItems>();
                    foreach (ComBoxItems item in combox.Items)
                    {
                        items.Add(item);
                    }

                    // Tag defaults to the empty string, so items that never set it can be compared
                    // here without a null check; the first matching tag wins.
                    combox.SelectedIndex = combox.Items.IndexOf(items.Where(w => w.Tag.Equals(value)).FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// 选中的下拉框Index索引
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return combox.SelectedIndex;
            }
            set
            {
                combox.SelectedIndex = value;
            }
        }

        public string AddItem
        {
            set
            {
                // The new ID equals the count before the add, so the first item gets 0 and the
                // third gets 2. This adds to Items directly, which WPF refuses while ItemsSource
                // is set.
                combox.Items.Add(new ComBoxItems() { ID = combox.Items.Count > 0 ? combox.Items.Count : 0, Names = value });
            }
        }

        /// <summary>
        /// 设置数据源
        /// </summary>
        public List<ComBoxItems> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                // Binding a list here makes the control read its items from that list, so AddItem
                // cannot be used until ClearItems runs.
                combox.ItemsSource = value;
            }
        }

        /// <summary>
        /// 清除Items数据
        /// </summary>
        public void ClearItems()
        {
            _items = null;
            // ItemsSource is detached first because WPF does not allow Items.Clear while an
            // ItemsSource is in use.
            combox.ItemsSource = null;
            combox.Items?.Clear();
        }

        #endregion
    }

    /// <summary>
    /// One drop-down entry. ID is the value reported as ComBoxExId and by GetSelectValue, Names is
    /// the displayed and matched text, and Tag is an alternative key for SetSelectIndex_Tag.
    /// </summary>
    public class ComBoxItems
    {
        public int ID { get; set; }

        public string Names { get; set; }

        public object obj { get; set; }

        public string Tag { get; set; } = string.Empty;
    }
}
