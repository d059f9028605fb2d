/*
 * Holds the two string parts of a public key, both given to the constructor.
 */
namespace Alnotor.Licensing
{
	public class PublicKeyInfo
	{
        public PublicKeyInfo(string modPart, string expPart)
        {
            this.modPart = modPart;
            this.expPart = expPart;
        }

		public string modPart;
        public string expPart;
	}
}
