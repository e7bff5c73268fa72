/*
 * Adds to the partial parameter dictionary class a field holding a list of FFParameterDefineInfo
 * entries.
 */
using System.Collections.Generic;

using Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder;

namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.ParameterTables
{
    public partial class ConfigParametersDicFF : BaseParameterDictionary
    {
        /// <summary>
        /// Holds null until assigned, so no list exists before that.
        /// </summary>
        private List<FFParameterDefineInfo> parematerDicCells = null;
    }
}
