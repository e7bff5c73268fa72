/*
 * Lists the view's interaction modes: normal, zoom selection and position moving; Normal is the
 * default value 0.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public enum UserViewOperationMode
    {
        Normal,
        ZoomSelection,
        MovePosition
    }
}
