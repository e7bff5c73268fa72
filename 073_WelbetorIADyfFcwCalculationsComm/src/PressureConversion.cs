namespace Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion
{
    /// <summary>
    /// Static class to support conversion between pressure units.
    /// </summary>
    public static class PressureConversion
    {
        #region Pa, psi, bar, kPa

        #region kpa

        /// <summary>
        /// Convert from Pa to Kilopascal.
        /// </summary>
        /// <param name="PressureValue">pascal value.</param>
        /// <returns>Kpa value.</returns>
        public static double ConvertPascalToKpa(double PressureValue)
        {
            // 1 kPa is 1000 Pa, so 101325 Pa gives 101.325 kPa.
            return PressureValue / 1000;
        }

        /// <summary>
        /// Convert from Psi to Kpa.
        /// </summary>
        /// <param name="PressureValue">psi value.</param>
        /// <returns>Kpa value.</returns>
        public static double ConvertPsiToKpa(double PressureValue)
        {
            // 1 psi is about 6.894757 kPa, so 14.696 psi gives about 101.325 kPa. ConvertKpaToPsi
            // divides by the same constant so that the two methods stay inverse.
            return PressureValue * 6.894757;
        }

        /// <summary>
        /// Convert preassure from bar to kpa.
        /// </summary>
        /// <param name="PressureValue">bar value.</param>
        /// <returns>kpa value.</returns>
        public static double ConvertBarToKpa(double PressureValue)
        {
            ////// Bar = 100 kPa
            return PressureValue * 100;
        }

        /// <summary>
        /// Convert preassure from Kpa to Bar.
        /// </summary>
        /// <param name="PressureValue">kpa value.</param>
        /// <returns>Bar value.</returns>
        public static double ConvertKpaToBar(double PressureValue)
        {
            ////// Bar = 100 kPa
            return PressureValue / 100;
        }

        /// <summary>
        /// Convert preassure from Kpa to Psi.
        /// </summary>
        /// <param name="PressureValue">kpa pressure value.</param>
        /// <returns>PSI pressure value.</returns>
        public static double ConvertKpaToPsi(double PressureValue)
        {
            // Uses the same 6.894757 constant as ConvertPsiToKpa; change both together or the
            // round trip will drift.
            return PressureValue / 6.894757;
        }

        #endregion

        #region Pascal

        /// <summary>
        /// Convert from PSI to Pascal.
        /// </summary>
        /// <param name="PressureValue">Psi preassure value.</param>
        /// <returns>Pasal pressure value.</returns>
        public static double ConvertpsiToPascal(double PressureValue)
        {
            // The same psi factor scaled by 1000 for pascals; it must stay consistent with
            // ConvertPsiToKpa.
            return PressureValue * 6894.757;
        }

        /// <summary>
        /// Convert preassure from bar to pascal.
        /// </summary>
        /// <param name="PressureValue">bar pressure value.</param>
        /// <returns>Pascal pressure value.</returns>
        public static double ConvertBarToPascal(double PressureValue)
        {
            ////// Bar = 100000 pascal
            return PressureValue * 100000;
        }

        /// <summary>
        /// Convert preassure from kPa to Pascal.
        /// </summary>
        /// <param name="PressureValue">Kpa pressure value.</param>
        /// <returns>Pascal pressure value.</returns>
        public static double ConvertKpaToPascal(double PressureValue)
        {
            //Value in Pascal = Value * 1000.
            return PressureValue * 1000;
        }

        #endregion

        #region hPa, MPa, Atm, Torr, mBar, Kgf/cm2, gf/cm2, inH2O(68 degF)

        /// <summary>
        /// Cnvert preassure from hPa to Kpa.
        /// </summary>
        /// <param name="Value">hPa pressure value.</param>
        /// <returns>Kpa pressure value.</returns>
        public static double ConverthPa_To_KPa(double Value)
        {
            // 1 hPa is 100 Pa, or 0.1 kPa; this is the same factor as for mbar.
            return Value * 0.1;
        }

        /// <summary>
        /// Cnvert preassure from MPa to Kpa.
        /// </summary>
        /// <param name="Value">MPa Pressure Value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertMpa_To_Kpa(double Value)
        {
            // 1 MPa is 1000 kPa.
            return Value * 1000;
        }

        /// <summary>
        /// Convert preassure from Atm to Kpa.
        /// </summary>
        /// <param name="Value">Atm Pressure Value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertAtm_To_Kpa(double Value)
        {
            //Conversion Multiplier = 101.325
            return Value * 101.325;
        }

        /// <summary>
        /// Convert preassure from torr to Kpa.
        /// </summary>
        /// <param name="Value">torr Pressure Value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertTorr_To_Kpa(double Value)
        {
            //Conversion Multiplier = 0.133322
            return Value * 0.133322;
        }

        /// <summary>
        /// Convert preassure from mbar to Kpa.
        /// </summary>
        /// <param name="Value">mbar Pressure Value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertmBar_To_Kpa(double Value)
        {
            //kPa = mBar * 0.1
            return Value * 0.1;
        }

        /// <summary>
        /// Convert preassure from Kgf/cm2 to Kpa.
        /// </summary>
        /// <param name="Value">kgf/cm2 Pressure Value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertKgfpercm2_To_Kpa(double Value)
        {
            //Conversion Multiplier = 98.0665
            return Value * 98.0665;
        }

        /// <summary>
        /// Convert preassure from gf/cm2 to Kpa.
        /// </summary>
        /// <param name="Value">gf/cm2 Pressure Value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertGfpercm2_To_Kpa(double Value)
        {
            //Conversion Multiplier = 0.0980665
            return Value * 0.0980665;
        }

        /// <summary>
        /// Convert preassure from inH2O(68 degF) to Kpa.
        /// </summary>
        /// <param name="Value">inH2O(68 degF) Pressure Value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertInH2068degF_To_Kpa(double Value)
        {
            //Conversion Multiplier = 0.24864055
            return Value * 0.24864055;
        }

        /// <summary>
        /// Convert preassure from inHg(0 degC) to Kpa.
        /// </summary>
        /// <param name="Value">inHg(0 degC) Pressure Value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertInHg0degC_To_Kpa(double Value)
        {
            //Conversion Multiplier = 3.3863788
            return Value * 3.3863788;
        }

        /// <summary>
        /// Convert preassure from ftH2O(68 degF) to Kpa.
        /// </summary>
        /// <param name="Value">ftH2O(68 degF) Pressure Value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertFtH2068degF_To_KPa(double Value)
        {
            //ConversionMultiplier = 2.9836866
            return Value * 2.9836866;
        }

        /// <summary>
        /// Convert preassure from mmH2O(68 degF) to Kpa.
        /// </summary>
        /// <param name="Value">mmH2O(68 degF) Pressure Value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertmmH2068degF_To_Kpa(double Value)
        {
            //ConversionMultiplier = 0.009789
            return Value * 0.009789;
        }

        /// <summary>
        /// Convert preassure from mmHg(0 degC) to Kpa.
        /// </summary>
        /// <param name="Value">mmHg(0 degC) Pressure Value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertmmHg0degC_To_Kpa(double Value)
        {
            //ConversionMultiplier = 0.133322
            return Value * 0.133322;
        }

        /// <summary>
        /// convert preassure from inH20 to Kpa.
        /// </summary>
        /// <param name="Value">inH20 pressure value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertinH20_To_Kpa(double Value)
        {
            // This conventional inches-of-water factor differs from ConvertInH2068degF_To_Kpa
            // (0.24864055), because the 68 degF method is tied to water at that temperature. Do
            // not merge the two.
            return Value * 0.24908891;
        }

        /// <summary>
        /// convert preassure from mmH20 to Kpa.
        /// </summary>
        /// <param name="Value">mmH20 pressure value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertmmH20_To_Kpa(double Value)
        {
            // 0.00980665 kPa is a 1 mm column at standard gravity with water at 1000 kg/m3, which
            // is not the same as the 68 degF mmH2O factor.
            return Value * 0.00980665;
        }

        /// <summary>
        /// convert preassure from ftH20 to Kpa.
        /// </summary>
        /// <param name="Value">ftH20 pressure value.</param>
        /// <returns>kpa pressure value.</returns>
        public static double ConvertFtH20_To_Kpa(double Value)
        {
            // This is the foot counterpart of the inH2O factor above (12 x 0.24908891) and is
            // distinct from the 68 degF ftH2O factor.
            return Value * 2.98906692;
        }
        #endregion
        #endregion

        /// <summary>
        /// Convert Universal FF Pressure unit to HART Pressure unit.
        /// </summary>
        /// <param name="FFUnitVariant">FF Pressure unit.</param>
        /// <returns>HART Pressure Unit.</returns>
        public static int ConvertPressUnitToHART(int FFUnitVariant)
        {
            // Maps fieldbus pressure unit codes to HART codes. Several fieldbus codes can share
            // one HART code, and any code not listed returns 0, so callers must treat 0 as "no
            // HART equivalent".
            switch (FFUnitVariant)
            {
                // Each group of case labels shares one HART result. Every label must appear only
                // once in the whole switch, or the code will not compile.
                case 1148:
                case 1563:
                case 1564:
                    return 1;
                case 1155:
                case 1156:
                case 1577:
                case 1578:
                case 1579:
                case 1580:
                    return 2;
                case 1154:
                case 1575:
                case 1576:
                    return 3;
                case 1151:
                case 1569:
                case 1570:
                    return 4;
                case 1157:
                case 1158:
                case 1581:
                case 1582:
                case 1583:
                case 1584:
                    return 5;
                case 1141:
                case 1142:
                case 1143:
                    return 6;
                case 1137:
                case 1590:
                case 1597:
                    return 7;
                case 1138:
                case 1591:
                    return 8;
                case 1144:
                case 1555:
                case 1556:
                    return 9;
                case 1145:
                case 1557:
                case 1558:
                    return 10;
                case 1130:
                case 1541:
                case 1542:
                    return 11;
                case 1133:
                case 1547:
                case 1548:
                    return 12;
                case 1139:
                    return 13;
                case 1140:
                    return 14;
                case 1132:
                case 1545:
                case 1546:
                    return 237;
                case 1146:
                case 1147:
                case 1559:
                case 1560:
                case 1561:
                case 1562:
                    return 238;
                case 1149:
                case 1150:
                case 1565:
                case 1566:
                case 1567:
                case 1568:
                    return 239;
                case 1152:
                case 1153:
                case 1571:
                case 1572:
                case 1573:
                case 1574:
                    return 240;
                case 1136:
                case 1553:
                case 1554:
                    return 241;
                // Gigapascal, millipascal and micropascal have no HART code: 0, as for an unmapped
                // code.
                case 1131:
                case 1543:
                case 1544:
                case 1134:
                case 1549:
                case 1550:
                case 1135:
                case 1551:
                case 1552:
                    return 0;
                // 0 is the fallback for unknown or unmapped codes and is never a valid mapped
                // result here.
                default:
                    return 0;
            }
        }
    }
}
