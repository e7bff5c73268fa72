namespace Welbetor.IA.Dyf.Fcw.Interfaces.Delegates
{
    using Welbetor.IA.Dyf.Fcw.Datatypes;

    /// <summary>
    /// Mode Change
    /// </summary>
    /// <param name="mode">Wizard mode</param>
    public delegate void ModeChanged(FlowConfigModeType mode);
}
