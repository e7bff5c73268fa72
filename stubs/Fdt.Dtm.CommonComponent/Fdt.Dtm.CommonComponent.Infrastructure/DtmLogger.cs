// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Infrastructure.DtmLogger: the logger of a DTM instance: writes each entry with its level and the type of the logging object to a text writer.
using System;
using System.Globalization;
using System.IO;
using Fdt.Dtm.CommonComponent.Contract;

namespace Fdt.Dtm.CommonComponent.Infrastructure
{
    public class DtmLogger : IDtmLogger
    {
        private readonly TextWriter _Writer;
        private readonly bool _Verbose;

        public DtmLogger(TextWriter writer, bool verbose)
        {
            _Writer = writer;
            _Verbose = verbose;
        }

        public void LogError(object context, Exception exception, string messageFormat, params object[] args)
        {
            Write("Error", context, Format(messageFormat, args) + " " + exception);
        }

        public void LogError(object context, string messageFormat, params object[] args)
        {
            Write("Error", context, Format(messageFormat, args));
        }

        public void LogError(object context, Exception exception, string message)
        {
            Write("Error", context, message + " " + exception);
        }

        public void LogError(object context, string message)
        {
            Write("Error", context, message);
        }

        public void LogInfo(object context, string messageFormat, params object[] args)
        {
            Write("Info", context, Format(messageFormat, args));
        }

        public void LogInfo(object context, string message)
        {
            Write("Info", context, message);
        }

        public void LogVerbose(object context, string messageFormat, params object[] args)
        {
            if (_Verbose)
            {
                Write("Verbose", context, Format(messageFormat, args));
            }
        }

        public void LogVerbose(object context, string message)
        {
            if (_Verbose)
            {
                Write("Verbose", context, message);
            }
        }

        private static string Format(string messageFormat, object[] args)
        {
            return args == null || args.Length == 0 ? messageFormat : string.Format(CultureInfo.InvariantCulture, messageFormat, args);
        }

        private void Write(string level, object context, string message)
        {
            lock (_Writer)
            {
                _Writer.WriteLine("{0} [{1}] {2}: {3}", DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture), level, context == null ? "-" : context.GetType().Name, message);
            }
        }
    }
}
