/*
 * Selection action: Matching is 0 and NonMatching is 1.
 */
namespace priravio.reader.api.ce
{
	public enum SelectionActionType {
		Matching = 0,
		NonMatching
	}
}
