/*
 * Three-state flag: OFF 0 and ON 1, plus NAN -1.
 */
namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    public enum DataTamperProof
    {
        NAN = -1,
        OFF = 0,
        ON = 1
    }
}
