using System;
using MelleVia;
using System.Collections.Generic;
using System.Text;

namespace Alnotor
{
    /// <summary>
    /// Кодировщик Хаффмана для набора символов с равными весами. Дерево строится при первом
    /// кодировании или декодировании из символов, добавленных через Add, в порядке добавления, поэтому
    /// у обеих сторон с одинаковым набором коды совпадают.
    /// </summary>
    internal class HuffmanEncoder
    {
        private class Node
        {
            public string Symbol;
            public int Weight;
            public int Order;
            public Node Zero;
            public Node One;
        }

        private readonly List<string> symbols = new List<string>();
        private Node root;
        private Dictionary<string, bool[]> codes;

        /// <summary>
        /// Добавить символ в алфавит; повторное добавление ничего не меняет.
        /// </summary>
        public void Add(string symbol)
        {
            if (symbols.Contains(symbol))
                return;
            symbols.Add(symbol);
            root = null;
            codes = null;
        }

        private void Build()
        {
            if (root != null)
                return;

            var nodes = new List<Node>();
            int order = 0;
            foreach (var s in symbols)
                nodes.Add(new Node { Symbol = s, Weight = 1, Order = order++ });

            // Объединяем два самых лёгких узла; при равном весе раньше берётся созданный раньше
            Comparison<Node> byWeight = (a, b) => a.Weight != b.Weight ? a.Weight.CompareTo(b.Weight) : a.Order.CompareTo(b.Order);
            while (nodes.Count > 1)
            {
                nodes.Sort(byWeight);
                var zero = nodes[0];
                var one = nodes[1];
                nodes.RemoveRange(0, 2);
                nodes.Add(new Node { Weight = zero.Weight + one.Weight, Order = order++, Zero = zero, One = one });
            }
            root = nodes[0];

            codes = new Dictionary<string, bool[]>();
            FillCodes(root, new List<bool>());
        }

        private void FillCodes(Node node, List<bool> path)
        {
            if (node.Symbol != null)
            {
                // Единственный символ алфавита получает код из одного бита
                codes[node.Symbol] = path.Count > 0 ? path.ToArray() : new[] { false };
                return;
            }
            path.Add(false);
            FillCodes(node.Zero, path);
            path[path.Count - 1] = true;
            FillCodes(node.One, path);
            path.RemoveAt(path.Count - 1);
        }

        public BitStream Encode(string text)
        {
            Build();
            var bs = new BitStream();
            foreach (var c in text)
            {
                bool[] code;
                if (!codes.TryGetValue(c.ToString(), out code))
                    throw new Exception("Символ '" + c + "' не поддерживается кодировкой");
                foreach (var bit in code)
                    bs.Write(bit);
            }
            return bs;
        }

        public string Decode(BitStream bs)
        {
            Build();
            var sb = new StringBuilder();
            var node = root;
            while (bs.ReadOffset < bs.Length)
            {
                bool bit = bs.Read();
                if (root.Symbol == null)
                    node = bit ? node.One : node.Zero;
                if (node.Symbol != null)
                {
                    sb.Append(node.Symbol);
                    node = root;
                }
            }
            if (node != root)
                throw new Exception("Поток обрывается внутри кода символа");
            return sb.ToString();
        }
    }
}
