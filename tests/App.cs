using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using storybox;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StoryBox.Tests
{
    /// <summary>
    /// Starts the writing program once, as Program.Main does, and makes projects in a temp folder;
    /// reaches private members and answers message boxes for the tests.
    /// </summary>
    internal static class App
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private static readonly string s_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "storybox-tests-" + Guid.NewGuid().ToString("N"))).FullName;

        public static frmMain Form
        {
            get
            {
                if (Program.appForm == null)
                {
                    Program.Initialize();
                }
                return Program.appForm;
            }
        }

        public static string NewFileName(string name = "try")
        {
            return Path.Combine(s_dir, name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".box");
        }

        /// <summary>Closes any open project, then makes a new one as File > New Project does.</summary>
        public static string NewProject(string name = "try")
        {
            string file = NewFileName(name);
            Form.NewProject(file);
            Assert.NotNull(Program.Project);
            return file;
        }

        /// <summary>Runs a query on a project file with a connection of its own.</summary>
        public static object Query(string file, string sql)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + file))
            {
                conn.Open();
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>Reads a field of the object, a private one too.</summary>
        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        /// <summary>Runs a method of the object, a private one too, chosen by the types of the arguments (a null one as object).</summary>
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any, null, args.Select(a => a == null ? typeof(object) : a.GetType()).ToArray(), null).Invoke(target, args);
        }

        /// <summary>Runs an object's own event handler, as its menu item, button or Load event would.</summary>
        public static void Handle(object target, string handler)
        {
            Call(target, handler, null, EventArgs.Empty);
        }

        /// <summary>Runs the main form's handler; once its dialog of type T shows, fills it and presses the button.</summary>
        public static void RunDialog<T>(string handler, Action<T> fill, string button) where T : System.Windows.Forms.Form
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog != null)
                {
                    timer.Dispose();
                    fill(dialog);
                    Field<Button>(dialog, button).PerformClick();
                }
            };
            timer.Start();
            Handle(Form, handler);
        }

        /// <summary>Gives the next modal message box this answer, so the test does not block on it.</summary>
        public static void Answer(DialogResult result)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box != null)
                {
                    timer.Dispose();
                    box.DialogResult = result;
                }
            };
            timer.Start();
        }
    }
}
