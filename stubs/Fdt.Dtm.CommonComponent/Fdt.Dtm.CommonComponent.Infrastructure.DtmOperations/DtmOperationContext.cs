// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperationContext: the running operation as its body sees it (name, group, cancellation).
namespace Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public abstract class DtmOperationContext
    {
        protected DtmOperationContext(string name)
        {
            Name = name;
            CancellationToken = new DtmOperationCancellationToken();
        }

        public string Name { get; private set; }

        /// <summary>The execution group the controller started the operation in.</summary>
        public string ExecutionGroupName { get; internal set; }

        public DtmOperationCancellationToken CancellationToken { get; private set; }

        public bool IsCancellationRequested
        {
            get { return CancellationToken.IsCancellationRequested; }
        }
    }
}
