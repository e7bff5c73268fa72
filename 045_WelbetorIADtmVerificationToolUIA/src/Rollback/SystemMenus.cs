/*
 * Win32 system-menu command codes, the SC_* values carried by WM_SYSCOMMAND, written in decimal so
 * they can be compared by name. For example, SC_SIZE 61440 is 0xF000.
 */
namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Rollback
{
    public enum SystemMenus
    {
        SC_SIZE = 61440,
        SC_MOVE = 61456,
        SC_MINIMIZE = 61472,
        SC_MAXIMIZE = 61488,
        SC_NEXTWINDOW = 61504,
        SC_PREVWINDOW = 61520,
        SC_CLOSE = 61536,
        SC_VSCROLL = 61552,
        SC_HSCROLL = 61568,
        SC_MOUSEMENU = 61584,
        SC_KEYMENU = 61696,
        SC_ARRANGE = 61712,
        SC_RESTORE = 61728,
        SC_TASKLIST = 61744,
        SC_SCREENSAVE = 61760,
        SC_HOTKEY = 61776,
    }
}
