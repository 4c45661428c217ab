// Stands in for DevExpress.Xpf.Editors.ComboBoxEdit (DevExpress 21.2): a WPF ComboBox whose EditValue is the
// ValueMember of the selected item; with CheckedComboBoxStyleSettings it keeps several SelectedItems and its
// EditValue is the list of their values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public class ComboBoxEdit : ComboBox
    {
        public static readonly DependencyProperty EditValueProperty = BaseEdit.EditValueProperty.AddOwner(typeof(ComboBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ComboBoxEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));

        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register(
            nameof(DisplayMember), typeof(string), typeof(ComboBoxEdit), new PropertyMetadata(null, (d, e) => ((ComboBoxEdit)d).DisplayMemberPath = (string)e.NewValue));

        public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register(
            nameof(ValueMember), typeof(string), typeof(ComboBoxEdit), new PropertyMetadata(null, (d, e) => ((ComboBoxEdit)d).SelectFromEditValue()));

        public static readonly DependencyProperty IsTextEditableProperty = DependencyProperty.Register(
            nameof(IsTextEditable), typeof(bool), typeof(ComboBoxEdit), new PropertyMetadata(true, (d, e) => ((ComboBoxEdit)d).IsEditable = (bool)e.NewValue));

        public static readonly DependencyProperty StyleSettingsProperty = DependencyProperty.Register(
            nameof(StyleSettings), typeof(BaseEditStyleSettings), typeof(ComboBoxEdit), new PropertyMetadata(null));

        /// <summary>
        /// NullText is never shown here, while DevExpress shows it in an empty editor.
        /// </summary>
        public static readonly DependencyProperty NullTextProperty = DependencyProperty.Register(
            nameof(NullText), typeof(string), typeof(ComboBoxEdit), new PropertyMetadata(null));

        public static readonly DependencyProperty SeparatorStringProperty = DependencyProperty.Register(
            nameof(SeparatorString), typeof(string), typeof(ComboBoxEdit), new PropertyMetadata(", "));

        public static readonly DependencyProperty AutoCompleteProperty = DependencyProperty.Register(
            nameof(AutoComplete), typeof(bool), typeof(ComboBoxEdit), new PropertyMetadata(true, (d, e) => ((ComboBoxEdit)d).IsTextSearchEnabled = (bool)e.NewValue));

        /// <summary>
        /// IncrementalFiltering, FilterCondition, ImmediatePopup and ValidateOnTextInput are stored
        /// but read nowhere in this stub, so typing neither filters the list nor opens the popup,
        /// as DevExpress does when they are set.
        /// </summary>
        public static readonly DependencyProperty IncrementalFilteringProperty = DependencyProperty.Register(
            nameof(IncrementalFiltering), typeof(bool?), typeof(ComboBoxEdit), new PropertyMetadata(null));

        public static readonly DependencyProperty FilterConditionProperty = DependencyProperty.Register(
            nameof(FilterCondition), typeof(FilterCondition?), typeof(ComboBoxEdit), new PropertyMetadata(null));

        public static readonly DependencyProperty ImmediatePopupProperty = DependencyProperty.Register(
            nameof(ImmediatePopup), typeof(bool), typeof(ComboBoxEdit), new PropertyMetadata(false));

        public static readonly DependencyProperty PopupWidthProperty = DependencyProperty.Register(
            nameof(PopupWidth), typeof(double), typeof(ComboBoxEdit), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty PopupMinWidthProperty = DependencyProperty.Register(
            nameof(PopupMinWidth), typeof(double), typeof(ComboBoxEdit), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ValidateOnTextInputProperty = DependencyProperty.Register(
            nameof(ValidateOnTextInput), typeof(bool), typeof(ComboBoxEdit), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowBorderProperty = DependencyProperty.Register(
            nameof(ShowBorder), typeof(bool), typeof(ComboBoxEdit), new PropertyMetadata(true, (d, e) => ((ComboBoxEdit)d).BorderThickness = (bool)e.NewValue ? new Thickness(1) : new Thickness(0)));

        private readonly ObservableCollection<object> selectedItems = new ObservableCollection<object>();
        private bool syncing;

        public ComboBoxEdit()
        {
            IsEditable = true;
            selectedItems.CollectionChanged += OnSelectedItemsChanged;
        }

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        /// <summary>Any list, or a list source such as a DataTable (shown through its DataView).</summary>
        public new object ItemsSource
        {
            get => base.ItemsSource;
            set => base.ItemsSource = value is System.ComponentModel.IListSource source ? source.GetList() : (IEnumerable)value;
        }

        public string DisplayMember
        {
            get => (string)GetValue(DisplayMemberProperty);
            set => SetValue(DisplayMemberProperty, value);
        }

        public string ValueMember
        {
            get => (string)GetValue(ValueMemberProperty);
            set => SetValue(ValueMemberProperty, value);
        }

        public bool IsTextEditable
        {
            get => (bool)GetValue(IsTextEditableProperty);
            set => SetValue(IsTextEditableProperty, value);
        }

        public BaseEditStyleSettings StyleSettings
        {
            get => (BaseEditStyleSettings)GetValue(StyleSettingsProperty);
            set => SetValue(StyleSettingsProperty, value);
        }

        public string NullText
        {
            get => (string)GetValue(NullTextProperty);
            set => SetValue(NullTextProperty, value);
        }

        public string SeparatorString
        {
            get => (string)GetValue(SeparatorStringProperty);
            set => SetValue(SeparatorStringProperty, value);
        }

        public bool AutoComplete
        {
            get => (bool)GetValue(AutoCompleteProperty);
            set => SetValue(AutoCompleteProperty, value);
        }

        public bool? IncrementalFiltering
        {
            get => (bool?)GetValue(IncrementalFilteringProperty);
            set => SetValue(IncrementalFilteringProperty, value);
        }

        public FilterCondition? FilterCondition
        {
            get => (FilterCondition?)GetValue(FilterConditionProperty);
            set => SetValue(FilterConditionProperty, value);
        }

        public bool ImmediatePopup
        {
            get => (bool)GetValue(ImmediatePopupProperty);
            set => SetValue(ImmediatePopupProperty, value);
        }

        public double PopupMaxHeight
        {
            get => MaxDropDownHeight;
            set => MaxDropDownHeight = value;
        }

        public double PopupWidth
        {
            get => (double)GetValue(PopupWidthProperty);
            set => SetValue(PopupWidthProperty, value);
        }

        public double PopupMinWidth
        {
            get => (double)GetValue(PopupMinWidthProperty);
            set => SetValue(PopupMinWidthProperty, value);
        }

        public bool ValidateOnTextInput
        {
            get => (bool)GetValue(ValidateOnTextInputProperty);
            set => SetValue(ValidateOnTextInputProperty, value);
        }

        public bool ShowBorder
        {
            get => (bool)GetValue(ShowBorderProperty);
            set => SetValue(ShowBorderProperty, value);
        }

        /// <summary>The popup is the ComboBox drop-down, so SetValue(IsPopupOpenProperty, true) opens it.</summary>
        public static readonly DependencyProperty IsPopupOpenProperty = IsDropDownOpenProperty;

        public bool IsPopupOpen
        {
            get => IsDropDownOpen;
            set => IsDropDownOpen = value;
        }

        /// <summary>The selected items; several only under CheckedComboBoxStyleSettings.</summary>
        public IList SelectedItems
        {
            get => selectedItems;
            set
            {
                selectedItems.Clear();
                if (value != null)
                    foreach (var item in value.Cast<object>().ToList())
                        selectedItems.Add(item);
            }
        }

        /// <summary>The text shown for the selection (the items joined by SeparatorString when several are checked).</summary>
        public string DisplayText => IsMultiSelect
            ? string.Join(SeparatorString ?? ", ", selectedItems.Select(i => Convert.ToString(MemberPath.GetValue(i, DisplayMember))))
            : Text;

        public event RoutedEventHandler SelectedIndexChanged;
        public event EditValueChangedEventHandler EditValueChanged;

        public void UnselectAllItems()
        {
            selectedItems.Clear();
            SelectedIndex = -1;
        }

        private bool IsMultiSelect => StyleSettings is CheckedComboBoxStyleSettings;

        /// <summary>
        /// PopupWidth and PopupMinWidth widen the editor itself by raising MinWidth, which stays
        /// raised after the drop-down closes; in DevExpress they size only the popup.
        /// </summary>
        protected override void OnDropDownOpened(EventArgs e)
        {
            if (!double.IsNaN(PopupWidth) || PopupMinWidth > 0)
                MinWidth = Math.Max(MinWidth, double.IsNaN(PopupWidth) ? PopupMinWidth : PopupWidth);
            base.OnDropDownOpened(e);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!syncing)
            {
                syncing = true;
                try
                {
                    // Under CheckedComboBoxStyleSettings this list shows no check boxes and each
                    // pick toggles an item, whereas DevExpress draws a check box beside every item
                    // in the popup.
                    if (IsMultiSelect)
                    {
                        // Picking an item in the list checks or unchecks it.
                        foreach (var item in e.AddedItems)
                        {
                            if (selectedItems.Contains(item))
                                selectedItems.Remove(item);
                            else
                                selectedItems.Add(item);
                        }
                    }
                    else
                    {
                        selectedItems.Clear();
                        if (SelectedItem != null)
                            selectedItems.Add(SelectedItem);
                        EditValue = MemberPath.GetValue(SelectedItem, ValueMember);
                    }
                }
                finally
                {
                    syncing = false;
                }
                if (IsMultiSelect)
                    UpdateEditValueFromSelectedItems();
            }
            SelectedIndexChanged?.Invoke(this, new RoutedEventArgs(null, this));
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (EditValue != null && !syncing)
                SelectFromEditValue();
        }

        private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!syncing && IsMultiSelect)
                UpdateEditValueFromSelectedItems();
        }

        private void UpdateEditValueFromSelectedItems()
        {
            bool wasSyncing = syncing;
            syncing = true;
            try
            {
                EditValue = selectedItems.Count == 0 ? null : new List<object>(selectedItems.Select(i => MemberPath.GetValue(i, ValueMember)));
                // When text editing is off, the box shows the ComboBox's own selected item, the
                // last one picked, rather than the checked items joined by SeparatorString as a
                // DevExpress checked combo box shows.
                if (!IsEditable)
                    return;
                Text = DisplayText;
            }
            finally
            {
                syncing = wasSyncing;
            }
        }

        private void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!syncing)
                SelectFromEditValue();
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(oldValue, newValue));
        }

        /// <summary>Selects the item(s) whose ValueMember equals EditValue.</summary>
        private void SelectFromEditValue()
        {
            if (syncing)
                return;
            syncing = true;
            try
            {
                object value = EditValue;
                if (IsMultiSelect)
                {
                    IEnumerable values = value is string text
                        ? text.Split(new[] { (SeparatorString ?? ",").Trim() }, StringSplitOptions.RemoveEmptyEntries).Select(s => (object)s.Trim())
                        : value as IEnumerable;
                    selectedItems.Clear();
                    if (values != null)
                        foreach (var item in Items)
                            if (values.Cast<object>().Any(v => MemberPath.ValuesEqual(v, MemberPath.GetValue(item, ValueMember))))
                                selectedItems.Add(item);
                    return;
                }
                object found = null;
                if (value != null && value != DBNull.Value)
                    foreach (var item in Items)
                        if (MemberPath.ValuesEqual(MemberPath.GetValue(item, ValueMember), value))
                        {
                            found = item;
                            break;
                        }
                SelectedItem = found;
                selectedItems.Clear();
                if (found != null)
                    selectedItems.Add(found);
                else if (IsEditable && value != null && string.IsNullOrEmpty(ValueMember))
                    Text = Convert.ToString(value);
            }
            finally
            {
                syncing = false;
            }
        }
    }
}
