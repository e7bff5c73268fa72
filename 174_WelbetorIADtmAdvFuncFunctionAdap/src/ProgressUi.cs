/*
 * Progress display that FrameUi.ShowProgress returns, or null if this constructor throws. It takes
 * a message and a cancel handler, receives ProgressInfo updates and can be disposed.
 */
using System;
using System.Windows.Controls;
using Fdt.Frame.Ui;
using Welbetor.IA.Dtm.AdvFunc.Function.Adaptor.Properties;
using Fdt;
using System.Windows.Threading;

namespace Welbetor.IA.Dtm.AdvFunc.Function.Adaptor
{
    class ProgressUi : IProgressUi, IDisposable
    {      
        public ProgressUi(string message, CancelEventHandler cancelCallback)
        {
        }
        
        public void UpdateProgress(ProgressInfo progressInfo)
        {
        }

        public void Dispose()
        {
        }
    }
}
