/*
 * Stores mappings from virtual paths to physical folders as a tree of nested dictionaries keyed by
 * path segment, where each leaf holds a folder string. GetPhysicalPath walks the segments of a
 * virtual path down to the first leaf, then appends the remaining segments to that folder with
 * backslashes. Segment keys are compared with the dictionary's default case-sensitive comparer.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Hosting
{
    public class MappedPaths
    {
        readonly Dictionary<string, object> _mappedPathes = new Dictionary<string, object>();

        public void AddMapping(string virtualPath, string physicalFolder)
        {
            // Backslashes become '/' and outer slashes are trimmed, so "\app\img\" and "app/img"
            // register the same segments.
            virtualPath = virtualPath.Replace('\\', '/').Trim('/');
            var pathElems = virtualPath.Split('/');
            var curholder = _mappedPathes;
            // Every segment except the last becomes a nested dictionary. A segment already mapped
            // to a folder cannot gain children, so mapping "a/b" after "a" throws
            // ArgumentException.
            for (int i = 0; i < pathElems.Length - 1; i++)
            {
                var elem = pathElems[i];
                object childHolder;
                if (!curholder.TryGetValue(elem, out childHolder))
                {
                    curholder[elem] = new Dictionary<string, object>();
                }
                else
                {
                    if (childHolder is string)
                        throw new ArgumentException("Already mapped for the parent element", virtualPath);
                }
                curholder = (Dictionary<string, object>)curholder[elem];
            }
            var endElem = pathElems[pathElems.Length - 1];
            // The last segment is overwritten even when it holds a dictionary, so mapping "a"
            // after "a/b" replaces the whole subtree.
            curholder[endElem] = physicalFolder;
        }

        public string GetPhysicalPath(string virtualPath)
        {
            virtualPath = virtualPath.Replace('/', '\\').Trim('\\');
            var pathElems = virtualPath.Split('\\');
            var curholder = _mappedPathes;
            for (int i = 0; i < pathElems.Length; i++)
            {
                var elem = pathElems[i];
                object curObj;
                if (!curholder.TryGetValue(elem, out curObj))
                {
                    // not found
                    return null;
                }
                var curHolderAsDict = curObj as Dictionary<string, object>;
                if (curHolderAsDict != null)
                {
                    curholder = curHolderAsDict;
                    continue;
                }
                var curHolderAsString = curObj as string;
                if (curHolderAsString != null)
                {
                    // completed mapping
                    pathElems[i] = curHolderAsString;
                    // Example: with "app" mapped to C:\site, "app/img/x.png" splits into app, img,
                    // x.png. "app" reaches the leaf at i=0, is replaced by C:\site, and the join
                    // gives C:\site\img\x.png.
                    var res = new ArraySegment<string>(pathElems, i, pathElems.Length - i);
                    return String.Join("\\", res);
                }

            }
            // A path that ends on a dictionary node, meaning it is only a prefix of a mapping,
            // yields null.
            return null;
        }
    }
}
