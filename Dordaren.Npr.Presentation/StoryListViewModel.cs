/*
 * Fetches the stories of one program through a story domain service and exposes them for binding.
 * Load shows the progress bar, records the program id and calls the service with StoryListReturned
 * as the callback. The callback either builds the list through Populate, or hides the bar and
 * shows an error box. Populate clears the list, copies the list-level fields and creates one story
 * view model per source story from the object factory. Selecting a story pushes it to the view
 * model locator's CurrentStory before raising change notification and OnSelectionChanged.
 */
using System.Collections.ObjectModel;
using Dordaren.Npr.Common;
using Dordaren.Npr.Common.DomainModel;
using Dordaren.Npr.Presentation.Interfaces;
using System;
using System.Windows;

namespace Dordaren.Npr.Presentation
{
    /// <summary>
    /// Gets its object factory from ObjectFactoryViewModel, and Populate uses it to create each
    /// story view model.
    /// </summary>
    public class StoryListViewModel : ObjectFactoryViewModel, IStoryListViewModel
    {
        #region ctor
        private IStoryDomainService m_ServiceInstance = null;
        /// <summary>
        /// Throws ArgumentNullException when service is null; the factory goes to the base
        /// constructor.
        /// </summary>
        public StoryListViewModel(IStoryDomainService service, 
            IObjectFactory factory)
            : base(factory)
        {
            if (service == null)
            {
                throw new ArgumentNullException("service", "service is null.");
            }

            // Created once here and never replaced, since Stories has no setter; Populate only
            // clears and refills it, so bindings keep the same collection.
            m_Stories = new ObservableCollection<IStoryViewModel>();

            m_ServiceInstance = service;
        }

        private IStoryDomainService ServiceInstance
        {
            get { return m_ServiceInstance; }
        }
        #endregion

        /// <summary>
        /// Id is set before the service is called, so it names the requested program even if the
        /// fetch then fails. The result comes back through the ReturnResult callback,
        /// StoryListReturned.
        /// </summary>
        public void Load(string programId)
        {
            IsProgressBarVisible = true;
            ProgressBarMessage = "Loading stories...";

            Id = programId;

            ServiceInstance.GetStories(
                new ReturnResult<IStoryList>(StoryListReturned), programId);
        }

        /// <summary>
        /// Any non-null Error takes the else branch, which must hide the progress bar itself
        /// because Populate, which normally hides it, is skipped. A null Result without an error
        /// still goes to Populate, which handles that case.
        /// </summary>
        private void StoryListReturned(ReturnResult<IStoryList> result)
        {
            if (result.Error == null)
            {
                Populate(result.Result);
            }
            else
            {
                IsProgressBarVisible = false;
                MessageBox.Show("Sorry.  We had some problems getting the stories.  (shrug)");
            }
        }

        #region Load methods & Populate methods

        /// <summary>
        /// On a null list the list-level fields are blanked, Stories stays empty and the user is
        /// shown a message. Otherwise each source story becomes one factory-created view model in
        /// source order, so a list of 3 stories yields 3 items.
        /// </summary>
        private void Populate(IStoryList fromValues)
        {
            ProgressBarMessage = "Parsing stories...";

            try
            {
                // Cleared first so that a reload replaces the items rather than appending to them,
                // and so that a null result leaves the list empty.
                Stories.Clear();
                if (fromValues == null)
                {
                    Title = string.Empty;
                    Teaser = string.Empty;
                    TeaserMini = string.Empty;
                    UrlToApi = string.Empty;
                    UrlToHtml = string.Empty;

                    MessageBox.Show("That's weird.  We didn't get anything back from NPR.  Any chance you just lost your internet connection?");
                }
                else
                {
                    Title = fromValues.Title;
                    Teaser = fromValues.Teaser;
                    TeaserMini = fromValues.TeaserMini;
                    UrlToApi = fromValues.UrlToApi;
                    UrlToHtml = fromValues.UrlToHtml;

                    IStoryViewModel item = null;

                    foreach (var itemSource in fromValues.Stories)
                    {
                        // Each story gets its own view model from the factory, and Load fills it
                        // from the domain story before it is added, so bound views never see an
                        // empty item.
                        item = ObjectFactoryInstance.Create<IStoryViewModel>();

                        item.Load(itemSource);

                        Stories.Add(item);
                    }
                }
            }
            finally
            {
                // Runs on success, on the null branch and when an exception escapes Populate; the
                // exception still propagates after the bar is hidden.
                IsProgressBarVisible = false;
            }
        }
        #endregion

        #region ViewModel Properties

