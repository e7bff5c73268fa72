using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Welbetor.IA.CSVFileLib
{
    /// <summary>
    /// CSV File reader/writer.
    /// </summary>
    public class CSVFile
    {
        /// <summary>
        /// Open a file for read only or write only.
        /// </summary>
        /// <param name="fileName">File path.</param>
        /// <param name="forRead">True for read only, else for write only.</param>
        /// <returns>True for success.</returns>
        public bool OpenFile(string fileName, bool forRead = true)
        {
            // Any previously opened reader or writer is closed first, so one instance holds one
            // file at a time.
            CloseFile();
            try
            {
                if (forRead)
                {
                    // Bytes above 127 are read as '?' under ASCII, and non-ASCII text is written
                    // as '?'.
                    reader = new StreamReader(fileName, Encoding.ASCII);
                }
                else
                {
                    writer = new StreamWriter(fileName, false, Encoding.ASCII);
                }
            }
            catch (System.Exception e)
            {
                ErrorMessage = e.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Close the file. Do nothing if file is not opened.
        /// </summary>
        public void CloseFile()
        {
            if (reader != null)
            {
                reader.Close();
                reader = null;
            }

            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
        }

        /// <summary>
        /// Read a line.
        /// </summary>
        /// <param name="line">The line text.</param>
        /// <returns>True if line is read successfully, false if meet end of file.</returns>
        public bool ReadLine(out string line)
        {
            line = null;

            StringBuilder builder = new StringBuilder();
            // Reads char by char because a quoted cell may hold CR LF; only a CR directly followed
            // by LF ends the line, and both are kept in the text.
            while (!reader.EndOfStream)
            {
                // The reader must be open for reading; with a null reader this throws.
                int ch = reader.Read();
                if (ch == -1)
                {
                    continue;
                }

                builder.Append(Convert.ToChar(ch));
                if (ch == (int)CSVSymbol.CR)
                {
                    ch = reader.Read();
                    if (ch == -1)
                    {
                        continue;
                    }
                    // A CR followed by any other char keeps both and goes on reading, so a bare CR
                    // never ends a line.
                    builder.Append(Convert.ToChar(ch));
                    if (ch == (int)CSVSymbol.LF)
                    {
                        break;
                    }
                }
            }

            // An empty builder only happens at end of stream, since a line always holds at least
            // its CR LF.
            if (builder.Length == 0)
            {
                return false;
            }

            line = builder.ToString();
            return true;
        }

        /// <summary>
        /// Read a line, and parse all cells of the line.
        /// </summary>
        /// <param name="cellCollection">The cell string list of the line.</param>
        /// <returns>True if line is read successfully, false if meet end of file.</returns>
        public bool ReadLine(out List<string> cellCollection)
        {
            cellCollection = null;

            string line = null;
            if (ReadLine(out line))
            {
                cellCollection = new List<string>();
                CSVLine cl = new CSVLine(line);
                string cell = "";
                // The LF kept at the end of the line stops the last plain cell, and its CR is left
                // out, e.g. "a,b\r\n" gives "a" and "b".
                while (cl.ParseCell(ref cell))
                {
                    cellCollection.Add(cell);
                }

                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Write a line from a string.
        /// </summary>
        /// <param name="line">The line to write.</param>
        /// <returns>True for success.</returns>
        public bool WriteLine(string line)
        {
            if (writer == null)
            {
                return false;
            }

            // The line is written as given without quoting, then one comma is added for non-empty
            // text.
            for (int i = 0; i < line.Length; i++)
            {
                writer.Write(line.ElementAt(i));
            }
            if (line.Length > 0)
            {
                writer.Write((char)CSVSymbol.Comma);
            }
            WriteLineEnd();

            return true;
        }

        /// <summary>
        /// Write a line from a cell string list.
        /// </summary>
        /// <param name="cellCollection">Cell string list</param>
        /// <returns>True for success.</returns>
        public bool WriteLine(ICollection<string> cellCollection)
        {
            if (writer == null)
            {
                return false;
            }

            foreach (var cell in cellCollection)
            {
                WriteCell(cell);
            }
            WriteLineEnd();

            return true;
        }

        /// <summary>
        /// Write a cell.
        /// A cell will be written withy coma.
        /// If the cell itself contains coma or quote, it will be quoted with double quote.
        /// If a double quote needs to be written, it will be written with double quote.
        /// </summary>
        /// <param name="cell"></param>
        public void WriteCell(string cell)
        {
            // Quoting is needed for CR or LF too, because ReadLine keeps line breaks inside a
            // cell.
            bool useQuote = cell.Contains((char)CSVSymbol.CR)
                || cell.Contains((char)CSVSymbol.LF)
                || cell.Contains((char)CSVSymbol.Comma)
                || cell.Contains((char)CSVSymbol.Quote);

            if (useQuote)
            {
                writer.Write((char)CSVSymbol.Quote);
            }
           
            // Each quote is doubled, e.g. a"b becomes "a""b" with the outer quotes.
            foreach (char c in cell)
            {
                writer.Write(c);
                if (c == (char)CSVSymbol.Quote)
                { // "
                    writer.Write(c);
                }
            }

            if (useQuote)
            {
                writer.Write((char)CSVSymbol.Quote);
            }

            // Every cell, the last included, gets a trailing comma, e.g. {"a","b"} gives "a,b,"
            // then CR LF.
            writer.Write((char)CSVSymbol.Comma);
        }

        /// <summary>
        /// Write line end (CR, LF).
        /// </summary>
        public void WriteLineEnd()
        {
            writer.Write(CSVSymbol.CRLF);
        }

        public string ErrorMessage { get; private set; }

        private StreamReader reader;
        private StreamWriter writer;
    }
}
