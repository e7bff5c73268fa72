/*
 * An empty UserControl subclass that adds no members or behaviour of its own.
 */
using System.Windows.Controls;


namespace Welbetor.Dtm.EddlViewControl.Controls
{
    public class EddlGroupBoxMenuBaseView: UserControl
    {
    }
}
