using System.Text;
using System.Linq;

namespace Welbetor.IA.CSVFileLib
{
    internal interface ICSVCellParser
    {
        /// <summary>
        /// Parse a character.
        /// </summary>
        /// <param name="c">Character to parse.</param>
        /// <param name="cellContent">Content that has been parsed.</param>
        /// <returns>An ICSVCellParser instance after parsing, which may be itself or a new instance, and null if the parser is finish.</returns>
        ICSVCellParser Parse(char c, StringBuilder cellContent);
    }

    /// <summary>
    /// Parser factory to create a parser based on the first character.
    /// </summary>
    internal class CSVCellParsers
    {
        /// <summary>
        /// Returns shared static parsers, so cells must be parsed one at a time and this is not
        /// thread safe.
        /// </summary>
        internal static ICSVCellParser CreateParser(char c)
        {
            ICSVCellParser parser = null;
            switch (c)
            {
                case CSVSymbol.Quote:
                    // The quote parser keeps state, so it is reset each time a quoted cell starts.
                    doubleQuoteParser.Initialize();
                    parser = doubleQuoteParser;
                    break;

                // A comma as the first char means an empty cell, and a null parser ends it.
                case CSVSymbol.Comma:
                    break;

                default:
                    parser = generalTextParser;
                    break;
            }
            return parser;
        }

        private static GeneralTextCellParser generalTextParser = new GeneralTextCellParser();
        private static DoubleQuoteCellParser doubleQuoteParser = new DoubleQuoteCellParser();
    }

    /// <summary>
    /// Parser for a normal text cell (not double quoted).
    /// </summary>
    internal class GeneralTextCellParser : ICSVCellParser
    {
        public ICSVCellParser Parse(char c, StringBuilder cellContent)
        {
            // Only LF ends a plain cell besides comma; a CR is left out of the content.
            if (c == CSVSymbol.Comma || c == '\n')
            {
                return null;
            }
            if (c == '\r')
            {
                return this;
            }
            cellContent.Append(c);
            return this;
        }
    }

    /// <summary>
    /// Parser for a double quoted cell.
    /// </summary>
    internal class DoubleQuoteCellParser : ICSVCellParser
    {
        public void Initialize()
        {
            // parsedCount starts at -1 so the opening quote becomes index 0 and is skipped.
            pervQuoteIndex = -1;
            parsedCount = -1;
        }

        public ICSVCellParser Parse(char c, StringBuilder cellContent)
        {
            parsedCount++;
            if (c == CSVSymbol.Quote)
            {
                if ( parsedCount > 0)
                {
                    // A first quote inside the cell is held; a second one right after it writes a
                    // single quote, e.g. a""b gives a"b.
                    if (pervQuoteIndex == -1)
                    {
                        pervQuoteIndex = parsedCount;
                    }
                    else if (pervQuoteIndex > 0)
                    {
                        cellContent.Append(CSVSymbol.Quote);
                        pervQuoteIndex = -1;
                    }
                }
            }
            else if (pervQuoteIndex != -1)
            {
                // A non-quote after a held quote means the closing quote came; the plain text
                // parser takes the char, so a comma ends the cell and other chars are added
                // unquoted.
                var parser = CSVCellParsers.CreateParser('0');
                return parser.Parse(c, cellContent);
            }
            else
            {
                cellContent.Append(c);
            }

            return this;
        }

        private int parsedCount = -1;
        private int pervQuoteIndex = -1;
    }
}
