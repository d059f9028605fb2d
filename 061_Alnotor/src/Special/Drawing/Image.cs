namespace Special.Drawing
{
	/// <summary>
	/// An IImageRenderer over a bitmap (ComponentProvider's image from its resource). Written from its callers.
	/// </summary>
	public class Image : IImageRenderer
	{
		private System.Drawing.Image image;

		public Image(System.Drawing.Image image, bool ownsImage)
		{
			this.image = image;
		}
	}
}
