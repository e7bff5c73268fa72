/*
 * Writes a unit value that sits behind both a channel selector (AI1.CHANNEL) and a concentration
 * set selector (CONCENTRATION_CALC_select_conc_set_man). PreWrite reads the current channel and
 * switches it to ChannelID if it differs, then does the same for the set. Write sends the first
 * requested value to AI1.XD_SCALE.UNITS_INDEX, and PostWrite restores the set first and then the
 * channel, the reverse of the switching order. The values read in PreWrite are kept in fields for
 * PostWrite, so the three steps must run in that order on one instance. A shared bool result
 * carries success from step to step, and each device access is skipped once it turns false.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Fdt.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Dtm.Message;
using Welbetor.IA.Rcct.ResourceLibrary;

namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
    public class UnitSetGroup : WriteRequestInfoGroup
    {
        /// <summary>
        /// 设置Unit时要切换通道
        /// </summary>
        private int channelID;

        /// <summary>
        /// Set模式属性
        /// </summary>
        private SetInfo setInfo;

        /// <summary>
        /// 用于参数下载前查询当前选择的通道
        /// 所了判断是否切换如果要切换下载参数后
        /// 恢复当前选择的通道
        /// </summary>
        private int currentChannelID;

        /// <summary>
        /// 用于参数下载前查询当前选择的Set
        /// 所了判断是否切换如果要切换下载参数后
        /// 恢复当前选择的Set
        /// </summary>
        private int currentSetID;
        /// <summary>
        /// Unit参数的通道ID
        /// </summary>
        public int ChannelID
        {
            get { return channelID; }
            set { channelID = value; }
        }

        /// <summary>
        /// Set模式属性
        /// </summary>
        public SetInfo SetInfo
        {
            get { return setInfo; }
            set { setInfo = value; }
        }
        /// <summary>
        /// Example: the device is on channel 3 with set 0, and the target is channel 5 with set 2.
        /// PreWrite writes 5, then 2; PostWrite later writes 0 back, then 3.
        /// </summary>
        protected override void PreWrite(ref bool result)
        {
            base.PreWrite(ref result);

            // When result is already false, ReadCurrentChannelID skips the device read and returns
            // 0, and no switch is written.
            currentChannelID = ReadCurrentChannelID(ref result);

            //不相同则切换当前通道为要下载参数的目标通道
            if (result && currentChannelID != ChannelID)
            {
                // Runs only while result is still true, so the switch outcome decides the result.
                result = WriteChannelID(ChannelID);
            }

            //在PreWrite中读取当前的SetBit
            currentSetID = ReadCurrentSetInfo(ref result);

            //将Set模式切换到目标Set
            if (result && currentSetID != SetInfo.SetId)
            {
                result = WriteSetInfo((UInt32)SetInfo.SetId);
            }
        }
        /// <summary>
        /// The device is now on the target channel and set, so the value goes to one shared units
        /// parameter; only the first entry of WriteRquests is sent.
        /// </summary>
        protected override void Write(ref bool result)
        {
            //参数切换到目标通道了，可以按普通参数写

            List<WriteRequestInfo> requestInfos = new List<WriteRequestInfo>()
            {
                new WriteRequestInfo(Guid.NewGuid(),new Parameter("AI1.XD_SCALE.UNITS_INDEX",""))
                {
                    Value = WriteRquests.FirstOrDefault().Value
                }
            };

            IAsyncResult ar = Adaptor.DeviceDataAccess.BeginWrite(requestInfos, null, null, null);

            IEnumerable<TransactionResponseInfo> responses = Adaptor.DeviceDataAccess.EndWrite(ar);

            List<WriteResponseInfo> writeResponses = responses.Cast<WriteResponseInfo>().ToList();

            // True only when exactly one response arrives and it carries no ErrorInfo; this
            // replaces whatever result held before.
            result = (writeResponses != null && writeResponses.Count == 1 && !writeResponses.Exists(t => t.ErrorInfo != null));
        }

        /// <summary>
        /// Restoring runs only while result is true, and a failed set restore stops the channel
        /// restore.
        /// </summary>
        protected override void PostWrite(ref bool result)
        {
            //切换回原来通道
            //首先恢复Set
            if (result == true)
            {
                if (currentSetID != SetInfo.SetId)
                {
                    result = WriteSetInfo((uint)currentSetID);
                }
            }
            //在恢复通道
            if (result == true && currentChannelID != ChannelID)
            {
                // The channel is restored last because it was switched first.
                result = WriteChannelID(currentChannelID);
            }

            base.PostWrite(ref result);
        }

        /// <summary>
        /// Matches only a UnitSetGroupModel whose set info and channel equal this group's, on top
        /// of the base class check.
        /// </summary>
        public override bool VerifyParameter(GroupModel parameter)
        {
            return parameter is UnitSetGroupModel && base.VerifyParameter(parameter)
                && SetInfo == (parameter as UnitSetGroupModel).SetInfo
                && ChannelID == (parameter as UnitSetGroupModel).ChannelID;
        }

        /// <summary>
        /// 读取当前Set
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private int ReadCurrentSetInfo(ref bool result)
        {
            // With result already false the device is not read, and 0 is returned.
            if (result == true)
            {
                //读
                IAsyncResult ar = Adaptor.DeviceDataAccess.BeginRead(
                    new List<ReadRequestInfo>()
                    {
                        new ReadRequestInfo(Guid.NewGuid(),new Parameter("CONCENTRATION_CALC_select_conc_set_man",""))
                        {
                            DataAttributeType = DataAttributeType.Value,
                        }
                    }, null, null, null);

                IEnumerable<TransactionResponseInfo> responses = Adaptor.DeviceDataAccess.EndRead(ar);

                List<ReadResponseInfo> readReponses = responses.Cast<ReadResponseInfo>().ToList();

                // Success requires exactly one response with no ErrorInfo.
                result = (readReponses != null && readReponses.Count == 1 && !readReponses.Exists(t => t.ErrorInfo != null));

                //得到的Value是一个EnumValue
                return (int)(readReponses.FirstOrDefault().DataValue as EnumValue).Value.Index;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 切换Set
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool WriteSetInfo(uint id)
        {
            // The set is selected by writing an EnumValue whose entry index is the set number; the
            // label is left empty.
            List<WriteRequestInfo> requests = new List<WriteRequestInfo>()
            {
                new WriteRequestInfo(Guid.NewGuid(),new Parameter("CONCENTRATION_CALC_select_conc_set_man",""))
                {
                   Value = new EnumValue(new EnumEntry(id,""))
                }
            };

            IAsyncResult ar = Adaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);

            IEnumerable<TransactionResponseInfo> responses = Adaptor.DeviceDataAccess.EndWrite(ar);

            List<WriteResponseInfo> writeResponses = responses.Cast<WriteResponseInfo>().ToList();

            // Any response count other than one counts as failure, even when no error is reported.
            if (writeResponses != null && writeResponses.Count == 1)
            {
                return !writeResponses.Exists(t => t.ErrorInfo != null);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 读取当前通道
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private int ReadCurrentChannelID(ref bool result)
        {
            // This follows the same pattern as ReadCurrentSetInfo, but for AI1.CHANNEL: the device
            // is read only while result is true, and 0 is returned otherwise.
            if (result == true)
            {
                //读
                IAsyncResult ar = Adaptor.DeviceDataAccess.BeginRead(
                    new List<ReadRequestInfo>()
                    {
                        new ReadRequestInfo(Guid.NewGuid(),new Parameter("AI1.CHANNEL",""))
                        {
                            DataAttributeType = DataAttributeType.Value,
                        }
                    }, null, null, null);

                IEnumerable<TransactionResponseInfo> responses = Adaptor.DeviceDataAccess.EndRead(ar);

                List<ReadResponseInfo> readReponses = responses.Cast<ReadResponseInfo>().ToList();

                result = (readReponses != null && readReponses.Count == 1 && !readReponses.Exists(t => t.ErrorInfo != null));

                //得到的Value是一个EnumValue
                return (int)(readReponses.FirstOrDefault().DataValue as EnumValue).Value.Index;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 切换通道
        /// </summary>
        /// <param name="channelid">目标通道ID</param>
        /// <returns></returns>
        private bool WriteChannelID(int channelid)
        {
            List<WriteRequestInfo> requests = new List<WriteRequestInfo>()
            {
                new WriteRequestInfo(Guid.NewGuid(),new Parameter("AI1.CHANNEL",""))
                {
                   // The channel number is cast to UInt32 to serve as the enum entry index.
                   Value = new EnumValue(new EnumEntry((UInt32)channelid,""))
                }
            };

            IAsyncResult ar = Adaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);

            IEnumerable<TransactionResponseInfo> responses = Adaptor.DeviceDataAccess.EndWrite(ar);

            List<WriteResponseInfo> writeResponses = responses.Cast<WriteResponseInfo>().ToList();

            // Succeeds only when exactly one response comes back and none carries ErrorInfo.
            if (writeResponses != null && writeResponses.Count == 1)
            {
                return !writeResponses.Exists(t => t.ErrorInfo != null);
            }
            else
            {
                return false;
            }
        }

    }
}
