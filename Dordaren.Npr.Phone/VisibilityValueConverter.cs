/*
 * Converts between bool and Visibility for data bindings in both directions, ignoring the target
 * type, parameter and culture.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Dordaren.Npr.Phone
{
    /// <summary>
    /// Value converter that translates true to <see cref="Visibility.Visible"/> and false to 
    /// <see cref="Visibility.Collapsed"/>.
    /// </summary>
    public class VisibilityValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws NullReferenceException on unboxing and a non-bool value throws
            // InvalidCastException.
            bool val = (bool)value;

            if (val == true)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value other than Visible, that is Collapsed, converts back to false.
            Visibility inputValue = (Visibility)value;

            if (inputValue == Visibility.Visible)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
