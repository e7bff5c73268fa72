/*
 * Two visibility states for a view: Visible or Collapsed.
 */
namespace Welbetor.IA.DPharpTI.Service.UI.Views {
    public enum ViewVisibleTypes {
        Visible,
        Collapsed
    }
}
