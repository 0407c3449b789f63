/*
 * Shows the story that ViewModelLocator holds as CurrentStory and plays its MP3 through the XNA
 * MediaPlayer. Each navigation to the page binds the story as DataContext and subscribes to its
 * OnReadyToPlayMp3 event, and leaving the page unsubscribes. When the story raises that event, the
 * page checks whether music it doesn't control is playing and asks before replacing it. It then
 * builds a Song from the story's ResolvedUrlToMp3 and plays it.
 */
using System;
using System.Windows;
using Dordaren.Npr.Presentation;
using Dordaren.Npr.Presentation.Interfaces;
using GalaSoft.MvvmLight;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework.Media;

namespace Dordaren.Npr.Phone
{
    public partial class StoryDetailsPage : PhoneApplicationPage
    {
        private ApplicationBarBindingHelper m_ApplicationBarHelper;

        public StoryDetailsPage()
        {
            InitializeComponent();
        }

        public ApplicationBarBindingHelper ApplicationBarHelper
        {
            get { return m_ApplicationBarHelper; }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public void CheckDataContextAndEventSubscriptions()
        {
            // With no current story the DataContext stays as it was and no handler is attached.
            if (ViewModelLocator.Instance.CurrentStory != null)
            {
                IStoryViewModel vm = ViewModelLocator.Instance.CurrentStory;

                this.DataContext = vm;

                // Removing first keeps a single subscription across repeated visits. Removing a
                // handler that isn't attached does nothing, and delegates compare by target and
                // method, so the new instance matches the attached one.
                vm.OnReadyToPlayMp3 -= new EventHandler(viewModel_OnReadyToPlayMp3);
                vm.OnReadyToPlayMp3 += new EventHandler(viewModel_OnReadyToPlayMp3);
            }
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            CheckDataContextAndEventSubscriptions();
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            // A page that was left must not play the story when a later page asks for it;
            // OnNavigatedTo subscribes again on return.
            IStoryViewModel vm = this.DataContext as IStoryViewModel;

            // Reads the DataContext rather than the locator, so the handler is removed from the
            // story it was attached to even if CurrentStory has changed since.
            if (vm != null)
            {
                vm.OnReadyToPlayMp3 -= new EventHandler(viewModel_OnReadyToPlayMp3);
            }
        }

        private void CheckApplicationBarHelper()
        {
            // Creates the helper once per page; later calls keep the first one.
            if (m_ApplicationBarHelper == null)
            {
                m_ApplicationBarHelper = new ApplicationBarBindingHelper(
                    this.ApplicationBar,
                    ViewModelLocator.Instance.AllPrograms.MediaPlayback);
            }
        }

        private void PlayTrack()
        {
            try
            {
                Uri uri =
                    new Uri(
                        ViewModelLocator.Instance.CurrentStory.ResolvedUrlToMp3,
                        UriKind.RelativeOrAbsolute);

                // Each call names the song with a fresh GUID, so two plays of the same story get
                // different names.
                Song song = Song.FromUri(Guid.NewGuid().ToString(), uri);

                MediaPlayer.Play(song);
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing or malformed URL, is shown to the user and not
                // rethrown.
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        private void CheckPlaybackStateAndOptionallyPlayTrack()
        {
            // The player is busy with music the app didn't start; it is replaced only if the user
            // presses OK, and Cancel leaves it playing.
            if (MediaPlayer.GameHasControl == false &&
                MediaPlayer.State == MediaState.Playing)
            {
                // there's music playing...
                // ask the user if they want us to stop the current music

                MessageBoxResult choice =
                    System.Windows.MessageBox.Show(
                    "Would you like to stop the current music playback?",
                    "Stop current track?",
                    MessageBoxButton.OKCancel);

                if (choice == MessageBoxResult.OK)
                {
                    // they want us to stop
                    // ... just go ahead and start playing

                    this.PlayTrack();
                }
            }
            else
            {
                // nothing playing or we have control

                this.PlayTrack();
            }
        }

        private void viewModel_OnReadyToPlayMp3(object sender, EventArgs e)
        {
            // we're being told we can check to see if anything is playing
            // on the main playback device

            CheckPlaybackStateAndOptionallyPlayTrack();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Playback itself begins in the OnReadyToPlayMp3 handler, not here; errors are
                // shown with their full text and stack trace.
                ViewModelLocator.Instance.CurrentStory.PlayMp3();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
            }
        }
    }
}
