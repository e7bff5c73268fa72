/*
 * Loop-test command entry that pairs the base communication fields with two caller-supplied
 * delegates: one builds request bytes, the other checks response bytes.
 */
using System;

namespace Welbetor.Dtm.QualeNor.LoopTestGeneric
{
    public class LoopTestCommunicationData : CommunicationData, ILoopTestCommunicationData
    {
        public LoopTestCommunicationData(string _symName, short _cmd, uint _startBit, uint _size) : base(_symName, _cmd, _startBit, _size)
        {
        }

        public Action<byte[]> CreateRequestData { get; set; }

        public Func<byte[], bool> CheckResponseData { get; set; }
    }
}
