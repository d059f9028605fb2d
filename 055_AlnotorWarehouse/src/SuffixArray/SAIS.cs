using System;

namespace SuffixArray
{
    /// <summary>
    /// The suffix array of a text: SA[i] is the start of the i-th smallest suffix of T (ordinal
    /// char order, a shorter suffix before a longer one that starts with it). Built by prefix
    /// doubling.
    /// </summary>
    public static class SAIS
    {
        /// <summary>
        /// Fills SA with the suffix array of the first n chars of T; 0 on success, -1 on bad input.
        /// </summary>
        public static int sufsort(char[] T, int[] SA, int n)
        {
            if (T == null || SA == null || n < 0 || T.Length < n || SA.Length < n)
                return -1;
            if (n == 0)
                return 0;

            int[] rank = new int[n];
            int[] tmp = new int[n];
            for (int i = 0; i < n; i++)
            {
                SA[i] = i;
                rank[i] = T[i];
            }

            for (int k = 1; ; k <<= 1)
            {
                int step = k;
                Comparison<int> compare = (a, b) =>
                {
                    if (rank[a] != rank[b])
                        return rank[a].CompareTo(rank[b]);
                    int ra = a + step < n ? rank[a + step] : -1;
                    int rb = b + step < n ? rank[b + step] : -1;
                    return ra.CompareTo(rb);
                };
                Array.Sort(SA, 0, n, Comparer.Create(compare));

                tmp[SA[0]] = 0;
                for (int i = 1; i < n; i++)
                    tmp[SA[i]] = tmp[SA[i - 1]] + (compare(SA[i - 1], SA[i]) < 0 ? 1 : 0);
                Array.Copy(tmp, rank, n);

                if (rank[SA[n - 1]] == n - 1)
                    break;
            }
            return 0;
        }

        private sealed class Comparer : System.Collections.Generic.IComparer<int>
        {
            private readonly Comparison<int> comparison;

            private Comparer(Comparison<int> comparison)
            {
                this.comparison = comparison;
            }

            public static Comparer Create(Comparison<int> comparison)
            {
                return new Comparer(comparison);
            }

            public int Compare(int x, int y)
            {
                return comparison(x, y);
            }
        }
    }
}
