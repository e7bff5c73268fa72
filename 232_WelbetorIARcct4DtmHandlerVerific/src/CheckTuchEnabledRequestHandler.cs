using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Threading;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Fdt.Datatypes;
using Welbetor.IA.Rcct.Dtm.Message.EventMessage;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// Handles CheckTuhcEnabledDtmRequestMessage by writing the start command to parameter 7002000,
    /// then waiting on tuchEvent until a read of that parameter returns index 0 or fails. The UI is
    /// told through TuCHEnableEventMessage.
    /// </summary>
    public sealed class CheckTuchEnabledRequestHandler : DtmRequestHandler
    {
        private System.Timers.Timer timerTakeReference;
        private System.Timers.Timer timerEnableTuhC;
        private AutoResetEvent tuchEvent;

        /// <summary>
        /// The response is created with false and null before any device work and is returned
        /// unchanged. When the message is not this type and no successor exists, that same response
        /// is returned; no exception is thrown.
        /// </summary>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            CheckTuhcEnabledDtmRequestMessage request = requestMessage as CheckTuhcEnabledDtmRequestMessage;
            CheckTuhcEnabledDtmResponseMessage response = new CheckTuhcEnabledDtmResponseMessage(false, null);

            if (request == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

            }
            else
            {
                // A new event is made per request, unsignaled, so a Set from an earlier request
                // cannot release this wait.
                tuchEvent = new AutoResetEvent(false);
                // This blocks the calling thread until a timer callback signals tuchEvent. If the
                // check never reads index 0 and no read fails, the call does not return.
                StartHealthCheck();
            }

            return response;


        }

        /// <summary>
        /// Nothing in the shown code calls this. It writes index 2 to 7002000 and then polls every
        /// 5000 ms. When the parameter reads index 0, it stops polling and starts the health check.
        /// </summary>
        private void TakeReference()
        {
            //Create timer for take refrence
            timerTakeReference = new System.Timers.Timer(5000) { Enabled = true };
            var writeRequestId = Guid.NewGuid();
            var requests = new List<WriteRequestInfo>();
            var refValue = new EnumValue(new Fdt.Datatypes.EnumEntry(2u, "Take Reference"));
            requests.Add(new WriteRequestInfo(writeRequestId, Parameter.GetSpecificParameter(7002000)) { Value = refValue });
            try
            {
                IAsyncResult asyncResult = Adaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);
                var response = Adaptor.DeviceDataAccess.EndWrite(asyncResult).ToList();
                if (response != null && response.Count > 0 && response[0].ID == writeRequestId && response[0].ErrorInfo == null)
                {
                    // The handler is attached only after a successful write. Until then the
                    // enabled timer can fire with no handler, so nothing happens.
                    timerTakeReference.Elapsed += new ElapsedEventHandler(OnTakeRefElapsed);
                    timerTakeReference.Start();
                    tuchEvent.WaitOne();//Wait
                    timerTakeReference.Stop();
                }
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Writes index 1 to parameter 7002000. It only waits or signals if the device accepts the
        /// write for this request id. A failed write or an exception returns at once without
        /// signaling the UI.
        /// </summary>
        private void StartHealthCheck()
        {
            var writeRequestId = Guid.NewGuid();
            var requests = new List<WriteRequestInfo>();
            var value = new EnumValue(new Fdt.Datatypes.EnumEntry(1u, "Start Tube Health Check"));
            requests.Add(new WriteRequestInfo(writeRequestId, Parameter.GetSpecificParameter(7002000)) { Value = value });
            try
            {
                IAsyncResult asyncResult = Adaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);
                var response = Adaptor.DeviceDataAccess.EndWrite(asyncResult).ToList();
                if (response != null && response.Count > 0 && response[0].ID == writeRequestId && response[0].ErrorInfo == null)
                {

                    // An immediate read covers a device that finishes before the first timer tick.
                    // Without it, the caller would wait at least one 5000 ms interval.
                    var isFinishChecking = ReadTucH();
                    if (isFinishChecking)
                    {
                        // Set here comes before any WaitOne on this path, so no thread is blocked
                        // yet. The event stays signaled until the next WaitOne takes it.
                        tuchEvent.Set();//Signaled
                        Adaptor.SetUiFunctionEvent(new TuCHEnableEventMessage(null)); //Event enable TUCH
                    }

                    else
                    {
                        // The timer polls every 5000 ms on a thread-pool thread. The thread in
                        // WaitOne below is released by OnTimerEnableTuhCElapsed or by a failed read.
                        timerEnableTuhC = new System.Timers.Timer(5000);
                        timerEnableTuhC.Elapsed += new ElapsedEventHandler(OnTimerEnableTuhCElapsed);
                        timerEnableTuhC.Start();
                        tuchEvent.WaitOne();//Wait
                        timerEnableTuhC.Stop();
                    }

                }
            }
            catch (Exception)
            {

            }


        }

        /// <summary>
        /// Returns true only when 7002000 reads enum index 0, meaning the check has finished. Any
        /// other index, or an empty response, returns false. On an exception it logs, sends the
        /// error to the UI, releases the waiting request and returns false.
        /// </summary>
        private bool ReadTucH()
        {
            bool isChecking = false;

            var readRequestId = Guid.NewGuid();
            var requests = new List<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ReadRequestInfo >();
            var request = new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ReadRequestInfo(readRequestId, Parameter.GetSpecificParameter(7002000), 0, DataAttributeType.Value);
            requests.Add(request);

            try
            {
                IAsyncResult asyncResult = Adaptor.DeviceDataAccess.BeginRead(requests, null, null, null);
                var responses = Adaptor.DeviceDataAccess.EndRead(asyncResult).ToList();
                if (responses != null && responses.Count > 0)
                {
                    var readResponse = (ReadResponseInfo)responses[0];
                    EnumEntry entryValue = (readResponse.DataValue as EnumValue).Value;
                    if (entryValue.Index == 0)
                        isChecking = true;
                }

            }
            catch (Exception ex)
            {
                Welbetor.IA.Rcct.Common.LoggerUtility.Log(ex.Message, ex.StackTrace);
                Adaptor.SetUiFunctionEvent(new TuCHEnableEventMessage(new Welbetor.IA.Rcct.Common.DataTypes.ErrorInformation(ex.Message, ex.StackTrace)));
                tuchEvent.Set();
            }

            return isChecking;

        }

        private void OnTakeRefElapsed(object sender, ElapsedEventArgs e)
        {
            // If a read runs longer than 5000 ms, elapsed callbacks can overlap.
            var isChecking = ReadTucH();
            if (isChecking)
            {
                timerTakeReference.Stop();
                timerTakeReference.Dispose();
                // StartHealthCheck runs here on the timer thread and blocks that thread until its
                // own wait is released.
                StartHealthCheck();
            }

        }

        private void OnTimerEnableTuhCElapsed(object sender, ElapsedEventArgs e)
        {
            var isChecking = ReadTucH();
            if (isChecking)
            {
                // Stop and Dispose come before Set so that no further tick can signal the event
                // again after the waiter has been released.
                timerEnableTuhC.Stop();
                timerEnableTuhC.Dispose();
                tuchEvent.Set();//Signaled
                Adaptor.SetUiFunctionEvent(new TuCHEnableEventMessage(null)); //Event enable TUCH
            }

        }
    }
}
