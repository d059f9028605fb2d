/*
 * Builds a forest from a flat list by linking each node to the node whose CurrentCode equals its
 * Parent.
 */
using Alnotor.Marcyronia.TrueApiService;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class TreeBuilder
    {
        /// <summary>
        /// Returns only the nodes with an empty Parent. A node whose Parent matches no CurrentCode
        /// in the input is neither a root nor attached anywhere.
        /// </summary>
        public static List<ITreeNode> Create(List<ITreeNode> data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            List<ITreeNode> tree = new List<ITreeNode>();
            Dictionary<string, List<ITreeNode>> mapChildrens = new Dictionary<string, List<ITreeNode>>();

            // The first pass groups child nodes by parent key and keeps their input order.
            foreach (var i in data)
            {
                if (!string.IsNullOrEmpty(i.Parent))
                {
                    if (mapChildrens.ContainsKey(i.Parent))
                    {
                        mapChildrens[i.Parent].Add(i);
                    }
                    else
                    {
                        List<ITreeNode> li = new List<ITreeNode>();
                        li.Add(i);
                        mapChildrens.Add(i.Parent, li);
                    }
                }
            }

            // The second pass assigns whole child lists, so it can link children that appear
            // before their parent in the input.
            foreach (var i in data)
            {
                if (string.IsNullOrEmpty(i.Parent))
                {
                    tree.Add(i);
                }

                // If two nodes share a CurrentCode, they get the same list instance. With A (code
                // "1") and B and C (parent "1"), the result is [A], and A.Children is [B, C].
                if (!string.IsNullOrEmpty(i.CurrentCode) && mapChildrens.ContainsKey(i.CurrentCode))
                {
                    i.Children = mapChildrens[i.CurrentCode];
                }
            }

            return tree;
        }
    }
}
