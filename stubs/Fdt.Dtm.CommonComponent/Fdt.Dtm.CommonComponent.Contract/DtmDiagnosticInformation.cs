// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.DtmDiagnosticInformation: what the Common Components know about a possible deadlock (operation name and how long it has been waiting).
using System;

namespace Fdt.Dtm.CommonComponent.Contract
{
    public class DtmDiagnosticInformation
    {
        public DtmDiagnosticInformation(string operationName, TimeSpan waitingTime)
        {
            OperationName = operationName;
            WaitingTime = waitingTime;
        }

        public string OperationName { get; private set; }

        public TimeSpan WaitingTime { get; private set; }
    }
}
