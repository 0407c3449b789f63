/*
 * Contract for a view model describing one program by id, title and additional information, with
 * change notification.
 */
using System.ComponentModel;

namespace Dordaren.Npr.Presentation.Interfaces
{
    public interface IProgramViewModel : IViewModelBase, 
        INotifyPropertyChanged
    {
        string Id { get; set; }

        string Title { get; set; }

        string AdditionalInformation { get; set; }
    }
}
