/*
 * Exports trend data to a CSV file and imports it back, picking the path with a save or open
 * dialog and reporting failures through the context's message box. Export writes labelled sections
 * in a fixed order: header, format version, export date, units, the two stiffness limits, the
 * reference operation time and then the points, one row per time with inlet and outlet values.
 * Import reads the same layout line by line. It picks values by the label in the first cell and
 * treats every row after the points label as data. Both directions keep the last failure text in
 * ErrorMessage, which the public methods then show to the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Welbetor.IA.CSVFileLib;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using System.Windows;
using System.Globalization;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// File for CSV files.
    /// </summary>
    public class CSVTrendDataFile : TrendDataFileBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSVTrendDataFile"/> class.
        /// </summary>
        /// <param name="context">The <see cref="VerificationFunctionContext"/> object.</param>
        public CSVTrendDataFile(VerificationFunctionContext context)
        {
            // The context is kept because Export and Import use its FrameUi to show error message
            // boxes.
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            this.functionContext = context;
        }



        #region Public Method

        /// <summary>
        /// Gets the file name by a SaveFileDialog.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns><value>False </value>if cancelled, otherwise <value>True</value></returns>
        private bool GetSaveFileName(out string fileName)
        {
            bool result = false;
            fileName = string.Empty;
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = Resources.CSVFilter;
            bool? dialogResult = dialog.ShowDialog();
            // ShowDialog returns a nullable bool, and both null and false count as a cancel, which
            // leaves fileName empty and the result false.
            if (dialogResult.HasValue && dialogResult.Value)
            {
                fileName = dialog.FileName;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Export the data.
        /// </summary>
        /// <param name="provider">An instance of <see cref="ITrendDataProvider"/>.</param>
        /// <returns><c>True</c> if export successfully, otherwise <c>False</c>.</returns>
        public override bool Export(ITrendDataProvider provider)
        {
            string fileName = string.Empty;
            // Export returns false both when the dialog is cancelled and when writing fails, but
            // it shows a message only in the second case.
            bool result = this.GetSaveFileName(out fileName);
            if (result)
            {
                result = this.SaveFile(fileName, provider);
                if (!result)
                {
                    // ErrorMessage was set by SaveFile, either from the CSV library or from a
                    // caught exception, and is inserted into the resource format string.
                    this.functionContext.FrameUi.ShowMessageBox(string.Format(Resources.Error_Message_FailedToExportCSVFile, this.ErrorMessage), Resources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            return result;
        }


        /// <summary>
        /// Import the data: reads a file written by Export (chosen by an OpenFileDialog).
        /// </summary>
        /// <returns>The imported data, or <c>null</c> if cancelled or the file cannot be read.</returns>
        public override ITrendDataProvider Import()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = Resources.CSVFilter;
            bool? dialogResult = dialog.ShowDialog();
            // A cancelled dialog returns null without a message, so the caller gets the same null
            // as for an unreadable file.
            if (!dialogResult.HasValue || !dialogResult.Value)
            {
                return null;
            }

            ImportedTrendData data = this.ReadFile(dialog.FileName);
            if (data == null)
            {
                // ReadFile has already stored the reason in ErrorMessage before returning null.
                this.functionContext.FrameUi.ShowMessageBox(this.ErrorMessage, Resources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            return data;
        }

        private ImportedTrendData ReadFile(string fileName)
        {
            CSVFile file = new CSVFile();
            ImportedTrendData data = new ImportedTrendData();
            // This flag becomes true at the points label and never resets, so every later
            // non-empty row is treated as a point row.
            bool inPoints = false;
            try
            {
                // An early return still runs the finally block, so CloseFile is also called when
                // opening fails.
                if (!file.OpenFile(fileName, true))
                {
                    this.ErrorMessage = file.ErrorMessage;
                    return null;
                }

                List<string> cells;
                while (file.ReadLine(out cells))
                {
                    // Trimming lets labels match even with surrounding spaces, and the
                    // empty-first-cell check skips the blank separator rows that SaveFile writes.
                    cells = cells.Select(c => c.Trim()).ToList();
                    if (cells.Count == 0 || string.IsNullOrEmpty(cells[0]))
                    {
                        continue;
                    }

                    // Rows before the points label whose first cell matches no known label are
                    // ignored. These include the header, format version, export date and unit
                    // rows, so none of them are checked on import.
                    if (inPoints)
                    {
                        // Rows after the column names: time, inlet value, outlet value.
                        if (cells.Count >= 3 && cells[0] != this.OperationTime)
                        {
                            // Time and values are parsed with the invariant culture to match how
                            // SaveFile formats them. For example, the row 12.00, 3.50, 4.25 adds
                            // inlet (12, 3.5) and outlet (12, 4.25). A malformed number throws,
                            // and the catch below discards all data read so far.
                            double time = double.Parse(cells[0], CultureInfo.InvariantCulture);
                            data.Inlets.Add(new StiffnessMeanValue() { Time = time, Value = double.Parse(cells[1], CultureInfo.InvariantCulture) });
                            data.Outlets.Add(new StiffnessMeanValue() { Time = time, Value = double.Parse(cells[2], CultureInfo.InvariantCulture) });
                        }
                    }
                    else if (cells[0] == this.Points)
                    {
                        inPoints = true;
                    }
                    else if (cells[0] == this.CustomerStiffnessUpperLimit && cells.Count > 1)
                    {
                        // The cells.Count guard skips a label row that has no value cell, which
                        // leaves the limit at its default of null.
                        data.UpperLimit = ParseOptional(cells[1]);
                    }
                    else if (cells[0] == this.CustomerStiffnessLowerLimit && cells.Count > 1)
                    {
                        data.LowerLimit = ParseOptional(cells[1]);
                    }
                    else if (cells[0] == this.ReferenceOperationTime && cells.Count > 1)
                    {
                        data.ReferenceTime = ParseOptional(cells[1]);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including a FormatException from double.Parse, turns the whole
                // import into a null result with the exception text as the message.
                this.ErrorMessage = e.Message;
                data = null;
            }
            finally
            {
                file.CloseFile();
            }

            return data;
        }

        /// <summary>
        /// "---" stands for a value that was not set when exported.
        /// </summary>
        private static double? ParseOptional(string text)
        {
            // Any other text must be a number in invariant format, such as 95.00 giving 95.0.
            // Anything else throws to ReadFile's catch.
            if (text == "---")
            {
                return null;
            }
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Trend data read from a file.
        /// </summary>
        private class ImportedTrendData : ITrendDataProvider
        {
            /// <summary>
            /// ReadFile fills these public fields directly, and the getters below return the same
            /// list objects rather than copies. A null limit or reference time means the file held
            /// "---".
            /// </summary>
            public readonly List<StiffnessMeanValue> Inlets = new List<StiffnessMeanValue>();
            public readonly List<StiffnessMeanValue> Outlets = new List<StiffnessMeanValue>();
            public double? ReferenceTime;
            public double? UpperLimit;
            public double? LowerLimit;

            public IList<StiffnessMeanValue> GetInletValues() { return Inlets; }

            public IList<StiffnessMeanValue> GetOutletValues() { return Outlets; }

            public double? GetReferenceTime() { return ReferenceTime; }

            public double? GetUpperLimit() { return UpperLimit; }

            public double? GetLowerLimit() { return LowerLimit; }
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        public string ErrorMessage { get; private set; }


        /// <summary>
        /// Each write runs only if every earlier one returned true, so the first failed write stops
        /// the rest and its library message becomes ErrorMessage.
        /// </summary>
        private bool SaveFile(string fileName, ITrendDataProvider provider)
        {
            CSVFile file = new CSVFile();
            bool result = true;
            try
            {
                result = file.OpenFile(fileName, false);
                if (result)
                {
                    result = file.WriteLine(this.Header);
                }

                if (result)
                {
                    result = file.WriteLine(string.Format("{0},\"{1}\"", this.FormatVersionStr, this.FormatVersion));
                }

                if (result)
                {
                    // The export date uses DateTime.Now with the current culture's default format.
                    // ReadFile never parses it back.
                    result = file.WriteLine(string.Format("{0},\"{1}\"", this.ExportedDate, DateTime.Now.ToString()));
                }

                if (result)
                {
                    result = file.WriteLine(string.Empty);
                }

                if (result)
                {
                    result = file.WriteLine(this.Units);
                }

                if (result)
                {
                    result = file.WriteLine(string.Format("{0},\"{1}\"", this.UnitXStr, this.UnitX));
                }

                if (result)
                {
                    result = file.WriteLine(string.Format("{0},\"{1}\"", this.UnitYStr, this.UnitY));
                }

                if (result)
                {
                    result = file.WriteLine(string.Empty);
                }

                if (result)
                {
                    result = file.WriteLine(this.Limits);
                }
                if (result)
                {
                    double? upperLimit = provider.GetUpperLimit();
                    if (upperLimit.HasValue)
                    {
                        // A set limit is written with "F" and the invariant culture, which gives
                        // two decimals (95.0 becomes 95.00), followed by a unit column. An unset
                        // limit is written as "---", which ParseOptional turns back into null.
                        result = file.WriteLine(string.Format("{0},\"{1}\",{2}", this.CustomerStiffnessUpperLimit, upperLimit.Value.ToString("F", CultureInfo.InvariantCulture), this.UnitY));
                    }
                    else
                    {
                        result = file.WriteLine(string.Format("{0},\"{1}\"", this.CustomerStiffnessUpperLimit, "---"));
                    }
                }

                if (result)
                {
                    double? lowerLimit = provider.GetLowerLimit();
                    if (lowerLimit.HasValue)
                    {
                        result = file.WriteLine(string.Format("{0},\"{1}\",{2}", this.CustomerStiffnessLowerLimit, lowerLimit.Value.ToString("F", CultureInfo.InvariantCulture), this.UnitY));
                    }
                    else
                    {
                        result = file.WriteLine(string.Format("{0},\"{1}\"", this.CustomerStiffnessLowerLimit, "---"));
                    }
                }

                if (result)
                {
                    result = file.WriteLine(string.Empty);
                }

                if (result)
                {
                    double? referenceTime = provider.GetReferenceTime();
                    if (referenceTime.HasValue)
                    {
                        // The reference time row has no unit column, unlike the limit rows.
                        result = file.WriteLine(string.Format("{0},\"{1}\"", this.ReferenceOperationTime, referenceTime.Value.ToString("F", CultureInfo.InvariantCulture)));
                    }
                    else
                    {
                        result = file.WriteLine(string.Format("{0},\"{1}\"", this.ReferenceOperationTime, "---"));
                    }
                }

                if (result)
                {
                    result = file.WriteLine(string.Empty);
                }

                if (result)
                {
                    // This label must come last among the sections, because ReadFile treats
                    // everything after it as point rows.
                    result = file.WriteLine(this.Points);
                }

                if (result)
                {
                    // ReadFile recognizes this column-name row by its first cell, OperationTime,
                    // and skips it instead of parsing it as a point.
                    result = file.WriteLine(string.Format("{0},{1},{2}", this.OperationTime, this.Inlet, this.Outlet));
                }

                if (result)
                {
                    result = this.SavePoints(file, provider);
                }

                // A write that returned false leaves its reason in the CSV library's ErrorMessage,
                // while an exception is handled by the catch below instead.
                if (!result)
                {
                    this.ErrorMessage = file.ErrorMessage;
                }
            }
            catch (Exception e)
            {
                this.ErrorMessage = e.Message;
                result = false;
            }
            finally
            {
                file.CloseFile();
            }

            return result;
        }

        private bool SavePoints(CSVFile file, ITrendDataProvider provider)
        {
            bool result = true;
            // The inlet and outlet lists are sorted by Time separately and then paired by index.
            // Each row takes its time from the inlet value and its outlet value from the same
            // position.
            List<StiffnessMeanValue> inlets = provider.GetInletValues().OrderBy(v => v.Time).ToList();
            List<StiffnessMeanValue> outlets = provider.GetOutletValues().OrderBy(v => v.Time).ToList();
            // The row count comes from the inlet list. An empty inlet list writes no rows and
            // returns true.
            int length = inlets.Count;

            for (int i = 0; i < length; i++)
            {
                result = file.WriteLine(string.Format("\"{0}\",\"{1}\",\"{2}\"", inlets[i].Time.ToString("F", CultureInfo.InvariantCulture), inlets[i].Value.ToString("F", CultureInfo.InvariantCulture), outlets[i].Value.ToString("F", CultureInfo.InvariantCulture)));
                // The loop stops at the first failed write and returns false, so SaveFile copies
                // the library's error message.
                if (!result)
                {
                    break;
                }
            }

            return result;
        }

        #endregion Public Method

        #region Fields


        /// <summary>
        /// These label strings are both written as the first cell of each row and matched exactly
        /// by ReadFile. Changing one means rows carrying the old label in existing files are
        /// silently ignored on import.
        /// </summary>
        private readonly string Header = "# Tube Heath Check Trend Exported Data";
        private readonly string ExportedDate = "# Exported Date";
        private readonly string FormatVersionStr = "# FileFormatVersion";
        /// <summary>
        /// The format version is written to every export but never compared on import.
        /// </summary>
        private readonly string FormatVersion = "1.0.0";

        private readonly string Units = "# Units";
        private readonly string UnitXStr = "# Unit_X";
        /// <summary>
        /// The unit strings are written as metadata, and UnitY is also appended after each set
        /// limit. ReadFile does not read either one back.
        /// </summary>
        private readonly string UnitX = "min";
        private readonly string UnitYStr = "# Unit_Y";
        private readonly string UnitY = "%";

        private readonly string Limits = "# Limits";
        private readonly string CustomerStiffnessUpperLimit = "# Customer Stiffness Upper Limit";
        private readonly string CustomerStiffnessLowerLimit = "# Customer Stiffness Lower Limit";

        private readonly string Points = "# Points";
        private readonly string OperationTime = "OperationTime";
        private readonly string Inlet = "Inlet";
        private readonly string Outlet = "Outlet";
        private readonly string ReferenceOperationTime = "# Reference OperationTime";


        /// <summary>
        /// The context is set once in the constructor and used only to show message boxes.
        /// </summary>
        private VerificationFunctionContext functionContext;

        #endregion Fields
    }
}
