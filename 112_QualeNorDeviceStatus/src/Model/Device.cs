using QualeNor.Model.Variables;
using System.Collections.Generic;
using WPF.MVVM.Componets;
namespace QualeNor.DeviceStatus.Model
{
    /// <summary>
    /// Device is an abstract class，extract process's variables and status infomations
    /// notify model changed
    /// </summary>
    abstract public class Device:ObservableObject
    {
        /// <summary>
        /// Every variable that Upload reads from the device, covering process values, enum units
        /// and status bit strings.
        /// </summary>
        abstract public IList<Variable> Variables { get; }
        abstract public IList<ProcessVariable> ProcessVariables { get; }
        /// <summary>
        /// Diagnostic items keyed by group name; each item reports its own status.
        /// </summary>
        abstract public IDictionary<string, IList<DiagnosticItem>> DiagnosticGroups { get; }
        abstract public bool Upload();
        abstract public bool LoadParameter();
    }
}
