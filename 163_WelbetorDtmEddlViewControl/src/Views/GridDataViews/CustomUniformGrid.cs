/*
 * Lays out children in a row-major grid whose row and column counts come from the Rows and Columns
 * properties or, where either is 0, from the child count. MeasureOverride and ArrangeOverride both
 * call UpdateComputedValues first, so the computedRows and computedColumns fields hold current
 * counts for that pass. Arrange splits the height evenly among rows, but takes each cell's width
 * and column offset from ColumnWidths instead of from the arranged width.
 */
using System.Windows;
using System;
using System.Windows.Controls;


namespace Welbetor.Dtm.EddlViewControl.Views.GridDataViews
{
    public class CustomUniformGrid : Panel
    {
        /// <summary>
        /// Columns and Rows default to 0, which UpdateComputedValues reads as "derive from the
        /// child count"; AffectsMeasure makes a change invalidate measure, and arrange follows.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty =
          DependencyProperty.Register("Columns", typeof(int), typeof(CustomUniformGrid),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty RowsProperty =
          DependencyProperty.Register("Rows", typeof(int), typeof(CustomUniformGrid),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// A single width applied to every cell and used as the step between columns; at its 0.0
        /// default every child is arranged zero wide at X 0.
        /// </summary>
        public static readonly DependencyProperty ColumnWidthsProperty =
    DependencyProperty.Register("ColumnWidths", typeof(double), typeof(CustomUniformGrid),
      new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));
        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        public int Rows
        {
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }

        public double ColumnWidths
        {
            get { return (double)GetValue(ColumnWidthsProperty); }
            set { SetValue(ColumnWidthsProperty, value); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            UpdateComputedValues();
            // An infinite constraint lets each child report its natural size; arrange then sizes
            // it to its cell.
            Size childConstraint = new Size(Double.PositiveInfinity, Double.PositiveInfinity);
            foreach (UIElement child in InternalChildren)
            {
                if (child != null)
                {
                    child.Measure(childConstraint);
                }
            }
            return new Size();
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            UpdateComputedValues();

            // Row height splits the arranged height evenly, e.g. 300 high with 3 rows gives 100
            // per row.
            double width = arrangeSize.Width / computedColumns;
            double height = arrangeSize.Height / computedRows;
            Rect childBounds = new Rect(0, 0, width, height);
            int count = InternalChildren.Count;
            for (int i = 0; i < count; i++)
            {
                UIElement child = InternalChildren[i];
                if (child != null)
                {
                    // Row-major placement: with 3 columns, child 5 lands at column 2, row 1.
                    int col = i % computedColumns;
                    int row = i / computedColumns;
                    // With ColumnWidths 80, that child sits at X 160 and Y 100 in the 300-high
                    // example.
                    childBounds.Width = ColumnWidths;
                    childBounds.X = childBounds.Width * col;
                    childBounds.Y = height * (double)row;
                    child.Arrange(childBounds);
                }
            }
            return arrangeSize;
        }

        private int computedRows;
        private int computedColumns;

        void UpdateComputedValues()
        {
            computedRows = Rows;
            computedColumns = Columns;
            if (computedRows == 0 || computedColumns == 0)
            {
                int nonEmptyCells = InternalChildren.Count;
                if (nonEmptyCells == 0)
                {
                    // With no children, a 1x1 grid keeps the divisions in ArrangeOverride from
                    // dividing by zero.
                    computedColumns = computedRows = 1;
                    return;
                }
                if (computedRows == 0 && computedColumns == 0)
                {
                    // Both unset: columns become the ceiling of the square root, e.g. 7 children
                    // give 3, and the next branch then derives 3 rows.
                    computedColumns = (int)Math.Ceiling(Math.Sqrt(nonEmptyCells));
                }
                if (computedRows == 0)
                {
                    // The computed values are kept apart from the Rows and Columns properties.
                    // For example, 7 children in 3 columns give 3 rows.
                    computedRows = (int)Math.Ceiling((double)nonEmptyCells / computedColumns);
                }
                else if (computedColumns == 0)
                {
                    // Only Columns unset: e.g. 7 children in 2 rows need 4 columns.
                    computedColumns = (int)Math.Ceiling((double)nonEmptyCells / computedRows);
                }
            }
        }

    }
}
