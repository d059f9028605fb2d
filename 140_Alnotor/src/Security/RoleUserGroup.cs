/*
 * User role groups with fixed numeric values from zero to three.
 */
namespace Alnotor.Security
{
	public enum RoleUserGroup
	{
		MobileDeviceUser = 0,
		Internal = 1,
		Administrator = 2,
		User = 3,
	}
}
