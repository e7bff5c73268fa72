/*
 * Downloads parameters while the device's concentration set parameter is switched to
 * SetInfo.SetId, then switches it back. PreWrite reads the current set into currentSetId and
 * writes the target if it differs; PostWrite writes the saved value back. That field is shared
 * state, so PreWrite must run before PostWrite on the same instance. Each device exchange goes
 * through Adaptor.DeviceDataAccess with End called right after Begin, so it finishes before the
 * next step starts.
 */
namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Fdt.Datatypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Rcct.Common.DataTypes;

    /// <summary>
    /// Set values download.
    /// </summary>
    public class SetGroup : WriteRequestInfoGroup
    {
        /// <summary>
        /// current set id
        /// </summary>
        private uint currentSetId;
        /// <summary>
        /// setInfo
        /// </summary>
        private SetInfo setInfo = new SetInfo((SetAttributes)(-1), -1);

        /// <summary>
        /// set information
        /// </summary>
        public SetInfo SetInfo { get => setInfo; set => setInfo = value; }

        /// <summary>
        /// pre-download
        /// </summary>
        /// <param name="result">result</param>
        protected override void PreWrite(ref bool result)
        {
            base.PreWrite(ref result);
            // When the read fails this returns 0 and leaves result false, so no switch is written.
            this.currentSetId = this.ReadCurrentSetInfo(ref result);
            if (result && this.currentSetId != this.SetInfo.SetId)
            {
                // Runs only while result is still true, so the switch outcome decides the result.
                result = this.WriteSetInfo((uint)this.SetInfo.SetId);
            }
        }

        /// <summary>
        /// post-download
        /// </summary>
        /// <param name="result">result</param>
        protected override void PostWrite(ref bool result)
        {
            // The restore runs only when every step so far succeeded and the set differed in
            // PreWrite; a failed restore makes result false before the base post step sees it.
            if (result && this.currentSetId != this.SetInfo.SetId)
            {
                result = this.WriteSetInfo(this.currentSetId);
            }

            base.PostWrite(ref result);
        }

        /// <summary>
        /// verify parameter
        /// </summary>
        /// <param name="parameter">parameter</param>
        /// <returns>download flag</returns>
        public override bool VerifyParameter(GroupModel parameter)
       {
            // The is-check runs first, so the as-cast below cannot yield null; a model with a
            // different SetInfo is rejected even if the base checks pass.
            return parameter is SetGroupModel
                && base.VerifyParameter(parameter)
                && this.SetInfo == (parameter as SetGroupModel).SetInfo;
        }

        #region Private Method

        /// <summary>
        /// read current setinfo
        /// </summary>
        /// <param name="result">result</param>
        private uint ReadCurrentSetInfo(ref bool result)
        {
            if (result)
            {
                var transctions = new List<ReadRequestInfo>
                {
                    new ReadRequestInfo(
                        Guid.NewGuid(),
                        new Parameter("CONCENTRATION_CALC_select_conc_set_man"),
                        0,
                        DataAttributeType.Value),
                };

                var asyncResult = Adaptor.DeviceDataAccess.BeginRead(transctions, null, null, null);
                var responses = Adaptor.DeviceDataAccess.EndRead(asyncResult).ToList();
                var readInfos = responses.Cast<ReadResponseInfo>().ToList();
                // Success requires exactly one response for the one request and no response
                // carrying ErrorInfo.
                result = readInfos != null
                            && readInfos.Count == transctions.Count
                            && readInfos.FirstOrDefault(t => t.ErrorInfo != null) == null;
                if (result)
                {
                    // The response value is read as an enum entry, and its Index is taken as the
                    // current set number.
                    return ((DataValue<EnumEntry>)readInfos.FirstOrDefault().DataValue).Value.Index;
                }
            }

            return 0;
        }
        /// <summary>
        /// write setinfo
        /// </summary>
        /// <param name="id">setid</param>
        private bool WriteSetInfo(uint id)
        {
            var transactions = new List<WriteRequestInfo>
            {
                new WriteRequestInfo(
                    Guid.NewGuid(),
                    new Parameter("CONCENTRATION_CALC_select_conc_set_man"))
                {
                    Value = new EnumValue(new EnumEntry(id, ""))
                },
            };

            var asyncResult = Adaptor.DeviceDataAccess.BeginWrite(transactions, null, null, null);
            var writeResult = Adaptor.DeviceDataAccess.EndWrite(asyncResult).ToList();
            var readResult = writeResult.Cast<WriteResponseInfo>().ToList();
            // The write fails if the response count differs from the single request or if any
            // response carries ErrorInfo.
            if (readResult != null
                && readResult.Count == transactions.Count)
            {
                return readResult.FirstOrDefault(t => t.ErrorInfo != null) == null;
            }

            return false;
        }
        #endregion Private Method
    }
}
