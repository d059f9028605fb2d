/*
 * Holds a session and its HttpRequest, and performs the SOAP call by reflection on the request's
 * server object. Invoke takes the response namespace from the type's WebServiceAttribute. It picks
 * the first public method with the requested name that is marked WebMethod and whose parameter
 * names all appear among the request arguments. It converts each argument string to its parameter
 * type and invokes the method. Any failure, including a throw inside the target method, becomes
 * the result, which SoapResponse later renders as a fault.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Reflection;
using Alnotor.DataCollection.Remoting;
using Alnotor.DataCollection.Remoting.Http;

namespace Alnotor.DataCollection.Remoting
{
	public class HttpCallContext
	{
		private HttpSession session;
		private HttpRequest	request;

		public HttpCallContext( HttpSession session, HttpRequest request )
		{
			this.session = session;
			this.request = request;
		}
		
		public HttpSession Session
		{
			get { return session; }
		}

		public object GetServerObject(string requestUrl)
		{
			return session.Channel.GetServerObject(requestUrl);
		}

		public SoapResponse Invoke(SoapRequest soapRequest)
		{
			object result = null;
			string nmspc = null;
			try
			{
				if (request.ServerObject == null)
					throw new InvalidOperationException("No server object to invoke.");

				Type serverType = request.ServerObject.GetType();
				object[] attributes = serverType.GetCustomAttributes(typeof(WebServiceAttribute), false);
				// The false argument ignores attributes declared only on base classes; without the
				// attribute a fixed default namespace is used.
				if (attributes != null && attributes.Length > 0)
				{
					WebServiceAttribute webAttr = attributes[0] as WebServiceAttribute;
					nmspc = webAttr.Namespace;
				}
				else
					nmspc = "http://tempuri.org";

				// find methods
				MemberInfo[] members = serverType.GetMember(soapRequest.MethodName);
				MethodInfo methodInfo = null;
				object[] args = null;
				foreach(MemberInfo mi in members)
				{
					MethodInfo loopMethodInfo = mi as MethodInfo;
					if (loopMethodInfo == null)
						continue;

					// The method must contains WebMethod attribute.
					if (!loopMethodInfo.IsDefined(typeof(WebMethodAttribute), false))
						continue;

					ParameterInfo[] pars = loopMethodInfo.GetParameters();
					// Matching is by count and by name: arguments a and b select Add(int a, int b)
					// but not Add(int a, int c), so the loop moves on to the next candidate.
					if (soapRequest.Arguments.Length != pars.Length)
						continue;

					bool allPresent = true;
					int index = 0;
					args = new object[pars.Length];
					foreach(ParameterInfo par in pars)
					{
						if (!soapRequest.IsArgumentDefined(par.Name))
						{
							allPresent = false;
							break;
						}
						args[index++] = Convertion.Convert(soapRequest.GetArgumentValue(par.Name), par.ParameterType);
					}
					if (!allPresent)
						continue;

					methodInfo = loopMethodInfo;
					break;
				}
				if (methodInfo == null)
					throw new MissingMemberException(string.Format("missing member - Type: {0}, method name: {1}", serverType.FullName, soapRequest.MethodName));

				// invoke
				result = methodInfo.Invoke(request.ServerObject, args);
			}
			catch(TargetInvocationException tie)
			{
				// Unwrapping lets the fault show the service's own exception rather than the
				// reflection wrapper.
				result = tie.InnerException;
			}
			catch(Exception e)
			{
				result = e;
			}
			return new SoapResponse(soapRequest, nmspc, result);
		}
	}
}
