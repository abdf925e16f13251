using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VehicleVideoPlayer;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Reaches the forms' private members the way their own event handlers use them.
    /// </summary>
    internal static class Priv
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Flags).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Flags).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target as System.Type != null
                ? ((System.Type)target).GetMethod(name, Flags)
                : target.GetType().GetMethod(name, Flags);
            try
            {
                return method.Invoke(target as System.Type != null ? null : target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }
    }

    /// <summary>
    /// Runs the UI thread's messages, as the program's message loop would, and answers the
    /// message boxes that open meanwhile.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Under Mono the test host's AppDomain names the tests' folder without the trailing
        /// separator that the program's own AppDomain has, and MainBoard joins paths to it with +.
        /// </summary>
        public static void UseProgramBaseDirectory()
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (baseDirectory.EndsWith("/"))
                return;
            object setup = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain);
            Priv.Set(setup, "application_base", baseDirectory + "/");
        }

        /// <summary>
        /// Creates the main window as Program.Main does, and returns once the loading window that
        /// its constructor shows on a pool thread has closed itself: under Mono two threads that
        /// read X events at once can take each other's events and hang.
        /// </summary>
        public static MainBoard NewMainBoard()
        {
            UseProgramBaseDirectory();
            Program.LoadingFrm = null;
            MainBoard mainBoard = new MainBoard();
            if (!PumpUntil(() => Program.LoadingFrm != null && Program.LoadingFrm.DialogResult != DialogResult.None && !Program.LoadingFrm.IsHandleCreated))
                throw new TimeoutException("The loading window did not close.");
            return mainBoard;
        }

        /// <summary>
        /// Pumps messages until done() holds; false after timeoutMs.
        /// </summary>
        public static bool PumpUntil(Func<bool> done, int timeoutMs = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Runs action; every message box that it opens is answered with answer. Returns the
        /// boxes' texts in order.
        /// </summary>
        public static List<string> AnswerMessageBoxes(DialogResult answer, Action action)
        {
            List<string> texts = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None).ToList())
                    {
                        texts.Add(Priv.Get<string>(form, "msgbox_text"));
                        form.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        /// <summary>
        /// Runs action; the file dialog that it opens is answered with files, as a user who types
        /// them in and presses Open.
        /// </summary>
        public static void AnswerFileDialog(string[] files, Action action)
        {
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                    if (dialog == null)
                        return;
                    timer.Stop();
                    List<Control> controls = All(dialog).ToList();
                    controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = string.Join(" ", files.Select(f => "\"" + f + "\""));
                    controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                };
                timer.Start();
                action();
            }
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }
    }
}
