/*
 * Binds one HTTP session to its request and carries out the SOAP call. GetServerObject defers to
 * the session's channel. Invoke reflects over the request's server object and picks a method by
 * name, WebMethodAttribute, argument count and argument names. It then converts the string
 * arguments, calls the method, and wraps either the return value or the thrown exception in a
 * SoapResponse.
 */
using System;
using System.Reflection;
using System.Web.Services;

namespace Alnotor.DataCollection.Remoting
{
	/// <summary>
	/// Represents an http call for the main call context for HttpSession communication.
	/// </summary>
	public class HttpCallContext
	{

		private HttpSession session;
		private HttpRequest request;
		
		/// <summary>
		/// Initializes http call context instance.
		/// </summary>
		/// <param name="session">Session where from the request has comed.</param>
		/// <param name="request">Http post request loaded.</param>
		public HttpCallContext(HttpSession session, HttpRequest request)
		{
			this.session = session;
			this.request = request;
		}

		/// <summary>
		/// Gets the http session object for current call context.
		/// </summary>
		public HttpSession Session
		{
			get { return session; }
		}

		public object GetServerObject(string requestUrl)
		{
			return session.Channel.GetServerObject(requestUrl);
		}

		/// <summary>
		/// Invokes a soap server object request.
		/// </summary>
		/// <param name="soapRequest">Soap request.</param>
		/// <returns>Xml Soap request result.</returns>
		public SoapResponse Invoke(SoapRequest soapRequest)
		{
			object result = null;
			// Stays null if a failure happens before the attribute is read; an exception result
			// renders as a SOAP fault, which does not use the namespace.
			string wsNamespace = null;
			
			try
			{
				if (request.ServerObject == null)
					throw new InvalidOperationException("No server object to invoke.");
				
				Type type = request.ServerObject.GetType();

				// read all attributes to eliminate exceptions
				object[] typeAttributes = type.GetCustomAttributes(typeof(WebServiceAttribute), false);
				if (typeAttributes != null && typeAttributes.Length > 0)
				{
					WebServiceAttribute attribute = typeAttributes[0] as WebServiceAttribute;
					wsNamespace = attribute.Namespace;
				}
				else
					wsNamespace = "http://tempuri.org";

				MemberInfo[] memberInfos = type.GetMember(soapRequest.MethodName);

				MethodInfo method = null;
				object[] paramValues = null;
				// Candidates are tried in the order reflection returns them, and the first fit
				// wins. Example: for method Add with arguments a and b, a [WebMethod] Add(int a,
				// int b) matches. Add(int a, int b, int c) fails the count check, and Add(int x,
				// int y) fails the name check. Argument order in the XML does not matter, only the
				// names.
				foreach (MemberInfo memberInfo in memberInfos)
				{
					MethodInfo methodInfo = memberInfo as MethodInfo;
					if (methodInfo == null) continue;
					
					// now filter by WebMethodAttribute and parameters count
					if (!methodInfo.IsDefined(typeof(WebMethodAttribute), false)) continue;
					
					ParameterInfo[] parameterInfos = methodInfo.GetParameters();
					if (soapRequest.Arguments.Length != parameterInfos.Length)
						continue;
					
					bool parametersMatched = true;
					int paramIndex = 0;
					paramValues = new object[parameterInfos.Length];
					
					foreach (ParameterInfo parameterInfo in parameterInfos)
					{
						if (!soapRequest.IsArgumentDefined(parameterInfo.Name))
						{
							parametersMatched = false;
							break;
						}
						
						paramValues[paramIndex++] = Convertion.Convert(
							soapRequest.GetArgumentValue(parameterInfo.Name),
							parameterInfo.ParameterType);
					}
					
					if (!parametersMatched)
						continue;

					method = methodInfo;	// found
					break;
				}
				
				if (method == null)
					throw new MissingMemberException(String.Format("missing member - Type: {0}, method name: {1}",
						type.FullName, soapRequest.MethodName));

				result = method.Invoke(request.ServerObject, paramValues);
			}
			catch (TargetInvocationException ex)
			{
				result = ex.InnerException;
			}
			catch (Exception ex)
			{
				result = ex;
			}

			SoapResponse soapResponse = new SoapResponse(soapRequest, wsNamespace, result);
			return soapResponse;
		}

	}

}