        #region Id Property
        private string m_Id = null;
        /// <summary>
        /// Name passed to RaisePropertyChanged; it must match the property name for bindings to
        /// pick up the change.
        /// </summary>
        private const string IdPropertyName = "Id";

        /// <summary>
        /// Like most setters here, this raises PropertyChanged on every assignment, even when the
        /// value is unchanged; only SelectedItem compares first.
        /// </summary>
        public string Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
                RaisePropertyChanged(IdPropertyName);
            }
        }
        #endregion

        #region Title Property
        private string m_Title = null;
        private const string TitlePropertyName = "Title";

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
        #endregion

        #region Stories Property
        /// <summary>
        /// Has no setter, so consumers can change the contents but never swap the instance.
        /// </summary>
        private ObservableCollection<IStoryViewModel> m_Stories = null;

        public ObservableCollection<IStoryViewModel> Stories
        {
            get
            {
                return m_Stories;
            }
        }
        #endregion

        #region Teaser Property
        /// <summary>
        /// Teaser, TeaserMini and UrlToApi are set by Populate but are not part of
        /// IStoryListViewModel, so they can only be reached through the concrete class.
        /// </summary>
        private string m_Teaser = null;
        private const string TeaserPropertyName = "Teaser";

        public string Teaser
        {
            get
            {
                return m_Teaser;
            }
            set
            {
                m_Teaser = value;
                RaisePropertyChanged(TeaserPropertyName);
            }
        }
        #endregion

        #region TeaserMini Property
        private string m_TeaserMini = null;
        private const string TeaserMiniPropertyName = "TeaserMini";

        public string TeaserMini
        {
            get
            {
                return m_TeaserMini;
            }
            set
            {
                m_TeaserMini = value;
                RaisePropertyChanged(TeaserMiniPropertyName);
            }
        }
        #endregion

        #region UrlToHtml Property
        private string m_UrlToHtml = null;
        private const string UrlToHtmlPropertyName = "UrlToHtml";

        public string UrlToHtml
        {
            get
            {
                return m_UrlToHtml;
            }
            set
            {
                m_UrlToHtml = value;
                RaisePropertyChanged(UrlToHtmlPropertyName);
            }
        }
        #endregion

        #region UrlToApi Property
        private string m_UrlToApi = null;
        private const string UrlToApiPropertyName = "UrlToApi";

        public string UrlToApi
        {
            get
            {
                return m_UrlToApi;
            }
            set
            {
                m_UrlToApi = value;
                RaisePropertyChanged(UrlToApiPropertyName);
            }
        }
        #endregion

        #region SelectedItem Property
        private IStoryViewModel m_SelectedItem = null;
        private const string SelectedItemPropertyName = "SelectedItem";

        /// <summary>
        /// Assigning the current value again does nothing: no locator update, no notification and
        /// no event.
        /// </summary>
        public IStoryViewModel SelectedItem
        {
            get
            {
                return m_SelectedItem;
            }
            set
            {
                if (m_SelectedItem != value)
                {
                    m_SelectedItem = value;

                    // The locator is updated before any notification, so PropertyChanged and
                    // OnSelectionChanged handlers already see the new story as CurrentStory;
                    // clearing the selection sets it to null.
                    ViewModelLocator.Instance.CurrentStory = m_SelectedItem;

                    RaisePropertyChanged(SelectedItemPropertyName);

                    // Skips raising the event when no handler is subscribed.
                    if (OnSelectionChanged != null)
                    {
                        OnSelectionChanged(this, new EventArgs());
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Events
        public event EventHandler OnSelectionChanged;

        #region IsProgressBarVisible Property
        private bool m_IsProgressBarVisible = false;
        private const string IsProgressBarVisiblePropertyName = "IsProgressBarVisible";

        /// <summary>
        /// Load sets this to true, and both the error branch of StoryListReturned and the finally
        /// block in Populate set it back to false.
        /// </summary>
        public bool IsProgressBarVisible
        {
            get
            {
                return m_IsProgressBarVisible;
            }
            set
            {
                m_IsProgressBarVisible = value;
                RaisePropertyChanged(IsProgressBarVisiblePropertyName);
            }
        }
        #endregion

        #region ProgressBarMessage Property
        private string m_ProgressBarMessage = null;
        private const string ProgressBarMessagePropertyName = "ProgressBarMessage";

        /// <summary>
        /// Load sets this to "Loading stories..." and Populate to "Parsing stories..."; nothing
        /// clears it afterwards.
        /// </summary>
        public string ProgressBarMessage
        {
            get
            {
                return m_ProgressBarMessage;
            }
            set
            {
                m_ProgressBarMessage = value;
                RaisePropertyChanged(ProgressBarMessagePropertyName);
            }
        }
        #endregion
        #endregion
    }



}
