/*
 * Holds one boolean setting and a completion event whose argument carries a boolean result. The
 * private raiser passes this object as sender and notifies subscribers only when at least one is
 * attached.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI;
using Welbetor.IA.VerificationTool.Datatypes;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    public class InsResistanceSequence
    {

        #region 外部需求委托
        public EventHandler<SequenceCompletedEventArgs<bool>> SequenceCompleted;
        private void RaiseSequenceCompleted(bool result)
        {
            // Invoking a null delegate would throw, so the event is raised only when a handler is
            // present.
            if (this.SequenceCompleted != null)
            {
                this.SequenceCompleted(this, new SequenceCompletedEventArgs<bool>(result));
            }
        }
        #endregion


        private bool basicModelCode;

        #region Attributes

        public bool BasicModelCode
        {
            get { return basicModelCode; }
            set { basicModelCode = value; }
        }

        #endregion
    }
}
