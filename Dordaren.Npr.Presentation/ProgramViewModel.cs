/*
 * Bindable summary of one program in the all-programs list. AllProgramsViewModel.PopulatePrograms
 * creates it through the factory and copies Id, Title and AdditionalInfo from a feed item. The
 * selected one becomes the locator's CurrentProgram.
 */
using Dordaren.Npr.Presentation.Interfaces;
using GalaSoft.MvvmLight;

namespace Dordaren.Npr.Presentation
{
    public class ProgramViewModel : NetworkAvailabilityViewModel, IProgramViewModel
    {
        const string IdPropertyName = "Id";
        const string TitlePropertyName = "Title";
        const string AdditionalInformationPropertyName = "AdditionalInformation";

        private string m_Id;
        private string m_Title;
        private string m_AdditionalInformation;

        public ProgramViewModel()
        {
            
        }

        /// <summary>
        /// Id here is a plain string copied from the feed item, not the IObjectIdentity used by
        /// IdentityViewModel.
        /// </summary>
        public string Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                // Each setter in this class notifies on every assignment, even when the value is
                // unchanged.
                m_Id = value;
                RaisePropertyChanged(IdPropertyName);
            }
        }

        public string Title
        {
            get
            {
                return m_Title;
            }
            set
            {
                m_Title = value;
                RaisePropertyChanged(TitlePropertyName);
            }
        }

        public string AdditionalInformation
        {
            get
            {
                return m_AdditionalInformation;
            }
            set
            {
                m_AdditionalInformation = value;
                RaisePropertyChanged(AdditionalInformationPropertyName);
            }
        }
    }
}
