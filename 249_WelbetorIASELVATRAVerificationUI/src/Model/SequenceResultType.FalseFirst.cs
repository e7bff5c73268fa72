/*
 * Three-way sequence outcome whose default zero value is False.
 */
namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    public enum SequenceResultType
    {
        False = 0,
        Cancel =  1,
        True = 2
    }
}
