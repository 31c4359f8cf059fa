/*
 * SBDocument keeps one row of the documents table in memory and writes changes back through
 * SQLite. OpenDocument or CreateDocument sets m_id, and every later save or setting update targets
 * that row. Property setters record two kinds of change: content (m_dirty) and settings
 * (m_settingsDirty). SaveDocument uses those flags to choose between a full update, an update
 * without the body, a settings-only update, or no write at all. Most prepared commands are cached
 * in static fields on Program and shared by every instance. A picture is stored as a row in the
 * binaries table that binid points to, and the class also has word-splitting and word-counting
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data.SQLite;

namespace storybox
{
    public partial class SBDocument
    {
        /// <summary>
        /// Each change event is raised from its property setter only when the new value differs
        /// from the old one, after the field and dirty flag are updated.
        /// </summary>
        public delegate void TitleChangedHandler(SBDocument sender);
        public event TitleChangedHandler TitleChanged;

        public delegate void SynopsisChangedHandler(SBDocument sender);
        public event SynopsisChangedHandler SynopsisChanged;

        public delegate void BodyChangedHandler(SBDocument sender);
        public event BodyChangedHandler BodyChanged;

        public delegate void IncludeChangedHandler(SBDocument sender);
        public event IncludeChangedHandler IncludeChanged;

        public delegate void PreserveFormatChangedHandler(SBDocument sender);
        public event PreserveFormatChangedHandler PreserveFormatChanged;

        /// <summary>
        /// These numeric values are what the type column stores, and m_doctype holds the raw
        /// number. Renumbering a member would make rows already saved be read as a different type.
        /// </summary>
        public enum DocumentTypes
        {
            Document = 1,
            Chapter = 2,
            Scene = 3, 
            Character = 4,
            Location = 5,
            Item = 6,
            Story = 7,
            CharacterRoot = 8,
            LocationRoot = 9,
            ItemRoot = 10,
            NotesRoot = 11,
            Trash = 12,
            Act = 13,
            Picture = 14,
            Size = 15
        };

        /// <summary>
        /// The views of a document, numbered as the tab pages left after SetDocument and as
        /// Program.DefaultDocumentView.
        /// </summary>
        public enum DocumentViews { DocumentView = 0, StoryBoardView = 1, OutlineView = 2 };
        /// <summary>
        /// Indexed directly by the DocumentTypes value, so entry 1 is Document and entry 0 covers
        /// an m_doctype still at its initial 0.
        /// </summary>
        private static string[] mDocTypeNames = {
            "Unknown",
            "Document",
            "Chapter",
            "Scene", 
            "Character",
            "Location",
            "Item",
            "Story",
            "Character Folder",
            "Location Folder",
            "Item Folder",
            "Box Of Notes Folder",
            "Trash",
            "Act",
            "Image"
        };

        /// <summary>
        /// Each member's position is its index into saveSettingCmd, and count sizes that array. A
        /// member added before count therefore gets its own slot automatically.
        /// </summary>
        public enum DocSetting
        {
            Parent,
            Precedence,
            Include,
            PageBreak,
            DocType,
            Status,
            PreserveFormatting,
            LastView,
            Title,
            ScrollPos,
            BinID,
            StoryID,
            count
        };

        /// <summary>
        /// One cached single-column update command per DocSetting, held by this instance rather
        /// than on Program. SaveSetting empties it when the connection check fails, so the commands
        /// are rebuilt.
        /// </summary>
        private SQLiteCommand [] saveSettingCmd = new SQLiteCommand[(int)DocSetting.count];

        /// <summary>
        /// Casts the enum straight to an index into mDocTypeNames, so Chapter (2) gives "Chapter".
        /// </summary>
        public static string GetDocumentTypeName( DocumentTypes docType)
        {
            return mDocTypeNames[(int)docType];
        }

        /// <summary>
        /// Uses the raw m_doctype as the index, so a new, unsaved instance with type 0 reports
        /// "Unknown".
        /// </summary>
        public string DocumentTypeName
        {
            get 
            { return mDocTypeNames[m_doctype]; }
        }


        // body of text
        private string m_body = "";
        /// <summary>
        /// Notes and tags are plain strings that only the full and lazy saves write. SaveSettings
        /// and SaveSetting never touch them.
        /// </summary>
        private string m_notes = "";
        private string m_synopsis = "";
        private string m_title = "";
        private string m_tags = "";
        /// <summary>
        /// m_dirty marks content changes: title, body, synopsis, notes, tags and word count.
        /// m_settingsDirty marks row settings such as parent, precedence, flags, type, status, view
        /// and scroll position. SaveDocument picks its statement from the pair.
        /// </summary>
        bool m_dirty = false;
        bool m_settingsDirty = false;
        /// <summary>
        /// While true, the body has not been read. The Body getter fetches it, and SaveDocument
        /// switches to the update that leaves the body column alone.
        /// </summary>
        private bool m_lazyLoadBody = false;

        /// <summary>
        /// These stay at the construction time until OpenDocument reads the stored dates. Saves set
        /// date_modified in the database but do not refresh m_modified.
        /// </summary>
        private DateTime m_added = DateTime.Now;
        private DateTime m_modified = DateTime.Now;

        /// <summary>
        /// Set only by the instance that first builds the shared open command. Later calls find the
        /// parameter by name on Program.openCmd.
        /// </summary>
        private SQLiteParameter openId;

        private int m_id = 0;
        private int m_parent = 0;
        private int mStoryID = 0;
        private int m_precedence = 0;
        /// <summary>
        /// Include, page break and preserve-format flags are kept as 0 or 1 ints, matching what the
        /// columns store and what the commands bind.
        /// </summary>
        private int m_include = 0;
        private int m_pageBreak = 0;
        private int m_preserveFormat = 0;
        private int m_doctype = 0;
        private int m_status = 0;
        private int m_wordCount = 0;
        /// <summary>
        /// Starts at -1 until a stored value is loaded or LastView is set.
        /// </summary>
        private int m_lastview = -1;
        /// <summary>
        /// Id of the row in the binaries table holding this document's picture. 0 means no picture,
        /// and the picture code only queries when it is above 0.
        /// </summary>
        private int m_binid = 0;
        private Image m_image = null;
        /// <summary>
        /// Held only in memory. None of the save statements here write it.
        /// </summary>
        private List<int> m_outlineExpansionList = null;

        /// <summary>
        /// Selection start and length are plain in-memory values with no dirty flag. ScrollPos is
        /// saved with the settings.
        /// </summary>
        private int m_selStart = 0;
        private int m_selLen = 0;
        private int m_scrollPos = 0;

        public bool Dirty
        {
            get 
            { return m_dirty; }
        }

        public bool SettingsDirty
        {
            get
            { return m_settingsDirty; }
        }

        /// <summary>
        /// Inserts a new row and fills the fields from the arguments plus the project's per-type
        /// defaults. It then reads back the new id and saves. It returns true only when exactly one
        /// row was inserted, and false with no insert when there is no project connection.
        /// </summary>
        public bool CreateDocument(int parent, int precedence, string title, DocumentTypes docType, int storyId)
        {
            // The return value is ignored here. The null check on projectConnection below is what
            // decides whether anything is inserted.
            Program.VerifyProjectConnectionState();

            int executed = 0;
            if (Program.projectConnection != null )
            {
                m_title = title;
                m_parent = parent;
                mStoryID = storyId;
                m_precedence = precedence;
                // The defaults are assigned to the fields directly, not through the setters, so no
                // dirty flag is set and no change event fires while the row is being built.
                m_include = Program.Project.DefaultDocumentProperties.ForDocType(docType).Include;
                m_doctype = (int)docType;
                m_status = Program.Project.DefaultDocumentProperties.ForDocType(docType).Status;
                m_pageBreak = Program.Project.DefaultDocumentProperties.ForDocType(docType).PageBreakBefore;
                m_preserveFormat = Program.Project.DefaultDocumentProperties.ForDocType(docType).PreserveFormat;

                // The $title parameter uses a different prefix from the rest. The lookups below
                // use the same "$title" name, so the two must stay in step. Both dates are set by
                // SQLite's date('now'), and the text columns start as empty strings.
                string createStatement = 
"insert into documents (parent, precedence, date_added, date_modified, " +
"title, body, synopsis, notes, tags, msinclude, type, page_break, "
+ "preserve_formatting, status, storyid) values (@parent, @precedence, date('now'), date('now'), $title, '', '', '', '', @msinclude, @doctype, @page_break, @preserve_formatting, @status, @storyid)";

                // The command and its nine parameters are created once and kept on Program. Every
                // later CreateDocument only rebinds the values.
                if (Program.createCmd == null )
                {
                    Program.createCmd = Program.projectConnection.CreateCommand();
                    Program.createCmd.CommandText = createStatement;
                    SQLiteParameter pParent = new SQLiteParameter("@parent");
                    SQLiteParameter pPrecedence = new SQLiteParameter("@precedence");
                    SQLiteParameter pTitle = new SQLiteParameter("$title");
                    SQLiteParameter pInclude = new SQLiteParameter("@msinclude");
                    SQLiteParameter pDocType = new SQLiteParameter("@doctype");

                    Program.createCmd.Parameters.Add(pParent);
                    Program.createCmd.Parameters.Add(pPrecedence);
                    Program.createCmd.Parameters.Add(pTitle);
                    Program.createCmd.Parameters.Add(pInclude);
                    Program.createCmd.Parameters.Add(pDocType);
                    Program.createCmd.Parameters.Add(new SQLiteParameter("@preserve_formatting"));
                    Program.createCmd.Parameters.Add(new SQLiteParameter("@page_break"));
                    Program.createCmd.Parameters.Add(new SQLiteParameter("@status"));
                    Program.createCmd.Parameters.Add(new SQLiteParameter("@storyid"));
                }


                Program.createCmd.Parameters["@parent"].Value = m_parent;
                Program.createCmd.Parameters["@precedence"].Value = m_precedence;
                Program.createCmd.Parameters["$title"].Value = m_title;
                Program.createCmd.Parameters["@msinclude"].Value = m_include;
                Program.createCmd.Parameters["@doctype"].Value = m_doctype;
                Program.createCmd.Parameters["@preserve_formatting"].Value = m_preserveFormat;
                Program.createCmd.Parameters["@page_break"].Value = m_pageBreak;
                Program.createCmd.Parameters["@status"].Value = m_status;
                Program.createCmd.Parameters["@storyid"].Value = mStoryID;

                executed = Program.createCmd.ExecuteNonQuery();

                // The new id is taken as the largest id in the table right after the insert. If
                // the query returns no row, m_id keeps its earlier value.
                if (executed == 1)
                {
                    SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                    cmd.CommandText = "select max(id) from documents";
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        m_id = reader.GetInt32(0);
                    }
                    reader.Close();

                    // A story is its own story: StoryID becomes the new id, which is also the key
                    // the Title setter uses in Program.Project.Stories, and a story is always
                    // included. Both go through setters, so they mark settings dirty only if they
                    // change a value.
                    if (RealDocType == DocumentTypes.Story)
                    {
                        StoryID = m_id;
                        Include = true;
                    }

                    // Only the settings flag can be set at this point. SaveDocument then goes to
                    // SaveSettings to write the story id and include flag, or writes nothing when
                    // neither changed.
                    SaveDocument();
                }
            }
            return executed == 1;
        }

        /// <summary>
        /// Reads a text column by name and turns a database NULL into "", so the string fields are
        /// never null after a load.
        /// </summary>
        private string GetStringParameter(SQLiteDataReader reader, string column)
        {

            int ordinal = reader.GetOrdinal(column);

            if (!reader.IsDBNull(ordinal))
            {
                return reader.GetString(ordinal);
            }

            return "";
        }

        /// <summary>
        /// Loads every field of the row with this id. Returns false, after reporting the error, if
        /// the query or a column read fails.
        /// </summary>
        public bool OpenDocument(int id)
        {
            // A single row is read through the shared Program.openCmd. If the id matches no row,
            // the loop body never runs: m_id still becomes id, the other fields keep their old
            // values, and the method returns true.
            Program.VerifyProjectConnectionState();

            string selectStatement;

            // The select command is built once per program run and shared by all instances. Only
            // the @id value changes per call.
            if (Program.openCmd == null)
            {
                selectStatement = "select * from documents where id = @id";

                Program.openCmd = Program.projectConnection.CreateCommand();
                Program.openCmd.CommandText = selectStatement;

                openId = new SQLiteParameter("@id");
                Program.openCmd.Parameters.Add(openId);
            }

            Program.openCmd.Parameters["@id"].Value = id;

            // Set before the query runs, so the instance takes the requested id even when the read
            // then fails.
            m_id = id;

            SQLiteDataReader reader = null;

            try
            {
                reader = Program.openCmd.ExecuteReader();

                // Columns are found by name, so their order in the table does not matter. The
                // integer columns are read without NULL checks, unlike the text columns that go
                // through GetStringParameter.
                while (reader.Read())
                {
                    int parentOrdinal = reader.GetOrdinal("parent");
                    m_parent = reader.GetInt32(parentOrdinal);
                    m_title = GetStringParameter(reader, "title");
                    m_body = GetStringParameter(reader, "body");
                    m_synopsis = GetStringParameter(reader, "synopsis");
                    m_notes = GetStringParameter(reader, "notes");
                    m_tags = GetStringParameter(reader, "tags");
                    m_added = reader.GetDateTime(reader.GetOrdinal("date_added"));
                    m_modified = reader.GetDateTime(reader.GetOrdinal("date_modified"));
                    m_precedence = reader.GetInt32(reader.GetOrdinal("precedence"));
                    // msinclude is read as a boolean and stored back as 1 or 0. That keeps the
                    // Include setter's comparison with 1 valid.
                    m_include = (reader.GetBoolean(reader.GetOrdinal("msinclude"))) ? 1 : 0;
                    m_pageBreak = reader.GetInt32(reader.GetOrdinal("page_break"));
                    m_preserveFormat = reader.GetInt32(reader.GetOrdinal("preserve_formatting"));
                    m_doctype = reader.GetInt32(reader.GetOrdinal("type"));
                    m_status = reader.GetInt32(reader.GetOrdinal("status"));
                    m_wordCount = reader.GetInt32(reader.GetOrdinal("wordcount"));
                    m_lastview = reader.GetInt32(reader.GetOrdinal("lastview"));
                    m_scrollPos = reader.GetInt32(reader.GetOrdinal("scrollpos"));
                    m_binid = reader.GetInt32(reader.GetOrdinal("binid"));
                    mStoryID = reader.GetInt32(reader.GetOrdinal("storyid"));
                }

                reader.Close();
            }
            catch (Exception ex)
            {
                Program.HandleException(ex, Program.openCmd.CommandText);
                return false;
            }
            finally
            {
                if( reader != null )
                {
                    reader.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Writes one column for this row straight away, without touching either dirty flag. A
        /// failed update is reported through Program.HandleException with the column and value, and
        /// the method returns true either way.
        /// </summary>
        public bool SaveSetting(DocSetting setting )
        {
            // A failed connection check drops every cached command of this instance, so the code
            // below creates fresh ones from Program.projectConnection.
            if (!Program.VerifyProjectConnectionState())
            {
                for (int i = 0; i < saveSettingCmd.Length; i++)
                {
                    saveSettingCmd[i] = null;
                }
            }
            
            object value = null;
            string field = "";

            int index = (int)setting;

            // Maps the setting to its column name and current field value. The column name is
            // built into the SQL text, while the value is bound as a parameter.
            switch (setting)
            {
                case DocSetting.Title:
                            field = "title";
                            value = m_title;
                            break;
                case DocSetting.Parent:
                            field = "parent";
                            value = m_parent;
                            break;
                case DocSetting.Precedence:
                            field = "precedence";
                            value = m_precedence;
                            break;
                case DocSetting.Include:
                            field = "msinclude";
                            value = m_include;
                            break;
                case DocSetting.PageBreak:
                            field = "page_break";
                            value = m_pageBreak;
                            break;
                case DocSetting.DocType:
                            field = "type";
                            value = m_doctype;
                            break;
                case DocSetting.Status:
                            field = "status";
                            value = m_status;
                            break;
                case DocSetting.PreserveFormatting:
                            field = "preserve_formatting";
                            value = m_preserveFormat;
                            break;
                case DocSetting.LastView:
                            field = "lastview";
                            value = m_lastview;
                            break;
                case DocSetting.ScrollPos:
                            field = "scrollpos";
                            value = m_scrollPos;
                            break;
                case DocSetting.BinID:
                            field = "binid";
                            value = m_binid;
                            break;
                case DocSetting.StoryID:
                            field = "storyid";
                            value = mStoryID;
                            break;
            }

            // The command for a setting is built the first time that setting is saved. For
            // example, SaveSetting(DocSetting.BinID) fills slot 10 with "update documents set
            // binid=@svalue where id = @id".
            if (saveSettingCmd[index] == null)
            {
                string updateStatement = "update documents set " + field + "=@svalue where id = @id";

                saveSettingCmd[index] = Program.projectConnection.CreateCommand();
                saveSettingCmd[index].CommandText = updateStatement;

                saveSettingCmd[index].Parameters.Add(new SQLiteParameter("@svalue"));
                saveSettingCmd[index].Parameters.Add(new SQLiteParameter("@id"));
            }

            // Both values are rebound on every call, so the cached command always targets the
            // current m_id.
            saveSettingCmd[index].Parameters["@svalue"].Value = value;
            saveSettingCmd[index].Parameters["@id"].Value = m_id;

            try
            {
                saveSettingCmd[index].ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Program.HandleException(e, "Saving setting:" + field + "(" + saveSettingCmd[index].Parameters["@svalue"].Value + ")");
            }

            return true;
        }

        /// <summary>
        /// Writes only the settings columns: parent, precedence, include, page break, type, status,
        /// preserve formatting, last view, scroll position and story id. Title, text fields, word
        /// count and binid are not written, and m_dirty is left as it is.
        /// </summary>
        public bool SaveSettings()
        {
            // Nothing has changed in the settings since the last save, so no statement is run.
            if (!m_settingsDirty)
                return true;

            Program.VerifyProjectConnectionState();

            string updateStatement;

            // Shared on Program like the other cached commands. The parameter names here
            // (@pagebreak, @preserveformat) must match the lookups below.
            if (Program.saveDocSettingsCmd == null)
            {
                updateStatement = "update documents set parent=@parent, precedence=@precedence, "
                    + "msinclude=@msinclude, page_break=@pagebreak, type=@doctype, status=@status, "
                    + "preserve_formatting=@preserveformat, lastview=@lastview, scrollpos=@scrollpos, storyid=@storyid where id = @id";

                Program.saveDocSettingsCmd = Program.projectConnection.CreateCommand();
                Program.saveDocSettingsCmd.CommandText = updateStatement;

                Program.saveDocSettingsCmd.Parameters.Add(new SQLiteParameter("@parent"));
                Program.saveDocSettingsCmd.Parameters.Add(new SQLiteParameter("@id"));
                Program.saveDocSettingsCmd.Parameters.Add(new SQLiteParameter("@precedence"));
                Program.saveDocSettingsCmd.Parameters.Add(new SQLiteParameter("@msinclude"));
                Program.saveDocSettingsCmd.Parameters.Add(new SQLiteParameter("@pagebreak"));
                Program.saveDocSettingsCmd.Parameters.Add(new SQLiteParameter("@doctype"));
                Program.saveDocSettingsCmd.Parameters.Add(new SQLiteParameter("@status"));
                Program.saveDocSettingsCmd.Parameters.Add(new SQLiteParameter("@preserveformat"));
                Program.saveDocSettingsCmd.Parameters.Add(new SQLiteParameter("@lastview"));
                Program.saveDocSettingsCmd.Parameters.Add(new SQLiteParameter("@scrollpos"));
                Program.saveDocSettingsCmd.Parameters.Add(new SQLiteParameter("@storyid"));
            }

            SQLiteCommand cmd = Program.saveDocSettingsCmd;
            SQLiteParameterCollection pars = cmd.Parameters;

            pars["@parent"].Value = m_parent;
            pars["@id"].Value = m_id;
            pars["@precedence"].Value = m_precedence;
            pars["@msinclude"].Value = m_include;
            pars["@pagebreak"].Value = m_pageBreak;
            pars["@doctype"].Value = m_doctype;
            pars["@status"].Value = m_status;
            pars["@preserveformat"].Value = m_preserveFormat;
            pars["@lastview"].Value = m_lastview;
            pars["@scrollpos"].Value = m_scrollPos;
            pars["@storyid"].Value = mStoryID;

            Program.saveDocSettingsCmd.ExecuteNonQuery();

            // Only cleared after ExecuteNonQuery returns. An exception from the update leaves the
            // flag set and reaches the caller.
            m_settingsDirty = false;
            return true;
        }

        /// <summary>
        /// Does the full save without the body column, so a body that was never loaded stays as
        /// stored. It also sets date_modified to the current date in SQLite.
        /// </summary>
        public bool SaveDocumentNoLoadedBody()
        {
            Program.VerifyProjectConnectionState();

            string updateStatement;

            if (Program.saveLazyCmd == null)
            {
                updateStatement = "update documents set parent=@parent, precedence=@precedence, "
                    + "title=$title, synopsis=$synopsis, notes=$notes, tags=$tags, date_modified=date('now'), "
                    + "msinclude=@msinclude, page_break=@pagebreak, type=@doctype, status=@status, "
                    + "wordcount=@wordcount, preserve_formatting=@preserveformat,"
                    + "lastview=@lastview,scrollpos=@scrollpos,binid=@binid,storyid=@storyid where id = @id";

                Program.saveLazyCmd = Program.projectConnection.CreateCommand();
                Program.saveLazyCmd.CommandText = updateStatement;

                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("@parent"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("$title"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("$synopsis"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("$notes"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("$tags"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("@id"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("@precedence"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("@msinclude"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("@pagebreak"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("@doctype"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("@status"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("@preserveformat"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("@wordcount"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("@lastview"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("@scrollpos"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("@binid"));
                Program.saveLazyCmd.Parameters.Add(new SQLiteParameter("@storyid"));
            }

            SQLiteCommand cmd = Program.saveLazyCmd;
            SQLiteParameterCollection pars = cmd.Parameters;

            // The statement runs only when content or settings are dirty. Afterwards both flags
            // are cleared, because every column except the body was written.
            if (m_dirty || m_settingsDirty)
            {
                pars["@parent"].Value = m_parent;
                pars["$title"].Value = m_title;
                pars["$synopsis"].Value = m_synopsis;
                pars["$notes"].Value = m_notes;
                pars["$tags"].Value = m_tags;
                pars["@id"].Value = m_id;
                pars["@precedence"].Value = m_precedence;
                pars["@msinclude"].Value = m_include;
                pars["@pagebreak"].Value = m_pageBreak;
                pars["@doctype"].Value = m_doctype;
                pars["@status"].Value = m_status;
                pars["@preserveformat"].Value = m_preserveFormat;
                pars["@wordcount"].Value = m_wordCount;
                pars["@lastview"].Value = m_lastview;
                pars["@scrollpos"].Value = m_scrollPos;
                pars["@binid"].Value = m_binid;
                pars["@storyid"].Value = mStoryID;

                cmd.ExecuteNonQuery();
                m_dirty = false;
                m_settingsDirty = false;

            }

            return true;
        }

        /// <summary>
        /// Chooses the smallest write: the update without the body while the body is not loaded,
        /// the settings-only update when only settings changed, and otherwise the full update when
        /// anything is dirty.
        /// </summary>
        public bool SaveDocument()
        {
            // This test comes before the connection check so that a body which was never read is
            // never written back as the empty m_body.
            if (m_lazyLoadBody)
                return SaveDocumentNoLoadedBody();

            if (!Program.VerifyProjectConnectionState())
                return false;

            // Only settings changed, so the text columns and date_modified are left alone.
            if (m_settingsDirty && !m_dirty)
            {
                return SaveSettings();
            }

            string updateStatement;

            // Built once with eighteen parameters. The SQL and the Parameters.Add list must name
            // the same parameters as the binding block below.
            if (Program.saveCmd == null)
            {
                updateStatement = "update documents set parent=@parent, precedence=@precedence, "
                    + "title=$title, body=$body, synopsis=$synopsis, notes=$notes, tags=$tags, date_modified=date('now'), "
                    + "msinclude=@msinclude, page_break=@pagebreak, type=@doctype, status=@status, "
                    + "wordcount=@wordcount, preserve_formatting=@preserveformat,"
                    + "lastview=@lastview,scrollpos=@scrollpos,binid=@binid,storyid=@storyid where id = @id";

                Program.saveCmd = Program.projectConnection.CreateCommand();
                Program.saveCmd.CommandText = updateStatement;

                Program.saveCmd.Parameters.Add(new SQLiteParameter("@parent"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("$title"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("$body"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("$synopsis"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("$notes"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("$tags"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("@id"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("@precedence"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("@msinclude"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("@pagebreak"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("@doctype"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("@status"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("@preserveformat"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("@wordcount"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("@lastview"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("@scrollpos"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("@binid"));
                Program.saveCmd.Parameters.Add(new SQLiteParameter("@storyid"));
            }

            SQLiteCommand cmd = Program.saveCmd;
            SQLiteParameterCollection pars = cmd.Parameters;

            // When neither flag is set, the method returns true without touching the database.
            if (m_dirty || m_settingsDirty)
            {
                pars["@parent"].Value = m_parent;
                pars["$title"].Value = m_title;
                pars["$body"].Value = m_body;
                pars["$synopsis"].Value = m_synopsis;
                pars["$notes"].Value = m_notes;
                pars["$tags"].Value = m_tags;
                pars["@id"].Value = m_id;
                pars["@precedence"].Value = m_precedence;
                pars["@msinclude"].Value = m_include;
                pars["@pagebreak"].Value = m_pageBreak;
                pars["@doctype"].Value = m_doctype;
                pars["@status"].Value = m_status;
                pars["@preserveformat"].Value = m_preserveFormat;
                pars["@wordcount"].Value = m_wordCount;
                pars["@lastview"].Value = m_lastview;
                pars["@scrollpos"].Value = m_scrollPos;
                pars["@binid"].Value = m_binid;
                pars["@storyid"].Value = mStoryID;

                Program.saveCmd.ExecuteNonQuery();
                m_dirty = false;
                m_settingsDirty = false;

            }

            return true;
        }

        /// <summary>
        /// Callers that change content through the fields rather than the setters use this so the
        /// next SaveDocument writes the text columns.
        /// </summary>
        public void MarkDirty()
        {
            m_dirty = true;
        }

        /// <summary>
        /// Makes the next SaveDocument write at least the settings columns.
        /// </summary>
        public void MarkSettingsDirty()
        {
            m_settingsDirty = true;
        }

        /// <summary>
        /// Not forced, so documents that preserve formatting and pictures keep their fonts.
        /// </summary>
        public void ChangeBodyFont()
        {
            ChangeBodyFont(false);
        }

        /// <summary>
        /// Puts the body in the program's default document font, face and size, keeping each
        /// run's style. Without force, documents that keep their own formatting and pictures are
        /// left alone. The body changes, and becomes dirty, only if the font really changed.
        /// </summary>
        public void ChangeBodyFont(bool force)
        {
            // Reading Body here can trigger the lazy body load before the length is tested.
            if (Program.DocumentFont == null || Body.Length == 0 || (!force && (PreserveFormat || RealDocType == DocumentTypes.Picture)))
            {
                return;
            }

            // A hidden rich-text control does the work: load the RTF, select everything, set the
            // face and size, and read the RTF back.
            RichTextBoxEx rtb = new RichTextBoxEx();
            rtb.SetRTF(Body);
            // The RTF is captured after loading but before the font change. Differences that come
            // only from round-tripping through the control then do not count as a change.
            string unchanged = rtb.Rtf;
            rtb.SelectAll();
            rtb.SetSelectionFont(Program.DocumentFont.Name);
            rtb.SetSelectionFontSize(Program.DocumentFont.Size);
            // Assigning through Body marks the document dirty and raises BodyChanged, and only
            // when the font change altered the RTF.
            if (rtb.Rtf != unchanged)
            {
                Body = rtb.Rtf;
            }
            rtb.Dispose();
        }

        public int Parent
        {
            get
            { return m_parent; }
            set
            {
                if (m_parent != value)
                {
                    m_parent = value;
                    MarkSettingsDirty();
                }
            }
        }

        /// <summary>
        /// A title change counts as content, so it is saved by the full or lazy update and not by
        /// SaveSettings.
        /// </summary>
        public string Title
        {
            get
            { return m_title; }
            set
            {
                if (m_title != value)
                {
                    m_title = value;
                    MarkDirty();
                    // A story's title is mirrored into the project's story entry, looked up by the
                    // document id that CreateDocument made its StoryID, and committed at once.
                    if (RealDocType == DocumentTypes.Story)
                    {
                        Story s = Program.Project.Stories[ID];
                        if (s != null )
                        {
                            s.Title = m_title;
                            s.Commit();
                        }
                    }
                    if (TitleChanged != null)
                    {
                        TitleChanged(this);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches only the body column for the lazy-load case. On failure the error is reported and
        /// the lazy flag stays set, so the stored body is not saved over and the load is tried again.
        /// </summary>
        void LoadBody()
        {
            // Uses its own cached select for just the body column, so the rest of the fields are
            // not read again.
            Program.VerifyProjectConnectionState();

            if( Program.loadLazyCmd == null)
            {
                Program.loadLazyCmd = Program.projectConnection.CreateCommand();
                Program.loadLazyCmd.CommandText = "select body from documents where id = @id";
                Program.loadLazyCmd.Parameters.Add(new SQLiteParameter("@id"));
            }
            SQLiteCommand cmd = Program.loadLazyCmd;

            cmd.Parameters["@id"].Value = m_id;


            SQLiteDataReader reader = null;

            // make sure you do these two statements in 'try' due to the nature of the data store
            // may not be recoverable for all operations
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // The body is read with GetString without a NULL check. A NULL body would
                    // raise here and take the catch path.
                    m_body = reader.GetString(reader.GetOrdinal("body"));
                }
            }
            catch (Exception ex)
            {
                Program.HandleException(ex, cmd.CommandText);
                return;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            // Cleared only after a read that did not throw. From then on Body returns the field,
            // and SaveDocument writes the body column.
            m_lazyLoadBody = false;

        }

        public string Body
        {
            get
            { 
                // The first read of a lazily loaded document runs a query, and later reads return
                // the cached field.
                if( m_lazyLoadBody)
                {
                    LoadBody();
                }
                return m_body; }
            set
            {
                // Assigning the same string does nothing: no dirty flag and no BodyChanged.
                if (m_body != value)
                {
                    m_body = value;
                    MarkDirty();
                    if (BodyChanged != null)
                    {
                        BodyChanged(this);
                    }
                }
            }
        }

        public string Synopsis
        {
            get
            { return m_synopsis; }
            set
            {
                if (m_synopsis != value)
                {
                    m_synopsis = value;
                    MarkDirty();
                    if (SynopsisChanged != null)
                    {
                        SynopsisChanged(this);
                    }
                }
            }
        }

        public string Notes
        {
            get
            { return m_notes; }
            set
            {
                if (m_notes != value)
                {
                    m_notes = value;
                    MarkDirty();
                }
            }
        }

        public string Tags
        {
            get
            { return m_tags; }
            set
            {
                if (m_tags != value)
                {
                    m_tags = value;
                    MarkDirty();
                }
            }
        }

        public DateTime DateAdded
        {
            get
            { return m_added; }
        }

        public DateTime DateModified
        {
            get
            { return m_modified; }
        }

        public int LastView
        {
            get
            { return m_lastview; }
            set
            {
                if (m_lastview != value)
                {
                    m_lastview = value;
                    MarkSettingsDirty();
                }
            }
        }


        public int Precedence
        {
            get
            { return m_precedence; }
            set
            {
                if (m_precedence != value)
                {
                    m_precedence = value;
                    MarkSettingsDirty();
                }
            }
        }

        /// <summary>
        /// Any nonzero stored value reads as true, but the setter always writes 0 or 1.
        /// </summary>
        public bool Include
        {
            get
            { return m_include != 0; }
            set
            {
                // Compares against 1, so switching from stored 1 to true is not a change, while
                // switching to false stores 0, marks settings dirty and raises IncludeChanged.
                if ( ( m_include == 1) != value)
                {
                    m_include = (value) ? 1 : 0;
                    MarkSettingsDirty();
                    if (IncludeChanged != null)
                    {
                        IncludeChanged(this);
                    }
                }
            }
        }

        public bool PageBreak
        {
            get
            { return m_pageBreak != 0; }
            set
            {
                if ((m_pageBreak == 1) != value)
                {
                    m_pageBreak = (value) ? 1 : 0;
                    MarkSettingsDirty();
                }
            }
        }

        /// <summary>
        /// Word count is saved with content rather than settings, so changing it sets m_dirty and
        /// the next SaveDocument rewrites the text columns.
        /// </summary>
        public int WordCount
        {
            get
            { return m_wordCount; }
            set
            {
                if (value != m_wordCount)
                {
                    m_wordCount = value;
                    MarkDirty();
                }
            }
        }

        /// <summary>
        /// Reads the m_body field directly rather than Body, so a body that has not been lazily
        /// loaded counts as the field's current value. The count goes through CountWords, which
        /// also stores it in WordCount.
        /// </summary>
        public int CountWordsInBody()
        {
            RichTextBoxEx rtb = new RichTextBoxEx();
            rtb.SetRTF(m_body);
            rtb.CountWords();
            string pText = rtb.Text;
            rtb.Dispose();
            return CountWords(pText);
        }

        /// <summary>
        /// Counts words in any RTF string passed in, converting it to plain text with a hidden
        /// control. The result still replaces this document's WordCount.
        /// </summary>
        public int CountWordsRTF(string text)
        {
            RichTextBoxEx rtb = new RichTextBoxEx();
            rtb.SetRTF(text);
            string pText = rtb.Text;
            rtb.Dispose();
            return CountWords(pText);
        }

        /// <summary>
        /// Splits plain text into words made of letters and digits. The joiners - ' . @ / \ and one
        /// other listed character stay inside a word only when a letter or digit is on both sides,
        /// so "e-mail" stays whole.
        /// </summary>
        public List<string> GetWords(string text)
        {
            List<string> returnList = new List<string>();

            if( text == null || text.Length == 0 )
            {
                return returnList;
            }

            // The loop looks one character behind and one ahead. The positions before the text and
            // after its end act as spaces, so joiners at either edge are dropped.
            char[] chars = text.ToCharArray();
            string currWord = "";

            char prevLetter = ' ';
            char currLetter = ' ';
            char nextLetter = chars[0];

            for (int c = 1; c <= chars.Length; c++)
            {

                prevLetter = currLetter;
                currLetter = nextLetter;

                if (c < chars.Length)
                {
                    nextLetter = chars[c];
                }
                else
                {
                    nextLetter = ' ';
                }


                // A joiner without letters or digits on both sides is skipped but does not end the
                // word. For example, "ab.-cd" gives "abcd", because neither '.' nor '-' has a
                // letter on both sides.
                if (char.IsLetterOrDigit(currLetter))
                {
                    currWord = currWord + currLetter;
                }
                else if (currLetter == '-' || currLetter == '\'' || currLetter == 8217 || currLetter == '.' ||
                    currLetter == '@' || currLetter == '/' || currLetter == '\\' )
                {
                    if (char.IsLetterOrDigit(prevLetter)
                        && char.IsLetterOrDigit(nextLetter))
                    {
                        currWord = currWord + currLetter;
                    }
                }
                else if (currWord.Length > 0)
                {
                    returnList.Add(currWord);
                    currWord = "";
                }

            }

            // Adds the last word when the text ends inside a word.
            if (currWord.Length > 0)
            {
                returnList.Add(currWord);
            }

            return returnList;
        }

        /// <summary>
        /// Counts words in plain text and stores the count through WordCount, which marks the
        /// document dirty when it changes. Empty or null text stores and returns 0.
        /// </summary>
        public int CountWords(string text)
        {
            if (text == null || text.Length == 0)
            {
                WordCount = 0;
                return 0;
            }

            int count = 0;

            // True means the next letter, digit or punctuation mark starts a new word. Whitespace
            // and other characters set it back to true.
            bool inWord = true;

            char prevLetter = ' ';
            char currLetter = ' ';
            char nextLetter = text[0];

            for (int c = 1; c <= text.Length; c++)
            {

                prevLetter = currLetter;
                currLetter = nextLetter;

                if (c < text.Length)
                {
                    nextLetter = text[c];
                }
                else
                {
                    nextLetter = ' ';
                }


                // Punctuation counts as word material. For example, "Hi , there" gives 2: 'H'
                // starts word 1, the lone comma with spaces on both sides is not counted, and 't'
                // starts word 2.
                if (char.IsLetterOrDigit(currLetter) || char.IsPunctuation(currLetter))
                {
                    // A punctuation mark standing alone between whitespace, such as a dash between
                    // two words, is not a word. It leaves inWord true so the following word is
                    // still counted.
                    if (char.IsWhiteSpace(prevLetter) && char.IsPunctuation(currLetter) && char.IsWhiteSpace(nextLetter))
                    {
                        inWord = true;
                    }
                    else if (inWord)
                    {
                        count++;
                        inWord = false;
                    }
                }
                else
                {
                    inWord = true;
                }

            }

            // Goes through the setter so the stored count and the dirty flag follow the new value.
            // The return value reads back the field that was just set.
            WordCount = count;
            return m_wordCount;
        }

        /// <summary>
        /// Changing this flag affects ChangeBodyFont, which skips documents that keep their own
        /// formatting unless forced.
        /// </summary>
        public bool PreserveFormat
        {
            get
            { return m_preserveFormat != 0; }
            set
            {
                if ((m_preserveFormat == 1) != value)
                {
                    m_preserveFormat = (value) ? 1 : 0;
                    MarkSettingsDirty();
                    if (PreserveFormatChanged != null)
                    {
                        PreserveFormatChanged(this);
                    }
                }
            }
        }

        /// <summary>
        /// Read-only. Only OpenDocument and CreateDocument assign m_id.
        /// </summary>
        public int ID 
        { get { return m_id; } }

        public int StoryID
        {
            get
            { return mStoryID; }
            set
            {
                if (value != mStoryID)
                {
                    mStoryID = value;
                    MarkSettingsDirty();
                }
            }
        }

        /// <summary>
        /// The raw number stored in the type column. RealDocType gives the same value as the enum.
        /// </summary>
        public int DocumentType
        {
            get
            { return m_doctype; }
            set
            {
                if (value != m_doctype)
                {
                    m_doctype = value;
                    MarkSettingsDirty();
                }
            }
        }

        public DocumentTypes RealDocType
        {
            get
            { return (DocumentTypes)m_doctype; }
        }

        public int Status
        {
            get
            { return m_status; }
            set
            {
                if (value != m_status)
                {
                    m_status = value;
                    MarkSettingsDirty();
                }
            }
        }

        public int SelStart
        {
            get
            { return m_selStart; }
            set
            { m_selStart = value;}
        }

        public int SelLen
        {
            get
            { return m_selLen; }
            set
            { m_selLen = value; }
        }

        public int ScrollPos
        {
            get
            { return m_scrollPos; }
            set
            {
                if (value != m_scrollPos)
                {
                    m_scrollPos = value;
                    MarkSettingsDirty();
                }
            }
        }

        /// <summary>
        /// Stores the caller's list reference as is, without copying it or setting a dirty flag.
        /// </summary>
        public List<int> OutlineExpansionList
        {
            get
            { return m_outlineExpansionList; }
            set
            {
                m_outlineExpansionList = value;
            }
        }

        /// <summary>
        /// The binaries row id, or 0 when there is no picture.
        /// </summary>
        public int PictureID
        {
            get { return m_binid; }
        }

        /// <summary>
        /// Returns the picture's raw stored bytes in a new stream positioned at the start, or null
        /// when binid is 0, the row is missing, its type is not "pic", or the read fails. The
        /// caller owns the returned stream.
        /// </summary>
        public MemoryStream PictureToStream()
        {
            MemoryStream imagestream = null;

            // Builds a new command on each call rather than caching one on Program.
            if (m_binid > 0)
            {
                SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                cmd.CommandText = "select * from binaries where id=@binid";
                cmd.Parameters.Add(new SQLiteParameter("@binid", m_binid));

                SQLiteDataReader reader = null;

                try
                {
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Only rows whose type column is "pic" are read. A row with NULL or
                        // another type leaves the result null.
                        if (!reader.IsDBNull(reader.GetOrdinal("type"))
                            && reader.GetString(reader.GetOrdinal("type")) == "pic")
                        {
                            imagestream = new MemoryStream();
                            int read = 0;
                            // read the data 100,000 bytes at a time
                            int CHUNKSIZE = 100000;
                            int fieldOffset = 0;
                            byte[] buffer = new byte[CHUNKSIZE];

                            int sqlOrdinal = reader.GetOrdinal("data");
                            // Reads the blob in chunks from a growing offset until a read returns
                            // less than a full chunk. For 250,000 bytes the reads return 100,000,
                            // 100,000 and 50,000, so the loop stops after the third. For exactly
                            // 200,000, a final read of 0 ends it.
                            do
                            {
                                read = (int)reader.GetBytes(sqlOrdinal, fieldOffset, buffer, 0, CHUNKSIZE);
                                if (read > 0)
                                {
                                    imagestream.Write(buffer, 0, read);
                                    fieldOffset += read;
                                }
                            }
                            while (read == CHUNKSIZE);
                            imagestream.Seek(0, SeekOrigin.Begin);
                        }
                    }
                }
                catch
                {

                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }

            return imagestream;
        }

        /// <summary>
        /// Returns a clone of the cached image, so a caller can dispose what it gets without
        /// affecting the cache. The first read after a change loads the cache from the binaries
        /// row.
        /// </summary>
        public Image Picture
        {
            get
            {
                // Once loaded, the image is reused until SetPicture disposes it.
                if (m_image != null)
                {
                    return (Image)m_image.Clone();
                }

                // Uses the same chunked blob read as PictureToStream. Errors during the query or
                // decode are caught without a report, which leaves m_image null and makes the
                // getter return null.
                if (m_binid > 0)
                {
                    SQLiteCommand cmd = Program.projectConnection.CreateCommand();
                    cmd.CommandText = "select * from binaries where id=@binid";
                    cmd.Parameters.Add(new SQLiteParameter("@binid", m_binid));

                    SQLiteDataReader reader = null;

                    try
                    {
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            if (!reader.IsDBNull(reader.GetOrdinal("type"))
                                && reader.GetString(reader.GetOrdinal("type")) == "pic")
                            {
                                MemoryStream imagestream = new MemoryStream();
                                int read = 0;
                                // read the data 100,000 bytes at a time
                                int CHUNKSIZE = 100000;
                                int fieldOffset = 0;
                                byte[] buffer = new byte[CHUNKSIZE];

                                int sqlOrdinal = reader.GetOrdinal("data");
                                do
                                {
                                    read = (int)reader.GetBytes(sqlOrdinal, fieldOffset, buffer, 0, CHUNKSIZE);
                                    if (read > 0)
                                    {
                                        imagestream.Write(buffer, 0, read);
                                        fieldOffset += read;
                                    }
                                }
                                while (read == CHUNKSIZE);
                                imagestream.Seek(0, SeekOrigin.Begin);

                                // The image is decoded from a copy of the collected bytes, whose
                                // stream stays open for as long as the image lives.
                                m_image = Image.FromStream(new MemoryStream(imagestream.ToArray()));
                            }
                        }
                    }
                    catch
                    {

                    }
                    finally
                    {
                        if (reader != null)
                        {
                            reader.Close();
                        }
                    }

                    // No "pic" row was found or decoding failed, so there is no image to clone.
                    if (m_image == null)
                        return null;

                    return (Image)m_image.Clone();
                }

                return null;
            }
        }

        /// <summary>
        /// Uses the same rule SetPicture uses to encode: PNG when the image has an alpha channel,
        /// otherwise JPEG, which is also the answer when there is no picture.
        /// </summary>
        public ImageFormat GetPictureFormat()
        {
            ImageFormat imageFormat = ImageFormat.Jpeg;
            using (Image picture = Picture)
            {
                // The clone returned by Picture is only a null check. The flags are read from
                // m_image, which that getter has just filled, and the using block disposes the
                // clone.
                if (picture != null && (m_image.Flags & ((int)ImageFlags.HasAlpha)) != 0)
                {
                    imageFormat = ImageFormat.Png;
                }
            }
            return imageFormat;
        }

        /// <summary>
        /// Points the document at an existing binary. The old binary is deleted only when clearing
        /// to 0. The cached image is dropped and the binid column is written straight away.
        /// </summary>
        public void SetPicture(int binId)
        {
            // The stored binary is removed only when clearing to 0. Pointing at a different id
            // leaves the old binary row in place. For example, SetPicture(0) with binid 7 calls
            // TryDeleteBinary(7, m_id), but SetPicture(5) leaves 7 alone.
            if (binId == 0 && m_binid > 0)
            {
                Program.Project.TryDeleteBinary(m_binid, m_id);
            }

            if (m_image != null)
            {
                m_image.Dispose();
                m_image = null;
            }

            m_binid = binId;
            SaveSetting(DocSetting.BinID);
        }

        /// <summary>
        /// Encodes the image, stores the bytes in the binaries table, saves the binid column and
        /// reloads the cache. The method disposes the image it was given, so the caller must not
        /// use it afterward.
        /// </summary>
        public void SetPicture(Image image)
        {
            // A null image clears the picture: the binary is deleted through the project, the
            // cache is dropped and binid 0 is saved.
            if (image == null)
            {
                if (m_binid > 0)
                {
                    Program.Project.TryDeleteBinary(m_binid, m_id);
                }
                if (m_image != null)
                {
                    m_image.Dispose();
                    m_image = null;
                }
                m_binid = 0;
                SaveSetting(DocSetting.BinID);
                return;
            }

            // Images with transparency go in as PNG so the alpha channel is kept. Everything else
            // is stored as JPEG.
            ImageFormat imageFormat = ImageFormat.Jpeg;
            if ((image.Flags & ((int)ImageFlags.HasAlpha)) != 0)
            {
                imageFormat = ImageFormat.Png;
            }

            MemoryStream ms = new MemoryStream();
            image.Save(ms, imageFormat);

            byte[] imagebytes = ms.ToArray();
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();

            // A binary used only by this document is overwritten in place and keeps its id. A
            // shared binary, or no binary, gets a new row, so other documents keep the old
            // picture.
            if (m_binid > 0 && !Program.Project.BinaryInUseElsewhere(m_binid, m_id))
            {
                try
                {
                    // this will overwrite the old image
                    cmd.CommandText = "update binaries set data = @data, type = @type where id = @id";
                    cmd.Parameters.Add(new SQLiteParameter("@data", imagebytes));
                    cmd.Parameters.Add(new SQLiteParameter("@type", "pic"));
                    cmd.Parameters.Add(new SQLiteParameter("@id", m_binid));
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    Program.WriteException(e);
                }
            }
            else
            {
                // this should AUTO fill in the binid

                SQLiteDataReader reader = null;

                try
                {
                    // The new row's id is read back below as the largest id in binaries. If the
                    // insert or that read throws, the error is written out and m_binid keeps its
                    // previous value.
                    cmd.CommandText = "insert into binaries (data, type) values (@data, @type)";
                    cmd.Parameters.Add(new SQLiteParameter("@data", imagebytes));
                    cmd.Parameters.Add(new SQLiteParameter("@type", "pic"));

                    int executed = cmd.ExecuteNonQuery();

                    if (executed == 1)
                    {
                        cmd.CommandText = "select max(id) from binaries";
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            m_binid = reader.GetInt32(0);
                        }
                        reader.Close();

                        // The id is also written straight away by the SaveSetting call below. This
                        // flag makes the next SaveDocument write the settings columns as well.
                        MarkSettingsDirty();
                    }
                }
                catch (Exception e)
                {
                    Program.WriteException(e);
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }

            // The caller's image is always disposed here, including when the database write
            // failed.
            if (image != null)
            {
                image.Dispose();
            }


            // Drops the old cached image so the next Picture read decodes the bytes just stored.
            if (m_image != null)
            {
                m_image.Dispose();
                m_image = null;
            }

            // Saves whichever binid is now current: the same id after an in-place overwrite, or
            // the new one after an insert.
            SaveSetting(DocSetting.BinID);
            // Reading Picture loads m_image again; the clone it hands back is not needed.
            this.Picture?.Dispose();
        }

        /// <summary>
        /// Stories keep their ID in a project value keyed by "epub_id_" plus the document id, with
        /// a new GUID as the default passed to LoadValue. Any other type gets a fresh GUID on every
        /// read.
        /// </summary>
        public string EPubID
        {
            get
            {
                if (m_doctype == (int)SBDocument.DocumentTypes.Story)
                {
                    return Program.Project.LoadValue("epub_id_" + m_id, Guid.NewGuid().ToString(), true);
                }
                return Guid.NewGuid().ToString();
            }
            set
            {
                if (m_doctype == (int)SBDocument.DocumentTypes.Story)
                {
                    Program.Project.SetPropertyValue("epub_id_" + m_id, value);
                }
                else
                {
                    // Only stories have a stored value, so setting it on any other type throws
                    // instead of being ignored.
                    throw new NotSupportedException("Documents that are not Stories cannot have ePub IDs");
                }
            }
        }
    }
}
