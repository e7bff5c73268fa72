/*
 * Holds two public string constants identifying the module: a GUID-format class ID and a dotted
 * ProgID.
 */
using System.Windows.Forms;
using ModuleBaseActiveX;

namespace DTMEjaService
{
    public class LocalDefinitions
    {
        public const string DTM_CLASSID = "A09DDF85-60EB-4fee-A927-7AE742EE1418";
        public const string DTM_PROGID = "DTMEjaService.modEJAService";

    }
}
