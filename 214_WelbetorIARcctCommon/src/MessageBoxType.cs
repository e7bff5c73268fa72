/*
 * Message box styles, each combining a button set with an icon kind. The explicit values 0 to 11
 * fix the integer for each combination.
 */
namespace Welbetor.IA.Rcct.Common
{
    public enum MessageBoxType
    {
        OKError = 0,
        OKWarning = 1,
        OKInformation = 2,
        OKCancelError = 3,
        OKCancelWarning = 4,
        OKCancelInformation = 5,
        YesNoError = 6,
        YesNoQuestion = 7,
        YesNoWarning = 8,
        YesNoCancelError = 9,
        YesNoCancelQuestion = 10,
        YesNoCancelWarning = 11
    }
}
