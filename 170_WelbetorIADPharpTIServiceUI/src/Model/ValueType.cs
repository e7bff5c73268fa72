/*
 * Four value kinds: Ref, two unsigned integer widths, and String.
 */
namespace Welbetor.IA.DPharpTI.Service.UI.Model {
    public enum ValueType {
        Ref,
        Unsigned8,
        Unsigned16,
        String
    }
}
