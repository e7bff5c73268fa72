/*
 * Lays out chart axes around a central plot area, letting several Y axes share the left edge. Each
 * left child that implements IMultiDataAxis gets only the vertical slice between its StartPosScale
 * and EndPosScale fractions. MeasureOverride groups children by their attached Edge and repeatedly
 * measures the edges, trimming corner overlaps, until sizes settle or a pass limit forces a layout
 * from the largest sizes seen. It stores the four edge rectangles in fields, which ArrangeOverride
 * then reads, so arrange depends on an earlier measure. Both passes push pixel offsets into each
 * left axis through SetPixelOffset.
 */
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
        /// Pass limit for the corner-resolving loop in MeasureOverride before the fallback layout
        /// takes over.
        /// </summary>
        private const int MaximumIterations = 10;

        /// <summary>
        /// Edge areas computed in MeasureOverride and read in ArrangeOverride; Rect.Empty marks an
        /// edge that has no children.
        /// </summary>
        private Rect _leftRect;

        private Rect _rightRect;

        private Rect _topRect;

        private Rect _bottomRect;

        protected override Size MeasureOverride(Size constraint)
        {
            // The incoming constraint is discarded for the panel's current actual size, so layout
            // uses the size from the last arrange, which is 0 by 0 before the first one.
            constraint = new Size(this.ActualWidth, this.ActualHeight);
            // Children are grouped by their attached Edge; Edge.Center children are measured only
            // after the loop.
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
            // Each edge with children starts at the full panel area, and the loop trims it down.
            Rect rect = MultiDataEdgePanel.SafeCreateRect(0.0, 0.0, constraint.Width, constraint.Height);
            this._leftRect = ((leftElements.Count<UIElement>() > 0) ? rect : Rect.Empty);
            this._bottomRect = ((bottomElements.Count<UIElement>() > 0) ? rect : Rect.Empty);
            this._rightRect = ((rightElements.Count<UIElement>() > 0) ? rect : Rect.Empty);
            this._topRect = ((topElements.Count<UIElement>() > 0) ? rect : Rect.Empty);
            // Each edge size of this pass, the largest seen in any pass, and the previous pass's,
            // for the convergence test.
            double rightWidth = 0.0;
            double topHeight = 0.0;
            double leftWidth = 0.0;
            double bottomHeight = 0.0;
            double maxRightWidth = 0.0;
            double maxLeftWidth = 0.0;
            double maxTopHeight = 0.0;
            double maxBottomHeight = 0.0;
            double previousRightWidth = rightWidth;
            double previousTopHeight = topHeight;
            double previousLeftWidth = leftWidth;
            double previousBottomHeight = bottomHeight;
            int pass = 0;
            for (;;)
            {
                // Right children sit side by side in arrange, so their widths are summed and the
                // strip is anchored to the right border. Example: widths 30 and 40 on a 500-wide
                // panel give rightWidth 70 and a strip starting at x=430.
                if (rightElements.Count<UIElement>() > 0)
                {
                    Size rightSize = new Size(constraint.Width, this._rightRect.Height);
                    foreach (UIElement rightChild in rightElements)
                    {
                        rightChild.Measure(rightSize);
                    }
                    previousRightWidth = rightWidth;
                    rightWidth = EdgePanelHelperFunctions.SumOrDefault(from axis in rightElements select axis.DesiredSize.Width);
                    maxRightWidth = Math.Max(maxRightWidth, rightWidth);
                    this._rightRect = MultiDataEdgePanel.SafeCreateRect(constraint.Width - rightWidth, this._rightRect.Top, rightWidth, this._rightRect.Height);
                }
                // Top children stack vertically, so their heights are summed; the strip keeps its
                // top, left and width.
                if (topElements.Count<UIElement>() > 0)
                {
                    Size topSize = new Size(this._topRect.Width, constraint.Height);
                    using (IEnumerator<UIElement> topEnumerator = topElements.GetEnumerator())
                    {
                        while (topEnumerator.MoveNext())
                        {
                            UIElement topChild = topEnumerator.Current;
                            topChild.Measure(topSize);
                        }
                    }
                    previousTopHeight = topHeight;
                    topHeight = EdgePanelHelperFunctions.SumOrDefault(from axis in topElements select axis.DesiredSize.Height);
                    maxTopHeight = Math.Max(maxTopHeight, topHeight);
                    this._topRect = MultiDataEdgePanel.SafeCreateRect(this._topRect.Left, this._topRect.Top, this._topRect.Width, topHeight);
                }
                // Only left children that implement IMultiDataAxis are measured, each with the
                // height of its slice. Example: a 400-high strip with Start 0.25 and End 0.75
                // gives a 200-high slot, top offset 100 and bottom offset 100.
                if (leftElements.Count<UIElement>() > 0)
                {
                    int count = leftElements.Count;
                    //修改地方一
                    for (int index = 0; index < count; ++index)
                    {
                        UIElement uiElement = leftElements[index];
                        if (uiElement is IMultiDataAxis)
                        {
                            IMultiDataAxis dataAxis = uiElement as IMultiDataAxis;
                            Size axisSize = new Size(constraint.Width, _leftRect.Height * (dataAxis.EndPosScale - dataAxis.StartPosScale));
                            uiElement.Measure(axisSize);
                            (uiElement as IMultiDataAxis).SetPixelOffset(_leftRect.Height * dataAxis.StartPosScale, _leftRect.Height * (1 - dataAxis.EndPosScale));
                        }
                    }
                    //修改地方一 结束
                    previousLeftWidth = leftWidth;
                    // Left axes share one column and stack vertically, so the strip takes the
                    // widest child, not the sum. Max cannot hit an empty list, because this branch
                    // runs only when left children exist.
                    leftWidth = leftElements.Select(axis => axis.DesiredSize.Width).Max<double>();
                    maxLeftWidth = Math.Max(maxLeftWidth, leftWidth);
                    this._leftRect = MultiDataEdgePanel.SafeCreateRect(this._leftRect.Left, this._leftRect.Top, leftElements.Select(axis => axis.DesiredSize.Width).Max<double>(), this._leftRect.Height);
                }
                // Bottom heights are summed, and the strip is anchored to the panel's bottom
                // border.
                if (bottomElements.Count<UIElement>() > 0)
                {
                    Size bottomSize = new Size(this._bottomRect.Width, constraint.Height);
                    using (IEnumerator<UIElement> bottomEnumerator = bottomElements.GetEnumerator())
                    {
                        while (bottomEnumerator.MoveNext())
                        {
                            UIElement bottomChild = bottomEnumerator.Current;
                            bottomChild.Measure(bottomSize);
                        }
                    }
                    previousBottomHeight = bottomHeight;
                    bottomHeight = EdgePanelHelperFunctions.SumOrDefault(from axis in bottomElements select axis.DesiredSize.Height);
                    maxBottomHeight = Math.Max(maxBottomHeight, bottomHeight);
                    this._bottomRect = MultiDataEdgePanel.SafeCreateRect(this._bottomRect.Left, constraint.Height - bottomHeight, this._bottomRect.Width, bottomHeight);
                }
                // If the two side strips or the top and bottom strips overlap, the edges exceed
                // the panel. Measuring then stops with an empty size, and center children are not
                // measured.
                Rect sideOverlap = this._leftRect;
                sideOverlap.Intersect(this._rightRect);
                Rect topBottomOverlap = this._topRect;
                topBottomOverlap.Intersect(this._bottomRect);
                if (!EdgePanelHelperFunctions.IsEmptyOrHasNoSize(sideOverlap) || !EdgePanelHelperFunctions.IsEmptyOrHasNoSize(topBottomOverlap))
                {
                    return new Size();
                }
                // Corners are the areas where a side strip and a top or bottom strip both claim
                // space.
                Rect topLeftCorner = this._leftRect;
                topLeftCorner.Intersect(this._topRect);
                Rect topRightCorner = this._rightRect;
                topRightCorner.Intersect(this._topRect);
                Rect bottomLeftCorner = this._leftRect;
                bottomLeftCorner.Intersect(this._bottomRect);
                Rect bottomRightCorner = this._rightRect;
                bottomRightCorner.Intersect(this._bottomRect);
                // Layout is done only when no corner overlaps and every edge size equals the
                // previous pass. Edges without children stay at 0 and always match. Because the
                // previous sizes start at 0, any edge with a non-zero size forces at least a
                // second pass.
                if (EdgePanelHelperFunctions.IsEmptyOrHasNoSize(bottomLeftCorner) && EdgePanelHelperFunctions.IsEmptyOrHasNoSize(bottomRightCorner) && EdgePanelHelperFunctions.IsEmptyOrHasNoSize(topLeftCorner) && EdgePanelHelperFunctions.IsEmptyOrHasNoSize(topRightCorner) && previousBottomHeight == bottomHeight && previousLeftWidth == leftWidth && previousRightWidth == rightWidth && previousTopHeight == topHeight)
                {
                    break;
                }
                // pass starts at 0, so this fallback runs on the eleventh pass. It places every
                // edge from the maxima seen and measures each child to fit its final area.
                if (pass == MaximumIterations)
                {
                    // Side strips span between the largest top and bottom heights, and the top and
                    // bottom strips span between the largest side widths, leaving corners to no
                    // edge. Example: on 600 by 400 with max left 50 and max bottom 30, left
                    // becomes (0,0,50,370) and bottom becomes (50,370,550,30).
                    this._leftRect = MultiDataEdgePanel.SafeCreateRect(0.0, maxTopHeight, maxLeftWidth, constraint.Height - maxTopHeight - maxBottomHeight);
                    this._rightRect = MultiDataEdgePanel.SafeCreateRect(constraint.Width - maxRightWidth, maxTopHeight, maxRightWidth, constraint.Height - maxTopHeight - maxBottomHeight);
                    this._bottomRect = MultiDataEdgePanel.SafeCreateRect(maxLeftWidth, constraint.Height - maxBottomHeight, (constraint.Width - maxLeftWidth) - maxRightWidth, maxBottomHeight);
                    this._topRect = MultiDataEdgePanel.SafeCreateRect(maxLeftWidth, 0.0, (constraint.Width - maxLeftWidth) - maxRightWidth, maxTopHeight);
                    // Here each left child, axis or not, is measured with the whole left strip
                    // rather than its slice.
                    foreach (UIElement leftChild in leftElements)
                    {
                        leftChild.Measure(new Size(this._leftRect.Width, this._leftRect.Height));
                    }
                    foreach (UIElement rightChild in rightElements)
                    {
                        rightChild.Measure(new Size(this._rightRect.Width, this._rightRect.Height));
                    }
                    foreach (UIElement bottomChild in bottomElements)
                    {
                        bottomChild.Measure(new Size(this._bottomRect.Width, this._bottomRect.Height));
                    }
                    foreach (UIElement topChild in topElements)
                    {
                        topChild.Measure(new Size(this._topRect.Width, this._topRect.Height));
                    }
                    break;
                }
                // Each overlapping corner is cut from both strips that share it: the side strip
                // loses height, and the top or bottom strip loses width.
                if (!EdgePanelHelperFunctions.IsEmptyOrHasNoSize(bottomLeftCorner))
                {
                    this._leftRect = MultiDataEdgePanel.SafeCreateRect(this._leftRect.Left, this._leftRect.Top, this._leftRect.Width, this._leftRect.Height - bottomLeftCorner.Height);
                    this._bottomRect = MultiDataEdgePanel.SafeCreateRect(this._bottomRect.Left + bottomLeftCorner.Width, this._bottomRect.Top, this._bottomRect.Width - bottomLeftCorner.Width, this._bottomRect.Height);
                }
                if (!EdgePanelHelperFunctions.IsEmptyOrHasNoSize(topLeftCorner))
                {
                    this._leftRect = MultiDataEdgePanel.SafeCreateRect(this._leftRect.Left, this._leftRect.Top + topLeftCorner.Height, this._leftRect.Width, this._leftRect.Height - topLeftCorner.Height);
                    this._topRect = MultiDataEdgePanel.SafeCreateRect(this._topRect.Left + topLeftCorner.Width, this._topRect.Top, this._topRect.Width - topLeftCorner.Width, this._topRect.Height);
                }
                if (!EdgePanelHelperFunctions.IsEmptyOrHasNoSize(bottomRightCorner))
                {
                    this._rightRect = MultiDataEdgePanel.SafeCreateRect(this._rightRect.Left, this._rightRect.Top, this._rightRect.Width, this._rightRect.Height - bottomRightCorner.Height);
                    this._bottomRect = MultiDataEdgePanel.SafeCreateRect(this._bottomRect.Left, this._bottomRect.Top, this._bottomRect.Width - bottomRightCorner.Width, this._bottomRect.Height);
                }
                if (!EdgePanelHelperFunctions.IsEmptyOrHasNoSize(topRightCorner))
                {
                    this._rightRect = MultiDataEdgePanel.SafeCreateRect(this._rightRect.Left, this._rightRect.Top + topRightCorner.Height, this._rightRect.Width, this._rightRect.Height - topRightCorner.Height);
                    this._topRect = MultiDataEdgePanel.SafeCreateRect(this._topRect.Left, this._topRect.Top, this._topRect.Width - topRightCorner.Width, this._topRect.Height);
                }
                // Side strips are then fitted vertically between the top strip's bottom and the
                // bottom strip's top. An empty top or bottom strip counts as 0 or as the panel
                // height.
                if (!this._leftRect.IsEmpty)
                {
                    this._leftRect = new Rect(new Point(this._leftRect.Left, EdgePanelHelperFunctions.BottomOrDefault(this._topRect, 0.0)), new Point(this._leftRect.Right, EdgePanelHelperFunctions.TopOrDefault(this._bottomRect, constraint.Height)));
                }
                if (!this._rightRect.IsEmpty)
                {
                    this._rightRect = new Rect(new Point(this._rightRect.Left, EdgePanelHelperFunctions.BottomOrDefault(this._topRect, 0.0)), new Point(this._rightRect.Right, EdgePanelHelperFunctions.TopOrDefault(this._bottomRect, constraint.Height)));
                }
                // Top and bottom strips are fitted horizontally between the left strip's right
                // edge and the right strip's left edge. An empty strip counts as 0 or as the panel
                // width.
                if (!this._bottomRect.IsEmpty)
                {
                    this._bottomRect = new Rect(new Point(EdgePanelHelperFunctions.RightOrDefault(this._leftRect, 0.0), this._bottomRect.Top), new Point(EdgePanelHelperFunctions.LeftOrDefault(this._rightRect, constraint.Width), this._bottomRect.Bottom));
                }
                if (!this._topRect.IsEmpty)
                {
                    this._topRect = new Rect(new Point(EdgePanelHelperFunctions.RightOrDefault(this._leftRect, 0.0), this._topRect.Top), new Point(EdgePanelHelperFunctions.LeftOrDefault(this._rightRect, constraint.Width), this._topRect.Bottom));
                }
                // The pass count rises only after a pass that neither converged nor hit the limit.
                pass++;
            }

            // Edges without children count as 0 here, so center children get what the edge strips
            // leave.
            Size centerSize = new Size(constraint.Width - EdgePanelHelperFunctions.WidthOrDefault(this._leftRect, 0.0) - EdgePanelHelperFunctions.WidthOrDefault(this._rightRect, 0.0), constraint.Height - EdgePanelHelperFunctions.HeightOrDefault(this._topRect, 0.0) - EdgePanelHelperFunctions.HeightOrDefault(this._bottomRect, 0.0));
            foreach (UIElement centerChild in 
                from child in this.Children.OfType<UIElement>()
            
            where EdgePanel.GetEdge(child) == Edge.Center
            select child)
            {
                centerChild.Measure(centerSize);
            }
            // The desired size is always empty, so the panel's size comes only from its parent's
            // layout.
            return new Size();
        }




        protected override Size ArrangeOverride(Size arrangeSize)
        {
            // A zero-sized area, or one the CanGraph check rejects, skips all positioning and
            // returns the size unchanged.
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


            // Bottom children stack downward from the strip's top, each at its desired height.
            // They span the arrange width minus both side strips.
            if (!this._bottomRect.IsEmpty)
            {
                double nextTop = this._bottomRect.Top;
                foreach (UIElement bottomChild in bottomElements)
                {
                    bottomChild.Arrange(MultiDataEdgePanel.SafeCreateRect(EdgePanelHelperFunctions.RightOrDefault(this._leftRect, 0.0), nextTop, (arrangeSize.Width - EdgePanelHelperFunctions.WidthOrDefault(this._leftRect, 0.0)) - EdgePanelHelperFunctions.WidthOrDefault(this._rightRect, 0.0), bottomChild.DesiredSize.Height));
                    nextTop += bottomChild.DesiredSize.Height;
                }
            }
            if (!this._topRect.IsEmpty)
            {
                // Top children stack upward from the strip's bottom, so the first child sits
                // nearest the plot area.
                double nextBottom = this._topRect.Bottom;
                foreach (UIElement topChild in topElements)
                {
                    nextBottom -= topChild.DesiredSize.Height;
                    topChild.Arrange(MultiDataEdgePanel.SafeCreateRect(EdgePanelHelperFunctions.RightOrDefault(this._leftRect, 0.0), nextBottom, (arrangeSize.Width - EdgePanelHelperFunctions.WidthOrDefault(this._leftRect, 0.0)) - EdgePanelHelperFunctions.WidthOrDefault(this._rightRect, 0.0), topChild.DesiredSize.Height));
                }
            }
            if (!this._rightRect.IsEmpty)
            {
                // Right children are placed left to right from the strip's left edge, each at its
                // desired width.
                double nextLeft = this._rightRect.Left;
                foreach (UIElement rightChild in rightElements)
                {
                    rightChild.Arrange(MultiDataEdgePanel.SafeCreateRect(nextLeft, EdgePanelHelperFunctions.BottomOrDefault(this._topRect, 0.0), rightChild.DesiredSize.Width, (arrangeSize.Height - EdgePanelHelperFunctions.HeightOrDefault(this._bottomRect, 0.0)) - EdgePanelHelperFunctions.HeightOrDefault(this._topRect, 0.0)));
                    nextLeft += rightChild.DesiredSize.Width;
                }
            }
            if (!this._leftRect.IsEmpty)
            {
                // Only IMultiDataAxis children are placed, each at its fraction of the strip
                // height. Example: top 20, height 300, Start 0.5 and End 1 give top 170, height
                // 150, and offsets 150 and 0. The offsets are recomputed from the arrange-time
                // height.
                int count = leftElements.Count;
                for (int i = 0; i < count; ++i)
                {
                    UIElement uiElement = leftElements[i];
                    if (uiElement is IMultiDataAxis)
                    {

                        uiElement.Arrange(MultiDataEdgePanel.SafeCreateRect(EdgePanelHelperFunctions.LeftOrDefault(this._leftRect, 0.0), this._leftRect.Top + this._leftRect.Height * (uiElement as IMultiDataAxis).StartPosScale, uiElement.DesiredSize.Width, this._leftRect.Height * ((uiElement as IMultiDataAxis).EndPosScale - (uiElement as IMultiDataAxis).StartPosScale)));
                        (uiElement as IMultiDataAxis).SetPixelOffset(this._leftRect.Height * (uiElement as IMultiDataAxis).StartPosScale, this._leftRect.Height * (1 - (uiElement as IMultiDataAxis).EndPosScale));
                    }
                }
            }
            // The center rectangle starts at the left strip's right edge and the top strip's
            // bottom. Its size is the arrange size minus the edge strips.
            Rect rect = MultiDataEdgePanel.SafeCreateRect(EdgePanelHelperFunctions.RightOrDefault(this._leftRect, 0.0), EdgePanelHelperFunctions.BottomOrDefault(this._topRect, 0.0), (arrangeSize.Width - EdgePanelHelperFunctions.WidthOrDefault(this._leftRect, 0.0)) - EdgePanelHelperFunctions.WidthOrDefault(this._rightRect, 0.0), (arrangeSize.Height - EdgePanelHelperFunctions.HeightOrDefault(this._topRect, 0.0)) - EdgePanelHelperFunctions.HeightOrDefault(this._bottomRect, 0.0));
            foreach (UIElement centerChild in 
                from child in this.Children.OfType<UIElement>()
            
            where EdgePanel.GetEdge(child) == Edge.Center
            select child)
            {
                centerChild.Arrange(rect);
            }
            return arrangeSize;
        }




        /// <summary>
        /// Negative width or height is clamped to 0, because the Rect constructor throws on
        /// negative sizes and edge subtractions can go below zero.
        /// </summary>
        private static Rect SafeCreateRect(double left, double top, double width, double height)
        {
            return new Rect(left, top, Math.Max(0.0, width), Math.Max(0.0, height));
        }
    }
}
