/*
 * Contracts for an editor view model that pairs save and cancel commands with matching methods,
 * built on a view model that carries an object identity.
 */
using System.ComponentModel;
using System.Windows.Input;
using Dordaren.Npr.Common;

namespace Dordaren.Npr.Presentation.Interfaces
{
    public interface IEditorViewModel : IIdentityViewModel,
        IViewModelBase, INotifyPropertyChanged
    {
        ICommand SaveCommand { get; set; }
        void Save();

        ICommand CancelCommand { get; set; }
        void Cancel();
    }

    public interface IIdentityViewModel : IViewModelBase,
        INotifyPropertyChanged
    {
        IObjectIdentity Id { get; set; }
    }
}
