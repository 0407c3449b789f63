/*
 * Binding converter that shows a DateTime as a short date in the current thread's culture,
 * ignoring the culture argument, and shows any other value as an empty string.
 */
using System;
using System.Windows.Data;

namespace Dordaren.Npr.Phone
{
    public class DateFormatValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToShortDateString();
            }
            else
            {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns the current time whatever value comes back from the target.
            return DateTime.Now;
        }
    }
}
