/*
 * Enumerations of message box button sets and default buttons, plus a delegate that receives the
 * chosen System.Windows.MessageBoxResult.
 */
namespace Welbetor.IA.Rcct.Common.CustomControl.MessageBox
{
    public enum DefaultButton
    {
        Button1,
        Button2,
        Button3
    }

    public enum MessageType
    {
        Ok,
        OkCancel,
        YesNo,
        YesNoCancel,
        AbortRetryIgnore,
        RetryCancel,
    };

    public delegate void OnCustomMessageBoxResponse(System.Windows.MessageBoxResult result);
}
