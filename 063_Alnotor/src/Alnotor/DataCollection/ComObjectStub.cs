namespace Alnotor.DataCollection
{
	/// <summary>
	/// This object is used for default COM parameters to define empty arguments.
	/// </summary>
	public class ComObjectStub
	{
		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		public override string ToString()
		{
			// The returned text is fixed, so every stub prints the same marker.
			return "!ComObject!";
		}
	}
}
