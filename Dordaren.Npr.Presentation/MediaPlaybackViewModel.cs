/*
 * Holds the play/pause button state for media playback: the icon path, the label and whether
 * playback is possible. PlayPause toggles the state based on the current label, and SetState maps
 * a player state string onto it. Icon paths are picked from the phone's light or dark theme at the
 * moment each change is made, so a later theme switch does not update an icon already shown.
 */
using System.Windows;
using Dordaren.Npr.Presentation.Interfaces;
using GalaSoft.MvvmLight;

namespace Dordaren.Npr.Presentation
{
    public class MediaPlaybackViewModel : NetworkAvailabilityViewModel, IMediaPlaybackViewModel
    {
      public MediaPlaybackViewModel()
      {
        IsPlayable = true;
      }

      const string IsPlayablePropertyName = "IsPlayable";

      private bool m_IsPlayable;

      public bool IsLightThemeEnabled()
      {
        // Reads the platform's PhoneLightThemeVisibility resource, which is Visible under the
        // light theme. An exception results if the resource is missing.
        Visibility visibility = (Visibility)Application.Current.Resources["PhoneLightThemeVisibility"];

        if (visibility == Visibility.Visible)
        {
          return true;
        }
        else
        {
          return false;
        }
      }


      public bool IsPlayable
      {
        get
        {
          return m_IsPlayable;
        }
        set
        {
          m_IsPlayable = value;

          RaisePropertyChanged(IsPlayablePropertyName);
        }
      }

      const string UrlToMp3PropertyName = "UrlToMp3";

      private string m_UrlToMp3;

      public string UrlToMp3
      {
        get
        {
          return m_UrlToMp3;
        }
        set
        {
          m_UrlToMp3 = value;

          RaisePropertyChanged(UrlToMp3PropertyName);
        }
      }

      const string PlayPauseIconUriPropertyName = "PlayPauseIconUri";

      private string m_PlayPauseIconUri;

      public string PlayPauseIconUri
      {
        get
        {
          // The first read sets the play state, which also sets PlayPauseText to "Play" and raises
          // notifications from inside this getter.
          if (m_PlayPauseIconUri == null)
          {
            SetToPlay();
          }

          return m_PlayPauseIconUri;
        }
        set
        {
          m_PlayPauseIconUri = value;

          RaisePropertyChanged(PlayPauseIconUriPropertyName);
        }
      }

      const string PlayPauseTextPropertyName = "PlayPauseText";

      private string m_PlayPauseText;

      public string PlayPauseText
      {
        get
        {
          if (m_PlayPauseText == null)
          {
            // Defaults to "Play" on first read without raising a notification.
            m_PlayPauseText = "Play";
          }

          return m_PlayPauseText;
        }
        set
        {
          m_PlayPauseText = value;

          RaisePropertyChanged(PlayPauseTextPropertyName);
        }
      }

      private void SetToPlay()
      {
        if (IsLightThemeEnabled() == false)
        {
          PlayPauseIconUri = "/icons/appbar.transport.play.rest.png";
        }
        else
        {
          PlayPauseIconUri = "/icons/light/appbar.transport.play.rest.png";
        }

        PlayPauseText = "Play";
      }

      private void SetToPause()
      {
        if (IsLightThemeEnabled() == false)
        {
          PlayPauseIconUri = "/icons/appbar.transport.pause.rest.png";
        }
        else
        {
          PlayPauseIconUri = "/icons/light/appbar.transport.pause.rest.png";
        }

        PlayPauseText = "Pause";
      }

      public void PlayPause()
      {
        // The label is the toggle's state: "Pause" switches to the play look, and any other text,
        // including the initial "Play", switches to pause.
        if (PlayPauseText == "Pause")
        {
          SetToPlay();
        }
        else
        {
          SetToPause();
        }
      }

      public void SetState(string state)
      {
        // Matches are exact and case-sensitive: "Playing" shows Pause, "Paused" shows Play, and
        // "Stopped" shows Play and clears IsPlayable. Any other string changes nothing.
        if (state == "Playing")
        {
          SetToPause();
          IsPlayable = true;
        }
        else if (state == "Paused")
        {
          SetToPlay();
          IsPlayable = true;
        }
        else if (state == "Stopped")
        {
          SetToPlay();
          IsPlayable = false;
        }
      }
    }
}
