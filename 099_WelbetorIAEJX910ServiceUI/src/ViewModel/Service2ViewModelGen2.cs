/*
 * Binds the view model to a second-generation variables object: Variables creates it lazily, and
 * the flow list, coefficient table and service output cast it back to Service2VariablesGen2 to
 * reach its dictionaries and output builder.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.EJX910.Service.UI.Model;
using Welbetor.IA.EJX910.Service.UI.Model.Parameter;

namespace Welbetor.IA.EJX910.Service.UI.ViewModel
{
    public class Service2ViewModelGen2 : Service2ViewModel
    {
        public override Service2Variables Variables
        {
            get
            {
                if (this.variables == null)
                {
                    this.variables = new Service2VariablesGen2();
                }
                return this.variables;
            }
        }

        public override List<ServiceDiaplyVariable> FlowVariables
        {
            get
            {
                // Builds a new list from the dictionary values on every read, so changing the
                // returned list leaves the stored entries untouched.
                return ((Service2VariablesGen2)Variables).FlowVairables.Values.ToList();
            }
        }

        public List<ServiceDiaplyVariable> CoefficientTable
        {
            get
            {
                return ((Service2VariablesGen2)Variables).CoefficientTable.Values.ToList();
            }
        }

        protected override string CreateServiceOutput()
        {
            return ((Service2VariablesGen2)Variables).CreateServiceOutput();
        }
    }
}
