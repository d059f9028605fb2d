/*
 * Flags that set a camera property to automatic or manual adjustment.
 */
namespace DirectShowNETCF.Enums
{
	#region CameraControlFlags

	public enum CameraControlFlags
	{
		Auto =  0x0001,
		Manual =  0x0002
	}

	#endregion
}
