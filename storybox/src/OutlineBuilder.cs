using System.Data;
using System.Data.SQLite;

namespace storybox
{
    /// <summary>
    /// The entries of the project's outline_builder table, in sort order. Nothing touches the
    /// database until LoadEntries, because the project creates this object before it has a
    /// connection.
    /// </summary>
    public class OutlineBuilder
    {
        DataTable m_entries = new DataTable();
        SQLiteDataAdapter m_adapter;

        /// <summary>
        /// Reads every entry of the open project. The command builder makes the parameterised
        /// update, insert and delete commands that Save uses.
        /// </summary>
        public void LoadEntries()
        {
            Program.VerifyProjectConnectionState();
            m_adapter = new SQLiteDataAdapter("select * from outline_builder order by sort_order", Program.projectConnection);
            new SQLiteCommandBuilder(m_adapter);
            m_entries = new DataTable();
            m_adapter.Fill(m_entries);
        }

        /// <summary>
        /// Writes back the entries changed since LoadEntries; without a load there is nothing to
        /// write.
        /// </summary>
        public void Save()
        {
            if (m_adapter != null)
            {
                m_adapter.Update(m_entries);
            }
        }

        public void Close()
        {
            m_entries.Clear();
            m_adapter = null;
        }
    }
}
