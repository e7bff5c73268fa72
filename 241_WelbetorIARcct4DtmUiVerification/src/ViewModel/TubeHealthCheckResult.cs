/*
 * A serializable record of one tube health check: its verification result, the operation time at
 * start and at result, and the inlet and outlet stiffness changes at result.
 */
using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    [Serializable]
    public class TubeHealthCheckResult
    {
        public VerificationResults Result
        {
            get; set;
        }

        public UInt32 OperationTimeAtStart
        {
            get; set;
        }

        public UInt32 OperationTimeOfResult
        {
            get; set;
        }

        public Single InletStiffnessChangeOfResult
        {
            get; set;
        }

        public Single OutletStiffnessChangeOfResult
        {
            get; set;
        }
    }
}
