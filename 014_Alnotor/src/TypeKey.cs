/*
 * Holds a fixed set of six integer codes and answers membership checks against it.
 */
using System.Collections.Generic;

public class TypeKey
{
    private readonly HashSet<int> _typeSet;

    public TypeKey() =>
        _typeSet =
            new HashSet<int>
            {
                112, 113, 40, 49, 97, 80
            };

    public bool Contains(int i)
    {
        return _typeSet.Contains(i);
    }
}
