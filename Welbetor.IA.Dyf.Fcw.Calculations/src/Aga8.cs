namespace Welbetor.IA.Dyf.Fcw.Calculations
{
    /// <summary>
    /// The 21 components of the AGA8 detail characterization in the order of the Y21 list, with
    /// their molar masses (g/mol, AGA Report No. 8).
    /// </summary>
    public static class Aga8
    {
        public const int ComponentCount = 21;

        public const int Methane = 0;
        public const int Nitrogen = 1;
        public const int CarbonDioxide = 2;
        public const int Hydrogen = 7;
        public const int CarbonMonoxide = 8;

        /// <summary>
        /// Molar mass of dry air, g/mol.
        /// </summary>
        public const double MolarMassAir = 28.9625;

        /// <summary>
        /// Molar masses in Y21 order: methane, nitrogen, carbon dioxide, ethane, propane, water,
        /// hydrogen sulfide, hydrogen, carbon monoxide, oxygen, i-butane, n-butane, i-pentane,
        /// n-pentane, n-hexane, n-heptane, n-octane, n-nonane, n-decane, helium, argon.
        /// </summary>
        public static readonly double[] MolarMass =
        {
            16.043, 28.0135, 44.01, 30.07, 44.097, 18.0153, 34.082, 2.0159, 28.01, 31.9988,
            58.123, 58.123, 72.15, 72.15, 86.177, 100.204, 114.231, 128.258, 142.285, 4.0026, 39.948
        };

        /// <summary>
        /// Molar mass of a mixture: the sum of mole fraction times molar mass, over the fractions
        /// normalized to a total of 1. Returns 0 when no fraction is positive.
        /// </summary>
        public static double MixtureMolarMass(System.Collections.Generic.IList<double> moleFractions)
        {
            double total = 0;
            double mass = 0;
            for (int i = 0; i < ComponentCount && i < moleFractions.Count; i++)
            {
                total += moleFractions[i];
                mass += moleFractions[i] * MolarMass[i];
            }

            return total > 0 ? mass / total : 0;
        }

        /// <summary>
        /// Nitrogen fraction x that gives the relative density G: G M_air = known mass +
        /// x M_N2 + (1 - known - x) M_CH4.
        /// </summary>
        public static double NitrogenFromRelativeDensity(double relativeDensity, double knownMole, double knownMass)
        {
            double methane = MolarMass[Methane];
            return (relativeDensity * MolarMassAir - knownMass - (1.0 - knownMole) * methane) / (MolarMass[Nitrogen] - methane);
        }
    }
}
