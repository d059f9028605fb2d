namespace Special.LocalizationService
{
	/// <summary>
	/// The design framework's messages (DesignServices.Resources). No resource tables ship: a message is its own
	/// text. Written from its callers.
	/// </summary>
	public class ResourceAdmin
	{
		public string GetString(string name)
		{
			return name;
		}
	}
}
