using System;

namespace Alnotor.Security
{
	/// <summary>
	/// Keeps the login, password and the token pair the data server issued for one connector, in
	/// memory (StorageConnector creates one per server connection through DefaultClientAuthenticate).
	/// </summary>
	public class TokenSource : ITokenSource
	{
		private string token;
		private string refreshToken;
		private readonly object sync = new object();

		public event EventHandler TokenSourceUpdated;

		public string Login { get; set; }

		public string Password { get; set; }

		public void SetToken(string login, string token)
		{
			SetToken(login, token, false);
		}

		/// <summary>
		/// Replaces only the access token; the refresh token stays.
		/// </summary>
		public void SetToken(string login, string token, bool savePermanently)
		{
			lock (sync)
			{
				Login = login;
				this.token = token;
			}
			OnUpdated();
		}

		public void SetToken(string login, string token, string refreshToken)
		{
			SetToken(login, token, refreshToken, false);
		}

		public void SetToken(string login, string token, string refreshToken, bool savePermanently)
		{
			lock (sync)
			{
				Login = login;
				this.token = token;
				this.refreshToken = refreshToken;
			}
			OnUpdated();
		}

		/// <summary>
		/// The tokens live only in memory here, so there is no state to write.
		/// </summary>
		public void SaveState()
		{
		}

		public void ResetToken()
		{
			SetToken(Login, null, null);
		}

		public string GetToken()
		{
			lock (sync) return token;
		}

		public string GetRefreshToken()
		{
			lock (sync) return refreshToken;
		}

		private void OnUpdated()
		{
			EventHandler handler = TokenSourceUpdated;
			if (handler != null) handler(this, EventArgs.Empty);
		}
	}
}
