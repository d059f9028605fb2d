/*
 * Camera properties numbered by declaration order, from Pan = 0 to Flash = 7.
 */
namespace DirectShowNETCF.Enums
{
	#region Camera Control Property

	public enum CameraControlProperty
	{
		Pan, Tilt, Roll, Zoom, Exposure, Iris, Focus, Flash

	}

	#endregion
}
