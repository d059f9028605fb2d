namespace Alnotor.Marcyronia.ISMP.Security
{
    /// <summary>
    /// Signs the auth challenge and documents with the certificate chosen by thumbprint.
    /// </summary>
    public interface IISMPSecurity
    {
        string SignAuthData(string data, string certificateThumb);
        byte[] SignAuthData(byte[] data, string certificateThumb);
        string SignDocument(string document, string certificateThumb);
        string SignDocument(byte[] document, string certificateThumb);
    }
}
