/*
 * Extension helpers for the trend chart code that turn empty input into a fallback: null for an
 * empty sequence, zero for an empty sum, or a caller-supplied number for each edge or size of an
 * empty Rect. CanGraph checks whether a double can be placed on a chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    internal static class EdgePanelHelperFunctions
    {
        /// <summary>
        /// Helper function to return null instead of default(T) when the set is empty
        /// </summary>
        /// <typeparam name="T">Type of item</typeparam>
        /// <param name="that">Current Set</param>
        /// <param name="projectionFunction">Property to base the check on</param>
        /// <returns></returns>
        public static T MaxOrNull<T>(this IEnumerable<T> that, Func<T, IComparable> projectionFunction) where T : class
        {
            // Keeps the first item as the running best and replaces it only when a later
            // projection compares strictly greater, so the earliest of tied items wins:
            // projections 3, 7, 7 return the second item. The first item's projection must not be
            // null, because CompareTo is called on it.
            IComparable currentMax = null;
            T retVal = default(T);
            if (!that.Any())
                return retVal;

            retVal = that.First();
            currentMax = projectionFunction(retVal);

            foreach (var item in that.Skip(1))
            {
                var itemMax = projectionFunction(item);
                if (currentMax.CompareTo(itemMax) < 0)
                {
                    currentMax = itemMax;
                    retVal = item;
                }
            }
            return retVal;
        }

        public static double SumOrDefault(this IEnumerable<double> that)
        {
            if (!that.Any())
                return 0;

            return that.Sum();
        }

        /// <summary>
        /// WPF's Rect.Empty has infinite position and negative-infinite size, so this method and
        /// the five below return the caller's value instead.
        /// </summary>
        public static double BottomOrDefault(this Rect rectangle, double value)
        {
            return rectangle.IsEmpty ? value : rectangle.Bottom;
        }

        public static double RightOrDefault(this Rect rectangle, double value)
        {
            return rectangle.IsEmpty ? value : rectangle.Right;
        }

        public static double WidthOrDefault(this Rect rectangle, double value)
        {
            return rectangle.IsEmpty ? value : rectangle.Width;
        }

        public static double HeightOrDefault(this Rect rectangle, double value)
        {
            return rectangle.IsEmpty ? value : rectangle.Height;
        }

        public static double TopOrDefault(this Rect rectangle, double value)
        {
            return rectangle.IsEmpty ? value : rectangle.Top;
        }

        public static double LeftOrDefault(this Rect rectangle, double value)
        {
            return rectangle.IsEmpty ? value : rectangle.Left;
        }

        /// <summary>
        /// A rectangle with zero width but nonzero height, or the reverse, still counts as having
        /// size.
        /// </summary>
        public static bool IsEmptyOrHasNoSize(this Rect rect)
        {
            return rect.IsEmpty || (rect.Width == 0 && rect.Height == 0);
        }

        /// <summary>
        /// False for NaN and either infinity; zero and negative values pass.
        /// </summary>
        public static bool CanGraph(double value)
        {
            return !(double.IsNaN(value) || double.IsNegativeInfinity(value) || double.IsPositiveInfinity(value)
                    || double.IsInfinity(value));
        }

        /// <summary>
        /// Enumerable.Max throws on an empty sequence of value types, so null is returned instead
        /// and stays distinct from a real maximum of 0.
        /// </summary>
        public static T? MaxOrNullable<T>(this IEnumerable<T> that) where T : struct, IComparable
        {
            if (!that.Any())
                return null;

            return that.Max();
        }
    }
}
