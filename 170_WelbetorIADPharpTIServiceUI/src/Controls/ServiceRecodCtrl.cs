/*
 * Builds a templated WPF control that turns each item of ItemsSource into a RecordNode: three
 * RecordNodeCtrl elements and one Line, all added straight to the template's SizeLimitCanvas
 * panel. Applying the template and replacing ItemsSource both rebuild the nodes through
 * CreateNodes, which then invalidates layout. MeasureOverride measures every template part and
 * node element and adds their sizes into bands. ArrangeOverride fills those bands from top to
 * bottom, placing record indexes and record infos leftward from the right edge and drawing one
 * line from each index to its info. The private arrange fields pass widths and heights from one
 * arrange step to the next, so the order of those steps matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;

namespace Welbetor.IA.DPharpTI.Service.UI.Controls
{
    // Style properties named here apply either to the node elements created in code
    // (RecordNodeCtrl and Line) or to template parts. Template parts are looked up by name in
    // OnApplyTemplate. Once nodes exist, measure and arrange use every part without null checks,
    // so the template must supply all of them with the listed types.
    [StyleTypedProperty(Property = "RecordIndexStyle",
                    StyleTargetType = typeof(RecordNodeCtrl))]
    [StyleTypedProperty(Property = "RecordInfoStyle",
                StyleTargetType = typeof(RecordNodeCtrl))]
    [StyleTypedProperty(Property = "IntervalTimeStyle",
                StyleTargetType = typeof(RecordNodeCtrl))]
    [StyleTypedProperty(Property = "ConnectLineStyle",
                StyleTargetType = typeof(Line))]
    [StyleTypedProperty(Property = "LeftAxisStyle",
            StyleTargetType = typeof(RecordCommonCtrl))]
    [StyleTypedProperty(Property = "RuntimeStyle",
            StyleTargetType = typeof(RecordCommonCtrl))]
    [StyleTypedProperty(Property = "RuntimeErrorStyle",
            StyleTargetType = typeof(RecordCommonCtrl))]
    [StyleTypedProperty(Property = "ErrorCountsHostStyle",
            StyleTargetType = typeof(RecordCommonCtrl))]
    [StyleTypedProperty(Property = "ErrorCountStyle",
        StyleTargetType = typeof(RecordCommonCtrl))]
    [StyleTypedProperty(Property = "RecordsHostStyle",
            StyleTargetType = typeof(RecordCommonCtrl))]
    [StyleTypedProperty(Property = "IntervalTimesHostStyle",
            StyleTargetType = typeof(RecordCommonCtrl))]
    [StyleTypedProperty(Property = "ConnectLinesHostStyle",
            StyleTargetType = typeof(RecordCommonCtrl))]
    [StyleTypedProperty(Property = "RightAxisStyle",
            StyleTargetType = typeof(RecordCommonCtrl))]
    [StyleTypedProperty(Property = "CurrentErrorStyle",
            StyleTargetType = typeof(RecordCommonCtrl))]
    [TemplatePart(Name = "PART_LeftAxis", Type = typeof(RecordCommonCtrl))]
    [TemplatePart(Name = "PART_Panel", Type = typeof(SizeLimitCanvas))]
    [TemplatePart(Name = "PART_Runtime", Type = typeof(RecordCommonCtrl))]
    [TemplatePart(Name = "PART_RuntimeError", Type = typeof(RecordCommonCtrl))]
    [TemplatePart(Name = "PART_ErrorCounts_Host", Type = typeof(RecordCommonCtrl))]
    [TemplatePart(Name = "PART_ErrorCount", Type = typeof(RecordCommonCtrl))]
    [TemplatePart(Name = "PART_ConnectLines_Host", Type = typeof(RecordCommonCtrl))]
    [TemplatePart(Name = "PART_Records_Host", Type = typeof(RecordCommonCtrl))]
    [TemplatePart(Name = "PART_IntervalTimes_Host", Type = typeof(RecordCommonCtrl))]
    [TemplatePart(Name = "PART_RightAxis", Type = typeof(RecordCommonCtrl))]
    [TemplatePart(Name = "PART_CurrentError", Type = typeof(RecordCommonCtrl))]
    public class ServiceRecodCtrl : Control
    {
        #region Controls

        // These strings must match the x:Name values in the control template; GetTemplateChild
        // finds the parts by these names.
        private const string PART_LeftAxisName = "PART_LeftAxis";
        private const string PART_PanelName = "PART_Panel";
        private const string PART_RuntimeName = "PART_Runtime";
        private const string PART_RuntimeErrorName = "PART_RuntimeError";
        private const string PART_ErrorCounts_HostName = "PART_ErrorCounts_Host";
        private const string PART_ErrorCountName = "PART_ErrorCount";
        private const string PART_ConnectLines_HostName = "PART_ConnectLines_Host";
        private const string PART_Records_HostName = "PART_Records_Host";
        private const string PART_IntervalTimes_HostName = "PART_IntervalTimes_Host";
        private const string PART_RightAxisName = "PART_RightAxis";
        private const string PART_CurrentErrorName = "PART_CurrentError";

        // Template parts. Each stays null until OnApplyTemplate runs, and also stays null if the
        // template lacks the named element.
        private RecordCommonCtrl LeftAxis { get; set; }
        private SizeLimitCanvas Panel { get; set; }
        private RecordCommonCtrl RuntimeTime { get; set; }
        private RecordCommonCtrl RuntimeErrorTime { get; set; }
        private RecordCommonCtrl ErrorCounts_Host { get; set; }
        private RecordCommonCtrl ErrorCount { get; set; }
        private RecordCommonCtrl ConnectLines_Host { get; set; }
        private RecordCommonCtrl Records_Host { get; set; }
        private RecordCommonCtrl IntervalTimes_Host { get; set; }
        private RecordCommonCtrl RightAxis { get; set; }
        private RecordCommonCtrl CurrentError { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The 'as' casts turn a missing part, or a part of another type, into null without an
            // error.
            this.LeftAxis = this.GetTemplateChild(PART_LeftAxisName) as RecordCommonCtrl;
            this.Panel = this.GetTemplateChild(PART_PanelName) as SizeLimitCanvas;
            this.RuntimeTime = this.GetTemplateChild(PART_RuntimeName) as RecordCommonCtrl;
            this.RuntimeErrorTime = this.GetTemplateChild(PART_RuntimeErrorName) as RecordCommonCtrl;
            this.ErrorCounts_Host = this.GetTemplateChild(PART_ErrorCounts_HostName) as RecordCommonCtrl;
            this.ErrorCount = this.GetTemplateChild(PART_ErrorCountName) as RecordCommonCtrl;
            this.ConnectLines_Host = this.GetTemplateChild(PART_ConnectLines_HostName) as RecordCommonCtrl;
            this.Records_Host = this.GetTemplateChild(PART_Records_HostName) as RecordCommonCtrl;
            this.IntervalTimes_Host = this.GetTemplateChild(PART_IntervalTimes_HostName) as RecordCommonCtrl;
            this.RightAxis = this.GetTemplateChild(PART_RightAxisName) as RecordCommonCtrl;
            this.CurrentError = this.GetTemplateChild(PART_CurrentErrorName) as RecordCommonCtrl;

            // Nodes are rebuilt here because ItemsSource may have been set before the template
            // existed, when Panel was still null and CreateNodes could not add anything.
            this.CreateNodes();
        }

        #endregion Controls

        #region Constructors

        static ServiceRecodCtrl()
        {
            // Tells WPF to look up the default style (and so the template) under this control's
            // type instead of the base Control's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ServiceRecodCtrl),
                new FrameworkPropertyMetadata(typeof(ServiceRecodCtrl)));
        }

        public ServiceRecodCtrl()
        {
        }

        #endregion Constructors

        #region ItemsSource

        // Changing the property calls OnItemsSourceChanged. Only assigning a different collection
        // reference fires the callback; changes made inside the same collection are not observed
        // by this code.
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
            typeof(IEnumerable),
            typeof(ServiceRecodCtrl),
            new FrameworkPropertyMetadata(null, OnItemsSourceChanged));

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var server = (ServiceRecodCtrl)d;
            var oldValue = (IEnumerable)e.OldValue;
            var newValue = (IEnumerable)e.NewValue;
            server.OnItemsSourceChanged(oldValue, newValue);
        }

        // Old and new collections are not compared. Any change discards every existing node and
        // builds new ones from the new value.
        protected virtual void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            this.CreateNodes();
        }

        // Rebuilds the node list and the panel's node children so they match ItemsSource, one node
        // per enumerated item. The nodes list and Panel.Children are kept in step, with each node
        // adding exactly four children. Measure and arrange later walk the same list.
        protected void CreateNodes()
        {
            try
            {
                // With no panel yet, nothing changes, including the nodes list. OnApplyTemplate
                // calls this method again once Panel exists.
                if (this.Panel != null)
                {
                    if (this.nodes != null && this.nodes.Count > 0)
                    {
                        // Only the four elements each node added are removed. Template parts
                        // living in the same panel stay where they are.
                        foreach (RecordNode node in this.nodes)
                        {
                            this.Panel.Children.Remove(node.RecordIndex);
                            this.Panel.Children.Remove(node.RecordInfo);
                            this.Panel.Children.Remove(node.IntervalTime);
                            this.Panel.Children.Remove(node.ConnectLine);
                        }
                    }
                    this.nodes.Clear();

                    IEnumerable items = this.ItemsSource;
                    if (items != null)
                    {
                        // The source is enumerated once. Node order follows item order, and
                        // ArrangeRecordIndexs and ArrangeRecordInfos place the first item
                        // rightmost.
                        foreach (object item in items)
                        {
                            RecordNode node = this.CreateNode(item);
                            if (node != null)
                            {
                                this.nodes.Add(node);
                                this.Panel.Children.Add(node.RecordIndex);
                                this.Panel.Children.Add(node.RecordInfo);
                                this.Panel.Children.Add(node.IntervalTime);
                                this.Panel.Children.Add(node.ConnectLine);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Runs whether the loop finished or threw, so a layout pass always follows a
                // rebuild attempt.
                this.InvalidateMeasure();
                this.InvalidateArrange();
            }
        }

        // Each of the four elements gets the item as DataContext and the style held by the
        // matching property at this moment. Setting a style property later does not restyle
        // existing nodes until the next rebuild.
        private RecordNode CreateNode(object item)
        {
            return new RecordNode()
            {
                Data = item,
                RecordIndex = new RecordNodeCtrl() { Style = this.RecordIndexStyle, DataContext = item },
                RecordInfo = new RecordNodeCtrl() { Style = this.RecordInfoStyle, DataContext = item },
                IntervalTime = new RecordNodeCtrl() { Style = this.IntervalTimeStyle, DataContext = item },
                ConnectLine = new Line() { Style = this.ConnectLineStyle, DataContext = item }
            };
        }

        public IEnumerable ItemsSource
        {
            get { return this.GetValue(ItemsSourceProperty) as IEnumerable; }
            set
            {
                // Assigning null clears the local value instead of storing null, so the default
                // (null) or a value from a style or binding can apply again.
                if (value == null)
                {
                    this.ClearValue(ItemsSourceProperty);
                }
                else
                {
                    this.SetValue(ItemsSourceProperty, value);
                }
            }
        }

        #endregion ItemsSource

        #region Styles

        // The field is NodeOneStyleProperty but the registered name is "RecordIndexStyle", which
        // is the name XAML and the StyleTypedProperty attribute use. CreateNode reads it for every
        // record index element.
        public static readonly DependencyProperty NodeOneStyleProperty = DependencyProperty.Register("RecordIndexStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style RecordIndexStyle
        {
            get { return this.GetValue(NodeOneStyleProperty) as Style; }
            set { this.SetValue(NodeOneStyleProperty, value); }
        }

        // Registered as "RecordInfoStyle" under the field name NodeTwoStyleProperty. CreateNode
        // reads it for every record info element.
        public static readonly DependencyProperty NodeTwoStyleProperty = DependencyProperty.Register("RecordInfoStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style RecordInfoStyle
        {
            get { return this.GetValue(NodeTwoStyleProperty) as Style; }
            set { this.SetValue(NodeTwoStyleProperty, value); }
        }

        // Style given to each interval time element by CreateNode.
        public static readonly DependencyProperty IntervalTimeStyleProperty = DependencyProperty.Register("IntervalTimeStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style IntervalTimeStyle
        {
            get { return this.GetValue(IntervalTimeStyleProperty) as Style; }
            set { this.SetValue(IntervalTimeStyleProperty, value); }
        }

        // Style given to each connecting Line by CreateNode. ArrangeConnectLineChildren overwrites
        // the line's X1, Y1, X2 and Y2 on every arrange pass.
        public static readonly DependencyProperty ConnectLineStyleProperty = DependencyProperty.Register("ConnectLineStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style ConnectLineStyle
        {
            get { return this.GetValue(ConnectLineStyleProperty) as Style; }
            set { this.SetValue(ConnectLineStyleProperty, value); }
        }

        public static readonly DependencyProperty LeftAxisStyleProperty = DependencyProperty.Register("LeftAxisStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style LeftAxisStyle
        {
            get { return this.GetValue(LeftAxisStyleProperty) as Style; }
            set { this.SetValue(LeftAxisStyleProperty, value); }
        }

        public static readonly DependencyProperty RuntimeStyleProperty = DependencyProperty.Register("RuntimeStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style RuntimeStyle
        {
            get { return this.GetValue(RuntimeStyleProperty) as Style; }
            set { this.SetValue(RuntimeStyleProperty, value); }
        }

        public static readonly DependencyProperty RuntimeErrorStyleProperty = DependencyProperty.Register("RuntimeErrorStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style RuntimeErrorStyle
        {
            get { return this.GetValue(RuntimeErrorStyleProperty) as Style; }
            set { this.SetValue(RuntimeErrorStyleProperty, value); }
        }

        public static readonly DependencyProperty ErrorCountsHostStyleProperty = DependencyProperty.Register("ErrorCountsHostStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style ErrorCountsHostStyle
        {
            get { return this.GetValue(ErrorCountsHostStyleProperty) as Style; }
            set { this.SetValue(ErrorCountsHostStyleProperty, value); }
        }

        public static readonly DependencyProperty ErrorCountStyleProperty = DependencyProperty.Register("ErrorCountStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style ErrorCountStyle
        {
            get { return this.GetValue(ErrorCountStyleProperty) as Style; }
            set { this.SetValue(ErrorCountStyleProperty, value); }
        }

        public static readonly DependencyProperty RecordsHostStyleProperty = DependencyProperty.Register("RecordsHostStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style RecordsHostStyle
        {
            get { return this.GetValue(RecordsHostStyleProperty) as Style; }
            set { this.SetValue(RecordsHostStyleProperty, value); }
        }

        public static readonly DependencyProperty IntervalTimesHostStyleProperty = DependencyProperty.Register("IntervalTimesHostStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style IntervalTimesHostStyle
        {
            get { return this.GetValue(IntervalTimesHostStyleProperty) as Style; }
            set { this.SetValue(IntervalTimesHostStyleProperty, value); }
        }

        public static readonly DependencyProperty ConnectLinesHostStyleProperty = DependencyProperty.Register("ConnectLinesHostStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style ConnectLinesHostStyle
        {
            get { return this.GetValue(ConnectLinesHostStyleProperty) as Style; }
            set { this.SetValue(ConnectLinesHostStyleProperty, value); }
        }

        public static readonly DependencyProperty RightAxisStyleProperty = DependencyProperty.Register("RightAxisStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style RightAxisStyle
        {
            get { return this.GetValue(RightAxisStyleProperty) as Style; }
            set { this.SetValue(RightAxisStyleProperty, value); }
        }

        public static readonly DependencyProperty CurrentErrorStyleProperty = DependencyProperty.Register("CurrentErrorStyle",
            typeof(Style), typeof(ServiceRecodCtrl), null);

        public Style CurrentErrorStyle
        {
            get { return this.GetValue(CurrentErrorStyleProperty) as Style; }
            set { this.SetValue(CurrentErrorStyleProperty, value); }
        }

        #endregion Styles

        #region Layout properties

        // Space kept free to the left of the record index row before that row is stretched;
        // ArrangeRecordIndexs reads it. The metadata has no layout flags, so a change takes effect
        // on the next arrange pass.
        public static readonly DependencyProperty TopLeftMinSpaceProperty = DependencyProperty.Register("TopLeftMinSpace",
            typeof(double), typeof(ServiceRecodCtrl), new PropertyMetadata(0d, OnTopLeftMinSpaceChanged));

        private static void OnTopLeftMinSpaceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public double TopLeftMinSpace
        {
            get { return (double)this.GetValue(TopLeftMinSpaceProperty); }
            set { this.SetValue(TopLeftMinSpaceProperty, value); }
        }

        // Space kept free to the left of the bottom row (record infos, interval times and
        // CurrentError) before it is stretched; ArrangeRecordInfos reads it.
        public static readonly DependencyProperty BottomLeftMinSpaceProperty = DependencyProperty.Register("BottomLeftMinSpace",
            typeof(double), typeof(ServiceRecodCtrl), new PropertyMetadata(0d, OnBottomLeftMinSpaceChanged));

        private static void OnBottomLeftMinSpaceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public double BottomLeftMinSpace
        {
            get { return (double)this.GetValue(BottomLeftMinSpaceProperty); }
            set { this.SetValue(BottomLeftMinSpaceProperty, value); }
        }

        // Attached preferred width for a record index element. ArrangeRecordIndexs scales it, but
        // the element's desired width wins when it is larger.
        public static readonly DependencyProperty TopPanelItemWidthProperty = DependencyProperty.RegisterAttached("TopPanelItemWidth",
            typeof(double), typeof(ServiceRecodCtrl), new PropertyMetadata(0d, OnTopPanelItemWidthChanged));

        private static void OnTopPanelItemWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static double GetTopPanelItemWidth(DependencyObject dp)
        {
            return (double)dp.GetValue(TopPanelItemWidthProperty);
        }

        public static void SetTopPanelItemWidth(DependencyObject dp, double value)
        {
            dp.SetValue(TopPanelItemWidthProperty, value);
        }

        // Attached preferred width read from record info elements, interval time elements and
        // CurrentError. For each node the larger of the info and interval values is scaled in
        // ArrangeRecordInfos.
        public static readonly DependencyProperty BottomPanelItemWidthProperty = DependencyProperty.RegisterAttached("BottomPanelItemWidth",
            typeof(double), typeof(ServiceRecodCtrl), new PropertyMetadata(0d, OnBottomPanelItemWidthChanged));

        private static void OnBottomPanelItemWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static double GetBottomPanelItemWidth(DependencyObject dp)
        {
            return (double)dp.GetValue(BottomPanelItemWidthProperty);
        }

        public static void SetBottomPanelItemWidth(DependencyObject dp, double value)
        {
            dp.SetValue(BottomPanelItemWidthProperty, value);
        }

        // When true, the connection line band uses ConnectLines_Host's desired height; when false,
        // that band takes whatever height the other bands leave.
        public static readonly DependencyProperty IsConnectionHostAutoProperty = DependencyProperty.Register("IsConnectionHostAuto",
            typeof(bool), typeof(ServiceRecodCtrl), new PropertyMetadata(false, OnIsConnectionHostAutoChanged));

        private static void OnIsConnectionHostAutoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public bool IsConnectionHostAuto
        {
            get { return (bool)this.GetValue(IsConnectionHostAutoProperty); }
            set { this.SetValue(IsConnectionHostAutoProperty, value); }
        }

        // When false, ArrangeOverride recomputes the record info band as the leftover height. This
        // only changes anything when IsConnectionHostAuto is true.
        public static readonly DependencyProperty IsRecordInfosAutoProperty = DependencyProperty.Register("IsRecordInfosAuto",
            typeof(bool), typeof(ServiceRecodCtrl), new PropertyMetadata(false, OnIsRecordInfosAutoChanged));

        private static void OnIsRecordInfosAutoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public bool IsRecordInfosAuto
        {
            get { return (bool)this.GetValue(IsRecordInfosAutoProperty); }
            set { this.SetValue(IsRecordInfosAutoProperty, value); }
        }

        #endregion Layout properties

        #region Arrange

        // Per-pass layout results shared between ArrangeOverride and its helper methods; each pass
        // recomputes them.
        private double leftAxisFinalWidth;
        private double rightAxisFinalWidth;
        private double middlePartFinalWidth;
        private double infoFinalHeight;
        private double intervalFinalHeight;
        private double runtimeFinalHeight;
        private double runtimeErrorFinalHeight;
        private double recordIndexFinalHeight;
        private double errorCountFinalHeight;
        private double connectLineFinalHeight;
        // Sum of the widths actually given to record indexes, used to shift ErrorCount left when
        // the indexes would cover it.
        private double totalRecordindexsWidth;
        // Width of the rightmost (first placed) record index; null until one is placed, and read
        // as 0 while null.
        private double? firstRecordIndexWidth;

        // Places every part and node element by setting Canvas.Left/Top and the SizeLimitCanvas
        // layout width and height, then arranges the panel. The right-hand column width comes from
        // ArrangeRecordInfos and the record index measurements come from ArrangeRecordIndexs, so
        // the helper calls must keep their order.
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Reset so values from an earlier pass do not leak into the Math.Max accumulations
            // done by the helper methods.
            this.leftAxisFinalWidth = 0d;
            this.rightAxisFinalWidth = 0d;
            this.middlePartFinalWidth = 0d;
            this.infoFinalHeight = 0d;
            this.intervalFinalHeight = 0d;
            this.runtimeFinalHeight = 0d;
            this.runtimeErrorFinalHeight = 0d;
            this.recordIndexFinalHeight = 0d;
            this.errorCountFinalHeight = 0d;
            this.connectLineFinalHeight = 0d;

            Size arrangeSize = finalSize;
            // With no nodes, no part is repositioned and only the panel is arranged. This also
            // avoids using template parts that may be null.
            if (this.nodes != null && this.nodes.Count > 0)
            {
                this.leftAxisFinalWidth = this.LeftAxis.DesiredSize.Width;
                Canvas.SetLeft(this.LeftAxis, 0d);
                Canvas.SetTop(this.LeftAxis, 0d);
                SizeLimitCanvas.SetLayoutWidth(this.LeftAxis, this.leftAxisFinalWidth);
                SizeLimitCanvas.SetLayoutHeight(this.LeftAxis, arrangeSize.Height);

                // Must run before the middle width is computed, because it sets
                // rightAxisFinalWidth from CurrentError, and it fills infoFinalHeight and
                // intervalFinalHeight.
                this.ArrangeRecordInfos(this.nodes, arrangeSize);

                // Middle width is what remains between the two axes, clamped at 0. Example: width
                // 600, left 50, right 80 gives 470.
                this.middlePartFinalWidth = arrangeSize.Width - this.leftAxisFinalWidth - this.rightAxisFinalWidth;
                this.middlePartFinalWidth = this.middlePartFinalWidth > 0d ? this.middlePartFinalWidth : 0d;

                Canvas.SetLeft(this.RightAxis, this.leftAxisFinalWidth + this.middlePartFinalWidth);
                Canvas.SetTop(this.RightAxis, 0d);
                SizeLimitCanvas.SetLayoutWidth(this.RightAxis, this.rightAxisFinalWidth);
                SizeLimitCanvas.SetLayoutHeight(this.RightAxis, arrangeSize.Height);

                this.runtimeFinalHeight = this.RuntimeTime.DesiredSize.Height;
                double top = 0d;
                // A narrow RuntimeTime is left-aligned to the middle area; a wide one is
                // right-aligned to it and may extend over the left axis. Example: left 50, middle
                // 300, desired 350 gives Left = 50 - 350 + 300 = 0.
                Canvas.SetLeft(this.RuntimeTime, this.RuntimeTime.DesiredSize.Width < this.middlePartFinalWidth
                    ? this.leftAxisFinalWidth
                    : this.leftAxisFinalWidth - this.RuntimeTime.DesiredSize.Width + this.middlePartFinalWidth);
                Canvas.SetTop(this.RuntimeTime, top);
                SizeLimitCanvas.SetLayoutWidth(this.RuntimeTime, this.middlePartFinalWidth);
                SizeLimitCanvas.SetLayoutHeight(this.RuntimeTime, this.runtimeFinalHeight);
                top += this.runtimeFinalHeight;

                // Set before ArrangeRecordIndexs runs, because that method uses this height to
                // compute the top of the index row.
                this.runtimeErrorFinalHeight = this.RuntimeErrorTime.DesiredSize.Height;
                Rect runtimeErrorRect = new Rect(this.leftAxisFinalWidth, top, this.middlePartFinalWidth, this.runtimeErrorFinalHeight);

                this.ArrangeRecordIndexs(this.nodes, arrangeSize);

                double firstIndexWidth = this.firstRecordIndexWidth.HasValue ? this.firstRecordIndexWidth.Value : 0d;
                // In both branches the right edge lands at left + middle - firstIndexWidth, which
                // is where the rightmost record index begins. Example: left 50, middle 300, first
                // index 80. Desired 200 fits (280 <= 300), giving X = 50 and width 220. Desired
                // 260 does not, giving X = 50 - 40 = 10 and width 260.
                if (this.RuntimeErrorTime.DesiredSize.Width + firstIndexWidth <= this.middlePartFinalWidth)
                {
                    runtimeErrorRect.X = this.leftAxisFinalWidth;
                    runtimeErrorRect.Y = top;
                    runtimeErrorRect.Width = this.middlePartFinalWidth - firstIndexWidth > 0d ? this.middlePartFinalWidth - firstIndexWidth : 0d;
                    runtimeErrorRect.Height = this.runtimeErrorFinalHeight;
                }
                else
                {
                    runtimeErrorRect.X = this.leftAxisFinalWidth - (this.RuntimeErrorTime.DesiredSize.Width + firstIndexWidth - this.middlePartFinalWidth);
                    runtimeErrorRect.Y = top;
                    runtimeErrorRect.Width = this.RuntimeErrorTime.DesiredSize.Width;
                    runtimeErrorRect.Height = this.runtimeErrorFinalHeight;
                }
                top += this.runtimeErrorFinalHeight;

                Canvas.SetLeft(this.RuntimeErrorTime, runtimeErrorRect.X);
                Canvas.SetTop(this.RuntimeErrorTime, runtimeErrorRect.Y);
                SizeLimitCanvas.SetLayoutWidth(this.RuntimeErrorTime, runtimeErrorRect.Width);
                SizeLimitCanvas.SetLayoutHeight(this.RuntimeErrorTime, runtimeErrorRect.Height);

                // errorCountFinalHeight was computed by ArrangeRecordIndexs as the tallest of the
                // record indexes, ErrorCount and this host.
                Canvas.SetLeft(this.ErrorCounts_Host, this.leftAxisFinalWidth);
                Canvas.SetTop(this.ErrorCounts_Host, top);
                SizeLimitCanvas.SetLayoutWidth(this.ErrorCounts_Host, this.middlePartFinalWidth);
                SizeLimitCanvas.SetLayoutHeight(this.ErrorCounts_Host, this.errorCountFinalHeight);

                // ErrorCount sits at the left of the band, and the indexes fill it from the right.
                // If both do not fit, ErrorCount moves left by the overflow. Example: middle 300,
                // indexes 280, ErrorCount 40 gives an overflow of 20, so Left = leftAxis - 20.
                double errorCountLeft = this.leftAxisFinalWidth;
                if (this.totalRecordindexsWidth + this.ErrorCount.DesiredSize.Width > this.middlePartFinalWidth)
                {
                    errorCountLeft -= this.totalRecordindexsWidth + this.ErrorCount.DesiredSize.Width - this.middlePartFinalWidth;
                }
                Canvas.SetLeft(this.ErrorCount, errorCountLeft);
                // Bottom-aligned within the band, like the record indexes, whose top is also band
                // bottom minus their height.
                Canvas.SetTop(this.ErrorCount, top + this.errorCountFinalHeight - this.ErrorCount.DesiredSize.Height);
                SizeLimitCanvas.SetLayoutWidth(this.ErrorCount, this.ErrorCount.DesiredSize.Width);
                SizeLimitCanvas.SetLayoutHeight(this.ErrorCount, this.ErrorCount.DesiredSize.Height);
                top += this.errorCountFinalHeight;

                if (this.IsConnectionHostAuto)
                {
                    this.connectLineFinalHeight = this.ConnectLines_Host.DesiredSize.Height;
                }
                else
                {
                    // Leftover height after the other bands. It can become negative when the fixed
                    // bands already exceed the final height.
                    this.connectLineFinalHeight = arrangeSize.Height - this.runtimeFinalHeight - this.runtimeErrorFinalHeight
                        - this.errorCountFinalHeight - this.infoFinalHeight - this.intervalFinalHeight;
                }

                if (!this.IsRecordInfosAuto)
                {
                    // When IsConnectionHostAuto is false, this works out to the same value as
                    // before, since connectLineFinalHeight was itself derived from
                    // infoFinalHeight.
                    this.infoFinalHeight = arrangeSize.Height - this.runtimeFinalHeight - this.runtimeErrorFinalHeight
                        - this.errorCountFinalHeight - this.connectLineFinalHeight - this.intervalFinalHeight;
                }

                // Moves CurrentError, the infos and the intervals from the bottom-anchored
                // positions set by ArrangeRecordInfos to just below the connection band. This must
                // run before the lines are computed, because line end points read the info tops.
                this.ReAssaignArrangeRecordInfos(this.nodes, top + this.connectLineFinalHeight, this.infoFinalHeight, this.intervalFinalHeight);
                // Uses the index positions from ArrangeRecordIndexs and the info positions just
                // reassigned.
                this.ArrangeConnectLineChildren(this.nodes, arrangeSize);

                Canvas.SetLeft(this.ConnectLines_Host, this.leftAxisFinalWidth);
                Canvas.SetTop(this.ConnectLines_Host, top);
                SizeLimitCanvas.SetLayoutWidth(this.ConnectLines_Host, this.middlePartFinalWidth);
                SizeLimitCanvas.SetLayoutHeight(this.ConnectLines_Host, this.connectLineFinalHeight);
                top += this.connectLineFinalHeight;

                Canvas.SetLeft(this.Records_Host, this.leftAxisFinalWidth);
                Canvas.SetTop(this.Records_Host, top);
                SizeLimitCanvas.SetLayoutWidth(this.Records_Host, this.middlePartFinalWidth);
                SizeLimitCanvas.SetLayoutHeight(this.Records_Host, this.infoFinalHeight);
                top += this.infoFinalHeight;

                Canvas.SetLeft(this.IntervalTimes_Host, this.leftAxisFinalWidth);
                Canvas.SetTop(this.IntervalTimes_Host, top);
                SizeLimitCanvas.SetLayoutWidth(this.IntervalTimes_Host, this.middlePartFinalWidth);
                SizeLimitCanvas.SetLayoutHeight(this.IntervalTimes_Host, this.intervalFinalHeight);
                top += this.intervalFinalHeight;

                // Both axes end up exactly as tall as the stacked bands, not the full final
                // height.
                SizeLimitCanvas.SetLayoutHeight(this.LeftAxis, top);
                SizeLimitCanvas.SetLayoutHeight(this.RightAxis, top);
            }

            // The panel always receives the full final size, including when there are no nodes, so
            // Panel must exist by the time layout runs.
            this.Panel.Arrange(new Rect(new Point(0d, 0d), finalSize));
            return arrangeSize;
        }

        // Fits each line into the box between the bottom-left corner of its record index and the
        // top-left corner of its record info. Nodes missing an element or a position are skipped.
        private void ArrangeConnectLineChildren(List<RecordNode> nodes, Size arrangeSize)
        {
            for (int index = 0, count = nodes.Count; index < count; index++)
            {
                Line line = nodes[index].ConnectLine;
                if (line == null)
                {
                    continue;
                }

                RecordNodeCtrl recordIndex = nodes[index].RecordIndex;
                if (recordIndex == null)
                {
                    continue;
                }

                RecordNodeCtrl recordInfo = nodes[index].RecordInfo;
                // Canvas.Left and Canvas.Top read as NaN until set, so a node that was never
                // placed gets no line geometry.
                if (recordInfo == null
                    || double.IsNaN(Canvas.GetLeft(recordIndex))
                    || double.IsNaN(Canvas.GetTop(recordIndex))
                    || double.IsNaN(Canvas.GetLeft(recordInfo))
                    || double.IsNaN(Canvas.GetTop(recordInfo)))
                {
                    continue;
                }

                // The start point is the bottom of the index, using the layout height that
                // ArrangeRecordIndexs set; the end point is the top of the info.
                double startX = Canvas.GetLeft(recordIndex);
                double startY = Canvas.GetTop(recordIndex) + SizeLimitCanvas.GetLayoutHeight(recordIndex);
                double endX = Canvas.GetLeft(recordInfo);
                double endY = Canvas.GetTop(recordInfo);

                Canvas.SetLeft(line, Math.Min(startX, endX));
                Canvas.SetTop(line, Math.Min(startY, endY));
                SizeLimitCanvas.SetLayoutWidth(line, Math.Abs(startX - endX));
                SizeLimitCanvas.SetLayoutHeight(line, Math.Abs(startY - endY));

                // Endpoints are relative to the bounding box. Example: start (300, 60), end (250,
                // 100) gives a box at (250, 60) of 50 by 40, with X1 = 50, Y1 = 0, X2 = 0, Y2 =
                // 40, so the line runs from the top-right corner to the bottom-left.
                line.X1 = startX > endX ? Math.Abs(startX - endX) : 0d;
                line.Y1 = startY > endY ? Math.Abs(startY - endY) : 0d;
                line.X2 = startX < endX ? Math.Abs(startX - endX) : 0d;
                line.Y2 = startY < endY ? Math.Abs(startY - endY) : 0d;
                // Measured again after the geometry changes, so its desired size matches the new
                // end points.
                line.Measure(arrangeSize);
            }
        }

        // Lays out the record index row from the right edge of the middle area leftward,
        // stretching preferred widths to fill the space. It also sets recordIndexFinalHeight,
        // errorCountFinalHeight, firstRecordIndexWidth and totalRecordindexsWidth for
        // ArrangeOverride.
        private void ArrangeRecordIndexs(List<RecordNode> nodes, Size arrangeSize)
        {
            this.firstRecordIndexWidth = null;
            this.totalRecordindexsWidth = 0d;

            double totalWidth = 0d;
            double itemWidth = 0d;
            double desiredWidth = 0d;

            // The first pass sums the unscaled widths (each the larger of desired and preferred)
            // and finds the tallest index.
            for (int index = 0, count = nodes.Count; index < count; index++)
            {
                RecordNodeCtrl recordIndex = nodes[index].RecordIndex;
                if (recordIndex != null)
                {
                    desiredWidth = recordIndex.DesiredSize.Width;
                    itemWidth = GetTopPanelItemWidth(recordIndex);
                    if (desiredWidth >= itemWidth)
                    {
                        itemWidth = desiredWidth;
                    }
                    this.recordIndexFinalHeight = Math.Max(this.recordIndexFinalHeight, recordIndex.DesiredSize.Height);
                    totalWidth += itemWidth;
                }
            }

            // The error count band must hold the tallest of the indexes, ErrorCount and its host,
            // because all of them share that band.
            this.errorCountFinalHeight = Math.Max(this.recordIndexFinalHeight, this.ErrorCount.DesiredSize.Height);
            this.errorCountFinalHeight = Math.Max(this.errorCountFinalHeight, this.ErrorCounts_Host.DesiredSize.Height);

            // Widths stretch only when the middle area exceeds the total plus TopLeftMinSpace.
            // Example: middle 500, total 200, min space 100 gives scale (500 - 100) / 200 = 2, so
            // a preferred width of 60 becomes 120 unless the desired width is larger. Otherwise
            // the scale stays 1.
            double scale = 1d;
            if (totalWidth != 0d)
            {
                double middleWidth = arrangeSize.Width - this.leftAxisFinalWidth - this.rightAxisFinalWidth;
                if (middleWidth > 0d)
                {
                    if (middleWidth > totalWidth + this.TopLeftMinSpace)
                    {
                        scale = (middleWidth - this.TopLeftMinSpace) / totalWidth;
                    }
                }
                else
                {
                    // With no middle space the preferred widths collapse to 0, so each index falls
                    // back to its desired width.
                    scale = 0d;
                }
            }

            Rect rect = new Rect(arrangeSize);
            rect.X = arrangeSize.Width - this.rightAxisFinalWidth;
            // Bottom-aligns the index row inside the error count band that follows the two runtime
            // bands.
            double top = this.runtimeFinalHeight + this.runtimeErrorFinalHeight + this.errorCountFinalHeight - this.recordIndexFinalHeight;

            for (int index = 0, count = nodes.Count; index < count; index++)
            {
                RecordNodeCtrl recordIndex = nodes[index].RecordIndex;
                if (recordIndex != null)
                {
                    desiredWidth = recordIndex.DesiredSize.Width;
                    itemWidth = scale * GetTopPanelItemWidth(recordIndex);
                    if (desiredWidth >= itemWidth)
                    {
                        itemWidth = desiredWidth;
                    }

                    // The first non-null index is the rightmost one; ArrangeOverride uses its
                    // width to keep RuntimeErrorTime clear of it.
                    if (!this.firstRecordIndexWidth.HasValue)
                    {
                        this.firstRecordIndexWidth = itemWidth;
                    }

                    // Each index sits directly left of the previous one, starting at the left edge
                    // of the right axis.
                    rect.X -= itemWidth;
                    rect.Y = top;
                    rect.Width = itemWidth;
                    rect.Height = this.recordIndexFinalHeight;

                    Canvas.SetLeft(recordIndex, rect.X);
                    Canvas.SetTop(recordIndex, rect.Y);
                    SizeLimitCanvas.SetLayoutWidth(recordIndex, rect.Width);
                    SizeLimitCanvas.SetLayoutHeight(recordIndex, rect.Height);

                    this.totalRecordindexsWidth += itemWidth;
                }
            }
        }

        // Lays out the bottom row: CurrentError at the far right, then each node's info and
        // interval sharing one column, moving leftward. It sets rightAxisFinalWidth to
        // CurrentError's width and fills infoFinalHeight and intervalFinalHeight.
        private void ArrangeRecordInfos(List<RecordNode> nodes, Size arrangeSize)
        {
            double totalWidth = 0d;
            double itemWidth = 0d;
            double desiredWidth = 0d;

            for (int index = 0, count = nodes.Count; index < count; index++)
            {
                RecordNodeCtrl recordInfo = nodes[index].RecordInfo;
                if (recordInfo == null)
                {
                    continue;
                }

                RecordNodeCtrl intervalTime = nodes[index].IntervalTime;
                if (intervalTime == null)
                {
                    continue;
                }

                // Info and interval share one column, so the column takes the larger of their
                // desired widths and the larger of their preferred widths.
                desiredWidth = Math.Max(recordInfo.DesiredSize.Width, intervalTime.DesiredSize.Width);
                itemWidth = Math.Max(GetBottomPanelItemWidth(recordInfo), GetBottomPanelItemWidth(intervalTime));
                if (desiredWidth >= itemWidth)
                {
                    itemWidth = desiredWidth;
                }
                this.infoFinalHeight = Math.Max(this.infoFinalHeight, recordInfo.DesiredSize.Height);
                this.intervalFinalHeight = Math.Max(this.intervalFinalHeight, intervalTime.DesiredSize.Height);
                totalWidth += itemWidth;
            }

            // The info band grows so that info plus interval is at least as tall as CurrentError.
            // Example: info 20, interval 10, CurrentError 40 gives info 30.
            if (this.infoFinalHeight + this.intervalFinalHeight < this.CurrentError.DesiredSize.Height)
            {
                this.infoFinalHeight = this.CurrentError.DesiredSize.Height - this.intervalFinalHeight;
            }

            // CurrentError counts toward the row total with the larger of its desired and
            // preferred widths.
            double currentErrorItemWidth = GetBottomPanelItemWidth(this.CurrentError);
            if (this.CurrentError.DesiredSize.Width > currentErrorItemWidth)
            {
                totalWidth += this.CurrentError.DesiredSize.Width;
            }
            else
            {
                totalWidth += currentErrorItemWidth;
            }

            double leftWidth = this.LeftAxis.DesiredSize.Width;
            double scale = 1d;
            // Unlike the top row, the available width here includes the right column, since
            // CurrentError is part of the total; this row's scale never drops below 1.
            if (totalWidth != 0d
                && arrangeSize.Width - leftWidth > 0d
                && arrangeSize.Width - leftWidth > totalWidth + this.BottomLeftMinSpace)
            {
                scale = (arrangeSize.Width - leftWidth - this.BottomLeftMinSpace) / totalWidth;
            }

            Rect rect = new Rect(arrangeSize);
            rect.X = arrangeSize.Width;

            desiredWidth = this.CurrentError.DesiredSize.Width;
            itemWidth = scale * GetBottomPanelItemWidth(this.CurrentError);
            if (desiredWidth >= itemWidth)
            {
                itemWidth = desiredWidth;
            }
            // The right axis width is whatever CurrentError receives, so the top row and the right
            // axis line up with it.
            this.rightAxisFinalWidth = itemWidth;

            rect.X -= itemWidth;
            rect.Width = itemWidth;
            rect.Height = this.infoFinalHeight;
            // Infos are anchored to the bottom of the final size for now;
            // ReAssaignArrangeRecordInfos moves them later.
            rect.Y = arrangeSize.Height - this.infoFinalHeight - this.intervalFinalHeight;
            Canvas.SetLeft(this.CurrentError, rect.X);
            Canvas.SetTop(this.CurrentError, rect.Y);
            SizeLimitCanvas.SetLayoutWidth(this.CurrentError, rect.Width);
            SizeLimitCanvas.SetLayoutHeight(this.CurrentError, rect.Height);

            for (int index = 0, count = nodes.Count; index < count; index++)
            {
                RecordNodeCtrl recordInfo = nodes[index].RecordInfo;
                if (recordInfo == null)
                {
                    continue;
                }

                RecordNodeCtrl intervalTime = nodes[index].IntervalTime;
                if (intervalTime == null)
                {
                    continue;
                }

                desiredWidth = Math.Max(recordInfo.DesiredSize.Width, intervalTime.DesiredSize.Width);
                itemWidth = scale * Math.Max(GetBottomPanelItemWidth(recordInfo), GetBottomPanelItemWidth(intervalTime));
                if (desiredWidth >= itemWidth)
                {
                    itemWidth = desiredWidth;
                }

                // rect.X decreases by each column width, so the nodes run leftward from
                // CurrentError's left edge.
                rect.X -= itemWidth;
                rect.Width = itemWidth;
                rect.Height = this.infoFinalHeight;
                rect.Y = arrangeSize.Height - this.infoFinalHeight - this.intervalFinalHeight;
                Canvas.SetLeft(recordInfo, rect.X);
                Canvas.SetTop(recordInfo, rect.Y);
                SizeLimitCanvas.SetLayoutWidth(recordInfo, rect.Width);
                SizeLimitCanvas.SetLayoutHeight(recordInfo, rect.Height);

                // The interval sits directly below its info, at the same X and width.
                rect.Height = this.intervalFinalHeight;
                rect.Y = arrangeSize.Height - this.intervalFinalHeight;
                Canvas.SetLeft(intervalTime, rect.X);
                Canvas.SetTop(intervalTime, rect.Y);
                SizeLimitCanvas.SetLayoutWidth(intervalTime, rect.Width);
                SizeLimitCanvas.SetLayoutHeight(intervalTime, rect.Height);
            }
        }

        // Moves CurrentError and every info to top y with height yInfoHeight, and every interval
        // to y + yInfoHeight; horizontal positions are kept.
        private void ReAssaignArrangeRecordInfos(List<RecordNode> nodes, double y, double yInfoHeight, double yIntervalHeight)
        {
            Canvas.SetTop(this.CurrentError, y);
            SizeLimitCanvas.SetLayoutHeight(this.CurrentError, yInfoHeight);

            for (int index = 0, count = nodes.Count; index < count; index++)
            {
                RecordNodeCtrl recordInfo = nodes[index].RecordInfo;
                if (recordInfo == null)
                {
                    continue;
                }

                RecordNodeCtrl intervalTime = nodes[index].IntervalTime;
                if (intervalTime == null)
                {
                    continue;
                }

                Canvas.SetTop(recordInfo, y);
                SizeLimitCanvas.SetLayoutHeight(recordInfo, yInfoHeight);
                Canvas.SetTop(intervalTime, y + yInfoHeight);
                SizeLimitCanvas.SetLayoutHeight(intervalTime, yIntervalHeight);
            }
        }

        #endregion Arrange

        #region Measure

        // Measures the panel, every template part and every node element, then builds the desired
        // size. Width is the widest middle band plus the left axis plus the wider of the right
        // axis and CurrentError. Height is the sum of the bands.
        protected override Size MeasureOverride(Size availableSize)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // The panel is measured first; the parts and node elements are measured one by one
            // after it.
            this.Panel.Measure(availableSize);

            Size desiredSize = new Size();
            if (this.nodes != null && this.nodes.Count > 0)
            {
                this.LeftAxis.Measure(availableSize);
                this.RightAxis.Measure(availableSize);
                this.RuntimeTime.Measure(availableSize);
                this.RuntimeErrorTime.Measure(availableSize);
                Size recordIndexsSize = this.MeasureRecordIndexs(this.nodes, availableSize);
                this.ErrorCount.Measure(availableSize);
                this.ErrorCounts_Host.Measure(availableSize);
                Size connectLinesSize = this.MeasureConnectLineChildren(this.nodes, availableSize);
                this.ConnectLines_Host.Measure(availableSize);
                Size recordInfosSize = this.MeasureRecordInfos(this.nodes, availableSize);
                this.Records_Host.Measure(availableSize);
                Size intervalTimesSize = this.MeasureIntervaltimes(this.nodes, availableSize);
                this.IntervalTimes_Host.Measure(availableSize);
                this.CurrentError.Measure(availableSize);

                // Middle bands are stacked vertically, so the width is their maximum, not their
                // sum.
                desiredSize.Width = Math.Max(this.RuntimeTime.DesiredSize.Width, this.RuntimeErrorTime.DesiredSize.Width);
                desiredSize.Width = Math.Max(desiredSize.Width, recordIndexsSize.Width);
                desiredSize.Width = Math.Max(desiredSize.Width, this.ErrorCount.DesiredSize.Width);
                desiredSize.Width = Math.Max(desiredSize.Width, this.ErrorCounts_Host.DesiredSize.Width);
                desiredSize.Width = Math.Max(desiredSize.Width, connectLinesSize.Width);
                desiredSize.Width = Math.Max(desiredSize.Width, this.ConnectLines_Host.DesiredSize.Width);
                desiredSize.Width = Math.Max(desiredSize.Width, recordInfosSize.Width);
                desiredSize.Width = Math.Max(desiredSize.Width, this.Records_Host.DesiredSize.Width);
                desiredSize.Width = Math.Max(desiredSize.Width, intervalTimesSize.Width);
                desiredSize.Width = Math.Max(desiredSize.Width, this.IntervalTimes_Host.DesiredSize.Width);
                desiredSize.Width += this.LeftAxis.DesiredSize.Width;
                desiredSize.Width += Math.Max(this.RightAxis.DesiredSize.Width, this.CurrentError.DesiredSize.Width);

                // The bottom block (infos plus intervals) competes with CurrentError for height,
                // matching how ArrangeRecordInfos sizes that area.
                desiredSize.Height += this.RuntimeTime.DesiredSize.Height;
                desiredSize.Height += this.RuntimeErrorTime.DesiredSize.Height;
                desiredSize.Height += Math.Max(Math.Max(this.ErrorCount.DesiredSize.Height, this.ErrorCounts_Host.DesiredSize.Height), recordIndexsSize.Height);
                desiredSize.Height += Math.Max(connectLinesSize.Height, this.ConnectLines_Host.DesiredSize.Height);
                double bottomHeight = Math.Max(recordInfosSize.Height, this.Records_Host.DesiredSize.Height);
                bottomHeight += Math.Max(intervalTimesSize.Height, this.IntervalTimes_Host.DesiredSize.Height);
                desiredSize.Height += Math.Max(bottomHeight, this.CurrentError.DesiredSize.Height);
            }

            // Only the width is clamped to the available space; the height can exceed it.
            if (desiredSize.Width > availableSize.Width)
            {
                desiredSize.Width = availableSize.Width;
            }

            stopwatch.Stop();
            return desiredSize;
        }

        // Measures each info and returns the summed width and the tallest height, because infos
        // sit side by side.
        private Size MeasureRecordInfos(List<RecordNode> nodes, Size arrangeSize)
        {
            Size size = new Size();
            for (int index = 0, count = nodes.Count; index < count; index++)
            {
                RecordNodeCtrl recordInfo = nodes[index].RecordInfo;
                if (recordInfo != null)
                {
                    recordInfo.Measure(arrangeSize);
                    Size childSize = recordInfo.DesiredSize;
                    size.Width += childSize.Width;
                    size.Height = Math.Max(size.Height, childSize.Height);
                }
            }
            return size;
        }

        private Size MeasureIntervaltimes(List<RecordNode> nodes, Size arrangeSize)
        {
            Size size = new Size();
            for (int index = 0, count = nodes.Count; index < count; index++)
            {
                RecordNodeCtrl intervalTime = nodes[index].IntervalTime;
                if (intervalTime != null)
                {
                    intervalTime.Measure(arrangeSize);
                    Size childSize = intervalTime.DesiredSize;
                    size.Width += childSize.Width;
                    size.Height = Math.Max(size.Height, childSize.Height);
                }
            }
            return size;
        }

        private Size MeasureRecordIndexs(List<RecordNode> nodes, Size arrangeSize)
        {
            Size size = new Size();
            for (int index = 0, count = nodes.Count; index < count; index++)
            {
                RecordNodeCtrl recordIndex = nodes[index].RecordIndex;
                if (recordIndex != null)
                {
                    recordIndex.Measure(arrangeSize);
                    Size childSize = recordIndex.DesiredSize;
                    size.Width += childSize.Width;
                    size.Height = Math.Max(size.Height, childSize.Height);
                }
            }
            return size;
        }

        // Lines may overlap, so the widest and tallest single line is used instead of a sum.
        private Size MeasureConnectLineChildren(List<RecordNode> nodes, Size arrangeSize)
        {
            Size size = new Size();
            for (int index = 0, count = nodes.Count; index < count; index++)
            {
                Line line = nodes[index].ConnectLine;
                if (line != null)
                {
                    line.Measure(arrangeSize);
                    Size childSize = line.DesiredSize;
                    size.Width = Math.Max(size.Width, childSize.Width);
                    size.Height = Math.Max(size.Height, childSize.Height);
                }
            }
            return size;
        }

        #endregion Measure

        // One entry per item last built by CreateNodes, in ItemsSource order. The list itself is
        // never null, so the null checks on it always pass.
        private List<RecordNode> nodes = new List<RecordNode>();
    }
}
