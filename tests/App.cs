using System;
using System.Data.SQLite;
using System.IO;
using storybox;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StoryBox.Tests
{
    /// <summary>Starts the writing program once, as Program.Main does, and makes projects in a temp folder.</summary>
    internal static class App
    {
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
    }
}
