/*
 * A finishing page that shows the take-reference outcome from the shared function context as a
 * one-row list. Each read of TakeReferenceResults builds a new list from the context's current
 * VFResult, so it always reflects whatever result is stored at that moment. The last-time text
 * comes from the base page's GetDateTimeToString, which receives the result as well as the time.
 */
using System.Collections.Generic;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.TakeReference
{
    public class TakeReferenceFinishedViewModel : BaseFinishedPage
    {
        public TakeReferenceFinishedViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {

        }

        /// <summary>
        /// Reads through to the function context on every access, so the page holds no reference of
        /// its own to the result.
        /// </summary>
        private Model.VFResult VfResult
        {
            get
            {
                return this.FunctionContext.VFResult;
            }
        }

        public List<VerificationDisplayResult> TakeReferenceResults
        {
            get
            {
                var takeReference = VfResult.TakeReferenceResult;

                // The list always has exactly one entry, because only the single take-reference
                // result is shown.
                var result = new List<VerificationDisplayResult>()
                             {
                                 new VerificationDisplayResult()
                                 {
                                     Name = takeReference.Name,
                                     Result = takeReference.Result,
                                     LastTime = GetDateTimeToString(takeReference.Result, takeReference.LastTime),
                                 },
                             };
                return result;
            }
        }
    }
}
