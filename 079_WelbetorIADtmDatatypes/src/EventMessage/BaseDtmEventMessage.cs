/*
 * Event message base that only forwards to the parameterless base constructor.
 */
namespace Welbetor.IA.Dtm.Datatypes.EventMessage
{
    public class BaseDtmEventMessage : Fdt.Dtm.DtmEventMessage
    {
        public BaseDtmEventMessage()
            : base()
        {
        }
    }
}
