/*
 * Extends the toolkit's LinearAxis so each tick label's value can be rewritten by a pluggable
 * converter before the base class formats it, and adds a static class of extension helpers for
 * sequences and Rect values. The chart calls PrepareAxisLabel once per label; when
 * AxisLabelConverter is set, the label value goes through it first, and otherwise the base
 * behaviour is unchanged. The helpers do not depend on the axis class. They supply fallbacks for
 * empty sequences, empty rectangles and values that cannot be plotted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Controls;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Controls
{
	#region Invisible part of LinearAxis -> AxisLabelChangeableLinearAxis

	/// <summary>
	/// These attributes declare the template parts AxisGrid and AxisTitle that the control template
	/// is expected to provide. They also declare the target types that styles assigned to the
	/// listed style properties must use.
	/// </summary>
	[StyleTypedProperty(Property = "TitleStyle", StyleTargetType = typeof(System.Windows.Controls.DataVisualization.Title))]
	[StyleTypedProperty(Property = "MinorTickMarkStyle", StyleTargetType = typeof(System.Windows.Shapes.Line))]
	[StyleTypedProperty(Property = "GridLineStyle", StyleTargetType = typeof(System.Windows.Shapes.Line))]
	[StyleTypedProperty(Property = "MajorTickMarkStyle", StyleTargetType = typeof(System.Windows.Shapes.Line))]
	[TemplatePart(Name = "AxisGrid", Type = typeof(System.Windows.Controls.Grid))]
	[TemplatePart(Name = "AxisTitle", Type = typeof(System.Windows.Controls.DataVisualization.Title))]
	[StyleTypedProperty(Property = "AxisLabelStyle", StyleTargetType = typeof(System.Windows.Controls.DataVisualization.Charting.NumericAxisLabel))]
	public class AxisLabelChangeableLinearAxis : LinearAxis
	{
		/// <summary>
		/// Optional converter for tick labels. When it is null, the labels keep the base LinearAxis
		/// formatting.
		/// </summary>
		public IAxisLabelConverter AxisLabelConverter
		{
			get { return (IAxisLabelConverter)GetValue(AxisLabelConverterProperty); }
			set { SetValue(AxisLabelConverterProperty, value); }
		}

		// Using a DependencyProperty as the backing store for AxisLabelConverter.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty AxisLabelConverterProperty =
			DependencyProperty.Register("AxisLabelConverter", typeof(IAxisLabelConverter), typeof(AxisLabelChangeableLinearAxis), new PropertyMetadata(OnPropertyChangedCallback));

		/// <summary>
		/// The converter receives the label value as text, via ToString(). Whatever the converter
		/// returns becomes the data context that the base class binds into the label control.
		/// </summary>
		protected override void PrepareAxisLabel(Control label, object dataContext)
		{
			if (this.AxisLabelConverter != null)
			{
				base.PrepareAxisLabel(label, this.AxisLabelConverter.Convert(dataContext.ToString()));
			}
			else
			{
				base.PrepareAxisLabel(label, dataContext);
			}
		}

		private static void OnPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}
	}
	#endregion

	#region Invisible part of EdgePanel.cs -> EdgePanelHelperFunctions class
	internal static class EdgePanelHelperFunctions
	{
		/// <summary>
		/// Walks the sequence once after checking Any and First, so the input must be safe to
		/// enumerate several times. An empty sequence yields null. Because replacement happens only
		/// on a strictly greater projection, ties keep the earliest item. For example, projections
		/// 3, 5, 5 return the second item.
		/// </summary>
		public static T MaxOrNull<T>(this IEnumerable<T> that, Func<T, IComparable> projectionFunction) where T : class
		{
			IComparable item = null;
			T result = null;
			if (!that.Any<T>())
			{
				return result;
			}
			result = that.First<T>();
			item = projectionFunction(result);
			foreach (T value in that.Skip<T>(1))
			{
				IComparable other = projectionFunction(value);
				if (item.CompareTo(other) < 0)
				{
					item = other;
					result = value;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns 0.0 for an empty sequence; otherwise it returns the plain LINQ sum.
		/// </summary>
		public static double SumOrDefault(this IEnumerable<double> that)
		{
			if (!that.Any<double>())
			{
				return 0.0;
			}
			return that.Sum();
		}

		/// <summary>
		/// WPF's Rect.Empty has infinite position and negative-infinite size. This helper and the
		/// five below return the caller's fallback instead of those values.
		/// </summary>
		public static double BottomOrDefault(this Rect rectangle, double value)
		{
			if (!rectangle.IsEmpty)
			{
				return rectangle.Bottom;
			}
			return value;
		}

		public static double RightOrDefault(this Rect rectangle, double value)
		{
			if (!rectangle.IsEmpty)
			{
				return rectangle.Right;
			}
			return value;
		}

		public static double WidthOrDefault(this Rect rectangle, double value)
		{
			if (!rectangle.IsEmpty)
			{
				return rectangle.Width;
			}
			return value;
		}

		public static double HeightOrDefault(this Rect rectangle, double value)
		{
			if (!rectangle.IsEmpty)
			{
				return rectangle.Height;
			}
			return value;
		}

		public static double TopOrDefault(this Rect rectangle, double value)
		{
			if (!rectangle.IsEmpty)
			{
				return rectangle.Top;
			}
			return value;
		}

		public static double LeftOrDefault(this Rect rectangle, double value)
		{
			if (!rectangle.IsEmpty)
			{
				return rectangle.Left;
			}
			return value;
		}

		/// <summary>
		/// Counts as having no size only when both dimensions are zero. A 0 by 10 rectangle returns
		/// false.
		/// </summary>
		public static bool IsEmptyOrHasNoSize(this Rect rect)
		{
			return (rect.IsEmpty || ((rect.Width == 0.0) && (rect.Height == 0.0)));
		}

		/// <summary>
		/// Rejects NaN and both infinities. Any finite double passes, including double.MaxValue.
		/// </summary>
		public static bool CanGraph(double value)
		{
			return (((!double.IsNaN(value) && !double.IsNegativeInfinity(value)) && !double.IsPositiveInfinity(value)) && !double.IsInfinity(value));
		}

		/// <summary>
		/// Returns null rather than throwing when the sequence is empty. Otherwise it returns the
		/// LINQ Max wrapped in a nullable.
		/// </summary>
		public static T? MaxOrNullable<T>(this IEnumerable<T> that) where T : struct, IComparable
		{
			if (!that.Any<T>())
			{
				return null;
			}
			return new T?(that.Max<T>());
		}
	}
	#endregion
}
