using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;

namespace WFSDesigner
{
    /// <summary>
    /// Orders parsed code nodes from the end of the document to its start, so that deleting them
    /// in that order leaves the ranges of the nodes still to delete unchanged.
    /// </summary>
    public class AstNodeRangeComparer : IComparer<AstNode>
    {
        public int Compare(AstNode x, AstNode y)
        {
            return y.StartOffset.CompareTo(x.StartOffset);
        }
    }
}
