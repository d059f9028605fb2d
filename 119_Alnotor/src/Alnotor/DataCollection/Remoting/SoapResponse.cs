/*
 * Renders the outcome of a SOAP call as response XML. An exception becomes a soap:Fault, and any
 * other result goes inside a MethodNameResponse element in the service namespace. Both paths fill
 * a fixed envelope template by text replacement, load it into an XmlDocument and return its
 * OuterXml.
 */
using System;
using System.Xml;

namespace Alnotor.DataCollection.Remoting
{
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
			System.Exception exception = (result as System.Exception);
			string exceptionDetails = @"<exceptionType>{0}</exceptionType><message>{1}</message>";
			// SecurityElement.Escape replaces XML special characters, so a message containing < or
			// & keeps the fault well formed.
			exceptionDetails = string.Format(exceptionDetails, ((System.Object)exception).GetType().FullName, System.Security.SecurityElement.Escape(exception.Message));
			XmlDocument soapDoc = new XmlDocument();
			soapDoc.InnerXml = 
			@"<?xml version=""1.0"" encoding=""utf-8""?><soap:Envelope xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><soap:Body><soap:Fault><faultcode>Server</faultcode><faultstring>%FaultString%</faultstring><faultactor>%FaultActor%</faultactor><detail>%Detail%</detail></soap:Fault></soap:Body></soap:Envelope>"
				.Replace("%FaultString%", System.Security.SecurityElement.Escape(exception.Message))
				.Replace("%FaultActor%", "(unknown)")
				.Replace("%Detail%", exceptionDetails);
			return soapDoc.OuterXml;
		}

		public string ToSoapString()
		{
			if (result is System.Exception)
				return ToSoapFault();

			XmlDocument soapDoc = new XmlDocument();
			soapDoc.InnerXml = 
				@"<?xml version=""1.0"" encoding=""utf-8""?><soap:Envelope xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><soap:Body><%MethodName%Response xmlns=""%Namespace%""><%MethodName%Result/></%MethodName%Response></soap:Body></soap:Envelope>"
					.Replace("%MethodName%", soapRequest.MethodName)
					.Replace("%Namespace%", webNmspc);
			// Index 1 skips the XML declaration to reach the Envelope, then Body, then the
			// Response element; methodResult is its Result child.
			XmlNode soapResult = soapDoc.ChildNodes[1].ChildNodes[0].ChildNodes[0];
			XmlNode methodResult = soapResult.ChildNodes[0];
			
			// no result type for method, so it has no content
			if (result == null)
			{
				soapResult.RemoveChild(methodResult);
			}
			else if (result is System.Array)
			{
				// Each item becomes a child named by GetTypeName, so int[] {1, 2} gives
				// <int32>1</int32><int32>2</int32>; booleans are lowercased to true and false.
				foreach (object val in (result as System.Array))
				{
					string typeName = GetTypeName(val);
					string strVal = Convertion.ToString(val);
					if (val is bool)
						strVal = strVal.ToLower();

					XmlElement elem = soapDoc.CreateElement(typeName);
					elem.InnerText = strVal;
					methodResult.AppendChild(elem);
				}
			}
			else 
			{
				if (result is bool)
					methodResult.InnerText = Convertion.ToString(result).ToLower();
				else
					methodResult.InnerText = Convertion.ToString(result);
			}
			// Elements created without a namespace get xmlns="" when placed under the service
			// namespace; removing it makes the item elements read as part of that namespace.
			return soapDoc.OuterXml.Replace(@" xmlns=""""", "");
		}

		public static string GetTypeName(object value)
		{
			// Example: 5 gives int32 and "a" gives string, while other types use their full name,
			// such as System.DateTime.
			if (value == null)
				return "null";
			else if
				(value.GetType().IsPrimitive || value is string)
				return value.GetType().Name.ToLower();
			else
				return value.GetType().FullName;
		}

    }
}
