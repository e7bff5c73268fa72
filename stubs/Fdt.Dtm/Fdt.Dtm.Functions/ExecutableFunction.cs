// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.ExecutableFunction: a menu entry the frame can start, named by its function id.
using System.Runtime.Serialization;

namespace Fdt.Dtm.Functions
{
    [DataContract]
    public abstract class ExecutableFunction : FunctionItem
    {
        protected ExecutableFunction(int functionId, string label, bool enabled, bool hidden) : base(label, enabled, hidden)
        {
            FunctionId = functionId;
        }

        [DataMember]
        public int FunctionId { get; set; }

        /// <summary>The kind of application the function belongs to; null when it belongs to none.</summary>
        [DataMember]
        public ApplicationId? ApplicationId { get; set; }
    }
}
