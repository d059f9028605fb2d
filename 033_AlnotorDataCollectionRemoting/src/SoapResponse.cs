/*
 * Renders an invocation result as a SOAP envelope string. ToSoapString sends exception results to
 * ToSoapFault, which fills a fault template with the escaped message, the throwing method's name
 * and an exception-type detail. Other results fill a response template named after the requested
 * method and service namespace, and their value is then written into the result element. Both
 * paths parse through XmlDocument, so a substituted template that is not well-formed XML throws.
 */
using System;
using System.Xml;

namespace Alnotor.DataCollection.Remoting
{
	/// <summary>
	/// Represents the Simple Object Access Protocol (SOAP) response property for accessing SOAP request response properties.
	/// </summary>
	public class SoapResponse
	{

		private string webNmspc;
		private SoapRequest soapRequest;
		private object result;

		public SoapResponse(SoapRequest soapRequest, string webNmspc, object result)
		{
			this.soapRequest = soapRequest;
			this.result = result;
			this.webNmspc = webNmspc;
		}

		private string ToSoapFault()
		{
			// Soap Fault: http://www.w3.org/TR/SOAP-msgs/fault.xml
			//     faultcode     Server ('A fault occurred while processing' message is delievered)
			//     faultstring   Fault string exception.Message
			//     faultactor    exception.TargetSite.Name
			//     detail        exceptionMessage

			Exception exception = result as Exception;

			string detail = "<exceptionType>{0}</exceptionType><message>{1}</message>";
			// The message is escaped with SecurityElement.Escape so characters like < and & become
			// entities before the text is parsed as XML.
			detail = String.Format(detail, exception.GetType().FullName, System.Security.SecurityElement.Escape(exception.Message));

			XmlDocument soapInfoDoc = new XmlDocument();
			soapInfoDoc.InnerXml = soapFaultText.
				Replace("%FaultString%", System.Security.SecurityElement.Escape(exception.Message)).
				Replace("%FaultActor%", exception.TargetSite.Name).
				Replace("%Detail%", detail);

			return soapInfoDoc.OuterXml;
		}

		/// <summary>
		/// SOAObjectRequest text template.
		/// </summary>
		private const string soapInfoText =
"<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
	"<soap:Body>" +
		"<%MethodName%Response xmlns=\"%Namespace%\">" +
			"<%MethodName%Result/>" +
		"</%MethodName%Response>" +
	"</soap:Body>" +
"</soap:Envelope>";

		private const string soapFaultText =
"<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
	"<soap:Body>" +
		"<soap:Fault>" +
			"<faultcode>Server</faultcode>" +
			"<faultstring>%FaultString%</faultstring>" +
			"<faultactor>%FaultActor%</faultactor>" +
			"<detail>%Detail%</detail>" +
		"</soap:Fault>" +
	"</soap:Body>" +
"</soap:Envelope>";

		/// <summary>
		/// Creates a string of xml SOAP object request.
		/// </summary>
		/// <returns>A string containing the SOAP object response request.</returns>
		public string ToSoapString()
		{
			if (result is Exception)
				return ToSoapFault();

			// Create xml structure for the requested object
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.InnerXml = soapInfoText.
				Replace("%MethodName%", soapRequest.MethodName).
				Replace("%Namespace%", webNmspc);

			// Add a child node for the result to be returned
			XmlNode body = xmlDoc.ChildNodes[1].ChildNodes[0].ChildNodes[0];
			XmlNode methodResult = body.ChildNodes[0];	// methodName+Result

			// A null result, such as from a void method, removes the result element and leaves an
			// empty response element. An array becomes one child element per item, named by
			// GetTypeName; for example, an int array of two items gives two int32 elements inside
			// the result element.
			if (result == null)
				body.RemoveChild(methodResult);	// no result, no body
			else if (result is Array)
				foreach (object item in (Array)result)
				{
					string itemType = GetTypeName(item);
					string itemValue = Convertion.ToString(item);
					if (item is bool) itemValue = itemValue.ToLower(); // complies with XML boolean 'true'/'false'

					XmlElement element = xmlDoc.CreateElement(itemType);
					element.InnerText = itemValue;
					methodResult.AppendChild(element);
				}
			else
				if (result is bool)	// complies with XML boolean 'true'/'false'
					methodResult.InnerText = Convertion.ToString(result).ToLower();
				else
					methodResult.InnerText = Convertion.ToString(result);


			// Returns the xml string
			return xmlDoc.OuterXml.Replace(" xmlns=\"\"", string.Empty);
		}

		/// <summary>
		/// Example: 5 gives "int32", true gives "boolean", and "a" gives "string". A DateTime, not
		/// being primitive, gives "System.DateTime", and null gives "null".
		/// </summary>
		public static string GetTypeName(object value)
		{
			if (value == null) return "null";

			if (value.GetType().IsPrimitive || value is string)
				return value.GetType().Name.ToLower();	// XSD type names are always lower-cased

			return value.GetType().FullName;
		}

	}

}
