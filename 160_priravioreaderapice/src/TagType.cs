/*
 * Tag types numbered 0 to 2 in declared order, starting with ISO18000_6B.
 */
namespace priravio.reader.api.ce
{
	public enum TagType {
		ISO18000_6B = 0,
		ISO18000_6C_GEN1,
		ISO18000_6C_GEN2
	}
}
