/*
 * Builds the WPF view for the YTA710 user-table function, but only for device identifiers that
 * IsSupport accepts. CreateQualeNorWindow checks support first. It then has a new view model load
 * an assembly chosen by model name, device type and revision. If either step fails, it returns
 * null. Otherwise the view model loads and initializes its data, the view subscribes to chart
 * refresh requests, and the view model becomes the view's data context.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dtm.QualeNor.TCUserTable;

namespace QualeNor.TCUserTable.YTA710
{
    public class TCUserTable : IAdvInterface
    {
        #region [For DTMGW]
        public FrameworkElement CreateQualeNorWindow(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            if (IsSupport(manufacId, devType, devRev, functionNo))
            {
                TCUserTableViewModel viewModel = new TCUserTableViewModel();
                TCUserTableView view = new TCUserTableView();

                // Type and revision are passed as decimal strings, so device type 0x0012 becomes
                // "18".
                if (!viewModel.LoadAsm("YTA710", devType.ToString(), devRev.ToString()))
                {
                    return null;
                }

                viewModel.LoadData();
                viewModel.InitData();

                // The handler is attached only after LoadData and InitData have run.
                viewModel.RequestRefreshChart += view.RefreshChart;

                view.DataContext = viewModel;

                return view;
            }
            else
            {
                return null;
            }
        }

        public bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // YTA710では、ユーザレベルによる表示制御は行わない
            return false;
        }

        public bool IsSupport(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // Manufacturer and device type must match exactly, and any revision from 1 upward is
            // accepted. Revision 0 is rejected, and functionNo is not checked.
            if ((manufacId == 0x594543) && (devType == 0x0012) && (devRev >= 1))
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
