/*
 * Handles a confirmed download request by reading parameters from a backup file, grouping them
 * into write batches and writing those batches to the device, with progress reported through the
 * adaptor's UI event. Any other request type is passed to the successor in the chain.
 * ProcessDtmMessage asks the subclass for the parameter list, and CreateWriteRequestGroupList
 * filters, sorts and chunks it into groups that share one access mode. One of three strategies
 * then writes each group in turn through DownloadParameters, switching the device into service or
 * factory mode around the writes as the strategy requires. Subclasses supply the parameter list,
 * the starting progress message and the group size.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;

using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;

using Welbetor.IA.Rcct.Dtm.Message.EventMessage;


namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
    public abstract class ConfirmedParamDownloadRequestHandlerBase : DtmRequestHandler
    {
        /// <summary>
        /// NeedFactoryMode wins over NeedSerivceMode when both are set; when neither is set the
        /// custom strategy is used, which switches modes per group.
        /// </summary>
        public virtual bool NeedFactoryMode { get; set; }
        public virtual bool NeedSerivceMode { get; set; }

        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            AdvancedFunctionDtmResponseMessage response = null;

            // Anything other than a ConfirmedDownloadRequest goes to the successor; when there is
            // no successor the method returns null.
            if (!(requestMessage is ConfirmedDownloadRequest))
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
                if (requestMessage is ConfirmedDownloadRequest)
                {
                    try
                    {
                        // Progress starts at 1 percent, DownloadParameters reports values from
                        // there up to at most 99, and 100 is sent only once the download has ended
                        // or thrown.
                        this.updateProgress(new Fdt.ProgressInfo() { PercentComplete = 1, Message = GetStartDownloadingMessage() });

                        // A null or empty path fails before the backup is read or any mode is
                        // entered; progress is left at 1 percent in this branch.
                        if (string.IsNullOrEmpty((requestMessage as ConfirmedDownloadRequest).BackupFileLocation))
                        {
                            ConfirmedDownloadResponse cdResponse = new ConfirmedDownloadResponse(false);
                            cdResponse.Details = "File not specified";
                            return cdResponse;
                        }

                        bool isSucceed = true;

                        //Download the parameters from backup file.
                        List<WriteRequestInfoGroup> writeRquestGroupList = this.CreateWriteRequestGroupList(this.GetDownloadConfigParameters((requestMessage as ConfirmedDownloadRequest).BackupFileLocation));

                        if (this.NeedFactoryMode)
                        {
                            isSucceed = this.DownloadParametersWithFatoryMode(writeRquestGroupList);
                        }
                        else if (this.NeedSerivceMode)
                        {
                            isSucceed = this.DownloadParametersWithServiceMode(writeRquestGroupList);
                        }
                        else
                        {
                            isSucceed = this.DownloadParametersWithCustomMode(writeRquestGroupList);
                        }

                        //do notification
                        this.updateProgress(new Fdt.ProgressInfo(100));
                        // The success response carries no Details; only the exception path fills
                        // them.
                        response = new ConfirmedDownloadResponse(isSucceed);

                    }
                    catch (Exception ex)
                    {
                        //do notification
                        this.updateProgress(new Fdt.ProgressInfo(100));

                        // Exceptions from reading the backup, building groups or writing all land
                        // here and become a failed response whose Details hold the exception
                        // message; the progress bar is closed at 100 before logging.
                        LoggerUtility.Log(ex.Message, ex.StackTrace);
                        response = new ConfirmedDownloadResponse(false);
                        (response as ConfirmedDownloadResponse).Details = ex.Message;
                    }
                }

            return response;
        }


        
        /// <summary>
        /// The returned list is changed in place by CreateWriteRequestGroupList, which removes
        /// entries without a DownloadOrder.
        /// </summary>
        protected abstract List<RcctConfigParametersInfo> GetDownloadConfigParameters(string backupFileLocation);
        protected abstract string GetStartDownloadingMessage();
        /// <summary>
        /// Upper bound on write requests per group; CreateWriteRequestGroupList starts a new group
        /// once the current one reaches it.
        /// </summary>
        protected abstract int GetParametersChunkSize();

        /// <summary>
        /// Service mode is entered before factory mode, and &amp;&amp; short-circuits, so no group
        /// is written unless both entries succeed. Every group is then written directly, whatever
        /// its access attribute. The finally block disables both modes even when entering failed or
        /// a write threw.
        /// </summary>
        protected virtual bool DownloadParametersWithFatoryMode(List<WriteRequestInfoGroup> writeRquestGroupList)
        {
            try
            {
                bool isSuccesfull = ServiceFactoryModeUtility.EnterServiceMode(this.Adaptor);
                isSuccesfull = isSuccesfull && ServiceFactoryModeUtility.EnterFactoryMode(this.Adaptor);
                isSuccesfull = isSuccesfull && this.DownloadParameters(writeRquestGroupList, WriteRequestOnFactoryMode);
                return isSuccesfull;
            }
            finally
            {
                ServiceFactoryModeUtility.DisableServiceFactoryFunctions(this.Adaptor);
            }
        }

        /// <summary>
        /// Service mode is entered once for the whole download; groups marked Factory step into
        /// factory mode and back out again inside WriteRequestOnServiceMode.
        /// </summary>
        protected virtual bool DownloadParametersWithServiceMode(List<WriteRequestInfoGroup> writeRquestGroupList)
        {
            try
            {
                bool isSuccesfull = ServiceFactoryModeUtility.EnterServiceMode(this.Adaptor);
                isSuccesfull = isSuccesfull && this.DownloadParameters(writeRquestGroupList, WriteRequestOnServiceMode);
                return isSuccesfull;
            }
            finally
            {
                ServiceFactoryModeUtility.DisableServiceFactoryFunctions(this.Adaptor);
            }
        }

        /// <summary>
        /// No mode is entered here; each group enters and leaves its own mode in
        /// WriteRequestOnCustomMode.
        /// </summary>
        protected virtual bool DownloadParametersWithCustomMode(List<WriteRequestInfoGroup> writeRquestGroupList)
        {
            return this.DownloadParameters(writeRquestGroupList, WriteRequestOnCustomMode);
        }

        /// <summary>
        /// Writes the groups in list order, sending progress before each one, and stops at the
        /// first group that fails. An empty list returns true without any progress update.
        /// </summary>
        protected virtual bool DownloadParameters(List<WriteRequestInfoGroup> writeRquestGroupList, Func<WriteRequestInfoGroup, bool> doWriteRequestAction)
        {
            bool isSuccesfull = true;

            double processed = 1;
            foreach (WriteRequestInfoGroup group in writeRquestGroupList)
            {
                // Progress is the share of groups reached, counting the current one. With 4 groups
                // the values are 25, 50, 75 and 100, and the last is lowered to 99 so that 100
                // stays reserved for ProcessDtmMessage.
                double value = processed / writeRquestGroupList.Count() * 100.0;

                if (value >= 100)
                {
                    value = value - 1;
                }

                this.updateProgress(new Fdt.ProgressInfo((int)value));
                // Each group's result overwrites the flag, and the loop breaks on false, so the
                // returned value is true only if every group was written.
                isSuccesfull = doWriteRequestAction(group);
                if (!isSuccesfull)
                {
                    break;
                }

               
                processed++;
            }

            return isSuccesfull;
        }

        /// <summary>
        /// Factory mode is already active for the whole download, so the group is written as is.
        /// </summary>
        protected virtual bool WriteRequestOnFactoryMode(WriteRequestInfoGroup group)
        {
            return this.DoWriteRequestToDevice(group.WriteRquests);
        }

        /// <summary>
        /// A Factory group enters factory mode on top of the active service mode, writes, then
        /// disables both modes and re-enters service mode so that the next group starts from
        /// service mode again. Groups of any other mode are written directly.
        /// </summary>
        protected virtual bool WriteRequestOnServiceMode(WriteRequestInfoGroup group)
        {
            bool isSuccesfull = true;

            if (group.AccessAttributes == AccessAtrributes.Factory)
            {
                isSuccesfull = ServiceFactoryModeUtility.EnterFactoryMode(this.Adaptor);
            }

            if (isSuccesfull)
            {
                isSuccesfull = this.DoWriteRequestToDevice(group.WriteRquests);
            }

            if (group.AccessAttributes == AccessAtrributes.Factory)
            {
                ServiceFactoryModeUtility.DisableServiceFactoryFunctions(this.Adaptor);
                // Failing to get back into service mode marks the group failed, which stops
                // DownloadParameters; a successful re-entry keeps the write result.
                isSuccesfull = ServiceFactoryModeUtility.EnterServiceMode(this.Adaptor) ? isSuccesfull : false;
            }
            return isSuccesfull;
        }

        /// <summary>
        /// Custom groups are written without any mode change, Service groups enter service mode,
        /// and Factory groups enter service mode and then factory mode. If entering fails the write
        /// is skipped.
        /// </summary>
        protected virtual bool WriteRequestOnCustomMode(WriteRequestInfoGroup group)
        {
            bool isSuccesfull = true;
            if (group.AccessAttributes == AccessAtrributes.Service)
            {
                isSuccesfull = ServiceFactoryModeUtility.EnterServiceMode(this.Adaptor);
            }
            else if (group.AccessAttributes == AccessAtrributes.Factory)
            {
                isSuccesfull = ServiceFactoryModeUtility.EnterServiceMode(this.Adaptor);
                isSuccesfull = isSuccesfull && ServiceFactoryModeUtility.EnterFactoryMode(this.Adaptor);
            }

            if (isSuccesfull)
            {
                isSuccesfull = this.DoWriteRequestToDevice(group.WriteRquests);
            }

            // Modes are disabled even when entering them failed, so every Service or Factory group
            // leaves the device out of both modes.
            if (group.AccessAttributes == AccessAtrributes.Service || group.AccessAttributes == AccessAtrributes.Factory)
            {
                ServiceFactoryModeUtility.DisableServiceFactoryFunctions(this.Adaptor);
            }

            return isSuccesfull;
        }

        /// <summary>
        /// Writes all requests of a group in one blocking BeginWrite/EndWrite pair. Success means
        /// no response carries ErrorInfo, and an empty response list counts as success.
        /// </summary>
        protected virtual bool DoWriteRequestToDevice(List<WriteRequestInfo> writeRquests)
        {
            bool isSuccesfull = true;

            if (isSuccesfull)
            {
                IAsyncResult asyncResult = base.Adaptor.DeviceDataAccess.BeginWrite(writeRquests, null, null, null);
                var results = base.Adaptor.DeviceDataAccess.EndWrite(asyncResult).ToList();

                // Cast throws InvalidCastException if any result is not a WriteResponseInfo;
                // ProcessDtmMessage catches it as a failed download.
                List<WriteResponseInfo> wResponses = results.Cast<WriteResponseInfo>().ToList();

                if (wResponses.Count > 0)
                {
                    isSuccesfull = !wResponses.Exists(resp => resp.ErrorInfo != null);
                }
            }
            return isSuccesfull;
        }

        /// <summary>
        /// Builds the write groups from the parameter list. A new group starts when the current one
        /// is full or the next parameter's access mode differs. For example, with a chunk size of 2
        /// and modes Custom, Custom, Custom, Service in download order, the groups are [Custom,
        /// Custom], [Custom], [Service]. OrderBy is stable, so parameters with equal DownloadOrder
        /// keep their input order.
        /// </summary>
        protected virtual List<WriteRequestInfoGroup> CreateWriteRequestGroupList(List<RcctConfigParametersInfo> list)
        {
            List<WriteRequestInfoGroup> groupList = new List<WriteRequestInfoGroup>();

            //Filter the unable to be changed parameters
            list.RemoveAll(a => !a.DownloadOrder.HasValue);

            //ReOrder the list by download order.
            List<RcctConfigParametersInfo> sortedList = list.OrderBy<RcctConfigParametersInfo, int?>(a => a.DownloadOrder).ToList(); ;

            WriteRequestInfoGroup group = null;

            foreach (RcctConfigParametersInfo parameter in sortedList)
            {
                if (parameter != null)
                {
                    if (group != null && group.WriteRquests.Count >= this.GetParametersChunkSize())
                    {
                        group = null;
                    }


                    if (group != null && group.AccessAttributes != GetParaemterDonwloadMode(parameter))
                    {
                        group = null;
                    }

                    if (group == null)
                    {
                        group = new WriteRequestInfoGroup();
                        group.AccessAttributes = GetParaemterDonwloadMode(parameter);
                    }

                    // A parameter is dropped when CreateWriteRequestInfo yields null or the group
                    // already holds a request with the same ID.
                    WriteRequestInfo wreq = this.CreateWriteRequestInfo(parameter);
                    if (wreq != null
                        && group.WriteRquests.Find(a => a.ID == wreq.ID) == null
                        && wreq.Value != null)
                    {
                        group.WriteRquests.Add(wreq);
                    }


                    // The same group object stays current across iterations, so Contains keeps it
                    // from being added twice. A group whose requests were all dropped is not added
                    // yet, but it stays current and can still receive later parameters.
                    if (group.WriteRquests.Count > 0 && !groupList.Contains(group))
                    {
                        groupList.Add(group);
                    }
                }

            }

            return groupList;
        }

        /// <summary>
        /// Converts the stored value according to ConfigDatatype. Unlisted datatypes leave Value
        /// null, so null is returned and the caller skips the parameter. The casts throw when the
        /// stored value has another runtime type.
        /// </summary>
        protected virtual WriteRequestInfo CreateWriteRequestInfo(RcctConfigParametersInfo parameter)
        {
            WriteRequestInfo wreq = new WriteRequestInfo(Guid.NewGuid(), new Parameter(parameter.DDVariableName));
            switch (parameter.ConfigDatatype)
            {
                case Datatype.Enumerator:
                    uint index = (parameter.Value as EnumEntryStub).Index;
                    string label = (parameter.Value as EnumEntryStub).Label;
                    Fdt.Datatypes.EnumEntry entry = new Fdt.Datatypes.EnumEntry(index, label);
                    wreq.Value = new EnumValue(entry);
                    break;
                case Datatype.VisibleString:
                    wreq.Value = new StringValue(parameter.Value.ToString());
                    break;
                case Datatype.UInt:
                    wreq.Value = new UIntValue((uint)parameter.Value);
                    break;
                case Datatype.Float:
                    // A value outside float range, such as the double 1e39, converts to infinity
                    // and is sent as NaN instead.
                    float f = Convert.ToSingle(parameter.Value);
                    if (Single.IsInfinity(f))
                    {
                        wreq.Value = new FloatValue(Single.NaN);
                    }
                    else
                    {
                        wreq.Value = new FloatValue(f);
                    }
                    break;
                case Datatype.DateTime:
                    wreq.Value = new DateTimeValue((DateTime)parameter.Value);
                    break;
                case Datatype.BinaryBitArray:
                    wreq.Value = new BinaryBitArrayValue(parameter.Value as System.Collections.BitArray);
                    break;
                default:
                    break;
            }

            if (wreq.Value == null)
            { return null; }
            return wreq;
        }

        /// <summary>
        /// Maps the numeric DownloadMode onto Service or Factory; a missing value or any other
        /// number gives Custom.
        /// </summary>
        protected virtual AccessAtrributes GetParaemterDonwloadMode(RcctConfigParametersInfo parameter)
        {
            AccessAtrributes mode = AccessAtrributes.Custom;
            if (parameter != null && parameter.DownloadMode.HasValue)
            {
                switch (parameter.DownloadMode.Value)
                {
                    case (int)AccessAtrributes.Service:
                        mode = AccessAtrributes.Service;
                        break;
                    case (int)AccessAtrributes.Factory:
                        mode = AccessAtrributes.Factory;
                        break;
                }
            }

            return mode;
        }

        /// <summary>
        /// Forwards only the message and percentage to the adaptor. ProgressInfo(100) is built
        /// without a message, so those updates pass along whatever Message it holds.
        /// </summary>
        protected virtual void updateProgress(Fdt.ProgressInfo progInfo, object data = null)
        {
            ProgressUpdateEventMessage msg = new ProgressUpdateEventMessage();
            msg.Message = progInfo.Message;
            msg.Percentage = progInfo.PercentComplete;
            Adaptor.SetUiFunctionEvent(msg);
        }
    }
}
