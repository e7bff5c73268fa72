/*
 * Direction of wizard navigation, with Next as 0 and Back as 1.
 */
namespace Welbetor.IA.Fcw.Datatypes
{
    public enum WizardState
    {
        Next,
        Back
    }
}
