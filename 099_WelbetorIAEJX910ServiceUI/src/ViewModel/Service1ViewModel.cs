/*
 * Connects the shared read-and-report flow of ServiceViewModel to a single Service1Variables
 * instance. Each hook the base calls (names to read, storing a fetched value, the bus id, building
 * the report text) is passed straight to that object.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.EJX910.Service.UI.Model;

namespace Welbetor.IA.EJX910.Service.UI.ViewModel
{
    /// <summary>
    /// Service1: the diagnosis information report (decoded and uploaded data).
    /// </summary>
    public class Service1ViewModel : ServiceViewModel
    {
        private readonly Service1Variables variables = new Service1Variables();

        public Service1Variables Variables
        {
            get { return this.variables; }
        }

        protected override List<string> GetVariablesNames()
        {
            return this.variables.GetVariablesNames();
        }

        protected override bool SetVariablesValue(ParameterData value)
        {
            return this.variables.SetVariablesValue(value);
        }

        /// <summary>
        /// ApplyReadResponses calls this before it checks for success, so the bus id is stored even
        /// when the parameter read fails.
        /// </summary>
        protected override void SetFieldbus(string busId)
        {
            this.variables.Fieldbus = busId;
        }

        protected override string CreateServiceOutput()
        {
            return this.variables.CreateServiceOutput();
        }
    }
}
