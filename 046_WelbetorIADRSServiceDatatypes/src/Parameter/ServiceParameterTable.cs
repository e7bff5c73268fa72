/*
 * Base for tables whose subclasses supply their service parameters as a list.
 */
using System.Collections.Generic;

namespace Welbetor.IA.DRS.Service.Datatypes.Parameter
{
    public abstract class ServiceParameterTable
    {
        public abstract List<ServiceParameter> Variables { get; }
    }

}
