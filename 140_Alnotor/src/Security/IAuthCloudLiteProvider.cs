/*
 * Extends IAuthProvider with tempuid and token update events and a token request made by tempuid.
 */
namespace Alnotor.Security
{
	public interface IAuthCloudLiteProvider : IAuthProvider
	{
		event TempuidHandler TempuidUpdate;
		event TokensUpdated TokensUpdated;
		bool IsCloudLiteAuth { get; }
		void RequestTokensByTempuid(string tempuid);
	}
}
