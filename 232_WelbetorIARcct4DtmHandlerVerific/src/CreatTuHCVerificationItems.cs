/*
 * Turns device read responses into the typed values of a tube health check result and keeps no
 * state. The two Creat...Result methods map a numeric health code to ResultStatus. The other
 * methods turn a ReadResponseInfo's DataValue into text with DataConvertor.ProcessValue and parse
 * it as int, uint or float. In every parse method a null response, a null DataValue or text that
 * does not parse yields 0.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// Create tuhcVerification Item
    /// </summary>
    public class CreatTuHCVerificationItems
    {

        /// <summary>
        /// Create tubeHealthCheckResult
        /// </summary>
        /// <param name="tuhcHealthResult"></param>
        /// <returns></returns>
        public ResultStatus CreatTuHCResult(int tuhcHealthResult)
        {
            // Only 3 gives PASSED and 0 gives NOT_ACTIVATED; every other value, including 1, 2 and
            // any unlisted number, gives FAILED.
            ResultStatus result = ResultStatus.NOT_ACTIVATED;
            switch (tuhcHealthResult)
            {
                //Enum Value    Enum			
                //0             "NoResult"		
                //1             "Alarm"		
                //2             "Warning"	
                //3             "Good"		

                case 0x03:
                    // PASSED
                    result = ResultStatus.PASSED;
                    break;
                case 0x00:
                    // NOT ACTIVATED
                    result = ResultStatus.NOT_ACTIVATED;
                    break;
                default:
                    // FAILED
                    result = ResultStatus.FAILED;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Create Stiffnessdeviation Result
        /// </summary>
        /// <param name="tuhcHealthResult"></param>
        /// <returns></returns>
        public ResultStatus CreatStiffnessdeviationResult(int tuhcHealthResult)
        {
            ResultStatus result = ResultStatus.NOT_ACTIVATED;

            // Unlike CreatTuHCResult, code 2 maps to WARNING here; code 1 along with unknown
            // codes maps to FAILED.
            switch (tuhcHealthResult)
            {
                // Enum Value                Enum                       
                // 0                       "No Result"        
                // 1                       "Alarm"
                // 2                       "Warning"  
                // 3                       "Good"         

                case 0x03:
                    // Passed
                    result = ResultStatus.PASSED;
                    break;
                case 0x00:
                    // NOT ACTIVATED
                    result = ResultStatus.NOT_ACTIVATED;
                    break;
                // WARNING
                case 0x02:
                    result = ResultStatus.WARNING;
                    break;
                default:
                    // Failed
                    result = ResultStatus.FAILED;
                    break;
            }

            return result;
        }     

        /// <summary>
        /// Create tuhc test Counter
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public int CreatTuhcTestCounter(ReadResponseInfo result)
        {
            int hcTestCounter = 0;
            if (result != null && result.DataValue != null)
            {
                // Text that is not a number, or a null result, gives 0.
                int.TryParse(DataConvertor.ProcessValue(result.DataValue), out hcTestCounter);
            }

            return hcTestCounter;
        }

        /// <summary>
        /// Create tuhc test Result
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public int CreatTuHCTestResult(ReadResponseInfo result)
        {
            // The initial 0 is returned when the response or its value is null, and TryParse also
            // writes 0 on failure; CreatTuHCResult maps that 0 to NOT_ACTIVATED.
            int hcTestResult = 0;
            if (result != null)
            {
                if (result.DataValue != null)
                {
                    string sResult = DataConvertor.ProcessValue(result.DataValue);
                    int.TryParse(sResult, out hcTestResult);
                }
            }

            return hcTestResult;
        }

        public uint CreateTuHCOperationTime(ReadResponseInfo result)
        {
            // uint.TryParse rejects negative or out-of-range text, so "-5" or any number above
            // 4294967295 gives 0.
            uint hcTestResult = 0;
            if (result != null)
            {
                if (result.DataValue != null)
                {
                    string sResult = DataConvertor.ProcessValue(result.DataValue);
                    uint.TryParse(sResult, out hcTestResult);
                }
            }

            return hcTestResult;
        }

        public float CreateInletStiffnessChange(ReadResponseInfo result)
        {
            // float.TryParse without a culture argument uses the current culture, so the decimal
            // separator it accepts depends on the thread's culture settings.
            float value = 0;
            if (result != null)
            {
                if (result.DataValue != null)
                {
                    string sResult = DataConvertor.ProcessValue(result.DataValue);
                    float.TryParse(sResult, out value);
                }
            }

            return value;
        }

        public float CreateOutletStiffnessChange(ReadResponseInfo result)
        {
            // Same conversion and same culture rule as CreateInletStiffnessChange.
            float value = 0;
            if (result != null)
            {
                if (result.DataValue != null)
                {
                    string sResult = DataConvertor.ProcessValue(result.DataValue);
                    float.TryParse(sResult, out value);
                }
            }

            return value;
        }
    }
}
