/*
 * Pairs a standard action id with an enabled flag and a System.Action delegate, all set in the
 * constructor; id and flag stay publicly settable while the delegate is kept in a private
 * property.
 */
using System;

namespace Welbetor.IA.Fcw.Datatypes.Actions
{
    public class FcwStandardActionItem
    {
        public FcwStandardActionId ActionId
        {
            get;
            set;
        }

        public bool Enabled
        {
            get;
            set;
        }

        private System.Action Action
        {
            get;
            set;
        }

        public FcwStandardActionItem(bool enabled, FcwStandardActionId actionId, System.Action action)
        {
            this.Enabled = enabled;
            this.ActionId = actionId;
            this.Action = action;
        }
    }
}
