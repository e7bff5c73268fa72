/*
 * Serves as a function provider whose only working parts are a lazily created variables holder and
 * a change notification. Every action member throws NotSupportedException, so the provider exposes
 * no actions of its own.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    public class VerificationSequence : DataErrorInfoObject, IFunctionProvider
    {
        private VerificationToolVariables variables;
        /// <summary>
        /// Created on first read and reused after that, so every caller shares the same
        /// VerificationToolVariables instance.
        /// </summary>
        public VerificationToolVariables Variables
        {
            get
            {
                if (variables == null)
                {
                    variables = new VerificationToolVariables();
                }
                return variables;
            }
        }

        public IEnumerable<YApplicationSpecificActionItem> CustomActions
        {
            get { throw new NotSupportedException(); }
        }

        public void InvokeCustomAction(int actionId)
        {
            throw new NotSupportedException();
        }

        public void InvokeStandardAction(YStandardActionId actionId)
        {
            throw new NotSupportedException();
        }

        public event FunctionChangedEventHandler OnFunctionChanged;

        /// <summary>
        /// Raises OnFunctionChanged with this sequence as sender and null event arguments; with no
        /// subscribers nothing happens.
        /// </summary>
        public void NotifyFunctionChanged()
        {
            if (this.OnFunctionChanged != null)
            {
                this.OnFunctionChanged(this, null);
            }
        }

        public IEnumerable<YStandardActionItem> StandardActions
        {
            get { throw new NotSupportedException(); }
        }
    }
}
