/*
 * Holds an immutable pair of a sender object and a text description, both set once in the
 * constructor and exposed through read-only properties.
 */
namespace Alnotor.StockTaking
{
    public class CommandDescription
    {
        readonly object sender;
        readonly string description;
        public CommandDescription(object sender, string description)
        {
            this.sender = sender;
            this.description = description;
        }

        public object Sender
        {
            get { return sender; }
        }

        public string Description
        {
            get { return description; }
        }
    }
}
