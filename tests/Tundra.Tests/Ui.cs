using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tundra.Tests
{
    // Drives the program's screens as its user does: each step waits until its screen is the one
    // on top, then acts on that screen's own controls. Message boxes are answered by their text.
    internal static class Ui
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public class Step
        {
            public Func<Form, bool> When;
            public Action<Form> Do;
        }

        public static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, Members).GetValue(form);
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        // Calls an event handler of the screen, as its control would (a timer tick, a list's
        // item activation).
        public static void Raise(Form form, string handler)
        {
            form.GetType().GetMethod(handler, Members).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        public static void Select(Form form, string listView, int item)
        {
            Get<ListView>(form, listView).Items[item].Selected = true;
        }

        public static Step On<T>(Action<T> act) where T : Form
        {
            return On<T>(f => true, act);
        }

        public static Step On<T>(Func<T, bool> ready, Action<T> act) where T : Form
        {
            return new Step { When = f => f is T && ready((T)f), Do = f => act((T)f) };
        }

        public static string MessageText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", Members).GetValue(box);
        }

        // Answers the next message box, which must say what is expected.
        public static Step Message(string expected, DialogResult answer)
        {
            return new Step
            {
                When = f => f.GetType().Name == "MessageBoxForm",
                Do = f =>
                {
                    Assert.Contains(expected, MessageText(f));
                    f.DialogResult = answer;
                }
            };
        }

        public static Step Message(string expected)
        {
            return Message(expected, DialogResult.OK);
        }

        static Form Top()
        {
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form f = Application.OpenForms[i];
                if (f.Visible)
                {
                    return f;
                }
            }
            return null;
        }

        // Shows the first screen modally and runs the steps; all of them must have run when it
        // closes. A step runs from the screen's message queue, not from the timer's tick, so the
        // timer goes on ticking in the dialogs that the step opens.
        public static void Drive(Form first, params Step[] steps)
        {
            DriveHere(first, steps);
        }

        // On a thread of its own, as a program has: the main menu's EXIT ends all the message
        // loops of its thread.
        public static void DriveToExit(Form first, params Step[] steps)
        {
            Exception error = null;
            System.Threading.Thread ui = new System.Threading.Thread(() =>
            {
                try
                {
                    DriveHere(first, steps);
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            ui.Start();
            ui.Join();
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        static void DriveHere(Form first, Step[] steps)
        {
            int next = 0;
            bool pending = false;
            Form settled = null;
            Exception failure = null;
            DateTime deadline = DateTime.Now.AddSeconds(60);
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form top = Top();
                if (pending || top == null)
                {
                    return;
                }
                if (top != settled)
                {
                    // a screen acts once it has been on top for a whole tick
                    settled = top;
                    return;
                }
                if (failure == null && DateTime.Now > deadline)
                {
                    failure = new TimeoutException("waiting for step " + next + ", on top: " + top.GetType().Name);
                }
                if (failure != null)
                {
                    pending = true;
                    top.BeginInvoke((MethodInvoker)delegate
                    {
                        pending = false;
                        top.DialogResult = DialogResult.Cancel;
                    });
                    return;
                }
                if (next < steps.Length && steps[next].When(top))
                {
                    Step step = steps[next++];
                    pending = true;
                    settled = null;
                    top.BeginInvoke((MethodInvoker)delegate
                    {
                        pending = false;
                        try
                        {
                            step.Do(top);
                        }
                        catch (Exception e)
                        {
                            failure = failure ?? (e is TargetInvocationException ? e.InnerException : e);
                        }
                    });
                }
            };
            System.Threading.ThreadExceptionEventHandler uncaught = delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                failure = failure ?? e.Exception;
            };
            Application.ThreadException += uncaught;
            timer.Start();
            first.ShowDialog();
            timer.Stop();
            timer.Dispose();
            Application.ThreadException -= uncaught;
            first.Dispose();
            // the program makes one main menu, whose timers end with it; here they end with the test
            foreach (FieldInfo field in first.GetType().GetFields(Members))
            {
                if (field.FieldType == typeof(Timer))
                {
                    ((Timer)field.GetValue(first)).Dispose();
                }
            }
            if (failure != null)
            {
                throw new Exception("step " + next + " failed", failure);
            }
            Assert.Equal(steps.Length, next);
        }
    }
}
