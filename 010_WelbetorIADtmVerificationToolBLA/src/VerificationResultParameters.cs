/*
 * Defines the dataset parameter name used for verification result data, and wraps result bytes
 * into a ParameterData under that name.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART
{
	public class VerificationResultParameters
	{
		public static readonly string verification_result_data = "verification_result_data";


        public static ParameterData CreateVerificationResultDatasetParameterDatas(byte[] verificationResultDatas)
		{
			// Null bytes give a ParameterData whose Value is null rather than an empty byte array.
			return new ParameterData()
			{
				Parameter = new Parameter(verification_result_data, string.Empty),
				Value = (verificationResultDatas != null ? new BinaryByteArrayValue(verificationResultDatas) : null)
			};
		}

		internal static string GetVerificationResultDataName()
		{
			return verification_result_data;
		}
	}
}
