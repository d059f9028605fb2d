/*
 * Declares numbering settings (prefix, postfix, digit count) plus reserve, release and commit
 * operations.
 */
namespace Alnotor.StockTaking
{
	interface INumerationPolicy
	{
		string Prefix { get; }

		string Postfix { get; }

		byte DigitsCount { get; }

		int ReserveNumber();

		void ReleaseNumber(int value);

		void CommitNumber(int value);
	}
}
