/*
 * Draws one point marker of a chart line onto a canvas: a box or a circle of SymbolSize with the
 * set border and fill, or nothing when SymbolType is None.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Welbetor.Dtm.QualeNor.SignalCharacterizer
{
    /// <summary>
    /// Marker drawn at the points of a signal characterizer chart line.
    /// </summary>
    public class SCSymbols
    {
        public enum SymbolTypeEnum
        {
            None = 0,
            Box = 1,
            Circle = 2
        }

        public SymbolTypeEnum SymbolType { get; set; } = SymbolTypeEnum.None;
        public Brush BorderColor { get; set; } = Brushes.Black;
        public Brush FillColor { get; set; } = Brushes.White;
        public double SymbolSize { get; set; } = 8.0;
        public double BorderThickness { get; set; } = 1.0;

        /// <summary>
        /// Draws the marker centred on pt (canvas coordinates); None draws nothing.
        /// </summary>
        public void AddSymbol(Canvas canvas, Point pt)
        {
            Shape shape;
            switch (SymbolType)
            {
                case SymbolTypeEnum.Box:
                    shape = new Rectangle();
                    break;
                case SymbolTypeEnum.Circle:
                    shape = new Ellipse();
                    break;
                default:
                    // None, or any value outside the enum, returns before any shape is created.
                    return;
            }
            shape.Width = SymbolSize;
            shape.Height = SymbolSize;
            shape.Stroke = BorderColor;
            shape.Fill = FillColor;
            shape.StrokeThickness = BorderThickness;
            // The shape's top-left corner is set back by half its size so that it is centred, e.g.
            // pt (50, 20) with size 8 gives left 46 and top 16.
            Canvas.SetLeft(shape, pt.X - SymbolSize / 2);
            Canvas.SetTop(shape, pt.Y - SymbolSize / 2);
            canvas.Children.Add(shape);
        }
    }
}
