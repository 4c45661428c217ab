// Stands in for DevExpress.Xpf.Core.DXTabControl, DXTabItem and TabControlScrollView (DevExpress 21.2): a WPF
// TabControl whose tab headers carry a hide button; hiding a tab raises TabHiding (cancelable) and TabHidden.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public enum HideButtonShowMode
    {
        NoWhere,
        InAllTabs,
        InActiveTab,
        InHeaderArea,
        InAllTabsAndHeaderArea,
        InActiveTabAndHeaderArea
    }

    public abstract class TabControlViewBase : DependencyObject
    {
        public HideButtonShowMode HideButtonShowMode { get; set; } = HideButtonShowMode.NoWhere;
        public bool AllowHideTabItems { get; set; }

        /// <summary>
        /// Whenever the hide button shows at all, this stub puts it on every tab header. The real
        /// modes put it only on the active tab (InActiveTab and InActiveTabAndHeaderArea) or in the
        /// header area (the HeaderArea modes).
        /// </summary>
        internal bool ShowsHideButton => AllowHideTabItems || HideButtonShowMode != HideButtonShowMode.NoWhere;
    }

    /// <summary>
    /// Its headers keep the plain WPF TabControl layout in this stub. The real scroll view scrolls
    /// headers that overflow the header area.
    /// </summary>
    public class TabControlScrollView : TabControlViewBase
    {
    }

    /// <summary>
    /// Its headers keep the plain WPF TabControl layout in this stub, unlike the real multi-line
    /// view, which wraps the headers into several rows.
    /// </summary>
    public class TabControlMultiLineView : TabControlViewBase
    {
    }

    public class TabControlSelectionChangedEventArgs : RoutedEventArgs
    {
        public TabControlSelectionChangedEventArgs(int oldSelectedIndex, int newSelectedIndex, object oldSelectedItem, object newSelectedItem)
        {
            OldSelectedIndex = oldSelectedIndex;
            NewSelectedIndex = newSelectedIndex;
            OldSelectedItem = oldSelectedItem;
            NewSelectedItem = newSelectedItem;
        }

        public int OldSelectedIndex { get; }
        public int NewSelectedIndex { get; }
        public object OldSelectedItem { get; }
        public object NewSelectedItem { get; }
    }

    public class TabControlTabHidingEventArgs : CancelEventArgs
    {
        public TabControlTabHidingEventArgs(int tabIndex, object item)
        {
            TabIndex = tabIndex;
            Item = item;
        }

        public int TabIndex { get; }
        public object Item { get; }
    }

    public class TabControlTabHiddenEventArgs : EventArgs
    {
        public TabControlTabHiddenEventArgs(int tabIndex, object item)
        {
            TabIndex = tabIndex;
            Item = item;
        }

        public int TabIndex { get; }
        public object Item { get; }
    }

    public delegate void TabControlSelectionChangedEventHandler(object sender, TabControlSelectionChangedEventArgs e);
    public delegate void TabControlTabHidingEventHandler(object sender, TabControlTabHidingEventArgs e);
    public delegate void TabControlTabHiddenEventHandler(object sender, TabControlTabHiddenEventArgs e);

    public class DXTabItem : TabItem
    {
    }

    public class DXTabControl : TabControl
    {
        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(
            nameof(View), typeof(TabControlViewBase), typeof(DXTabControl), new PropertyMetadata(null, (d, e) => ((DXTabControl)d).RefreshHeaders()));

        public static readonly DependencyProperty ItemHeaderTemplateProperty = DependencyProperty.Register(
            nameof(ItemHeaderTemplate), typeof(DataTemplate), typeof(DXTabControl), new PropertyMetadata(null, (d, e) => ((DXTabControl)d).RefreshHeaders()));

        public DXTabControl()
        {
            base.SelectionChanged += OnBaseSelectionChanged;
        }

        public TabControlViewBase View
        {
            get => (TabControlViewBase)GetValue(ViewProperty);
            set => SetValue(ViewProperty, value);
        }

        public DataTemplate ItemHeaderTemplate
        {
            get => (DataTemplate)GetValue(ItemHeaderTemplateProperty);
            set => SetValue(ItemHeaderTemplateProperty, value);
        }

        public new event TabControlSelectionChangedEventHandler SelectionChanged;
        public event TabControlTabHidingEventHandler TabHiding;
        public event TabControlTabHiddenEventHandler TabHidden;

        /// <summary>Hides the tab of that item (after TabHiding, unless canceled) and raises TabHidden.</summary>
        internal void HideTabItem(object item)
        {
            int index = Items.IndexOf(item);
            if (index < 0)
                return;
            var hiding = new TabControlTabHidingEventArgs(index, item);
            TabHiding?.Invoke(this, hiding);
            if (hiding.Cancel)
                return;
            if (ItemContainerGenerator.ContainerFromIndex(index) is UIElement container)
                container.Visibility = Visibility.Collapsed;
            if (SelectedIndex == index)
                SelectedIndex = NextVisibleIndex(index);
            TabHidden?.Invoke(this, new TabControlTabHiddenEventArgs(index, item));
        }

        protected override DependencyObject GetContainerForItemOverride() => new DXTabItem();

        /// <summary>The item template is the tab content's template; ItemHeaderTemplate is the header's.</summary>
        protected override void OnItemTemplateChanged(DataTemplate oldItemTemplate, DataTemplate newItemTemplate)
        {
            base.OnItemTemplateChanged(oldItemTemplate, newItemTemplate);
            ContentTemplate = newItemTemplate;
        }

        protected override bool IsItemItsOwnContainerOverride(object item) => item is TabItem;

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (element is TabItem tab)
                tab.HeaderTemplate = BuildHeaderTemplate(tab, item);
        }

        private void OnBaseSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != this)
                return;
            object oldItem = e.RemovedItems.Count > 0 ? e.RemovedItems[0] : null;
            object newItem = e.AddedItems.Count > 0 ? e.AddedItems[0] : null;
            SelectionChanged?.Invoke(this, new TabControlSelectionChangedEventArgs(
                oldItem == null ? -1 : Items.IndexOf(oldItem), SelectedIndex, oldItem, newItem));
        }

        private int NextVisibleIndex(int hiddenIndex)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (i == hiddenIndex)
                    continue;
                if (ItemContainerGenerator.ContainerFromIndex(i) is UIElement c && c.Visibility != Visibility.Visible)
                    continue;
                return i;
            }
            return -1;
        }

        private void RefreshHeaders()
        {
            for (int i = 0; i < Items.Count; i++)
                if (ItemContainerGenerator.ContainerFromIndex(i) is TabItem tab)
                    tab.HeaderTemplate = BuildHeaderTemplate(tab, Items[i]);
        }

        private DataTemplate BuildHeaderTemplate(TabItem tab, object item)
        {
            if (tab.Header == null && !(item is TabItem))
                tab.Header = item;
            bool hideButton = View != null && View.ShowsHideButton;
            if (!hideButton)
                return ItemHeaderTemplate;
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
            presenter.SetBinding(ContentPresenter.ContentProperty, new System.Windows.Data.Binding());
            if (ItemHeaderTemplate != null)
                presenter.SetValue(ContentPresenter.ContentTemplateProperty, ItemHeaderTemplate);
            panel.AppendChild(presenter);
            var button = new FrameworkElementFactory(typeof(Button));
            // The hide button here is a plain Button with an "x" as its text, in place of the real
            // control's themed hide glyph.
            button.SetValue(ContentControl.ContentProperty, "x");
            button.SetValue(MarginProperty, new Thickness(6, 0, 0, 0));
            button.SetValue(PaddingProperty, new Thickness(3, 0, 3, 0));
            button.SetValue(FocusableProperty, false);
            button.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => HideTabItem(item)));
            panel.AppendChild(button);
            return new DataTemplate { VisualTree = panel };
        }
    }
}
