/*
 * Each value equals the milliamp target in its name, and Completed sorts after every target.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogOutput
{
    public enum AnalogOutputTargets
    {
        Output4mA = 4,
        Output12mA = 12,
        Output20mA = 20,
        Completed = int.MaxValue,
    }
}
