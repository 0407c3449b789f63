/*
 * Binding converter that inverts a bool into a Visibility, false giving Visible and true
 * Collapsed; ConvertBack maps Visible to false and every other Visibility to true.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Dordaren.Npr.Phone
{
    public class NotVisibilityValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed bool; null or another type makes this unboxing cast throw.
            bool inputValue = (bool)value;

            if (inputValue == false)
            {
                // input is false, we should set the result to visible

                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visibilityValue = (Visibility)value;

            if (visibilityValue == Visibility.Visible)
            {
                // visibility is visible, make it false

                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
