/*
 * Holds the advanced calculation input as eight input tables and one ConcentrationSettings object,
 * each kept in a private field and built on the first get. Equals compares the tables position by
 * position through AdvancedInputCollection.Equals, then compares three unit keys in a fixed order.
 * AdvancedCalculationModel.Equals relies on it alone, so this decides whether two calculations
 * count as the same.
 */
using System;

namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
    /// <summary>
    /// Input of the advanced calculation: the eight input tables (one per temperature) and the
    /// concentration settings. Each table is created empty on first read, so Equals can read all
    /// of them without null checks.
    /// </summary>
    public class AdvancedRequestModel : IEquatable<AdvancedRequestModel>
    {
        private AdvancedInputCollection mDataCollection1;
        /// <summary>
        /// Table 1 of eight; the other seven properties repeat this pattern with their own field,
        /// and Equals matches each table only with the table of the same number in the other
        /// request.
        /// </summary>
        public AdvancedInputCollection AdvancedDataCollection1
        {
            get
            {
                // The get has a side effect: reading a null table stores a new empty one, so
                // Equals, which reads every table of both objects, fills in missing tables on
                // both.
                if (mDataCollection1 == null)
                {
                    mDataCollection1 = new AdvancedInputCollection();
                }
                return mDataCollection1;
            }
            // Assigning null is allowed; the next get then replaces it with a new empty table, so
            // a null never comes back out.
            set { mDataCollection1 = value; }
        }

        private AdvancedInputCollection mDataCollection2;
        public AdvancedInputCollection AdvancedDataCollection2
        {
            get
            {
                if (mDataCollection2 == null)
                {
                    mDataCollection2 = new AdvancedInputCollection();
                }
                return mDataCollection2;
            }
            set { mDataCollection2 = value; }
        }

        private AdvancedInputCollection mDataCollection3;
        public AdvancedInputCollection AdvancedDataCollection3
        {
            get
            {
                if (mDataCollection3 == null)
                {
                    mDataCollection3 = new AdvancedInputCollection();
                }
                return mDataCollection3;
            }
            set { mDataCollection3 = value; }
        }

        private AdvancedInputCollection mDataCollection4;
        public AdvancedInputCollection AdvancedDataCollection4
        {
            get
            {
                if (mDataCollection4 == null)
                {
                    mDataCollection4 = new AdvancedInputCollection();
                }
                return mDataCollection4;
            }
            set { mDataCollection4 = value; }
        }

        private AdvancedInputCollection mDataCollection5;
        public AdvancedInputCollection AdvancedDataCollection5
        {
            get
            {
                if (mDataCollection5 == null)
                {
                    mDataCollection5 = new AdvancedInputCollection();
                }
                return mDataCollection5;
            }
            set { mDataCollection5 = value; }
        }

        private AdvancedInputCollection mDataCollection6;
        public AdvancedInputCollection AdvancedDataCollection6
        {
            get
            {
                if (mDataCollection6 == null)
                {
                    mDataCollection6 = new AdvancedInputCollection();
                }
                return mDataCollection6;
            }
            set { mDataCollection6 = value; }
        }

        private AdvancedInputCollection mDataCollection7;
        public AdvancedInputCollection AdvancedDataCollection7
        {
            get
            {
                if (mDataCollection7 == null)
                {
                    mDataCollection7 = new AdvancedInputCollection();
                }
                return mDataCollection7;
            }
            set { mDataCollection7 = value; }
        }

        private AdvancedInputCollection mDataCollection8;
        public AdvancedInputCollection AdvancedDataCollection8
        {
            get
            {
                if (mDataCollection8 == null)
                {
                    mDataCollection8 = new AdvancedInputCollection();
                }
                return mDataCollection8;
            }
            set { mDataCollection8 = value; }
        }

        private ConcentrationSettings mConcentrationSettings;
        /// <summary>
        /// Built empty on first get like the tables; Equals reaches through it to DensitySettings,
        /// TemperatureSettings.CommonSettings and ConcentrationUnitSettings on both requests.
        /// </summary>
        public ConcentrationSettings ConcentrationSettings
        {
            get
            {
                if (mConcentrationSettings == null)
                {
                    mConcentrationSettings = new ConcentrationSettings();
                }
                return mConcentrationSettings;
            }
            set { mConcentrationSettings = value; }
        }

        /// <summary>
        /// Equal when all eight tables match and the density, temperature and concentration unit
        /// keys match. Accuracies, variances and reference temperature are not compared.
        /// </summary>
        public bool Equals(AdvancedRequestModel other)
        {
            // A null other gives false before any property of it is read.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            // The same instance is equal to itself without touching any getter, so no tables are
            // created on this path.
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Each table comparison sorts its pairs by XValue, so pair order within a table does
            // not matter, but position does: a table for 20 degrees in slot 1 of one request and
            // slot 2 of the other makes slot 1 compare against a different table. All eight are
            // evaluated even after a mismatch.
            bool bDataCollection1 = this.AdvancedDataCollection1.Equals(other.AdvancedDataCollection1);
            bool bDataCollection2 = this.AdvancedDataCollection2.Equals(other.AdvancedDataCollection2);
            bool bDataCollection3 = this.AdvancedDataCollection3.Equals(other.AdvancedDataCollection3);
            bool bDataCollection4 = this.AdvancedDataCollection4.Equals(other.AdvancedDataCollection4);
            bool bDataCollection5 = this.AdvancedDataCollection5.Equals(other.AdvancedDataCollection5);
            bool bDataCollection6 = this.AdvancedDataCollection6.Equals(other.AdvancedDataCollection6);
            bool bDataCollection7 = this.AdvancedDataCollection7.Equals(other.AdvancedDataCollection7);
            bool bDataCollection8 = this.AdvancedDataCollection8.Equals(other.AdvancedDataCollection8);
            // Starts true and the else-if chain stops at the first unit mismatch: with equal
            // density units but different temperature units it turns false at the second test and
            // the concentration unit is never read.
            bool bCngSettings = true;
            if (this.ConcentrationSettings.DensitySettings.Unit.UnitKey != other.ConcentrationSettings.DensitySettings.Unit.UnitKey)
            {
                bCngSettings = false;
            }
            else if (this.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey != other.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey)
            {
                bCngSettings = false;
            }
            else if (this.ConcentrationSettings.ConcentrationUnitSettings.Unit.UnitKey != other.ConcentrationSettings.ConcentrationUnitSettings.Unit.UnitKey)
            {
                bCngSettings = false;
            }
            // One unequal table or unit key is enough for false; equal requests need all nine
            // flags true.
            return bDataCollection1 && bDataCollection2 && bDataCollection3 && bDataCollection4
                && bDataCollection5 && bDataCollection6 && bDataCollection7 && bDataCollection8 && bCngSettings;
        }
    }
}
