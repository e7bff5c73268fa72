
/*
 * Declares an empty configuration model whose constructor sets no state.
 */
namespace Welbetor.Dtm.QualeNor._375501.CondensedStatus
{
    public class CondensedStatusConfigDataModel
    {
        public CondensedStatusConfigDataModel()
        {
        }
    }
}
