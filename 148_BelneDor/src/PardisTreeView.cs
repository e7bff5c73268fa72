using System;
using System.Collections;
using System.Windows.Forms;

namespace BelneDor
{
    /// <summary>
    /// Summary description for PardisTreeView.
    /// </summary>
    public class PardisTreeView
    {
        ArrayList _nodes;
        TreeNode _current;
        ArrayList _arrParNames;

        public PardisTreeView()
        {
            _current = null;
            _nodes = new ArrayList();
            _arrParNames = new ArrayList();
        }

        /// <summary>
        /// This method adds a node. A node is nothing but an exact ActXItemid with a type
        /// info having a parameter name on which there is an issue (error/warning).
        /// The proper node is searched first (inside the tree structure which maintains a current
        /// node pointer) and then the new category is added in it.
        /// Also a param name is added to the param name array list.
        /// </summary>
        /// <param name="childTag">actxitemid</param>
        public void AddChild (ActXItemID childTag)
        {
            // The node text is empty; the ActXItemID is stored only in Tag.
            TreeNode child = new TreeNode((String)"");

            child.Tag = childTag;

            // With no current node, the child becomes a new root. Adding a node does not move the
            // cursor; MoveToCurrent does that.
            if (_current == null)
            {
                _nodes.Add(child);
            }
            else
            {
                _current.Nodes.Add(child);
            }

            // transaction error, add paramname to total error
            if(childTag.Category == TStatusCategory.STATUS_ERROR ||
                childTag.Category == TStatusCategory.STATUS_WARNING)
            {
                // Each parameter name is listed once, and only when the node's category is an
                // error or a warning.
                if (!_arrParNames.Contains(childTag.ParNameID))
                    _arrParNames.Add(childTag.ParNameID);
            }
        } //end of AddChild

        public void MoveToParent()
        {
            if (_current == null)
                return;

            if (_current.Parent == null)
            {
                // Leaving a root node sets the cursor to null, so the next AddChild creates
                // another root.
                _current = null;
            }
            else
            {
                _current = _current.Parent;
            }
        } //of MoveToParent

        /// <summary>
        /// Moves down to the node added most recently: the last root when the cursor is null,
        /// otherwise the last child. A node without children keeps the cursor where it is.
        /// </summary>
        public void MoveToCurrent()
        {
            if (_nodes.Count <= 0)
                return;

            if (_current == null)
            {
                _current = (TreeNode)_nodes[_nodes.Count-1];
            }
            else if (_current.Nodes.Count == 0)
            {
                return;
            }
            else
            {
                int key = 0;
                key = _current.Nodes.Count -1;
                _current = _current.Nodes[key];
            }
        } //of MoveToCurrent

        public ArrayList GetParamNames()
        {
            // Returns the live list, so changes by the caller affect the tree's list as well.
            return _arrParNames;
        } //of GetParamNames

        public ArrayList Nodes
        {
            get { return _nodes; }
        }

        public TreeNode SelectedNode
        {
            get{ return _current; }
            set{ _current  = value;}
        }
    } //end of class PardisTreeView
}
