/*
 * Walks up the visual tree from a child and returns the first ancestor whose runtime type name
 * equals typeName. It returns null when no ancestor matches.
 */
using System.Windows;
using System.Windows.Media;

namespace CondensedStatus.UI
{
    public static class UIHelpers
    {
        public static DependencyObject FindParent(DependencyObject child, string typeName)
        {
            //get parent item
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject != null)
            {

                // Only the simple Type.Name is compared, so derived types do not match and the
                // namespace is ignored. The starting child itself is never tested.
                if (parentObject.GetType().Name == typeName)
                    return parentObject;


                // Recursion goes one level deeper for each ancestor until a match is found or the
                // root is passed.
                parentObject = FindParent(parentObject, typeName);
            }
            return parentObject;
        }

    }
}
