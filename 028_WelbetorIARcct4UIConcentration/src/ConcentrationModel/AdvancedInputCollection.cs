using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
    /// <summary>
    /// One input table of the advanced calculation: its ID-label pair (the temperature) and its
    /// X-Y pairs (density, concentration).
    /// </summary>
    public class AdvancedInputCollection : IEquatable<AdvancedInputCollection>
    {
        private List<DataPair> mDataCollection;

        private IDReference mIDReference;
        /// <summary>
        /// Unlike DataCollection, this is not created on read and stays null until it is assigned.
        /// </summary>
        public IDReference IDReference
        {
            get { return mIDReference; }
            set { mIDReference = value; }
        }

        /// <summary>
        /// The X-Y pairs of the table. Created on first read.
        /// </summary>
        public List<DataPair> DataCollection
        {
            get
            {
                if (mDataCollection == null)
                {
                    mDataCollection = new List<DataPair>();
                }
                return mDataCollection;
            }
            set { mDataCollection = value; }
        }

        /// <summary>
        /// Tables are equal when ID, label (without the blank header text) and the X-Y pairs all
        /// match. Pair order does not matter, because both lists are sorted by XValue first.
        /// </summary>
        public bool Equals(AdvancedInputCollection other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            bool idEqual = true;
            if (this.IDReference.ID != other.IDReference.ID)
            {
                idEqual = false;
            }
            if (!this.IDReference.Label.Replace(Properties.Resources.BlankHeader, String.Empty).Equals(other.IDReference.Label.Replace(Properties.Resources.BlankHeader, String.Empty)))
            {
                idEqual = false;
            }

            bool isEqual = true;
            if (this.DataCollection.Count != other.DataCollection.Count)
            {
                isEqual = false;
            }
            else
            {
                List<DataPair> dataCollection1 = this.DataCollection.OrderBy(i => i.XValue).ToList();
                List<DataPair> dataCollection2 = other.DataCollection.OrderBy(i => i.XValue).ToList();
                for (int index = 0; index < dataCollection1.Count; index++)
                {
                    if (!dataCollection1[index].XValue.Equals(dataCollection2[index].XValue)
                        || !dataCollection1[index].YValue.Equals(dataCollection2[index].YValue))
                    {
                        isEqual = false;
                        break;
                    }
                }
            }
            return idEqual && isEqual;
        }
    }
}
