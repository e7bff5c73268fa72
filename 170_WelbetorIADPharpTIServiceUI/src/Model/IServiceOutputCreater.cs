/*
 * Implementers build their service output and return it as one string.
 */
namespace Welbetor.IA.DPharpTI.Service.UI.Model {
    public interface IServiceOutputCreater {
        string CreateOutput();
    }
}
