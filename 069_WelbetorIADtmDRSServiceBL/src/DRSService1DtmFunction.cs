/*
 * Supplies the parameter table for one DRS service function. It creates a Service1ParameterTable
 * on first access to ServiceParameterTable and returns that same instance afterwards.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.Service.Datatypes;
using Welbetor.IA.DRS.Service.Datatypes.Messages;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.DRS.Service.BL.MessageHandlers;

namespace Welbetor.IA.Dtm.DRS.Service.BL
{
    public class DRSService1DtmFunction : DRSServiceDtmFunction
    {
        public Service1ParameterTable serviceParameterTable;

        public override ServiceParameterTable ServiceParameterTable
        {            
            get
            {
                // The field is public and can be cleared from outside; a null here makes the next
                // read build a fresh table.
                if (serviceParameterTable == null)
                {
                    serviceParameterTable = new Service1ParameterTable();
                }
                return serviceParameterTable;
            }
        }
    }
}
