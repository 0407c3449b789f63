/*
 * Shows the shared story list for the hourly news program and plays its first story through the
 * XNA media player. On navigation the page binds to the locator's story list and reloads it when
 * the current program's id differs. A button tap subscribes to the first story's ready event and
 * asks the story to play; that event leads to a check for other music before the track starts.
 * Leaving the page drops the subscription.
 */
using System;
using Dordaren.Npr.Presentation.Interfaces;
using Microsoft.Phone.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Dordaren.Npr.Presentation;

using Microsoft.Phone.Shell;

using Microsoft.Xna.Framework.Media;

namespace Dordaren.Npr.Phone
{
    public partial class HourlyNewsPage : PhoneApplicationPage
    {
        /// <summary>
        /// Stays null until CheckApplicationBarHelper runs, so ApplicationBarHelper returns null
        /// before then.
        /// </summary>
        private ApplicationBarBindingHelper m_ApplicationBarHelper;
        private IStoryListViewModel m_ViewModel;

        public HourlyNewsPage()
        {
            InitializeComponent();
        }

        public ApplicationBarBindingHelper ApplicationBarHelper
        {
            get
            {
                return m_ApplicationBarHelper;
            }
        }

        /// <summary>
        /// Binds the same shared story list that OnNavigatedTo assigns, so DataContext is set
        /// whichever of the two runs first.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            m_ViewModel = ViewModelLocator.Instance.StoryListInstance;

            DataContext = m_ViewModel;
        }

        /// <summary>
        /// Runs on first arrival and on return from a later page; nothing is bound while no program
        /// is current.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            if (GalaSoft.MvvmLight.ViewModelBase.IsInDesignModeStatic == false &&
                            Presentation.ViewModelLocator.Instance.CurrentProgram != null)
            {
                m_ViewModel = ViewModelLocator.Instance.StoryListInstance;

                DataContext = m_ViewModel;

                // Reloads only when the list holds another program's stories: a list with id A and
                // current program B calls Load with B's id, while a list already restored with id
                // B, as after resuming, keeps its stories.
                if(Presentation.ViewModelLocator.Instance.CurrentProgram != null &&
                    Presentation.ViewModelLocator.Instance.CurrentProgram.Id != m_ViewModel.Id)
                {
                    m_ViewModel.Load(
                        Presentation.ViewModelLocator.Instance.CurrentProgram.Id);
                }
            }
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            // A page that was left must not play the story when a later page asks for it;
            // Button_Click subscribes again.
            if (m_ViewModel != null &&
                    m_ViewModel.Stories != null &&
                    m_ViewModel.Stories.Count > 0 &&
                    m_ViewModel.Stories[0] != null)
            {
                m_ViewModel.Stories[0].OnReadyToPlayMp3 -= viewModel_OnReadyToPlayMp3;
            }
        }

        private void CheckApplicationBarHelper()
        {
            if (m_ApplicationBarHelper == null)
            {
                m_ApplicationBarHelper = new ApplicationBarBindingHelper(
                    ApplicationBar,
                    ViewModelLocator.Instance.AllPrograms.MediaPlayback);
            }
        }

        /// <summary>
        /// Plays only the first story; any failure, including a relative or malformed URL rejected
        /// by the Uri constructor, is shown in a message box rather than thrown.
        /// </summary>
        private void PlayTrack()
        {
            try
            {
                if (m_ViewModel != null &&
                       m_ViewModel.Stories != null &&
                       m_ViewModel.Stories.Count > 0 &&
                       m_ViewModel.Stories[0] != null)
                {
                    Uri uriToMp3 = new Uri(m_ViewModel.Stories[0].ResolvedUrlToMp3, UriKind.Absolute);

                    // A fresh GUID gives each song a distinct name.
                    Song song = Song.FromUri(Guid.NewGuid().ToString(), uriToMp3);

                    MediaPlayer.Play(song);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void CheckPlaybackStateAndOptionallyPlayTrack()
        {
            // GameHasControl false with state Playing means music from outside this app is
            // playing, so the user decides: OK replaces it, Cancel leaves it playing and plays
            // nothing.
            if(MediaPlayer.GameHasControl == false && MediaPlayer.State == MediaState.Playing)
            {
                MessageBoxResult result = MessageBox.Show("Would you like to stop the current music playback?",
                                                       "Stop current track?",
                                                       MessageBoxButton.OKCancel);
                
                if(result == MessageBoxResult.OK)
                {
                    PlayTrack();
                }

            }
            else
            {
                PlayTrack();
            }
        }

        private void viewModel_OnReadyToPlayMp3(object sender, EventArgs e)
        {
            CheckPlaybackStateAndOptionallyPlayTrack();
        }

        /// <summary>
        /// Playback does not start here; the track plays from viewModel_OnReadyToPlayMp3 once the
        /// story raises OnReadyToPlayMp3.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (m_ViewModel != null &&
                        m_ViewModel.Stories != null &&
                        m_ViewModel.Stories.Count > 0 &&
                        m_ViewModel.Stories[0] != null)
                {
                    IStoryViewModel viewModel = m_ViewModel.Stories[0];

                    // Removing before adding keeps exactly one subscription, so repeated taps
                    // don't play the track several times for a single ready event.
                    viewModel.OnReadyToPlayMp3 -= viewModel_OnReadyToPlayMp3;
                    viewModel.OnReadyToPlayMp3 += viewModel_OnReadyToPlayMp3;
                    viewModel.PlayMp3();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
