namespace Welbetor.IA.Dyf.Fcw.UI.Common
{
    using System;
    using System.IO;

    /// <summary>
    /// constants values.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Pressure_AgaDetailMax.
        /// </summary>
        public const double Pressure_AgaDetailMax = 275000;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Pressure_AgaDetailMin.
        /// </summary>
        public const double Pressure_AgaDetailMin = 0.0000005;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Pressure_Gross1Max.
        /// </summary>
        public const double Pressure_Gross1Max = 12000;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Pressure_Gross1Min.
        /// </summary>
        public const double Pressure_Gross1Min = 0.0000005;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Pressure_Gross2Max.
        /// </summary>
        public const double Pressure_Gross2Max = 12000;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Pressure_Gross2Min.
        /// </summary>
        public const double Pressure_Gross2Min = 0.0000005;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Pressure_IsoMolarMax.
        /// </summary>
        public const double Pressure_IsoMolarMax = 65000;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Pressure_IsoMolarMin.
        /// </summary>
        public const double Pressure_IsoMolarMin = 0.0000005;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Pressure_IsoPhysicalMax.
        /// </summary>
        public const double Pressure_IsoPhysicalMax = 12000;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Pressure_IsoPhysicalMin.
        /// </summary>
        public const double Pressure_IsoPhysicalMin = 0.0000005;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Pressure_SuperheatedSteamMax.
        /// </summary>
        public const double Pressure_SuperheatedSteamMax = 100000;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Pressure_SuperheatedSteamMin.
        /// </summary>
        public const double Pressure_SuperheatedSteamMin = 0.61121;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Temp_AgaDetailMax.
        /// </summary>
        public const double Temp_AgaDetailMax = 10000;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Temp_AgaDetailMin.
        /// </summary>
        public const double Temp_AgaDetailMin = 0;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Temp_Gross1Max.
        /// </summary>
        public const double Temp_Gross1Max = 338;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Temp_Gross1Min.
        /// </summary>
        public const double Temp_Gross1Min = 263;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Temp_Gross2Max.
        /// </summary>
        public const double Temp_Gross2Max = 338;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Temp_Gross2Min.
        /// </summary>
        public const double Temp_Gross2Min = 263;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Temp_IsoMolarMax.
        /// </summary>
        public const double Temp_IsoMolarMax = 350;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Temp_IsoMolarMin.
        /// </summary>
        public const double Temp_IsoMolarMin = 225;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Temp_IsoPhysicalMax.
        /// </summary>
        public const double Temp_IsoPhysicalMax = 338.15;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Temp_IsoPhysicalMin.
        /// </summary>
        public const double Temp_IsoPhysicalMin = 250.15;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Temp_SuperheatedSteamMax.
        /// </summary>
        public const double Temp_SuperheatedSteamMax = 2273.15;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs Temp_SuperheatedSteamMin.
        /// </summary>
        public const double Temp_SuperheatedSteamMin = 273.15;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs REALGASDENS_MAX.
        /// </summary>
        public const double REALGASDENS_MAX = 0.87;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs REALGASDENS_MIN.
        /// </summary>
        public const double REALGASDENS_MIN = 0.554;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs CO2MOLE_MAX.
        /// </summary>
        public const double CO2MOLE_MAX = 30;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs CO2MOLE_MIN.
        /// </summary>
        public const double CO2MOLE_MIN = 0;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs VOLGRHV_MAX_MJ.
        /// </summary>
        public const double VOLGRHV_MAX_MJ = 42.87;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs VOLGRHV_MIN_MJ.
        /// </summary>
        public const double VOLGRHV_MIN_MJ = 17.76;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs VOLGRHV_MAX_BTU.
        /// </summary>
        public const double VOLGRHV_MAX_BTU = 1150.59;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs VOLGRHV_MIN_BTU.
        /// </summary>
        public const double VOLGRHV_MIN_BTU = 476.66;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs H2MOLE_MAX.
        /// </summary>
        public const double H2MOLE_MAX = 10;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs H2MOLE_MIN.
        /// </summary>
        public const double H2MOLE_MIN = 0;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs COMOLE_MAX.
        /// </summary>
        public const double COMOLE_MAX = 3;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs COMOLE_MIN.
        /// </summary>
        public const double COMOLE_MIN = 0;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs N2MOLE_MAX.
        /// </summary>
        public const double N2MOLE_MAX = 50;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs N2MOLE_MIN.
        /// </summary>
        public const double N2MOLE_MIN = 0;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs ISO_REALGASDENS_MIN.
        /// </summary>
        public const double ISO_REALGASDENS_MIN = 0.55;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs ISO_REALGASDENS_MAX.
        /// </summary>
        public const double ISO_REALGASDENS_MAX = 0.9;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs ISO_VOLGRHV_MIN_MJ.
        /// </summary>
        public const double ISO_VOLGRHV_MIN_MJ = 20;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs ISO_VOLGRHV_MAX_MJ.
        /// </summary>
        public const double ISO_VOLGRHV_MAX_MJ = 48;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs ISO_VOLGRHV_MIN_BTU.
        /// </summary>
        public const double ISO_VOLGRHV_MIN_BTU = 536.78;

        /// <summary>
        /// Refer to Welbetor.Diag.Fcw.Common.Datatypes.Constants.cs ISO_VOLGRHV_MAX_BTU.
        /// </summary>
        public const double ISO_VOLGRHV_MAX_BTU = 1288.28;

        /// <summary>
        /// this is intended to be less than the value 0.0000005.
        /// </summary>
        public const int InitialValueForNumber = -999999;

        /// <summary>
        /// The path for Flow Navigator Application.
        /// </summary>
        public static readonly string FlowNaviPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "WELBETOR\\DTMs\\FlowNavigator");
    }
}
