using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM.Attributes;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    /// <summary>
    /// Define the data tamper proof is ON or OFF.
    /// </summary>
    public enum DataTamperProof
    {
        /// <summary>
        /// Don't care.
        /// </summary>
        NAN = -1,
        /// <summary>
        /// The setting is off.
        /// </summary>
        OFF = 0,
        /// <summary>
        /// The setting is on.
        /// </summary>
        ON = 1       
    }
}
