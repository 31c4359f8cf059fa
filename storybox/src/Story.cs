using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;

namespace storybox
{
    /// <summary>
    /// A story of a writing project with its goals and word counts, stored as one row of the
    /// stories table. Total, daily and session counts all derive from TotalWordCount minus a start
    /// value.
    /// </summary>
    public class Story
    {
        /* For creating a new story ... */
        public Story(int NewID)
        {
            NewStory = true;
            ID = NewID;
            Title = "";
            // Assigning null goes through the UID setter, which creates a new GUID, so a new story
            // has a UID before it is first committed.
            UID = null;
        }

        /* For loading from DB ... */
        public Story(SQLiteDataReader reader)
        {
            NewStory = false;
            ID = reader.GetInt32(reader.GetOrdinal("id"));
            Title = reader.GetString(reader.GetOrdinal("title"));
            // An empty uid from the database is replaced by a new GUID in the setter.
            UID = reader.GetString(reader.GetOrdinal("uid"));
            WordCountGoal = reader.GetInt32(reader.GetOrdinal("wc_goal"));
            DailyWordCountGoal = reader.GetInt32(reader.GetOrdinal("daily_wc_goal"));
            CoverImage = reader.GetInt32(reader.GetOrdinal("coverimg"));
            SeparatorImage = reader.GetInt32(reader.GetOrdinal("separatorimg"));

            NewStory = false;

            TotalWordCount = GetWordcount();
            // The session starts at the loaded total, so SessionWordCount is 0 right after
            // loading.
            mSessionWordCountStart = TotalWordCount;
            // This dereferences Program.Project, so the project must be loaded before its stories.
            if (Program.Project.StartDateUpdated)
            {
                /* Since the current session is the first session of a newly added day, we initialize the 
                 * daily wordcount with the total wordcount. */
                DailyWordCountStart = TotalWordCount;
            }
            else
            {
                /* The current session is NOT the first session of a newly added day, so we take the information
                 * about the daily wordcount from the project database. */
                DailyWordCountStart = reader.GetInt32(reader.GetOrdinal("daily_wc_start"));
            }
        }

        public void Close()
        {
            /* Close the Story */
            Commit();
            // The story is committed before its subscribers are dropped, so a closed story raises
            // no more TitleChanged events.
            TitleChanged = null;
        }

        public void Commit()
        {
            /* We assume that there are no tables that should be handled together with the story table
             * an thus have no storyid column */
            Commit("");
        }

        /// <summary>
        /// tableid is appended to the table name, so "" writes to stories and any other value to a
        /// table named stories plus that suffix.
        /// </summary>
        public void Commit(string tableid)
        {
            /* Write the Story data to the db */
            if (NewStory)
            {
                AddStoryToDB(tableid);
            }
            else
            {
                UpdateStoryInDB(tableid);
            }
        }

        private void AddStoryToDB(string tableid)
        {
            /* A new Story. Write it to the db */
            string sql = @"insert into stories" + tableid + " (id, title, uid, daily_wc_goal, daily_wc_start, wc_goal, coverimg, separatorimg) values (@id, @title, @uid, @daily_wc_goal, @daily_wc_start, @wc_goal, @coverimg, @separatorimg )";
            try
            {
                using SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = sql;
                cmd.Parameters.Add(new SQLiteParameter("@id", ID));
                cmd.Parameters.Add(new SQLiteParameter("@title", Title));
                cmd.Parameters.Add(new SQLiteParameter("@uid", UID));
                cmd.Parameters.Add(new SQLiteParameter("@daily_wc_goal", DailyWordCountGoal));
                cmd.Parameters.Add(new SQLiteParameter("@daily_wc_start", DailyWordCountStart));
                cmd.Parameters.Add(new SQLiteParameter("@wc_goal", WordCountGoal));
                cmd.Parameters.Add(new SQLiteParameter("@coverimg", CoverImage));
                cmd.Parameters.Add(new SQLiteParameter("@separatorimg", SeparatorImage));
                cmd.ExecuteNonQuery();
                // NewStory is cleared only after the insert succeeds, so after a failed insert the
                // next Commit tries the insert again.
                NewStory = false;
            }
            catch (Exception ex)
            {
                // The exception is handled here and not rethrown, so Commit returns normally even
                // when the write failed.
                Program.HandleException(ex, sql);
            }
        }

