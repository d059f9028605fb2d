/*
 * Contract for objects that can return a string identity for themselves.
 */
namespace Alnotor.Windows.Controls
{
	public interface IIdentityObject
	{
		string GetIdentity();
	}
}
