/*
 * Parses a SOAP envelope: the first child of soap:Body names the method, and each child of that
 * element becomes an argument with its element name and inner text. An envelope that does not use
 * the soap prefix leaves envelope or body null and throws NullReferenceException.
 */
using System.Xml;

namespace Alnotor.DataCollection.Remoting
{
	public class SoapRequest
	{
		// method name and arguments
		private string methodName;
		private SoapArgument[] arguments;

		public SoapRequest(string requestText)
		{
			// parsing..
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(requestText);
			XmlElement envelope = xml["soap:Envelope"];
			XmlNode body = envelope["soap:Body"];
			XmlNode method = body.ChildNodes[0];

			methodName = method.Name;
			arguments = new SoapArgument[method.ChildNodes.Count];

			for (int i = 0; i < method.ChildNodes.Count; i++)
			{
				XmlNode argNode = method.ChildNodes[i];
				arguments[i] = new SoapArgument(argNode.Name, argNode.InnerText);
			}

		}

		public string MethodName
		{
			get { return methodName; }
		}

		public SoapArgument[] Arguments
		{
			get { return arguments; }
		}

		/// <summary>
		/// Both lookups return the first argument with a matching name; GetArgumentValue returns
		/// null when the name is absent.
		/// </summary>
		public bool IsArgumentDefined( string argName )
		{
			foreach(SoapArgument arg in arguments)
				if (arg.Name == argName)
					return true;
			return false;
		}

		public string GetArgumentValue( string argName )
		{
			foreach(SoapArgument argument in arguments)
				if (argument.Name == argName)
					return argument.Value;
			return null;
		}
	}
}
