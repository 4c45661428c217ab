/*
 * Holds named rows for a vertical grid, each with an optional cell template, and keeps row names
 * unique by merging a duplicate insert into the row already there.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace AlnoRexWMS.VGrid
{
    public class VerticalRowData : DependencyObject
    {
        /// <summary>
        /// Registered as a dependency property with a null default, so the template can be bound or
        /// styled.
        /// </summary>
        public static readonly DependencyProperty CellTemplateProperty =
            DependencyProperty.Register("CellTemplate",
            typeof(DataTemplate), typeof(VerticalRowData), new PropertyMetadata(null));
        public String RowName { get; set; }
        public DataTemplate CellTemplate
        {
            get { return (DataTemplate)GetValue(CellTemplateProperty); }
            set { SetValue(CellTemplateProperty, value); }
        }
        public static VerticalRowData FromProperty(String propertyName)
        {
            return new VerticalRowData() { RowName = propertyName };
        }
    }

    public class VerticalRowCollection : ObservableCollection<VerticalRowData>
    {
        /// <summary>
        /// A duplicate name only fills in a missing template, and the new item is dropped if the
        /// row already has one; either way no row is added and no add notification is raised.
        /// </summary>
        protected override void InsertItem(Int32 index, VerticalRowData item)
        {
            Int32 rowIndex = this.IndexOf(item.RowName);
            if (rowIndex <= -1)
                base.InsertItem(index, item);
            else
            {
                // update existing row
                if (this.Items[rowIndex].CellTemplate != null)
                    return;
                this.Items[rowIndex].CellTemplate = item.CellTemplate;
            }
        }
        private Int32 IndexOf(String rowName)
        {
            for (Int32 i = 0; i < this.Items.Count; i++)
            {
                // Names match by exact string equality, and the first match wins.
                if (this.Items[i].RowName == rowName) return i;
            }
            return -1;
        }
    }
}
