using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response
{
	#region SensorTypeResponse
	/// <summary>
	/// Returns the sensor type name along with the call outcome.
	/// </summary>
	[DataContract]
    public sealed class SensorTypeResponse
		: AdvancedFunctionDtmResponseMessage
	{
        /// <summary>
        /// After this constructor, SensorType and Details are null and IsSucessuful is false,
        /// because IsSucessuful has a private setter.
        /// </summary>
        public SensorTypeResponse()
            :base()
		{

		}

        /// <summary>
        /// Details defaults to an empty string, unlike the parameterless constructor, which leaves
        /// it null.
        /// </summary>
        public SensorTypeResponse(string sensorType, bool isSuccessful = true, string details = "")
		{
            this.SensorType = sensorType;
            this.IsSucessuful = isSuccessful;
            this.Details = details;
		}

        /// <summary>
        /// Gets the name of sensor
        /// </summary>
        [DataMember]
        public string SensorType { get; set; }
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
