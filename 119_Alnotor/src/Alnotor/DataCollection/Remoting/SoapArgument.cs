/*
 * Immutable name/value pair for one SOAP call argument, both kept as raw strings taken from the
 * request's XML element name and inner text.
 */
namespace Alnotor.DataCollection.Remoting
{
	public struct SoapArgument
	{
		// name and value of argument for soap function call
		private string name;
		private string value;

		public SoapArgument( string name, string value )
		{
			this.name = name;
			this.value = value;
		}

		public string Name
		{
			get { return name; }
		}

		public string Value
		{
			get { return value; }
		}
	}

}
