using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.Properties;

namespace Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel
{
    /// <summary>
    /// Class used to additionally store the Label, capacity for the collecting the value
    /// bought from reading from the XML/UI
    /// </summary>

    public class AdvancedInputCollection : IEquatable<AdvancedInputCollection>
    {
        /// <summary>
        /// Member variables to store Label for grid, Reference number(known as Id), Capacity of the
        /// Grid(known as count), Value list for X-Y pair,
        /// </summary>
        #region Variables

        private List<DataPair> mDataCollection;

        #endregion
        /// <summary>
        /// ID-Label pair
        /// </summary>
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
        /// Contains all values bouth Mixture and Pure components
        /// </summary>
        public List<DataPair> DataCollection
        {
            // Created on first read. Assigning null makes the next read return a new empty list.
            get
            {
                if (mDataCollection == null)
                {
                    mDataCollection = new List<DataPair>();
                }
                return mDataCollection;
            }
            set
            {
                mDataCollection = value;
            }
        }

        /// <summary>
        /// Tables are equal when ID, label and the X-Y pairs all match. Pair order does not matter,
        /// because both lists are sorted by XValue before comparing.
        /// </summary>
        public bool Equals(AdvancedInputCollection other)
        {
            bool returnBool = false;
            if (object.ReferenceEquals(other, null))
            {
                returnBool = false;
                return returnBool;
            }
            // Object equality
            if (Object.ReferenceEquals(this, other))
            {
                returnBool = true;
                return returnBool;
            }
            bool IsEqual = true;
            bool IDequal = true;
            if (this.IDReference.ID != other.IDReference.ID)
            {
                IDequal = false;
            }
            // Every occurrence of Resources.BlankHeader is stripped from both labels before an
            // ordinal comparison, so labels that differ only by that text are equal.
            if (this.IDReference.Label.Replace( Properties.Resources.BlankHeader, String.Empty).Equals(other.IDReference.Label.Replace(Properties.Resources.BlankHeader, String.Empty)) == false)
            {
                IDequal = false;
            }

            // A different pair count settles the data check without comparing any values.
            if (this.DataCollection.Count != other.DataCollection.Count)
            {
                IsEqual = false;
            }
            else
            {
                // XY pair CHeck
                List<DataPair> dataCollection1 = this.DataCollection.OrderBy(i => i.XValue).ToList();

                // OrderBy is stable, so pairs that share an XValue keep their original order. For
                // example, (1,2),(1,3) against (1,3),(1,2) compares unequal.
                List<DataPair> dataCollection2 = other.DataCollection.OrderBy(i => i.XValue).ToList();

                for (int index = 0; index < dataCollection1.Count(); index++)
                {
                    float x1 = dataCollection1[index].XValue;
                    // float.Equals counts two NaN values as equal, unlike ==. Apart from that,
                    // values must match exactly, with no tolerance.
                    if (x1.Equals(dataCollection2[index].XValue) == false)
                    {
                        IsEqual = false;
                        break;
                    }
                    if (dataCollection1[index].YValue.Equals(dataCollection2[index].YValue) == false)
                    {
                        IsEqual = false;
                        break;
                    }
                }
            }
            // Both the ID check and the data check must pass.
            returnBool = IDequal == false ? false : IsEqual;
    
            return returnBool;
        }
    }
}
