/*
 * Extension methods that search the WPF visual tree below an element for descendants of a given
 * type, optionally filtered by a predicate.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    public static class Extensions
    {
        public static List<T> GetChildrenByType<T>(this UIElement element) where T : UIElement
        {
            // Passing a null condition makes every descendant of type T match.
            return element.GetChildrenByType<T>(null);
        }

        /// <summary>
        /// The starting element itself is never tested, only its descendants.
        /// </summary>
        public static List<T> GetChildrenByType<T>(this UIElement element, System.Func<T, bool> condition) where T : UIElement
        {
            List<T> results = new List<T>();
            GetChildrenByType(element, condition, results);
            return results;
        }

        /// <summary>
        /// Walks depth-first in pre-order: a matching child is added before its own descendants, so
        /// nested matches are included. Results appear in tree order. A child that is not a
        /// UIElement is skipped together with its subtree.
        /// </summary>
        private static void GetChildrenByType<T>(UIElement element, System.Func<T, bool> condition, List<T> results) where T : UIElement
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i) as UIElement;
                if (child != null)
                {
                    var item = child as T;
                    if (item != null)
                    {
                        if (condition == null)
                        {
                            results.Add(item);
                        }
                        else if (condition(item))
                        {
                            results.Add(item);
                        }
                    }

                    GetChildrenByType(child, condition, results);
                }
            }
        }

        public static bool HasChildrenByType<T>(this UIElement element, System.Func<T, bool> condition) where T : UIElement
        {
            // Walks the whole subtree even after a first match, because it counts the full result
            // list.
            return element.GetChildrenByType(condition).Count != 0;
        }
    }
}
