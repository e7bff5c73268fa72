using System.Text;

namespace Welbetor.IA.CSVFileLib
{
    /// <summary>
    /// Parse CSV cell to get cell content and ending status.
    /// </summary>
    public class CSVCell
    {
        /// <summary>
        /// Cell content.
        /// </summary>
        public string Content
        {
            get
            {
                return cellContent.ToString();
            }
        }

        /// <summary>
        /// Parse next char of a CSV cell.
        /// </summary>
        /// <param name="c">Next char.</param>
        /// <returns>True if the cell is finish, no need to continue.</returns>
        public bool Parse(char c)
        {
            // The parser is chosen from the first char only: a quote gives quoted parsing, a comma
            // gives an empty cell, anything else plain text.
            if (cellParser == null)
            { // Parser not set yet, try to pick up a parser based on the char.
                cellParser = CSVCellParsers.CreateParser(c);
            }

            if (cellParser != null)
            { // Ensured there is a parser
                cellParser = cellParser.Parse(c, cellContent);
            }

            // A leading comma leaves no parser, so the cell ends at once with empty content.
            return cellParser == null; // Null means the parser is finish. Return true meaning the cell is finish.
        }

        private StringBuilder cellContent = new StringBuilder();
        private ICSVCellParser cellParser;
    }
}
