/*
 * Carries one story's text, links, dates, show and organization details and audio addresses. The
 * constructor starts Paragraphs as an empty list so callers can add to it at once.
 */
using Dordaren.Npr.Common.DomainModel;
using System;
using System.Collections.Generic;

namespace Dordaren.Npr.Business
{
    public class Story : IStory
    {
        public Story()
        {
            this.Paragraphs = new List<IParagraph>();
        }

        public string Id { get; set; }
        public string UrlToHtml { get; set; }
        public string UrlToApi { get; set; }
        public string UrlShort { get; set; }
        public string Title { get; set; }
        public string Teaser { get; set; }
        public string TeaserMini { get; set; }
        public string Slug { get; set; }
        /// <summary>
        /// DateTime properties that are never assigned read as DateTime.MinValue.
        /// </summary>
        public DateTime StoryDate { get; set; }
        public DateTime PublishDate { get; set; }
        public string ShowName { get; set; }
        public DateTime ShowDate { get; set; }
        public string OrganizationName { get; set; }
        public string OrganizationAbbreviation { get; set; }
        public string OrganizationUrl { get; set; }
        public int Duration { get; set; }
        public string UrlToMp3 { get; set; }
        public string UrlToWindowsMedia { get; set; }

        /// <summary>
        /// The setter lets the list be replaced after construction, including with null.
        /// </summary>
        public IList<IParagraph> Paragraphs { get; set; }
        public string Author { get; set; }
    }
}
