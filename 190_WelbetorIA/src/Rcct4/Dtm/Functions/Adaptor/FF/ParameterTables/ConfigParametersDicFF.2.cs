using System.Collections.Generic;
using System.Web;
using Welbetor.IA.AdvFunc.FF.Datatypes;
using Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder;

namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.ParameterTables
{
    public partial class ConfigParametersDicFF : BaseParameterDictionary
    {
        /// <summary>
        /// Nothing in this part of the class assigns this field, so the list comes from another
        /// part of the partial class or stays null.
        /// </summary>
        List<FFParameterDefineInfo> _parematerDicCells;
        internal List<FFParameterDefineInfo> ParematerDicCells
        {
            get
            {
                return _parematerDicCells;
            }
        }

        /// <summary>
        /// Returns the same list instance each call, so callers that modify it change the shared
        /// table.
        /// </summary>
        internal override List<FFParameterDefineInfo> GetParematerDicCells()
        {
            return ParematerDicCells;
        }
    }
}
