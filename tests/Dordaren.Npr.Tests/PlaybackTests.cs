/*
 * Checks how the media playback view model turns a player state name into button text, icon
 * address and playability. It also checks how the theme resource picks the icon folder, and how
 * ApplicationBarBindingHelper keeps an application bar in step with the view model.
 */
using System;
using System.Windows;
using Dordaren.Npr.Factories;
using Dordaren.Npr.Phone;
using Dordaren.Npr.Presentation.Interfaces;
using Microsoft.Phone.Shell;
using Xunit;

namespace Dordaren.Npr.Tests
{
    public class PlaybackTests
    {
        /// <summary>
        /// Each test gets a fresh Application before the view model is created. Its constructor
        /// sets the dark theme resource and makes it Application.Current.
        /// </summary>
        private static IMediaPlaybackViewModel NewPlayback()
        {
            new Application();
            return new ObjectFactory().Create<IMediaPlaybackViewModel>();
        }

        [Fact]
        public void StateSetsTextIconAndPlayability()
        {
            IMediaPlaybackViewModel playback = NewPlayback();

            playback.SetState("Playing");
            Assert.Equal("Pause", playback.PlayPauseText);
            Assert.Equal("/icons/appbar.transport.pause.rest.png", playback.PlayPauseIconUri);
            Assert.True(playback.IsPlayable);

            // State names match regardless of case.
            playback.SetState("playing");
            Assert.Equal("Pause", playback.PlayPauseText);
            Assert.True(playback.IsPlayable);

            // Stopped is the only state tested here that is not playable; Paused still is.
            playback.SetState("Stopped");
            Assert.Equal("Play", playback.PlayPauseText);
            Assert.Equal("/icons/appbar.transport.play.rest.png", playback.PlayPauseIconUri);
            Assert.False(playback.IsPlayable);

            playback.SetState("Paused");
            Assert.Equal("Play", playback.PlayPauseText);
            Assert.True(playback.IsPlayable);

            // PlayPause flips the text and icon without a SetState call: from the Paused state's
            // Play to Pause, and then back to Play.
            playback.PlayPause();
            Assert.Equal("Pause", playback.PlayPauseText);
            Assert.Equal("/icons/appbar.transport.pause.rest.png", playback.PlayPauseIconUri);
            playback.PlayPause();
            Assert.Equal("Play", playback.PlayPauseText);
        }

        [Fact]
        public void LightThemeUsesTheLightIcons()
        {
            IMediaPlaybackViewModel playback = NewPlayback();
            // The theme resource is changed after the view model exists, yet the icons follow it.
            // So the view model reads the resource on each state change, not only at construction.
            Application.Current.Resources["PhoneLightThemeVisibility"] = Visibility.Visible;

            playback.SetState("Playing");
            Assert.Equal("/icons/light/appbar.transport.pause.rest.png", playback.PlayPauseIconUri);

            playback.SetState("Paused");
            Assert.Equal("/icons/light/appbar.transport.play.rest.png", playback.PlayPauseIconUri);
        }

        [Fact]
        public void ApplicationBarFollowsThePlaybackState()
        {
            IMediaPlaybackViewModel playback = NewPlayback();
            var bar = new ApplicationBar();
            var button = new ApplicationBarIconButton();
            bar.Buttons.Add(button);

            // The helper is kept in no variable: its constructor wires the bar to the view model,
            // and that is all the test relies on.
            new ApplicationBarBindingHelper(bar, playback);

            // The media player plays nothing yet, so the bar hides.
            Assert.False(bar.IsVisible);
            Assert.False(playback.IsPlayable);

            playback.SetState("Playing");
            Assert.True(bar.IsVisible);
            // The button's IconUri is a relative Uri made from the view model's icon address
            // string.
            Assert.Equal(new Uri("/icons/appbar.transport.pause.rest.png", UriKind.Relative), button.IconUri);
            Assert.Equal("Pause", button.Text);

            // Stopped hides the bar again and sets the button text back to Play.
            playback.SetState("Stopped");
            Assert.False(bar.IsVisible);
            Assert.Equal("Play", button.Text);
        }
    }
}
