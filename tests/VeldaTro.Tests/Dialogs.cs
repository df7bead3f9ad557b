using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SelleTo;
using Xunit;

namespace VeldaTro.Tests
{
    /// <summary>
    /// Drives the modal dialogs a call opens, as SelleToTests drives a message: a WinForms timer on
    /// the test thread (pumped by the dialogs' modal loops) tries each step in turn until it is
    /// done. When the call has not returned in time (a step not reached, or a dialog no step
    /// expects) the test fails, and every form open then or after is closed so the call returns.
    /// </summary>
    public static class Dialogs
    {
        private static readonly HashSet<Form> _Handled = new HashSet<Form>();

        [ThreadStatic]
        private static ThisThread _ThisThread;

        /// <summary>
        /// Resumes the program's awaits on the test's thread, whose dialogs' modal loops pump it,
        /// as the program's own UI thread does. Mono's WindowsFormsSynchronizationContext posts to
        /// one control made on whichever thread first made a control, and xunit runs test classes
        /// on several threads, so it is not installed.
        /// </summary>
        private sealed class ThisThread : SynchronizationContext
        {
            private readonly Control _control = new Control();

            public ThisThread() { _control.CreateControl(); }

            public override void Post(SendOrPostCallback d, object state) => _control.BeginInvoke(d, state);

            public override void Send(SendOrPostCallback d, object state) => _control.Invoke(d, state);

            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>
        /// The forms read their version from Assembly.GetEntryAssembly(), which the test runner's
        /// AppDomain lacks: the tests become its entry assembly, as VeldaTro.exe is the program's
        /// (Mono sets it for the domain that first runs an assembly's Main).
        /// </summary>
        public static void Host()
        {
            if (Assembly.GetEntryAssembly() == null)
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(Dialogs).Assembly.Location);
        }

        /// <summary>
        /// The tests' entry point for Host (the test project is built as an exe).
        /// </summary>
        public static void Main()
        {
        }

        public static void Drive(Action call, params Func<bool>[] steps)
        {
            int next = 0;
            Exception error = null;
            string failure = null;
            DateTime deadline = DateTime.Now.AddSeconds(30);
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                try
                {
                    if (failure == null && next < steps.Length && steps[next]()) next++;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                if (failure == null && (error != null || DateTime.Now > deadline))
                    failure = (next < steps.Length ? "step " + (next + 1) + " of " + steps.Length + " not done" : "a dialog no step expects") + "; open: " +
                        string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + (f is MessageDisplay ? " \"" + ((MessageDisplay)f).message + "\"" : "")));
                if (failure != null)
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            };
            timer.Start();
            SynchronizationContext previous = SynchronizationContext.Current;
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(_ThisThread ?? (_ThisThread = new ThisThread()));
            try
            {
                call();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
                timer.Dispose();
                _Handled.Clear();
            }
            if (error != null) throw error;
            Assert.True(failure == null && next == steps.Length, failure ?? "step " + (next + 1) + " of " + steps.Length + " not done");
        }

        /// <summary>
        /// Waits for a shown form of type T that is ready, then acts on it once the tick is over
        /// (so a dialog the action opens runs its own loop).
        /// </summary>
        public static Func<bool> When<T>(Func<T, bool> ready, Action<T> act) where T : Form
        {
            return () =>
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && !_Handled.Contains(f));
                if (form == null || !ready(form)) return false;
                form.BeginInvoke((MethodInvoker)(() => act(form)));
                return true;
            };
        }

        /// <summary>
        /// Waits for a message, adds its text to seen and presses the button with that caption.
        /// </summary>
        public static Func<bool> Message(List<string> seen, string button = "OK")
        {
            return When<MessageDisplay>(m => true, m =>
            {
                _Handled.Add(m);
                seen.Add(m.message);
                Control<Panel>(m, "pnlButtons").Controls.OfType<Button>().First(b => b.Visible && b.Text == button).PerformClick();
            });
        }

        /// <summary>
        /// A form's control by its designer field (some forms bind a combo's Name to data, so
        /// Controls.Find would miss it).
        /// </summary>
        public static T Control<T>(Form form, string name) where T : Control
        {
            return Field<T>(form, name);
        }

        public static void Click(Form form, string name)
        {
            Control<Button>(form, name).PerformClick();
        }

        /// <summary>
        /// A private field of a form or class (components that are not controls, or state).
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null) type = type.BaseType;
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// Waits for the file dialog to show, then chooses the file as a user does in Mono's
        /// dialog: its name typed into the file name box and Open pressed.
        /// </summary>
        public static Func<bool> ChooseFile(Func<FileDialog> dialog, string path)
        {
            return () =>
            {
                FileDialog d = dialog();
                Form form = d == null ? null : Field<Form>(d, "form");
                if (form == null || !form.Visible) return false;
                form.BeginInvoke((MethodInvoker)(() =>
                {
                    Field<ComboBox>(d, "fileNameComboBox").Text = path;
                    Field<Button>(d, "openSaveButton").PerformClick();
                }));
                return true;
            };
        }
    }
}
