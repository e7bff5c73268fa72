using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes.Verification
{
    /// <summary>
    /// Represents a standard verification model.
    /// </summary>
    [DataContract]
    public class StandardVerificationModel
    {
        /// <summary>
        /// List of results.
        /// </summary>
        private List<VerificationResultModel> result;

        /// <summary>
        /// Initializes a new instance of the StandardVerificationModel class.
        /// </summary>
        /// <param name="result">List of results.</param>
        /// <param name="overallResult">Overall result.</param>
        /// <param name="dateOfLastTest">Date of last test</param>
        public StandardVerificationModel(
            List<VerificationResultModel> result,
            ResultStatus overallResult,
            DateTime? dateOfLastTest)
        {
            // The list is stored by reference, not copied. Later changes the caller makes to it
            // show through Result.
            this.result = result;
            this.OverallResult = overallResult;
            // Null means no test date is known.
            this.DateOfLastTest = dateOfLastTest;
        }

        /// <summary>
        /// Gets the list of results.
        /// </summary>
        [DataMember]
        public List<VerificationResultModel> Result
        {
            get
            {
                // A null list passed to the constructor is replaced on first read, so Result never
                // returns null.
                if (this.result == null)
                {
                    this.result = new List<VerificationResultModel>();
                }

                return this.result;
            }
        }

        /// <summary>
        /// Gets the overall result.
        /// </summary>
        [DataMember]
        public ResultStatus OverallResult { get; private set; }

        /// <summary>
        /// Gets the date of last test
        /// </summary>
        [DataMember]
        public DateTime? DateOfLastTest { get; private set; }
    }

    /// <summary>
    /// Represents an enhanced verification model.
    /// </summary>
    [DataContract]
    public class EnhancedVerificationModel : StandardVerificationModel
    {
        /// <summary>
        /// Initializes a new instance of the EnhancedVerificationModel class.
        /// </summary>
        /// <param name="result">List of results.</param>
        /// <param name="overallResult">Overall result.</param>
        /// <param name="dateOfLastTest">Date of last test</param>
        /// <param name="specUncertaintyLimit">Spec uncertainty.</param>
        public EnhancedVerificationModel(
            List<VerificationResultModel> result, 
            ResultStatus overallResult, 
            DateTime? dateOfLastTest, 
            int specUncertaintyLimit)
            : base(result, overallResult, dateOfLastTest)
        {
            // Stored as given, with no range check.
            this.SpecUncertaintyLimit = specUncertaintyLimit;
        }

        /// <summary>
        /// Gets the spec uncertainty.
        /// </summary>
        [DataMember]
        public int SpecUncertaintyLimit { get; private set; }
    }
}
