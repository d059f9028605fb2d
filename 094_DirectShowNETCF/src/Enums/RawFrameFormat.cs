namespace DirectShowNETCF.Enums
{
	#region Raw Frame Format

	public enum RawFrameFormat
	{
		/// <summary>
		/// The implicit values are only used inside this code; Unknown is the fallback for formats
		/// not listed.
		/// </summary>
		YVU9,	//   9 bpp   
		Y411,	//  12 bpp   
		Y41P,	//  12 bpp   
		YUY2,	//  16 bpp   
		YVYU,	//  16 bpp   
		UYVY,	//  16 bpp   
		Y211,	//   8 bpp   
		YV12,	//  12 bpp   
		MJPG,
		RGB565,	//  16 bpp   
		RGB24,	//  24 bpp   
		RGB32,	//  32 bpp 
		Unknown
	}

	#endregion
}
