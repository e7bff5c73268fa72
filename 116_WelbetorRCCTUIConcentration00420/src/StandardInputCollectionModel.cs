/*
 * Holds one set of standard input: a coefficient, a reference density and a collection of data
 * pairs, with value equality over all three. The collection is created lazily, so its getter never
 * returns null. Equals sorts copies of both collections by XValue before comparing them pair by
 * pair, so the order of the pairs does not matter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welbetor.RCCT.Common;

namespace Welbetor.RCCT.UI.Concentration_004204
{
    public class StandardInputCollectionModel : IEquatable<StandardInputCollectionModel>
    {
        /// <summary>
        /// NaN marks a value that has not been set. Equals treats two NaNs as matching, so two
        /// fresh instances compare equal.
        /// </summary>
        private float mCoefficientA = Single.NaN;
        private float mReferenceDensity = Single.NaN;

        public float CoefficientA
        {
            get { return mCoefficientA; }
            set { mCoefficientA = value; }
        }

        public float ReferenceDensity
        {
            get { return mReferenceDensity; }
            set { mReferenceDensity = value; }
        }

        private ObservableCollection<DataPair> mDataCollection;
        public ObservableCollection<DataPair> DataCollection
        {
            get
            {
                if (mDataCollection == null)
                {
                    mDataCollection = new ObservableCollection<DataPair>();
                }
                return mDataCollection;
            }
            set
            {
                // Assigning null is allowed; the next get replaces it with a new empty collection.
                mDataCollection = value;
            }
        }

        public bool Equals(StandardInputCollectionModel other)
        {
            bool result = false;
            if (Object.ReferenceEquals(other, null))
            {
                result = false;
                return result;
            }

            if (Object.ReferenceEquals(this, other))
            {
                result = true;
                return result;
            }

            bool isCoefficientsequal = false;
            bool isReferenceDensityChecked = false;
            bool isDataChecked = false;

            if (Single.IsNaN(this.CoefficientA) && Single.IsNaN(other.CoefficientA))
            {
                isCoefficientsequal = true;
            }
            else
            {
                if (this.CoefficientA.Equals(other.CoefficientA))
                {
                    isCoefficientsequal = true;
                }
            }

            if (Single.IsNaN(this.ReferenceDensity) && Single.IsNaN(other.ReferenceDensity))
            {
                isReferenceDensityChecked = true;
            }
            else
            {
                if (this.ReferenceDensity.Equals(other.ReferenceDensity))
                {
                    isReferenceDensityChecked = true;
                }
            }

            isDataChecked = true;
            // Collections of different sizes fail at once, so the index loop below never reads
            // past the end of otherList.
            if (this.DataCollection.Count != other.DataCollection.Count)
            {
                isDataChecked = false;
            }
            else
            {
                // Sorting copies leaves the bound collections untouched. OrderBy is stable, so
                // pairs that share an XValue keep their collection order. Pairs P and Q with the
                // same XValue, stored as P,Q in one model and Q,P in the other, compare unequal.
                List<DataPair> thisList = this.DataCollection.OrderBy(i => i.XValue).ToList<DataPair>();
                List<DataPair> otherList = other.DataCollection.OrderBy(i => i.XValue).ToList<DataPair>();

                for (int index = 0; index < thisList.Count(); index++)
                {
                    if (!thisList[index].XValue.Equals(otherList[index].XValue))
                    {
                        isDataChecked = false;
                        break;
                    }
                    if (!thisList[index].YValue.Equals(otherList[index].YValue))
                    {
                        isDataChecked = false;
                        break;
                    }
                }
            }
            // Equal only when the coefficient, the reference density and the data all match.
            result = (isCoefficientsequal && isReferenceDensityChecked) ? (isDataChecked) : false;
            return result;
        }
    }
}
