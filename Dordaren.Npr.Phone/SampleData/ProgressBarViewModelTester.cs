/*
 * Sample data implementing IProgressBarViewModel with plain auto-properties; PropertyChanged is
 * declared but never raised, so bindings see only the values present when they first read them.
 */
using Dordaren.Npr.Presentation.Interfaces;
using System.ComponentModel;

namespace Dordaren.Npr.Phone.SampleData
{
    public class ProgressBarViewModelTester : IProgressBarViewModel
    {
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region IProgressBarViewModel Members

        public bool IsProgressBarVisible
        {
            get;
            set;
        }

        public string ProgressBarMessage
        {
            get;
            set;
        }
        #endregion
        #region IProgressBarViewModel Members


        public bool IsNetworkAvailable
        {
            get;
            set;
        }

        #endregion
    }
}
