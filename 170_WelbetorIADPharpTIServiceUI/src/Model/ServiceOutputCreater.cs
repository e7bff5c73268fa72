/*
 * Produces the whole text output by walking OutputFormat.Lines in order and letting the line
 * factory append each line to one StringBuilder. Both objects are required at construction and
 * cannot be replaced afterwards.
 */
using System;
using System.Text;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    public class ServiceOutputCreater
    {

        public OutputFormat OutputFormat { get; private set; }

        public OutputLineFactory LineFactory { get; private set; }

        public ServiceOutputCreater(OutputFormat outputFormat, OutputLineFactory lineFactory)
        {
            if (outputFormat == null)
            {
                throw new ArgumentNullException("outputFormat");
            }

            if (lineFactory == null)
            {
                throw new ArgumentNullException("lineFactory");
            }

            this.OutputFormat = outputFormat;
            this.LineFactory = lineFactory;
        }

        public string CreateOutput()
        {
            StringBuilder ret = new StringBuilder();
            // Lines render in layout order, and each factory call appends zero or more
            // newline-terminated text lines.
            foreach (var line in this.OutputFormat.Lines)
            {
                LineFactory.CreateOutputLine(ret, line);
            }
            return ret.ToString();
        }
    }
}
