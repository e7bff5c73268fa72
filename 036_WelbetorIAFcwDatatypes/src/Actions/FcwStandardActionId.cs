/*
 * Lists seven standard actions, numbered implicitly from Apply at 0 to Manual at 6.
 */
namespace Welbetor.IA.Fcw.Datatypes.Actions
{
    public enum FcwStandardActionId
	{
		Apply,
		Close,
		Help,
		Cancel,
		Download,
		Exit,
		Manual
	}
}
