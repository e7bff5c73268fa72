using System.Collections.Generic;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// The IMenuTreeNode part that MENU and EDIT_DISPLAY view models share; each keeps its own
    /// child items.
    /// </summary>
    public abstract class EddlMenuTreeNodeViewModelBase : EddlViewModelBase, IMenuTreeNode
    {
        /// <summary>
        /// Parent of this node in the menu tree.
        /// </summary>
        public IMenuTreeNode ParentNode { get; set; }

        /// <summary>
        /// Menu item on MenuTree
        /// </summary>
        public IItemBaseInformation NodeItem
        {
            get { return BaseItem; }
        }

        /// <summary>
        /// Name of the node.
        /// </summary>
        public string NodeName
        {
            get { return Label; }
        }

        /// <summary>
        /// Flag of Menu.
        /// </summary>
        public bool ShowArrow { get; set; }

        /// <summary>
        /// Path from the top down to this node; every ancestor gets ShowArrow.
        /// </summary>
        public List<IItemBaseInformation> GetBreadCrumbsTreeNodes()
        {
            var nodes = new List<IItemBaseInformation>();
            this.ShowArrow = false;
            nodes.Add(this.NodeItem);

            IMenuTreeNode current = this.ParentNode;
            while (current != null)
            {
                current.ShowArrow = true;
                nodes.Insert(0, current.NodeItem);
                current = current.ParentNode;
            }
            return nodes;
        }

        /// <summary>
        /// The loaded child items that are menu tree nodes; null before Load.
        /// </summary>
        public abstract IList<IMenuTreeNode> GetChildrenNode();

        /// <summary>
        /// Makes this node the current item of the frame and refreshes the page.
        /// </summary>
        public virtual bool SelectNode(string tabMenu = "")
        {
            IWpfUiBaseFunction ui = this.MainFrame as IWpfUiBaseFunction;
            if (ui != null)
            {
                ui.CurrentEddlItem = this;
                (ui as IEddlBaseItem).Refresh();
            }
            return true;
        }
    }
}
