using System;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogInput
{
    /// <summary>
    /// Waiting is 0, so HasFlag(Waiting) is always true.
    /// </summary>
    [Flags]
    public enum VerificationStatuses
    {
        Waiting = 0, // Wait, reset
        Reading = 1,                    // Reading, doing something
        Completed = 2,                  // Completed
    }
}
