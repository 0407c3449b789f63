/*
 * Static helpers that read and steer the page shown in the app's root PhoneApplicationFrame, so
 * the app can return to MainPage.xaml without navigating there again when it is already showing.
 * Both do nothing when the root visual isn't such a frame.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace Dordaren.Npr.Phone
{
    public static class ApplicationUtility
    {


        public static void NavigateToMainPage()
        {
            // prevent users from going back to detail pages after they've pressed back
            PhoneApplicationFrame rootFrame = Application.Current.RootVisual as PhoneApplicationFrame;

            // check to ensure we're not already on the main page
            if (rootFrame != null &&
                DoesCurrentRootVisualSourceContain("MainPage.xaml") == false)
            {
                rootFrame.Navigate(new Uri(@"/MainPage.xaml", UriKind.Relative));
            }
        }

        /// <summary>
        /// Plain substring test on the current URI text: with "/MainPage.xaml?id=3" showing,
        /// "MainPage.xaml" matches. Null or empty input returns false, although Contains would
        /// match an empty string.
        /// </summary>
        public static bool DoesCurrentRootVisualSourceContain(string searchFor)
        {
            if (string.IsNullOrEmpty(searchFor))
            {
                return false;
            }

            PhoneApplicationFrame rootFrame = Application.Current.RootVisual as PhoneApplicationFrame;

            if (rootFrame != null && 
                rootFrame.CurrentSource != null)
            {
                var currentSource = rootFrame.CurrentSource.ToString();

                if (currentSource.Contains(searchFor) == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
                
            }
        }

    }
}
