/*
 * Lets a WPF binding pass a value straight through to its target and, on the way back, copies any
 * enumerable of strings into a fresh ObservableCollection of strings. Because ProvideValue returns
 * the instance itself, the converter can be used inline in XAML without being declared as a
 * resource.
 */
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace AlnoRexUser.Views
{
    public class ObjectToTagConverter : MarkupExtension, IValueConverter
    {
        public ObjectToTagConverter()
        {
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var newCol = new ObservableCollection<String>();
                System.Collections.IEnumerable list = value as System.Collections.IEnumerable;
                if (list == null)
                {
                    return newCol;
                }
                // Each element is cast to string. A non-string element throws, and the catch turns
                // that into an error box and a null result.
                foreach (string item in list)
                {
                    newCol.Add(item);
                }
                return newCol;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return null;
            }
        }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
