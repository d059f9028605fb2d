/*
 * Holds the text of three category names as string constants.
 */
namespace Special.Design
{
	public class StandartCategories
	{
		public const string Common = "Common";
		public const string Params = "Parameters";
		public const string Visual = "Visual";
	}
}
