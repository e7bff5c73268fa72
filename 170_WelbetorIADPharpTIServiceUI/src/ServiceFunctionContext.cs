using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.DPharpTI.Service.UI.Model;

namespace Welbetor.IA.DPharpTI.Service.UI
{
    /// <summary>
    /// Function context of the service wizard: the shared FunctionContext plus the service tables,
    /// the output of the last read and the copy of it that the result page keeps for the report.
    /// </summary>
    public class ServiceFunctionContext : FunctionContext
    {
        /// <summary>
        /// Tables and formats the UI function hands over when it creates the context.
        /// </summary>
        public ServiceVariables Variables { get; set; }

        /// <summary>
        /// Output of the last read; null while a read is running or when it failed.
        /// </summary>
        public ServiceOutput ServiceOutput { get; set; }

        /// <summary>
        /// Output shown when the result page was entered; the report and the chart image use it.
        /// </summary>
        public ServiceOutput ServiceOutputBackUp { get; set; }
    }
}
