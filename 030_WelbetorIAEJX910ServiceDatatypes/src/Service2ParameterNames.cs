namespace Welbetor.IA.EJX910.Service.Datatypes
{
    /// <summary>
    /// Device Service2 parameter names class.
    /// </summary>
    public partial class Service2ParameterNames
    {
        #region Constants
        /// <summary>
        /// Sub Code
        /// </summary>
        public const string DeviceSubCode = "Device_Sub_Code";

        #endregion
    }
}
