/*
 * Gives tests access to the repository's shipped templates and a way to answer Windows Forms
 * dialogs. The repository root is found by walking up from the test binaries until Enterprise.sln
 * appears. Each template copy goes into a new random temporary folder. Dialogs are answered by a
 * timer that polls the open forms while the test's work blocks in a modal loop.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>Shipped files of the repository, copies of them, and dialogs answered as a user would.</summary>
    internal static class TestFiles
    {
        public static string Root
        {
            get
            {
                string folder = AppDomain.CurrentDomain.BaseDirectory;
                // If no ancestor holds the solution file, GetDirectoryName eventually returns null
                // and Path.Combine throws.
                while (!File.Exists(Path.Combine(folder, "Enterprise.sln")))
                    folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
                return folder;
            }
        }

        public static string Templates => Path.Combine(Root, "002_PrintReady", "Templates");

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string CopyTemplate(string name)
        {
            string copy = Path.Combine(NewFolder(), name);
            File.Copy(Path.Combine(Templates, name), copy);
            return copy;
        }

        /// <summary>Runs work that shows modal dialogs; each dialog of type T gets answer(dialog) once shown.</summary>
        public static TResult AnswerDialogs<T, TResult>(Action<T> answer, Func<TResult> work) where T : Form
        {
            // The Windows Forms timer ticks on the UI thread, and a modal dialog's message loop
            // keeps pumping those ticks. Because of that, answer can run while work is blocked in
            // ShowDialog. The answer runs on every tick for as long as a dialog stays visible and
            // modal.
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // ToList takes a snapshot first, because an answer that closes a dialog changes
                // Application.OpenForms.
                foreach (T dialog in Application.OpenForms.OfType<T>().Where(form => form.Visible && form.Modal).ToList())
                    answer(dialog);
            };
            timer.Start();
            try
            {
                return work();
            }
            finally
            {
                // Disposing the timer stops it, so no later dialogs are answered.
                timer.Dispose();
            }
        }

        public static T Find<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                // The search is depth-first and returns the first match in Controls order.
                T found = control as T ?? Find<T>(control);
                if (found != null) return found;
            }
            return null;
        }
    }
}
