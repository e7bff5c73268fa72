/*
 * Runs a list of asynchronous steps in order, and each step starts only after the previous one
 * reports success through its callback. A failed step runs its own FailedAct and ends the
 * sequence. Reaching the end runs OnSuccessCompleted. Every step and handler starts on a
 * thread-pool thread via delegate BeginInvoke, so Execute returns at once.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.UI.Utilities;

namespace Welbetor.IA.Device.AdvFunc.UI.Model
{
    /// <summary>
    /// Execute ActionSequence
    /// </summary>
    public class ActionSequence
    {
        List<ActionSequenceItem> actItems = new List<ActionSequenceItem>();

        public List<ActionSequenceItem> ActItems
        {
            get { return actItems; }
            set { actItems = value; }
        }

        public Action OnSuccessCompleted
        {
            get;
            set;
        }

        public void Execute()
        {
            ExecuteActionCallback resultAction = null;
            // The enumerator is a struct, but as a captured local it lives in the closure, so
            // MoveNext inside the callback advances the same instance. Changing ActItems during a
            // run makes MoveNext throw.
            List<ActionSequenceItem>.Enumerator act = ActItems.GetEnumerator();
            if (!act.MoveNext())
            {
                if (OnSuccessCompleted != null)
                {
                    OnSuccessCompleted.BeginInvoke(null, null);
                }
                return;
            }

            resultAction = (result, args) =>
            {
                if (!result)
                {
                    if (act.Current.FailedAct != null)
                    {
                        act.Current.FailedAct.BeginInvoke(args, null, null);
                    }
                    return;
                }

                if (act.MoveNext())
                {
                    act.Current.ExecuteAct.BeginInvoke(resultAction, null, null);
                }
                else if (OnSuccessCompleted != null)
                {
                    OnSuccessCompleted.BeginInvoke(null, null);
                }
            };
            act.Current.ExecuteAct.BeginInvoke(resultAction, null, null);
        }
    }

    public class ActionSequenceItem
    {
        public Action<ExecuteActionCallback> ExecuteAct
        {
            get;
            set;
        }

        public Action<ExecuteActionCallbackArgs> FailedAct
        {
            get;
            set;
        }
    }
}
