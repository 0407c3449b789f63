namespace Dordaren.Npr.Common
{
    /// <summary>
    /// Creates the implementation of an interface, so callers never name a concrete class.
    /// </summary>
    public interface IObjectFactory
    {
        T Create<T>() where T : class;
    }
}
