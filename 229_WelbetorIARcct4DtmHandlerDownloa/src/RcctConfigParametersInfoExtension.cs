/*
 * Maps a RcctConfigParametersInfo to the values the download handlers use. Its numeric
 * DownloadMode becomes an AccessAtrributes value, and its ConcentrationSet becomes a SetInfo. Both
 * methods accept null and return a default instead of throwing.
 */
namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
    using Welbetor.IA.Rcct.Common.DataTypes;

    /// <summary>
    /// <see cref="RcctConfigParametersInfo"/> extension class
    /// </summary>
    public static class RcctConfigParametersInfoExtension
    {
        /// <summary>
        /// get parameter download mode
        /// </summary>
        /// <param name="parameter"><see cref="RcctConfigParametersInfo"/></param>
        /// <returns>Returns parameter download mode</returns>
        public static AccessAtrributes GetParaemterDonwloadMode(this RcctConfigParametersInfo parameter)
        {
            // NONE is returned for a null parameter, a missing DownloadMode, or any value that
            // casts to neither ONLINE nor OFFLINE.
            AccessAtrributes result = AccessAtrributes.NONE;

            if (parameter != null && parameter.DownloadMode.HasValue)
            {
                switch ((AccessAtrributes)parameter.DownloadMode.Value)
                {
                    case AccessAtrributes.ONLINE:
                        result = AccessAtrributes.ONLINE;
                        break;
                    case AccessAtrributes.OFFLINE:
                        result = AccessAtrributes.OFFLINE;
                        break;
                    default:
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// get setinformation.
        /// </summary>
        /// <param name="parameter">rcct config parameters</param>
        /// <returns> set information</returns>
        public static SetInfo GetParameterSetInfo(this RcctConfigParametersInfo parameter)
        {
            // This is the same default that SetGroup.setInfo starts with, returned for a null
            // parameter or a missing ConcentrationSet.
            SetInfo result = new SetInfo((SetAttributes)(-1), -1);
            if (parameter != null)
            {
                if (parameter.ConcentrationSet.HasValue)
                {
                    // Attribute 0 is paired with the set number, e.g. a ConcentrationSet of 3
                    // gives SetInfo(0, 3).
                    result = new SetInfo((SetAttributes)0, (int)parameter.ConcentrationSet.Value);
                }
            }

            return result;
        }
    }
}
