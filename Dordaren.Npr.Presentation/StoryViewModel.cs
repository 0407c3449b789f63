/*
 * Presents one story. Load copies an IStory's fields and paragraphs into notifying properties, and
 * PlayMp3 finds a directly playable MP3 link before announcing that playback can start. An MP3
 * link that does not end in ".mp3" is handed to the IStoryDomainService to resolve from an M3U
 * playlist, and the answer comes back through UrlResolved. The playable link is cached in
 * ResolvedUrlToMp3 and cleared on each Load. The Has… flags are computed from their URL strings,
 * and each URL setter also raises the matching flag's notification.
 */
using System;
using Dordaren.Npr.Common;
using Dordaren.Npr.Common.DomainModel;
using Dordaren.Npr.Presentation.Interfaces;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;

namespace Dordaren.Npr.Presentation
{
    public class StoryViewModel : ObjectFactoryViewModel, IStoryViewModel
    {
        /// <summary>
        /// The base constructor checks the factory first, so when both arguments are null, the
        /// factory's ArgumentNullException is the one thrown. The paragraph collection is created
        /// here once and refilled by every Load.
        /// </summary>
        public StoryViewModel(IStoryDomainService service, IObjectFactory factory)
            : base(factory)
        {
            if (service == null)
            {
                throw new ArgumentNullException("service", "service is null.");
            }

            m_ServiceInstance = service;

            m_Paragraphs = new ObservableCollection<IParagraphViewModel>();
        }

        /// <summary>
        /// Used in this class only to resolve links that do not end in ".mp3".
        /// </summary>
        private IStoryDomainService m_ServiceInstance;

        private IStoryDomainService ServiceInstance
        {
            get
            {
                return m_ServiceInstance;
            }
        }

        /// <summary>
        /// Rejects null. Otherwise it overwrites the story fields and paragraphs, so loading a
        /// second story into the same instance replaces the earlier one's data.
        /// </summary>
        public void Load(
            IStory instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance", "instance is null.");
            }

            PopulateFromModel(instance);
        }

        private void PopulateFromModel(IStory fromValue)
        {
            // Each assignment goes through its property setter, so one PropertyChanged is raised
            // per field. HasUrlToMp3 and HasUrlToWindowsMedia are also raised when the two media
            // URLs are set.
            Id = fromValue.Id;
            UrlToHtml = fromValue.UrlToHtml;
            UrlToApi = fromValue.UrlToApi;
            UrlShort = fromValue.UrlShort;
            Title = fromValue.Title;
            Teaser = fromValue.Teaser;
            TeaserMini = fromValue.TeaserMini;
            Slug = fromValue.Slug;
            StoryDate = fromValue.StoryDate;
            PublishDate = fromValue.PublishDate;
            ShowName = fromValue.ShowName;
            ShowDate = fromValue.ShowDate;
            OrganizationName = fromValue.OrganizationName;
            OrganizationAbbreviation = fromValue.OrganizationAbbreviation;
            OrganizationUrl = fromValue.OrganizationUrl;
            Duration = fromValue.Duration;
            UrlToMp3 = fromValue.UrlToMp3;
            // The link resolved for an earlier story must not be played for this one.
            ResolvedUrlToMp3 = null;
            UrlToWindowsMedia = fromValue.UrlToWindowsMedia;
            Author = fromValue.Author;

            // The paragraph list is cleared and refilled in place, and a story without paragraphs
            // leaves it empty. Each IParagraph becomes a factory-created IParagraphViewModel
            // holding its Text.
            m_Paragraphs.Clear();

            IParagraphViewModel newValue;

            foreach (IParagraph item in fromValue.Paragraphs)
            {
                newValue = ObjectFactoryInstance.Create<IParagraphViewModel>();
                newValue.Text = item.Text;

                Paragraphs.Add(newValue);
            }
        }

        const string IdPropertyName = "Id";

        private string m_Id;
        /// <summary>
        /// A plain string from the story, separate from any IObjectIdentity. Every setter in this
        /// class notifies even when the value is unchanged.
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

        const string UrlToHtmlPropertyName = "UrlToHtml";

        private string m_UrlToHtml;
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

        const string UrlToApiPropertyName = "UrlToApi";

        private string m_UrlToApi;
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

        const string UrlShortPropertyName = "UrlShort";

        private string m_UrlShort;
        public string UrlShort
        {
            get
            {
                return m_UrlShort;
            }
            set
            {
                m_UrlShort = value;
                RaisePropertyChanged(UrlShortPropertyName);
            }
        }

        const string TitlePropertyName = "Title";

        private string m_Title;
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

        const string TeaserPropertyName = "Teaser";

        private string m_Teaser;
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

        const string TeaserMiniPropertyName = "TeaserMini";

        private string m_TeaserMini;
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

        const string SlugPropertyName = "Slug";

