namespace Dordaren.Npr.Common.DomainModel
{
    /// <summary>
    /// One program of the list; its Id asks for the program's stories.
    /// </summary>
    public interface IFeedItem
    {
        string Id { get; set; }
        string Title { get; set; }
        string AdditionalInfo { get; set; }
    }
}
