using System;
using System.Collections.Generic;
using System.Net;

namespace Alnotor.Security
{
	/// <summary>
	/// The data server client's authentication (StorageConnector's Login/LoginByToken): the
	/// device id and Basic/Bearer/RefreshToken headers of ClientAuthenticate, for one server
	/// address, plus the "MS*" headers of the last refusal.
	/// </summary>
	public class DefaultClientAuthenticate : ClientAuthenticate, IClientAuthenticate, IAuthProvider
	{
		private readonly Dictionary<string, string> unauthorizedResponseMSValues = new Dictionary<string, string>();

#pragma warning disable 67 // raised by the cloud sign-in providers, which this client does not use
		public event TempuidHandler TempuidUpdate;
		public event TokensUpdated TokensUpdated;
#pragma warning restore 67

		public DefaultClientAuthenticate(string dataServerUrl)
		{
			DataServerUrl = dataServerUrl;
		}

		/// <summary>
		/// Keeps the given authentication while it serves the same server address; otherwise makes
		/// a new one with a fresh token source and the given device id source.
		/// </summary>
		public static IClientAuthenticate CreateAuthIfNeed(IClientAuthenticate clientAuth, string dataServerUrl, Func<ITokenSource> createTokenSource, IDeviceIdSource deviceIdSource)
		{
			if (clientAuth != null && string.Equals(clientAuth.DataServerUrl, dataServerUrl, StringComparison.OrdinalIgnoreCase))
				return clientAuth;
			DefaultClientAuthenticate auth = new DefaultClientAuthenticate(dataServerUrl);
			auth.TokenSource = createTokenSource();
			auth.DeviceIdSource = deviceIdSource;
			return auth;
		}

		public string DataServerUrl { get; private set; }

		public Dictionary<string, string> UnauthorizedResponseMSValues
		{
			get { return unauthorizedResponseMSValues; }
		}

		public void SetCredentials(string login, string password)
		{
			SetCredentials(login, password, false);
		}

		public void SetCredentials(string login, string password, bool savePermanently, bool resetToken)
		{
			if (resetToken) ResetCreditionals();
			SetCredentials(login, password, savePermanently);
		}

		public void SetLogin(string login)
		{
			SetCredentials(login, _password, savePermanently);
		}

		public void SetToken(string login, string token)
		{
			SetToken(login, token, false);
		}

		public void SetToken(string login, string token, bool savePermanently)
		{
			SetCredentials(login, null, savePermanently);
			if (TokenSource != null) TokenSource.SetToken(login, token, savePermanently);
		}

		public void ResetCreditionals()
		{
			if (TokenSource != null) TokenSource.ResetToken();
			SetCredentials(null, null, savePermanently);
		}

		/// <summary>
		/// The data server sends no role or user id to this client.
		/// </summary>
		public string GetRole()
		{
			return null;
		}

		public string GetUserId()
		{
			return null;
		}

		public IAuthProvider GetCurrentProvider()
		{
			return this;
		}

		void IWebRequestResponseHandler.Response(HttpWebResponse httpResponse)
		{
			if (httpResponse != null)
			{
				unauthorizedResponseMSValues.Clear();
				if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
					foreach (string key in httpResponse.Headers.AllKeys)
						if (key.StartsWith("MS"))
							unauthorizedResponseMSValues.Add(key, httpResponse.Headers[key]);
			}
			Response(httpResponse);
		}
	}
}
