/*
 * Names four arithmetic operations: add, subtract, divide and multiply.
 */
namespace Welbetor.IA.DPharpTI.Service.UI.Model {
    public enum OperationType {
        Add,
        Subtract,
        Divide,
        multiply
    }
}
