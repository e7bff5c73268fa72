/*
 * Three-state integer switch: OFF is 0, ON is 1, and NAN is -1.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.ViewModel
{
    public enum DataLocker : int
    {
        NAN = -1,
        OFF = 0,
        ON = 1,

    }
}
