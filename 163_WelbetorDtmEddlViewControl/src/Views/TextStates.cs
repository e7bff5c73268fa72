/*
 * Two states that tell whether a text value is empty or not.
 */
namespace Welbetor.Dtm.EddlViewControl.Views
{
    public enum TextStates
    {
        Empty,
        NotEmpty
    }
}
