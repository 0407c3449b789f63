/*
 * Base contract for all view models: change notification plus a network-availability flag.
 */
using System.ComponentModel;

namespace Dordaren.Npr.Presentation.Interfaces
{
    public interface IViewModelBase : INotifyPropertyChanged
    {
        bool IsNetworkAvailable { get; set; }
    }
}
