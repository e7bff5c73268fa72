using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ServicePasswordControl;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 015 (ServicePasswordControl): the service functions ask ServiceSecurity.ValidateUser,
    /// which shows the ServicePassword dialog until the right password is entered or the user
    /// cancels. Only refusal is checked: a wrong password gets the warning box and the dialog
    /// again; Cancel then ends with false. The dialog is driven by a WinForms timer, so the test
    /// needs a display (CI runs under xvfb-run); without one it returns at once.
    /// </summary>
    public class ServicePasswordTests
    {
        [Fact]
        public void WrongPasswordIsRefusedAndCancelEndsWithFalse()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                return; // Windows Forms needs X here; CI runs the tests under xvfb-run.
            }

            string home = Path.Combine(Path.GetTempPath(), "svcpwd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            string savedHome = Environment.GetEnvironmentVariable("HOME");
            Environment.SetEnvironmentVariable("HOME", home); // Mono keeps HKCU under $HOME/.mono

            bool? result = null;
            Exception failure = null;
            var steps = new System.Collections.Generic.List<string>();
            var ui = new Thread(() =>
            {
                try
                {
                    int passwordDialogs = 0;
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (s, e) =>
                    {
                        Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                        if (top == null)
                        {
                            return;
                        }
                        if (top is ServicePassword)
                        {
                            if (top.Tag != null)
                            {
                                return; // already handled, waiting for it to close
                            }
                            top.Tag = "seen";
                            passwordDialogs++;
                            if (passwordDialogs == 1)
                            {
                                steps.Add("password");
                                ((TextBox)top.Controls.Find("txtPassWord", true).Single()).Text = "not-the-password";
                                ((Button)top.Controls.Find("btnOK", true).Single()).PerformClick();
                            }
                            else
                            {
                                steps.Add("cancel");
                                ((Button)top.Controls.Find("btnCancel", true).Single()).PerformClick();
                            }
                        }
                        else
                        {
                            steps.Add("message");
                            top.Close(); // the "Invalid Password" box
                        }
                    };
                    timer.Start();
                    result = new ServiceSecurity().ValidateUser();
                    timer.Stop();
                    timer.Dispose();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            try
            {
                ui.Start();
                Assert.True(ui.Join(TimeSpan.FromSeconds(60)), "ValidateUser did not return; steps: " + string.Join(",", steps));
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", savedHome);
            }

            Assert.Null(failure);
            Assert.Equal(new[] { "password", "message", "cancel" }, steps);
            Assert.False(result);
        }
    }
}
