/*
 * Each member combines a button set with an icon kind; the members number upward from 0 to 11.
 */
namespace Welbetor.RCCT.Common
{
    public enum MessageBoxType
    {
        OKError = 0,
        OKWarning,
        OKInformation,
        OKCancelError,
        OKCancelWarning,
        OKCancelInformation,
        YesNoError,
        YesNoQuestion,
        YesNoWarning,
        YesNoCancelError,
        YesNoCancelQuestion,
        YesNoCancelWarning
    }
}
