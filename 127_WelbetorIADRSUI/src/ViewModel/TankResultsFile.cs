/*
 * Imports and exports tank calculation points as a CSV file with a fixed five-line header, a blank
 * line, and one quoted pressure,volume pair per line. Save writes the header and points in order
 * and stops at the first failed write. Load checks each header line in turn, reads the separator
 * line, then parses exactly the announced number of points into the caller's list. Every failure
 * returns false, usually with a message in ErrorMessage, and the file is closed in every case.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.CSVFileLib;
using Welbetor.IA.DRS.Datatypes.Data;

namespace Welbetor.IA.DRS.UI.ViewModel
{
    public class TankResultsFile
    {
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrorMessage
        {
            get;
            private set;
        }

        /// <summary>
        /// Format:
        /// # TC User Table Export Data
        /// # FileFormatVersion,"1.01"
        /// # ValidPoints,"19"
        /// # Unit_X,"%"
        /// # Unit_Y,"%"
        /// 
        /// "X1 Value","Y1 Value"
        /// "X2 Value","Y2 Value"
        /// 
        /// "Xn Value","Yn Value"
        /// </summary>
        readonly string Header = "# TC User Table Export Data";
        /// <summary>
        /// Each label below is written with a quoted value on the same line. Load compares both
        /// cells exactly, so the label spelling, version and units must match what Save writes.
        /// </summary>
        readonly string FormatVersionStr = "# FileFormatVersion";
        readonly string FormatVersion = "1.01";
        readonly string ValidPointsStr = "# ValidPoints";
        readonly string UnitXStr = "# Unit_X";
        readonly string UnitX = "%";
        readonly string UnitYStr = "# Unit_Y";
        readonly string UnitY = "%";

        public bool Save(string fileName, IList<TankCalculationResult> results)
        {
            CSVFile file = new CSVFile();
            bool result = true;
            try
            {
                result = file.OpenFile(fileName, false);
                if (result)
                {
                    result = file.WriteLine(Header);
                }
                if (result)
                {
                    result = file.WriteLine(string.Format("{0},\"{1}\"", FormatVersionStr, FormatVersion));
                }
                if(result)
                {
                    // ValidPoints is the list count. Load only accepts values from 1 to 30, so a
                    // list outside that range saves but cannot be reloaded.
                    result = file.WriteLine(string.Format("{0},\"{1}\"", ValidPointsStr, results.Count));
                }
                if (result)
                {
                    result = file.WriteLine(string.Format("{0},\"{1}\"", UnitXStr, UnitX));
                }
                if (result)
                {
                    result = file.WriteLine(string.Format("{0},\"{1}\"", UnitYStr, UnitY));
                }
                if (result)
                {
                    // The blank line separates the header from the data; Load consumes it with a
                    // single read before parsing points.
                    result = file.WriteLine("");
                }
                if (result)
                {
                    result = SaveResults(file, results);
                }
                // Write failures report CSVFile's own ErrorMessage; exceptions report their
                // message in the catch below.
                if (!result)
                {
                    ErrorMessage = file.ErrorMessage;
                }
            }
            catch (Exception e)
            {
                result = false;
                ErrorMessage = e.Message;
            }
            finally
            {
                file.CloseFile();
            }
            return result;
        }

        private bool SaveResults(CSVFile file,IList<TankCalculationResult> results)
        {
            bool result = true;
            foreach (var item in results)
            {
                // Pressure goes in the first column and volume in the second, each with three
                // decimals in the invariant culture; for example 5 and 12.3456 become
                // "5.000","12.346". ParseResult reads them back in the same order.
                result = file.WriteLine(string.Format("\"{0}\",\"{1}\""
                    , item.Pressure.ToString("F3", CultureInfo.InvariantCulture)
                    , item.Volume.ToString("F3", CultureInfo.InvariantCulture)));
                if (!result) break;
            }
            return result;
        }

        public bool Load(string fileName, IList<TankCalculationResult> results)
        {
            CSVFile file = new CSVFile();
            int validPoints = 0;
            bool result = true;
            try
            {
                result = file.OpenFile(fileName, true);

                List<string> record = null;
                if (result)
                {
                    // Each header step runs only if every earlier step passed, so ErrorMessage
                    // names the first line that failed. A missing or too-short record fails
                    // without setting a message.
                    result = file.ReadLine(out record) && record != null && record.Count >= 1;
                    if (result)
                    {
                        result = string.Compare(record[0], Header) == 0;
                        if (!result)
                        {
                            ErrorMessage = Resources.Strings.ErrorMsg_CSVFile_InvalidFileHeader;
                        }
                    }
                }
                if (result)
                {
                    result = file.ReadLine(out record) && record != null && record.Count >= 2;
                    if (result)
                    {
                        // The version line, and the unit lines after it, are checked by both label
                        // and value.
                        result = string.Compare(record[1], FormatVersion) == 0 && string.Compare(record[0], FormatVersionStr) == 0;
                        if (!result)
                        {

                            ErrorMessage = String.Format(Resources.Strings.ErrorMsg_CSVFile_InvalidFileVersion, FormatVersion);
                        }
                    }
                }

                if (result)
                {
                    result = file.ReadLine(out record) && record != null && record.Count >= 2;
                    if (result)
                    {
                        // A non-numeric count fails here without a message; a numeric one must
                        // have the right label and lie between 1 and 30.
                        result = int.TryParse(record[1], out validPoints);
                        if (result)
                        {
                            result = string.Compare(record[0], ValidPointsStr) == 0 &&
                                validPoints > 0 && validPoints <= 30;
                            if (!result)
                            {
                                ErrorMessage = Resources.Strings.ErrorMsg_CSVFile_InvalidValidPoints;
                            }
                        }
                    }
                }

                if (result)
                {
                    result = file.ReadLine(out record) && record != null && record.Count >= 2;
                    if (result)
                    {
                        result = string.Compare(record[1], UnitX) == 0 && string.Compare(record[0], UnitXStr) == 0;
                        if (!result)
                        {
                            ErrorMessage = string.Format(Resources.Strings.ErrorMsg_CSVFile_InvalidUnitX, UnitX);
                        }
                    }
                }

                if (result)
                {
                    result = file.ReadLine(out record) && record != null && record.Count >= 2;
                    if (result)
                    {
                        result = string.Compare(record[1], UnitY) == 0 && string.Compare(record[0], UnitYStr) == 0;
                        if (!result)
                        {
                            ErrorMessage = string.Format(Resources.Strings.ErrorMsg_CSVFile_InvalidUnitY, UnitY);
                        }
                    }
                }

                if (result)
                {
                    // Reads and discards the separator line after the Unit_Y line, whatever it
                    // contains.
                    result = file.ReadLine(out record);
                    if (!result)
                    {
                        ErrorMessage = file.ErrorMessage;
                    }
                    if (result)
                    {
                        // validPoints, the count announced in the header, sets how many points are
                        // read.
                        result = LoadResults(file, validPoints, results);
                    }
                }
            }
            catch (Exception e)
            {
                result = false;
                ErrorMessage = e.Message;
            }
            finally
            {
                file.CloseFile();
            }
            return result;
        }

        private bool LoadResults(CSVFile file, int pointCount, IList<TankCalculationResult> results)
        {
            List<string> record = null;
            bool result = true;
            while (file.ReadLine(out record))
            {
                // Empty records and records holding one empty cell are skipped, so blank lines may
                // appear between points.
                if (record == null || record.Count == 0) continue;
                // A lone empty cell is a blank line.
                if (record.Count == 1 && record[0] == "") continue;
                // A single non-empty cell is not a valid pair. Only the first two cells of a
                // record are used.
                if (record.Count == 1)
                {
                    ErrorMessage = Resources.Strings.ErrorMsg_CSVFile_InvalidPoint;
                    result = false;
                    break;
                }
                result = ParseResult(record[0], record[1], results);
                if (!result) break;
                // Reading stops once the list holds pointCount entries, so any lines after that
                // are ignored. The count includes entries the list held before the call, so
                // callers pass an empty list.
                if (pointCount == results.Count) break;
            }
            if (result)
            {
                // Running out of lines before reaching pointCount entries is reported as too few
                // points.
                if (pointCount != results.Count)
                {
                    ErrorMessage = Resources.Strings.ErrorMsg_CSVFile_NotEnoughValidPoint;
                    result = false;
                }
            }
            return result;
        }

        private bool ParseResult(string presStr, string volStr, IList<TankCalculationResult> results)
        {
            // Column 0 is pressure, reported as the X value, and column 1 is volume, the Y value.
            // Both must be non-empty numbers in the invariant culture.
            if (string.IsNullOrEmpty(presStr) || string.IsNullOrEmpty(volStr))
            {
                ErrorMessage = Resources.Strings.ErrorMsg_CSVFile_InvalidPoint;
                return false;
            }
            double pressure;
            try
            {
                pressure = double.Parse(presStr, CultureInfo.InvariantCulture);
            }catch{
                ErrorMessage = String.Format(Resources.Strings.ErrorMsg_CSVFile_InvalidXValue,presStr);                
                return false;
            }
            double volume;
            try
            {
                volume = double.Parse(volStr, CultureInfo.InvariantCulture);
            }
            catch
            {
                ErrorMessage = String.Format(Resources.Strings.ErrorMsg_CSVFile_InvalidYValue, volStr);
                return false;
            }
            results.Add(new TankCalculationResult(volume, pressure));
            return true;
        }

    }
}
