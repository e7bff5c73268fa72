using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;   //需添加DataVisualization.Toolkit.dll控件DataVisualization基础包
using System.Windows.Controls.DataVisualization.Charting.Primitives;
using Welbetor.IA.SELVATRA.Maintenance.UI.Controls;
using System.Linq;


namespace Welbetor.IA.SELVATRA.Maintenance.UI.Controls
{
    /// <summary>
    /// 多个Y轴的EdgePanel。这边的主要改动是原来Arrange中轴和GridLine垂直位置是用的原来的逻辑
    /// 这边使用的新的，可以按照百分比Scale的逻辑。
    /// </summary>
    public class MultiDataEdgePanel : EdgePanel
    {
        /// <summary>
        /// Cap on extra measure passes. Once reached, the edges are laid out from the largest sizes
        /// seen in any pass.
        /// </summary>
        private const int MaximumIterations = 10;

        private Rect _leftRect;

        private Rect _rightRect;

        private Rect _topRect;

        private Rect _bottomRect;

        /// <summary>
        /// Measures the edges again and again until no two edge areas overlap and each edge size
        /// matches the previous pass. The panel always asks for a zero size, so it takes whatever
        /// its parent gives.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            // The incoming constraint is replaced by the current rendered size. Before the first
            // arrange, ActualWidth and ActualHeight are 0, so everything is measured against zero.
            constraint = new Size(this.ActualWidth, this.ActualHeight);
            IList<UIElement> list = (from element in this.Children.OfType<UIElement>()
                                     where EdgePanel.GetEdge(element) == Edge.Left
                                     select element).ToList<UIElement>();
            IList<UIElement> list2 = (from element in this.Children.OfType<UIElement>()
                                      where EdgePanel.GetEdge(element) == Edge.Right
                                      select element).ToList<UIElement>();
            IList<UIElement> list3 = (from element in this.Children.OfType<UIElement>()
                                      where EdgePanel.GetEdge(element) == Edge.Bottom
                                      select element).ToList<UIElement>();
            IList<UIElement> list4 = (from element in this.Children.OfType<UIElement>()
                                      where EdgePanel.GetEdge(element) == Edge.Top
                                      select element).ToList<UIElement>();
            // Each edge that has children starts as the whole area and is trimmed later. An edge
            // with no children is Rect.Empty, and the OrDefault helpers then use the panel border
            // in its place.
            Rect rect = MultiDataEdgePanel.SafeCreateRect(0.0, 0.0, constraint.Width, constraint.Height);
            this._leftRect = ((list.Count<UIElement>() > 0) ? rect : Rect.Empty);
            this._bottomRect = ((list3.Count<UIElement>() > 0) ? rect : Rect.Empty);
            this._rightRect = ((list2.Count<UIElement>() > 0) ? rect : Rect.Empty);
            this._topRect = ((list4.Count<UIElement>() > 0) ? rect : Rect.Empty);
            // num to num4 hold this pass's right width, top height, left width and bottom height.
            // num5 to num8 hold the largest value seen for each. num9 to num12 hold the previous
            // pass, for the convergence test.
            double num = 0.0;
            double num2 = 0.0;
            double num3 = 0.0;
            double num4 = 0.0;
            double num5 = 0.0;
            double num6 = 0.0;
            double num7 = 0.0;
            double num8 = 0.0;
            double num9 = num;
            double num10 = num2;
            double num11 = num3;
            double num12 = num4;
            int num13 = 0;
            for (;;)
            {
                if (list2.Count<UIElement>() > 0)
                {
                    Size availableSize = new Size(constraint.Width, this._rightRect.Height);
                    foreach (UIElement current in list2)
                    {
                        current.Measure(availableSize);
                    }
                    num9 = num;
                    // Right children sit side by side, so their widths add up.
                    num = EdgePanelHelperFunctions.SumOrDefault(from axis in list2 select axis.DesiredSize.Width);
                    num5 = Math.Max(num5, num);
                    this._rightRect = MultiDataEdgePanel.SafeCreateRect(constraint.Width - num, this._rightRect.Top, num, this._rightRect.Height);
                }
                if (list4.Count<UIElement>() > 0)
                {
                    Size availableSize2 = new Size(this._topRect.Width, constraint.Height);
                    using (IEnumerator<UIElement> enumerator2 = list4.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            UIElement current2 = enumerator2.Current;
                            current2.Measure(availableSize2);
                        }
                    }
                    num10 = num2;
                    num2 = EdgePanelHelperFunctions.SumOrDefault(from axis in list4 select axis.DesiredSize.Height);
                    num7 = Math.Max(num7, num2);
                    this._topRect = MultiDataEdgePanel.SafeCreateRect(this._topRect.Left, this._topRect.Top, this._topRect.Width, num2);
                }
                if (list.Count<UIElement>() > 0)
                {
                    int count = list.Count;
                    //修改地方一
                    for (int index = 0; index < count; ++index)
                    {
                        UIElement uiElement = list[index];
                        if (uiElement is IMultiDataAxis)
                        {
                            IMultiDataAxis dataAxis = uiElement as IMultiDataAxis;
                            // Each multi axis is measured with only its share of the left height.
                            // With a height of 400, StartPosScale 0.25 and EndPosScale 0.75, it
                            // gets 200 pixels, a top offset of 100 and a bottom offset of 100.
                            Size availableSize3 = new Size(constraint.Width, _leftRect.Height * (dataAxis.EndPosScale - dataAxis.StartPosScale));
                            uiElement.Measure(availableSize3);
                            (uiElement as IMultiDataAxis).SetPixelOffset(_leftRect.Height * dataAxis.StartPosScale, _leftRect.Height * (1 - dataAxis.EndPosScale));
                        }
                    }
                    //修改地方一 结束
                    num11 = num3;
                    // Left axes share one column and are stacked vertically, so the column is as
                    // wide as the widest axis, not the sum. Max cannot see an empty list because
                    // of the count check above.
                    num3 = list.Select(axis => axis.DesiredSize.Width).Max<double>();
                    num6 = Math.Max(num6, num3);
                    this._leftRect = MultiDataEdgePanel.SafeCreateRect(this._leftRect.Left, this._leftRect.Top, list.Select(axis => axis.DesiredSize.Width).Max<double>(), this._leftRect.Height);
                }
                if (list3.Count<UIElement>() > 0)
                {
                    Size availableSize4 = new Size(this._bottomRect.Width, constraint.Height);
                    using (IEnumerator<UIElement> enumerator3 = list3.GetEnumerator())
                    {
                        while (enumerator3.MoveNext())
                        {
                            UIElement current3 = enumerator3.Current;
                            current3.Measure(availableSize4);
                        }
                    }
                    num12 = num4;
                    num4 = EdgePanelHelperFunctions.SumOrDefault(from axis in list3 select axis.DesiredSize.Height);
                    num8 = Math.Max(num8, num4);
                    this._bottomRect = MultiDataEdgePanel.SafeCreateRect(this._bottomRect.Left, constraint.Height - num4, this._bottomRect.Width, num4);
                }
                // If left and right overlap, or top and bottom overlap, there is no room for a
                // plot. Measuring stops here with a zero size, and the center is not measured.
                Rect rect2 = this._leftRect;
                rect2.Intersect(this._rightRect);
                Rect rect3 = this._topRect;
                rect3.Intersect(this._bottomRect);
                if (!EdgePanelHelperFunctions.IsEmptyOrHasNoSize(rect2) || !EdgePanelHelperFunctions.IsEmptyOrHasNoSize(rect3))
                {
                    return new Size();
                }
                Rect rect4 = this._leftRect;
                rect4.Intersect(this._topRect);
                Rect rect5 = this._rightRect;
                rect5.Intersect(this._topRect);
                Rect rect6 = this._leftRect;
                rect6.Intersect(this._bottomRect);
                Rect rect7 = this._rightRect;
                rect7.Intersect(this._bottomRect);
                // Converged only when no corner overlaps and all four edge sizes are unchanged
                // from the previous pass.
                if (EdgePanelHelperFunctions.IsEmptyOrHasNoSize(rect6) && EdgePanelHelperFunctions.IsEmptyOrHasNoSize(rect7) && EdgePanelHelperFunctions.IsEmptyOrHasNoSize(rect4) && EdgePanelHelperFunctions.IsEmptyOrHasNoSize(rect5) && num12 == num4 && num11 == num3 && num9 == num && num10 == num2)
                {
                    break;
                }
                // num13 starts at 0, so this fallback runs on the eleventh pass. It places every
                // edge from the maxima seen and measures each child to fit its final area.
                if (num13 == MaximumIterations)
                {
                    this._leftRect = MultiDataEdgePanel.SafeCreateRect(0.0, num7, num6, constraint.Height - num7 - num8);
                    this._rightRect = MultiDataEdgePanel.SafeCreateRect(constraint.Width - num5, num7, num5, constraint.Height - num7 - num8);
                    this._bottomRect = MultiDataEdgePanel.SafeCreateRect(num6, constraint.Height - num8, (constraint.Width - num6) - num5, num8);
                    this._topRect = MultiDataEdgePanel.SafeCreateRect(num6, 0.0, (constraint.Width - num6) - num5, num7);
                    foreach (UIElement current5 in list)
                    {
                        current5.Measure(new Size(this._leftRect.Width, this._leftRect.Height));
                    }
                    foreach (UIElement current6 in list2)
                    {
                        current6.Measure(new Size(this._rightRect.Width, this._rightRect.Height));
                    }
                    foreach (UIElement current7 in list3)
                    {
                        current7.Measure(new Size(this._bottomRect.Width, this._bottomRect.Height));
                    }
                    foreach (UIElement current8 in list4)
                    {
                        current8.Measure(new Size(this._topRect.Width, this._topRect.Height));
                    }
                    break;
                }
                // Corner overlaps are trimmed. Left and right edges give up height; top and bottom
                // edges give up width.
                if (!EdgePanelHelperFunctions.IsEmptyOrHasNoSize(rect6))
                {
                    this._leftRect = MultiDataEdgePanel.SafeCreateRect(this._leftRect.Left, this._leftRect.Top, this._leftRect.Width, this._leftRect.Height - rect6.Height);
                    this._bottomRect = MultiDataEdgePanel.SafeCreateRect(this._bottomRect.Left + rect6.Width, this._bottomRect.Top, this._bottomRect.Width - rect6.Width, this._bottomRect.Height);
                }
                if (!EdgePanelHelperFunctions.IsEmptyOrHasNoSize(rect4))
                {
                    this._leftRect = MultiDataEdgePanel.SafeCreateRect(this._leftRect.Left, this._leftRect.Top + rect4.Height, this._leftRect.Width, this._leftRect.Height - rect4.Height);
                    this._topRect = MultiDataEdgePanel.SafeCreateRect(this._topRect.Left + rect4.Width, this._topRect.Top, this._topRect.Width - rect4.Width, this._topRect.Height);
                }
                if (!EdgePanelHelperFunctions.IsEmptyOrHasNoSize(rect7))
                {
                    this._rightRect = MultiDataEdgePanel.SafeCreateRect(this._rightRect.Left, this._rightRect.Top, this._rightRect.Width, this._rightRect.Height - rect7.Height);
                    this._bottomRect = MultiDataEdgePanel.SafeCreateRect(this._bottomRect.Left, this._bottomRect.Top, this._bottomRect.Width - rect7.Width, this._bottomRect.Height);
                }
                if (!EdgePanelHelperFunctions.IsEmptyOrHasNoSize(rect5))
                {
                    this._rightRect = MultiDataEdgePanel.SafeCreateRect(this._rightRect.Left, this._rightRect.Top + rect5.Height, this._rightRect.Width, this._rightRect.Height - rect5.Height);
                    this._topRect = MultiDataEdgePanel.SafeCreateRect(this._topRect.Left, this._topRect.Top, this._topRect.Width - rect5.Width, this._topRect.Height);
                }
                // Side edges are fitted between top and bottom, and top and bottom between the
                // sides. Where a neighbour is empty, the panel border is used instead.
                if (!this._leftRect.IsEmpty)
                {
                    this._leftRect = new Rect(new Point(this._leftRect.Left, EdgePanelHelperFunctions.BottomOrDefault(this._topRect, 0.0)), new Point(this._leftRect.Right, EdgePanelHelperFunctions.TopOrDefault(this._bottomRect, constraint.Height)));
                }
                if (!this._rightRect.IsEmpty)
                {
                    this._rightRect = new Rect(new Point(this._rightRect.Left, EdgePanelHelperFunctions.BottomOrDefault(this._topRect, 0.0)), new Point(this._rightRect.Right, EdgePanelHelperFunctions.TopOrDefault(this._bottomRect, constraint.Height)));
                }
                if (!this._bottomRect.IsEmpty)
                {
                    this._bottomRect = new Rect(new Point(EdgePanelHelperFunctions.RightOrDefault(this._leftRect, 0.0), this._bottomRect.Top), new Point(EdgePanelHelperFunctions.LeftOrDefault(this._rightRect, constraint.Width), this._bottomRect.Bottom));
                }
                if (!this._topRect.IsEmpty)
                {
                    this._topRect = new Rect(new Point(EdgePanelHelperFunctions.RightOrDefault(this._leftRect, 0.0), this._topRect.Top), new Point(EdgePanelHelperFunctions.LeftOrDefault(this._rightRect, constraint.Width), this._topRect.Bottom));
                }
                num13++;
            }

