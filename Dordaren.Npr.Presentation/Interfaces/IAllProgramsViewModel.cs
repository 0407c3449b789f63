/*
 * Contract for a view model that loads a list of programs, exposes a settable selection with a
 * change event, and carries a media playback view model.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Dordaren.Npr.Presentation.Interfaces
{
    public interface IAllProgramsViewModel : IViewModelBase, INotifyPropertyChanged
    {
        void Load();

        string Title { get; set; }

        ObservableCollection<IProgramViewModel> Programs { get; set; }
        IProgramViewModel SelectedItem { get; set; }
        event EventHandler OnSelectionChanged;
        
        IMediaPlaybackViewModel MediaPlayback { get; }
    }
}
