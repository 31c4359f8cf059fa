using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.UI.Localization;

namespace storybox
{
    /// <summary>
    /// Program-wide state: the open project and its connection, the cached document commands,
    /// the program settings (kept in a small SQLite database in the user's application data
    /// folder) and the events that tell open views about changed defaults.
    /// </summary>
    public static partial class Program
    {
        public delegate void DatabaseResetHandler();
        public delegate void StoryBoardBackgroundImageHandler(Image newImage);
        public delegate void DefaultIndentChangedHandler(int value);
        public delegate void DefaultLineSpacingChangedHandler(RichTextBoxEx.LineSpacingRule value);
        public delegate void DefaultParagraphSpacingChangedHandler();
        public delegate void OutlineViewChapterPropertiesChangedHandler();

        /// <summary>
        /// Raised whenever the project connection is replaced or reopened, so every holder of a
        /// cached command drops it.
        /// </summary>
        public static event DatabaseResetHandler DatabaseReset;
        public static event StoryBoardBackgroundImageHandler StoryBoardBackgroundImageChanged;
        public static event DefaultIndentChangedHandler DefaultIndentChanged;
        public static event DefaultLineSpacingChangedHandler DefaultLineSpacingChanged;
        public static event DefaultParagraphSpacingChangedHandler DefaultParagraphSpacingChanged;
        public static event OutlineViewChapterPropertiesChangedHandler OutlineViewChapterPropertiesChanged;

        /// <summary>
        /// Index into indexCardIcons.
        /// </summary>
        public enum CARD_ICON
        {
            ViewDocument,
            CardMoveLeft,
            CardMoveRight
        }

        /// <summary>
        /// The storyboard card button icons, indexed by CARD_ICON. The icon files are not part of
        /// the sources, so blank images stand in for them.
        /// </summary>
        public static Image[] indexCardIcons = { new Bitmap(16, 16), new Bitmap(16, 16), new Bitmap(16, 16) };

        public static frmMain appForm;
        public static SBProject Project;
        /// <summary>
        /// Full path of the open project file.
        /// </summary>
        public static string CurrentProjectFileName;
        public static DefaultDocPropLoader DefaultDocumentProps;
        /// <summary>
        /// The rich text box (document editor or card synopsis) that last had the focus.
        /// </summary>
        public static RichTextBoxEx LastTextFocus;
        /// <summary>
        /// Whether the find bar shows the replace items.
        /// </summary>
        public static bool ShowReplace;

        // Cached document commands; each is built by its first user on the current connection.
        public static SQLiteCommand createCmd;
        public static SQLiteCommand openCmd;
        public static SQLiteCommand saveCmd;
        public static SQLiteCommand saveLazyCmd;
        public static SQLiteCommand saveDocSettingsCmd;
        public static SQLiteCommand loadLazyCmd;
        public static SQLiteCommand getDocumentTitlesForDocType;

        private static SQLiteConnection m_projectConnection;
        private static SQLiteConnection settingsConnection;
        private static Dictionary<string, string> settings;
        private static Font m_documentFont;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Initialize();
            Application.Run(appForm);
        }

        /// <summary>
        /// Loads the program settings, default document properties and spelling, and creates the main form.
        /// </summary>
        public static void Initialize()
        {
            LoadSettings();
            DefaultDocumentProps = new DefaultDocPropLoader();
            DefaultDocumentProps.LoadFromProgramDB();
            LoadSpelling();

            RadGridLocalizationProvider.CurrentProvider = new MyRadGridLocalizationProvider();

            appForm = new frmMain();
        }

        #region Project connection

        /// <summary>
        /// The connection to the open project file. Replacing it closes the old one, drops the
        /// cached commands and raises DatabaseReset; null closes the project connection.
        /// </summary>
        public static SQLiteConnection projectConnection
        {
            get { return m_projectConnection; }
            set
            {
                if (m_projectConnection != null && m_projectConnection != value)
                {
                    m_projectConnection.Close();
                }
                m_projectConnection = value;

                createCmd = null;
                openCmd = null;
                saveCmd = null;
                saveLazyCmd = null;
                saveDocSettingsCmd = null;
                loadLazyCmd = null;
                getDocumentTitlesForDocType = null;

                if (DatabaseReset != null)
                {
                    DatabaseReset();
                }
            }
        }

        /// <summary>
        /// True when the project connection is open. A connection that is no longer open is
        /// replaced by a new one on CurrentProjectFileName (which resets the cached commands) and
        /// false is returned, as it is when there is no connection at all.
        /// </summary>
        public static bool VerifyProjectConnectionState()
        {
            if (m_projectConnection == null)
            {
                return false;
            }
            if (m_projectConnection.State == ConnectionState.Open)
            {
                return true;
            }

            try
            {
                projectConnection = new SQLiteConnection("Data Source=" + CurrentProjectFileName);
                projectConnection.Open();
            }
            catch (Exception ex)
            {
                HandleException(ex, CurrentProjectFileName);
            }
            return false;
        }

