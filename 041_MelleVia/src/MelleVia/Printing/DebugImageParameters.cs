namespace MelleVia.Printing
{
	/// <summary>
	/// Where and whether a debug image is drawn; by default nothing is drawn.
	/// </summary>
	public class DebugImageParameters
	{
		public DebugImageParameters()
		{
			this.Image = ImageType.None;

			// Defaults are used only when Image is Rect.
			this.X = 4;
			this.Y = 1;
			this.Width = 2;
			this.Height = 2;
		}

		public ImageType Image { get; set; }
		public int X { get; set; }
		public int Y { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }

		public enum ImageType
		{
			/// <summary>
			/// Не рисовать ничего
			/// </summary>
			None,
			/// <summary>
			/// Границы зоны RFID
			/// </summary>
			Rect
		}
	}
}
