using System.Diagnostics;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvFunc.Comm.Hart
{
    /// <summary>
    /// Hart parameter access: trace output of the requests sent and the responses received
    /// </summary>
    public partial class HartParameterAccess
    {
        /// <summary>
        /// print write request detail
        /// </summary>
        /// <param name="request">request</param>
        private void PrintWriteRequestDetail(WriteRequestInfo request)
        {
            Debug.WriteLine(string.Format("Write request: Id={0}, symbol={1}, dataType={2}",
                request.ID, request.Parameter.ID, request.Value != null ? request.Value.GetType().ToString() : "null"));
        }

        /// <summary>
        /// print read response detail
        /// </summary>
        /// <param name="response">response, null when the response was not a read response</param>
        private void PrintReadResponseDetail(ReadResponseInfo response)
        {
            if (response == null)
            {
                return;
            }
            Debug.WriteLine(string.Format("Read response: Id={0}, symbol={1}, dataType={2}",
                response.ID, response.Parameter.ID, response.DataValue != null ? response.DataValue.GetType().ToString() : "null"));
        }
    }
}
