/*
 * Handling, Connecting and Inventorying each use a separate bit, and All, 1|2|4 = 7, holds all
 * three.
 */
namespace priravio.reader.api.ce
{
	public enum ReaderState {
		None = 0,
		Handling = 1,
		Connecting = 2,
		Inventorying = 4,
		All = 7
	};
}