        public static bool TableExists(string table, SQLiteConnection conn)
        {
            using (SQLiteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "select count(*) from sqlite_master where type='table' and name=@name";
                cmd.Parameters.AddWithValue("@name", table);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        #endregion

        #region Exceptions

        /// <summary>
        /// Logs the exception and its context (usually the SQL that failed) to error.log in the
        /// user's application data folder and to the error output. Never throws.
        /// </summary>
        public static void HandleException(Exception ex, string context)
        {
            try
            {
                string text = DateTime.Now.ToString("s") + " " + context + Environment.NewLine + ex + Environment.NewLine;
                Console.Error.Write(text);
                File.AppendAllText(Path.Combine(Application.UserAppDataPath, "error.log"), text);
            }
            catch
            {
            }
        }

        public static void WriteException(Exception ex)
        {
            HandleException(ex, "");
        }

        #endregion

        #region Program settings

        /// <summary>
        /// Opens (creating when needed) the settings database and reads every setting into
        /// memory. If it cannot be opened, the settings live in memory only.
        /// </summary>
        private static void LoadSettings()
        {
            settings = new Dictionary<string, string>();
            try
            {
                settingsConnection = new SQLiteConnection("Data Source=" + Path.Combine(Application.UserAppDataPath, "settings.db"));
                settingsConnection.Open();
                using (SQLiteCommand cmd = settingsConnection.CreateCommand())
                {
                    cmd.CommandText = "create table if not exists settings (name text primary key, value text)";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "select name, value from settings";
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            settings[reader.GetString(0)] = reader.IsDBNull(1) ? "" : reader.GetString(1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex, "Loading program settings");
                settingsConnection = null;
            }
        }

        /// <summary>
        /// Returns the stored value of a program setting, or defaultValue when none is stored.
        /// </summary>
        public static string ReadSetting(string name, string defaultValue)
        {
            if (settings == null)
            {
                LoadSettings();
            }
            string value;
            return settings.TryGetValue(name, out value) ? value : defaultValue;
        }

        public static void WriteSetting(string name, string value)
        {
            if (settings == null)
            {
                LoadSettings();
            }
            settings[name] = value;
            if (settingsConnection == null)
            {
                return;
            }
            try
            {
                using (SQLiteCommand cmd = settingsConnection.CreateCommand())
                {
                    cmd.CommandText = "insert or replace into settings (name, value) values (@name, @value)";
                    cmd.Parameters.AddWithValue("@name", name);
                    cmd.Parameters.AddWithValue("@value", value);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                HandleException(ex, "Saving setting:" + name);
            }
        }

        private static int ReadIntSetting(string name, int defaultValue)
        {
            int value;
            return int.TryParse(ReadSetting(name, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        private static bool ReadBoolSetting(string name, bool defaultValue)
        {
            bool value;
            return bool.TryParse(ReadSetting(name, ""), out value) ? value : defaultValue;
        }

        private static void WriteIntSetting(string name, int value)
        {
            WriteSetting(name, value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion

        #region Preferences

        /// <summary>
        /// Full path of the project opened last, for LoadLastProjectAtStartup.
        /// </summary>
        public static string LastProjectFileName
        {
            get { return ReadSetting("lastproject", ""); }
            set { WriteSetting("lastproject", value); }
        }

        public static bool AutoUpdateCheck
        {
            get { return ReadBoolSetting("autoupdatecheck", true); }
            set { WriteSetting("autoupdatecheck", value.ToString()); }
        }

        public static bool ShowSessionTime
        {
            get { return ReadBoolSetting("showsessiontime", false); }
            set { WriteSetting("showsessiontime", value.ToString()); }
        }

        public static bool LoadLastProjectAtStartup
        {
            get { return ReadBoolSetting("loadlastproject", false); }
            set { WriteSetting("loadlastproject", value.ToString()); }
        }

        public static bool ReloadDocumentsOnProjectOpen
        {
            get { return ReadBoolSetting("reloaddocuments", true); }
            set { WriteSetting("reloaddocuments", value.ToString()); }
        }

        /// <summary>
        /// Icon style; "" means the icons of the theme.
        /// </summary>
        public static string ButtonStyle
        {
            get { return ReadSetting("buttonstyle", ""); }
            set { WriteSetting("buttonstyle", value); }
        }

        public static string KindleGenPath
        {
            get { return ReadSetting("kindlegenpath", ""); }
            set { WriteSetting("kindlegenpath", value); }
        }

        /// <summary>
        /// Index of the Options page selected last (never below 0).
        /// </summary>
        public static int LastOptionTab
        {
            get { return Math.Max(0, ReadIntSetting("lastoptiontab", 0)); }
            set { WriteIntSetting("lastoptiontab", value); }
        }

        /// <summary>
        /// Storyboard card width in pixels.
        /// </summary>
        public static int IndexCardSize
        {
            get { return ReadIntSetting("indexcardsize", 250); }
            set { WriteIntSetting("indexcardsize", value); }
        }

        public static bool OutlineGridLines
        {
            get { return ReadBoolSetting("outlinegridlines", false); }
            set { WriteSetting("outlinegridlines", value.ToString()); }
        }

        public static int OutlineViewChapterTitleSize
        {
            get { return ReadIntSetting("outlinechaptertitlesize", 9); }
        }

        public static bool OutlineChapterTitleBold
        {
            get { return ReadBoolSetting("outlinechaptertitlebold", false); }
        }

        public static void SetOutlineChapterProperties(int size, bool bold)
        {
            WriteIntSetting("outlinechaptertitlesize", size);
            WriteSetting("outlinechaptertitlebold", bold.ToString());
            if (OutlineViewChapterPropertiesChanged != null)
            {
                OutlineViewChapterPropertiesChanged();
            }
        }

        /// <summary>
        /// Default tab for a document type: 0 Document, 1 Index Cards, 2 Outline. Folders, stories
        /// and acts open on their index cards unless set otherwise.
        /// </summary>
        public static int DefaultDocumentView(SBDocument.DocumentTypes type)
        {
            int defaultView;
            switch (type)
            {
                case SBDocument.DocumentTypes.Story:
                case SBDocument.DocumentTypes.Act:
                case SBDocument.DocumentTypes.CharacterRoot:
                case SBDocument.DocumentTypes.LocationRoot:
                case SBDocument.DocumentTypes.ItemRoot:
                case SBDocument.DocumentTypes.NotesRoot:
                case SBDocument.DocumentTypes.Trash:
                    defaultView = (int)SBDocument.DocumentViews.StoryBoardView;
                    break;
                default:
                    defaultView = (int)SBDocument.DocumentViews.DocumentView;
                    break;
            }
            return ReadIntSetting("defaultview_" + (int)type, defaultView);
        }

        public static void DefaultDocumentView(SBDocument.DocumentTypes type, int view)
        {
            WriteIntSetting("defaultview_" + (int)type, view);
        }

        #endregion

        #region Document format defaults

        /// <summary>
        /// Default editor font (Times New Roman 12 until one is chosen).
        /// </summary>
        public static Font DocumentFont
        {
            get
            {
                if (m_documentFont == null)
                {
                    float size;
                    if (!float.TryParse(ReadSetting("documentfontsize", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out size))
                    {
                        size = 12;
                    }
                    m_documentFont = new Font(ReadSetting("documentfont", "Times New Roman"), size, (FontStyle)ReadIntSetting("documentfontstyle", 0));
                }
                return m_documentFont;
            }
            set
            {
                m_documentFont = value;
                WriteSetting("documentfont", value.FontFamily.Name);
                WriteSetting("documentfontsize", value.Size.ToString(CultureInfo.InvariantCulture));
                WriteIntSetting("documentfontstyle", (int)value.Style);
            }
        }

        /// <summary>
        /// Returns wanted when the family has that style, otherwise the first style it has, so a
        /// new Font in that family does not throw.
        /// </summary>
        public static FontStyle GetBestSupportedFontStyle(FontFamily family, FontStyle wanted)
        {
            if (family.IsStyleAvailable(wanted))
            {
                return wanted;
            }
            foreach (FontStyle style in new FontStyle[] { FontStyle.Regular, FontStyle.Bold, FontStyle.Italic, FontStyle.Bold | FontStyle.Italic })
            {
                if (family.IsStyleAvailable(style))
                {
                    return style;
                }
            }
            return wanted;
        }

        /// <summary>
        /// First-line indent in pixels; setting it raises DefaultIndentChanged.
        /// </summary>
        public static int FirstLineIndent
        {
            get { return ReadIntSetting("firstlineindent", 0); }
            set
            {
                WriteIntSetting("firstlineindent", value);
                if (DefaultIndentChanged != null)
                {
                    DefaultIndentChanged(value);
                }
            }
        }

        /// <summary>
        /// Setting it raises DefaultLineSpacingChanged every time, so a change of
        /// DefaultLineSpacingY alone also reaches the open views.
        /// </summary>
        public static RichTextBoxEx.LineSpacingRule DefaultLineSpacingRule
        {
            get { return (RichTextBoxEx.LineSpacingRule)ReadIntSetting("linespacingrule", (int)RichTextBoxEx.LineSpacingRule.SingleSpace); }
            set
            {
                WriteIntSetting("linespacingrule", (int)value);
                if (DefaultLineSpacingChanged != null)
                {
                    DefaultLineSpacingChanged(value);
                }
            }
        }

        /// <summary>
        /// Line spacing for the custom rule; OptionsForm shows it less 20.
        /// </summary>
        public static int DefaultLineSpacingY
        {
            get { return ReadIntSetting("linespacingy", 260); }
            set { WriteIntSetting("linespacingy", value); }
        }

        /// <summary>
        /// Space before a paragraph, in twips.
        /// </summary>
        public static int DefaultParagraphSpacingBefore
        {
            get { return ReadIntSetting("paragraphspacingbefore", 0); }
        }

        /// <summary>
        /// Space after a paragraph, in twips.
        /// </summary>
        public static int DefaultParagraphSpacingAfter
        {
            get { return ReadIntSetting("paragraphspacingafter", 0); }
        }

        public static void SetDefaultParagraphSpacing(int before, int after)
        {
            WriteIntSetting("paragraphspacingbefore", before);
            WriteIntSetting("paragraphspacingafter", after);
            if (DefaultParagraphSpacingChanged != null)
            {
                DefaultParagraphSpacingChanged();
            }
        }

        #endregion

        #region Templates

        /// <summary>
        /// Full path of the template for the type, or "" for none.
        /// </summary>
        public static string GetDefaultTemplatePath(SBDocument.DocumentTypes type)
        {
            return ReadSetting("template_" + (int)type, "");
        }

        /// <summary>
        /// The template's file name without ".rtf", or "" for none.
        /// </summary>
        public static string GetDefaultTemplateName(SBDocument.DocumentTypes type)
        {
            return Path.GetFileNameWithoutExtension(GetDefaultTemplatePath(type));
        }

        /// <summary>
        /// The RTF of the type's template, or "" when none is set or its file is gone.
        /// </summary>
        public static string GetDefaultTemplate(SBDocument.DocumentTypes type)
        {
            string path = GetDefaultTemplatePath(type);
            if (path.Length > 0 && File.Exists(path))
            {
                return File.ReadAllText(path);
            }
            return "";
        }

        public static void SetDefaultTemplate(SBDocument.DocumentTypes type, string path)
        {
            WriteSetting("template_" + (int)type, path);
        }

        #endregion

        #region Storyboard background

        /// <summary>
        /// Path of the custom storyboard background image, "" for none. Setting it raises
        /// StoryBoardBackgroundImageChanged.
        /// </summary>
        public static string StoryBoardBackgroundImage
        {
            get { return ReadSetting("storyboardbackgroundimage", ""); }
            set
            {
                WriteSetting("storyboardbackgroundimage", value);
                if (StoryBoardBackgroundImageChanged != null)
                {
                    StoryBoardBackgroundImageChanged(GetStoryBoardBackgroundImage());
                }
            }
        }

        /// <summary>
        /// Whether the theme's default background is used instead of the custom image. Setting
        /// it raises StoryBoardBackgroundImageChanged.
        /// </summary>
        public static bool StoryBoardDefaultThemeImage
        {
            get { return ReadBoolSetting("storyboarddefaultthemeimage", false); }
            set
            {
                WriteSetting("storyboarddefaultthemeimage", value.ToString());
                if (StoryBoardBackgroundImageChanged != null)
                {
                    StoryBoardBackgroundImageChanged(GetStoryBoardBackgroundImage());
                }
            }
        }

        /// <summary>
        /// The storyboard background to tile: the theme's default, the custom image, or null.
        /// The default image is not part of the sources, so a plain tile stands in for it.
        /// </summary>
        public static Image GetStoryBoardBackgroundImage()
        {
            if (StoryBoardDefaultThemeImage)
            {
                Bitmap tile = new Bitmap(64, 64);
                using (Graphics g = Graphics.FromImage(tile))
                {
                    g.Clear(Color.FromArgb(222, 206, 172));
                }
                return tile;
            }

            string path = StoryBoardBackgroundImage;
            if (path.Length > 0 && File.Exists(path))
            {
                try
                {
                    // A copy is returned so the file is not kept locked.
                    using (Image img = Image.FromFile(path))
                    {
                        return new Bitmap(img);
                    }
                }
                catch (Exception ex)
                {
                    WriteException(ex);
                }
            }
            return null;
        }

        #endregion
    }
}
