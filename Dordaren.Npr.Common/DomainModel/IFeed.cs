using System.Collections.Generic;

namespace Dordaren.Npr.Common.DomainModel
{
    /// <summary>
    /// The list of programs.
    /// </summary>
    public interface IFeed
    {
        string Title { get; set; }
        IList<IFeedItem> FeedItems { get; set; }
    }
}
