using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    /// <summary>
    /// A class contains the verification result.
    /// </summary>
    [Serializable]
    public class VerificationResult
    {
        /// <summary>
        /// Gets or sets the name of an verification item.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the result of a verification.
        /// </summary>
        public VerificationResults Result { get; set; }

        /// <summary>
        /// Gets or sets the last time of an verification executed.
        /// </summary>
        public DateTime LastTime { get; set; }
    }

    /// <summary>
    /// A class for display the verification result.
    /// </summary>
    [Serializable]
    public class VerificationDisplayResult
    {
        /// <summary>
        /// Gets or sets the name of an verification item.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the result of a verification.
        /// </summary>
        public VerificationResults Result { get; set; }

        /// <summary>
        /// Gets or sets the last time of an verification executed.
        /// </summary>
        public string LastTime { get; set; }
    }

    /// <summary>
    /// A class contains the verification result of the tube hearth check.
    /// Operation time                      : The time of MFG is executing.
    /// InletStiffnessChangeOfResult        : The change of Inlet stiffness.
    /// OutletStiffnessChangeOfResult       : The change of Outlet stiffness.
    /// </summary>
    [Serializable]
    public class TubeHealthCheckResult
    {
        /// <summary>
        /// Summary verdict of the tube health check, separate from the stiffness figures below.
        /// </summary>
        public VerificationResults Result { get; set; }
	
        /// <summary>
        /// Operation time read when the check starts, kept next to the time of the result so the
        /// two can be compared.
        /// </summary>
        public UInt32 OperationTimeAtStart { get; set; }

        public UInt32 OperationTimeOfResult { get; set; }

        /// <summary>
        /// Inlet and outlet stiffness changes are kept as separate floats, one per side of the
        /// tube.
        /// </summary>
        public float InletStiffnessChangeOfResult { get; set; }

        public float OutletStiffnessChangeOfResult { get; set; }
    }
}
