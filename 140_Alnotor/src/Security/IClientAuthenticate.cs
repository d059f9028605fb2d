using System.Collections.Generic;

namespace Alnotor.Security
{
	// TempuidHandler and TokensUpdated are declared in 089's IAuthCloudLiteProvider.cs.
	/// <summary>
	/// Keeps credentials or tokens and exposes the current auth provider, role and user.
	/// </summary>
	public interface IClientAuthenticate : IWebRequestResponseHandler
	{
		event TempuidHandler TempuidUpdate;
		event TokensUpdated TokensUpdated;

		Dictionary<string, string> UnauthorizedResponseMSValues { get; }
		bool UnauthorizedLastTime { get; }
		string DataServerUrl { get; }

		void SetCredentials(string login, string password);
		/// <summary>
		/// The overloads differ in whether credentials are kept permanently and whether the token
		/// is reset.
		/// </summary>
		void SetCredentials(string login, string password, bool savePermanently, bool resetToken);
		void SetCredentials(string login, string password, bool savePermanently);
		void SetLogin(string login);
		string GetLogin();
		ITokenSource TokenSource { get; }
		void SetToken(string login, string token);
		void SetToken(string login, string token, bool savePermanently);
		/// <summary>
		/// Name kept as declared; implementers must match this spelling.
		/// </summary>
		void ResetCreditionals();
		string GetRole();
		string GetUserId();
		IAuthProvider GetCurrentProvider();
	}
}
