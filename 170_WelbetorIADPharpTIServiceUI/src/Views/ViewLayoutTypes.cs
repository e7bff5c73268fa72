/*
 * Three layout choices for a view: Normal, Horiz and Vertical.
 */
namespace Welbetor.IA.DPharpTI.Service.UI.Views {
    public enum ViewLayoutTypes {
        Normal,
        Horiz,
        Vertical
    }
}
