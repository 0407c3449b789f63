/*
 * Contract for turning an all-programs view model into XML and building one back from XML.
 */
namespace Dordaren.Npr.Presentation.Interfaces
{
    public interface ITombstoneXmlAdapter
    {
        string GetXml(IAllProgramsViewModel fromValue);

        IAllProgramsViewModel CreateIAllProgramsViewModelFromXml(string fromValue);
    }
}
