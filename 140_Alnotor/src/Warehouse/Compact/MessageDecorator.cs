/*
 * Pairs a read-only Message with a PrevIsSame flag that callers set afterwards.
 */
namespace Alnotor.Warehouse.Compact
{
    public class MessageDecorator
    {
        public MessageDecorator(Message msg)
        {
            Message = msg;
        }

        public Message Message { get; }

        public bool PrevIsSame { get; set; }
    }
}
