namespace System.Runtime.Serialization
{
    /// <summary>
    /// Holds the name, value and type of a single serialized member.
    /// </summary>
    public struct SerializationEntry
    {
        private Type m_type;
        private object m_value;
        private string m_name;

        /// <summary>
        /// Gets the value of the entry.
        /// </summary>
        public object Value
        {
            get { return m_value; }
        }

        /// <summary>
        /// Gets the name of the entry.
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Gets the type of the entry.
        /// </summary>
        public Type ObjectType
        {
            get { return m_type; }
        }

        /// <summary>
        /// Only this assembly creates entries. The fields are set once here, so an entry cannot
        /// change after construction. A default instance has all three members null.
        /// </summary>
        internal SerializationEntry(string entryName, object entryValue, Type entryType)
        {
            m_value = entryValue;
            m_name = entryName;
            m_type = entryType;
        }
    }
}
