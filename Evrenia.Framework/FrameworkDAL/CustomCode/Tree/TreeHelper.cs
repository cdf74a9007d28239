using System.Collections.Generic;

namespace Evrenia.FrameworkDAL.CustomCode.Tree
{
    /// <summary>
    /// Builds trees from flat node lists.
    /// </summary>
    public static class TreeHelper
    {
        /// <summary>
        /// Hangs every node under the node whose Id its Parent names and returns the roots (nodes
        /// without a parent, or whose parent is not in the list), in list order. Parent stays the
        /// stub it was, so the tree serializes without loops.
        /// </summary>
        public static IList<T> ConvertToTree<T>(IList<T> Nodes) where T : ITreeNode<T>
        {
            Dictionary<int, T> byId = new Dictionary<int, T>();
            foreach (T node in Nodes)
                byId[node.Id] = node;
            List<T> roots = new List<T>();
            foreach (T node in Nodes)
            {
                T parent;
                if (node.Parent != null && byId.TryGetValue(node.Parent.Id, out parent) && !ReferenceEquals(parent, node))
                {
                    if (parent.children == null)
                        parent.children = new List<T>();
                    parent.children.Add(node);
                }
                else
                    roots.Add(node);
            }
            return roots;
        }
    }
}
