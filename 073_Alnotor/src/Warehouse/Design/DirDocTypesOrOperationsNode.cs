/*
 * Describes one entry of a folder/file hierarchy: a name, a folder flag, file paths and an
 * activity for leaves, and child nodes for folders. Two static comparisons sort siblings so
 * folders come before leaves, then by name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Alnotor.Warehouse.Design
{
    class DirDocTypesOrOperationsNode
    {
        public delegate int ComparisonNodes(DirDocTypesOrOperationsNode x, DirDocTypesOrOperationsNode y);
        /// <summary>
        /// Nodes is allocated only for folders, so leaves have null Nodes.
        /// </summary>
        public DirDocTypesOrOperationsNode(string name, bool isDir)
        {
            this.Name = name;
            this.IsDir = isDir;
            if (this.IsDir)
            {
                this.Nodes = new List<DirDocTypesOrOperationsNode>();
            }
        }
        public string Name { get; set; }
        public bool IsDir { get; set; }
        public string FileName { get; set; }
        public string FullFileName { get; set; }
        public IActivity Activity { get; set; }
        public List<DirDocTypesOrOperationsNode> Nodes { get; set; }
        /// <summary>
        /// Folders sort before leaves, and same-kind nodes sort by name, case-insensitively under
        /// the current culture. For example, [b file, A folder, a file] becomes [A, a, b].
        /// </summary>
        public static int Comparison(DirDocTypesOrOperationsNode x, DirDocTypesOrOperationsNode y)
        {
            if (x.IsDir == y.IsDir)
            {
                return string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase);
            }
            if (x.IsDir == true)
                return -1;
            return 1;
        }

        /// <summary>
        /// Within the same kind, predefined operations come first: true.CompareTo(false) is 1, and
        /// negating it puts the predefined one earlier. Name order follows.
        /// </summary>
        public static int OperationComparison(DirDocTypesOrOperationsNode x, DirDocTypesOrOperationsNode y)
        {
            if (x.IsDir == y.IsDir)
            {
                bool isPredefinedX = OperationManager.IsPredefinedOperation(x.Name);
                bool isPredefinedY = OperationManager.IsPredefinedOperation(y.Name);
                int result = isPredefinedX.CompareTo(isPredefinedY);
                if (result != 0)
                    return -result;
                return string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase);
            }
            if (x.IsDir == true)
                return -1;
            return 1;
        }
    }
}
