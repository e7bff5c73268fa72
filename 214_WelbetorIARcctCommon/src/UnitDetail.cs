/*
 * Supplies fixed tables of engineering units for temperature, density, concentration and pressure,
 * each entry pairing a unit key and display text with scaling values and an integer code. The
 * per-category getters build a fresh list on every call: the SI getters always return the shorter
 * Japan set, while the plain getters ask SystemUtil for the current region on every call and
 * return either the Japan set or the longer set used for other regions. GetAllUnits instead
 * returns one list, built once from the four non-Japan sets and kept in a static field, so all its
 * callers share the same list and entries. Each Japan entry also appears, with identical values,
 * in the matching non-Japan set, so the combined list covers Japan units too.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Welbetor.IA.Rcct.Common.Utilities;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Only the seven members marked DataMember take part in data contract serialization, so a
    /// serialized unit carries its key, text, scaling values and code, and the static cache below
    /// is never part of it.
    /// </summary>
    [DataContract()]
    public class UnitDetail
    {
        /// <summary>
        /// Stays null until AllUnits is first read; after that it holds one list, and no member of
        /// this class assigns it again.
        /// </summary>
        private static List<UnitDetail> allUnits;

        /// <summary>
        /// Builds the combined table on first access and returns the cached list afterwards, so the
        /// region check used by the category getters never affects it.
        /// </summary>
        private static List<UnitDetail> AllUnits
        {
            get
            {
                // Only the first read builds the list; every later read skips straight to the
                // return and gets the same instance, so a change a caller makes to it is seen by
                // all later callers.
                if (allUnits == null)
                {
                    // The list is created empty and filled in place, so the field is non-null
                    // before the four AddRange calls run.
                    allUnits = new List<UnitDetail>();
                    // The order of these calls fixes the combined order: 3 temperature, 7 density,
                    // 9 concentration, then 16 pressure entries, 35 in all. kUnitBlank occurs
                    // twice, once among concentration and once among pressure, with identical
                    // values, so a first-match search by key finds the concentration entry.
                    allUnits.AddRange(GetAllOtherCountriesTemperatureUnits());
                    allUnits.AddRange(GetAllOtherCountriesDensityUnits());
                    allUnits.AddRange(GetAllOtherCountriesConcentrationUnits());
                    allUnits.AddRange(GetAllOtherCountriesPressureUnits());
                }
                return allUnits;
            }
        }

        /// <summary>
        /// Enum key used to identify the unit; within any single list built here no key repeats.
        /// </summary>
        [DataMember]
        public EnumUnit UnitKey { get; set; }

        /// <summary>
        /// Display text for the unit; the blank entries use an empty string.
        /// </summary>
        [DataMember]
        public string UnitDescription { get; set; }

        /// <summary>
        /// Together with Denominator it gives the scaling ratio; in every entry Factor equals
        /// Numerator divided by Denominator, for example 9 / 5 = 1.8 for degF.
        /// </summary>
        [DataMember]
        public decimal Numerator { get; set; }

        /// <summary>
        /// Never zero in any entry here, so Numerator / Denominator is defined for every unit in
        /// these tables.
        /// </summary>
        [DataMember]
        public decimal Denominator { get; set; }

        /// <summary>
        /// Stored ratio of Numerator to Denominator, rounded to six decimals where the quotient is
        /// not exact: lb/gal has 3785.411784 / 453.592370, about 8.345404, and lb/ft3 has 28316.800
        /// / 453.592370, about 62.427858.
        /// </summary>
        [DataMember]
        public decimal Factor { get; set; }

        /// <summary>
        /// Zero in every entry except degC (-273.150) and degF (-459.670), so only those two
        /// temperature units carry a shift in addition to their factor.
        /// </summary>
        [DataMember]
        public decimal Offset { get; set; }

        /// <summary>
        /// Integer code per unit; the blank entries use -1 and all other entries use a positive
        /// code, distinct within each list.
        /// </summary>
        [DataMember]
        public int HartUnit { get; set; }

        /// <summary>
        /// Get unit data for Japan temperature unit
        /// </summary>
        public static List<UnitDetail> GetTemperatureSIUnits()
        {
            // Returns the Japan temperature set whatever the current region is, unlike
            // GetTemperatureUnits, which picks by region.
            return GetJapanTemperatureUnits();
        }

        /// <summary>
        /// Get unit data for Japan density unit
        /// </summary>
        public static List<UnitDetail> GetDensitySIUnits()
        {
            return GetJapanDensityUnits();
        }

        /// <summary>
        /// Get unit data for Japan concentration unit
        /// </summary>
        public static List<UnitDetail> GetConcentrationSIUnits()
        {
            return GetJapanConcentrationUnits();
        }

        /// <summary>
        /// Get unit data for Japan pressure unit
        /// </summary>
        public static List<UnitDetail> GetPressureSIUnits()
        {
            return GetJapanPressureUnits();
        }        

        /// <summary>
        /// Chooses between the Japan and the non-Japan temperature set at call time; in Japan this
        /// returns 2 entries (degC, K), otherwise 3 (degC, degF, K).
        /// </summary>
        public static List<UnitDetail> GetTemperatureUnits()
        {
            List<UnitDetail> retVal;
            // Evaluated on every call rather than cached, so a region change between calls changes
            // which set the next call returns.
            if (SystemUtil.IsJapanCurrentRegion())
            {
                retVal = GetJapanTemperatureUnits();
            }
            else
            {
                retVal = GetAllOtherCountriesTemperatureUnits();
            }
            return retVal;
        }

        /// <summary>
        /// Region-dependent density set: 5 entries for Japan, 7 otherwise, the extra two being
        /// lb/gal and lb/ft3.
        /// </summary>
        public static List<UnitDetail> GetDensityUnits()
        {
            List<UnitDetail> retVal;
            if (SystemUtil.IsJapanCurrentRegion())
            {
                retVal = GetJapanDensityUnits();
            }
            else
            {
                retVal = GetAllOtherCountriesDensityUnits();
            }
            return retVal;
        }

        /// <summary>
        /// Region-dependent concentration set: 3 entries for Japan (blank, Wt-%, Vol-%), 9
        /// otherwise; both start with the blank entry.
        /// </summary>
        public static List<UnitDetail> GetConcentrationUnits()
        {
            List<UnitDetail> retVal;
            if (SystemUtil.IsJapanCurrentRegion())
            {
                retVal = GetJapanConcentrationUnits();
            }
            else
            {
                retVal = GetAllOtherCountriesConcentrationUnits();
            }
            return retVal;
        }

        /// <summary>
        /// Region-dependent pressure set: 7 entries for Japan, 16 otherwise; both start with the
        /// blank entry, and the Japan entries keep the same relative order as in the longer set.
        /// </summary>
        public static List<UnitDetail> GetPressureUnits()
        {
            List<UnitDetail> retVal;
            if (SystemUtil.IsJapanCurrentRegion())
            {
                retVal = GetJapanPressureUnits();
            }
            else
            {
                retVal = GetAllOtherCountriesPressureUnits();
            }
            return retVal;
        }

        /// <summary>
        /// Unlike the category getters this ignores the region and returns the shared cached list
        /// rather than a new one.
        /// </summary>
        public static List<UnitDetail> GetAllUnits()
        {
            return AllUnits;
        }

        /// <summary>
        /// Each call allocates a new list and new entries, so callers may change what they get
        /// without affecting other callers or the cached table.
        /// </summary>
        private static List<UnitDetail> GetJapanTemperatureUnits()
        {
            List<UnitDetail> temperatureUnits = new List<UnitDetail>();
            // Same key, text and values as the degC entry of the non-Japan set, so the two lists
            // agree on every unit they share.
            UnitDetail unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitDegC,
                UnitDescription = "degC",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = -273.150M,
                HartUnit = 32
            };

            temperatureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitDegK,
                UnitDescription = "K",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 35
            };

            temperatureUnits.Add(unitDetail);
            return temperatureUnits;
        }

        /// <summary>
        /// Also the temperature part of the combined table built by AllUnits.
        /// </summary>
        private static List<UnitDetail> GetAllOtherCountriesTemperatureUnits()
        {            
            List<UnitDetail> temperatureUnits = new List<UnitDetail>();
            UnitDetail unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitDegC,
                UnitDescription = "degC",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = -273.150M,
                HartUnit = 32
            };

            temperatureUnits.Add(unitDetail);
            // The only temperature entry with a factor other than 1: Numerator 9 and Denominator 5
            // give Factor 1.800.
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitDegF,
                UnitDescription = "degF",
                Numerator = 9.000M,
                Denominator = 5.000M,
                Factor = 1.800M,
                Offset = -459.670M,
                HartUnit = 33
            };

            temperatureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitDegK,
                UnitDescription = "K",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 35
            };

            temperatureUnits.Add(unitDetail);
            return temperatureUnits;
        }

        /// <summary>
        /// Density entries with Factor 1 (g/ml, kg/L, g/cm3) differ only by key, text and code; the
        /// others scale by 1000.
        /// </summary>
        private static List<UnitDetail> GetJapanDensityUnits()
        {
            List<UnitDetail> densityUnits = new List<UnitDetail>();
            UnitDetail unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitGMl,
                UnitDescription = "g/ml",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 95
            };

            densityUnits.Add(unitDetail);
            // Numerator and Denominator are both 1000, so the ratio and Factor are 1 even though
            // the two numbers are not 1.
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitKgL,
                UnitDescription = "kg/L",
                Numerator = 1000.000M,
                Denominator = 1000.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 96
            };

            densityUnits.Add(unitDetail);
            // 1000000 / 1000 gives the Factor of 1000, the same factor that g/L below reaches with
            // 1000 / 1.
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitKgCum,
                UnitDescription = "kg/m3",
                Numerator = 1000000.000M,
                Denominator = 1000.000M,
                Factor = 1000.000M,
                Offset = 0.000M,
                HartUnit = 92
            };

            densityUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitGCucm,
                UnitDescription = "g/cm3",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 91
            };

            densityUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitGL,
                UnitDescription = "g/L",
                Numerator = 1000.000M,
                Denominator = 1.000M,
                Factor = 1000.000M,
                Offset = 0.000M,
                HartUnit = 97
            };

            densityUnits.Add(unitDetail);
            return densityUnits;
        }

        /// <summary>
        /// Supersets the Japan density list by adding lb/gal and lb/ft3 between kg/m3 and g/cm3; it
        /// also feeds the combined table.
        /// </summary>
        private static List<UnitDetail> GetAllOtherCountriesDensityUnits()
        {
            List<UnitDetail> densityUnits = new List<UnitDetail>();
            UnitDetail unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitGMl,
                UnitDescription = "g/ml",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 95
            };

            densityUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitKgL,
                UnitDescription = "kg/L",
                Numerator = 1000.000M,
                Denominator = 1000.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 96
            };

            densityUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitKgCum,
                UnitDescription = "kg/m3",
                Numerator = 1000000.000M,
                Denominator = 1000.000M,
                Factor = 1000.000M,
                Offset = 0.000M,
                HartUnit = 92
            };

            densityUnits.Add(unitDetail);
            // Numerator 3785.411784 over Denominator 453.592370 is about 8.3454, stored as Factor
            // 8.345404, so the stored factor is the quotient rounded to six decimals.
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitLbGal,
                UnitDescription = "lb/gal",
                Numerator = 3785.411784M,
                Denominator = 453.592370M,
                Factor = 8.345404M,
                Offset = 0.000M,
                HartUnit = 93
            };

            densityUnits.Add(unitDetail);
            // 28316.800 divided by 453.592370 is about 62.4279, stored as Factor 62.427858; this
            // entry and lb/gal share the same Denominator.
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitLbCuf,
                UnitDescription = "lb/ft3",
                Numerator = 28316.800M,
                Denominator = 453.592370M,
                Factor = 62.427858M,
                Offset = 0.000M,
                HartUnit = 94
            };

            densityUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitGCucm,
                UnitDescription = "g/cm3",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 91
            };

            densityUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitGL,
                UnitDescription = "g/L",
                Numerator = 1000.000M,
                Denominator = 1.000M,
                Factor = 1000.000M,
                Offset = 0.000M,
                HartUnit = 97
            };

            densityUnits.Add(unitDetail);
            return densityUnits;
        }

        /// <summary>
        /// All concentration entries here have ratio, factor and offset of 1, 1 and 0, so units in
        /// this category differ only by key, text and code.
        /// </summary>
        private static List<UnitDetail> GetJapanConcentrationUnits()
        {
            List<UnitDetail> concentrationUnits = new List<UnitDetail>();
            // The blank entry has an empty description and code -1, the only code here outside the
            // positive range.
            UnitDetail unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitBlank,
                UnitDescription = "",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = -1
            };

            concentrationUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitConcWtPerc,
                UnitDescription = "Wt-%",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 247
            };

            concentrationUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitConcVolPerc,
                UnitDescription = "Vol-%",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 149
            };

            concentrationUnits.Add(unitDetail);
            return concentrationUnits;
        }

        /// <summary>
        /// First of the two lists whose blank entry ends up in the combined table; concentration is
        /// added before pressure there.
        /// </summary>
        private static List<UnitDetail> GetAllOtherCountriesConcentrationUnits()
        {
            List<UnitDetail> concentrationUnits = new List<UnitDetail>();
            // Matches the Japan blank entry field for field, so either list yields the same blank
            // unit.
            UnitDetail unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitBlank,
                UnitDescription = "",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = -1
            };

            concentrationUnits.Add(unitDetail);
            // The entries from here down to Wt-% are absent from the Japan list; Wt-% and Vol-%
            // keep their codes 247 and 149 in both lists.
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitConcBrix,
                UnitDescription = "degBrix",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 101
            };

            concentrationUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitConcPercSolWt,
                UnitDescription = "%-sol-WT",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 105
            };

            concentrationUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitConcPercSolVol,
                UnitDescription = "%-sol-Vol",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 106
            };

            concentrationUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitConcWtPerc,
                UnitDescription = "Wt-%",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 247
            };

            concentrationUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitConcVolPerc,
                UnitDescription = "Vol-%",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 149
            };

            concentrationUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitConcBaumeHv,
                UnitDescription = "degBaume hv",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 102
            };

            concentrationUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitConcBaumeLt,
                UnitDescription = "degBaume lt",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 103
            };

            concentrationUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitConcAPI,
                UnitDescription = "degAPI",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 104
            };

            concentrationUnits.Add(unitDetail);
            return concentrationUnits;
        }

        /// <summary>
        /// Like the concentration lists, every pressure entry has Numerator, Denominator and Factor
        /// of 1 and Offset of 0, so the entries differ only by key, text and code.
        /// </summary>
        private static List<UnitDetail> GetJapanPressureUnits()
        {
            List<UnitDetail> pressureUnits = new List<UnitDetail>();
            // Starts with the same blank entry as the concentration lists, with code -1 and empty
            // text.
            UnitDetail unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitBlank,
                UnitDescription = "",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = -1
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitbar,
                UnitDescription = "bar",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 7
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitmbar,
                UnitDescription = "mbar",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 8
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitPa,
                UnitDescription = "Pa",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 11
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitkPa,
                UnitDescription = "kPa",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 12
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitatm,
                UnitDescription = "atm",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 14
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitMPa,
                UnitDescription = "MPa",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 234
            };

            pressureUnits.Add(unitDetail);
            return pressureUnits;
        }

        /// <summary>
        /// The longest list in the class with 16 entries; its codes run 1 through 14 in list order
        /// after the blank entry, then MPa with 234.
        /// </summary>
        private static List<UnitDetail> GetAllOtherCountriesPressureUnits()
        {
            List<UnitDetail> pressureUnits = new List<UnitDetail>();
            UnitDetail unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitBlank,
                UnitDescription = "",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = -1
            };

            pressureUnits.Add(unitDetail);
            // First of the entries that only the non-Japan pressure set offers; the Japan set
            // jumps from blank straight to bar.
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitinH2O68degF,
                UnitDescription = "inH2O(68degF)",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 1
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitinHg,
                UnitDescription = "inHg",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 2
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitftH2O68degF,
                UnitDescription = "ftH2O(68degF)",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 3
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitmmH2O68degF,
                UnitDescription = "mmH2O(68degF)",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 4
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitmmHg,
                UnitDescription = "mmHg",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 5
            };

            pressureUnits.Add(unitDetail);
            // Entries from bar onward interleave the Japan units with g/cm2, kg/cm2 and torr,
            // which the Japan set lacks.
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitpsi,
                UnitDescription = "psi",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 6
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitbar,
                UnitDescription = "bar",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 7
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitmbar,
                UnitDescription = "mbar",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 8
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitgcm2,
                UnitDescription = "g/cm2",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 9
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitkgcm2,
                UnitDescription = "kg/cm2",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 10
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitPa,
                UnitDescription = "Pa",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 11
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitkPa,
                UnitDescription = "kPa",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 12
            };

            pressureUnits.Add(unitDetail);
            // Present only in this longer list; it sits between kPa and atm, matching its code 13
            // between 12 and 14.
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnittorr,
                UnitDescription = "torr",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 13
            };

            pressureUnits.Add(unitDetail);
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitatm,
                UnitDescription = "atm",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 14
            };

            pressureUnits.Add(unitDetail);
            // MPa is the last entry in both pressure lists and the only one with a code far
            // outside the 1 to 14 run.
            unitDetail = new UnitDetail
            {
                UnitKey = EnumUnit.kUnitMPa,
                UnitDescription = "MPa",
                Numerator = 1.000M,
                Denominator = 1.000M,
                Factor = 1.000M,
                Offset = 0.000M,
                HartUnit = 234
            };

            pressureUnits.Add(unitDetail);
            // As the last set added in AllUnits, these 16 entries form the tail of the combined
            // 35-entry table.
            return pressureUnits;
        }
    }
}
