/*
 * Two configuration modes, with Auto as 0 and therefore the default value.
 */
namespace Welbetor.IA.Fcw.Datatypes
{
	public enum FlowConfigModeType
	{
		Auto = 0,
		Basic = 1
	}
}
