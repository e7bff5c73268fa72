/*
 * Static helpers with no shared state, used for table ranges, curve fits, CSV reports and saved
 * state. Steps spreads evenly spaced values and FitQuadratic fits a least-squares quadratic by
 * Gauss-Jordan elimination. CheckCsvPath guards WriteCsv, which writes report text that callers
 * can build from Line's name,value rows. WriteObject and ReadObject round-trip an object through
 * DataContractSerializer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Welbetor.IA.Dyf.Fcw.Calculations
{
    /// <summary>
    /// What the DYF and the FCW engines work out alike: the table steps and fits, the report
    /// lines and files and the saved state.
    /// </summary>
    public static class CalculationHelper
    {
        public static int Count(List<double> list)
        {
            // A null list counts as empty.
            return list == null ? 0 : list.Count;
        }

        public static double Span(List<double> list, int count)
        {
            // Only the first count values are used; for example {3, 1, 4} with count 2 gives 3 - 1
            // = 2. With count 0, Max has no values and throws.
            return list.Take(count).Max() - list.Take(count).Min();
        }

        /// <summary>
        /// count values from first to last, evenly spaced; one value when they are equal.
        /// </summary>
        public static double[] Steps(double first, double last, int count)
        {
            // Equal endpoints or fewer than two steps collapse to a single value, last.
            if (first == last || count < 2)
            {
                return new[] { last };
            }

            // Multiplying before dividing keeps the steps fractional; for example first 0, last 10
            // and count 3 give 0, 5, 10.
            return Enumerable.Range(0, count).Select(i => first + (last - first) * i / (count - 1)).ToArray();
        }

        /// <summary>
        /// Least-squares fit y = a + b x + c x^2 (c = 0 with two points); null when the normal
        /// equations are singular.
        /// </summary>
        public static double[] FitQuadratic(double[] x, double[] y)
        {
            int n = x.Length;
            if (n == 2)
            {
                // Two points fix a straight line exactly, so the quadratic term is zero.
                double b2 = (y[1] - y[0]) / (x[1] - x[0]);
                return new[] { y[0] - b2 * x[0], b2, 0.0 };
            }

            // Augmented normal equations [sum p p^T | sum p y] with p = (1, x, x^2); column 3
            // holds the right-hand side.
            double[,] m = new double[3, 4];
            for (int i = 0; i < n; i++)
            {
                double[] p = { 1, x[i], x[i] * x[i] };
                for (int r = 0; r < 3; r++)
                {
                    for (int c = 0; c < 3; c++)
                    {
                        m[r, c] += p[r] * p[c];
                    }

                    m[r, 3] += p[r] * y[i];
                }
            }

            // Partial pivoting swaps the row with the largest magnitude in this column into place,
            // so the row used to divide is as large as possible.
            for (int col = 0; col < 3; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < 3; r++)
                {
                    if (Math.Abs(m[r, col]) > Math.Abs(m[pivot, col]))
                    {
                        pivot = r;
                    }
                }

                // A vanishing pivot means the system has no unique solution, for example when all
                // x are equal.
                if (Math.Abs(m[pivot, col]) < 1E-300)
                {
                    return null;
                }

                for (int c = 0; c < 4; c++)
                {
                    double t = m[col, c];
                    m[col, c] = m[pivot, c];
                    m[pivot, c] = t;
                }

                // Clearing this column from every other row, not just the rows below, leaves a
                // diagonal matrix, so no back-substitution is needed.
                for (int r = 0; r < 3; r++)
                {
                    if (r != col)
                    {
                        double f = m[r, col] / m[col, col];
                        for (int c = col; c < 4; c++)
                        {
                            m[r, c] -= f * m[col, c];
                        }
                    }
                }
            }

            // Each coefficient is its right-hand side divided by its diagonal entry, giving {a, b,
            // c}.
            return new[] { m[0, 3] / m[0, 0], m[1, 3] / m[1, 1], m[2, 3] / m[2, 2] };
        }

        public static void CheckCsvPath(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath");
            }

            // The extension check ignores case, so ".CSV" passes.
            if (!string.Equals(Path.GetExtension(filePath), ".csv", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The report file must be a .csv file.", "filePath");
            }
        }

        /// <summary>
        /// Writes text to the .csv file, creating its folder, and returns the text.
        /// </summary>
        public static string WriteCsv(string filePath, string text)
        {
            CheckCsvPath(filePath);
            string directory = Path.GetDirectoryName(filePath);
            // A bare file name has no folder part, so nothing is created.
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }

            File.WriteAllText(filePath, text, Encoding.UTF8);
            return text;
        }

        public static string Line(CultureInfo culture, string name, object value)
        {
            string text = Convert.ToString(value, culture) ?? string.Empty;
            // Values holding a comma, quote or newline are quoted with inner quotes doubled; for
            // example a"b,c becomes "a""b,c". The culture also sets the decimal separator, so 1.5
            // under a comma-decimal culture becomes "1,5".
            if (text.IndexOfAny(new[] { ',', '"', '\n' }) >= 0)
            {
                text = "\"" + text.Replace("\"", "\"\"") + "\"";
            }

            return name + "," + text;
        }

        public static byte[] WriteObject<T>(T value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new DataContractSerializer(typeof(T)).WriteObject(stream, value);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads a T written by WriteObject; returns null when it is read, else why it is not.
        /// </summary>
        public static string ReadObject<T>(byte[] data, out T read) where T : class
        {
            read = null;
            if (data == null || data.Length == 0)
            {
                return "The file is empty.";
            }

            try
            {
                using (MemoryStream stream = new MemoryStream(data))
                {
                    // The as cast yields null when the data holds another type, which the last
                    // line reports.
                    read = new DataContractSerializer(typeof(T)).ReadObject(stream) as T;
                }
            }
            catch (SerializationException exception)
            {
                return exception.Message;
            }
            catch (XmlException exception)
            {
                return exception.Message;
            }

            return read == null ? "The file holds no flow configuration." : null;
        }
    }
}
