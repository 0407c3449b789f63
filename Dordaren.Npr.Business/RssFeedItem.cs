/*
 * One RSS entry: its description, title, link and publication time, all freely settable.
 */
using Dordaren.Npr.Common.DomainModel;
using System;

namespace Dordaren.Npr.Business
{
    public class RssFeedItem : IRssFeedItem
    {
        public string Description { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public DateTime PubDate { get; set; }
    }
}
