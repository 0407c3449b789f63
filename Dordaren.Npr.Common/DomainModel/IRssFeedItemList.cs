using System.Collections.Generic;

namespace Dordaren.Npr.Common.DomainModel
{
    /// <summary>
    /// The items of an RSS feed.
    /// </summary>
    public interface IRssFeedItemList
    {
        string Description { get; set; }
        string ImageUrl { get; set; }
        string Title { get; set; }
        IList<IRssFeedItem> Items { get; set; }
    }
}
