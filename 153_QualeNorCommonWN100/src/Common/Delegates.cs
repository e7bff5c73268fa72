/*
 * Bool-returning handler signatures: one takes no arguments, the other a new online state.
 */
namespace QualeNor.Common.WN100.Common
{
    public delegate bool CloseAdvancedFunctionEventHandler();
    public delegate bool OnOnlineStateChangedEventHandler(bool state);
}
