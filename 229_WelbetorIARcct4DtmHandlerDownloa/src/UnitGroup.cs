/*
 * Downloads a unit value to the device while the channel parameter is switched to ChannelID, then
 * switches it back. PreWrite reads the current channel into currentChannelID and writes ChannelID
 * if they differ. Write sends the first queued request's value to the units parameter, and
 * PostWrite restores the saved channel. Since currentChannelID is set in PreWrite and read in
 * PostWrite, these steps depend on that order on one instance. Each exchange calls End right after
 * Begin on Adaptor.DeviceDataAccess.
 */
namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Fdt.Datatypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;

    /// <summary>
    /// Unit download.
    /// </summary>
    public class UnitGroup : WriteRequestInfoGroup
    {
        /// <summary>
        /// channel ID
        /// </summary>
        private int channelID;
        /// <summary>
        /// current channel id
        /// </summary>
        private int currentChannelID;

        /// <summary>
        /// Channel ID
        /// </summary>
        public int ChannelID { get => channelID; set => channelID = value; }

        /// <summary>
        /// pre-download
        /// </summary>
        /// <param name="result">result</param>
        protected override void PreWrite(ref bool result)
        {
            base.PreWrite(ref result);
            // On a failed read this yields 0, and the switch below is skipped.
            this.currentChannelID = this.ReadCurrentChannelID(ref result);
            if (result && this.currentChannelID != this.ChannelID)
            {
                // Runs only after earlier steps succeeded, so it cannot mask a failure.
                result = this.WriteChannelID(this.ChannelID);
            }
        }

        /// <summary>
        /// download unit.
        /// </summary>
        /// <param name="result">result</param>
        protected override void Write(ref bool result)
        {
            var transactions = new List<WriteRequestInfo>
            {
                new WriteRequestInfo(
                    Guid.NewGuid(),
                    new Parameter("AI1.XD_SCALE.UNITS_INDEX"))
                {
                    // WriteRquests must hold at least one entry, since FirstOrDefault on an empty
                    // list gives null. Only the first entry's Value is sent, so any further
                    // entries are not written by this method.
                    Value = WriteRquests.FirstOrDefault().Value
                },
            };

            var asyncResult = Adaptor.DeviceDataAccess.BeginWrite(transactions, null, null, null);
            var writeResult = Adaptor.DeviceDataAccess.EndWrite(asyncResult).ToList();
            var readResult = writeResult.Cast<WriteResponseInfo>().ToList();
            // result is replaced by this write's outcome whatever its incoming value: it is true
            // only for exactly one response with no ErrorInfo.
            result = readResult != null
                        && readResult.Count == transactions.Count
                        && readResult.FirstOrDefault(t => t.ErrorInfo != null) == null;
        }

        /// <summary>
        /// post-download
        /// </summary>
        /// <param name="result">result</param>
        protected override void PostWrite(ref bool result)
        {
            // The channel is restored only if every prior step succeeded and PreWrite found a
            // different channel; a failed restore makes result false before the base post step.
            if (result && this.currentChannelID != this.ChannelID)
            {
                result = this.WriteChannelID(this.currentChannelID);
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
            // The type check comes first so the as-cast cannot be null; a model for another
            // channel is rejected.
            return parameter is UnitGroupModel
                && base.VerifyParameter(parameter)
                && this.ChannelID == (parameter as UnitGroupModel).ChannelID;
        }

        #region Private Method

        /// <summary>
        /// Read current channel ID
        /// </summary>
        /// <param name="result">result</param>
        /// <returns>Current chaanel ID</returns>
        private int ReadCurrentChannelID(ref bool result)
        {
            // The device read is skipped when an earlier step already failed, and 0 is returned.
            if (result)
            {
                var responses = new List<ReadRequestInfo>
                {
                    new ReadRequestInfo(
                        Guid.NewGuid(),
                        new Parameter("AI1.CHANNEL"),
                        0,
                        DataAttributeType.Value),
                };

                var asyncResult = Adaptor.DeviceDataAccess.BeginRead(responses, null, null, null);
                var result1 = Adaptor.DeviceDataAccess.EndRead(asyncResult).ToList();
                var readInfos = result1.Cast<ReadResponseInfo>().ToList();
                result = readInfos != null
                            && readInfos.Count == responses.Count
                            && readInfos.FirstOrDefault(t => t.ErrorInfo != null) == null;
                if (result)
                {
                    // The channel comes back as an enum entry whose Index is cast to int, e.g.
                    // Index 2 gives channel 2.
                    return (int)((DataValue<EnumEntry>)readInfos.FirstOrDefault().DataValue).Value.Index;
                }
            }

            return 0;
        }

        /// <summary>
        /// write channel ID
        /// </summary>
        /// <param name="channelid">channel id</param>
        /// <returns>write result</returns>
        private bool WriteChannelID(int channelid)
        {
            var transactions = new List<WriteRequestInfo>
            {
                new WriteRequestInfo(
                    Guid.NewGuid(),
                    new Parameter("AI1.CHANNEL"))
                {
                    // The int channel is cast to uint for the entry index, the reverse of the cast
                    // in ReadCurrentChannelID, so a channel read in PreWrite is written back as
                    // the same index.
                    Value = new EnumValue(new EnumEntry((uint)channelid, ""))
                },
            };

            var asyncResult = Adaptor.DeviceDataAccess.BeginWrite(transactions, null, null, null);
            var writeResult = Adaptor.DeviceDataAccess.EndWrite(asyncResult).ToList();
            var readResult = writeResult.Cast<WriteResponseInfo>().ToList();
            // The write fails when the response count differs from the single request or any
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
