using System.Windows.Media;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// Marker drawn at the points of a TC chart line.
    /// </summary>
    public class TCSymbols
    {
        public enum SymbolTypeEnum
        {
            /// <summary>No marker: only the line is drawn.</summary>
            None = 0
        }

        public SymbolTypeEnum SymbolType { get; set; }
        public Brush BorderColor { get; set; }
    }
}
