namespace DirectShowNETCF.Enums
{
	/// <summary>
	/// Describes capabilities of a seeking pin; used with IMediaSeeking.
	/// </summary>
	/// <remarks>
	/// You can combine flags from more than one -set (e.g. "Time formats 
	/// and "Misc Capabilities").
	/// </remarks>
	public enum AmSeeking : uint
	{
		// Time formats
		NoPositioning = 0, 
		/// <summary>
		/// The values 0 to 3 form a two-bit field read through PositioningBitsMask; the higher
		/// values are independent flags.
		/// </summary>
		AbsolutePositioning = 0x1, 
		RelativePositioning = 0x2, 
		IncrementalPositioning = 0x3,
		PositioningBitsMask = 0x3, 

		// misc capabilities
		SeekToKeyFrame = 0x4, 
		ReturnTime = 0x8, 
		Segment = 0x10, 
		NoFlush = 0x20
	}
}
