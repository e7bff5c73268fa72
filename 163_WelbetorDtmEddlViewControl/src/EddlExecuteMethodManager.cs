/*
 * A queue-based executor for EDDL methods. Each ExecuteAction call becomes an EddlMethodsRequest
 * that holds its own per-name command objects, while only names not already waiting are queued.
 * When the base manager reports a command completed, every request naming that method marks it
 * done, and requests whose methods are all done are removed and their callbacks fired. Locker
 * guards requestQueue and methodsRquests, and StartProcesslocker guards startProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl
{
    public class EddlMethodsRequest
    {
        /// <summary>
        /// These command objects only track completion state for this request. They are not the
        /// ones put in the queue.
        /// </summary>
        List<ExecuteActionCmd> methods = new List<ExecuteActionCmd >();

        public EddlMethodsRequest(IWpfEddlCommunicateFunction communication, string[] symNames,Action callbackAction) {
            Array.ForEach(symNames, (string s) => {
                methods.Add(new ExecuteActionCmd(communication, s));
            });
            CallbackAction = callbackAction;
        }

        public ExecuteActionCmd FindMethod(string methodName) {
            // Uses a case-sensitive string.Compare match and returns the first match, or null if
            // none matches.
            return Methods.FirstOrDefault<ExecuteActionCmd>(m => string.Compare(m.MethodName, methodName) == 0);
        }

        public List<ExecuteActionCmd> Methods {
            get {
                return methods;
            }
        }
        

        public bool IsAllCommpleted {
            get {
                // A request with no names counts as completed.
                return methods.Count > 0 ? methods.TrueForAll((ExecuteActionCmd m) => m.State == MethodState.Completed) : true;
            }
        }

        public System.Action CallbackAction { get; private set; }

        public void OnFinished() {
            if (CallbackAction != null) {
                // BeginInvoke runs the callback asynchronously on a thread-pool thread, so the
                // completing thread is not held up.
                CallbackAction.BeginInvoke(null, null);
            }
        }
    }

    public class EddlExecuteMethodManager:EddlCommunicationManager<ExecuteActionCmd>
    {

        List<EddlMethodsRequest> methodsRquests = new List<EddlMethodsRequest>();


        public EddlExecuteMethodManager()
        {
    
        }

        ~EddlExecuteMethodManager()
        {
            Stop();
        }

        public override void Stop()
        {
            lock (StartProcesslocker)
            {
                    // The flag is cleared first, so ExecuteAction stops adding to the queue before
                    // the queue is emptied.
                    startProcess = false;
            }
            //clears the queue.
            lock (Locker)
            {
                    requestQueue.Clear();

                    // Requests dropped here never get their callback.
                    methodsRquests.Clear();

                if(requestTask != null)
                {
                    requestTask.CancelTask();
                }

            }
        }

        public IWpfEddlCommunicateFunction Communication { get; set; }

        /// <summary>
        /// Adds a request for each SymName that is not already waiting in the queue,
        /// then calls the DoFunctionCmd method to process the queue.
        /// </summary>
        /// <returns>always true</returns>
       public  bool ExecuteAction(string[] symNames, Action callbackAction = null) {

            // The request is built before the started check. When not started, it is discarded,
            // nothing is queued and its callback never runs, but DoFunctionCmd is still called.
            var request = new EddlMethodsRequest(Communication, symNames,callbackAction);

            if (startProcess)
            {
                lock (Locker)
                {
                    Array.ForEach(symNames, (string s) =>
                    {
                        // A name already waiting in the queue is not enqueued again. The request
                        // is still recorded, so it completes when the waiting command does.
                        var execNameList = requestQueue.Select(req => req.MethodName).ToList();
                        if (execNameList == null || (execNameList.Contains(s) == false))
                        {
                            requestQueue.Enqueue(new ExecuteActionCmd(Communication, s));
                        }
                    });
                    methodsRquests.Add(request);
                }

            }

            

            DoFunctionCmd(); // Do ExecuteAction

            return true;
        }


        /// <summary>
        /// For example, with requests A{m1, m2} and B{m2}, completing m2 finishes B and fires its
        /// callback, while A stays until m1 completes.
        /// </summary>
        protected override void OnRequestCmdCompleted(ExecuteActionCmd cmd)
        {
            var finishedMethodsRequests = new List<EddlMethodsRequest>();

            lock (Locker)
            {
                foreach (var methodsRequest in methodsRquests)
                {
                    foreach (var methodCmd in methodsRequest.Methods.Where(m => string.Compare(m.MethodName, cmd.MethodName) == 0))
                    {
                        methodCmd.State = MethodState.Completed;
                    }
                }

                // The index only advances when nothing is removed, so the list stays consistent
                // while it shrinks.
                for (int i = 0; i < methodsRquests.Count;)
                    {
                        var methodsRequest = methodsRquests.ElementAt(i);
                        if (methodsRequest != null && methodsRequest.IsAllCommpleted)
                        {
                            methodsRquests.RemoveAt(i);
                            finishedMethodsRequests.Add(methodsRequest);
                        }
                        else
                        {
                            i++;
                        }
                    }
            }

            // Callbacks fire after Locker is released.
            foreach (var methodsRequest in finishedMethodsRequests)
            {
                methodsRequest.OnFinished();
            }
        }
    }
}