        private string m_Slug;
        public string Slug
        {
            get
            {
                return m_Slug;
            }
            set
            {
                m_Slug = value;
                RaisePropertyChanged(SlugPropertyName);
            }
        }

        const string StoryDatePropertyName = "StoryDate";

        private DateTime m_StoryDate;
        /// <summary>
        /// StoryDate, PublishDate and ShowDate are copied as given; nothing here converts or checks
        /// them.
        /// </summary>
        public DateTime StoryDate
        {
            get
            {
                return m_StoryDate;
            }
            set
            {
                m_StoryDate = value;
                RaisePropertyChanged(StoryDatePropertyName);
            }
        }

        const string PublishDatePropertyName = "PublishDate";

        private DateTime m_PublishDate;
        public DateTime PublishDate
        {
            get
            {
                return m_PublishDate;
            }
            set
            {
                m_PublishDate = value;
                RaisePropertyChanged(PublishDatePropertyName);
            }
        }

        const string ShowNamePropertyName = "ShowName";

        private string m_ShowName;
        public string ShowName
        {
            get
            {
                return m_ShowName;
            }
            set
            {
                m_ShowName = value;
                RaisePropertyChanged(ShowNamePropertyName);
            }
        }

        const string ShowDatePropertyName = "ShowDate";

        private DateTime m_ShowDate;
        public DateTime ShowDate
        {
            get
            {
                return m_ShowDate;
            }
            set
            {
                m_ShowDate = value;
                RaisePropertyChanged(ShowDatePropertyName);
            }
        }

        const string OrganizationNamePropertyName = "OrganizationName";

        private string m_OrganizationName;
        public string OrganizationName
        {
            get
            {
                return m_OrganizationName;
            }
            set
            {
                m_OrganizationName = value;
                RaisePropertyChanged(OrganizationNamePropertyName);
            }
        }

        const string OrganizationAbbreviationPropertyName = "OrganizationAbbreviation";

        private string m_OrganizationAbbreviation;
        public string OrganizationAbbreviation
        {
            get
            {
                return m_OrganizationAbbreviation;
            }
            set
            {
                m_OrganizationAbbreviation = value;
                RaisePropertyChanged(OrganizationAbbreviationPropertyName);
            }
        }

        const string OrganizationUrlPropertyName = "OrganizationUrl";

        private string m_OrganizationUrl;
        public string OrganizationUrl
        {
            get
            {
                return m_OrganizationUrl;
            }
            set
            {
                m_OrganizationUrl = value;
                RaisePropertyChanged(OrganizationUrlPropertyName);
            }
        }

        const string DurationPropertyName = "Duration";

        private int m_Duration;
        /// <summary>
        /// Copied unchanged from the story, with no unit conversion here.
        /// </summary>
        public int Duration
        {
            get
            {
                return m_Duration;
            }
            set
            {
                m_Duration = value;
                RaisePropertyChanged(DurationPropertyName);
            }
        }

