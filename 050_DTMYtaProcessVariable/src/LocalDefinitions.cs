/*
 * Holds the COM class GUID and ProgId strings that the modYtaPV attributes use.
 */
namespace DTMYtaProcessVariable
{
    public class LocalDefinitions
    {
        
        public const string DTM_CLASSID = "6E6205FB-9399-46c6-A443-5279E3855210";
        public const string DTM_PROGID = "DTMYtaProcessVariable.modYtaPV";

        public LocalDefinitions()
        {
        }
    }
}
