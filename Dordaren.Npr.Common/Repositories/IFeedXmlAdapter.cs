using Dordaren.Npr.Common.DomainModel;

namespace Dordaren.Npr.Common.Repositories
{
    /// <summary>
    /// Fills the list of programs from its XML.
    /// </summary>
    public interface IFeedXmlAdapter
    {
        void Adapt(string fromValue, IFeed toValue);
    }
}
