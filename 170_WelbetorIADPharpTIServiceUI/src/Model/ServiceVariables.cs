/*
 * Holds the configuration loaded for one device and gathers parameters from it. The configuration
 * covers parameter groups, error-record parameters, and the output, chart and device-information
 * formats. GetAllDisplayParameters joins DisplayParameters with ErrorRecordParameters, and
 * GetServiceParameters joins ServiceParameters with the same error-record set. The two name
 * methods reduce those lists to distinct SymbolName values. ErrorRecordParameters and the matching
 * parameter group must be set before these methods run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.DPharpTI.Service.UI.Model.xml;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    public class ServiceVariables
    {
        public string Fieldbus { get; set; }
        public string DeviceName { get; set; }
        public IRecordMessageProvider RecordMessageProvider { get; set; }
        public DisplayParameters DisplayParameters { get; set; }
        /// <summary>
        /// This group is used by GetServiceParameters and GetServiceParameterNames in place of
        /// DisplayParameters.
        /// </summary>
        public DisplayParameters ServiceParameters { get; set; }
        public ErrorRecordParameters ErrorRecordParameters { get; set; }
        public OutputFormat OutputFormat { get; set; }
        public OutputFormat OutputFormatWithServiceParameters { get; set; }

        
        public ChartViewFormat ChartViewFormat { get; set; }

        /// <summary>
        /// Gets or sets the device information format.
        /// </summary>
        /// <value>The device information format.</value>
        public DeviceInformationFormat DeviceInformationFormat { get; set; }

        /// <summary>
        /// Gets all setting parameters.
        /// </summary>
        /// <returns></returns>
        public List<DisplayParameter> GetAllDisplayParameters()
        {
            // Display parameters come first, then error-record parameters. Duplicates across the
            // two groups are kept, and a group that returns null or an empty list adds nothing.
            var allParameters = new List<DisplayParameter>();
            var displayParameters = this.DisplayParameters.GetAllDisplayParameters();
            var errorRecordParameters = this.ErrorRecordParameters.GetAllDisplayParameters();

            if (displayParameters != null && displayParameters.Count > 0)
            {
                allParameters.AddRange(displayParameters);
            }

            if (errorRecordParameters != null && errorRecordParameters.Count > 0)
            {
                allParameters.AddRange(errorRecordParameters);
            }

            return allParameters;
        }

        public List<DisplayParameter> GetServiceParameters()
        {
            var allParameters = new List<DisplayParameter>();
            // Performs the same merge as GetAllDisplayParameters, but with ServiceParameters in
            // place of DisplayParameters.
            var displayParameters = this.ServiceParameters.GetAllDisplayParameters();
            var errorRecordParameters = this.ErrorRecordParameters.GetAllDisplayParameters();

            if (displayParameters != null && displayParameters.Count > 0)
            {
                allParameters.AddRange(displayParameters);
            }

            if (errorRecordParameters != null && errorRecordParameters.Count > 0)
            {
                allParameters.AddRange(errorRecordParameters);
            }

            return allParameters;
        }
        /// <summary>
        /// Gets all parameter names in OutputFomat.
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllParameterNames()
        {
            var parameterNames = new List<string>();
            var parameters = this.GetAllDisplayParameters();

            if (parameters != null && parameters.Count > 0)
            {
                foreach (var item in parameters)
                {
                    // Keeps the first occurrence of each symbol name and preserves list order:
                    // symbols A, B, A give A, B. The comparison is ordinal and case-sensitive.
                    if (!parameterNames.Contains(item.SymbolName))
                    {
                        parameterNames.Add(item.SymbolName);
                    }
                }
            }

            return parameterNames;
        }

        public List<string> GetServiceParameterNames()
        {
            var parameterNames = new List<string>();
            var parameters = this.GetServiceParameters();

            if (parameters != null && parameters.Count > 0)
            {
                foreach (var item in parameters)
                {
                    // Applies the same de-duplication to the service parameter set.
                    if (!parameterNames.Contains(item.SymbolName))
                    {
                        parameterNames.Add(item.SymbolName);
                    }
                }
            }

            return parameterNames;
        }
    }
}
