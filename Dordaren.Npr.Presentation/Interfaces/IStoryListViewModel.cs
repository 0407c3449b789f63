/*
 * Contract for a view model that loads the stories of one program by id and exposes them with a
 * title and HTML URL. It raises an event when the selection changes and also carries progress-bar
 * state.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Dordaren.Npr.Presentation.Interfaces
{
    public interface IStoryListViewModel : IProgressBarViewModel, 
        IViewModelBase, INotifyPropertyChanged
    {
        string Id { get; set; }

        void Load(string programId);
        string Title { get; set; }
        
        string UrlToHtml { get; set; }
        
        ObservableCollection<IStoryViewModel> Stories { get; }
        IStoryViewModel SelectedItem { get; set; }

        event EventHandler OnSelectionChanged;
    }
}
