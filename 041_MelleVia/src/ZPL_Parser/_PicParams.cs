/*
 * Plain data holders for picture size and row length, a subclass adding raw bytes, and graphics
 * parameters with a flag.
 */
namespace ZPL_Parser
{
    public class PicParams
    {
        public int BytesPerLine;
        public int Width;
        public int Height;
    }
    public class BmpDto : PicParams
    {
        public byte[] Data;
    }

    public class GraphicParams
    {
        public bool IsGfa;
        public string Params;
    }
}
