/*
 * Bundles one application-specific action: an integer id, a label, a descriptor string, an enabled
 * flag and a System.Action delegate, all taken from the constructor. Id, label, descriptor and
 * flag stay changeable through public setters, while the delegate is held only in a private
 * property.
 */
using System;

namespace Welbetor.IA.Fcw.Datatypes.Actions
{
    public class FcwApplicationSpecificActionItem
    {
        public int ActionId
        {
            get;
            set;
        }

        public string Descriptor
        {
            get;
            set;
        }

        public bool Enabled
        {
            get;
            set;
        }

        public string Label
        {
            get;
            set;
        }

        private System.Action Action
        {
            get;
            set;
        }

        public FcwApplicationSpecificActionItem(bool enabled, int actionId, string label, string descriptor, System.Action action)
        {
            this.Enabled = enabled;
            this.ActionId = actionId;
            this.Label = label;
            this.Descriptor = descriptor;
            this.Action = action;
        }
    }
}
