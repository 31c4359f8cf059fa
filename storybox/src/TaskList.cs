using System.Data;
using System.Data.SQLite;

namespace storybox
{
    /// <summary>
    /// The rows of the project's task_list table. Nothing touches the database until LoadTasks,
    /// because the project creates this object before it has a connection.
    /// </summary>
    public class TaskList
    {
        DataTable m_tasks = new DataTable();
        SQLiteDataAdapter m_adapter;

        /// <summary>
        /// Reads every task of the open project. The command builder makes the parameterised
        /// update, insert and delete commands that SaveTasks uses.
        /// </summary>
        public void LoadTasks()
        {
            Program.VerifyProjectConnectionState();
            m_adapter = new SQLiteDataAdapter("select * from task_list", Program.projectConnection);
            new SQLiteCommandBuilder(m_adapter);
            m_tasks = new DataTable();
            m_adapter.Fill(m_tasks);
        }

        /// <summary>
        /// Writes back the rows changed since LoadTasks; without a load there is nothing to write.
        /// </summary>
        public void SaveTasks()
        {
            if (m_adapter != null)
            {
                m_adapter.Update(m_tasks);
            }
        }

        public void Unload()
        {
            m_tasks.Clear();
            m_adapter = null;
        }
    }
}
