/*
 * Reflection helpers for the license tests. Get and Call reach private fields and handlers by name
 * on an object or its base classes. Controller puts the shared license controller on product TLMCT
 * 1.0 and can clear its program-data files. WithModal answers a modal form by polling the open
 * forms from a timer while the blocking call runs.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LicenseManager;

namespace Tests.LicenseManagerTests
{
    /// <summary>Reaches the private controls and handlers of the license screens.</summary>
    internal static class Lm
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// The cast binds before ??, so FindField runs when the runtime type yields no field or a
        /// null value; it walks the base types, because a private field declared on a base class is
        /// not returned for the derived type.
        /// </summary>
        public static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, Any)?.GetValue(o) ?? (T)FindField(o, field);

        static object FindField(object o, string field)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, Any);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, field);
        }

        public static object Call(object o, string method, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                // DeclaredOnly limits each step to the class being visited, so the most derived
                // declaration wins.
                var m = t.GetMethod(method, Any | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMethodException(o.GetType().Name, method);
        }

        /// <summary>The controller set to product TLMCT 1.0, with no trial started.</summary>
        public static RLMLicenseController Controller(bool clearTrial = true)
        {
            // Instance is shared, so the product set here carries into later tests.
            var c = RLMLicenseController.Instance;
            c.SetProduct(ProductMap.TLMCT, "1.0");
            // Deleting every file in the product's program-data folder leaves no trial behind.
            if (clearTrial)
                foreach (var f in Directory.GetFiles(c.ProductProgramDataPath))
                    File.Delete(f);
            return c;
        }

        /// <summary>Runs the modal call while a timer hands each open form of type T to onForm.</summary>
        public static void WithModal<T>(Action call, Action<T> onForm) where T : Form
        {
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f is T t) { timer.Stop(); onForm(t); return; }
                };
                // A Windows Forms timer ticks only while a message loop runs, and the modal call
                // supplies that loop; the timer stops at the first match, so onForm runs once.
                timer.Start();
                call();
            }
        }
    }
}
