/*
 * Callback signature for reader events, which passes the sender and a ReaderEventArgs.
 */
namespace priravio.reader.api.ce
{
	public delegate void ReaderEventHandler(object sender, ReaderEventArgs e);
}
