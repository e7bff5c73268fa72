// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.IDtmLogger: the DTM's logger.
using System;

namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IDtmLogger
    {
        void LogError(object context, Exception exception, string messageFormat, params object[] args);

        void LogError(object context, string messageFormat, params object[] args);

        void LogError(object context, Exception exception, string message);

        void LogError(object context, string message);

        void LogInfo(object context, string messageFormat, params object[] args);

        void LogInfo(object context, string message);

        void LogVerbose(object context, string messageFormat, params object[] args);

        void LogVerbose(object context, string message);
    }
}
