/*
 * Tag memory banks, numbered 0 to 3 in declared order.
 */
namespace priravio.reader.api.ce
{
	public enum MemoryType {
		Reserved = 0,
		EPC,
		TID,
		User
	}
}
