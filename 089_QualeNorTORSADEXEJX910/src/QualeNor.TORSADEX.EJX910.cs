/*
 * Gives a host a WPF view for one supported device: CreateQualeNorWindow checks IsSupport, builds
 * a TORSADEXViewModel and TORSADEXView, hands the view's Dispatcher to the view model and makes
 * the view model the DataContext. Loading the view starts UploadAllVariables, and unloading
 * cancels both the variable and dynamic variable uploads. The viewModel field holds the view model
 * made by the latest call and is shared by the Loaded and Unloaded handlers.
 */
using System.Windows;
using QualeNor.Model;
using QualeNor.TORSADEX.EJX910.ViewModel;
using QualeNor.TORSADEX.EJX910.View;

namespace QualeNor.TORSADEX.EJX910
{
    public class EJX910TORSADEX : IAdvInterface
    {
        private TORSADEXViewModel viewModel;

        public FrameworkElement CreateQualeNorWindow(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            if (IsSupport(manufacId, devType, devRev, functionNo))
            {
                viewModel = new TORSADEXViewModel();
                var torsadexView = new TORSADEXView();
                viewModel.ViewDispatcher = torsadexView.Dispatcher;
                torsadexView.Loaded += OnLoaded;
                torsadexView.Unloaded += OnUnloaded;
                torsadexView.DataContext = viewModel;
                return torsadexView;
            }

            // Unsupported devices get null instead of a view.
            return null;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (viewModel != null)
            {
                viewModel.CancelUploadVariables();
                viewModel.CancelUploadDynamicVariables();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (viewModel != null)
            {
                viewModel.UploadAllVariables();
            }
        }

        public bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // User validation is never requested, whatever device is passed.
            return false;
        }

        public bool IsSupport(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // All three of manufacturer, device type 14 and revision 2 must match; functionNo is
            // not checked.
            return manufacId == 0x594543 && devType == 14 && devRev == 2;
        }
    }
}
