/*
 * Each value is the output-knob percentage in its name, and Completed sorts above all of them.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.Transmitter
{
    public enum TransmitterOutputKnobTargets
    {
        Output0 = 0,
        Output25 = 25,
        Output50 = 50,
        Output75 = 75,
        Output100 = 100,
        Completed = int.MaxValue,
    }
}
