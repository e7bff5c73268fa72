/*
 * Serves trend data requests: the handler puts the device into service mode, reads a block of
 * graph and limit parameters through TrendDataDeviceAccess, then leaves service mode. It answers
 * with the data, or with a failed response. Requests of other types pass to the successor.
 * TrendDataDeviceAccess builds one read batch of 62 parameters in CreateReadRequests and turns the
 * answer into inlet and outlet series, a reference time and symmetric limits in ParseReadResponse.
 * The handler reaches both through the inherited Read and then checks HasCommunicationError;
 * entering must succeed before the read, and leaving follows only a read without communication
 * error.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    public sealed class TrendDataReuqestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Set during each call of LoadDataFromDevice and used there to decide whether to leave
        /// service mode.
        /// </summary>
        private bool hasCommunicationError = false;

        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            var requestDetail = requestMessage as TrendDataReuqestMessage;
            var responseDetail = default(TrendDataResponseMessage);

            // The request is not a trend data request, so it goes to the successor; with no
            // successor the result is null.
            if (requestDetail == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                responseDetail = this.LoadDataFromDevice(responseDetail);
            }

            return responseDetail;
        }

        /// <summary>
        /// The response passed in is never read, because a new message is always built and
        /// returned.
        /// </summary>
        private TrendDataResponseMessage LoadDataFromDevice(TrendDataResponseMessage response)
        {
            bool enterServiceSuccessed = false;
            // Starts as true so that a skipped leave does not by itself fail the response.
            bool leaveServiceSuccessed = true;
            TrendData data = null;
            var service = new ServiceModeOperation(this.Adaptor.DeviceDataAccess);
            try
            {
                // A false return means the write failed or reported errors, so the read is
                // skipped.
                if (service.EnterServiceMode())
                {
                    enterServiceSuccessed = true;
                    this.hasCommunicationError = false;
                    // An exception from the read is logged and leaves data null, which fails the
                    // response below. hasCommunicationError stays false in that case, so leaving
                    // service mode is still attempted.
                    try
                    {
                        var readTrendData = new TrendDataDeviceAccess(this.Adaptor.DeviceDataAccess, this.Parameter);
                        data = readTrendData.Read();
                        this.hasCommunicationError = readTrendData.HasCommunicationError;
                    }
                    catch (Exception ex)
                    {
                        LoggerUtility.Log(ex.Message, ex.StackTrace);
                    }

                    // On a communication error the leave write is skipped, and
                    // leaveServiceSuccessed keeps its starting value of true.
                    if (!this.hasCommunicationError)
                    {
                        leaveServiceSuccessed = service.LeaveServiceMode();
                        this.hasCommunicationError = service.HasCommunicationError;
                    }
                }
                else
                {
                    this.hasCommunicationError = service.HasCommunicationError;
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }

            // Success needs entry done, data read and the leave not failed. For example, entry
            // true and data read but a leave that returns false give IsSuccessed false and no
            // data.
            if (enterServiceSuccessed && data != null && leaveServiceSuccessed != false)
            {
                response = new TrendDataResponseMessage() { Data = data, IsSuccessed = true };
            }
            else
            {
                response = new TrendDataResponseMessage() { IsSuccessed = false };
            }

            return response;
        }
    }

    internal class TrendDataDeviceAccess : BaseDataAccess<TrendData>
    {
        /// <summary>
        /// Each graph range spans 20 ids, start to end inclusive. ParseReadResponse pairs the three
        /// ranges by offset, so they must stay the same length.
        /// </summary>
        private const int RequestDensityId = 7002036;
        private const int CustomerStiffnessId = 7002234;
        private const int Sk20GraphStartId = 7003100;
        private const int Sk20GraphEndId = 7003119;
        private const int Sk20ReverseGraphStartId = 7003200;
        private const int Sk20ReverseGraphEndId = 7003219;
        private const int Ftc1GraphStartId = 7003300;
        private const int Ftc1GraphEndId = 7003319;

        private IDeviceDataAccess deviceDataAccess;
        private RcctParameterConfiguration parameter;
        /// <summary>
        /// Overrides the base member with the device access passed to the constructor.
        /// </summary>
        public override IDataAccess DataAccess
        {
            get { return this.deviceDataAccess; }
        }

        public RcctParameterConfiguration Parameter
        {
            get { return this.parameter; }
        }

        /// <summary>
        /// Both arguments are required; a null for either throws ArgumentNullException naming that
        /// argument.
        /// </summary>
        public TrendDataDeviceAccess(IDeviceDataAccess access, RcctParameterConfiguration parameters)
        {
            if (access == null)
            {
                throw new ArgumentNullException("access");
            }
            else if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            this.deviceDataAccess = access;
            this.parameter = parameters;
        }

        /// <summary>
        /// This type only reads, so no write requests are built.
        /// </summary>
        protected override List<WriteRequestInfo> CreateWriteRequests(TrendData data)
        {
            return null;
        }

        protected override List<ReadRequestInfo> CreateReadRequests()
        {
            // All 62 requests share one Guid: 2 single values plus three ranges of 20.
            var id = Guid.NewGuid();
            var requests = new List<ReadRequestInfo>();

            var read = new ReadRequestInfo(id, this.Parameter.GetSpecificParameter(RequestDensityId), 0u, DataAttributeType.Value);
            requests.Add(read);
            requests.Add(new ReadRequestInfo(id, this.Parameter.GetSpecificParameter(CustomerStiffnessId), 0u, DataAttributeType.Value));

            for (int parameterId = Sk20GraphStartId; parameterId <= Sk20GraphEndId; parameterId++)
            {
                read = new ReadRequestInfo(id, this.Parameter.GetSpecificParameter(parameterId), 0u, DataAttributeType.Value);
                requests.Add(read);
            }

            for (int parameterId = Sk20ReverseGraphStartId; parameterId <= Sk20ReverseGraphEndId; parameterId++)
            {
                read = new ReadRequestInfo(id, this.Parameter.GetSpecificParameter(parameterId), 0u, DataAttributeType.Value);
                requests.Add(read);
            }

            for (int parameterId = Ftc1GraphStartId; parameterId <= Ftc1GraphEndId; parameterId++)
            {
                read = new ReadRequestInfo(id, this.Parameter.GetSpecificParameter(parameterId), 0u, DataAttributeType.Value);
                requests.Add(read);
            }

            return requests;
        }

        /// <summary>
        /// One inlet and one outlet point per stored result: the time is the operating time of the
        /// result (Ftc1 graph ids), the values the SK20 and SK20 reverse graph entries. The reference
        /// is placed at the reference operating time, and the limits are plus and minus the
        /// stiffness limit.
        /// </summary>
        protected override TrendData ParseReadResponse(List<ReadResponseInfo> list)
        {
            var helper = new CreatTuHCVerificationItems();
            var data = new TrendData() { InletValues = new List<MeanValue>(), OutletValues = new List<MeanValue>() };
            // i runs from 0 to 19. For example, i = 3 pairs the time from 7003303 with the inlet
            // value from 7003103 and the outlet value from 7003203.
            for (int i = 0; i <= Sk20GraphEndId - Sk20GraphStartId; i++)
            {
                double time = helper.CreateTuHCOperationTime(GetReadResponseInfo(list, Ftc1GraphStartId + i));
                data.InletValues.Add(new MeanValue() { Time = time, Value = helper.CreateInletStiffnessChange(GetReadResponseInfo(list, Sk20GraphStartId + i)) });
                data.OutletValues.Add(new MeanValue() { Time = time, Value = helper.CreateOutletStiffnessChange(GetReadResponseInfo(list, Sk20ReverseGraphStartId + i)) });
            }

            // The reference time comes from the CustomerStiffnessId entry; only Time is set, and
            // Value keeps its default.
            data.ReferenceValue = new MeanValue() { Time = helper.CreateTuHCOperationTime(GetReadResponseInfo(list, CustomerStiffnessId)) };
            // The limit is taken from the RequestDensityId entry through the inlet conversion. For
            // example, a converted 2.5 gives an UpperLimit of 2.5 and a LowerLimit of -2.5.
            double limit = helper.CreateInletStiffnessChange(GetReadResponseInfo(list, RequestDensityId));
            data.UpperLimit = limit;
            data.LowerLimit = -limit;
            return data;
        }

        /// <summary>
        /// Does the same lookup as the sensor range handler: it matches by the ID of the configured
        /// parameter and returns null when the entry has error info.
        /// </summary>
        private ReadResponseInfo GetReadResponseInfo(List<ReadResponseInfo> list, int rcctParameterId)
        {
            var parameter = this.Parameter.GetSpecificParameter(rcctParameterId);
            var result = list.Find(r => r.Parameter.ID == parameter.ID);
            if (result.ErrorInfo == null)
            {
                return result;
            }

            return null;
        }
    }
}
