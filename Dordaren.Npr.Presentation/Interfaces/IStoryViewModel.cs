/*
 * Contract for a view model that is filled from one domain story through Load. It exposes that
 * story's URLs, teasers, dates, show and organization details, duration, author and paragraphs.
 * Each media URL has a flag beside it saying whether it is present.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Dordaren.Npr.Common.DomainModel;

namespace Dordaren.Npr.Presentation.Interfaces
{
    public interface IStoryViewModel : IViewModelBase, INotifyPropertyChanged
    {
        void Load(IStory instance);
        
        string Id { get; set; }
        string UrlToHtml { get; set; }

        string UrlToApi { get; set; }

        string UrlShort { get; set; }

        string Title { get; set; }

        string Teaser { get; set; }

        string TeaserMini { get; set; }
        
        string Slug { get; set; }

        DateTime StoryDate { get; set; }

        DateTime PublishDate { get; set; }

        string ShowName { get; set; }

        DateTime ShowDate { get; set; }

        string OrganizationName { get; set; }

        string OrganizationAbbreviation { get; set; }

        string OrganizationUrl { get; set; }

        int Duration { get; set; }

        bool HasUrlToMp3 { get; set; }

        string UrlToMp3 { get; set; }

        bool HasUrlToWindowsMedia { get; set; }

        string UrlToWindowsMedia { get; set; }

        ObservableCollection<IParagraphViewModel> Paragraphs { get; set; }

        string Author { get; set; }

        /// <summary>
        /// PlayMp3 sits beside the resolved MP3 flag, the resolved URL and OnReadyToPlayMp3; this
        /// contract does not say when the event is raised.
        /// </summary>
        void PlayMp3();

        bool HasResolvedUrlToMp3 { get; set; }
        string ResolvedUrlToMp3 { get; set; }
        event EventHandler OnReadyToPlayMp3;
    }
}
