/*
 * Equality and inequality comparisons, kept separate for numbers and for strings.
 */
namespace Welbetor.IA.DPharpTI.Service.UI.Model {
    public enum OperatorTypes {
        Number_eq,
        Number_neq,
        String_eq,
        String_neq
    }
}
