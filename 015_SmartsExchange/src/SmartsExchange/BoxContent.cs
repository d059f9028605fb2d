using System.Collections.Generic;

namespace SmartsExchange
{
    /// <summary>
    /// The mark lines declared in one box.
    /// </summary>
    public class BoxContent
    {
        public string BoxNumber;
        public List<LineDoc> Lines = new List<LineDoc>();

        public BoxContent(string BoxNumber)
        {
            this.BoxNumber = BoxNumber;
        }

        public void Add(LineDoc line)
        {
            Lines.Add(line);
        }
    }
}
