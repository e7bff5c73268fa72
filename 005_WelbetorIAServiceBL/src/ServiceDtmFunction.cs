/*
 * Finds a service parameter by ID and either reads it through the shared ParameterAccess or
 * returns its stored error info or value; a null list or an unmatched ID yields false or null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.IA.Service.BL
{
    using Welbetor.IA.Service.Datatypes;

    public class ServiceDtmFunction
    {
        /// <summary>
        /// Handed unchanged to the matched parameter's Read; ReadParameter does not check it for
        /// null.
        /// </summary>
        public IParameterAccess ParameterAccess { get; set; }

        public List<ServiceParameter> Parameters { get; set; }

        public bool ReadParameter(string id)
        {
            if (this.Parameters != null)
            {
                // With duplicate IDs only the first match in list order is used.
                var parameter = this.Parameters.FirstOrDefault(p => p.ID == id);
                if (parameter != null)
                {
                    return parameter.Read(this.ParameterAccess);
                }
            }

            return false;
        }

        /// <summary>
        /// A null result may mean no matching parameter or a parameter with no error info.
        /// </summary>
        public Fdt.Dtm.DataAccess.DataAccessErrorInfo GetParameterErrorInfo(string id)
        {
            if (this.Parameters != null)
            {
                var parameter = this.Parameters.FirstOrDefault(p => p.ID == id);
                if (parameter != null)
                {
                    return parameter.ErrorInfo;
                }
            }

            return null;
        }

        public Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue GetParameterValue(string id)
        {
            if (this.Parameters != null)
            {
                var parameter = this.Parameters.FirstOrDefault(p => p.ID == id);
                if (parameter != null)
                {
                    return parameter.Value;
                }
            }

            return null;
        }
    }
}
