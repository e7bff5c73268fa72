/*
 * Turns a data context object into the value used as an axis label.
 */
using System;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Controls
{
    public interface IAxisLabelConverter
    {
        object Convert(object dataContext);
    }
}
