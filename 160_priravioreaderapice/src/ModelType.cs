/*
 * Reader models take the values 1 to 4, with NONE at 0 and MAX at 5 after the last model.
 */
namespace priravio.reader.api.ce
{
	public enum ModelType {
		NONE = 0,
		PRIRAVIO900MA,
		PRIRAVIO900EA,
		PRIRAVIO900F,
		PRIRAVIO900F2,
		MAX
	};
}
