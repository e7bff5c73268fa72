using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response
{
	#region SensorSerialNumberResponse
	/// <summary>
	/// Reports whether the sensor serial number is valid, separately from whether the call itself
	/// succeeded.
	/// </summary>
	[DataContract]
    public sealed class SensorSerialNumberResponse
		: AdvancedFunctionDtmResponseMessage
	{
        /// <summary>
        /// Callers that only pass validity get a successful call with empty details. A failed call
        /// should pass isSuccessful false and give its reason in details.
        /// </summary>
        public SensorSerialNumberResponse(bool isSerialValid, bool isSuccessful = true, string details = "")
		{
            this.IsSerialNumberValid = isSerialValid;
            this.IsSucessuful = isSuccessful;
            this.Details = details;
		}
        /// <summary>
        /// Gets the serial number
        /// </summary>
        [DataMember]
        public bool IsSerialNumberValid { get; private set; }
        /// <summary>
        /// Gets if the function call is successful
        /// </summary>
        [DataMember]
        public bool IsSucessuful { get; private set; }
        /// <summary>
        /// Gets the detail information
        /// </summary>
        [DataMember]
        public string Details { get; private set; }
	}
	#endregion
}