        /// <summary>
        /// Derived from UrlToMp3: true for any non-null, non-empty string. Assigning it stores
        /// nothing and only raises its notification.
        /// </summary>
        public bool HasUrlToMp3
        {
            get
            {
                if (!string.IsNullOrEmpty(UrlToMp3))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            set
            {
                RaisePropertyChanged(HasUrlToMp3PropertyName);
            }
        }

        const string HasUrlToMp3PropertyName = "HasUrlToMp3";

        const string UrlToMp3PropertyName = "UrlToMp3";

        private string m_UrlToMp3;

        public string UrlToMp3
        {
            get
            {
                return m_UrlToMp3;
            }
            set
            {
                m_UrlToMp3 = value;

                // Raising the derived flag here keeps bindings on HasUrlToMp3 in step with the
                // URL.
                RaisePropertyChanged(UrlToMp3PropertyName);
                RaisePropertyChanged(HasUrlToMp3PropertyName);
            }
        }

        const string UrlToWindowsMediaPropertyName = "UrlToWindowsMedia";

        private string m_UrlToWindowsMedia;
        /// <summary>
        /// Stored and exposed only; PlayMp3 never uses it.
        /// </summary>
        public string UrlToWindowsMedia
        {
            get
            {
                return m_UrlToWindowsMedia;
            }
            set
            {
                m_UrlToWindowsMedia = value;
                RaisePropertyChanged(UrlToWindowsMediaPropertyName);
                RaisePropertyChanged(HasUrlToWindowsMediaPropertyName);
            }
        }

        const string HasUrlToWindowsMediaPropertyName = "HasUrlToWindowsMedia";
        /// <summary>
        /// True when UrlToWindowsMedia is non-null and non-empty. As with HasUrlToMp3, assignment
        /// only raises the notification.
        /// </summary>
        public bool HasUrlToWindowsMedia
        {
            get
            {
                if (!string.IsNullOrEmpty(UrlToWindowsMedia))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                RaisePropertyChanged(HasUrlToWindowsMediaPropertyName);
            }
        }

        const string AuthorPropertyName = "Author";

        private string m_Author;
        public string Author
        {
            get
            {
                return m_Author;
            }
            set
            {
                m_Author = value;
                RaisePropertyChanged(AuthorPropertyName);
            }
        }

        const string ParagraphsPropertyName = "Paragraphs";

        private ObservableCollection<IParagraphViewModel> m_Paragraphs;
        /// <summary>
        /// Setting a new collection notifies, but Load clears and refills whatever collection the
        /// field holds at that time.
        /// </summary>
        public ObservableCollection<IParagraphViewModel> Paragraphs
        {
            get
            {
                return m_Paragraphs;
            }
            set
            {
                m_Paragraphs = value;
                RaisePropertyChanged(ParagraphsPropertyName);
            }
        }

        /// <summary>
        /// Does nothing when there is no MP3 URL. Otherwise it raises OnReadyToPlayMp3 at once if a
        /// playable link is already cached or the URL ends in ".mp3", or asks the service to
        /// resolve it and leaves the event to UrlResolved. For example, "a/b.mp3" fires
        /// immediately, while "a/b.m3u" goes to the service.
        /// </summary>
        public void PlayMp3()
        {
            if (HasUrlToMp3 == true)
            {
                if (DoesUrlNeedToBeResolved() == true)
                {
                    // The callback comes first and the URL to resolve second.
                    ServiceInstance.ResolveMp3UrlFromM3u(new ReturnResult<string>(UrlResolved),
                        UrlToMp3);
                }
                else
                {
                    RaiseOnReadyToPlayMp3();
                }
            }
        }

        /// <summary>
        /// Has a side effect: a URL ending in ".mp3" is copied into ResolvedUrlToMp3, which caches
        /// it for later calls. The suffix test is case-sensitive, so a URL ending in ".MP3" is sent
        /// to the service.
        /// </summary>
        private bool DoesUrlNeedToBeResolved()
        {
            // Once a resolved URL exists, the service is not called again for this story.
            if (HasResolvedUrlToMp3 == true)
            {
                return false;
            }
            else if (UrlToMp3 != null && UrlToMp3.EndsWith(".mp3"))
            {
                ResolvedUrlToMp3 = UrlToMp3;
                // Only re-raises the HasResolvedUrlToMp3 notification; the flag already became
                // true when ResolvedUrlToMp3 was set.
                HasResolvedUrlToMp3 = true;

                return false;
            }
            else
            {
                // Reached for a URL not ending in ".mp3". From PlayMp3, that URL is always
                // non-empty because HasUrlToMp3 was checked first.
                return true;
            }
        }

        /// <summary>
        /// Every path that raises this event first makes ResolvedUrlToMp3 non-empty, so handlers
        /// always find a link there.
        /// </summary>
        public event EventHandler OnReadyToPlayMp3;

        private void RaiseOnReadyToPlayMp3()
        {
            // With no handler attached, the event is simply not delivered and is not repeated
            // later.
            if (OnReadyToPlayMp3 != null)
            {
                OnReadyToPlayMp3(this, new EventArgs());
            }
        }



        /// <summary>
        /// Stores whatever the service returns, even null or empty, and fires OnReadyToPlayMp3 only
        /// for a non-empty result. An empty result leaves no event and no cached link, so the next
        /// PlayMp3 asks the service again.
        /// </summary>
        private void UrlResolved(ReturnResult<string> action)
        {
            ResolvedUrlToMp3 = action.Result;

            if (HasResolvedUrlToMp3 == true)
            {
                RaiseOnReadyToPlayMp3();
            }
        }

        const string HasResolvedUrlToMp3PropertyName = "HasResolvedUrlToMp3";
        /// <summary>
        /// Derived from ResolvedUrlToMp3 being non-null and non-empty. Assigning it stores nothing
        /// and only raises the notification.
        /// </summary>
        public bool HasResolvedUrlToMp3
        {
            get
            {
                if (!string.IsNullOrEmpty(ResolvedUrlToMp3))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            set
            {
                RaisePropertyChanged(HasResolvedUrlToMp3PropertyName);
            }
        }

        const string ResolvedUrlToMp3PropertyName = "ResolvedUrlToMp3";

        /// <summary>
        /// Directly playable MP3 link for the current story. It is null after each Load until a
        /// PlayMp3 call fills it.
        /// </summary>
        private string m_ResolvedUrlToMp3;

        public string ResolvedUrlToMp3
        {
            get
            {
                return m_ResolvedUrlToMp3;
            }
            set
            {
                m_ResolvedUrlToMp3 = value;

                // The field is written before either notification, so handlers of
                // HasResolvedUrlToMp3 already see the new value.
                RaisePropertyChanged(HasResolvedUrlToMp3PropertyName);
                RaisePropertyChanged(ResolvedUrlToMp3PropertyName);
            }
        }
    }
}
