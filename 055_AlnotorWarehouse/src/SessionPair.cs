namespace Alnotor.Warehouse
{
    /// <summary>
    /// A key/object pair. Key starts as an empty string, not null, unless a caller sets otherwise.
    /// </summary>
    public class SessionPair
    {
        public SessionPair()
        {
            Key = "";
        }

        public SessionPair(string strKey, object objValue) : this()
        {
            Key = strKey;
            Object = objValue;
        }

        public string Key { get; set; }
        public object Object { get; set; }

        // What the designer's watch list keeps beside a pair (the kind of its evaluation); not a column of the grid.
        private object tag;

        public void SetTag(object tag)
        {
            this.tag = tag;
        }

        public object GetTag()
        {
            return tag;
        }
    }
}
