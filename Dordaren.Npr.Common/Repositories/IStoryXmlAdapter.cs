using Dordaren.Npr.Common.DomainModel;

namespace Dordaren.Npr.Common.Repositories
{
    /// <summary>
    /// Fills a story list from a query service document.
    /// </summary>
    public interface IStoryXmlAdapter
    {
        void Adapt(string fromValue, IStoryList toValue);
    }
}
