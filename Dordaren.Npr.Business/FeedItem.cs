/*
 * Plain feed entry holding an id, a title and extra text.
 */
using Dordaren.Npr.Common.DomainModel;

namespace Dordaren.Npr.Business
{
    public class FeedItem : IFeedItem
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string AdditionalInfo { get; set; }
    }
}