        private void UpdateStoryInDB(string tableid)
        {
            /* Not a new Story. Update it in the DB */
            string sql = @"update stories" + tableid + " set " +
                "title=@title, uid=@uid, daily_wc_goal=@daily_wc_goal, daily_wc_start=@daily_wc_start, wc_goal=@wc_goal, coverimg=@coverimg, separatorimg=@separatorimg " + 
                "where id=@id";
            try
            {
                using SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = sql;
                cmd.Parameters.Add(new SQLiteParameter("@id", ID));
                cmd.Parameters.Add(new SQLiteParameter("@title", Title));
                cmd.Parameters.Add(new SQLiteParameter("@uid", UID));
                cmd.Parameters.Add(new SQLiteParameter("@daily_wc_goal", DailyWordCountGoal));
                cmd.Parameters.Add(new SQLiteParameter("@daily_wc_start", DailyWordCountStart));
                cmd.Parameters.Add(new SQLiteParameter("@wc_goal", WordCountGoal));
                cmd.Parameters.Add(new SQLiteParameter("@coverimg", CoverImage));
                cmd.Parameters.Add(new SQLiteParameter("@separatorimg", SeparatorImage));
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Program.HandleException(ex, sql);
            }
        }

        /// <summary>
        /// The cached commands are static and bound to the connection that created them, so they
        /// must be cleared whenever Program.projectConnection is replaced.
        /// </summary>
        public static void ResetCommands()
        {
            wcnaCmd = null;
            wcCmd = null;
        }

        public int GetWordcount()
        {
            /* Return the wordcount of all sample documents (that is where the ms_include is set to 1) */
            string sql = "select sum(wordcount) from documents where storyid=@storyid and msinclude=1";
            Program.VerifyProjectConnectionState();
            // The command is built once and shared by all stories; only the storyid value changes
            // per call.
            if (wcCmd == null)
            {
                wcCmd = Program.projectConnection.CreateCommand();
                wcCmd.CommandText = sql;
                wcCmd.Parameters.Add(new SQLiteParameter("@storyid"));
            }
            wcCmd.Parameters["@storyid"].Value = ID;
            object obj = wcCmd.ExecuteScalar();
            // sum() over no matching rows yields NULL, which counts as 0 words.
            if (obj is DBNull)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }

        public int GetWordcountForNonActiveDocuments(int activeId, bool force = false)
        {
            /* Return the wordcount of all sample documetns, except for the active one */
            /* First check if the active id is the same as the last one */
            if(activeId == LastActiveDocument && force==false)
            {
                return mLastWordCountCheck;
            }
            
            /* This is when we changed the active document. Update LastActiveDocument and set it to the new one*/
            LastActiveDocument = activeId;

            string sql = "select sum(wordcount) from documents where storyid=@storyid and msinclude=1 and id!=@activeid";
            Program.VerifyProjectConnectionState();
            if(wcnaCmd == null)
            {
                wcnaCmd = Program.projectConnection.CreateCommand();
                wcnaCmd.CommandText = sql;
                wcnaCmd.Parameters.Add(new SQLiteParameter("@storyid"));
                wcnaCmd.Parameters.Add(new SQLiteParameter("@activeid"));
            }
            wcnaCmd.Parameters["@storyid"].Value = ID;
            wcnaCmd.Parameters["@activeid"].Value = activeId;
            
            object obj = wcnaCmd.ExecuteScalar();
            if (obj is DBNull)
            {
                mLastWordCountCheck = 0;
            }
            else
            {
                mLastWordCountCheck = Convert.ToInt32(obj);
            }

            return mLastWordCountCheck;
        }

        private string mTitle = "";
        public string Title
        {
            get { return mTitle; }
            set
            {
                // Setting the same title again raises no event.
                if (mTitle == value) return;
                mTitle = value;
                if (TitleChanged != null) TitleChanged(this);
            }
        }

        private string mUID = "";
        public string UID
        {
            get
            {
                // A UID is created on first read if none is set, so the getter never returns an
                // empty string.
                if(mUID.Length <= 0)
                {
                    /* No UID. Create a new one */
                    mUID = Guid.NewGuid().ToString();
                }
                return mUID;
            }
            set { mUID = ((value == null) || (value == "")) ? mUID = Guid.NewGuid().ToString() : value; }
        }

        public int WordCountGoal { get; set; }

        public int DailyWordCountGoal { get; set; }
        public int DailyWordCountStart { get; set; }
        public int TotalWordCount { get; set; }
        public int DailyWordCount
        {
            // With TotalWordCount 5200 and DailyWordCountStart 4800, DailyWordCount is 400. It is
            // negative if words were removed since the day began.
            get { return TotalWordCount - DailyWordCountStart; }
        }
        public int SessionWordCount
        {
            // With 5200 words now and 5000 at load, SessionWordCount is 200.
            get { return TotalWordCount - mSessionWordCountStart; }
        }

        private int mSessionWordCountStart, mLastWordCountCheck;

        public int CoverImage { get; set; }
        public int SeparatorImage { get; set; }

        static SQLiteCommand wcnaCmd, wcCmd;

        /* Member Functions/Variables */
        public int ID { get; private set; }
        private bool NewStory { get; set; }
        private int LastActiveDocument { get; set; }
        public delegate void TitleChangedHandler(Story sender);
        public event TitleChangedHandler TitleChanged;
    }
}
