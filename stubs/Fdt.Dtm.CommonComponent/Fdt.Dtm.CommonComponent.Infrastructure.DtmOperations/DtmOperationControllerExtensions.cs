// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperationControllerExtensions: the short Start forms, which start an operation in the controller's default group and asynchronously.
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;

namespace Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public static class DtmOperationControllerExtensions
    {
        public static void Start(this IDtmOperationController controller, DtmOperation operation)
        {
            controller.Start(controller.DefaultExecutionGroupName, operation, DtmOperationExecutionType.Asynchronous);
        }

        public static void Start(this IDtmOperationController controller, string executionGroupName, DtmOperation operation)
        {
            controller.Start(executionGroupName, operation, DtmOperationExecutionType.Asynchronous);
        }
    }
}
