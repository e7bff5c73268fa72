using System.Runtime.Serialization;

namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// The response message for calculating the tank volume.
    /// </summary>
    [DataContract]
    public class TankCalculateVolumeResponseMessage : DRSResponseMessage
    {
        /// <summary>
        ///The volume when the liquid level is zero.
        /// </summary>
        [DataMember]
        public double ZeroVolume { get; set; }
        /// <summary>
        ///The volume when the liquid level is the full tank height.
        /// </summary>
        [DataMember]
        public double FullVolume { get; set; }
        /// <summary>
        /// The result of whether the execution was successful.
        /// </summary>
        [DataMember]
        public bool IsSucceed { get; set; }
        /// <summary>
        /// The error message when the execution was unsuccessful.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
