using Dordaren.Npr.Common.DomainModel;

namespace Dordaren.Npr.Common.Repositories
{
    /// <summary>
    /// Reads a program's stories and resolves a playlist address to its mp3.
    /// </summary>
    public interface IStoryRepository
    {
        void GetStories(ReturnResult<IStoryList> action, string id);
        void ResolveMp3UrlFromM3u(ReturnResult<string> action, string m3uUri);
    }
}
