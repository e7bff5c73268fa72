using System;
using System.IO;
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.Fcw.UI.Common
{
    /// <summary>
    /// Class for holding constants
    /// </summary>
    public static class Constants
    {
        /// <summary> MAx Pressure for PresstempComp </summary>
        public const double Pressure_AgaDetailMax = 275000;

        /// <summary> Min Pressure for PresstempComp </summary>
        public const double Pressure_AgaDetailMin = 0.0000005;

        /// <summary> MAx Pressure for PresstempComp </summary>
        public const double Pressure_Gross1Max = 12000;

        /// <summary> Min Pressure for PresstempComp </summary>
        public const double Pressure_Gross1Min = 0.0000005;

        /// <summary> MAx Pressure for PresstempComp </summary>
        public const double Pressure_Gross2Max = 12000;

        /// <summary> Min Pressure for PresstempComp </summary>
        public const double Pressure_Gross2Min = 0.0000005;

        /// <summary> MAx Pressure for PresstempComp </summary>
        public const double Pressure_IsoMolarMax = 65000;

        /// <summary> Min Pressure for PresstempComp </summary>
        public const double Pressure_IsoMolarMin = 0.0000005;

        /// <summary> MAx Pressure for PresstempComp </summary>
        public const double Pressure_IsoPhysicalMax = 12000;

        /// <summary> Min Pressure for PresstempComp </summary>
        public const double Pressure_IsoPhysicalMin = 0.0000005;

        /// <summary> MAx Pressure for PresstempComp </summary>
        public const double Pressure_SuperheatedSteamMax = 100000;

        /// <summary> Min Pressure for PresstempComp </summary>
        public const double Pressure_SuperheatedSteamMin = 0.61121;

        /// <summary> Max Temperature for PresstempComp </summary>
        public const double Temp_AgaDetailMax = 10000;

        /// <summary> Min Temperature for PresstempComp </summary>
        public const double Temp_AgaDetailMin = 0;

        /// <summary> Max Temperature for PresstempComp </summary>
        public const double Temp_Gross1Max = 338;

        /// <summary> Min Temperature for PresstempComp </summary>
        public const double Temp_Gross1Min = 263;

        /// <summary> Max Temperature for PresstempComp </summary>
        public const double Temp_Gross2Max = 338;

        /// <summary> Min Temperature for PresstempComp </summary>
        public const double Temp_Gross2Min = 263;

        /// <summary> Max Temperature for PresstempComp </summary>
        public const double Temp_IsoMolarMax = 350;

        /// <summary> Min Temperature for PresstempComp </summary>
        public const double Temp_IsoMolarMin = 225;

        /// <summary> Max Temperature for PresstempComp </summary>
        public const double Temp_IsoPhysicalMax = 338.15;

        /// <summary> Min Temperature for PresstempComp </summary>
        public const double Temp_IsoPhysicalMin = 250.15;

        /// <summary> Max Temperature for PresstempComp </summary>
        public const double Temp_SuperheatedSteamMax = 2273.15;

        /// <summary> Min Temperature for PresstempComp </summary>
        public const double Temp_SuperheatedSteamMin = 273.15;


        /// <summary> Max Realgasdens for Heatingvalue/Density </summary>
        public const double REALGASDENS_MAX = 0.87;

        /// <summary> Min Realgasdens for Heatingvalue/Density </summary>
        public const double REALGASDENS_MIN = 0.554;

        /// <summary> Max Sample Composition CO2 for Heatingvalue/Density </summary>
        public const double CO2MOLE_MAX = 30;

        /// <summary> Min Sample Composition CO2 for Heatingvalue/Density </summary>
        public const double CO2MOLE_MIN = 0;

        /// <summary> Max Sample Composition 1 for Heatingvalue/Density </summary>
        public const double VOLGRHV_MAX_MJ = 42.87;

        /// <summary> Min Sample Composition 1 for Heatingvalue/Density </summary>
        public const double VOLGRHV_MIN_MJ = 17.76;

        /// <summary> Max Sample Composition 1 for Heatingvalue/Density </summary>
        public const double VOLGRHV_MAX_BTU = 1150.59;

        /// <summary> Min Sample Composition 1 for Heatingvalue/Density </summary>
        public const double VOLGRHV_MIN_BTU = 476.66;

        /// <summary> Max Sample Composition H2 for Heatingvalue/Density </summary>
        public const double H2MOLE_MAX = 10;

        /// <summary> Min Sample Composition H2 for Heatingvalue/Density </summary>
        public const double H2MOLE_MIN = 0;

        /// <summary> Max Sample Composition CO for Heatingvalue/Density </summary>
        public const double COMOLE_MAX = 3;

        /// <summary> Min Sample Composition CO for Heatingvalue/Density </summary>
        public const double COMOLE_MIN = 0;

        /// <summary> Max Sample Composition N2 for Heatingvalue/Density </summary>
        public const double N2MOLE_MAX = 50;

        /// <summary> Min Sample Composition N2 for Heatingvalue/Density </summary>
        public const double N2MOLE_MIN = 0;

        /// <summary> Min Realgasdens for Heatingvalue/Density </summary>
        public const double ISO_REALGASDENS_MIN = 0.55;

        /// <summary> Max Realgasdens for Heatingvalue/Density </summary>
        public const double ISO_REALGASDENS_MAX = 0.9;

        /// <summary> Min Realgasdens for Heatingvalue/Density </summary>
        public const double ISO_VOLGRHV_MIN_MJ = 20;

        /// <summary> Max Realgasdens for Heatingvalue/Density </summary>
        public const double ISO_VOLGRHV_MAX_MJ = 48;

        /// <summary> Min Realgasdens for Heatingvalue/Density </summary>
        public const double ISO_VOLGRHV_MIN_BTU = 536.78;

        /// <summary> Max Realgasdens for Heatingvalue/Density </summary>
        public const double ISO_VOLGRHV_MAX_BTU = 1288.28;

        ///<summary>Number initial value</summary>
        public const int InitialValueForNumber = -999999;

        /// <summary> The FlowNavi path</summary>
        public readonly static string FlowNaviPath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"WELBETOR\DTMs\FlowNavigator");
    }
}
