/*
 * Keeps a phone application bar in step with a media playback view model and with the XNA
 * MediaPlayer. The constructor checks both arguments and subscribes to three events: the view
 * model's PropertyChanged, Click on the bar's first button, and the static
 * MediaPlayer.MediaStateChanged. It then syncs once so the view model starts from the player's
 * current state. Player state flows into the view model as "Stopped", "Playing" or "Paused"
 * through SetState, and view model changes flow back to the bar's visibility and to the first
 * button's icon and text.
 */
using System;
using System.ComponentModel;
using Dordaren.Npr.Presentation;
using Dordaren.Npr.Presentation.Interfaces;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Media;

namespace Dordaren.Npr.Phone
{
    public class ApplicationBarBindingHelper
    {
        private IApplicationBar m_BarInstance;
        private IMediaPlaybackViewModel m_ViewModelInstance;

        /// <summary>
        /// Throws ArgumentNullException for a null bar or view model. The Click subscription reads
        /// PlayPauseButton, so the bar needs an ApplicationBarIconButton at index 0 before this
        /// runs.
        /// </summary>
        public ApplicationBarBindingHelper(IApplicationBar bar, IMediaPlaybackViewModel viewModel)
        {
            if (bar == null)
            {
                throw new ArgumentNullException("bar", "bar is null.");
            }

            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            m_BarInstance = bar;
            m_ViewModelInstance = viewModel;

            m_ViewModelInstance.PropertyChanged += 
                new PropertyChangedEventHandler(m_ViewModelInstance_PropertyChanged);

            PlayPauseButton.Click += new EventHandler(PlayPauseButton_Click);

            MediaPlayer.MediaStateChanged += 
                new System.EventHandler<System.EventArgs>(
                    MediaPlayer_MediaStateChanged);

            // Needed because MediaStateChanged only reports later changes.
            SyncToMediaPlayer();
        }

        /// <summary>
        /// The player's state is trusted only while the game holds the player; otherwise the view
        /// model is marked unplayable and the bar hidden. Any other MediaState value leaves the
        /// view model as it is.
        /// </summary>
        private void SyncToMediaPlayer()
        {
            if (MediaPlayer.GameHasControl == true)
            {
                var state = MediaPlayer.State;

                switch (state)
                {
                    case MediaState.Stopped:
                        this.ViewModelInstance.SetState(
                            "Stopped");
                        break;
                    case MediaState.Playing:
                        this.ViewModelInstance.SetState(
                            "Playing");
                        break;
                    case MediaState.Paused:
                        this.ViewModelInstance.SetState(
                            "Paused");
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // we don't know what's playing in the MediaPlayer or 
                // we don't have the ability to play

                ViewModelInstance.IsPlayable = false;
                BarInstance.IsVisible = false;
            }
        }

        private void MediaPlayer_MediaStateChanged(object sender, System.EventArgs e)
        {
            SyncToMediaPlayer();
        }

        /// <summary>
        /// Stopped is ignored because there is no paused track to resume; Playing pauses and Paused
        /// resumes. When the game doesn't hold the player the click does nothing.
        /// </summary>
        private void PlayPauseButton_Click(object sender, EventArgs e)
        {
            if (MediaPlayer.GameHasControl == true)
            {
                var state = MediaPlayer.State;

                switch (state)
                {
                    case MediaState.Stopped:
                        return;
                    case MediaState.Playing:
                        MediaPlayer.Pause();
                        break;
                    case MediaState.Paused:
                        MediaPlayer.Resume();
                        break;
                    default:
                        break;
                }
            }
        }

        private void m_ViewModelInstance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty name, which by convention means all properties changed, is ignored,
            // so the bar is not refreshed for such notifications.
            if (e.PropertyName == null || e.PropertyName == string.Empty)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case "IsPlayable":
                    IsPlayableChanged();
                    break;
                case "PlayPauseIconUri":
                    PlayPauseIconUriChanged();
                    break;
                case "PlayPauseText":
                    PlayPauseTextChanged();
                    break;
                default:
                    break;
            }
        }

        #region Code to respond to IsPlayable changing

        public IApplicationBar BarInstance
        {
            get { return m_BarInstance; }
        }

        public IMediaPlaybackViewModel ViewModelInstance
        {
            get { return m_ViewModelInstance; }
        }

        private void IsPlayableChanged()
        {
            // The bar shows exactly when the view model says playback is possible.
            BarInstance.IsVisible = ViewModelInstance.IsPlayable;
        }

        #endregion

        #region Code to respond to PlayPauseIconUri and PlayPauseText changing

        /// <summary>
        /// Returns null when the bar has no buttons or its first button is some other kind, so
        /// callers must check before use.
        /// </summary>
        private ApplicationBarIconButton PlayPauseButton
        {
            get
            {
                if (BarInstance.Buttons.Count >= 1)
                {
                    return BarInstance.Buttons[0] as ApplicationBarIconButton;
                }
                else
                {
                    return null;
                }
            } 
        }

        private void PlayPauseIconUriChanged()
        {
            var button = PlayPauseButton;

            if (button != null)
            {
                // The view model's value is taken as a relative path; an absolute URI string makes
                // this constructor throw UriFormatException.
                button.IconUri = new Uri(ViewModelInstance.PlayPauseIconUri, UriKind.Relative);
            }
        }

        private void PlayPauseTextChanged()
        {
            var button = PlayPauseButton;

            if (button != null)
            {
                button.Text = ViewModelInstance.PlayPauseText;
            }
        }

        #endregion

    }
}
