namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// Ids of the custom actions of the advanced calculation (see BaseFunctionProvider.CustomActions).
    /// </summary>
    internal enum ActionId
    {
        Back = 1,
        Import = 2,
        Calculate = 3,
        Download = 5,
        Export = 6,
        Print = 7
    }
}
