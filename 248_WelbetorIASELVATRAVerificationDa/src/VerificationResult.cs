/*
 * Two result records pair a name with an outcome: VerificationResult keeps LastTime as a DateTime,
 * while VerificationDisplayResult keeps it as a string for display.
 */
using System;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    [Serializable]
    public class VerificationResult
    {
        public string Name { get; set; }
        public VerificationResults Result { get; set; }
        public DateTime LastTime { get; set; }
    }

    [Serializable]
    public class VerificationDisplayResult
    {
        public string Name { get; set; }
        public VerificationResults Result { get; set; }
        public string LastTime { get; set; }
    }
    
}
