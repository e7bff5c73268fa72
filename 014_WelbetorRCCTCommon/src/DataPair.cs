using System;
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// This class represents a X and Y pair of values.
    /// </summary>
    [DataContract]
    public class DataPair : IEquatable<DataPair>
    {
        private float mXValue;
        private float mYValue;

        /// <summary>
        /// The values of X and Y pair.
        /// </summary>
        public DataPair()
        { }
        
        public DataPair(float xValue, float yValue)
        {
            this.XValue = xValue;
            this.YValue = yValue;
        }

        [DataMember]
        public float XValue
        {
            get
            {
                return this.mXValue;
            }
            set
            {
                this.mXValue = value;
            }
        }

        [DataMember]
        public float YValue
        {
            get
            {
                return this.mYValue;
            }
            set
            {
                this.mYValue = value;
            }
        }
        
        /// <summary>
        /// The method is to compare the values of X and Y of an instance.
        /// </summary>
        /// <param name="other">The instance which the current instance is compared to.</param>
        /// <returns>true if the both of the current X and Y values are same as those of an opponent object, false otherwise.</returns>
        public bool Equals(DataPair other)
        {
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            bool xValueIsEqual = false;
            bool yValueIsEqual = false;

            // Two NaN X values count as equal, so a pair with missing values matches its copy.
            if (Single.IsNaN(this.XValue) && Single.IsNaN(other.XValue))
            {
                xValueIsEqual = true;
            }
            else if (this.XValue.Equals(other.XValue))
            {
                xValueIsEqual = true;
            }

            // Y follows the same rule as X: NaN equals NaN, otherwise the values are compared by
            // value.
            if (Single.IsNaN(this.YValue) && Single.IsNaN(other.YValue))
            {
                yValueIsEqual = true;
            }
            else if (this.YValue.Equals(other.YValue))
            {
                yValueIsEqual = true;
            }

            return xValueIsEqual && yValueIsEqual;
        }

        /// <summary>
        /// Compares the values of X and Y with those of another object.
        /// </summary>
        /// <param name="obj">The object which the current instance is compared to.</param>
        /// <returns>true if the object is a DataPair with the same X and Y values, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as DataPair);
        }

        /// <summary>
        /// Calculates the hash code value using the both of X and Y values.
        /// </summary>
        /// <returns>The hash code which is XOR operation of the hash code of the X value and one of the Y value.</returns>
        public override int GetHashCode()
        {
            // handle NaN value.
            int xValueHal = Single.IsNaN(this.XValue) ? 0 : this.XValue.GetHashCode();
            // A NaN value hashes to 0 for X or Y, so pairs that Equals treats as equal also share
            // a hash code.
            int yValueHal = Single.IsNaN(this.YValue) ? 0 : this.YValue.GetHashCode();

            // XOR makes the hash symmetric: (1, 2) and (2, 1) hash alike but are not equal, which
            // is allowed.
            return xValueHal ^ yValueHal;                
        }
    }
}
