/*
 * Packet kinds: Default is 0, Variable is 1 and Fixed is 2.
 */
namespace priravio.reader.api.ce
{
	public enum PacketType {
		Default = 0,
		Variable,
		Fixed
	};
}
