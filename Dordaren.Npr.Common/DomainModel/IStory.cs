/*
 * One story's data as plain settable properties: identifiers and links, teaser texts, dates, show
 * and organization, audio addresses and paragraphs. The interface holds no behavior, so each value
 * is whatever the code that fills the story sets.
 */
using System;
using System.Collections.Generic;

namespace Dordaren.Npr.Common.DomainModel
{
    /// <summary>
    /// A story with its links, dates, show, organization, audio and paragraphs.
    /// </summary>
    public interface IStory
    {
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
        /// <summary>
        /// The mp3 and Windows Media addresses are separate properties, one for each audio form.
        /// </summary>
        string UrlToMp3 { get; set; }
        string UrlToWindowsMedia { get; set; }
        IList<IParagraph> Paragraphs { get; set; }
        string Author { get; set; }
    }
}
