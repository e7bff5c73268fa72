using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Globalization;
using System.Threading;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// UnitDetail class - defines possible units for use in conversion from one to another with a mininal error (error here would mean: base to base + delta where delta is the potential error)
    /// </summary>
    [DataContract]
    public class UnitDetail
    {
        /// <summary>
        /// UnitKey - unit key (e.g. EnumUnit.kUnitDegC)
        /// </summary>
        [DataMember]
        public EnumUnit UnitKey
        {
            get;
            set;
        }

        /// <summary>
        /// UnitDescription - unit description (e.g. "degC")
        /// </summary>
        [DataMember]
        public string UnitDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Numerator
        /// </summary>
        [DataMember]
        public double Numerator
        {
            get;
            set;
        }

        /// <summary>
        /// Denominator
        /// </summary>
        [DataMember]
        public double Denominator
        {
            get;
            set;
        }

        /// <summary>
        /// Factor
        /// </summary>
        [DataMember]
        public double Factor
        {
            get;
            set;
        }

        /// <summary>
        /// Offset
        /// </summary>
        [DataMember]
        public double Offset
        {
            get;
            set;
        }

        /// <summary>
        /// HartUnit
        /// </summary>
        [DataMember]
        public int HartUnit
        {
            get;
            set;
        }

        /// <summary>
        /// GetTemperatureSIUnits - returns a List containing a set of possible temperature SI units
        /// </summary>
        /// <returns>List (of UnitDetail) - containing the possible temperature Si units</returns>
        public static List<UnitDetail> GetTemperatureSIUnits()
        {
            // The SI lists are always the ja-JP sets, whatever the current culture, so degF,
            // lb/gal, lb/ft3 and the Brix/Baume/API concentrations never appear here.
            return UnitDetail.GetJapanTemperatureUnits();
        }

        /// <summary>
        /// GetDensitySIUnits - returns a List containing a set of possible density SI units
        /// </summary>
        /// <returns>List (of UnitDetail) - containing the possible density Si units</returns>
        public static List<UnitDetail> GetDensitySIUnits()
        {
            return UnitDetail.GetJapanDensityUnits();
        }

        /// <summary>
        /// GetConcentrationSIUnits - returns a List containing a set of possible concentration SI units
        /// </summary>
        /// <returns>List (of UnitDetail) - containing the possible concentration Si units</returns>
        public static List<UnitDetail> GetConcentrationSIUnits()
        {
            return UnitDetail.GetJapanConcentrationUnits();
        }

        /// <summary>
        /// GetTemperatureUnits - returns a List containing a set of possible temperature units
        /// </summary>
        /// <returns>List (of UnitDetail) - containing the possible temperature units</returns>
        public static List<UnitDetail> GetTemperatureUnits()
        {
            List<UnitDetail> rList = null;
            // The choice depends on the culture of the calling thread, so a worker thread with a
            // different culture from the UI thread can get a different list.
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            // Only an exact "ja-JP" name matches; other cultures, including neutral "ja", get the
            // full list.
            if (ci.Name == "ja-JP")
                rList = UnitDetail.GetJapanTemperatureUnits();
            else
                rList = UnitDetail.GetAllOtherCountriesTemperatureUnits();
            return rList;
        }

        /// <summary>
        /// GetDensityUnits - returns a List containing a set of possible density units
        /// </summary>
        /// <returns>List (of UnitDetail) - containing the possible density units</returns>
        public static List<UnitDetail> GetDensityUnits()
        {
            List<UnitDetail> rList = null;
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            if (ci.Name == "ja-JP")
                rList = UnitDetail.GetJapanDensityUnits();
            else
                rList = UnitDetail.GetAllOtherCountriesDensityUnits();
            return rList;
        }

        /// <summary>
        /// GetConcentrationUnits - returns a List containing a set of possible Concentration units
        /// </summary>
        /// <returns>List (of UnitDetail) - containing the possible concentration units</returns>
        public static List<UnitDetail> GetConcentrationUnits()
        {
            List<UnitDetail> rList = null;
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            if (ci.Name == "ja-JP")
                rList = UnitDetail.GetJapanConcentrationUnits();
            else
                rList = UnitDetail.GetAllOtherCountriesConcentrationUnits();
            return rList;
        }

        /// <summary>
        /// GetAllUnits - returns a List containing a set of all unit possible units
        /// </summary>
        /// <returns>List (of UnitDetail) - containing all possible possible units</returns>
        public static List<UnitDetail> GetAllUnits()
        {
            List<UnitDetail> rList = new List<UnitDetail>();

            // Always built from the non-Japanese sets, which are supersets of the Japanese ones,
            // so every key any list can offer is included, whatever the culture.
            rList.AddRange(UnitDetail.GetAllOtherCountriesTemperatureUnits());
            rList.AddRange(UnitDetail.GetAllOtherCountriesDensityUnits());
            rList.AddRange(UnitDetail.GetAllOtherCountriesConcentrationUnits());

            return rList;
        }

        /// <summary>
        /// GetJapanTemperatureUnits - returns a List of possible temperature units for this unit set
        /// </summary>
        /// <returns>List (of UnitDetail) - containing the possible temperature units</returns>
        private static List<UnitDetail> GetJapanTemperatureUnits()
        {
            // Each call builds new UnitDetail objects, so callers may change the returned entries
            // without affecting other callers.
            List<UnitDetail> units = new List<UnitDetail>();

            UnitDetail unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitDegC;
            unit.UnitDescription = "degC";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            // Offset -273.15 with Factor 1 matches a kelvin base: 300 K gives 300 * 1 + (-273.15)
            // = 26.85 degC.
            unit.Offset = -273.15;
            unit.HartUnit = 32;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitDegK;
            unit.UnitDescription = "K";
            unit.Numerator = 1.0; 
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            // HartUnit codes are repeated in every list that holds the same unit; keep them
            // identical across lists so a key always maps to one code.
            unit.HartUnit = 35;
            units.Add(unit);

            return units;
        }

        /// <summary>
        /// GetAllOtherCountriesTemperatureUnits - returns a List of possible temperature units for this unit set
        /// </summary>
        /// <returns>List (of UnitDetail) - containing the possible temperature units</returns>
        private static List<UnitDetail> GetAllOtherCountriesTemperatureUnits()
        {
            List<UnitDetail> units = new List<UnitDetail>();

            UnitDetail unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitDegC;
            unit.UnitDescription = "degC";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = -273.15;
            unit.HartUnit = 32;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitDegF;
            unit.UnitDescription = "degF";
            // Numerator / Denominator is 9 / 5 = 1.8, equal to Factor; with Offset -459.67, 300 K
            // gives 300 * 1.8 - 459.67 = 80.33 degF.
            unit.Numerator = 9;
            unit.Denominator = 5;
            unit.Factor = 1.8;
            unit.Offset = -459.67;
            unit.HartUnit = 33;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitDegK;
            unit.UnitDescription = "K";
            unit.Numerator = 1.0;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 35;
            units.Add(unit);

            return units;
        }

        /// <summary>
        /// GetJapanDensityUnits - returns a List of possible density units for this unit set
        /// </summary>
        /// <returns>List (of UnitDetail) - containing the possible density units</returns>
        private static List<UnitDetail> GetJapanDensityUnits()
        {
            // This list and GetAllOtherCountriesDensityUnits share entries with the same values; a
            // change to a shared unit has to be made in both.
            List<UnitDetail> units = new List<UnitDetail>();

            UnitDetail unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitGMl;
            unit.UnitDescription = "g/ml";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 95;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitKgL;
            unit.UnitDescription = "kg/L";
            // Numerator 1000 / Denominator 1000 reduces to 1, matching Factor 1, so kg/L reads the
            // same numbers as g/ml.
            unit.Numerator = 1000;
            unit.Denominator = 1000;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 96;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitKgCum;
            unit.UnitDescription = "kg/m3";
            // Numerator / Denominator = 1000000 / 1000 = 1000, matching Factor 1000: 0.998 g/ml
            // gives 998 kg/m3.
            unit.Numerator = 1000000;
            unit.Denominator = 1000;
            unit.Factor = 1000;
            unit.Offset = 0;
            unit.HartUnit = 92;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitGCucm;
            unit.UnitDescription = "g/cm3";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 91;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitGL;
            unit.UnitDescription = "g/L";
            unit.Numerator = 1000;
            unit.Denominator = 1;
            unit.Factor = 1000;
            unit.Offset = 0;
            unit.HartUnit = 97;
            units.Add(unit);

            return units;
        }

        /// <summary>
        /// GetAllOtherCountriesDensityUnits - returns a List of possible density units for this unit set
        /// </summary>
        /// <returns>List (of UnitDetail) - containing the possible density units</returns>
        private static List<UnitDetail> GetAllOtherCountriesDensityUnits()
        {
            List<UnitDetail> units = new List<UnitDetail>();

            UnitDetail unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitGMl;
            unit.UnitDescription = "g/ml";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 95;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitKgL;
            unit.UnitDescription = "kg/L";
            unit.Numerator = 1000;
            unit.Denominator = 1000;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 96;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitKgCum;
            unit.UnitDescription = "kg/m3";
            unit.Numerator = 1000000;
            unit.Denominator = 1000;
            unit.Factor = 1000;
            unit.Offset = 0;
            unit.HartUnit = 92;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitLbGal;
            unit.UnitDescription = "lb/gal";
            // Numerator / Denominator = 3785.411784 / 453.59237, about 8.3454, which is Factor; 1
            // g/ml gives about 8.345 lb/gal.
            unit.Numerator = 3785.411784;
            unit.Denominator = 453.59237;
            unit.Factor = 8.345404;
            unit.Offset = 0;
            unit.HartUnit = 93;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitLbCuf;
            unit.UnitDescription = "lb/ft3";
            // 28316.8 / 453.59237 is about 62.428, matching Factor 62.427858 only to the rounding
            // of the Numerator.
            unit.Numerator = 28316.8;
            unit.Denominator = 453.59237;
            unit.Factor = 62.427858;
            unit.Offset = 0;
            unit.HartUnit = 94;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitGCucm;
            unit.UnitDescription = "g/cm3";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 91;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitGL;
            unit.UnitDescription = "g/L";
            unit.Numerator = 1000;
            unit.Denominator = 1;
            unit.Factor = 1000;
            unit.Offset = 0;
            unit.HartUnit = 97;
            units.Add(unit);

            return units;
        }

        /// <summary>
        /// GetJapanConcentrationUnits - returns a List of possible concentration units for this unit set
        /// </summary>
        /// <returns>List (of UnitDetail) - containing the possible concentration units</returns>
        private static List<UnitDetail> GetJapanConcentrationUnits()
        {
            List<UnitDetail> units = new List<UnitDetail>();

            UnitDetail unit = new UnitDetail();
            // The blank entry is listed first and carries HartUnit -1, which is outside the codes
            // used by the other entries.
            unit.UnitKey = EnumUnit.kUnitBlank;
            unit.UnitDescription = "";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = -1;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitConcWtPerc;
            unit.UnitDescription = "Wt-%";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 247;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitConcVolPerc;
            unit.UnitDescription = "Vol-%";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 149;
            units.Add(unit);

            return units;
        }

        /// <summary>
        /// GetAllOtherCountriesConcentrationUnits - returns a List of possible concentration units for this unit set
        /// </summary>
        /// <returns>List (of UnitDetail) - containing the possible concentration units</returns>
        private static List<UnitDetail> GetAllOtherCountriesConcentrationUnits()
        {
            List<UnitDetail> units = new List<UnitDetail>();

            UnitDetail unit = new UnitDetail();
            // The Japanese concentration list holds only blank, Wt-% and Vol-%; the entries here
            // keep the same key, description and HartUnit for those three.
            unit.UnitKey = EnumUnit.kUnitBlank;
            unit.UnitDescription = "";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = -1;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitConcBrix;
            unit.UnitDescription = "degBrix";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 101;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitConcPercSolWt;
            unit.UnitDescription = "%-sol-WT";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 105;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitConcPercSolVol;
            unit.UnitDescription = "%-sol-Vol";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 106;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitConcWtPerc;
            unit.UnitDescription = "Wt-%";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 247;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitConcVolPerc;
            unit.UnitDescription = "Vol-%";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 149;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitConcBaumeHv;
            unit.UnitDescription = "degBaume hv";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 102;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitConcBaumeLt;
            unit.UnitDescription = "degBaume lt";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 103;
            units.Add(unit);

            unit = new UnitDetail();
            unit.UnitKey = EnumUnit.kUnitConcAPI;
            unit.UnitDescription = "degAPI";
            unit.Numerator = 1;
            unit.Denominator = 1;
            unit.Factor = 1;
            unit.Offset = 0;
            unit.HartUnit = 104;
            units.Add(unit);

            return units;
        }
    }
}
