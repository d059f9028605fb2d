namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Helper class for data processing
    /// </summary>
    public class SessionPair
    {
        /// <summary>
        /// Null until set by the constructor or the Object property.
        /// </summary>
        private System.Object obj;

        /// <summary>
        /// Defaults to empty rather than null, so Key reads never return null unless null is
        /// assigned explicitly.
        /// </summary>
        private string key = "";

        public SessionPair()
        {
        }

        /// <summary>
        /// SessionPair object constructor
        /// </summary>
        /// <param name="strKey">string - key</param>
        /// <param name="objValue">object - value</param>
        public SessionPair(string strKey, object objValue)
        {
            // No checks: null key or null value are stored as given.
            this.key = strKey;
            this.obj = objValue;
        }
        /// <summary>
        /// Property - key
        /// </summary>
        public string Key
        {
            get { return this.key; }
            set { this.key = value; }
        }
        /// <summary>
        /// Property - value
        /// </summary>
        public object Object
        {
            get { return this.obj; }
            set { this.obj = value; }
        }
    }
}
