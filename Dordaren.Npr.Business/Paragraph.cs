/*
 * Holds one block of story text for a story's paragraph list.
 */
using Dordaren.Npr.Common.DomainModel;

namespace Dordaren.Npr.Business
{
    public class Paragraph : IParagraph
    {
        public string Text { get; set; }
    }
}
