// Stands in for the old frame's module host: one job of a module that the host runs. The job makes the module's
// page, which the host initializes and puts in its Form; once the Form is shown the job drives the page (its
// buttons and methods, as a user would) and reports its result lines.
namespace ModuleHost
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;

    public abstract class ModuleJob
    {
        public SdkManager Manager { get; set; }

        public string Input { get; set; }

        public List<string> Result { get; } = new List<string>();

        /// <summary>
        /// True once the job gave its result; false when it failed (the result says why).
        /// </summary>
        public bool Succeeded { get; protected set; }

        /// <summary>
        /// Called by the job when it is done.
        /// </summary>
        public Action Finished { get; set; }

        /// <summary>
        /// The module's page, made and initialized by the job.
        /// </summary>
        public abstract Control CreatePage();

        /// <summary>
        /// Starts the job on the shown page (on the UI thread).
        /// </summary>
        public abstract void Start();

        protected void Finish(bool succeeded, params string[] lines)
        {
            Succeeded = succeeded;
            Result.AddRange(lines);
            Finished?.Invoke();
        }

        /// <summary>
        /// Calls a handler or method of a control that the page keeps private, as a click on it would.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target, args);
        }

        /// <summary>
        /// Presses a button of the page: calls its click handler; an exception that the handler lets out goes to
        /// the result.
        /// </summary>
        protected void Click(Control page, string handler, Control button)
        {
            try
            {
                Call(page, handler, button, EventArgs.Empty);
            }
            catch (TargetInvocationException e)
            {
                Result.Add("exception in the module: " + e.InnerException);
            }
        }

        public static object Field(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return field.GetValue(target);
            }
            return null;
        }

        /// <summary>
        /// Runs step every interval ms on the UI thread (also inside a modal dialog's loop) until it returns true.
        /// </summary>
        protected static void Poll(int interval, Func<bool> step)
        {
            var timer = new Timer { Interval = interval };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                if (!step())
                    timer.Start();
                else
                    timer.Dispose();
            };
            timer.Start();
        }
    }
}
