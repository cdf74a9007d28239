using System.Collections.Generic;

namespace Evrenia.FrameworkDAL.CustomCode.Tree
{
    /// <summary>
    /// A node of a tree built from a flat list: its id, the parent it hangs under (null for a
    /// root; a stub carrying only the parent's Id is enough) and its children.
    /// </summary>
    public interface ITreeNode<T> where T : ITreeNode<T>
    {
        int Id { get; set; }
        T Parent { get; set; }
        IList<T> children { get; set; }
    }
}
