using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    /// <summary>
    /// Check Request and Response utility.
    /// </summary> 
    internal static class CheckResponseErrorInfoUtility
    {
        /// <summary>
        /// If the device returns an empty response, the method returns false.
        /// </summary>
        /// <param name="requestId">Request Id</param>
        /// <param name="respInfoList">Response information from the device</param>
        /// <returns>Response type</returns>
        public static bool IsValidResponse(Guid requestId, List<TransactionResponseInfo> respInfoList)
        {
            // Null or empty counts as invalid, so callers may index the list once this returns
            // true.
            if (respInfoList == null || respInfoList.Count == 0)
            {
                // Response type is not Normal
                return false;
            }

            var res = true;

            // Check response ErrorInfoInstance
            foreach (var resInfo in respInfoList)
            {
                // Entries with other ids are ignored even when they carry an error, and the first
                // matching error ends the scan.
                if (resInfo.ID == requestId && resInfo.ErrorInfo != null)
                {
                    res = false;
                    break;
                }
            }

            // Response type is Normal
            return res;
        }
    }
}
