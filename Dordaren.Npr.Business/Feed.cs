/*
 * Feed data holder: a title plus an item list that the constructor starts empty, not null.
 */
using Dordaren.Npr.Common.DomainModel;
using System.Collections.Generic;

namespace Dordaren.Npr.Business
{
    public class Feed : IFeed
    {
        public Feed()
        {
            FeedItems = new List<IFeedItem>();
        }

        public string Title { get; set; }
        public IList<IFeedItem> FeedItems { get; set; }
    }
}
