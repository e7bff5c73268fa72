namespace Welbetor.IA.Fcw.Calculations.Commons.Conversion
{
    /// <summary>
    /// Pressure conversions, most of them into kPa. The water-column factors depend on the
    /// reference temperature in each name, so the 68°F and 4°C variants must not be swapped.
    /// </summary>
    public static class PressureConversion
    {
        #region Pascal

        /// <summary>
        /// convert Pascal to KPa
        /// </summary>
        /// <param name="PressureValue">Pascal</param>
        /// <returns>Kpa</returns>
        public static double ConvertPascalToKpa(double PressureValue)
        {
            return PressureValue / 1000;
        }

        #endregion

        #region psi

        /// <summary>
        /// convert psi to kpa
        /// </summary>
        /// <param name="PressureValue">psi</param>
        /// <returns>kpa</returns>
        public static double ConvertPsiToKpa(double PressureValue)
        {
            // 1 psi is about 6.894757 kPa. ConvertKpaToPsi divides by this same factor, so the two
            // methods stay consistent.
            return PressureValue * 6.894757;
        }

        #endregion

        #region bar

        /// <summary>
        /// convert bar to kpa
        /// </summary>
        /// <param name="PressureValue">bar</param>
        /// <returns>kpa</returns>
        public static double ConvertBarToKpa(double PressureValue)
        {
            // 1 bar = 100 kPa exactly.
            return PressureValue * 100;
        }

        #endregion

        #region Kpa to Bar

        /// <summary>
        /// convert KPa to Bar
        /// </summary>
        /// <param name="PressureValue">KPa</param>
        /// <returns>Bar</returns>
        public static double ConvertKpaToBar(double PressureValue)
        {
            return PressureValue / 100;
        }

        #endregion

        #region Kpa to Psi

        /// <summary>
        /// convert KPa to psi
        /// </summary>
        /// <param name="PressureValue">KPa</param>
        /// <returns>psi</returns>
        public static double ConvertKpaToPsi(double PressureValue)
        {
            // Example: 100 kPa gives about 14.5038 psi.
            return PressureValue / 6.894757;
        }
        #endregion

        #region Psi  to Pascal

        /// <summary>
        /// convert psi to Pascal
        /// </summary>
        /// <param name="PressureValue">Pounds per square inch</param>
        /// <returns>Pascal</returns>
        public static double ConvertpsiToPascal(double PressureValue)
        {
            // This is the psi-to-kPa factor times 1000, giving Pa directly. Example: 1 psi gives
            // 6894.757 Pa.
            return (PressureValue * 6894.757);
        }
        #endregion

        #region Bar to Pascal

        /// <summary>
        /// convert Bar to Pascal
        /// </summary>
        /// <param name="PressureValue">Bar to convert</param>
        /// <returns>Pascal</returns>
        public static double ConvertBarToPascal(double PressureValue)
        {
            // 1 bar = 100,000 Pa exactly.
            return (PressureValue * 100000);
        }
        #endregion

        #region Kpa to Pascal

        /// <summary>
        /// convert KPa to Pascal
        /// </summary>
        /// <param name="PressureValue">KPa to convert</param>
        /// <returns>Pascal</returns>
        public static double ConvertKpaToPascal(double PressureValue)
        {
            return (PressureValue * 1000);
        }
        #endregion

        #region Conversion from hPa to KPa
        /// <summary>
        /// This method Converts the value from hPa to KPa.
        /// </summary>
        /// <param name="Value">hPa value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConverthPa_To_KPa(double Value)
        {
            // 1 hPa = 100 Pa = 0.1 kPa. The mbar method uses the same factor, because 1 mbar
            // equals 1 hPa.
            return Value * 0.1;
        }
        #endregion

        #region Conversion from MPa to KPa
        /// <summary>
        /// This method Converts the value from MPa to KPa.
        /// </summary>
        /// <param name="Value">MPa value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConvertMpa_To_Kpa(double Value)
        {
            return Value * 1000;
        }
        #endregion

        #region Conversion from atm to KPa
        /// <summary>
        /// This method Converts the value from atm to KPa.
        /// </summary>
        /// <param name="Value">atm value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConvertAtm_To_Kpa(double Value)
        {
            // One standard atmosphere is 101.325 kPa.
            return Value * 101.325;
        }
        #endregion

        #region Conversion from torr to KPa
        /// <summary>
        /// This method Converts the value from torr to KPa.
        /// </summary>
        /// <param name="Value">torr value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConvertTorr_To_Kpa(double Value)
        {
            // Torr and mmHg [0°C] share the factor 0.133322 kPa in this class.
            return Value * 0.133322;
        }
        #endregion

        #region Conversion from mBar to KPa
        /// <summary>
        /// This method Converts the value from mBar to KPa.
        /// </summary>
        /// <param name="Value">mBar value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConvertmBar_To_Kpa(double Value)
        {
            return Value * 0.1;
        }
        #endregion

        #region Conversion from kgf/cm² to KPa
        /// <summary>
        /// This method Converts the value from kgf/cm² to KPa.
        /// </summary>
        /// <param name="Value">kgf/cm² value to be Converted</param>
        /// <returns>Converted KPa Value</returns>

        public static double ConvertKgfpercm2_To_Kpa(double Value)
        {
            // 1 kgf/cm² is 9.80665 N over 0.0001 m2, which is 98066.5 Pa or 98.0665 kPa.
            return Value * 98.0665;
        }
        #endregion

        #region Conversion from gf/cm² to KPa
        /// <summary>
        /// This method Converts the value from gf/cm² to KPa.
        /// </summary>
        /// <param name="Value">gf/cm² value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConvertGfpercm2_To_Kpa(double Value)
        {
            // This is one thousandth of the kgf/cm² factor, because 1 gf = 0.001 kgf.
            return Value * 0.0980665;
        }
        #endregion

        #region Conversion from inH₂O [68°F] to KPa
        /// <summary>
        /// This method Converts the value from inH₂O [68°F] to KPa.
        /// </summary>
        /// <param name="Value">inH₂O [68°F] value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConvertInH2068degF_To_Kpa(double Value)
        {
            // Water at 68°F is less dense than at 4°C, so this factor is slightly below the 4°C
            // one (0.24908891).
            return Value * 0.24864055;
        }
        #endregion

        #region Conversion from inHg [0°C] to KPa
        /// <summary>
        /// This method Converts the value from inHg [0°C] to KPa.
        /// </summary>
        /// <param name="Value">inHg [0°C] value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConvertInHg0degC_To_Kpa(double Value)
        {
            return Value * 3.3863788;
        }
        #endregion

        #region Conversion from ftH₂O [68°F] to KPa
        /// <summary>
        /// This method Converts the value from ftH₂O [68°F] to KPa.
        /// </summary>
        /// <param name="Value">ftH₂O [68°F] value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConvertFtH2068degF_To_KPa(double Value)
        {
            // This is the 68°F inch factor multiplied by 12 (12 × 0.24864055 ≈ 2.9836866).
            return Value * 2.9836866;
        }
        #endregion

        #region Conversion from mmH₂O [68°F] to KPa
        /// <summary>
        /// This method Converts the value from mmH₂O [68°F] to KPa.
        /// </summary>
        /// <param name="Value">mmH₂O [68°F] value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConvertmmH2068degF_To_Kpa(double Value)
        {
            // Water-column factor per mm at 68°F, to be kept separate from the 4°C mm factor
            // 0.00980665.
            return Value * 0.009789;
        }
        #endregion

        #region Conversion from mmHg [0°C] to KPa
        /// <summary>
        /// This method Converts the value from mmHg [0°C] to KPa.
        /// </summary>
        /// <param name="Value">mmHg [0°C] value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConvertmmHg0degC_To_Kpa(double Value)
        {
            return Value * 0.133322;
        }
        #endregion

        #region Conversion from inH₂O [4°C] to KPa
        /// <summary>
        /// This method Converts the value from inH₂O [4°C] to KPa.
        /// </summary>
        /// <param name="Value">inH₂O [4°C] value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConvertinH20_To_Kpa(double Value)
        {
            // Water-column factor per inch at 4°C. The 4°C foot factor, 2.98906692, is 12 times
            // this value.
            return Value * 0.24908891;
        }
        #endregion

        #region Conversion from mmH₂O [4°C] to KPa
        /// <summary>
        /// This method Converts the value from mmH₂O [4°C] to KPa.
        /// </summary>
        /// <param name="Value">mmH₂O [4°C] value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConvertmmH20_To_Kpa(double Value)
        {
            // This factor equals the standard acceleration of gravity divided by 1000, which
            // matches a 1 mm column of water at 1000 kg/m3.
            return Value * 0.00980665;
        }
        #endregion

        #region Conversion from ftH₂O [4°C] to KPa
        /// <summary>
        /// This method Converts the value from ftH₂O [4°C] to KPa.
        /// </summary>
        /// <param name="Value">ftH₂O [4°C] value to be Converted</param>
        /// <returns>Converted KPa Value</returns>
        public static double ConvertFtH20_To_Kpa(double Value)
        {
            return Value * 2.98906692;
        }
        #endregion
    }
}
