/*
 * Holds the text of one story paragraph, and StoryViewModel.PopulateFromModel creates one per
 * paragraph. Unlike the other view models here, it derives directly from ViewModelBase, so it
 * carries no network flag.
 */
using Dordaren.Npr.Presentation.Interfaces;
using GalaSoft.MvvmLight;

namespace Dordaren.Npr.Presentation
{
    public class ParagraphViewModel : ViewModelBase, IParagraphViewModel
    {
        const string TextPropertyName = "Text";

        private string m_Text;

        public ParagraphViewModel()
        {
        }

        public string Text
        {
            get
            {
                return m_Text;
            }
            set
            {
                m_Text = value;

                RaisePropertyChanged(TextPropertyName);
            }
        }
    }
}
