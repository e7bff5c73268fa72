namespace Welbetor.Dtm.EddlViewControl
{
    using System.Collections.Generic;
    using Welbetor.Dds.Hart;

    /// <summary>
    /// Interface of MenuTreeNode
    /// </summary>
    public interface IMenuTreeNode
    {
        /// <summary>
        /// Parent of this node in the menu tree. It is settable, so a node can be linked after it
        /// is created.
        /// </summary>
        IMenuTreeNode ParentNode { get; set; }

        /// <summary>
        /// Menu item or variable item on MenuTree
        /// </summary>
        IItemBaseInformation NodeItem { get; }

        /// <summary>
        /// Name of the node; it is read-only through this interface.
        /// </summary>
        string NodeName { get; }
        /// <summary>
        /// Flag of Menu.
        /// </summary>
        bool ShowArrow { get; set; }

        /// <summary>
        /// Get BreadCrumbs
        /// </summary>
        /// <returns>The items on the bread crumbs path.</returns>
        List<IItemBaseInformation> GetBreadCrumbsTreeNodes();

        /// <summary>
        /// Get of item list.
        /// </summary>
        /// <returns>The item list.</returns>
        IList<IMenuTreeNode> GetChildrenNode();

        /// <summary>
        /// Select node from TabMenu WithOut highLight
        /// </summary>
        /// <param name="tabMenu">The tab menu name.</param>
        bool SelectNode( string tabMenu = "" );
    }
}
