namespace Dordaren.Npr.Common
{
    /// <summary>
    /// The identity of an object that a view model edits.
    /// </summary>
    public interface IObjectIdentity
    {
    }
}
