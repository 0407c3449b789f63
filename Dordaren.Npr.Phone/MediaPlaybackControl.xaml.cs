/*
 * Shows and controls XNA MediaPlayer playback inside a page. Outside design mode a
 * System.Threading.Timer fires every second on a thread-pool thread. Each tick moves to the UI
 * thread, writes the play position into a label and mirrors the player's state into the shared
 * media playback view model. The playback panel is enabled only while a track is playing or
 * paused. The timer exists while the control is loaded: it is created on construction and on
 * Loaded and disposed on Unloaded, and both the play and the pause button go through one toggle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Dordaren.Npr.Presentation.Interfaces;
using GalaSoft.MvvmLight;
using System.Threading;
using Dordaren.Npr.Presentation;
using Microsoft.Xna.Framework.Media;


namespace Dordaren.Npr.Phone
{
    public partial class MediaPlaybackControl : UserControl
    {
        public MediaPlaybackControl()
        {
            InitializeComponent();

            if (ViewModelBase.IsInDesignModeStatic == false)
            {
                // StartPlaybackPositionSyncThread only creates a timer when the field is null, so
                // the first Loaded finds this one running and adds none.
                StartPlaybackPositionSyncThread();

                // The timer stops while the control is off the screen and starts again on return.
                this.Loaded += (sender, e) => StartPlaybackPositionSyncThread();
                this.Unloaded += (sender, e) =>
                {
                    m_PlaybackPositionSync.Dispose();
                    // Cleared so the next Loaded creates a new timer.
                    m_PlaybackPositionSync = null;
                };

                // The button image binds to the same view model the timer updates.
                m_ButtonImage.DataContext = this.ViewModelInstance;

                if (ViewModelBase.IsInDesignModeStatic)
                {
                    m_adControl.AdUnitId = "Image480_80";
                    m_adControl.ApplicationId = "test_client";
                }
                else
                {
                    m_adControl.AdUnitId = "YOUR_AD_UNIT_ID";
                    m_adControl.ApplicationId = "YOUR_APPLICATION_ID";
                    m_adControl.CountryOrRegion = "US";
                }
            }
        }

        /// <summary>
        /// Looked up in the locator on every access rather than cached.
        /// </summary>
        private IMediaPlaybackViewModel ViewModelInstance
        {
            get
            {
                return ViewModelLocator.Instance.AllPrograms.MediaPlayback;
            }
        }

        private void SyncToMediaPlayer()
        {
            if (MediaPlayer.GameHasControl == true)
            {
                var state = MediaPlayer.State;

                switch (state)
                {
                    case MediaState.Stopped:
                        this.ViewModelInstance.SetState("Stopped");
                        this.m_PlaybackContentControl.IsEnabled = false;
                        break;
                    case MediaState.Playing:
                        this.ViewModelInstance.SetState("Playing");
                        this.m_PlaybackContentControl.IsEnabled = true;
                        break;
                    case MediaState.Paused:
                        this.ViewModelInstance.SetState("Paused");
                        this.m_PlaybackContentControl.IsEnabled = true;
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
                this.m_PlaybackContentControl.IsEnabled = false;
            }
        }

        private Timer m_PlaybackPositionSync;

        private void StartPlaybackPositionSyncThread()
        {
            if (m_PlaybackPositionSync == null)
            {
                // Fires right away and then every 1000 ms on a thread-pool thread, until Unloaded
                // disposes it.
                m_PlaybackPositionSync = new Timer(SyncPlaybackPosition, null, 0, 1000);
            }
        }

        private void SyncPlaybackPosition(object state)
        {
            // The timer callback runs off the UI thread and controls may only be touched on it, so
            // the work is queued on the Dispatcher.
            this.Dispatcher.BeginInvoke(SyncUi);
        }

        private void SyncUi()
        {
            if (MediaPlayer.GameHasControl == true)
            {
                // The TimeSpan's ticks become a DateTime so the "m:ss" format prints minutes and
                // seconds, e.g. 125 seconds shows as 2:05; hours are not printed, so 1:02:05 also
                // shows as 2:05.
                m_LabelCurrentPosition.Text =
                    new DateTime(
                        MediaPlayer.PlayPosition.Ticks).ToString("m:ss");
            }

            // Runs on every tick, so the panel follows the player within about a second without
            // any event subscription.
            SyncToMediaPlayer();
        }

        private void Play_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.HandlePlayPauseClick();
        }

        private void Pause_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.HandlePlayPauseClick();
        }

        /// <summary>
        /// Stopped is skipped since there is nothing to resume; playing pauses and paused resumes.
        /// </summary>
        private void HandlePlayPauseClick()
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
    }
}
