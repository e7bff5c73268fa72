using System.Runtime.Serialization;
using System;

namespace Welbetor.IA.Rcct.Common
{
    ///This class contains the container to store individual pair of Observed (U, I) value
    [DataContract]
    public class DataPair : IEquatable<DataPair>
    {
        #region Data Members

        /// <summary>
        /// The values are nullable so that a pair whose value has not been entered stays null
        /// instead of zero.
        /// </summary>
        [DataMember]
        public decimal? XValue { get; set; }

        [DataMember]
        public decimal? YValue { get; set; }

        #endregion Data Members

        #region Public Methods

        #region Constructors

        /// <summary>
        /// This class contains the container to store two pair of Observed (U, I) value
        /// </summary>
        public DataPair()
        {
        }

        #endregion Constructors

        /// <summary>
        /// This class contains the container to store two pair of Observed (U, I) value
        /// </summary>
        public DataPair(decimal xValue, decimal yValue)
        {
            XValue = xValue;
            YValue = yValue;
        }

        #region Comparing

        /// <summary>
        /// Two pairs are equal when both X and Y match, and two nulls count as a match. Nullable
        /// Equals does not throw on a null value.
        /// </summary>
        public bool Equals(DataPair other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            bool equalsX = false;
            bool equalsY = false;

            if ((XValue == null && other.XValue == null) || XValue.Equals(other.XValue))
            {
                equalsX = true;
            }

            if ((YValue == null && other.YValue == null) || YValue.Equals(other.YValue))
            {
                equalsY = true;
            }

            return equalsX && equalsY;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DataPair);
        }

        public override int GetHashCode()
        {
            int hashFirstValue = XValue == null ? XValue.GetHashCode() : 0;
            int hashSecondValue = YValue == null ? YValue.GetHashCode() : 0;

            // XOR makes the pairs (1, 2) and (2, 1) hash alike. This is still consistent, because
            // Equals decides the final match.
            return hashFirstValue ^ hashSecondValue;
        }

        #endregion Comparing

        #endregion Public Methods
    }
}
