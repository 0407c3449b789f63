/*
 * Base for editing view models: subclasses implement Save and Cancel, and SaveCommand and
 * CancelCommand wrap them as RelayCommands for binding.
 */
using System.Windows.Input;
using Dordaren.Npr.Presentation.Interfaces;
using GalaSoft.MvvmLight.Command;

namespace Dordaren.Npr.Presentation
{
    public abstract class EditorViewModel : IdentityViewModel, IEditorViewModel
    {
      public EditorViewModel()
      {          
      }

      public abstract void Save();

      public abstract void Cancel();

      private ICommand m_cancelCommand = null;
      public  ICommand CancelCommand
      {
        get
        {
          // Built on first read. If a caller sets the command to null, the next read builds a
          // fresh RelayCommand that calls Cancel.
          if (m_cancelCommand == null)
            m_cancelCommand = new RelayCommand(() => Cancel());

          return m_cancelCommand;
        }
        set { m_cancelCommand = value; }
      }

      private ICommand m_saveCommand = null;
      public  ICommand SaveCommand
      {
        get
        {
          if (m_saveCommand == null)
            m_saveCommand = new RelayCommand(() => Save());

          return m_saveCommand;
        }
        set { m_saveCommand = value; }
      }
    }
}
