namespace Dordaren.Npr.Common.DomainModel
{
    /// <summary>
    /// One paragraph of a story's text.
    /// </summary>
    public interface IParagraph
    {
        string Text { get; set; }
    }
}
