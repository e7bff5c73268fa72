/*
 * Callback type taking the IEditableObject that raised it, returning nothing.
 */
using System.ComponentModel;


namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    public delegate void ItemEndEditEventHandler(IEditableObject sender);
}
