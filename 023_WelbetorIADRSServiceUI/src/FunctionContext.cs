/*
 * Holds the UI context a function runs in (cultures, dispatcher, base element, data access agent
 * and frame) and offers a close notification plus a progress gate. BeginProgress closes the gate
 * and EndProgress opens it, so WaitProgressCompleted blocks the calling thread from a
 * BeginProgress until an EndProgress; calls don't nest, and one EndProgress releases every waiter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;

namespace Welbetor.IA.DRS.Service.UI
{
    public class FunctionContext
    {
        /// <summary>
        /// Starts signalled, so a wait with no progress begun returns at once.
        /// </summary>
        private ManualResetEvent waitHandle = new ManualResetEvent(true);

        internal FunctionContext()
        {

        }

        internal CultureInfo CurrentUICulture { get; set; }

        internal CultureInfo CurrentCulture { get; set; }

        internal Dispatcher Dispatcher { get; set; }

        internal FrameworkElement BaseElement { get; set; }

        internal IUIDataAccessAgent UIDataAccessAgent { get; set; }

        internal IUIFunction UIFrame { get; set; }


        internal void SetCustomActions(IEnumerable<YApplicationSpecificActionItem> customActions)
        {
        }

        internal void SetStandardActions(IEnumerable<YStandardActionItem> standardActions)
        {
        }

        public EventHandler FunctionCloseEvent;

        public void RaiseFunctionClose()
        {
            // With no handler attached the raise is skipped rather than throwing.
            if (FunctionCloseEvent != null)
            {
                FunctionCloseEvent(this, new EventArgs());
            }
        }

        public bool BeginProgress()
        {
            this.waitHandle.Reset();
            return true;
        }

        public void EndProgress()
        {
            this.waitHandle.Set();
        }

        public bool WaitProgressCompleted()
        {
            // WaitOne has no timeout, so it can block indefinitely; because the event is
            // manual-reset it stays signalled, and later waits return at once until the next
            // BeginProgress.
            return this.waitHandle.WaitOne();
        }
    }
}
