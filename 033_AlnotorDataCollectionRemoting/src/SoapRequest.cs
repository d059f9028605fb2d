/*
 * Parses a SOAP envelope into a method name and a list of named string arguments. The first child
 * of the body element names the method, and each of its children becomes one argument holding the
 * element name and inner text. HttpCallContext then looks arguments up by name, and a repeated
 * name resolves to its first occurrence.
 */
using System;
using System.Xml;

namespace Alnotor.DataCollection.Remoting
{
	/// <summary>
	/// Represents the Simple Object Access Protocol (SOAP) request property for accessing SOAP request properties.
	/// </summary>
	public class SoapRequest
	{

		/// <summary>
		/// Gets the name of requested method.
		/// </summary>
		public string MethodName
		{
			get { return methodName; }
		}

		/// <summary>
		/// Gets the collection of requested method arguments.
		/// </summary>
		public SoapArgument[] Arguments
		{
			get { return arguments; }
		}

		private string methodName;
		private SoapArgument[] arguments;

		/// <summary>
		/// Creates a new instance of SoapRequest from the xml request text.
		/// </summary>
		/// <param name="requestText">Soap request text.</param>
		public SoapRequest(string requestText)
		{
			XmlDocument xmlRequest = new XmlDocument();
			// With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
			// request.
			xmlRequest.XmlResolver = null;
			xmlRequest.LoadXml(requestText);

			// The lookup uses qualified names, so the envelope must use the literal prefix "soap".
			// With any other prefix the indexer returns null and the constructor throws
			// NullReferenceException.
			XmlNode rootNode = xmlRequest["soap:Envelope"]["soap:Body"].ChildNodes[0];
			// Name includes any prefix, so a method element written as m:Add yields "m:Add".
			methodName = rootNode.Name;

			arguments = new SoapArgument[rootNode.ChildNodes.Count];

			for (int i = 0; rootNode.ChildNodes.Count > i; i++)
			{
				XmlNode argumentNode = rootNode.ChildNodes[i];
				arguments[i] = new SoapArgument(argumentNode.Name, argumentNode.InnerText);
			}
		}

		/// <summary>
		/// Checks for argument name if defined.
		/// </summary>
		/// <param name="argName">Argument name.</param>
		/// <returns>Returns true if the argument is defined; otherwise false.</returns>
		public bool IsArgumentDefined(string argName)
		{
			foreach (SoapArgument argument in arguments)
			{
				if (argument.Name == argName)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Gets value of argument name.
		/// </summary>
		/// <param name="argName">Argument name.</param>
		/// <returns>Returns (string) value of the argument.</returns>
		public string GetArgumentValue(string argName)
		{
			foreach (SoapArgument argument in arguments)
			{
				if (argument.Name == argName)
					return argument.Value;
			}
			return null;
		}

	}

}
