using Fdt.Dtm.Infrastructure.UserInterface;
using System;
using System.Windows;

namespace Fdt.Dtm.Infrastructure
{
    /// <summary>
    /// Utility functions to access and manipulate WPF user interfaces.
    /// </summary>
    public class WpfUtil
    {
        /// <summary>
        /// Operate on all logical children in a logical tree recursively.
        /// </summary>
        /// <param name="target">The dependency object for which to apply the
        /// operation (should not be <c>null</c>).</param>
        /// <param name="action">The action to apply on each element in the
        /// logical tree of the target (should not be <c>null</c>).</param>
        public static void OperateLogicalChildren(DependencyObject target, Action<DependencyObject> action)
        {
            // The action runs on the parent before its children, so the traversal is pre-order. It
            // recurses once per tree level, so a very deep tree can overflow the stack.
            action(target);
            foreach (Object child in LogicalTreeHelper.GetChildren(target))
            {
                // GetChildren can also return plain objects such as strings; these are skipped and
                // never passed to the action.
                if (child is DependencyObject)
                {
                      OperateLogicalChildren((DependencyObject) child, action);
                }
            }
        }

        /// <summary>
        /// Get the depth of an element in the logical WPF tree.
        /// </summary>
        /// <param name="target">The dependency object for which to query the
        /// depth in the logical WPF tree (should not be <c>null</c>).</param>
        /// <returns>The depth of the target in the logical WPF tree</returns>
        public static int GetDepthInLogicalTree(DependencyObject target)
        {
            // The target itself is not counted. A root returns 0, and an element whose parent is a
            // root returns 1.
            DependencyObject parent = LogicalTreeHelper.GetParent(target);
            int depth = 0;
            while (parent != null)
            {
                depth++;
                parent = LogicalTreeHelper.GetParent(parent);
            }
            return depth;
        }
    }
}
