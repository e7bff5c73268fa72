/*
 * Contract for the handler paired with IConcentrationFunction. It has commands to calculate,
 * download, export, import and view results, plus state flags and an IFunctionProvider that
 * exposes its actions.
 */
namespace Welbetor.IA.Rcct.Common.Interfaces
{
    public interface IConcentrationHandler
    {
        void Calculate();
        void Download();
        void Export();
        void Import();
        void ViewResult();

        string Revision { get; set; }

        int MinimumDataEntry { get; set; }

        bool ConnectedToDevice { get; set; }

        bool HasModification { get; }

        IConcentrationFunction ConcentrationFunction { get; set; }

        IFunctionProvider FunctionProvider { get; }
    }
}
