/*
 * Supplies the concrete parameter table for the DRS service function: the table is created on
 * first access, and the same instance is returned on every later access.
 */
using Welbetor.IA.DRS.Service.Datatypes.Parameter;

namespace Welbetor.IA.Dtm.DRS.Service.BL
{
    public class DRSService2DtmFunction : DRSServiceDtmFunction
    {
        public Service2ParameterTable serviceParameterTable;

        public override ServiceParameterTable ServiceParameterTable
        {
            get 
            {
                if (serviceParameterTable == null)
                {
                    serviceParameterTable = new Service2ParameterTable();
                }
                return serviceParameterTable; 
            }
        }
    }
}
