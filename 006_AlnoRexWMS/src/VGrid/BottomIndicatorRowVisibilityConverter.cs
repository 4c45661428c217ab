/*
 * Turns two integers from a multi-binding into a visibility, showing the row only when the first
 * value is greater than the second.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace AlnoRexWMS.VGrid
{
    public class BottomIndicatorRowVisibilityConverter : IMultiValueConverter
    {
        public Object Convert(Object[] values, Type targetType,Object parameter, CultureInfo culture)
        {
            // Fewer than two values, or a value that is not a boxed Int32, collapses the row; 5
            // and 3 give Visible, while 3 and 3 give Collapsed.
            if (values.Count() < 2)
                return Visibility.Collapsed;

            if (!(values[0] is Int32) || !(values[1] is Int32))
                return Visibility.Collapsed;

            return (Int32)values[0] > (Int32)values[1] ? Visibility.Visible : Visibility.Collapsed;
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes,
            Object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
