/*
 * Queue manager specialised to communication function commands; it adds nothing to its generic
 * base.
 */
namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// 通訊函式管理
    /// </summary>
    public class CommunicationFunctionManager
        : EddlCommunicationManager<CommunicationFunctionCmd>
    {



        public CommunicationFunctionManager()
        {

        }
    }
}
