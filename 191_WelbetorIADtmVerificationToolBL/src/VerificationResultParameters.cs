using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.BL
{
    /// <summary>
    /// VerificationResultParameters
    /// </summary>
    public class VerificationResultParameters
    {
        /// <summary>
        /// The verification result datas
        /// </summary>
        public static readonly string verification_result_data = "verification_result_data";

        /// <summary>
        /// Creates the verification result dataset parameter datas.
        /// </summary>
        /// <param name="verificationResultDatas">The verification result.</param>
        /// <returns>ParameterData</returns>
        public static ParameterData CreateVerificationResultDatasetParameterDatas(byte[] verificationResultDatas)
        {
            // A null array yields a ParameterData with a null Value rather than an empty binary
            // value, so the dataset entry is still written under the same parameter name.
            return new ParameterData()
            {
                Parameter = new Parameter(verification_result_data, string.Empty),
                Value = verificationResultDatas == null ? null : new BinaryByteArrayValue(verificationResultDatas),
            };
        }

        /// <summary>
        /// Gets the name of the verification result data.
        /// </summary>
        /// <returns>Parameter ID</returns>
        internal static string GetVerificationResultDataName()
        {
            // The read handler compares the loaded parameter ID against this name, so it must
            // match the ID used when the result is created.
            return verification_result_data;
        }
    }
}
