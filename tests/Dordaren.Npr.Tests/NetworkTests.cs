/*
 * Checks that a network availability change reaches each view model the locator holds. It also
 * checks that going back to the main page navigates only when the frame is not already on it.
 */
using System;
using System.Windows;
using Dordaren.Npr.Factories;
using Dordaren.Npr.Phone;
using Dordaren.Npr.Presentation;
using Dordaren.Npr.Presentation.Interfaces;
using Microsoft.Phone.Controls;
using Xunit;

namespace Dordaren.Npr.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void AvailabilityReachesEveryViewModel()
        {
            ViewModelLocator.CreateInstance(new ObjectFactory());
            ViewModelLocator locator = ViewModelLocator.Instance;
            // Both current view models are set so that the change has all four view models to
            // reach.
            locator.CurrentProgram = locator.ObjectFactoryInstance.Create<IProgramViewModel>();
            locator.CurrentStory = locator.ObjectFactoryInstance.Create<IStoryViewModel>();

            // Both values run in turn. A view model left at the bool default of false would fail
            // on true, and one stuck at true would fail on false.
            foreach (bool isAvailable in new[] { true, false })
            {
                locator.NotifyNetworkAvailabilityChange(isAvailable);

                Assert.Equal(isAvailable, locator.AllPrograms.IsNetworkAvailable);
                Assert.Equal(isAvailable, locator.StoryListInstance.IsNetworkAvailable);
                Assert.Equal(isAvailable, locator.CurrentProgram.IsNetworkAvailable);
                Assert.Equal(isAvailable, locator.CurrentStory.IsNetworkAvailable);
            }
        }

        [Fact]
        public void OfflineGoesBackToTheMainPageOnce()
        {
            new Application();
            var frame = new PhoneApplicationFrame();
            Application.Current.RootVisual = frame;

            frame.Navigate(new Uri("/StoryListPage.xaml", UriKind.Relative));
            ApplicationUtility.NavigateToMainPage();
            Assert.Equal("/MainPage.xaml", frame.CurrentSource.ToString());

            // The frame already shows the main page, with a query string, so the call must leave
            // the address unchanged, query included.
            frame.Navigate(new Uri("/MainPage.xaml?from=tile", UriKind.Relative));
            ApplicationUtility.NavigateToMainPage();
            Assert.Equal("/MainPage.xaml?from=tile", frame.CurrentSource.ToString());
        }
    }
}
