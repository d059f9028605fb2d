namespace Alnotor.Marcyronia
{
    /// <summary>
    /// Gets (and caches) an authorisation token; AvoidToken drops the cached one.
    /// </summary>
    public interface ITokenStrategy
    {
        string GetToken();
        void AvoidToken();
    }
}
