using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.IA.CSVFileLib
{
    /// <summary>
    /// To get items from a CSV line string.
    /// A CSV line string has comma as separator, and use double quote to quote text that contains quotes/comma.
    /// </summary>
    public class CSVLine
    {
        /// <summary>
        /// The line is split lazily, one cell per ParseCell call, with parsedIndex as the only
        /// cursor.
        /// </summary>
        public CSVLine(string text)
        {
            SetLine(text, true);
        }

        /// <summary>
        /// Set content of the line.
        /// </summary>
        /// <param name="text">Line content</param>
        /// <param name="reset">True to reset index.</param>
        public void SetLine(string text, bool reset)
        {
            content = text;
            parsedIndex = 0;
            if (reset)
            {
                cellParser = null;
            }
        }

        /// <summary>
        /// Get next cell in CSV line.
        /// </summary>
        /// <param name="cell">Parsed cell string</param>
        /// <returns>True if found a cell.</returns>
        public bool ParseCell(ref string cell)
        {
            // Text passed in is kept only while a cell is still open, so a cell cut by the end of
            // content can be continued after SetLine with reset false.
            StringBuilder builder = new StringBuilder(cell);
            cell = "";
            if ( cellParser == null )
            {
                builder.Remove(0, builder.Length);
            }

            if (content == null)
            { // No content
                return false;
            }

            if (parsedIndex >= content.Length)
            { // No more content
                return false;
            }

            if (cellParser == null)
            {
                cellParser = new CSVCell();
            }

            // A false result means content ran out mid-cell; cellParser is kept so the next line
            // continues the same cell.
            if (ParseCell(cellParser, builder))
            {
                cellParser = null;
            }

            cell = builder.ToString();
            return true;
        }

        private bool ParseCell(CSVCell cell, StringBuilder builder)
        {
            bool cellEnd = true;

            do
            {
                // Stepping past the end makes the next call return false, so a line ending in a
                // comma yields no empty trailing cell.
                if (parsedIndex >= content.Length)
                {
                    parsedIndex++;
                    break;
                }
                cellEnd = cell.Parse(content.ElementAt(parsedIndex++));
            } while (!cellEnd);

            builder.Append(cell.Content);
            return cellEnd;
        }

        private string content;
        private int parsedIndex;
        private CSVCell cellParser;
    }
}
