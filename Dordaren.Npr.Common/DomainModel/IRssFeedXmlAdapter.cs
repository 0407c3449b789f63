namespace Dordaren.Npr.Common.DomainModel
{
    /// <summary>
    /// Fills a story list from a podcast's RSS feed.
    /// </summary>
    public interface IRssFeedXmlAdapter
    {
        void Adapt(string fromValue, IStoryList toValue);
    }
}
