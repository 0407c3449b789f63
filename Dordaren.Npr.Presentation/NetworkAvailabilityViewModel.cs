/*
 * Base view model carrying an IsNetworkAvailable flag, which is false until set;
 * ViewModelLocator.NotifyNetworkAvailabilityChange pushes updates into it.
 */
using GalaSoft.MvvmLight;


namespace Dordaren.Npr.Presentation
{
    public abstract class NetworkAvailabilityViewModel : ViewModelBase
    {
      const string IsNetworkAvailablePropertyName = "IsNetworkAvailable";

      private bool m_IsNetworkAvailable;
      public bool IsNetworkAvailable
      {
        get
        {
          return m_IsNetworkAvailable;
        }
        set
        {
          // Notifies on every set, even when the value is unchanged.
          m_IsNetworkAvailable = value;

          RaisePropertyChanged(IsNetworkAvailablePropertyName );
        }
      }

    }
}
