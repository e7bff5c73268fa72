/*
 * Character constants shared by the cell parsers and the file reader and writer.
 */
namespace Welbetor.IA.CSVFileLib
{
    public static class CSVSymbol
    {
        public const char Comma = ',';
        public const char Quote = '"';
        public const char CR = '\r';
        public const char LF = '\n';
        /// <summary>
        /// WriteLineEnd writes this pair, and ReadLine ends a line only on this exact sequence.
        /// </summary>
        public const string CRLF = "\r\n";
    }
}
