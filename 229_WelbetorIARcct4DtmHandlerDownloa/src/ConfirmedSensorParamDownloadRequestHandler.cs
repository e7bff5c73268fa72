/*
 * Supplies the sensor parameters for the confirmed download. It deserializes the backup file and
 * keeps only the backed-up entries that match a downloadable sensor parameter of the current
 * configuration, copying each backed-up value onto that matching parameter. Groups hold one
 * parameter each.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;

namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
    public class ConfirmedSensorParamDownloadRequestHandler : ConfirmedParamDownloadRequestHandlerBase
    {
        /// <summary>
        /// With one request per group, each sensor parameter is written and checked on its own, and
        /// the first failure stops the download at that parameter.
        /// </summary>
        private readonly int SENSOR_PARAMS_DOWNLOAD_CHUNK_SIZE = 1;

        /// <summary>
        /// Returns the current configuration's parameter objects, not the backup's, with their
        /// Value overwritten by the backed-up value, so the shared configuration is changed.
        /// Entries with a null value or no match are dropped, and when two entries match the same
        /// parameter only the first value is kept.
        /// </summary>
        private List<RcctConfigParametersInfo> FilterUncompatibilitySensorParameters(List<RcctConfigParametersInfo> backupedList)
        {
            List<RcctConfigParametersInfo> filteredList = new List<RcctConfigParametersInfo>();
            RcctConfigParametersInfo currentParameterInfo;
            foreach (RcctConfigParametersInfo parameter in backupedList)
            {
                currentParameterInfo = this.FindCurrentSensorRcctConfigParameters(parameter);
                if (currentParameterInfo != null && parameter.Value != null && !filteredList.Contains(currentParameterInfo))
                {
                    currentParameterInfo.Value = parameter.Value;
                    filteredList.Add(currentParameterInfo);
                }
            }

            return filteredList;
        }

        private RcctConfigParametersInfo FindCurrentSensorRcctConfigParameters(RcctConfigParametersInfo savedParameter)
        {
            // Matching on name and datatype, and requiring a DownloadOrder, keeps parameters that
            // cannot be downloaded out of the group list.
            RcctConfigParametersInfo parameter = base.ConfigParameter.SensorParameters.FirstOrDefault(p => p.DDVariableName == savedParameter.DDVariableName
                && p.ConfigDatatype == savedParameter.ConfigDatatype
                && p.DownloadOrder.HasValue);

            if (parameter != null)
            {
                return parameter;
            }
            else
            {
                return null;
            }
        }

        protected override List<RcctConfigParametersInfo> GetDownloadConfigParameters(string backupFileLocation)
        {
            // Exceptions raised here, such as a null result or a missing SensorParameters list,
            // reach the base ProcessDtmMessage and become a failed response.
            BackupParametersData data = SerializationHelper.DeserializeBackupData<BackupParametersData>((backupFileLocation));

            return this.FilterUncompatibilitySensorParameters(data.SensorParameters);
        }

        protected override string GetStartDownloadingMessage()
        {
            return Resources.PROGRESS_MESSAGE_DOWNLOADING;
        }

        protected override int GetParametersChunkSize()
        {
            return SENSOR_PARAMS_DOWNLOAD_CHUNK_SIZE;
        }
    }
}
