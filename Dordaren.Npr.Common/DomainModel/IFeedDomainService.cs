namespace Dordaren.Npr.Common.DomainModel
{
    /// <summary>
    /// Gets the list of programs; the result arrives through the callback.
    /// </summary>
    public interface IFeedDomainService
    {
        void GetAllPrograms(ReturnResult<IFeed> result);
    }
}
