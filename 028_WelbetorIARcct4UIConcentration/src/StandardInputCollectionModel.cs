/*
 * Holds the editable input for a standard calculation: nullable decimal coefficients A and B, a
 * reference density, a user-input flag and a collection of data pairs. The collection is created
 * on first read and has no setter, so callers fill and clear it in place. Equals compares the two
 * coefficients, the density and the data pairs. IsUserInput is left out of the comparison. The
 * data pairs are compared as a set of X and Y values after sorting each side by XValue, so
 * insertion order does not matter.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.UI.Concentration.Standard;

namespace Welbetor.IA.Rcct4.UI.Concentration
{
    public class StandardInputCollectionModel : IEquatable<StandardInputCollectionModel>
    {
        /// <summary>
        /// Coefficient A（MonitoringInputView）
        /// </summary>
        public Nullable<decimal> CoefficientA
        {
            get { return mCoefficientA; }
            set
            {
                mCoefficientA = value;
            }
        }

        /// <summary>
        /// Coefficient B（MonitoringInputView）
        /// </summary>
        public Nullable<decimal> CoefficientB
        {
            get { return mCoefficientB; }
            set
            {
                mCoefficientB = value;
            }
        }

        /// <summary>
        /// Reference Density（MonitoringInputView）
        /// </summary>
        public Nullable<decimal> ReferenceDensity
        {
            get { return mReferenceDensity; }
            set
            {
                mReferenceDensity = value;
            }
        }

        /// <summary>
        /// （MonitoringInputView）
        /// </summary>
        public bool IsUserInput
        {
            get { return mIsUserInput; }
            set
            {
                mIsUserInput = value;
            }
        }

        /// <summary>
        /// （MonitoringInputView）
        /// </summary>
        public ObservableCollection<DataPair> DataCollection
        {
            get
            {
                // Created on first read, so the getter never returns null, even on the other
                // object inside Equals.
                if (mDataCollection == null)
                {
                    mDataCollection = new ObservableCollection<DataPair>();
                }
                return mDataCollection;
            }
        }

        #region 実装 IEquatable<StandardInputCollectionModel>

        /// <summary>
        /// StandardInputCollectionModel同士の内容を比較する。
        /// 内容が同じ場合はtrue、異なる場合はfalseを返す。
        /// </summary>
        /// <param name="other">比較対象のStandardInputCollectionModel</param>
        /// <returns>比較結果</returns>
        public bool Equals(StandardInputCollectionModel other)
        {

            // Null is never equal.
            if (other == null)
                return false;

            // Returns true early for the same instance.
            if (ReferenceEquals(this, other))
                return true;
            //項目ごとに比較する
            //係数A
            bool bEqualCoefficientA = false;
            // Two nulls are equal. Otherwise Nullable.Equals compares the values, and for decimals
            // it compares the value, not the scale, so 1.0m equals 1.00m.
            if (this.CoefficientA == null && other.CoefficientA == null)
            {
                bEqualCoefficientA = true;
            }
            else if (this.CoefficientA.Equals(other.CoefficientA))
            {
                bEqualCoefficientA = true;
            }

            //係数B
            bool bEqualCoefficientB = false;
            if (this.CoefficientB == null && other.CoefficientB == null)
            {
                bEqualCoefficientB = true;
            }
            else if (this.CoefficientB.Equals(other.CoefficientB))
            {
                bEqualCoefficientB = true;
            }

            //Reference Density
            bool bEqualReferenceDensity = false;
            if (this.ReferenceDensity == null && other.ReferenceDensity == null)
            {
                bEqualReferenceDensity = true;
            }
            else if (this.ReferenceDensity.Equals(other.ReferenceDensity))
            {
                bEqualReferenceDensity = true;
            }

            //Rawdatas Collection
            bool bEqualDataCollection = true;
            //まず数が異なる場合はfalse
            if (this.DataCollection.Count != other.DataCollection.Count)
            {
                bEqualDataCollection = false;
            }
            else
            {
                //同じ数の場合は各DataPairの内容を比較する
                //比較用にXValue順に並べたリストを用意
                var thisList = this.DataCollection.OrderBy(i => i.XValue).ToList();
                var otherList = other.DataCollection.OrderBy(i => i.XValue).ToList();
                for (int i = 0; i < thisList.Count(); i++)
                {
                    // Stops at the first pair whose X or Y differs.
                    if (!thisList[i].XValue.Equals(otherList[i].XValue)) { bEqualDataCollection = false; break; }
                    if (!thisList[i].YValue.Equals(otherList[i].YValue)) { bEqualDataCollection = false; break; }
                }
            }

            // All four parts must match. Two models that differ only in IsUserInput compare equal.
            return (bEqualCoefficientA &&
                        bEqualCoefficientB &&
                            bEqualReferenceDensity &&
                                bEqualDataCollection);
        }
        #endregion

        /// <summary>
        /// A new model starts with every value null and IsUserInput false.
        /// </summary>
        private Nullable<decimal> mCoefficientA = null;
        private Nullable<decimal> mCoefficientB = null;
        private Nullable<decimal> mReferenceDensity = null;
        private bool mIsUserInput = false;
        /// <summary>
        /// Null until DataCollection is first read.
        /// </summary>
        private ObservableCollection<DataPair> mDataCollection;
    }
}
