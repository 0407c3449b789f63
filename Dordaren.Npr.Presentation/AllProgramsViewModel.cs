/*
 * Loads the program feed from an IFeedDomainService and exposes it as a bindable title and a list
 * of program view models. Load starts the request. On success, FeedReturned sets Title and
 * rebuilds Programs through the object factory, creating one IProgramViewModel per feed item.
 * Selecting an item also publishes it to the shared ViewModelLocator as CurrentProgram.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dordaren.Npr.Common;
using Dordaren.Npr.Common.DomainModel;
using Dordaren.Npr.Presentation.Interfaces;
using GalaSoft.MvvmLight;


namespace Dordaren.Npr.Presentation
{
    public class AllProgramsViewModel : ObjectFactoryViewModel, IAllProgramsViewModel
    {
        const string TitlePropertyName = "Title";
        const string SelectedItemPropertyName = "SelectedItem";

        private IFeedDomainService m_ServiceInstance;


        private string m_Title;
        private ObservableCollection<IProgramViewModel> m_Programs;

        /// <summary>
        /// The base constructor checks the factory first, so when both arguments are null, the
        /// factory's ArgumentNullException is the one thrown.
        /// </summary>
        public AllProgramsViewModel(IFeedDomainService service, IObjectFactory factory)
            : base(factory)
        {
            if (service == null)
            {
                throw new ArgumentNullException("service", "service is null.");
            }

            m_Programs = new ObservableCollection<IProgramViewModel>();
            m_ServiceInstance = service;
        }

        private IFeedDomainService ServiceInstance
        {
            get
            {
                return m_ServiceInstance;
            }
        }

        /// <summary>
        /// Title and Programs are updated by FeedReturned whenever the service invokes it, not by
        /// Load itself.
        /// </summary>
        public void Load()
        {
            ServiceInstance.GetAllPrograms(
                new ReturnResult<IFeed>(FeedReturned));

        }

        /// <summary>
        /// A reply carrying an error or no feed is ignored, and the previous title and list stay in
        /// place.
        /// </summary>
        private void FeedReturned(ReturnResult<IFeed> result)
        {
            if (result.Error == null && result.Result != null)
            {
                Title = result.Result.Title;

                PopulatePrograms(result.Result.FeedItems);
            }
        }

        private void PopulatePrograms(IList<IFeedItem> feedItems)
        {
            // The collection is cleared and refilled in place rather than replaced, so bound views
            // follow through collection notifications. An empty feed leaves it empty.
            Programs.Clear();

            IProgramViewModel programInstance = null;

            foreach (IFeedItem item in feedItems)
            {
                programInstance = ObjectFactoryInstance.Create<IProgramViewModel>();

                programInstance.Title = item.Title;
                programInstance.Id = item.Id;
                programInstance.AdditionalInformation = item.AdditionalInfo;

                Programs.Add(programInstance);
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


        public ObservableCollection<IProgramViewModel> Programs
        {
            get
            {
                return m_Programs;
            }
            set
            {
                m_Programs = value;
            }
        }

        private IProgramViewModel m_SelectedItem;

        public IProgramViewModel SelectedItem
        {
            get
            {
                return m_SelectedItem;
            }
            set
            {
                // Reassigning the current item does nothing: there is no locator update, no
                // notification and no event.
                if (m_SelectedItem != value)
                {
                    m_SelectedItem = value;

                    // This runs before notifying, so PropertyChanged and OnSelectionChanged
                    // handlers already find the new program in the locator. It throws
                    // InvalidOperationException if the locator was never created.
                    ViewModelLocator.Instance.CurrentProgram = m_SelectedItem;

                    RaisePropertyChanged(SelectedItemPropertyName);

                    if (OnSelectionChanged != null)
                    {
                        OnSelectionChanged(this, new EventArgs());
                    }
                }
            }
        }

        public event EventHandler OnSelectionChanged;


        private IMediaPlaybackViewModel m_MediaPlayback;

        public IMediaPlaybackViewModel MediaPlayback
        {
            get
            {
                // Created through the factory on first read and reused afterwards.
                if (m_MediaPlayback == null)
                {
                    m_MediaPlayback = ObjectFactoryInstance.Create<IMediaPlaybackViewModel>();
                }

                return m_MediaPlayback;
            }
        }
    }
}
