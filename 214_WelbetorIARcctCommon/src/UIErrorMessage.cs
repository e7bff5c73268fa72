using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    ///  This class contains
    /// 1)	ID - Indicates the Parameter Identifier.
    /// 2)	RowIndex – Indicates the row index corresponding to the source.
    /// 3)	ErrorMessage- Error message to display in UI
    /// </summary>
    [DataContract]
    public class UIErrorMessage
    {
        #region Public Members

        /// <summary>
        /// This is a plain data contract with no checks, so ID, RowIndex and ErrorMessage are
        /// passed on as set.
        /// </summary>
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public int RowIndex { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        #endregion Public Members
    }
}
