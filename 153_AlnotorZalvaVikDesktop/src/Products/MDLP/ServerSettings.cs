/*
 * Holds a server token and public key as plain settable strings.
 */
namespace Alnotor.ZalvaVik.Desktop.Products.MDLP
{
    public class ServerSettings
    {
        public string Token { get; set; }
        public string PublicKey { get; set; }
    }
}
