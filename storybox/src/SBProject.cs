/*
 * Creates, opens, upgrades and closes a project kept in one SQLite file reached through
 * Program.projectConnection. It also loads and saves the project's key/value properties and keeps
 * snapshot copies of the documents and stories tables. Documents are loaded into a sorted cache
 * keyed by id, so every caller that asks for the same id gets the same SBDocument, and the class
 * raises events when documents are created, opened or closed. Prepared commands are built on first
 * use, cached in fields, and dropped by ResetCommands when Program raises DatabaseReset. Load must
 * run before most other calls: it sets the open flag, steps an older file up to the newest schema,
 * builds the trash list and takes the word-count baselines. Close saves tasks, outline, counts,
 * time and properties and clears the open flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Data.SQLite;
using System.IO;

namespace storybox
{
    public class SBProject
    {
        /// <summary>
        /// One row of the versions table. Its ID is also the suffix of the documentsN and storiesN
        /// tables that hold that snapshot, so DeleteVersion, RestoreVersion and the schema upgrade
        /// steps build those table names from it.
        /// </summary>
        public class DocumentVersion
        {
            private int m_id;
            private DateTime m_date;
            private bool m_retain;
            private String m_name;
            private String m_comment;

            public int ID
            {
                get { return m_id; }
            }

            public DateTime Date
            {
                get { return m_date; }
            }

            public bool Retain
            {
                get { return m_retain; }
                set { m_retain = value; }
            }

            public String Name
            {
                get { return m_name; }
            }

            public String Comment
            {
                get { return m_comment; }
            }

            /// <summary>
            /// Columns are looked up by name, so the reader must come from a query that returns
            /// versionid, date, retain, name and comments, as GetVersions' select * does. The table
            /// defaults for name and comments keep those strings from being NULL.
            /// </summary>
            public void InitFromReader(SQLiteDataReader dr)
            {
                m_id = dr.GetInt32(dr.GetOrdinal("versionid"));
                m_date = dr.GetDateTime(dr.GetOrdinal("date"));
                m_retain = dr.GetBoolean(dr.GetOrdinal("retain"));
                m_name = dr.GetString(dr.GetOrdinal("name"));
                m_comment = dr.GetString(dr.GetOrdinal("comments"));
            }
        }

        /// <summary>
        /// The values match the document ids of the six root folders. Create inserts those folders
        /// first into an empty documents table, so autoincrement gives them ids 1 to 6 in this
        /// order. MAX_FOLDERS (7) is only an upper bound for loops and range checks, not a folder.
        /// </summary>
        public enum Folders
        {
            Story = 1,
            Characters,
            Locations,
            Items,
            Notes,
            Trash,
            MAX_FOLDERS
        }

        /// <summary>
        /// Root nodes of the document tree, named by the id of their root folder.
        /// </summary>
        public enum SearchNodes { DeletedDocuments = (int)Folders.Trash }

        /// <summary>
        /// One row of the open_documents table: a document id and whether it was the active one.
        /// </summary>
        public class SavedDocument
        {
            public int id;
            public bool active;
        }

         
        //Version Strings
        private String version6 = "0.0.6";
        /// <summary>
        /// Each string is a project-file schema version that UpgradeFrom compares by exact text.
        /// The newest one is returned by LatestProjectCodeVersion and written into newly created
        /// files.
        /// </summary>
        private String version24 = "0.0.24";
        private String version26 = "0.0.26";
        private String version31 = "0.0.31";
        private String version32 = "0.0.32";
        private String version38 = "0.0.38";
        private String version48 = "0.0.48";
        private String version49 = "0.0.49";
        private String version60 = "0.2.60";
        private String version84 = "1.0.84";
        private String version86 = "1.1.86";
        private String version87 = "1.1.87";
        private String version91 = "1.1.91";
        private String version99 = "1.2.99";
        private String version113 = "1.4.113";
        private String version116 = "1.4.116";
        private String version120 = "1.5.120";

        /// <summary>
        /// Moment the timer was last paused. The IsTimerPaused setter reads it when the timer
        /// resumes, to add the length of the pause to m_timePaused.
        /// </summary>
        DateTime m_pauseStart = DateTime.MinValue;
        /// <summary>
        /// When true, WordCountGoal and DailyWordCountGoal return the sums over Stories, and their
        /// setters are ignored.
        /// </summary>
        bool mCalculateGoals = true;

        /// <summary>
        /// One list reused by every call to GetSavedOpenDocuments. It is cleared on each call, so a
        /// list returned earlier changes under its holder.
        /// </summary>
        List<SavedDocument> savedOpenDocuments = new List<SavedDocument>();

        List<Status> m_statusList = new List<Status>();

        /// <summary>
        /// Day on which m_dailyWordCountStart was taken. Load compares it with today to decide
        /// whether the daily baseline must be taken again, and SaveWordCount uses it as the key of
        /// the daily_word_count row.
        /// </summary>
        DateTime m_dailyWordCountStartDate = DateTime.Now.Date;
        /// <summary>
        /// Inline CSS attribute shared by every cell of the generated statistics and word-usage
        /// HTML.
        /// </summary>
        String tdstyle = "style=\"padding: 2px; border: solid 1px #a0a5a7; vertical-align: top; text-align: left;\"";

        public delegate void DocumentCreatedHandler(SBProject sender, SBDocument document);
        public event DocumentCreatedHandler DocumentCreated;

        public delegate void DocumentOpenedHandler(SBProject sender, SBDocument document);
        public event DocumentOpenedHandler DocumentOpened;

        public delegate void DocumentClosedHandler(SBProject sender, int id);
        public event DocumentClosedHandler DocumentClosed;

        public delegate void SmartQuotesChangedHandler(bool newValue);
        public event SmartQuotesChangedHandler SmartQuotesChanged;

        /// <summary>
        /// The fields from here down to m_currentCulture hold values from project_properties. Their
        /// initial values are the defaults that Load passes to LoadValue when a property has no
        /// row.
        /// </summary>
        bool m_mutiDoc = true;
        String m_title = "My New Novel";
        String m_author = "Author";
        String m_projectVersion = "";
        TimeSpan m_timeSpent = TimeSpan.Zero;
        TimeSpan m_timePaused = TimeSpan.Zero;
        /// <summary>
        /// Start of the current session. TimeSpentSession, TimeSpentTotal and UpdateTimeSpent
        /// measure from here, and ResetSessionTime moves it to now.
        /// </summary>
        DateTime m_openTime = DateTime.Now;
        TaskList m_taskList = new TaskList();
        OutlineBuilder m_outlineBuilder = new OutlineBuilder();
        bool m_rememberLastView = true;
        String m_currentCulture = System.Globalization.CultureInfo.CurrentCulture.Name;
        /// <summary>
        /// Ids of every document under the Trash folder at any depth, rebuilt by UpdateTrashList.
        /// IsInTrash and the word-count sum read this list rather than querying the database.
        /// </summary>
        List<int> m_trashList = new List<int>();

        /// <summary>
        /// Cache of loaded documents keyed by id. OpenDocument and NewDocument fill it,
        /// CloseDocument and CloseAllDocuments empty it, and GetDocument only reads it.
        /// </summary>
        SortedList<int, SBDocument> m_openDocuments;

        /// <summary>
        /// Set by Load once the user accepts or no conflict is found. Close does nothing unless it
        /// is set.
        /// </summary>
        bool mOpen;
        bool m_timerPaused;
        /// <summary>
        /// Word-count baselines and the running total: SessionWordCount and DailyWordCount are
        /// m_totalWordCount minus these starts, and m_totalWordCount is only set from outside
        /// through TotalWordCount.
        /// </summary>
        int m_sessionWordCountStart;
        int m_dailyWordCountStart;
        int m_totalWordCount;
        int m_wordCountGoal;
        int m_dailyWordCountGoal;
        int m_projectSettingsPage;
        List<String> mGlobalTags;
        bool mDisplaySessionWordCountText;
        bool mSmartQuotes;

        /// <summary>
        /// Prepared commands created on first use against the current connection. ResetCommands
        /// sets them all back to null so they are rebuilt after the connection changes.
        /// </summary>
        SQLiteCommand m_getDocTypeCmd;
        SQLiteCommand wcnaCmd;
        SQLiteCommand findChildrenCommand;
        SQLiteCommand delStoryCmd;
        SQLiteCommand delCmd;
        SQLiteCommand cmdOpenDoc;
        SQLiteCommand commitCmd;
        SQLiteCommand loadCmd;
        SQLiteCommand createProjectPropertyCmd;
        SQLiteCommand addDocTypeCmd;
        SQLiteCommand addStatusTypeCmd;

        /// <summary>
        /// In-memory story records, one per Story document. NewDocument and the upgrade to the
        /// story table add to it, DeleteDocument removes from it, and Load fills it through
        /// LoadFromDB.
        /// </summary>
        public StoryList Stories { get; private set; }

        public String LatestProjectCodeVersion
        {
            get
            {
                return version120;
            }
        }

        /// <summary>
        /// Subscribes to Program.DatabaseReset so the cached commands are discarded when the
        /// connection is replaced. Close removes this subscription.
        /// </summary>
        public SBProject()
        {
            m_openDocuments = new SortedList<int, SBDocument>();
            Program.DatabaseReset += new Program.DatabaseResetHandler(ResetCommands);

            Stories = new StoryList();
        }

        /// <summary>
        /// Nulling each command makes the next use rebuild it against the current
        /// Program.projectConnection. Story keeps its own cached commands, so those are reset too.
        /// </summary>
        public void ResetCommands()
        {
            m_getDocTypeCmd = null;
            wcnaCmd = null;
            findChildrenCommand = null;
            delCmd = null;
            delStoryCmd = null;
            cmdOpenDoc = null;
            commitCmd = null;
            loadCmd = null;
            createProjectPropertyCmd = null;
            addDocTypeCmd = null;
            addStatusTypeCmd = null;

            Story.ResetCommands();
        }

        /// <summary>
        /// Builds a new project file: it creates the file and opens a connection to it, creates
        /// each table, and seeds document types, statuses and default properties. It then adds the
        /// six root folders and, unless importing, a sample chapter and scene. It returns false
        /// only when the documents table cannot be created; failures in the later statements throw.
        /// </summary>
        public bool Create(String fileName, bool importing)
        {
            Program.VerifyProjectConnectionState();
            SQLiteConnection.CreateFile(fileName);

            Program.projectConnection = new SQLiteConnection("Data Source=" + fileName);
            Program.projectConnection.Open();
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();

            // An empty suffix makes the live documents table. Snapshots use the same method with a
            // version id as suffix, so both have the same column order.
            if (!CreateDocumentTable(""))
                return false;

            cmd.CommandText = "CREATE TABLE task_list (id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,task TEXT DEFAULT '',completed INTEGER DEFAULT '',date_completed DATETIME,document_id INTEGER DEFAULT 0)";
            cmd.ExecuteNonQuery();

            cmd.CommandText =
                "CREATE TABLE document_types(id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,name TEXT NOT NULL UNIQUE,color INTEGER)";
            cmd.ExecuteNonQuery();

            // Insertion order fixes the autoincrement ids of document_types: Document gets 1 (the
            // default of documents.type), Chapter 2, Scene 3, Character 4, Location 5, Item 6, and
            // the Story entry 7. Story is the value the story-id queries test with type=7.
            AddDocumentType("Document", Color.Black.ToArgb());
            AddDocumentType("Chapter", Color.Blue.ToArgb());
            AddDocumentType("Scene", Color.LightGray.ToArgb());
            AddDocumentType("Character", Color.Azure.ToArgb());
            AddDocumentType("Location", Color.CadetBlue.ToArgb());
            AddDocumentType("Item", Color.Cyan.ToArgb());
            AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.Story), Color.White.ToArgb());
            AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.CharacterRoot), Color.White.ToArgb());
            AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.LocationRoot), Color.White.ToArgb());
            AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.ItemRoot), Color.White.ToArgb());
            AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.NotesRoot), Color.White.ToArgb());
            AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.Trash), Color.White.ToArgb());
            AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.Act), Color.White.ToArgb());
            AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.Picture), Color.White.ToArgb());

            cmd.CommandText =
                "CREATE TABLE status_types(id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,name TEXT NOT NULL UNIQUE,color INTEGER)";
            cmd.ExecuteNonQuery();

            // Not Set is inserted with explicit id 0, the default of documents.status. The later
            // autoincrement inserts then give First Draft through Done the ids 1 to 4.
            AddNotSetStatusType("Not Set", Color.White.ToArgb());
            AddStatusType("First Draft", Color.Red.ToArgb());
            AddStatusType("Second Draft", Color.RosyBrown.ToArgb());
            AddStatusType("Final Draft", Color.SkyBlue.ToArgb());
            AddStatusType("Done", Color.Blue.ToArgb());

            // The results of CreateStoryTable and CreateVersionTable are not checked here.
            CreateStoryTable("");
            CreateVersionTable();

            cmd.CommandText = "CREATE TABLE project_properties(id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,name TEXT NOT NULL UNIQUE,value TEXT)";
            cmd.ExecuteNonQuery();

            cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "CREATE TABLE open_documents (id INTEGER NOT NULL,active INTEGER NOT NULL DEFAULT 0)";
            cmd.ExecuteNonQuery();

            cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "CREATE TABLE daily_word_count (day DATE_TIME UNIQUE,wordcount INTEGER)";
            cmd.ExecuteNonQuery();

            cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "CREATE TABLE binaries (id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,data BLOB,type TEXT)";
            cmd.ExecuteNonQuery();

            // The property inserts run in one transaction, so they commit together.
            SQLiteTransaction txn = Program.projectConnection.BeginTransaction();
            
            CreateProjectProperty("multidocument", true.ToString());
            CreateProjectProperty("title", "My New Novel");
            CreateProjectProperty("author", "Your Name");
            CreateProjectProperty("wordcountgoal", "0");
            CreateProjectProperty("dailywordcountgoal", "0");
            CreateProjectProperty("projectversion", LatestProjectCodeVersion);
            CreateProjectProperty("timespent", "0");
            CreateProjectProperty("max_versions_to_keep", "0");
            CreateProjectProperty("remember_last_view", true.ToString());
            // The date is written as MM/dd/yyyy, the same form Commit writes. LoadDateValue parses
            // it back with the en-US culture.
            CreateProjectProperty("dailywordcountdate", DateTime.Now.ToString("MM/dd/yyyy"));
            CreateProjectProperty("dailywordcountstart", "0");
            CreateProjectProperty("projectculture", System.Globalization.CultureInfo.CurrentCulture.Name);
            CreateProjectProperty("smartquotes", true.ToString());
            
            txn.Commit();

            // The root folders have parent 0 and precedences 0 to 5. Created first in an empty
            // table, they get ids 1 to 6, matching Folders. The Story root's StoryID is then taken
            // from the returned document.
            SBDocument story = NewDocument(0, 0, "Story", SBDocument.DocumentTypes.Story, 0);
            NewDocument(0, 1, "Characters", SBDocument.DocumentTypes.CharacterRoot, 0);
            NewDocument(0, 2, "Locations", SBDocument.DocumentTypes.LocationRoot, 0);
            NewDocument(0, 3, "Items", SBDocument.DocumentTypes.ItemRoot, 0);
            NewDocument(0, 4, "Box Of Notes", SBDocument.DocumentTypes.NotesRoot, 0);
            NewDocument(0, 5, "Trash", SBDocument.DocumentTypes.Trash, 0);

            if (!importing)
            {
                // The sample chapter goes under the Story root and the scene under the chapter,
                // and both carry the story's StoryID so story-scoped goals and counts include
                // them.
                SBDocument chapter = NewDocument(story.ID, 0, "Chapter", SBDocument.DocumentTypes.Chapter, story.StoryID);
                NewDocument(chapter.ID, 0, "Scene", SBDocument.DocumentTypes.Scene, story.StoryID);
            }

            return true;
        }

        /// <summary>
        /// Creates documents plus the given suffix: "" gives the live table and a version id gives
        /// that snapshot's table. It returns false on any error, including when the table already
        /// exists. SaveVersion and RestoreVersion copy rows with select *, which relies on every
        /// documents table having this same column list.
        /// </summary>
        private bool CreateDocumentTable(String id)
        {
            try
            {
                SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "CREATE TABLE documents" + id + "(id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,parent INTEGER DEFAULT 0,precedence INTEGER DEFAULT 0,title TEXT DEFAULT '',body TEXT DEFAULT '',synopsis TEXT DEFAULT '',notes TEXT DEFAULT '',tags TEXT DEFAULT '',date_added DATETIME,date_modified DATETIME,page_break INTEGER DEFAULT 0,type INTEGER DEFAULT 1,status INTEGER DEFAULT 0,preserve_formatting INTEGER DEFAULT 0,wordcount INTEGER DEFAULT 0,msinclude INTEGER DEFAULT 0,lastview INTEGER DEFAULT -1,scrollpos INTEGER DEFAULT 0,binid INTEGER DEFAULT 0,storyid INTEGER DEFAULT 0)";
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates the table that lists saved snapshots. It returns false if the statement fails,
        /// for example when the table already exists.
        /// </summary>
        private bool CreateVersionTable()
        {
            try
            {
                SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "CREATE TABLE versions (versionid INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,date DATETIME,name TEXT DEFAULT 'unnamed',comments TEXT DEFAULT '',retain INTEGER DEFAULT 0)";
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        bool CreateConnectionsTable()
        {
            try
            {
                SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "CREATE TABLE connections (connectionId INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,sourceId INTEGER NOT NULL, targetId INTEGER NOT NULL, type INTEGER NOT NULL,description TEXT DEFAULT '',)";
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Drops stories plus the suffix. Any error, such as a missing table, is ignored.
        /// </summary>
        void DropStoryTable(String id)
        {
            try
            {
                SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "DROP TABLE stories" + id;
                cmd.ExecuteNonQuery();
            }
            catch
            { 
            }
        }

        /// <summary>
        /// The id column has no autoincrement: each row's id is set to the id of its Story
        /// document, so a story record and its root document share one number. It returns false
        /// when the statement fails, which UpgradeFrom treats as the table already existing.
        /// </summary>
        private bool CreateStoryTable(String id)
        {
            try
            {
                SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "CREATE TABLE stories" + id + " (id INTEGER NOT NULL PRIMARY KEY,title TEXT NOT NULL,uid TEXT DEFAULT '',daily_wc_goal INTEGER DEFAULT 0,daily_wc_start INTEGER DEFAULT 0,wc_goal INTEGER DEFAULT 0,coverimg INTEGER DEFAULT 0,separatorimg INTEGER DEFAULT 0)";
                cmd.ExecuteNonQuery();
            }
            catch
            { 
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walks the subtree through loaded SBDocument objects and copies the parent's StoryID to
        /// each descendant, saving each one. A nested Story document is skipped together with its
        /// whole subtree, so it keeps its own id. Each child is opened through OpenDocument, so the
        /// whole subtree ends up in the cache and DocumentOpened fires for each one not already
        /// loaded.
        /// </summary>
        public void UpdateStoryIDForChildrenOf(SBDocument parent)
        {
            List<int> children = GetChildrenOf(parent.ID);

            foreach (int id in children)
            {
                SBDocument doc = OpenDocument(id);

                if (doc.RealDocType != SBDocument.DocumentTypes.Story)
                {
                    doc.StoryID = parent.StoryID;
                    doc.SaveSettings();
                    UpdateStoryIDForChildrenOf(doc);
                }
            }
        }

        /// <summary>
        /// Direct children of rootDocument are set to storyId, and the method then recurses into
        /// each child. As in UpdateStoryIDForChildrenOf, nested Story documents (type 7) and their
        /// subtrees keep their own id. With an empty versionId it works on the live table,
        /// otherwise on that snapshot.
        /// </summary>
        private void UpdateStoryIDsInDocumentTable(int storyId, int rootDocument, String versionId = "")
        {
            String cmdStr = "update documents" + versionId + " set storyid=@storyid where parent=@parent and type<>7";
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = cmdStr;
            cmd.Parameters.Add(new SQLiteParameter("@storyid", storyId));
            cmd.Parameters.Add(new SQLiteParameter("@parent", rootDocument));

            // Errors are reported through Program.HandleException and the method goes on to the
            // recursive step instead of stopping.
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Program.HandleException(ex, cmd.CommandText);
            }

            // The same direct children are selected again, and the method recurses into each one
            // so that grandchildren and deeper descendants get storyId as well.
            cmdStr = "select id from documents" + versionId + " where parent=@parent and type<>7";
            SQLiteCommand cmd2 = Program.projectConnection.CreateCommand();
            cmd2.CommandText = cmdStr;
            cmd2.Parameters.Add(new SQLiteParameter("@parent", rootDocument));
            SQLiteDataReader dr = null;

            try
            {
                dr = cmd2.ExecuteReader();

                while (dr.Read())
                {
                    int docId = dr.GetInt32(0);
                    UpdateStoryIDsInDocumentTable(storyId, docId, versionId);
                }
            }
            catch (Exception ex)
            {
                Program.HandleException(ex, cmd2.CommandText);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
        }

        /// <summary>
        /// Gives every Story document its own id as story id. For example, the Story document with
        /// id 1 gets storyid 1.
        /// </summary>
        private void UpdateStoryIDsForStoryRecords(String versionId)
        {
            String cmdStr = "update documents" + versionId + " set storyid=id where type=7";
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = cmdStr;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Builds a stories row for every document whose type is named Story, then stamps story ids
        /// onto the documents under each one. With an empty versionId the rows go to the live table
        /// and into Stories. With a snapshot suffix a separate StoryList is used, so Stories is not
        /// changed. Example: Story 1 has Chapter 2, which has Scene 3; Story 1 gets storyid 1, and
        /// then Chapter 2 and Scene 3 both get storyid 1.
        /// </summary>
        private void MoveStoriesToStoryTable(String versionId)
        {
            StoryList storyList = Stories;

            if (versionId.Length > 0)
            {
                storyList = new StoryList();
            }

            String cmdStr = "SELECT * FROM documents" + versionId + " inner join document_types on documents" + versionId + ".type = document_types.id where document_types.name = 'Story'";
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = cmdStr;
            SQLiteDataReader dr = null;

            try
            {
                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    int id = dr.GetInt32(dr.GetOrdinal("id"));
                    Story story = new Story(id);
                    story.Title = dr.GetString(dr.GetOrdinal("title"));
                    // Story.Commit is given the suffix, so the record lands in the stories table
                    // that belongs to the same documents table.
                    story.Commit(versionId);
                    storyList.Add(story);
                }
            }
            catch (Exception ex)
            {
                Program.HandleException(ex, cmd.CommandText);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            // The reader is closed before this point. Stamping the story records and their
            // subtrees then runs in one transaction, so the updates commit together.
            SQLiteTransaction txn = Program.projectConnection.BeginTransaction();
            UpdateStoryIDsForStoryRecords(versionId);

            foreach (Story story in storyList)
            {
                UpdateStoryIDsInDocumentTable(story.ID, story.ID, versionId);
            }

            txn.Commit();
        }

        /// <summary>
        /// Retypes the six root folders in the live table (id 0) or in the snapshot table
        /// documentsN. Each folder id i gets type i + 6: folder 1 (Story) gets 7 and folder 6
        /// (Trash) gets 12, the ids Create gives the root document types. It returns false on the
        /// first failing statement.
        /// </summary>
        private bool UpdateDocumentTypes(int id)
        {
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();

            try
            {
                String tablename = "documents";

                if (id != 0)
                {
                    tablename += id.ToString();
                }

                cmd.CommandText = "update " + tablename + " set type = @type where id = @id";
                cmd.Parameters.Add(new SQLiteParameter("@type"));
                cmd.Parameters.Add(new SQLiteParameter("@id"));

                for (int i = (int)Folders.Story; i < (int)Folders.MAX_FOLDERS; i++)
                {
                    cmd.Parameters["@type"].Value = i + 6;
                    cmd.Parameters["@id"].Value = i;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the schema steps as a chain of checks on m_projectVersion. Each step ends by
        /// setting Version, which changes m_projectVersion, so the next check matches and a file at
        /// any known version passes through every later step in order. Commit after each step
        /// stores projectversion, so a run that is stopped starts again from the last completed
        /// step. An unknown version string matches no step, Version stays unchanged, and the method
        /// returns false.
        /// </summary>
        public bool UpgradeFrom(String projectVersion)
        {
            bool ret = true;
            m_projectVersion = projectVersion;
            FileUpdgradeProgress fileUpdgradeProgress = new FileUpdgradeProgress();
            fileUpdgradeProgress.Show(Program.appForm);

            int maxProgress = 0;
            int curProgress = 0;

            //upgrade from version 6
            if (m_projectVersion == version6)
            {
                fileUpdgradeProgress.Version = version24;
                CreateProjectProperty("timespent", "0");
                // Setting Version changes m_projectVersion, which is exactly what the next check
                // compares.
                Version = version24;
                Commit();
            }

            //upgrade from version 24
            if (m_projectVersion == version24)
            {
                fileUpdgradeProgress.Version = version26;
                SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "CREATE TABLE task_list (id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,task TEXT DEFAULT '',completed INTEGER DEFAULT '',date_completed DATETIME,document_id INTEGER DEFAULT 0)";
                cmd.ExecuteNonQuery();

                Version = version26;
                Commit();
            }

            //upgrade from version 26 or 31
            if (m_projectVersion == version26 || m_projectVersion == version31)
            {
                // Files at 0.0.26 and 0.0.31 take the same step, because 0.0.31 has no step of its
                // own.
                fileUpdgradeProgress.Version = version32;
                CreateProjectProperty("max_versions_to_keep", "0");
                CreateVersionTable();
                Version = version32;
                Commit();
            }

            //upgrade from version 32
            if (m_projectVersion == version32)
            {
                fileUpdgradeProgress.Version = version38;
                // The column is added to the live table and to every snapshot table. Copies
                // between them use select *, so their columns must stay the same.
                AddColumnToTable("documents", "lastview INTEGER DEFAULT -1");

                DocumentVersion[] versions = GetVersions();
                foreach (DocumentVersion ver in versions)
                {
                    AddColumnToTable("documents" + ver.ID.ToString(), "lastview INTEGER DEFAULT -1");
                }

                CreateProjectProperty("remember_last_view", true.ToString());
                Version = version38;
                Commit();
            }

            //upgrade from version 38
            if (m_projectVersion == version38)
            {
                fileUpdgradeProgress.Version = version48;

                CreateProjectProperty("dailywordcountdate", DateTime.Now.ToString("MM/dd/yyyy"));
                // The file has no daily baseline yet, so the current project total becomes the
                // stored start.
                m_dailyWordCountStart = GetWordCountForNonActiveDocuments(0);
                CreateProjectProperty("dailywordcountstart", m_dailyWordCountStart.ToString());
                Version = version48;
                Commit();
            }

            //upgrade from version 48
            if (m_projectVersion == version48)
            {
                fileUpdgradeProgress.Version = version49;

                SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "CREATE TABLE open_documents (id INTEGER NOT NULL,active INTEGER NOT NULL DEFAULT 0)";
                cmd.ExecuteNonQuery();

                Version = version49;
                Commit();
            }

            //upgrade from version 49
            if (m_projectVersion == version49)
            {
                fileUpdgradeProgress.Version = version60;

                // The root folder types are added before UpdateDocumentTypes(0), so the type ids
                // it writes exist in document_types.
                AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.Story), Color.White.ToArgb());
                AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.CharacterRoot), Color.White.ToArgb());
                AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.LocationRoot), Color.White.ToArgb());
                AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.ItemRoot), Color.White.ToArgb());
                AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.NotesRoot), Color.White.ToArgb());
                AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.Trash), Color.White.ToArgb());
                UpdateDocumentTypes(0);

                // The versions table is read directly here instead of through GetVersions, and
                // each snapshot table is retyped in turn.
                SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "select versionid from versions";
                SQLiteDataReader reader = null;

                try
                {
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        int id = reader.GetInt32(reader.GetOrdinal("versionid"));
                        UpdateDocumentTypes(id);
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }

                Version = version60;
                Commit();
            }

            //upgrade from version 60
            if (m_projectVersion == version60)
            {
                fileUpdgradeProgress.Version = version84;

                AddColumnToTable("documents", "scrollpos INTEGER DEFAULT 0");

                DocumentVersion[] versions = GetVersions();
                foreach (DocumentVersion ver in versions)
                {
                    AddColumnToTable("documents" + ver.ID.ToString(), "scrollpos INTEGER DEFAULT 0");
                }

                Version = version84;
                Commit();
            }

            //upgrade from version 84
            if (m_projectVersion == version84)
            {
                fileUpdgradeProgress.Version = version86;

                SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "CREATE TABLE daily_word_count (day DATE_TIME UNIQUE,wordcount INTEGER)";
                cmd.ExecuteNonQuery();

                Version = version86;
                Commit();
            }

            //upgrade from version 86
            if (m_projectVersion == version86)
            {
                fileUpdgradeProgress.Version = version87;

                FixDailyWordCountDates();
                AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.Act), System.Drawing.Color.White.ToArgb());

                Version = version87;
                Commit();
            }

            //upgrade from version 87
            if (m_projectVersion == version87)
            {
                fileUpdgradeProgress.Version = version91;

                CreateProjectProperty("projectculture", System.Globalization.CultureInfo.CurrentCulture.Name);
                Version = version91;
                Commit();
            }

            //upgrade from version 91
            if (m_projectVersion == version91)
            {
                fileUpdgradeProgress.Version = version99;

                AddDocumentType(SBDocument.GetDocumentTypeName(SBDocument.DocumentTypes.Picture), System.Drawing.Color.White.ToArgb());
                AddColumnToTable("documents", "binid INTEGER DEFAULT 0");
                DocumentVersion[] versions = GetVersions();

                foreach (DocumentVersion ver in versions)
                {
                    AddColumnToTable("documents" + ver.ID.ToString(), "binid INTEGER DEFAULT 0");
                }

                SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "CREATE TABLE binaries (id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,data BLOB,type TEXT)";
                cmd.ExecuteNonQuery();

                Version = version99;
                Commit();
            }

            //upgrade from version 99
            if (m_projectVersion == version99)
            {
                fileUpdgradeProgress.Version = version113;

                DocumentVersion[] versions = GetVersions();
                // Progress counts one unit for the live table plus one for each snapshot.
                maxProgress = versions.Length + 1;
                curProgress = 0;
                fileUpdgradeProgress.UpdateProgress(curProgress, maxProgress);

                AddColumnToTable("documents", "storyid INTEGER DEFAULT 0");

                // CreateStoryTable fails when a stories table already exists. Dropping and
                // creating it again leaves it empty before MoveStoriesToStoryTable fills it, so no
                // rows are doubled.
                if (!CreateStoryTable(""))
                {
                    DropStoryTable("");
                    CreateStoryTable("");
                }

                MoveStoriesToStoryTable("");
                fileUpdgradeProgress.UpdateProgress(++curProgress, maxProgress);

                foreach (DocumentVersion ver in versions)
                {
                    AddColumnToTable("documents" + ver.ID.ToString(), "storyid INTEGER DEFAULT 0");

                    if (!CreateStoryTable(ver.ID.ToString()))
                    {
                        DropStoryTable(ver.ID.ToString());
                        CreateStoryTable(ver.ID.ToString());
                    }

                    MoveStoriesToStoryTable(ver.ID.ToString());
                    fileUpdgradeProgress.UpdateProgress(++curProgress, maxProgress);
                }

                // The saved dock layout is cleared, so the window layout starts from its defaults
                // on the next open.
                ClearDockLayout();

                Version = version113;
                Commit();
            }

            //upgrade from version 113
            if (m_projectVersion == version113)
            {
                fileUpdgradeProgress.Version = version116;

                DocumentVersion[] versions = GetVersions();
                maxProgress = versions.Length + 1;
                curProgress = 0;

                // Only the live stories table gets the new columns before the copy below, which
                // writes into them.
                AddColumnToTable("stories", "coverimg INTEGER DEFAULT 0");
                AddColumnToTable("stories", "separatorimg INTEGER DEFAULT 0");
                fileUpdgradeProgress.UpdateProgress(++curProgress, maxProgress);

                // The project-wide cover and separator image ids are copied onto story 1, the
                // Story root from Create. Reading CoverImageId or SceneSeparatorImageId creates
                // the property with 0 when it is missing.
                SetCoverImage(1, CoverImageId);
                SetSeparatorImage(1, SceneSeparatorImageId);


                foreach (DocumentVersion ver in versions)
                {
                    AddColumnToTable("stories" + ver.ID.ToString(), "coverimg INTEGER DEFAULT 0");
                    AddColumnToTable("stories" + ver.ID.ToString(), "separatorimg INTEGER DEFAULT 0");
                    fileUpdgradeProgress.UpdateProgress(++curProgress, maxProgress);
                }

                Version = version116;
                Commit();
            }

            //upgrade from version 116
            if (m_projectVersion == version116)
            {
                fileUpdgradeProgress.Version = version120;

                ClearDockLayout();

                Version = version120;
                Commit();
            }

            // Any result other than the newest version means the chain could not finish, and Load
            // treats that as a file from a later release.
            if (Version != LatestProjectCodeVersion)
            {
                ret = false;
            }

            fileUpdgradeProgress.Close();
            return ret;
        }

        /// <summary>
        /// Only when the current culture's short date pattern differs from en-US, it rewrites every
        /// daily_word_count row. Each stored day is parsed as an en-US date and written back in the
        /// current culture's short form, the same form SaveWordCount writes. If reading or parsing
        /// throws, it returns before anything is deleted. A string that cannot be parsed becomes
        /// DateTime.MinValue. Inserts that fail, such as a second row for the same day, are
        /// skipped.
        /// </summary>
        private void FixDailyWordCountDates()
        {
            //fix existing word count start dates to be right for non-US cultures
            if (System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern !=
                new System.Globalization.CultureInfo("en-US").DateTimeFormat.ShortDatePattern)
            {
                SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "select * from daily_word_count";
                SQLiteDataReader reader = null;

                List<String> dayStrings = new System.Collections.Generic.List<string>();
                List<int> counts = new System.Collections.Generic.List<int>();
                List<DateTime> days = new System.Collections.Generic.List<DateTime>();

                try
                {
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        dayStrings.Add(reader.GetString(reader.GetOrdinal("day")));
                        counts.Add(reader.GetInt32(reader.GetOrdinal("wordcount")));
                    }

                    foreach (String dayString in dayStrings)
                    {
                        DateTime day = ConvertDateFromString(dayString, "en-US");
                        days.Add(day);
                    }
                }
                catch
                {
                    return;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }

                // All rows are deleted only after every row has been read and parsed into days and
                // counts. The counts list keeps the same order as days, so index i pairs them
                // again.
                cmd.CommandText = "delete from daily_word_count";
                cmd.ExecuteNonQuery();
                SQLiteCommand cmd2 = Program.projectConnection.CreateCommand();
                cmd2.CommandText = "insert into daily_word_count (day, wordcount) values (@day, @count)";

                for (int i = 0; i < days.Count; i++)
                {
                    cmd2.Parameters.Add(new SQLiteParameter("@day", days[i].ToShortDateString()));
                    cmd2.Parameters.Add(new SQLiteParameter("@count", counts[i]));

                    try
                    {
                        cmd2.ExecuteNonQuery();
                    }
                    catch
                    {

                    }
                }
            }
        }

        //Fairly dangerous function here. Ordinary alter table requests in Sqlite
        //only work for renaming, but since we're doing this to existing databases, we  need to be able
        //to add columns to the table
        private void AddColumnToTable(String tableName, String colDef)
        {
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            // Both arguments are joined straight into the SQL text, so callers pass fixed table
            // names and column definitions. Any error, such as a column that already exists, is
            // ignored, so running a step twice adds nothing.
            cmd.CommandText = "alter table " + tableName + " add " + colDef;

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch
            {

            }
        }

        /// <summary>
        /// On the first read with no row, LoadValue returns a new GUID and stores that same GUID,
        /// so later reads return the stored id. If the connection check fails, every read returns a
        /// fresh GUID that is not stored.
        /// </summary>
        public String EPubID
        {
            get
            {
                return LoadValue("epub_identifier", System.Guid.NewGuid().ToString());
            }
            set
            {
                SetPropertyValue("epub_identifier", value);
            }
        }

        public String Publisher
        {
            get
            {
                return LoadValue("publisher", "");
            }
            set
            {
                SetPropertyValue("publisher", value);
            }
        }

        /// <summary>
        /// An UPDATE that matches no row changes nothing and does not throw. The catch path to
        /// CreateProjectProperty runs only when the statement itself fails, so a property without a
        /// row must first be created, as LoadValue does when it finds none.
        /// </summary>
        public void SetPropertyValue(String name, String value)
        {
            if (commitCmd == null)
            {
                commitCmd = Program.projectConnection.CreateCommand();
                commitCmd.CommandText = "update project_properties set value = $value where name = $name";
                commitCmd.Parameters.Add(new SQLiteParameter("$value"));
                commitCmd.Parameters.Add(new SQLiteParameter("$name"));
            }

            try
            {
                commitCmd.Parameters["$value"].Value = value;
                commitCmd.Parameters["$name"].Value = name;
                commitCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                CreateProjectProperty(name, value);
            }
        }

        /// <summary>
        /// Writes every in-memory setting back to project_properties inside one transaction, so
        /// they commit together. Settings whose rows do not exist yet are not inserted by
        /// SetPropertyValue, so Load reads each of them first, which creates the row.
        /// </summary>
        public void Commit()
        {
            if (commitCmd == null)
            {
                commitCmd = Program.projectConnection.CreateCommand();
                commitCmd.CommandText = "update project_properties set value = $value where name = $name";
                commitCmd.Parameters.Add(new SQLiteParameter("$value"));
                commitCmd.Parameters.Add(new SQLiteParameter("$name"));
            }

            SQLiteTransaction txn = Program.projectConnection.BeginTransaction();

            SetPropertyValue("multidocument", m_mutiDoc.ToString());
            SetPropertyValue("title", m_title);
            SetPropertyValue("author", m_author);
            SetPropertyValue("wordcountgoal", m_wordCountGoal.ToString());
            SetPropertyValue("dailywordcountgoal", m_dailyWordCountGoal.ToString());
            SetPropertyValue("projectversion", m_projectVersion);
            // Time is stored as total seconds. For example, ninety minutes is written as 5400.
            SetPropertyValue("timespent", m_timeSpent.TotalSeconds.ToString());
            SetPropertyValue("remember_last_view", m_rememberLastView.ToString());
            SetPropertyValue("projectsettingspage", m_projectSettingsPage.ToString());
            SetPropertyValue("dailywordcountdate", m_dailyWordCountStartDate.ToString("MM/dd/yyyy"));
            SetPropertyValue("dailywordcountstart", m_dailyWordCountStart.ToString());
            SetPropertyValue("displaysessionwordcounttext", mDisplaySessionWordCountText.ToString());
            SetPropertyValue("laststoryid", LastStoryID.ToString());
            SetPropertyValue("calculategoals", CalculateGoals.ToString());
            SetPropertyValue("smartquotes", SmartQuotes.ToString());
            
            txn.Commit();
        }

        /// <summary>
        /// Any text that Convert.ToInt32 rejects, such as a blank value, leaves the default in
        /// place.
        /// </summary>
        int LoadIntValue(String name, int defaultValue)
        {
            int val = defaultValue;
            
            try
            {
                val = Convert.ToInt32(LoadValue(name, defaultValue.ToString()));
            }
            catch(Exception ex)
            {
            }

            return val;
        }

        /// <summary>
        /// bool.ToString writes True or False, which Convert.ToBoolean reads back. Any other text
        /// leaves the default.
        /// </summary>
        bool LoadBooleanValue(String name, bool defaultValue)
        {
            bool val = defaultValue;

            try
            {
                val = Convert.ToBoolean(LoadValue(name, defaultValue.ToString()));
            }
            catch (Exception ex)
            {
            }

            return val;
        }

        /// <summary>
        /// A missing row is created from defaultValue.ToString() in the current culture, while the
        /// stored text is parsed with en-US, the form Commit writes (MM/dd/yyyy). The second
        /// attempt uses en-US with user overrides. If both fail, the default is returned.
        /// </summary>
        DateTime LoadDateValue(String name, DateTime defaultValue)
        {
            DateTime val = defaultValue;

            String strVal = LoadValue(name, defaultValue.ToString());

            try
            {
                val = Convert.ToDateTime(strVal, new System.Globalization.CultureInfo("en-US"));
            }
            catch
            {
                try
                {
                    val = Convert.ToDateTime(strVal, new System.Globalization.CultureInfo("en-US", true));
                }
                catch
                {

                }
            }
                       
            return val;
        }

        /// <summary>
        /// Returns defaultValue when the connection check fails, when the row is missing, or when
        /// its value is NULL. A missing row is inserted with defaultValue unless create is false.
        /// Because name is UNIQUE at most one row matches. Read errors are swallowed, leave
        /// foundRecord false and so can lead to an insert attempt, which CreateProjectProperty
        /// ignores if the row exists.
        /// </summary>
        public String LoadValue(String name, String defaultValue, bool create = true)
        {
            if (!Program.VerifyProjectConnectionState())
            {
                return defaultValue;
            }

            if (loadCmd == null)
            {
                loadCmd = Program.projectConnection.CreateCommand();
                loadCmd.CommandText = "select value from project_properties where name = $name";
                loadCmd.Parameters.Add(new SQLiteParameter("$name"));
            }

            String val = defaultValue;
            SQLiteDataReader reader = null;
            bool foundRecord = false;

            try
            {
                loadCmd.Parameters["$name"].Value = name;
                reader = loadCmd.ExecuteReader();

                while (reader.Read())
                {
                    foundRecord = true;
                    if (!reader.IsDBNull(0))
                    {
                        val = reader.GetString(0);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            finally
            { 
                if(reader != null)
                {
                    reader.Close();
                }
            }

            if (!foundRecord)
            {
                //there was no record for this property, create it
                if (create)
                {
                    CreateProjectProperty(name, defaultValue);
                }
            }

            return val;
        }



        /// <summary>
        /// Parses with the given culture, with user overrides allowed, and returns
        /// DateTime.MinValue on any failure.
        /// </summary>
        DateTime ConvertDateFromString(String date, String cultureName)
        {
            DateTime ret = DateTime.MinValue;

            try
            {
                ret = Convert.ToDateTime(date, new System.Globalization.CultureInfo(cultureName, true));
            }
            catch
            {
            }
            
            return ret;
        }

        /// <summary>
        /// Tries the current culture, then en-US, then en-GB, and stops at the first that parses. A
        /// string such as two numbers under 13 separated by slashes takes the first culture's
        /// reading of day and month. DateTime.MinValue means all three failed, and
        /// GetStatisticsPage skips such rows.
        /// </summary>
        DateTime ConvertDateFromString(String date)
        {
            DateTime ret = DateTime.MinValue;

            try
            {
                ret = Convert.ToDateTime(date);
            }
            catch
            {
                try
                {
                    ret = Convert.ToDateTime(date, new System.Globalization.CultureInfo("en-US", true));
                }
                catch
                {
                    try
                    {
                        ret = Convert.ToDateTime(date, new System.Globalization.CultureInfo("en-GB", true));
                    }
                    catch
                    {

                    }
                }
            }

            return ret;
        }

        public String LoadDockLayout()
        {
            // A file with no saved layout yields an empty string, and the empty property row is
            // created.
            return LoadValue("project_layout", "");
        }

        public void ClearDockLayout()
        {
            SetPropertyValue("project_layout", "");
        }

        /// <summary>
        /// A null writer stores an empty layout, the same as ClearDockLayout.
        /// </summary>
        public void SaveDockLayout(StringWriter sw)
        {
            if (sw != null)
            {
                SetPropertyValue("project_layout", sw.ToString());
            }
            else
            {
                SetPropertyValue("project_layout", "");
            }
        }

        /// <summary>
        /// Stored by Commit and read by Load with 1 as the default.
        /// </summary>
        public int LastStoryID { get; set; }

        /// <summary>
        /// Opens an already connected project. It checks the open flag and marks the file open,
        /// reads the version and settings, and steps an older file up to the newest schema. It then
        /// rebuilds the trash list, takes the word-count baselines and loads stories, tags,
        /// statuses, tasks and outline. It returns false if the user cancels, the file has no
        /// projectversion, or the upgrade chain cannot reach the newest version.
        /// </summary>
        public bool Load()
        {
            if (loadCmd == null)
            {
                loadCmd = Program.projectConnection.CreateCommand();
                loadCmd.CommandText = "select value from project_properties where name = $name";
                loadCmd.Parameters.Add(new SQLiteParameter("$name"));
            }

            // An open flag of True left by a session that never ran Close looks the same as
            // another instance that has the file open, so the user decides. Cancel returns before
            // the flag is written.
            bool open = LoadBooleanValue("open", mOpen);

            if (open)
            {
                if (Program.appForm.ShowMessageBox("This project appears to be open in another instance of StoryBox. If you are sure that it is not open somewhere else, click OK to continue. Otherwise, click Cancel and then close the project wherever else it may be open.", "Project File Conflict", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return false;
                }
            }

            mOpen = true;
            SetPropertyValue("open", mOpen.ToString());

            // create is false so a file without this property is not given an empty one. An empty
            // result marks the file as not a project and Load stops.
            m_projectVersion = LoadValue("projectversion", "", false);
            if(m_projectVersion == "" )
            {
                return false;
            }

            m_mutiDoc = Convert.ToBoolean(LoadValue("multidocument", m_mutiDoc.ToString()));
            m_title = LoadValue("title", m_title);
            m_author = LoadValue("author", m_author);
            m_wordCountGoal = LoadIntValue("wordcountgoal", m_wordCountGoal);
            m_dailyWordCountGoal = LoadIntValue("dailywordcountgoal", m_dailyWordCountGoal);
            // timespent holds seconds. For example, 5400 becomes one and a half hours.
            m_timeSpent = TimeSpan.FromSeconds(Convert.ToDouble(LoadValue("timespent", m_timeSpent.TotalSeconds.ToString())));
            m_rememberLastView = LoadBooleanValue("remember_last_view", m_rememberLastView);
            m_currentCulture = LoadValue("projectculture", System.Globalization.CultureInfo.CurrentCulture.Name);
            m_projectSettingsPage = LoadIntValue("projectsettingspage", m_projectSettingsPage);
            mDisplaySessionWordCountText = LoadBooleanValue("displaysessionwordcounttext", mDisplaySessionWordCountText);
            // Assigning through the property raises SmartQuotesChanged when the loaded value
            // differs from the current one.
            SmartQuotes = LoadBooleanValue("smartquotes", false);
            LastStoryID = LoadIntValue("laststoryid", 1);
            CalculateGoals = LoadBooleanValue("calculategoals", true);

            if (m_projectVersion != LatestProjectCodeVersion )
            {
                // The backup is made before any schema step touches the file. Its result is not
                // checked.
                MakeBackup();

                if (!UpgradeFrom(m_projectVersion))
                {
                    Program.appForm.ShowMessageBox("This file version appears to be from later version of the software. Please update to the latest version of StoryBox.", "Incorrect File Version", MessageBoxButtons.OK);
                    return false;
                }
            }

            // The trash list must be built before the baselines below, because
            // GetWordCountForNonActiveDocuments leaves out the ids in m_trashList.
            UpdateTrashList();

            m_dailyWordCountStartDate = LoadDateValue("dailywordcountdate", m_dailyWordCountStartDate);
           
            // On a new day the baseline is taken again from the current total. On the same day the
            // saved baseline is kept. For example, with a saved start of 10000 and a total of
            // 10500 when the project is opened again that day, DailyWordCount is 500.
            if (m_dailyWordCountStartDate.Date != DateTime.Now.Date)
            {
                m_dailyWordCountStart = GetWordCountForNonActiveDocuments(0);
                m_dailyWordCountStartDate = DateTime.Now.Date;
                StartDateUpdated = true;
            }
            else
            {
                m_dailyWordCountStart = LoadIntValue("dailywordcountstart", 0);
                StartDateUpdated = false;
            }

            // The session baseline is always the total at load time, so SessionWordCount starts at
            // zero.
            m_sessionWordCountStart = GetWordCountForNonActiveDocuments(0);

            // Neither Create nor UpgradeFrom makes this table, so it is created here when missing
            // and before the outline builder loads its entries.
            if (!Program.TableExists("outline_builder", Program.projectConnection))
            {
                try
                {
                    SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                    cmd.CommandText = "CREATE TABLE outline_builder (id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,sort_order INTEGER DEFAULT -1,value TEXT DEFAULT '',used INTEGER DEFAULT 0)";
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {

                }
            }

            Stories.LoadFromDB();
            LoadGlobalTags();
            LoadStatusList();
            m_taskList.LoadTasks();
            m_outlineBuilder.LoadEntries();

            return true;
        }

        public bool StartDateUpdated { get; private set; }

        /// <summary>
        /// Copies the project file to the first free numbered name. For example, if name.1.bak and
        /// name.2.bak exist, the copy is name.3.bak. It returns false if the copy throws.
        /// </summary>
        public bool MakeBackup()
        {
            String projFile = Program.CurrentProjectFileName;

            try
            {
                int bakIndex = 1;

                while (System.IO.File.Exists(projFile + "." + bakIndex + ".bak"))
                {
                    bakIndex++;
                }

                System.IO.File.Copy(projFile, projFile + "." + bakIndex + ".bak");
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Snapshots are returned newest first. Query errors are not caught and pass to the caller,
        /// while the finally block still closes the reader.
        /// </summary>
        public DocumentVersion[] GetVersions()
        {
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "select * from versions order by date desc";

            List<DocumentVersion> versions = new List<DocumentVersion>();
            SQLiteDataReader dr = null;

            try
            {
                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    DocumentVersion ver = new DocumentVersion();
                    ver.InitFromReader(dr);
                    versions.Add(ver);
                }
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            DocumentVersion[] arry = new DocumentVersion[versions.Count];

            for (int i = 0; i < arry.Length; i++)
            {
                arry[i] = versions[i];
            }

            return arry;
        }

        /// <summary>
        /// Inserts a versions row stamped with the current time, then looks up its id by selecting
        /// rows whose date equals that same value. When more than one row matches, the last one
        /// read wins. It returns 0 when none is found.
        /// </summary>
        private int CreateVersionRecord(String name, String comments, bool retain)
        {
            int ret = 0;
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "insert into versions (date, name, comments, retain) values (@date, @name, @comments, @retain)";
            cmd.Parameters.Add(new SQLiteParameter("@date"));
            cmd.Parameters.Add(new SQLiteParameter("@name"));
            cmd.Parameters.Add(new SQLiteParameter("@comments"));
            cmd.Parameters.Add(new SQLiteParameter("@retain"));

            DateTime now = DateTime.Now;
            cmd.Parameters["@date"].Value = now;
            cmd.Parameters["@name"].Value = name;
            cmd.Parameters["@comments"].Value = comments;
            cmd.Parameters["@retain"].Value = retain;

            cmd.ExecuteNonQuery();

            cmd.CommandText = "select versionid from versions where date=@date";
            SQLiteDataReader reader = null;

            try
            {
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    ret = reader.GetInt32(0);
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }


            return ret;
        }

        /// <summary>
        /// Rebuilds the file to give back the space freed by dropped tables and deleted binaries.
        /// Errors are ignored.
        /// </summary>
        public void VacuumDB()
        {
            try
            {
                SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "VACUUM";
                cmd.ExecuteNonQuery();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Removes the versions row first, then collects the snapshot's binary ids, drops its
        /// documents and stories tables, and only then tries to delete each binary. By then the
        /// snapshot is neither listed in versions nor present as a table, so BinaryInUseElsewhere
        /// no longer counts its references. docId 0 matches no document, so every live document is
        /// checked.
        /// </summary>
        public void DeleteVersion(int id)
        {
            DeleteVersionRecord(id);

            //delete document table
            List<int> binIds = new List<int>();

            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            SQLiteDataReader reader = null;

            try
            {
                cmd.CommandText = "select binid from documents" + id + " where binid > 0";
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    binIds.Add(reader.GetInt32(0));
                }
            }
            catch (Exception ex)
            {
                Program.WriteException(ex);
            }
            finally
            { 
                if(reader != null)
                {
                    reader.Close();
                }
            }

            cmd = Program.projectConnection.CreateCommand();

            try
            {

                cmd.CommandText = "DROP TABLE documents" + id;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Program.WriteException(ex);
            }

            try
            {

                cmd.CommandText = "DROP TABLE stories" + id;
                cmd.ExecuteNonQuery();
            }
            catch
            {

            }

            foreach (int binId in binIds)
            {
                TryDeleteBinary(binId, 0);
            }

            VacuumDB();
        }

        private void DeleteVersionRecord(int id)
        {
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();

            try
            {
                cmd.CommandText = "delete from versions where versionid = @id";
                cmd.Parameters.Add(new SQLiteParameter("@id", id));
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Saves open documents first so the snapshot holds their latest text, then creates the
        /// versions row and copies the live tables into documentsN and storiesN. If either table
        /// cannot be created, the versions row is removed and false is returned. Errors from the
        /// copy statements are not caught.
        /// </summary>
        public bool SaveVersion(String name, String comments, bool retain)
        {
            SaveAllDocuments();

            int id = CreateVersionRecord(name, comments, retain);

            if (!CreateDocumentTable(id.ToString()))
            {
                DeleteVersionRecord(id);
                return false;
            }

            if (!CreateStoryTable(id.ToString()))
            {
                DeleteVersionRecord(id);
                return false;
            }


            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "insert into documents" + id.ToString() + " select * from documents";
            cmd.ExecuteNonQuery();

            cmd.CommandText = "insert into stories" + id.ToString() + " select * from stories";
            cmd.ExecuteNonQuery();

            return true;
        }

        /// <summary>
        /// Saves and closes every open document and records the binaries the current live documents
        /// use. Inside one transaction it replaces the live documents and stories tables with
        /// copies of the snapshot. Each recorded binary is then deleted unless the restored live
        /// table or any snapshot still uses it; -1 matches no document id, so no live row is left
        /// out of that check. It returns true whenever it gets to the end.
        /// </summary>
        public bool RestoreVersion(int versionId)
        {
            CloseAllDocuments();
            Program.VerifyProjectConnectionState();

            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "select distinct binid from documents where binid > 0";
            List<int> binIds = new List<int>();
            SQLiteDataReader reader = null;

            try
            {
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    binIds.Add(reader.GetInt32(0));
                }
            }
            catch (Exception ex)
            {
                Program.WriteException(ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            SQLiteTransaction txn = Program.projectConnection.BeginTransaction();

            SQLiteCommand cmd2 = Program.projectConnection.CreateCommand();
            cmd2.CommandText = "drop table documents";
            cmd2.ExecuteNonQuery();
            CreateDocumentTable("");
            SQLiteCommand cmd3 = Program.projectConnection.CreateCommand();
            cmd3.CommandText = "insert into documents select * from documents" + versionId.ToString();
            cmd3.ExecuteNonQuery();

            cmd2.CommandText = "drop table stories";
            cmd2.ExecuteNonQuery();
            CreateStoryTable("");
            cmd3.CommandText = "insert into stories select * from stories" + versionId.ToString();
            cmd3.ExecuteNonQuery();

            txn.Commit();

            foreach (int binId in binIds)
            {
                TryDeleteBinary(binId, -1);
            }

            return true;
        }

        /// <summary>
        /// A name that already exists breaks the UNIQUE constraint, and that error is ignored, so
        /// the stored value is kept.
        /// </summary>
        public void CreateProjectProperty(String name, String value)
        {
            Program.VerifyProjectConnectionState();

            if (createProjectPropertyCmd == null)
            {
                createProjectPropertyCmd = Program.projectConnection.CreateCommand();
                String strCommand = "insert into project_properties (name, value) values ($name, $value)";
                createProjectPropertyCmd.CommandText = strCommand;
                createProjectPropertyCmd.Parameters.Add(new SQLiteParameter("$name"));
                createProjectPropertyCmd.Parameters.Add(new SQLiteParameter("$value"));
            }

            createProjectPropertyCmd.Parameters["$name"].Value = name;
            createProjectPropertyCmd.Parameters["$value"].Value = value;

            try
            {
                createProjectPropertyCmd.ExecuteNonQuery();
            }
            catch
            {

            }
        }

        private void CreateFindChildrenCommand()
        {
            Program.VerifyProjectConnectionState();

            if (findChildrenCommand == null)
            {
                String strCommand = "select * from documents where parent = @parentid";
                findChildrenCommand = Program.projectConnection.CreateCommand();
                findChildrenCommand.CommandText = strCommand;
                findChildrenCommand.Parameters.Add(new SQLiteParameter("@parentid"));
            }
        }

        /// <summary>
        /// Appends documents in depth-first order: each document comes before its children, and
        /// siblings are taken in precedence order. Without includeUnmarked, a document with
        /// msinclude other than 1 is skipped together with its whole subtree. Example: Chapter A
        /// (precedence 0) with scenes s1 and s2, then Chapter B (precedence 1), gives A, s1, s2, B.
        /// Each document is opened through Program.Project.OpenDocument and stays in that cache.
        /// </summary>
        public void BuildDocummentArrayFromRoot(int rootId, List<SBDocument> documentArray, bool includeUnmarked)
        {
            Program.VerifyProjectConnectionState();

            //Build a list of SBDocuments, in order, that are selected for inclusion
            //in the compiled manuscript
            SQLiteCommand cmd = null;

            String cmdStr = "select id from documents where msinclude = 1 and parent = @parent order by precedence";

            if (includeUnmarked)
            {
                cmdStr = "select id from documents where parent = @parent order by precedence";
            }

            cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = cmdStr;
            cmd.Parameters.Add(new SQLiteParameter("@parent"));
            cmd.Parameters["@parent"].Value = rootId;

            List<SBDocument> orderedList = new List<SBDocument>();
            SQLiteDataReader dr = null;

            try
            {
                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    int id = dr.GetInt32(0);
                    SBDocument doc = Program.Project.OpenDocument(id);

                    if (doc != null)
                    {
                        orderedList.Add(doc);
                    }
                }
            }
            finally
            {
                if(dr != null)
                {
                    dr.Close();
                }
            }

            // The reader is closed before recursing, so only one reader from this method is open
            // at a time.
            for (int i = 0; i < orderedList.Count; i++)
            {
                documentArray.Add(orderedList[i]);

                //find its children
                BuildDocummentArrayFromRoot(orderedList[i].ID, documentArray, includeUnmarked);
            }
        }

        /// <summary>
        /// Returns the direct child ids in whatever order SQLite returns them, or null when there
        /// is no connection. NewDocument relies on the count of this list.
        /// </summary>
        public List<int> GetChildrenOf(int parentId)
        {
            if (Program.projectConnection == null)
            {
                return null;
            }

            Program.VerifyProjectConnectionState();

            CreateFindChildrenCommand();

            findChildrenCommand.Parameters["@parentid"].Value = parentId;

            List<int> ids = new List<int>();

            SQLiteDataReader dr = null;

            try
            {
                dr = findChildrenCommand.ExecuteReader();

                while (dr.Read())
                {
                    ids.Add(dr.GetInt32(dr.GetOrdinal("id")));
                }
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return ids;
        }

        /// <summary>
        /// With a negative precedence the document is appended after its siblings. For example, a
        /// parent with 3 children gives precedence 3, and one with none gives 0. The body comes
        /// from the type's default template or from a new RichTextBox. Chapters start with a page
        /// break, and a Story document also gets a story record. The new document is cached and
        /// both DocumentCreated and DocumentOpened fire. It returns null if CreateDocument fails.
        /// </summary>
        public SBDocument NewDocument(int parentId, int precedence, String title, SBDocument.DocumentTypes docType, int storyId)
        {
            //sadly, sqlite doesn't have a built in AUTO_INCREMENT statement
            //so we have to determine the precedence if sent a negative value
            //from the number of existing children

            if (precedence < 0)
            {
                List<int> existing = GetChildrenOf(parentId);

                if (existing != null && existing.Count > 0)
                {
                    precedence = existing.Count;   
                }
                else
                {
                    precedence = 0;
                }
            }

            SBDocument doc = new SBDocument();

            if (doc.CreateDocument(parentId, precedence, title, docType, storyId))
            {
                String defaultTemplate = Program.GetDefaultTemplate((SBDocument.DocumentTypes)doc.DocumentType);

                if (defaultTemplate.Length > 0)
                {
                    doc.Body = defaultTemplate;
                }
                else
                {
                    RichTextBox rt = new RichTextBox();
                    doc.Body = rt.Text;
                }
                
                if (doc.DocumentType == (int)SBDocument.DocumentTypes.Chapter)
                {
                    doc.PageBreak = true;
                }

                // Story(doc.ID) makes the story record share the document's id, the rule the
                // stories table keeps.
                if (doc.RealDocType == SBDocument.DocumentTypes.Story)
                {
                    Story story = new Story(doc.ID);
                    story.Title = doc.Title;
                    story.Commit();
                    Stories.Add(story);
                }

                m_openDocuments.Add(doc.ID, doc);

                if (DocumentCreated != null)
                {
                    DocumentCreated(this, doc);
                }

                if (DocumentOpened != null)
                {
                    DocumentOpened(this, doc);
                }

                return doc;
            }

            return null;
        }

        /// <summary>
        /// Takes the type from the cache when the document is loaded. Otherwise it queries the
        /// table and returns Document when no row is found or the query fails.
        /// </summary>
        public SBDocument.DocumentTypes GetDocumentType(int id)
        {
            if (m_openDocuments.ContainsKey(id))
            {
                return (SBDocument.DocumentTypes)m_openDocuments[id].DocumentType; 
            }

            Program.VerifyProjectConnectionState();
            SBDocument.DocumentTypes ret = SBDocument.DocumentTypes.Document;

            if (m_getDocTypeCmd == null)
            {
                String strCmd = "select type from documents where id = @id";
                m_getDocTypeCmd = Program.projectConnection.CreateCommand();
                m_getDocTypeCmd.CommandText = strCmd;
                m_getDocTypeCmd.Parameters.Add(new SQLiteParameter("@id"));
            }

            m_getDocTypeCmd.Parameters["@id"].Value = id;
            SQLiteDataReader dr = null;

            try
            {
                dr = m_getDocTypeCmd.ExecuteReader();

                while (dr.Read())
                {
                    ret = (SBDocument.DocumentTypes)dr.GetInt32(dr.GetOrdinal("type"));
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the ids of documents of the given type in table order, or an empty list on
        /// error.
        /// </summary>
        public List<int> GetDocumentIDsOfType(SBDocument.DocumentTypes docType)
        {
            String strCmd = "select id from documents where type = @type";
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = strCmd;
            cmd.Parameters.Add(new SQLiteParameter("@type", (int)docType));
            List<int> list = new List<int>();
            SQLiteDataReader dr = null;

            try
            {
                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    list.Add(dr.GetInt32(0));
                }
            }
            catch
            {

            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return list;
        }

        /// <summary>
        /// Convert.ToInt32 throws on text that is not a number.
        /// </summary>
        public SBDocument GetDocument(String id)
        {
            return GetDocument(Convert.ToInt32(id));
        }

        /// <summary>
        /// Only looks in the cache and never reads the database, so it returns null for a document
        /// that exists but is not loaded. OpenDocument loads it instead.
        /// </summary>
        public SBDocument GetDocument(int id)
        {
            if (m_openDocuments.ContainsKey(id))
            {
                return m_openDocuments[id];
            }
            return null;
        }

        public SBDocument OpenDocument(String id)
        {
            return OpenDocument(Convert.ToInt32(id));
        }

        /// <summary>
        /// Returns the cached object when the id is already loaded. Otherwise it loads the
        /// document, caches it, subscribes to its title changes and raises DocumentOpened, so the
        /// event fires only when the document is first loaded. On a failed load, null is returned
        /// and nothing is cached.
        /// </summary>
        public SBDocument OpenDocument(int id)
        {
            //check to see if the doc's already open
            if (m_openDocuments.ContainsKey(id))
            {
                return m_openDocuments[id];
            }

            SBDocument newDoc = new SBDocument();

            if (newDoc.OpenDocument(id))
            {
                m_openDocuments.Add(id, newDoc);
                newDoc.TitleChanged += new SBDocument.TitleChangedHandler(document_TitleChanged);
                
                if (DocumentOpened != null)
                {
                    DocumentOpened(this, newDoc);
                }

            }
            else
            {
                newDoc = null;
            }

            return newDoc;
        }

        /// <summary>
        /// Keeps the title of a story record the same as its Story document's title.
        /// </summary>
        void document_TitleChanged(SBDocument sender)
        {
            if (sender.RealDocType == SBDocument.DocumentTypes.Story)
            {
                Story story = Stories[sender.ID];

                if (story != null)
                {
                    story.Title = sender.Title;
                }
            }
        }

        /// <summary>
        /// Saves the document before removing it from the cache, so edits are written out. An id
        /// that is not loaded is ignored. The new handler passed to -= equals the one added in
        /// OpenDocument, since delegates compare by target and method.
        /// </summary>
        public void CloseDocument(int id)
        {
            if (m_openDocuments.ContainsKey(id))
            {
                SBDocument doc = m_openDocuments[id];
                doc.SaveDocument();
                doc.TitleChanged -= new SBDocument.TitleChangedHandler(document_TitleChanged);
                m_openDocuments.Remove(id);

                if (DocumentClosed != null)
                {
                    DocumentClosed(this, id);
                }
             }
        }

        public void SaveAllDocuments()
        {
            // The indexed loop reads SortedList.Values by position, so documents are saved in
            // ascending id order.
            for (int i = 0; i < m_openDocuments.Count; i++)
            {
                SBDocument doc = m_openDocuments.Values[i];
                doc.SaveDocument();
            }
        }

        /// <summary>
        /// Saves, unsubscribes and empties the cache without raising DocumentClosed for each
        /// document.
        /// </summary>
        public void CloseAllDocuments()
        {
            SaveAllDocuments();

            foreach (SBDocument doc in m_openDocuments.Values)
            {
                doc.TitleChanged -= new SBDocument.TitleChangedHandler(document_TitleChanged);
            }

            m_openDocuments.Clear();
        }

        /// <summary>
        /// Writes today's project total to daily_word_count, keyed by m_dailyWordCountStartDate in
        /// the current culture's short date form. Nothing is written when the total still equals
        /// the daily baseline. An insert that fails, such as on the UNIQUE day of an existing row,
        /// falls back to updating that row.
        /// </summary>
        private void SaveWordCount()
        {
            if (m_totalWordCount == m_dailyWordCountStart)
            {
                return;
            }

            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "insert into daily_word_count (day, wordcount) values (@day, @count)";
            cmd.Parameters.Add(new SQLiteParameter("@day", m_dailyWordCountStartDate.ToShortDateString()));
            cmd.Parameters.Add(new SQLiteParameter("@count", m_totalWordCount));

            bool failed = false;

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch
            {
                failed = true;
            }

            if (failed)
            {
                try
                {
                    SQLiteCommand cmd2 = Program.projectConnection.CreateCommand();
                    cmd2.CommandText = "update daily_word_count set wordcount=@count where day=@day";
                    cmd2.Parameters.Add(new SQLiteParameter("@day", m_dailyWordCountStartDate.ToShortDateString()));
                    cmd2.Parameters.Add(new SQLiteParameter("@count", m_totalWordCount));
                    cmd2.ExecuteNonQuery();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Does nothing unless Load marked the project open. It saves tasks, outline and the daily
        /// count, then optionally saves and closes the documents. It then folds session time into
        /// the stored total, commits the properties, and releases the database-reset subscription
        /// and the story records. The open flag is cleared last, so a crash before that point
        /// leaves the conflict prompt for the next Load.
        /// </summary>
        public void Close(bool saveDocuments)
        {
            if (!mOpen)
            {
                return;
            }

            m_taskList.SaveTasks();
            m_taskList.Unload();

            m_outlineBuilder.Save();
            m_outlineBuilder.Close();

            SaveWordCount();

            if (saveDocuments)
            {
                CloseAllDocuments();
            }

            UpdateTimeSpent();
            Commit();

            //Disconnect
            Program.DatabaseReset -= new Program.DatabaseResetHandler(ResetCommands);

            foreach (Story story in Stories)
            {
                story.Close();
            }

            if (mOpen)
            {
                SetPropertyValue("open", false.ToString());
            }

            Story.ResetCommands();
        }

        public void Close()
        {
            Close(true);
        }

        /// <summary>
        /// Pausing records the start time, and resuming adds the length of the pause to
        /// m_timePaused. Setting the value it already has changes nothing. For example, a
        /// five-minute pause adds five minutes once the timer is resumed.
        /// </summary>
        public bool IsTimerPaused
        {
            get
            {
                return m_timerPaused;
            }
            set
            {
                if (m_timerPaused && !value)
                {
                    m_timePaused = m_timePaused.Add(DateTime.Now - m_pauseStart);
                }
                else if (!m_timerPaused && value)
                {
                    m_pauseStart = DateTime.Now;
                }

                m_timerPaused = value;
            }
        }

        public TimeSpan TimeSpent
        {
            get
            {
                return m_timeSpent;
            }
        }

        public TimeSpan TimePaused
        {
            get
            {
                return m_timePaused;
            }
        }

        /// <summary>
        /// Wall time since m_openTime minus finished pauses. A pause still going on is subtracted
        /// only once it ends.
        /// </summary>
        public TimeSpan TimeSpentSession
        {
            get
            {
                return DateTime.Now - m_openTime - m_timePaused;
            }
        }

        /// <summary>
        /// The stored total plus the current session's time.
        /// </summary>
        public TimeSpan TimeSpentTotal
        {
            get
            {
                return m_timeSpent.Add(DateTime.Now - m_openTime) - m_timePaused;
            }
        }

        /// <summary>
        /// Folds the session into m_timeSpent before restarting the clock, so no time is lost or
        /// counted twice.
        /// </summary>
        public void ResetSessionTime()
        {
            UpdateTimeSpent();
            m_timePaused = TimeSpan.Zero;
            m_openTime = DateTime.Now;
        }

        /// <summary>
        /// Adds this session's unpaused time to m_timeSpent. Unpausing first closes any pause still
        /// going on into m_timePaused, and pausing again afterwards restarts m_pauseStart at now.
        /// For example, 2 hours stored plus a 30-minute session with 10 minutes paused gives 2
        /// hours 20 minutes. m_openTime and m_timePaused are left as they are, so the caller must
        /// reset them, as ResetSessionTime does, before calling again.
        /// </summary>
        void UpdateTimeSpent()
        {
            bool paused = IsTimerPaused;

            IsTimerPaused = false;

            m_timeSpent = m_timeSpent.Add(DateTime.Now - m_openTime);
            m_timeSpent = m_timeSpent.Subtract(m_timePaused);

            IsTimerPaused = paused;
        }
       
        //This is a lot less of a pain than the old code, which would cough up the wordcount for every doc
        //including ones deleted (wordcount=0 for them). Had to get all the ids, etc. 
        public int GetWordCountForNonActiveDocuments(int activeId)
        {
            if (Program.projectConnection == null)
            {
                return 0;
            }

            Program.VerifyProjectConnectionState();

            // Sums wordcount over documents marked for the manuscript, leaving out activeId and
            // every id in m_trashList, so trash at any depth is not counted. Rows with a NULL
            // count are skipped. Passing 0 leaves no document out, since autoincrement ids start
            // at 1.
            if (wcnaCmd == null)
            {
                String strCmd = "select wordcount, id from documents where msinclude = 1 and id != @activeid";

                wcnaCmd = Program.projectConnection.CreateCommand();
                wcnaCmd.CommandText = strCmd;
                wcnaCmd.Parameters.Add(new SQLiteParameter("@activeid"));
            }

            wcnaCmd.Parameters["@activeid"].Value = activeId;
            List<int> trashList = GetChildrenOf((int)Folders.Trash);

            int wordCount = 0;
            int currId = 0;
            SQLiteDataReader dr = null ;

            try
            {
                dr = wcnaCmd.ExecuteReader();

                while (dr.Read())
                {
                    if (!dr.IsDBNull(0))
                    {
                        currId = dr.GetInt32(1);

                        if (!m_trashList.Contains(currId))
                        {
                            wordCount += dr.GetInt32(0);
                        }
                    }
                }
            }
            finally
            {
                if(dr != null)
                {
                    dr.Close();
                }
            }

            return wordCount;
        }

        /// <summary>
        /// Same result as GetDocumentIDsOfType, but the type number is written into the SQL text.
        /// </summary>
        public List<int> FindDocumentsOfType(SBDocument.DocumentTypes docType)
        {
            List<int> list = new List<int>();
            Program.VerifyProjectConnectionState();

            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "select id from documents where type = " + (int)docType;

            SQLiteDataReader dr = null;

            try
            {
                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    list.Add(dr.GetInt32(dr.GetOrdinal("id")));
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return list;
        }

        /// <summary>
        /// Reads all child ids and closes the reader before deleting anything. Each DeleteDocument
        /// then recurses through this method, removing the whole subtree.
        /// </summary>
        public void DeleteChildDocuments(int id)
        {
            if (Program.projectConnection == null)
            {
                return;
            }

            Program.VerifyProjectConnectionState();

            CreateFindChildrenCommand();

            findChildrenCommand.Parameters["@parentid"].Value = id;
            SQLiteDataReader dr = findChildrenCommand.ExecuteReader();
            List<int> ids = new List<int>();

            while (dr.Read())
            {
                ids.Add(dr.GetInt32(dr.GetOrdinal("id")));
            }

            dr.Close();

            foreach (int docId in ids)
            {
                DeleteDocument(docId);
            }
        }

        /// <summary>
        /// Returns true as soon as another live document, or any document in any snapshot, refers
        /// to the binary. docId is left out only in the live table. Errors in a query are swallowed
        /// and that table counts as not using the binary.
        /// </summary>
        public bool BinaryInUseElsewhere(int binId, int docId)
        {
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "select id from documents where id != @docId and binid = @binid";
            cmd.Parameters.Add(new SQLiteParameter("@docId", docId));
            cmd.Parameters.Add(new SQLiteParameter("@binid", binId));
            SQLiteDataReader dr = null;

            try
            {
                dr = cmd.ExecuteReader();

                if (dr.Read())
                {
                    return true;
                }
            }
            catch
            {

            }
            finally
            {
                dr.Close();
            }

            DocumentVersion[] versions = GetVersions();

            foreach (DocumentVersion dv in versions)
            {
                cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "select id from documents" + dv.ID + " where binid = @binid";
                cmd.Parameters.Add(new SQLiteParameter("@binid", binId));
                dr = null;

                try
                {
                    dr = cmd.ExecuteReader();

                    if (dr.Read())
                    {
                        return true;
                    }
                }
                catch
                {

                }
                finally
                {
                    dr.Close();
                }                
            }

            return false;
        }

        /// <summary>
        /// Deletes the binary only when nothing else uses it and returns false when it is still in
        /// use. A delete that fails is ignored and still returns true.
        /// </summary>
        public bool TryDeleteBinary(int binId, int docId)
        {
            if (BinaryInUseElsewhere(binId, docId))
            {
                return false;
            }

            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "delete from binaries where id = @binid";
            cmd.Parameters.Add(new SQLiteParameter("@binid", binId));

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch
            {

            }

            return true;
        }

        /// <summary>
        /// Returns 0 when the document has no binary or is not found.
        /// </summary>
        int GetBinaryIDForDocument(int docId)
        {
            int binId = 0;

            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "select binid from documents where id = @id";
            cmd.Parameters.Add(new SQLiteParameter("@id", docId));
            SQLiteDataReader dr = null;

            try
            {
                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    binId = dr.GetInt32(0);
                }
            }
            catch
            {

            }
            finally
            {
                dr.Close();
            }

            return binId;
        }


        /// <summary>
        /// Appends a new document under newParent with the parent's StoryID and copies the content
        /// and settings. The picture is linked by the same binary id, not copied, so both documents
        /// share one binaries row. BinaryInUseElsewhere then keeps that row when either of them is
        /// deleted.
        /// </summary>
        private SBDocument MakeDocumentFromDocument(SBDocument doc, int newParent)
        {
            SBDocument newDoc = NewDocument(newParent, -1, doc.Title, doc.RealDocType, OpenDocument(newParent).StoryID);

            newDoc.Body = doc.Body;
            newDoc.WordCount = doc.WordCount;
            newDoc.Include = doc.Include;
            newDoc.LastView = doc.LastView;
            newDoc.Notes = doc.Notes;
            newDoc.OutlineExpansionList = doc.OutlineExpansionList;
            newDoc.PageBreak = doc.PageBreak;
            newDoc.SetPicture(doc.PictureID);
            newDoc.PreserveFormat = doc.PreserveFormat;
            newDoc.ScrollPos = doc.ScrollPos;
            newDoc.SelLen = doc.SelLen;
            newDoc.SelStart = doc.SelStart;
            newDoc.Status = doc.Status;
            newDoc.Synopsis = doc.Synopsis;
            newDoc.Tags = doc.Tags;

            return newDoc;
        }

        private int DuplicateChild(int id, int newParent)
        {
            SBDocument doc = OpenDocument(id);
            SBDocument newDoc = MakeDocumentFromDocument(doc, newParent);
            // Children are read in no set order, so each copy keeps its original's place.
            newDoc.Precedence = doc.Precedence;

            List<int> childList = GetChildrenOf(doc.ID);

            foreach (int child in childList)
            {
                DuplicateChild(child, newDoc.ID);
            }

            return newDoc.ID;
        }

        /// <summary>
        /// The top-level copy is appended at the end of the original's parent, while its
        /// descendants keep their original precedences under the copy. It returns the id of the
        /// copy.
        /// </summary>
        public int DuplicateDocument(int id)
        {
            SBDocument doc = OpenDocument(id);            
            SBDocument newDoc = MakeDocumentFromDocument(doc, doc.Parent);

            List<int> childList = GetChildrenOf(doc.ID);

            foreach (int child in childList)
            {
                DuplicateChild(child, newDoc.ID);
            }

            return newDoc.ID;
        }

        /// <summary>
        /// Deletes a document with its binary when unused, its subtree, its story record and
        /// finally its row. Ids 2 to 6, the folders between Story (1) and MAX_FOLDERS (7), are
        /// refused with a message. The document is closed first, which saves it, before its rows
        /// are removed.
        /// </summary>
        public void DeleteDocument(int id)
        {
            if (Program.projectConnection == null)
            {
                return;
            }

            Program.VerifyProjectConnectionState();

            if (id < (int)Folders.MAX_FOLDERS && id > (int)Folders.Story)
            {
                SBDocument doc = OpenDocument(id);
                //First, see if this is one of our key folders. If so, can't be deleted.
                Program.appForm.ShowMessageBox("The folder '" + GetDocument(id).Title + "' cannot be permanently deleted", "Empty Trash", MessageBoxButtons.OK);

                return;
            }

            int binId = GetBinaryIDForDocument(id);

            if (binId > 0)
            {
                TryDeleteBinary(binId, id);
            }

            CloseDocument(id);
            DeleteChildDocuments(id);

            Story story = Stories[id];

            if(story != null)
            {
                if (delStoryCmd == null)
                {
                    String strCommand = "delete from stories where id=@id";
                    delStoryCmd = Program.projectConnection.CreateCommand();
                    delStoryCmd.CommandText = strCommand;
                    delStoryCmd.Parameters.Add(new SQLiteParameter("@id"));
                }

                delStoryCmd.Parameters["@id"].Value = id;
                delStoryCmd.ExecuteNonQuery();
                Stories.Remove(story);
            }

            if (delCmd == null)
            {
                String strCommand = "delete from documents where id = @id";
                delCmd = Program.projectConnection.CreateCommand();
                delCmd.CommandText = strCommand;
                delCmd.Parameters.Add(new SQLiteParameter("@id"));
            }

            delCmd.Parameters["@id"].Value = id;
            delCmd.ExecuteNonQuery();
        }

        public bool MultiDoc
        {
            get
            {
                return m_mutiDoc;
            }
            set
            {
                m_mutiDoc = value;
            }
        }

        public String Author
        {
            get
            {
                return m_author;
            }
            set
            {
                m_author = value;
            }
        }

        public String Title
        {
            get
            {
                return m_title;
            }
            set
            {
                m_title = value;
            }
        }

        /// <summary>
        /// With CalculateGoals on, the goal is the sum of the story goals. For example, stories
        /// with goals of 50000 and 30000 give 80000. Assigning a value while calculation is on does
        /// nothing.
        /// </summary>
        public int WordCountGoal
        {
            get
            {
                if (CalculateGoals)
                {
                    int ret = 0;

                    foreach (Story story in Stories)
                    {
                        ret += story.WordCountGoal;
                    }

                    return ret;
                }

                return m_wordCountGoal;
            }
            set
            {
                if(!CalculateGoals)
                {
                    m_wordCountGoal = value;
                }
            }
        }

        /// <summary>
        /// Same rule as WordCountGoal, summing each story's daily goal.
        /// </summary>
        public int DailyWordCountGoal
        {
            get
            {
                if (CalculateGoals)
                {
                    int ret = 0;

                    foreach (Story story in Stories)
                    {
                        ret += story.DailyWordCountGoal;
                    }

                    return ret;
                }

                return m_dailyWordCountGoal;
            }
            set
            {
                if(!CalculateGoals)
                {
                    m_dailyWordCountGoal = value;
                }
            }
        }

        /// <summary>
        /// The getter returns words written this session. The setter sets the baseline, not the
        /// count. For example, a total of 12000 with a start of 11500 reads as 500.
        /// </summary>
        public int SessionWordCount
        {
            get
            {
                return m_totalWordCount - m_sessionWordCountStart;
            }
            set
            {
                m_sessionWordCountStart = value;
            }
        }

        /// <summary>
        /// Words written since the daily baseline taken by Load.
        /// </summary>
        public int DailyWordCount
        {
            get
            {
                return m_totalWordCount - m_dailyWordCountStart;
            }
        }

        public bool CalculateGoals
        {
            get
            {
                return mCalculateGoals;
            }
            set
            {
                mCalculateGoals = value;
            }
        }

        public int DailyWordCountStart
        {
            get
            {
                return m_dailyWordCountStart;
            }
            set
            {
                m_dailyWordCountStart = value;
            }
        }

        public DateTime DailyWordCountStartDate
        {
            get
            {
                return m_dailyWordCountStartDate;
            }
        }

        public int TotalWordCount
        {
            get
            {
                return m_totalWordCount;
            }
            set
            {
                m_totalWordCount = value;
            }
        }

        /// <summary>
        /// Setting it drives the step chain in UpgradeFrom, and Commit stores it as projectversion.
        /// </summary>
        public String Version
        {
            get
            {
                return m_projectVersion;
            }
            set
            {
                m_projectVersion = value;
            }
        }

        public bool RememberLastView
        {
            get
            {
                return m_rememberLastView;
            }
            set
            {
                m_rememberLastView = value;
            }
        }

        public TaskList Tasks
        {
            get
            {
                return m_taskList;
            }
        }

        public OutlineBuilder Outline
        {
            get
            {
                return m_outlineBuilder;
            }
        }

        /// <summary>
        /// A name that already exists breaks the UNIQUE constraint, and that error is ignored, so
        /// upgrade steps can add types that may already exist.
        /// </summary>
        public void AddDocumentType(String docTypeName, int color)
        {
            Program.VerifyProjectConnectionState();

            if (addDocTypeCmd == null)
            {
                addDocTypeCmd = Program.projectConnection.CreateCommand();
                String strCommand = "insert into document_types (name, color) values ($name, @color)";
                addDocTypeCmd.CommandText = strCommand;
                addDocTypeCmd.Parameters.Add(new SQLiteParameter("$name"));
                addDocTypeCmd.Parameters.Add(new SQLiteParameter("@color"));
            }

            addDocTypeCmd.Parameters["$name"].Value = docTypeName;
            addDocTypeCmd.Parameters["@color"].Value = color;

            try
            {
                addDocTypeCmd.ExecuteNonQuery();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Inserts a status with the fixed id 0. The cached command is then discarded because its
        /// SQL has an id parameter, so the next AddStatusType builds its own command without one.
        /// </summary>
        private void AddNotSetStatusType(String statusName, int color)
        {
            Program.VerifyProjectConnectionState();

            if (addStatusTypeCmd == null)
            {
                addStatusTypeCmd = Program.projectConnection.CreateCommand();
                String strCommand = "insert into status_types (id, name, color) values (@id, $name, @color)";
                addStatusTypeCmd.CommandText = strCommand;
                addStatusTypeCmd.Parameters.Add(new SQLiteParameter("@id"));
                addStatusTypeCmd.Parameters.Add(new SQLiteParameter("$name"));
                addStatusTypeCmd.Parameters.Add(new SQLiteParameter("@color"));
            }

            addStatusTypeCmd.Parameters["@id"].Value = 0;
            addStatusTypeCmd.Parameters["$name"].Value = statusName;
            addStatusTypeCmd.Parameters["@color"].Value = color;
            addStatusTypeCmd.ExecuteNonQuery();
            addStatusTypeCmd = null;
        }

        /// <summary>
        /// Errors are not caught, so a duplicate name throws to the caller.
        /// </summary>
        public void AddStatusType(String statusName, int color)
        {
            Program.VerifyProjectConnectionState();

            if (addStatusTypeCmd == null)
            {
                addStatusTypeCmd = Program.projectConnection.CreateCommand();
                String strCommand = "insert into status_types (name, color) values ($name, @color)";
                addStatusTypeCmd.CommandText = strCommand;
                addStatusTypeCmd.Parameters.Add(new SQLiteParameter("$name"));
                addStatusTypeCmd.Parameters.Add(new SQLiteParameter("@color"));
            }

            addStatusTypeCmd.Parameters["$name"].Value = statusName;
            addStatusTypeCmd.Parameters["@color"].Value = color;
            addStatusTypeCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Callers clear the table and then call AddOpenDocument for each document, so the saved
        /// set is rewritten completely each time.
        /// </summary>
        public void ClearOpenDocuments()
        {
            Program.VerifyProjectConnectionState();

            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "delete from open_documents";

            cmd.ExecuteNonQuery();
        }

        public void AddOpenDocument(int id, bool active)
        {
            Program.VerifyProjectConnectionState();

            if (cmdOpenDoc == null)
            {
                cmdOpenDoc = Program.projectConnection.CreateCommand();
                String strCommand = "insert into open_documents (id, active) values (@id, @active)";
                cmdOpenDoc.CommandText = strCommand;
                cmdOpenDoc.Parameters.Add(new SQLiteParameter("@id"));
                cmdOpenDoc.Parameters.Add(new SQLiteParameter("@active"));
            }

            cmdOpenDoc.Parameters["@id"].Value = id;
            cmdOpenDoc.Parameters["@active"].Value = active;
            cmdOpenDoc.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads the saved open documents into the shared list. If reading fails, the rows read so
        /// far are returned.
        /// </summary>
        public List<SavedDocument> GetSavedOpenDocuments()
        {
            Program.VerifyProjectConnectionState();
            savedOpenDocuments.Clear();

            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "select id, active from open_documents";
            SQLiteDataReader reader = null;

            try
            {
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    SavedDocument savedDoc = new SavedDocument();
                    savedDoc.id = reader.GetInt32(0);
                    savedDoc.active = reader.GetBoolean(1);
                    savedOpenDocuments.Add(savedDoc);
                }
            }
            catch
            {
                return savedOpenDocuments ;
            }
            finally
            {
                reader.Close();
            }


            return savedOpenDocuments;
        }

        public DefaultDocPropLoader DefaultDocumentProperties
        {
            get
            {
                return Program.DefaultDocumentProps;
            }
        }

        /// <summary>
        /// Builds a plain-text summary for a numeric id. Text that is not a number, or an id that
        /// does not load, gives an empty string. StatusList is indexed by position, so doc.Status
        /// must equal a list position, as it does for the statuses Create adds with ids 0 to 4.
        /// </summary>
        public String GetDocumentStatsString(String sid)
        {
            int id = 0;

            if (int.TryParse(sid, out id))
            {
                SBDocument doc = OpenDocument(id);

                if (doc != null)
                {
                    String text = "Word Count: " + doc.WordCount + "\r\n" +
                                    "Status: " + StatusList[doc.Status].text + "\r\n" +
                                    "Created: " + doc.DateAdded.ToShortDateString() + "\r\n" +
                                    "Last Modified: " + doc.DateModified.ToShortDateString();

                    return text;
                }
            }

            return "";
        }

        /// <summary>
        /// Collects every distinct tag from all documents. Tags are stored separated by '|', so a
        /// value such as hero|villain| yields hero and villain, and empty pieces are dropped. The
        /// list is sorted at the end.
        /// </summary>
        private void LoadGlobalTags()
        {
            String strCommand = "select tags from documents where tags is not null and tags<>''";
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = strCommand;

            mGlobalTags = new System.Collections.Generic.List<string>();
            SQLiteDataReader dr = null;

            try
            {
                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    String tagStr = dr.GetString(0);
                    String[] split = tagStr.Split('|');

                    foreach (string s in split)
                    {
                        if (s.Length > 0 && !mGlobalTags.Contains(s))
                        {
                            mGlobalTags.Add(s);
                        }
                    }
                }
            }
            catch
            {

            }
            finally
            {
                dr.Close();
            }

            mGlobalTags.Sort();
        }

        /// <summary>
        /// Keeps the list free of duplicates and sorted after each addition.
        /// </summary>
        public void AddGlobalTag(String tag)
        {
            if (mGlobalTags == null)
            {
                mGlobalTags = new System.Collections.Generic.List<string>();
            }

            try
            {
                if (!mGlobalTags.Contains(tag))
                {
                    mGlobalTags.Add(tag);
                    mGlobalTags.Sort();
                }
            }
            catch
            {
            }
        }

        public List<String> GlobalTags
        {
            get
            {
                if (mGlobalTags == null)
                {
                    mGlobalTags = new System.Collections.Generic.List<string>();
                }

                return mGlobalTags;
            }
        }

        public List<Status> StatusList
        {
            get
            {
                return m_statusList;
            }
        }

        /// <summary>
        /// Returns an empty string when no status has this id.
        /// </summary>
        public String TextForStatusID(int i)
        {
            foreach (Status s in m_statusList)
            {
                if (s.id == i)
                {
                    return s.text;
                }
            }

            return "";
        }

        /// <summary>
        /// Returns 0, the Not Set id, when no status has this text.
        /// </summary>
        public int IDForStatusText(String text)
        {
            foreach (Status s in m_statusList)
            {
                if (s.text == text)
                {
                    return s.id;
                }
            }

            return 0;
        }

        /// <summary>
        /// Replaces the status list with the rows of status_types in the order they are read.
        /// </summary>
        public void LoadStatusList()
        {
            Program.VerifyProjectConnectionState();

            m_statusList.Clear();

            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "select * from status_types";

            SQLiteDataReader dr = cmd.ExecuteReader();

            while (dr.Read())
            {
                Status newStatus = new Status();
                newStatus.text = dr.GetString(dr.GetOrdinal("name"));
                newStatus.color = Color.FromArgb(dr.GetInt32(dr.GetOrdinal("color")));
                newStatus.id = dr.GetInt32(dr.GetOrdinal("id"));

                m_statusList.Add(newStatus);
            }

            dr.Close();
        }

        String DayRowToHTML(DateTime day, int wordCount)
        {
            return "<tr>" + "<td>" + day.ToShortDateString() + "</td>" + "<td>" + wordCount + "</td>" + "</tr>";
        }

        /// <summary>
        /// Wraps a value in a table cell that carries the shared inline style.
        /// </summary>
        String makeTD(String value)
        {
            return beginTD() + value + endTD();
        }

        String beginTD()
        {
            return "<td " + tdstyle + ">";
        }

        String endTD()
        {
            return "</td>";
        }

        /// <summary>
        /// Writes today's count first, then returns a full HTML page around the word-usage table.
        /// </summary>
        public String GetWordUsagePage()
        {
            SaveWordCount();

            String retStr = "<html><head><title>Word Usage</title>";
            retStr += "</head><body>" + "<div align=\"center\">";
            retStr += BuildWordUsageTable();
            retStr += "</div></body></html>";

            return retStr;
        }

        /// <summary>
        /// Each daily_word_count row is a project total, and a day's words are its total minus the
        /// previous row's total. For example, totals of 1000, 1600 and 1500 give 1000, 600 and
        /// -100. Rows whose day cannot be parsed are skipped. Total shows the last row's total, and
        /// Average is that total divided by the number of distinct days, so the example gives 1500
        /// / 3 = 500.
        /// </summary>
        public String GetStatisticsPage()
        {
            SaveWordCount();

            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "select * from daily_word_count";

            SQLiteDataReader dr = cmd.ExecuteReader();

            int previousTotal = 0;

            String retStr = "<html><head><title>Statistics</title>";
            retStr += "</head><body>" + "<div align=\"center\">" + "<table style=\" border: solid 1px #A0A5A7; border-collapse: collapse; margin: 1px; width: auto;\">" +
                      "<tr>" + "<td " + tdstyle + " colspan=2>" + "Daily Word Count Info" + "</td>" + "</tr>";

            DateTime first = DateTime.MinValue;
            DateTime last = DateTime.MinValue;

            List<DayData> dayData = new List<DayData>();

            while (dr.Read())
            {
                String dayString = dr.GetString(dr.GetOrdinal("day"));
                DateTime day = ConvertDateFromString(dayString);
                int wordCount = dr.GetInt32(dr.GetOrdinal("wordcount"));

                if (day > DateTime.MinValue)
                {
                    DayData foundDay = null;

                    foreach (DayData d in dayData)
                    {
                        //search for day, there can only be one with this unique date
                        if (d.day == day)
                        {
                            foundDay = d;
                            break;
                        }
                    }

                    if (foundDay != null)
                    {
                        // A second row for a day already seen adds only the change in total, so
                        // that day's words still equal its final total minus the total before it.
                        foundDay.dayWordCount += (wordCount - foundDay.totalWordCount);
                        foundDay.totalWordCount = wordCount;
                        previousTotal = wordCount;
                    }
                    else
                    {
                        DayData newDay = new DayData();
                        newDay.day = day;

                        if (first == DateTime.MinValue)
                        {
                            first = day;
                        }

                        if (last < DateTime.MaxValue)
                        {
                            last = day;
                        }

                        newDay.totalWordCount = wordCount;
                        newDay.dayWordCount = (wordCount - previousTotal);
                        dayData.Add(newDay);
                        previousTotal = wordCount;
                    }

                }
            }

            dr.Close();

            //dayData now contains the totals for each day in sorted order 
            retStr += "<tr>" + makeTD("Total:") + makeTD(previousTotal.ToString()) + "</tr>";
            TimeSpan t = last.Subtract(first);
            int avgCount = 0;

            // The check guards the division when no rows were parsed, and the average then stays
            // 0.
            if (dayData.Count > 0)
            {
                avgCount = previousTotal / dayData.Count;
            }

            retStr += "<tr>" + makeTD("Average:") + makeTD(avgCount.ToString()) + "</tr>";
            retStr += "</table>";

            retStr += "<br><br>";
            retStr += BuildCalendarTable(dayData);

            retStr += "</div></body></html>";

            return retStr;
        }

        /// <summary>
        /// Counts every word in the documents marked for the manuscript under the Story folder,
        /// both exactly as written and in lower case, and sorts each list by count, highest first.
        /// There is one row per distinct exact word. The lower-case list is never longer, so
        /// missing cells are filled with blanks. Words ending in ly are highlighted. The percentage
        /// is usage over all words, so 3 uses out of 2000 show as 0.150 %.
        /// </summary>
        String BuildWordUsageTable()
        {
            //Build the complete list of docs
            List<SBDocument> documents = new List<SBDocument>();
            BuildDocummentArrayFromRoot((int)Folders.Story, documents, false);

            Dictionary<String, int> words = new Dictionary<String, int>();
            Dictionary<String, int> wordsNoCase = new Dictionary<String, int>();
            int wordCount = 0;

            RichTextBoxEx rtb = new RichTextBoxEx();

            foreach (SBDocument doc in documents)
            {
                rtb.Clear();
                // Each body is loaded as RTF into the control so its plain Text can be split into
                // words.
                rtb.SetRTF(doc.Body);
                List<String> docWords = doc.GetWords(rtb.Text);
                wordCount += docWords.Count;

                foreach (String word in docWords)
                {
                    if (words.ContainsKey(word))
                    {
                        words[word]++;
                    }
                    else
                    {
                        words.Add(word, 1);
                    }

                    if (wordsNoCase.ContainsKey(word.ToLower()))
                    {
                        wordsNoCase[word.ToLower()]++;
                    }
                    else
                    {
                        wordsNoCase.Add(word.ToLower(), 1);
                    }
                }
            }

            List<KeyValuePair<String, int>> pairs = new List<KeyValuePair<string, int>>(words);

            pairs.Sort(
                delegate(KeyValuePair<String, int> firstPair,
                         KeyValuePair<String, int> nextPair)
                {
                    return -firstPair.Value.CompareTo(nextPair.Value);
                }
            );

            List<KeyValuePair<String, int>> pairsNoCase = new List<KeyValuePair<string, int>>(wordsNoCase);

            pairsNoCase.Sort(
                delegate(KeyValuePair<String, int> firstPair,
                         KeyValuePair<String, int> nextPair)
                {
                    return -firstPair.Value.CompareTo(nextPair.Value);
                }
            );

            System.Text.StringBuilder html = new System.Text.StringBuilder();

            html.Append("<table style=\"border-collapse: collapse; margin: 1px; width: auto;\">" + "<tr>");
            html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">Word</td>");
            html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">Usages</td>");
            html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">%</td>");
            html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">  </td>");
            html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">Word (No Case)</td>");
            html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">Usages</td>");
            html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">%</td>");
            html.Append("</tr>");

            for (int i = 0, pairsLen = pairs.Count, pairsNoCaseLen = pairsNoCase.Count; i < pairsLen; i++)
            {
                String color = "";

                html.Append("<tr>");
                KeyValuePair<String, int> pair;

                //handle the case sensitive columns
                pair = pairs[i];

                if (pair.Key.EndsWith("ly", StringComparison.CurrentCultureIgnoreCase))
                {
                    color = "bgcolor=\"#80ff80\" ";
                }
                else
                {
                    color = "";
                }

                html.Append("<td " + color + tdstyle + ">" + pair.Key + "</td>");
                html.Append("<td " + color + tdstyle + ">" + pair.Value + "</td>");
                html.Append("<td " + color + tdstyle + ">" + (pair.Value/(float)wordCount).ToString("P03") + "</td>");
                html.Append("<td " + tdstyle + ">  </td>");

                //handle the non case sensitive columns
                if (i < pairsNoCaseLen)
                {
                    pair = pairsNoCase[i];

                    if (pair.Key.EndsWith("ly", StringComparison.CurrentCultureIgnoreCase))
                    {
                        color = "bgcolor=\"#80ff80\" ";
                    }
                    else
                    {
                        color = "";
                    }

                    html.Append("<td " + color + tdstyle + ">" + pair.Key + "</td>");
                    html.Append("<td " + color + tdstyle + ">" + pair.Value + "</td>");
                    html.Append("<td " + color + tdstyle + ">" + (pair.Value / (float)wordCount).ToString("P03") + "</td>");
                }
                else
                {
                    html.Append("<td " + tdstyle + "></td>");
                    html.Append("<td " + tdstyle + "></td>");
                    html.Append("<td " + tdstyle + "></td>");
                }

                html.Append("</tr>");
            }

            html.Append("</table>");
            rtb.Dispose();
            return html.ToString();
        }

        /// <summary>
        /// One calendar day: the project total at its end and the words written that day.
        /// </summary>
        private class DayData
        {
            public DateTime day;
            public int totalWordCount;
            public int dayWordCount;
        }

        /// <summary>
        /// Lays out weekly rows from the Sunday on or before the first recorded day, putting each
        /// day's count under its weekday and adding a weekly total. Days are matched by short date
        /// text in list order, so entries must be in ascending date order. Weeks with no entries
        /// become empty rows. The loop stops when all entries are placed or the week just built
        /// runs past now.
        /// </summary>
        String BuildCalendarTable(List<DayData> days)
        {
            if (days != null && days.Count > 0)
            {
                DayData ddStart = days[0];
                DateTime start = ddStart.day;

                while (start.DayOfWeek != DayOfWeek.Sunday)
                {
                    start = start.AddDays(-1);
                }

                System.Text.StringBuilder html = new System.Text.StringBuilder();

                //build the calendar
                html.Append("<table style=\"border-collapse: collapse; margin: 1px; width: auto;\">" + "<tr>");
                html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">Start Day</td>");
                html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">" + DayOfWeek.Sunday + "</td>");
                html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">" + DayOfWeek.Monday + "</td>");
                html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">" + DayOfWeek.Tuesday + "</td>");
                html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">" + DayOfWeek.Wednesday + "</td>");
                html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">" + DayOfWeek.Thursday + "</td>");
                html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">" + DayOfWeek.Friday + "</td>");
                html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">" + DayOfWeek.Saturday + "</td>");
                html.Append("<td bgcolor=\"#80ff80\" " + tdstyle + ">Weekly Total</td>");
                html.Append("</tr>");

                int daysIndex = 0;

                while (daysIndex < days.Count)
                {
                    System.Text.StringBuilder week = new System.Text.StringBuilder();
                    int weekTotal = 0;
                    bool hasEntries = false;

                    week.Append("<tr>");
                    week.Append("<td bgcolor=\"#fafe64\" " + tdstyle + ">" + start.ToShortDateString() + "</td>");

                    for (int i = 0; i < 7; i++)
                    {
                        week.Append("<td " + tdstyle + ">");

                        if (daysIndex < days.Count &&
                            start.ToShortDateString() == days[daysIndex].day.ToShortDateString())
                        {
                            week.Append(days[daysIndex].dayWordCount);
                            weekTotal += days[daysIndex].dayWordCount;
                            hasEntries = true;

                            if (daysIndex < days.Count)
                            {
                                daysIndex++;
                            }
                        }
                        else
                        {
                            week.Append("&nbsp;");
                        }

                        week.Append("</td>");
                        start = start.AddDays(1);
                    }

                    week.Append("<td bgcolor=\"#bbbbff\" " + tdstyle + ">" + weekTotal + "</td>");
                    week.Append("</tr>");

                    if (hasEntries)
                    {
                        html.Append(week);
                    }
                    else
                    {
                        html.Append("<tr>" + "</tr>");
                    }

                    if (start > DateTime.Now)
                    {
                        break;
                    }
                }

                html.Append("</table>");

                return html.ToString();
            }

            return "";
        }

        public bool DisplaySessionWordCountText
        {
            get
            {
                return mDisplaySessionWordCountText;
            }
            set
            {
                mDisplaySessionWordCountText = value;
            }
        }

        public int ProjectSettingsPage
        {
            get
            {
                return m_projectSettingsPage;
            }
            set
            {
                m_projectSettingsPage = value;
            }
        }

        /// <summary>
        /// Sets the cover image of one story in the live stories table. Errors go to
        /// Program.HandleException.
        /// </summary>
        public void SetCoverImage(int storyId, int imgId)
        {
            String queryStr = "update stories set coverimg=@imgid where id=@storyid";
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = queryStr;
            cmd.Parameters.Add(new SQLiteParameter("@imgid", imgId));
            cmd.Parameters.Add(new SQLiteParameter("@storyid", storyId));

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Program.HandleException(ex, queryStr);
            }
        }

        /// <summary>
        /// Same as SetCoverImage, but for the scene separator image.
        /// </summary>
        public void SetSeparatorImage(int storyId, int imgId)
        {
            String queryStr = "update stories set separatorimg=@imgid where id=@storyid";
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = queryStr;
            cmd.Parameters.Add(new SQLiteParameter("@imgid", imgId));
            cmd.Parameters.Add(new SQLiteParameter("@storyid", storyId));

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Program.HandleException(ex, queryStr);
            }
        }

        /// <summary>
        /// Kept as a project property. Reading it creates the row with 0 when it is missing, and a
        /// value that is not a number reads as 0.
        /// </summary>
        public int CoverImageId
        {
            get
            {
                return LoadIntValue("coverImageId", 0);
            }
            set
            {
                SetPropertyValue("coverImageId", value.ToString());
            }
        }

        public int SceneSeparatorImageId
        {
            get
            {
                return LoadIntValue("sceneSeparatorImageId", 0);
            }
            set
            {
                SetPropertyValue("sceneSeparatorImageId", value.ToString());
            }
        }

        /// <summary>
        /// SmartQuotesChanged fires only when the value actually changes, so assigning the current
        /// value again raises nothing.
        /// </summary>
        public bool SmartQuotes
        {
            get
            {
                return mSmartQuotes;
            }
            set
            {
                if (mSmartQuotes != value)
                {
                    mSmartQuotes = value;

                    if (SmartQuotesChanged != null)
                    {
                        SmartQuotesChanged(mSmartQuotes);
                    }
                }
            }
        }

        /// <summary>
        /// Answers from the list built by the last UpdateTrashList, not from the database.
        /// </summary>
        public bool IsInTrash(int id)
        {
            return m_trashList.Contains(id);
        }

        /// <summary>
        /// A call with the Trash id clears the list, and the recursion then adds each level's
        /// children before going deeper. Recursive calls pass child ids, so they add without
        /// clearing. For example, Trash holding document 20, which has child 21, gives the list 20,
        /// 21.
        /// </summary>
        public void UpdateTrashList(int parent = (int)Folders.Trash)
        {
            if (parent == (int)Folders.Trash)
            {
                m_trashList.Clear();
            }

            List<int> children = GetChildrenOf(parent);

            m_trashList.AddRange(children);

            foreach (int child in children)
            {
                UpdateTrashList(child);
            }
        }
    }
}
