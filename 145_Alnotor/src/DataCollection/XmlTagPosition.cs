/*
 * Holds a path, a tag and a position that starts at -1.
 */
namespace Alnotor.DataCollection
{
	public class XmlTagPosition
	{
		public string Path = "";
		public string Tag = "";
		public long Position = -1;

		public XmlTagPosition()
		{
		}
	}
}
