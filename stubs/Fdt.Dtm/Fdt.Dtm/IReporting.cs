// Stand-in for the FDT 2 standard library type Fdt.Dtm.IReporting: the reports a DTM offers and their generation into a directory.
using System;
using Fdt.Dtm.Reporting;

namespace Fdt.Dtm
{
    public interface IReporting
    {
        ReportInfo Reports { get; }

        IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelGenerateReport(IAsyncResult asyncResult);

        string EndGenerateReport(IAsyncResult asyncResult);
    }
}
