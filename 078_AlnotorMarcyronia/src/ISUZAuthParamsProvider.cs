/*
 * Supplies a URL, a token and named extra parameters, which can optionally be decrypted.
 */
namespace Alnotor.Marcyronia
{
    public interface ISUZAuthParamsProvider
    {
        string GetSUZUrl();
        string GetSUZToken();
        string GetAdditionalParameter(string name, bool decrypt);
    }
}
