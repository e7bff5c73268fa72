/*
 * Carries the Dispatcher that DtmOperationController and FrameUi use to reach the UI thread.
 */
using System.Windows.Threading;
using Fdt;
using Fdt.Dtm.Functions;

namespace Welbetor.IA.Dtm.AdvFunc.Function.Adaptor
{
    public class AdvancedFunctionContext
    {
        internal Dispatcher Dispatcher { get; set; }
    }
}