            // The center gets whatever the four edges leave.
            Size availableSize5 = new Size(constraint.Width - EdgePanelHelperFunctions.WidthOrDefault(this._leftRect, 0.0) - EdgePanelHelperFunctions.WidthOrDefault(this._rightRect, 0.0), constraint.Height - EdgePanelHelperFunctions.HeightOrDefault(this._topRect, 0.0) - EdgePanelHelperFunctions.HeightOrDefault(this._bottomRect, 0.0));
            foreach (UIElement current9 in 
                from child in this.Children.OfType<UIElement>()
            
            where EdgePanel.GetEdge(child) == Edge.Center
            select child)
            {
                current9.Measure(availableSize5);
            }
            return new Size();
        }




        /// <summary>
        /// Uses the edge areas from the last measure pass. It assumes MeasureOverride has already
        /// run.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            // A zero or ungraphable size skips arranging entirely, so children keep their last
            // placement.
            if (arrangeSize.Width == 0.0 || arrangeSize.Height == 0.0 || EdgePanelHelperFunctions.CanGraph(arrangeSize.Width) == false || EdgePanelHelperFunctions.CanGraph(arrangeSize.Height) == false)
            {
                return arrangeSize;
            }
            IList<UIElement> leftElements = (from element in this.Children.OfType<UIElement>()
                                             where EdgePanel.GetEdge(element) == Edge.Left
                                             select element).ToList<UIElement>();
            IList<UIElement> rightElements = (from element in this.Children.OfType<UIElement>()
                                              where EdgePanel.GetEdge(element) == Edge.Right
                                              select element).ToList<UIElement>();
            IList<UIElement> bottomElements = (from element in this.Children.OfType<UIElement>()
                                               where EdgePanel.GetEdge(element) == Edge.Bottom
                                               select element).ToList<UIElement>();
            IList<UIElement> topElements = (from element in this.Children.OfType<UIElement>()
                                            where EdgePanel.GetEdge(element) == Edge.Top
                                            select element).ToList<UIElement>();


            if (!this._bottomRect.IsEmpty)
            {
                // Bottom children are stacked downward in child order, starting at the top of the
                // bottom area.
                double num = this._bottomRect.Top;
                foreach (UIElement current in bottomElements)
                {
                    current.Arrange(MultiDataEdgePanel.SafeCreateRect(EdgePanelHelperFunctions.RightOrDefault(this._leftRect, 0.0), num, (arrangeSize.Width - EdgePanelHelperFunctions.WidthOrDefault(this._leftRect, 0.0)) - EdgePanelHelperFunctions.WidthOrDefault(this._rightRect, 0.0), current.DesiredSize.Height));
                    num += current.DesiredSize.Height;
                }
            }
            if (!this._topRect.IsEmpty)
            {
                // Top children are stacked upward from the bottom of the top area, so the first
                // child sits next to the plot.
                double num2 = this._topRect.Bottom;
                foreach (UIElement current2 in topElements)
                {
                    num2 -= current2.DesiredSize.Height;
                    current2.Arrange(MultiDataEdgePanel.SafeCreateRect(EdgePanelHelperFunctions.RightOrDefault(this._leftRect, 0.0), num2, (arrangeSize.Width - EdgePanelHelperFunctions.WidthOrDefault(this._leftRect, 0.0)) - EdgePanelHelperFunctions.WidthOrDefault(this._rightRect, 0.0), current2.DesiredSize.Height));
                }
            }
            if (!this._rightRect.IsEmpty)
            {
                // Right children are placed left to right, starting at the left of the right area.
                double num3 = this._rightRect.Left;
                foreach (UIElement current3 in rightElements)
                {
                    current3.Arrange(MultiDataEdgePanel.SafeCreateRect(num3, EdgePanelHelperFunctions.BottomOrDefault(this._topRect, 0.0), current3.DesiredSize.Width, (arrangeSize.Height - EdgePanelHelperFunctions.HeightOrDefault(this._bottomRect, 0.0)) - EdgePanelHelperFunctions.HeightOrDefault(this._topRect, 0.0)));
                    num3 += current3.DesiredSize.Width;
                }
            }
            if (!this._leftRect.IsEmpty)
            {
                int count = leftElements.Count;
                for (int i = 0; i < count; ++i)
                {
                    UIElement uiElement = leftElements[i];
                    if (uiElement is IMultiDataAxis)
                    {

                        // Each multi axis gets its own vertical band. With a left area at Top 20
                        // and Height 400, and scales 0.5 to 1.0, the band starts at 220 and is 200
                        // high.
                        uiElement.Arrange(MultiDataEdgePanel.SafeCreateRect(EdgePanelHelperFunctions.LeftOrDefault(this._leftRect, 0.0), this._leftRect.Top + this._leftRect.Height * (uiElement as IMultiDataAxis).StartPosScale, uiElement.DesiredSize.Width, this._leftRect.Height * ((uiElement as IMultiDataAxis).EndPosScale - (uiElement as IMultiDataAxis).StartPosScale)));
                        (uiElement as IMultiDataAxis).SetPixelOffset(this._leftRect.Height * (uiElement as IMultiDataAxis).StartPosScale, this._leftRect.Height * (1 - (uiElement as IMultiDataAxis).EndPosScale));
                    }
                }
            }
            // The plot area fills the space between all four edge areas.
            Rect rect = MultiDataEdgePanel.SafeCreateRect(EdgePanelHelperFunctions.RightOrDefault(this._leftRect, 0.0), EdgePanelHelperFunctions.BottomOrDefault(this._topRect, 0.0), (arrangeSize.Width - EdgePanelHelperFunctions.WidthOrDefault(this._leftRect, 0.0)) - EdgePanelHelperFunctions.WidthOrDefault(this._rightRect, 0.0), (arrangeSize.Height - EdgePanelHelperFunctions.HeightOrDefault(this._topRect, 0.0)) - EdgePanelHelperFunctions.HeightOrDefault(this._bottomRect, 0.0));
            foreach (UIElement current5 in 
                from child in this.Children.OfType<UIElement>()
            
            where EdgePanel.GetEdge(child) == Edge.Center
            select child)
            {
                current5.Arrange(rect);
            }
            return arrangeSize;
        }




        /// <summary>
        /// Negative widths or heights are clamped to 0, because the Rect constructor throws on
        /// negative sizes.
        /// </summary>
        private static Rect SafeCreateRect(double left, double top, double width, double height)
        {
            return new Rect(left, top, Math.Max(0.0, width), Math.Max(0.0, height));
        }
    }
}
