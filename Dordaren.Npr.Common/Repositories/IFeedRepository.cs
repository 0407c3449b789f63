using Dordaren.Npr.Common.DomainModel;

namespace Dordaren.Npr.Common.Repositories
{
    /// <summary>
    /// Reads the list of programs.
    /// </summary>
    public interface IFeedRepository
    {
        void GetAllPrograms(ReturnResult<IFeed> action);
    }
}
