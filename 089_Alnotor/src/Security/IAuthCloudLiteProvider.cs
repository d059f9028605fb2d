/*
 * Extends IAuthProvider with change events for a temporary uid and for token pairs, plus a call
 * that exchanges a temporary uid for tokens.
 */
using System;

namespace Alnotor.Security
{
	public delegate void TempuidHandler(Boolean isCloudToServerAuthMode);
	public delegate void TokensUpdated(string accessToken, string refreshToken);

	public interface IAuthCloudLiteProvider : IAuthProvider
	{
		event TempuidHandler TempuidUpdate;
		event TokensUpdated TokensUpdated;
		Boolean IsCloudLiteAuth { get; }

		void RequestTokensByTempuid(string tempuid);
	}
}
