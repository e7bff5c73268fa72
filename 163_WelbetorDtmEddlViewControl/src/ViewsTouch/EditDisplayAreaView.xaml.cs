/*
 * Provides the display and edit areas of an EDDL item view, plus helpers that find ancestors in
 * the WPF visual tree. On load and on each size change, it locates the enclosing grid named
 * BodyFrameArea and derives a third of its height. The lookup relies on FindParentRecursive, which
 * climbs one typed ancestor at a time. Its named form repeats that climb until an ancestor's name
 * matches.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public partial class EditDisplayAreaView : UserControl
    {
        public EditDisplayAreaView()
        {
            InitializeComponent();
        }

        public ContentControl ChildView { get; set; }

        /// <summary>
        /// Returns a new list on each call, with the display area first and the edit area second.
        /// </summary>
        public List<FrameworkElement> GetContents()
        {
            List<FrameworkElement> result = new List<FrameworkElement>();
            result.Add(EditDisplay_Disp_Area);
            result.Add(EditDisplay_Edit_Area);
            return result;
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateMaxHeight();
        }

        private void MainGrid_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateMaxHeight();
        }

        private void UpdateMaxHeight()
        {
            // Stops early when no ancestor Grid named BodyFrameArea exists above this control.
            var bodyFrame = FindParentRecursive<Grid>(this, "BodyFrameArea");
            if (bodyFrame == null)
            {
                return;
            }

            var bodyHeight = bodyFrame.ActualHeight;
            // A body height of 600 gives 200. A height of 0, as before layout, gives 0 and returns
            // early, and an infinite height also returns.
            var maxHeight = bodyHeight / 3;
            if (maxHeight.Equals(0))
            {
                return;
            }

            if (double.IsInfinity(maxHeight))
            {
                return;
            }
        }

        /// <summary>
        /// Search register UI elements of EDDL
        /// </summary>
        /// <typeparam name="T">
        ///type of the search element
        ///</typeparam>
        /// <param name="child">registered UI elements</param>
        /// <returns>
        ///search results
        ///</returns>
        public static T FindParentRecursive<T>(DependencyObject child)
            where T : DependencyObject
        {
            if (child == null)
            {
                return null;
            }

            try
            {
                // Moves up one visual parent at a time. Reaching the root gives null, and any
                // exception from the lookup is swallowed and reported as null.
                DependencyObject dep = VisualTreeHelper.GetParent(child);
                if (dep == null)
                {
                    return null;
                }

                if (dep is T)
                {
                    return dep as T;
                }
                else
                {
                    return FindParentRecursive<T>(dep);
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Search register UI elements of EDDL
        /// </summary>
        /// <typeparam name="T">
        ///type of the search element
        ///</typeparam>
        /// <param name="child">registered UI elements</param>
        /// <param name="name">searched UI elements</param>
        /// <returns>
        ///search results
        ///</returns>
        public static T FindParentRecursive<T>(DependencyObject child, string name)
            where T : DependencyObject
        {
            DependencyObject target = child;
            while (true)
            {
                // Finds the nearest ancestor of type T above target and checks its Name; on a
                // mismatch, the search resumes from that ancestor.
                DependencyObject parent = FindParentRecursive<T>(target);

                if (parent == null)
                {
                    return default(T);
                }

                // For example, an unnamed Grid inside the Grid named BodyFrameArea is skipped, and
                // the outer one is returned. An ancestor of type T that is neither
                // FrameworkElement nor FrameworkContentElement ends the search with null.
                if (parent is FrameworkElement)
                {
                    if ((parent as FrameworkElement).Name == name)
                    {
                        return parent as T;
                    }
                }
                else if (parent is FrameworkContentElement)
                {
                    if ((parent as FrameworkContentElement).Name == name)
                    {
                        return parent as T;
                    }
                }
                else
                {
                    return default(T);
                }

                target = parent;
            }
        }
    }
}
