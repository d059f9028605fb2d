/*
 * Each reporting option uses a separate bit, so options can be combined with OR; all three
 * together give 1|2|4 = 7.
 */
namespace priravio.reader.api.ce
{
	public enum ReportingType {
		None = 0,
		Checksum = 1,
		RSSI = 2,
		ReadTime = 4
	}
}
