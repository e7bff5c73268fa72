/*
 * Extension helpers that let trend-chart layout code read sizes and extremes without
 * special-casing empty input. Rectangle accessors fall back to a value the caller passes when the
 * Rect is empty, and the sequence helpers return null or zero for an empty sequence. CanGraph
 * screens out values that cannot be placed on a plot. Each method stands alone and keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    internal static class EdgePanelHelperFunctions
    {
        /// <summary>
        /// After the first element, the loop keeps a later element only when its projected key is
        /// strictly greater than the best so far, so on ties the earliest wins: keys 3, 7, 7 return
        /// the element that produced the first 7. An empty sequence returns null. The source is
        /// enumerated more than once (by Any, First and Skip), so it must give the same items each
        /// time.
        /// </summary>
        public static T MaxOrNull<T>(this IEnumerable<T> that, Func<T, IComparable> projectionFunction) where T : class
        {
            IComparable currentMax = null;
            T currentObject = null;

            if (!that.Any())
            {
                return currentObject;
            }

            currentObject = that.First();
            currentMax = projectionFunction(currentObject);
            IComparable newObjectPropertyVal;

            foreach (var curObject in that.Skip(1))
            {
                newObjectPropertyVal = projectionFunction(curObject);
                if (currentMax.CompareTo(newObjectPropertyVal) < 0)
                {
                    //// Current is less than new one
                    currentMax = newObjectPropertyVal;
                    currentObject = curObject;
                }
            }

            return currentObject;
        }

        /// <summary>
        /// An empty sequence gives 0; otherwise the result is the LINQ sum of all items.
        /// </summary>
        public static double SumOrDefault(this IEnumerable<double> that)
        {
            if (that.Any())
            {
                return that.Sum();
            }
            else
            {
                return 0f;
            }
        }

        /// <summary>
        /// Rect.Empty holds infinite position and negative-infinite size, so these accessors return
        /// the caller's fallback instead and keep those values out of layout math.
        /// </summary>
        public static double BottomOrDefault(this Rect rectangle, double value)
        {
            if (rectangle.IsEmpty)
            {
                return value;
            }
            else
            {
                return rectangle.Bottom;
            }
        }

        public static double RightOrDefault(this Rect rectangle, double value)
        {
            if (rectangle.IsEmpty)
            {
                return value;
            }
            else
            {
                return rectangle.Right;
            }
        }

        public static double WidthOrDefault(this Rect rectangle, double value)
        {
            if (rectangle.IsEmpty)
            {
                return value;
            }
            else
            {
                return rectangle.Width;
            }
        }

        public static double HeightOrDefault(this Rect rectangle, double value)
        {
            if (rectangle.IsEmpty)
            {
                return value;
            }
            else
            {
                return rectangle.Height;
            }
        }

        public static double TopOrDefault(this Rect rectangle, double value)
        {
            if (rectangle.IsEmpty)
            {
                return value;
            }
            else
            {
                return rectangle.Top;
            }
        }

        public static double LeftOrDefault(this Rect rectangle, double value)
        {
            if (rectangle.IsEmpty)
            {
                return value;
            }
            else
            {
                return rectangle.Left;
            }
        }

        /// <summary>
        /// True only when both dimensions are zero, so a rectangle 0 wide and 5 tall still counts
        /// as having a size.
        /// </summary>
        public static bool IsEmptyOrHasNoSize(this Rect rect)
        {
            return rect.IsEmpty || (rect.Width == 0 && rect.Height == 0);
        }

        /// <summary>
        /// Only finite numbers pass; NaN and either infinity return false.
        /// </summary>
        public static bool CanGraph(double value)
        {
            return
                !(double.IsNaN(value) || double.IsNegativeInfinity(value) || (double.IsPositiveInfinity(value) || double.IsInfinity(value))
                    );
        }

        /// <summary>
        /// An empty sequence gives null instead of the exception LINQ Max throws for an empty
        /// sequence of a value type; otherwise the result is the largest element.
        /// </summary>
        public static T? MaxOrNullable<T>(this IEnumerable<T> that) where T : struct, IComparable
        {
            if (!that.Any())
            {
                return null;
            }
            else
            {
                return that.Max();
            }
        }
    }
}
