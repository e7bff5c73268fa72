/*
 * Serves two fixed reports through the reporting interface. The constructor builds one ReportInfo
 * that lists both reports. BeginGenerateReport wraps the work in a DtmOperation<string> and starts
 * it on the device model's DtmOperation service. That work writes a constant XHTML text to a fixed
 * file name in the given directory, then reports progress for about five seconds, and deletes the
 * file again if cancelled. CancelGenerateReport and EndGenerateReport cast the IAsyncResult back
 * to DtmOperation<string>, so they need the object that BeginGenerateReport returned.
 */
namespace Fdt.Dtm.Infrastructure
{
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Fdt.Dtm.Reporting;
    using System;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// Reporting dummy class.
    /// </summary>
    public class ReportingDummy : IReporting
    {
        /// <summary>
        /// The report id.
        /// </summary>
        private const int ReportId = 1;
        /// <summary>
        /// The report id 2.
        /// </summary>
        private const int ReportId2 = 2;

        /// <summary>
        /// The report content.
        /// </summary>
        private const string ReportContent = "<BODY><H2>Device Documentation</H2><TABLE width=\"50%\"><THEAD><TD></TD><TD></TD></THEAD><TBODY><TR><TD>Device Tag</TD><TD>ABCDEFG</TD></TR><TR><TD>Date &amp; Time</TD><TD>2012/07/25 16:45:02</TD></TR></TBODY></TABLE><BR clear=\"all\" /><HR /><H3>Process Variables</H3><TABLE class=\"param\" width=\"100%\" border=\"1\" cellspacing=\"0\" cellpadding=\"3\"><THEAD><TR scope=\"col\" bgcolor=\"#cccccc\"><TH class=\"param\">Name</TH><TH class=\"param\">Value</TH><TH class=\"param\">Unit</TH></TR></THEAD><TBODY><TR><TD class=\"param\" width=\"33%\">Tag<BR /></TD><TD class=\"param\" width=\"33%\">ABC     <BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD></TR></TBODY><TBODY><TR><TD class=\"param\" width=\"33%\">Long tag<BR /></TD><TD class=\"param\" width=\"33%\">abcdefg<BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD></TR></TBODY><TBODY><TR><TD class=\"param\" width=\"33%\">Unit<BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD></TR></TBODY><TBODY><TR><TD class=\"param\" width=\"33%\">Xfer fnctn<BR /></TD><TD class=\"param\" width=\"33%\">Linear<BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD></TR></TBODY><TBODY><TR><TD class=\"param\" width=\"33%\">Pres Damp<BR /></TD><TD class=\"param\" width=\"33%\">0.51<BR /></TD><TD class=\"param\" width=\"33%\">s<BR /></TD></TR></TBODY><TBODY><TR><TD class=\"param\" width=\"33%\">Low cut<BR /></TD><TD class=\"param\" width=\"33%\">10.00<BR /></TD><TD class=\"param\" width=\"33%\">%<BR /></TD></TR></TBODY><TBODY><TR><TD class=\"param\" width=\"33%\">Low cut mode<BR /></TD><TD class=\"param\" width=\"33%\">Linear<BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD></TR></TBODY><TBODY><TR><TD class=\"param\" width=\"33%\">H/L Swap<BR /></TD><TD class=\"param\" width=\"33%\">Normal<BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD></TR></TBODY><TBODY><TR><TD class=\"param\" width=\"33%\">LRV<BR /></TD><TD class=\"param\" width=\"33%\">-135.01<BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD></TR></TBODY><TBODY><TR><TD class=\"param\" width=\"33%\">URV<BR /></TD><TD class=\"param\" width=\"33%\">172.51<BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD></TR></TBODY><TBODY><TR><TD class=\"param\" width=\"33%\">Unit<BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD></TR></TBODY><TBODY><TR><TD class=\"param\" width=\"33%\">LSL<BR /></TD><TD class=\"param\" width=\"33%\">-750.06<BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD></TR></TBODY><TBODY><TR><TD class=\"param\" width=\"33%\">USL<BR /></TD><TD class=\"param\" width=\"33%\">750.06<BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD></TR></TBODY><TBODY><TR><TD class=\"param\" width=\"33%\">Min span<BR /></TD><TD class=\"param\" width=\"33%\">3.75<BR /></TD><TD class=\"param\" width=\"33%\"><BR /></TD></TR></TBODY></TABLE></DIV></BODY></HTML>";
        
        /// <summary>
        /// The report content.
        /// </summary>
        private const string ReportContent2 = "<body><h1>EJX HART7 Offline Parameter Information</h1></body>";

        /// <summary>
        /// The report file name.
        /// </summary>
        private const string ReportFileName = "OnlineParameter.xhtml";
        /// <summary>
        /// The report file name.
        /// </summary>
        private const string ReportFileName2 = "OfflineParameter.xhtml";

        /// <summary>
        /// The report info.
        /// </summary>
        private ReportInfo _ReportInfo;

        /// <summary>
        /// The device model.
        /// </summary>
        private DeviceModel _DeviceModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportingDummy"/> class.
        /// </summary>
        /// <param name="deviceModel">
        /// The device model.
        /// </param>
        public ReportingDummy(DeviceModel deviceModel)
        {
            // Kept so BeginGenerateReport can reach DtmComponent.DtmOperation to start the
            // generation work.
            this._DeviceModel = deviceModel;
            _ReportInfo = new ReportInfo();
            _ReportInfo.AvailableReports = new FdtList<ReportItem>();
            // The id given here must match a branch in the BeginGenerateReport lambda; an id with
            // no branch makes generation throw FdtOperationFailedException.
            ExecutableReport report = new ExecutableReport("Online Parameter", true, ReportId);
            report.ApplicationId = Fdt.ApplicationId.HART7;

            // The second report differs from the first in its id, its flag and its application id,
            // and is matched by the ReportId2 branch.
            ExecutableReport report2 = new ExecutableReport("Offline Parameter", false, ReportId2);
            report2.ApplicationId = Fdt.ApplicationId.HART7_OFF;

            // AvailableReports keeps insertion order, so the online report comes before the
            // offline one.
            _ReportInfo.AvailableReports.Add(report);
            _ReportInfo.AvailableReports.Add(report2);
        }

