/*
 * Credential store contract with login and password properties, SetToken overloads that take a
 * permanence flag or a refresh token, token getters, state saving and reset, and an update event.
 */
using System;
namespace Alnotor.Security
{
	public interface ITokenSource
	{
		event EventHandler TokenSourceUpdated;

		string Login { get; set; }
		string Password { get; set; }
		void SetToken(string login, string token);
		void SetToken(string login, string token, bool savePermanently);
		void SetToken(string login, string token, string refreshToken);
		void SaveState();
		void ResetToken();
		string GetToken();
		string GetRefreshToken();
	}
}
