namespace Dordaren.Npr.Common.DomainModel
{
    /// <summary>
    /// Gets a program's stories and resolves a playlist to its mp3; results arrive through the
    /// callbacks.
    /// </summary>
    public interface IStoryDomainService
    {
        void GetStories(ReturnResult<IStoryList> action, string id);
        void ResolveMp3UrlFromM3u(ReturnResult<string> action, string m3uUri);
    }
}
