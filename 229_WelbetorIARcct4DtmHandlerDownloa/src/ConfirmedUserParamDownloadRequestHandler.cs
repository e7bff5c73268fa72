/*
 * Restores user parameters from a backup file. The backup is deserialized, and each saved user
 * parameter is matched to the current DTM's user parameter with the same DD variable name and
 * config datatype that has a download order. The saved value is copied onto that current
 * parameter, and the resulting list goes to ConfirmedParamDownloadRequestHandlerBase together with
 * a progress message and a chunk size of one.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;

namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
    /// <summary>
    /// This class handle FDT Access to download user parameters
    /// 
    /// </summary>
    public class ConfirmedUserParamDownloadRequestHandler : ConfirmedParamDownloadRequestHandlerBase
    {
        private readonly int USER_PARAMS_DOWNLOAD_CHUNK_SIZE = 1;

        /// <summary>
        /// Filter user parameter to be compatible with current DTM
        /// Only download parameters existing on both DTM
        /// </summary>
        /// <param name="list">User parameters need to download</param>
        /// <returns>User parameters compatible with current DTM</returns>
        private List<RcctConfigParametersInfo> FilterUncompatibilityUserParameters(List<RcctConfigParametersInfo> list)
        {
            List<RcctConfigParametersInfo> filtedParameterList = new List<RcctConfigParametersInfo>();
            foreach (var requestUserParameter in list)
            {
                var existParam = FindCurrentUserRcctConfigParameters(requestUserParameter);
                // Saved entries with no match or a null value are dropped. When two saved entries
                // map to the same current parameter only the first is kept, e.g. saved A=5 then
                // A=7 yields one A carrying 5.
                if (existParam != null && requestUserParameter.Value != null && !filtedParameterList.Contains(existParam))
                {
                    // The value is set on the parameter found in ConfigParameter.UserParameters,
                    // so the current parameter set itself carries the backup value afterwards.
                    existParam.Value = requestUserParameter.Value;
                    filtedParameterList.Add(existParam);
                }

            }
            return filtedParameterList;
        }

        private RcctConfigParametersInfo FindCurrentUserRcctConfigParameters(RcctConfigParametersInfo savedParameter)
        {

            var param = ConfigParameter.UserParameters.FirstOrDefault(p => p.DDVariableName == savedParameter.DDVariableName
                                                                           && p.ConfigDatatype == savedParameter.ConfigDatatype
                                                                           && p.DownloadOrder.HasValue);
            if (param != null)
                return param;

            return null;
        }

        protected override List<RcctConfigParametersInfo> GetDownloadConfigParameters(string backupFileLocation)
        {
            BackupParametersData backupData = SerializationHelper.DeserializeBackupData<BackupParametersData>(backupFileLocation);
            return FilterUncompatibilityUserParameters(backupData.UserParameters);
        }

        protected override string GetStartDownloadingMessage()
        {
            return Resources.PROGRESS_MESSAGE_DOWNLOADING_USER_PARAMS;
        }

        protected override int GetParametersChunkSize()
        {
            return USER_PARAMS_DOWNLOAD_CHUNK_SIZE;
        }
    }
}
