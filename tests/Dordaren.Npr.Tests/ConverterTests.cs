/*
 * Checks the value converters: the two visibility converters map bool to Visibility and back, one
 * of them inverted, and the date converter turns a DateTime into its short date.
 */
using System;
using System.Globalization;
using System.Windows;
using Dordaren.Npr.Phone;
using Xunit;

namespace Dordaren.Npr.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void VisibilityConvertersGoBothWays()
        {
            var visibility = new VisibilityValueConverter();
            var notVisibility = new NotVisibilityValueConverter();
            CultureInfo culture = CultureInfo.InvariantCulture;

            Assert.Equal(Visibility.Visible, visibility.Convert(true, typeof(Visibility), null, culture));
            Assert.Equal(Visibility.Collapsed, visibility.Convert(false, typeof(Visibility), null, culture));
            Assert.Equal(true, visibility.ConvertBack(Visibility.Visible, typeof(bool), null, culture));
            Assert.Equal(false, visibility.ConvertBack(Visibility.Collapsed, typeof(bool), null, culture));

            // The Not converter is the mirror image: true collapses, and Visible converts back to
            // false.
            Assert.Equal(Visibility.Collapsed, notVisibility.Convert(true, typeof(Visibility), null, culture));
            Assert.Equal(Visibility.Visible, notVisibility.Convert(false, typeof(Visibility), null, culture));
            Assert.Equal(false, notVisibility.ConvertBack(Visibility.Visible, typeof(bool), null, culture));
            Assert.Equal(true, notVisibility.ConvertBack(Visibility.Collapsed, typeof(bool), null, culture));
        }

        [Fact]
        public void DateConverterShowsTheShortDate()
        {
            var converter = new DateFormatValueConverter();
            var date = new DateTime(2013, 3, 5, 10, 0, 0);

            // The expected text comes from ToShortDateString, which formats with the thread's
            // current culture. The converter's output must match that form even though the
            // invariant culture is passed.
            Assert.Equal(date.ToShortDateString(), converter.Convert(date, typeof(string), null, CultureInfo.InvariantCulture));
            // Any value that is not a DateTime gives an empty string, a date-like string and null
            // included; the string is not parsed.
            Assert.Equal(string.Empty, converter.Convert("2013-03-05", typeof(string), null, CultureInfo.InvariantCulture));
            Assert.Equal(string.Empty, converter.Convert(null, typeof(string), null, CultureInfo.InvariantCulture));

            DateTime back = (DateTime)converter.ConvertBack("03/05/2013", typeof(DateTime), null, CultureInfo.InvariantCulture);
            // The result must lie within a minute of the current time rather than on the date
            // passed in, so the test checks only that closeness.
            Assert.True((DateTime.Now - back).Duration() < TimeSpan.FromMinutes(1));
        }
    }
}
