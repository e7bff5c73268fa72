/*
 * Maps a numeric function id to a WPF view, through one shared factory instance. Some ids build a
 * control, while others are run by the main window itself and yield no control.
 */
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.QualeNor.TORSADEX;
using Welbetor.Dtm.QualeNor.TCUserTable;
using Welbetor.Dtm.QualeNor.SignalCharacterizer;
using Welbetor.Dtm.QualeNor.WriteProtect;

namespace Welbetor.Dtm.QualeNor
{
    public class ClassFactoryQualeNorView
    {
        /// <summary>
        /// Built on the first CreateClassFactoryQualeNorView call and reused afterwards.
        /// </summary>
        private static ClassFactoryQualeNorView _qualeNorView = null;

        public static ClassFactoryQualeNorView CreateClassFactoryQualeNorView()
        {
            if (_qualeNorView == null)
            {
                _qualeNorView = new ClassFactoryQualeNorView();
            }

            return _qualeNorView;
        }

        public ContentControl CreateInstance(int id, string label, IWpfEddlCommunicateFunction _mainWindow, bool _isModal, string _model, string _devType, string _devRev)
        {
            // Stays null unless the id builds a view, so callers must handle null for ids 5, 9 and
            // 10 and for any id without a case.
            ContentControl returnValue = null;
            switch (id)
            {
                case 5:
                    // The modal flag is passed through, the main window performs the function, and
                    // no control is created.
                    _mainWindow.ExecuteUiFunction(id, _isModal);
                    break;
                case 6:
                    // Each view gets the main window by ref, along with the model, device type and
                    // revision strings.
                    returnValue = new WriteProtectView(ref _mainWindow, _model, _devType, _devRev);
                    break;
                case 7:
                    returnValue = new TORSADEXView(ref _mainWindow, _model, _devType, _devRev);
                    break;
                case 8:
                    returnValue = new SignalCharacterizerView(ref _mainWindow, _model, _devType, _devRev);
                    break;
                case 9:
                case 10:
                    _mainWindow.ExecuteUiFunction(id, _isModal);
                    break;
                case 11:
                    returnValue = new TCUserTableView(ref _mainWindow, _model, _devType, _devRev);
                    break;
                default:
                    break;
            }

            return returnValue;
        }
    }
}
