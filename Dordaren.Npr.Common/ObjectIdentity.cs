namespace Dordaren.Npr.Common
{
    /// <summary>
    /// A new identity; each instance is equal only to itself.
    /// </summary>
    public class ObjectIdentity : IObjectIdentity
    {
    }
}
