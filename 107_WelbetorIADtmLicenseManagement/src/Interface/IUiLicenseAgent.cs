/*
 * Contract for whatever builds the licensed feature's UI once access is granted.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Dtm.LicenseManagement.Interface
{
    public interface IUiLicenseAgent
    {
        UserControl CreateUIFunction();
    }
}
