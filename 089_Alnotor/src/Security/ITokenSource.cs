/*
 * Holds a login with its password, access token and refresh token. The SetToken overloads vary by
 * refresh token and permanence, and TokenSourceUpdated signals changes. IDeviceIdSource supplies a
 * device id.
 */
using System;

namespace Alnotor.Security
{
	public interface ITokenSource
	{
		event EventHandler TokenSourceUpdated;
		string Login { set; get; }
		void SetToken(String login, String token);
		void SetToken(String login, String token, bool savePermanently);
		void SetToken(String login, String token, String refreshToken);
		void SetToken(String login, String token, String refreshToken, bool savePermanently);
		void SaveState();
		void ResetToken();
		string GetToken();
		string GetRefreshToken();
		string Password { set; get; }
	}

	public interface IDeviceIdSource
	{
		string GetDeviceId();
	}
}
