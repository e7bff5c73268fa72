/*
 * Exports a DataTable to a comma-separated text file, either at a path the user picks in a WPF
 * save dialog or at a given path. DataTableSaveAsCSV builds one quoted line for the headers and
 * one for each row, and hands each line to CSVFileWriter. CSVFileWriter owns the StreamWriter,
 * must be opened before writing and closed afterwards, and ends every line with CRLF. Failures
 * come back as a false return, not an exception.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.Win32;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public class CSVFileWriter
    {
        public string ErrorMessage { get; private set; }
        private StreamWriter writer;

        public bool OpenFile(string fileName)
        {
            // Closing first releases any writer left from an earlier OpenFile, so one instance can
            // be reused for several files.
            CloseFile();
            try
            {
                // Overwrites an existing file; with ASCII encoding, characters outside that range
                // are written as '?'.
                writer = new StreamWriter(fileName, false, Encoding.ASCII);
            }
            catch (Exception e)
            {
                // The message is kept for the caller; SaveToCSV does not read it.
                ErrorMessage = e.Message;
                return false;
            }
            return true;
        }

        public void CloseFile()
        {
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
        }

        public bool WriteLine(string line)
        {
            if (writer == null)
            {
                // Nothing is written until OpenFile has succeeded.
                return false;
            }
            for (int i = 0; i < line.Length; i++)
            {
                writer.Write(line.ElementAt(i));
            }
            // A non-empty line gets one extra comma, so "a","b" is written as "a","b", and then
            // CRLF; an empty line is written as CRLF alone.
            if (line.Length > 0)
            {
                writer.Write(',');
            }
            WriteLineEnd();
            return true;
        }

        public void WriteLineEnd()
        {
            writer.Write("\r\n");
        }
    };

    public static class DataTableSaveAsCSV
    {
        public static bool SaveAsCSV(DataTable dataTable)
        {
            var dlg = new SaveFileDialog();
            dlg.Filter = "CSV (Comma delimited) (*.csv)|*.csv";
            dlg.FileName = string.Empty;

            bool? result = dlg.ShowDialog();
            // A cancelled dialog also returns true, so only a failed write gives false.
            return (result == true) ? SaveToCSV(dlg.FileName, dataTable) : true;
        }

        public static bool SaveToCSV(string fileName, DataTable dataTable)
        {
            bool saved = false;

            CSVFileWriter csvFile = null;
            try
            {
                csvFile = new CSVFileWriter();
                if (csvFile.OpenFile(fileName))
                {
                    int iCols = dataTable.Columns.Count;
                    int iRows = dataTable.Rows.Count;
                    // Output header names
                    StringBuilder lineValues = new StringBuilder();
                    // The index is advanced inside the column access, so the check that follows
                    // adds a comma only between fields: captions A, B and C give "A","B","C".
                    for (int i = 0; i < iCols; )
                    {
                        lineValues.Append("\"");
                        lineValues.Append(dataTable.Columns[i++].Caption);
                        lineValues.Append("\"");
                        if (i < iCols)
                        {
                            lineValues.Append(",");
                        }
                    }
                    csvFile.WriteLine(lineValues.ToString());

                    // Output table data values
                    for (int nRow = 0; nRow < iRows; nRow++)
                    {
                        lineValues = new StringBuilder();
                        for (int i = 0; i < iCols; )
                        {
                            lineValues.Append("\"");
                            // Each cell goes through its ToString, so a DBNull cell becomes an
                            // empty pair of quotes.
                            lineValues.Append(dataTable.Rows[nRow][i++]);
                            lineValues.Append("\"");
                            if (i < iCols)
                            {
                                lineValues.Append(",");
                            }
                        }
                        csvFile.WriteLine(lineValues.ToString());
                    }
                    // Reached only when the file opened; if OpenFile fails, saved stays false.
                    saved = true;
                }
            }
            catch
            {
                // Any exception while writing turns into a false result, and the finally block
                // still closes the file.
                saved = false;
            }
            finally
            {
                if (csvFile != null)
                {
                    csvFile.CloseFile();
                }
            }
            return saved;
        }
    }
}
