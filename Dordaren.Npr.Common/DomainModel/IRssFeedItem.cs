using System;

namespace Dordaren.Npr.Common.DomainModel
{
    /// <summary>
    /// One item of an RSS feed.
    /// </summary>
    public interface IRssFeedItem
    {
        string Description { get; set; }
        string Title { get; set; }
        string Url { get; set; }
        DateTime PubDate { get; set; }
    }
}
