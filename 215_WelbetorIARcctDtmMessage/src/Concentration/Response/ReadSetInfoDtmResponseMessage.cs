using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Download;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Response
{
    /// <summary>
    /// Represents dtm response message to ReadsetInfo 
    /// </summary>
    [DataContract]
    public class ReadSetInfoDtmResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Gets if there is any error in doing the request
        /// </summary>
        [DataMember]
        public bool HasError { get; private set; }
        /// <summary>
        /// Gets the error information related to the request
        /// </summary>
        [DataMember]
        public ErrorInformation ErrorInformation { get; private set; }
        /// <summary>
        /// Gets the selected set
        /// </summary>
        [DataMember]
        public int SelectedSet { get; private set; }
        /// <summary>
        /// Gets the Set information
        /// </summary>
        [DataMember]
        public IEnumerable<SetInfoArgs> SetInfo { get; private set; }
        /// <summary>
        /// SetInfo is declared IEnumerable but only a List can be passed in, so the value stays a
        /// List.
        /// </summary>
        public ReadSetInfoDtmResponseMessage(List<SetInfoArgs> setInfo, int selectedSet, bool hasError = false,
            ErrorInformation errInfo = null)
        {
            // The list is stored by reference, not copied; null is accepted.
            this.SetInfo = setInfo;
            // SelectedSet is an int taken as given and is not checked against the size of SetInfo.
            this.SelectedSet = selectedSet;
            this.HasError = hasError;
            this.ErrorInformation = errInfo;
        }
    }
}
