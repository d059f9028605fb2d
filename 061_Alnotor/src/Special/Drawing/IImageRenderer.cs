namespace Special.Drawing
{
	/// <summary>
	/// A component provider's toolbox image (IComponentProvider.Image). Written from its callers, which only hand it on.
	/// </summary>
	public interface IImageRenderer
	{
	}
}
