/*
 * Contract for a playback view model holding an MP3 URL, a playable flag and the play/pause label
 * and icon, driven by SetState and PlayPause.
 */
using System.ComponentModel;

namespace Dordaren.Npr.Presentation.Interfaces
{
    public interface IMediaPlaybackViewModel : IViewModelBase, INotifyPropertyChanged
    {
        bool IsPlayable { get; set; }
        string UrlToMp3 { get; set; }
        string PlayPauseIconUri { get; set; }
        string PlayPauseText { get; set; }
        void SetState(string state);
        void PlayPause();
    }
}