        /// <summary>
        /// Begins the generate report.
        /// </summary>
        /// <param name="reportId">
        /// The report id.
        /// </param>
        /// <param name="directoryPath">
        /// The directory path.
        /// </param>
        /// <param name="progress">
        /// The progress.
        /// </param>
        /// <param name="callback">
        /// The callback.
        /// </param>
        /// <param name="asyncState">
        /// The async state.
        /// </param>
        /// <returns>
        /// An asynchronous result that references this async operation.
        /// </returns>
        public IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The lambda captures reportId, directoryPath, progress and asyncState and runs only
            // once Start is called. The callback goes to the operation, and asyncState goes only
            // to the progress calls.
            DtmOperation<string> asyncResult = new DtmOperation<string>(
                  "GenerateReport",
                  (context, cancelToken) =>
                  {
                      if (reportId == ReportId)
                      {
                          // The file is written in full before any progress is reported, so the
                          // loop below only paces progress. File.CreateText replaces an existing
                          // file of the same name.
                          StreamWriter sw = File.CreateText(Path.Combine(directoryPath.LocalPath, ReportFileName));
                          sw.WriteLine(ReportContent);
                          sw.Close();
                          sw.Dispose();
                          // Reports steps 0 to 99 with a 50 ms sleep after each, about 5 s in
                          // total. Cancellation is checked after each report. For example, if a
                          // cancel arrives during the sleep after step 10, step 11 is still
                          // reported and then the loop breaks.
                          for (int iLoop = 0; iLoop < 100; iLoop++)
                          {
                              progress(new ProgressInfo(iLoop), asyncState);
                              if (cancelToken.IsCancellationRequested)
                              {
                                  break;
                              }
                              Thread.Sleep(50);
                          }
                          // 100 is reported even after a cancel, because this line runs before the
                          // cancellation check.
                          progress(new ProgressInfo(100), asyncState);

                          // On cancel, the written file is removed and
                          // ThrowIfCancellationRequested throws OperationCanceledException, so no
                          // file name is returned.
                          if (cancelToken.IsCancellationRequested)
                          {
                              File.Delete(Path.Combine(directoryPath.LocalPath, ReportFileName));
                              cancelToken.ThrowIfCancellationRequested();
                          }

                          // Only the bare file name is returned, not the full path, so the caller
                          // must combine it with the directory it passed in.
                          return ReportFileName;
                      }
                      else if (reportId == ReportId2)
                      {
                          // Same write, progress and cancel sequence as the first branch, but with
                          // the second file name and content.
                          StreamWriter sw = File.CreateText(Path.Combine(directoryPath.LocalPath, ReportFileName2));
                          sw.WriteLine(ReportContent2);
                          sw.Close();
                          sw.Dispose();
                          for (int iLoop = 0; iLoop < 100; iLoop++)
                          {
                              progress(new ProgressInfo(iLoop), asyncState);
                              if (cancelToken.IsCancellationRequested)
                              {
                                  break;
                              }
                              Thread.Sleep(50);
                          }
                          progress(new ProgressInfo(100), asyncState);

                          if (cancelToken.IsCancellationRequested)
                          {
                              // Deletes only the second report's file, which matches the file this
                              // branch wrote.
                              File.Delete(Path.Combine(directoryPath.LocalPath, ReportFileName2));
                              cancelToken.ThrowIfCancellationRequested();
                          }

                          return ReportFileName2;
                      }

                      // Reached for any other id, such as 0 or 3; no file is written and the
                      // operation fails.
                      throw new FdtOperationFailedException("Invalid report id found.");
                  },
                  callback);
            // Started as asynchronous, so this method returns at once while the lambda runs. The
            // returned object is the handle that CancelGenerateReport and EndGenerateReport
            // expect.
            this._DeviceModel.DtmComponent.DtmOperation.Start(asyncResult, DtmOperationExecutionType.Asynchronous);
            return asyncResult;
        }

        /// <summary>
        /// Cancels the generate report.
        /// </summary>
        /// <param name="asyncResult">
        /// The async result.
        /// </param>
        public void CancelGenerateReport(IAsyncResult asyncResult)
        {
            ((DtmOperation<string>)asyncResult).Cancel();
        }

        /// <summary>
        /// Ends the generate report.
        /// </summary>
        /// <param name="asyncResult">
        /// The async result.
        /// </param>
        /// <returns>
        /// The report file name.
        /// </returns>
        public string EndGenerateReport(IAsyncResult asyncResult)
        {
            // The cast throws InvalidCastException for any IAsyncResult not created by
            // BeginGenerateReport. GetResult yields the file name that the lambda returned.
            return ((DtmOperation<string>)asyncResult).GetResult();
        }

        /// <summary>
        /// Gets the report types.
        /// </summary>
        public ReportInfo Reports
        {
            get
            {
                // Returns the same instance built in the constructor on every call, so changes a
                // caller makes to its list are seen by later callers.
                return _ReportInfo;
            }
        }
    }
}
