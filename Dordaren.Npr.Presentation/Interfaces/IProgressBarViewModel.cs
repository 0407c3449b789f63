/*
 * Contract for a view model that shows or hides a progress bar with a message.
 */
using System.ComponentModel;

namespace Dordaren.Npr.Presentation.Interfaces
{
    public interface IProgressBarViewModel : IViewModelBase, INotifyPropertyChanged
    {
        bool IsProgressBarVisible { get; set; }
        string ProgressBarMessage { get; set; }
    }
}
