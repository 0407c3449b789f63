// Stand-in of the Windows Phone runtime's System.Windows.Data, System.Windows.Controls and
// Microsoft.Phone.Controls, which no registry serves: only the members that the compiled code
// calls.
using System.Globalization;

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace System.Windows.Controls
{
    public class Frame : UIElement
    {
        public Uri CurrentSource { get; private set; }

        /// <summary>
        /// There are no pages to load: the frame only records where it went.
        /// </summary>
        public void Navigate(Uri source)
        {
            CurrentSource = source;
        }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : System.Windows.Controls.Frame
    {
    }
}
