/*
 * Contract for a view model holding one paragraph of text.
 */
namespace Dordaren.Npr.Presentation.Interfaces
{
    public interface IParagraphViewModel
    {
        string Text { get; set; }
    }
}
