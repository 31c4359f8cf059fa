using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace storybox
{
    /// <summary>
    /// The main window: the file drawer of the open project, the view of the selected document, the
    /// find bar, a browser pane and the status bar with the word counts.
    /// </summary>
    public partial class frmMain : RadForm
    {
        /// <summary>
        /// File drawer nodes by document id.
        /// </summary>
        private Dictionary<int, RadTreeNode> m_nodes = new Dictionary<int, RadTreeNode>();

        /// <summary>
        /// Ids of the documents listed in lstSearchResults, in list order.
        /// </summary>
        private List<int> m_searchResults = new List<int>();

        private DocumentView m_docView;
        private WebBrowser m_browser;
        private SBDocument m_renameDocument;
        private SBDocument m_cutDocument;
        private string m_searchTerm = "";

        /// <summary>
        /// Set while the code selects a tree node, so the selection does not open the document again.
        /// </summary>
        private bool m_selecting;

        /// <summary>
        /// Set while UpdateStatusCombo fills the status box, so the change is not written back.
        /// </summary>
        private bool m_updatingStatus;

        /// <summary>
        /// The session time when the timer was paused, shown until it resumes.
        /// </summary>
        private TimeSpan m_pausedSessionTime;

        public frmMain()
        {
            InitializeComponent();
            AddToolMenus();
            UpdateProjectMenus();
        }

        #region Project

        private void miNewProject_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "StoryBox Projects (*.box)|*.box";
            dlg.DefaultExt = "box";

            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            NewProject(dlg.FileName);
        }

        public void NewProject(string fileName)
        {
            if (CreateProject(fileName, false))
            {
                ProjectOpened();
            }
        }

        /// <summary>
        /// Closes the open project, then creates and loads a new one; an imported project gets
        /// only the root folders. False, with nothing open, when that fails.
        /// </summary>
        private bool CreateProject(string fileName, bool importing)
        {
            CloseProject();
            Program.CurrentProjectFileName = fileName;

            // The project must exist before Create, whose new documents read its defaults. Create
            // opens the connection itself, and Load marks the project open.
            Program.Project = new SBProject();

            if (Program.Project.Create(fileName, importing) && Program.Project.Load())
            {
                return true;
            }
            DropProject();
            return false;
        }

        private void miOpenProject_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "StoryBox Projects (*.box)|*.box";

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                OpenProject(dlg.FileName);
            }
        }

        /// <summary>
        /// Load asks about a project that seems open elsewhere, refuses a file of a later version
        /// and upgrades an older one after taking a backup.
        /// </summary>
        public void OpenProject(string fileName)
        {
            CloseProject();
            Program.CurrentProjectFileName = fileName;
            Program.projectConnection = new SQLiteConnection("Data Source=" + fileName);
            Program.projectConnection.Open();
            Program.Project = new SBProject();

            if (Program.Project.Load())
            {
                ProjectOpened();
            }
            else
            {
                DropProject();
            }
        }

        private void ProjectOpened()
        {
            Program.LastProjectFileName = Program.CurrentProjectFileName;
            Program.LoadProjectDictionary();
            Text = "StoryBox - " + Path.GetFileNameWithoutExtension(Program.CurrentProjectFileName);

            // The view subscribes to the project, so it is made once the project is loaded.
            m_docView = new DocumentView();
            m_docView.Dock = DockStyle.Fill;
            tabDocument.Controls.Add(m_docView);

            foreach (Status status in Program.Project.StatusList)
            {
                cboStatus.Items.Add(status.text);
            }

            LoadChildren(treeFileDrawer.Nodes, 0);
            UpdateProjectMenus();
            RefreshWordCounts();
            timerSession.Start();

            if (Program.ReloadDocumentsOnProjectOpen)
            {
                foreach (SBProject.SavedDocument saved in Program.Project.GetSavedOpenDocuments())
                {
                    if (saved.active)
                    {
                        OpenDocument(saved.id);
                    }
                }
            }
        }

        /// <summary>
        /// Records the shown document for the next opening, saves it, then lets the project save
        /// the other documents, tasks, outline-builder entries and the day's word count.
        /// </summary>
        public void CloseProject()
        {
            // A project whose opening failed part way has no view yet: it is dropped unsaved.
            if (Program.Project == null || m_docView == null)
            {
                DropProject();
                return;
            }

            timerSession.Stop();
            CloseTools();
            EndFileDrawerEdit();
            SBDocument active = ActiveDocument;
            Program.Project.ClearOpenDocuments();

            if (active != null)
            {
                Program.Project.AddOpenDocument(active.ID, true);
                active.IncludeChanged -= m_docView.OnDocumentIncludeChanged;
            }

            m_docView.Unload();
            m_docView = null;

            // The saved word counts now hold the shown document's words too. Close stores this
            // total as the day's count.
            UpdateProjectWordCountWithActiveWC(0);
            Program.Project.Close();

            m_selecting = true;
            ClearNodes(treeFileDrawer.Nodes);
            m_selecting = false;
            m_searchResults.Clear();
            lstSearchResults.Items.Clear();
            lstSearchResults.Visible = false;
            cboStatus.Items.Clear();
            m_cutDocument = null;
            DropProject();
            Text = "StoryBox";
            tabDocument.Text = "Document";
            UpdateProjectMenus();
        }

        private void DropProject()
        {
            Program.projectConnection = null;
            Program.Project = null;
            Program.CurrentProjectFileName = null;
        }

        private void UpdateProjectMenus()
        {
            bool open = Program.Project != null;
            miCloseProject.Enabled = open;
            miStatistics.Enabled = open;
            miWordUsage.Enabled = open;
            miProjectSettings.Enabled = open;
            miDocument.Enabled = open;
            miSmartQuotes.Checked = open && Program.Project.SmartQuotes;
            miTools.Enabled = open;
            statusMain.Visible = open;
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
            if (Program.LoadLastProjectAtStartup && File.Exists(Program.LastProjectFileName))
            {
                OpenProject(Program.LastProjectFileName);
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            CloseProject();
        }

        private void miCloseProject_Click(object sender, EventArgs e)
        {
            CloseProject();
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void miOptions_Click(object sender, EventArgs e)
        {
            using (OptionsForm options = new OptionsForm())
            {
                ThemeResolutionService.ApplyThemeToControlTree(options, ThemeName);

                // The font has no event, so the shown document takes it here.
                if (options.ShowDialog(this) == DialogResult.OK && ActiveDocument != null)
                {
                    m_docView.UpdateDocumentWithDefaultFont();
                }
            }
        }

        private void miStatistics_Click(object sender, EventArgs e)
        {
            m_docView.SaveDocument();
            RefreshWordCounts();
            ShowPage(Program.Project.GetStatisticsPage());
        }

        private void miWordUsage_Click(object sender, EventArgs e)
        {
            m_docView.SaveDocument();
            ShowPage(Program.Project.GetWordUsagePage());
        }

        /// <summary>
        /// OK has the dialog write and commit the settings; the status bar then shows the new
        /// goals.
        /// </summary>
        private void miProjectSettings_Click(object sender, EventArgs e)
        {
            using (ProjectSettings settings = new ProjectSettings())
            {
                ThemeResolutionService.ApplyThemeToControlTree(settings, ThemeName);

                if (settings.ShowDialog(this) == DialogResult.OK)
                {
                    RefreshWordCounts();
                    timerSession_Tick(sender, e);
                }
            }
        }

        #endregion

        #region Form services

        public DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons)
        {
            return RadMessageBox.Show(this, text, caption, buttons);
        }

        public void ChangeThemeTo(string themeName)
        {
            ThemeName = themeName;
            ThemeResolutionService.ApplyThemeToControlTree(this, themeName);
            string icons = IconPath(themeName, 16);

            // The storyboard cards read these again in DocumentView.ChangeThemeTo.
            foreach (Program.CARD_ICON icon in Enum.GetValues(typeof(Program.CARD_ICON)))
            {
                Program.indexCardIcons[(int)icon] = Image.FromFile(icons + icon + ".png");
            }

            if (m_docView != null)
            {
                m_docView.ChangeThemeTo(themeName);
            }
        }

        /// <summary>
        /// The icon folder of the button style, or of the theme when the style is "" (from theme),
        /// for the size, with a trailing separator. The icons folder stands beside the program;
        /// folder names are lower case (icons/desert serves both the Desert theme and the desert
        /// style).
        /// </summary>
        public string IconPath(string themeName, int size)
        {
            string style = Program.ButtonStyle.Length > 0 ? Program.ButtonStyle : themeName;
            return Path.Combine(Path.GetDirectoryName(typeof(frmMain).Assembly.Location), "icons", style.ToLowerInvariant(), size.ToString()) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// While in full screen the document view neither saves itself nor pushes word counts.
        /// </summary>
        public bool InFullScreen
        {
            get { return m_blackout != null; }
        }

        /// <summary>
        /// Opens the link in the browser pane, which comes to the front when show is set.
        /// </summary>
        public void ShowBrowser(string url, bool show)
        {
            Browser.Navigate(url);

            if (show)
            {
                tabViews.SelectedTab = tabBrowser;
            }
        }

        private void ShowPage(string html)
        {
            Browser.DocumentText = html;
            tabViews.SelectedTab = tabBrowser;
        }

        /// <summary>
        /// The browser is made on first use.
        /// </summary>
        private WebBrowser Browser
        {
            get
            {
                if (m_browser == null)
                {
                    m_browser = new WebBrowser();
                    m_browser.Dock = DockStyle.Fill;
                    tabBrowser.Controls.Add(m_browser);
                }

                return m_browser;
            }
        }

        #endregion

        #region File drawer

        /// <summary>
        /// Fills the nodes with the children of the document in precedence order, and their
        /// subtrees. Parent 0 gives the root folders. Every node is named by its document id, so a
        /// node's RootNode.Name is the id of its root folder.
        /// </summary>
        private void LoadChildren(RadTreeNodeCollection nodes, int parentId)
        {
            ClearNodes(nodes);

            foreach (SBDocument doc in GetChildren(parentId))
            {
                RadTreeNode node = new RadTreeNode(doc.Title, (Image)null);
                node.Name = doc.ID.ToString();
                node.Tag = doc;
                m_nodes[doc.ID] = node;
                doc.TitleChanged -= OnTreeDocumentTitleChanged;
                doc.TitleChanged += OnTreeDocumentTitleChanged;
                nodes.Add(node);
                LoadChildren(node.Nodes, doc.ID);
            }
        }

        private void ClearNodes(RadTreeNodeCollection nodes)
        {
            foreach (RadTreeNode node in nodes)
            {
                m_nodes.Remove(((SBDocument)node.Tag).ID);
                ClearNodes(node.Nodes);
            }

            nodes.Clear();
        }

        /// <summary>
        /// The opened child documents, by precedence and then by id.
        /// </summary>
        private List<SBDocument> GetChildren(int parentId)
        {
            List<SBDocument> children = new List<SBDocument>();

            foreach (int id in Program.Project.GetChildrenOf(parentId))
            {
                // A row that cannot be read opens as null and is left out.
                SBDocument doc = Program.Project.OpenDocument(id);
                if (doc != null)
                {
                    children.Add(doc);
                }
            }

            children.Sort((a, b) => a.Precedence != b.Precedence ? a.Precedence.CompareTo(b.Precedence) : a.ID.CompareTo(b.ID));
            return children;
        }

        /// <summary>
        /// Rebuilds the children of the document in the drawer, keeps the selection, and reloads the
        /// shown storyboard or outline when it is that document's.
        /// </summary>
        private void RefreshNode(int parentId)
        {
            RadTreeNode parent = FindDocNode(parentId);
            SBDocument selected = SelectedDocument;

            Program.Project.UpdateTrashList();
            // Clearing the selected node can move the tree's selection, which must not open a
            // document.
            m_selecting = true;
            LoadChildren(parent == null ? treeFileDrawer.Nodes : parent.Nodes, parentId);
            m_selecting = false;

            if (parent != null)
            {
                parent.Expand();
            }

            if (selected != null)
            {
                SelectNode(selected.ID);
            }

            if (ActiveDocument != null && ActiveDocument.ID == parentId)
            {
                m_docView.UpdateViews();
            }
        }

        private void SelectNode(int id)
        {
            RadTreeNode node = FindDocNode(id);

            if (node == null || treeFileDrawer.SelectedNode == node)
            {
                return;
            }

            m_selecting = true;

            for (RadTreeNode parent = node.Parent; parent != null; parent = parent.Parent)
            {
                parent.Expand();
            }

            treeFileDrawer.SelectedNode = node;
            m_selecting = false;
        }

        private SBDocument SelectedDocument
        {
            get { return treeFileDrawer.SelectedNode == null ? null : (SBDocument)treeFileDrawer.SelectedNode.Tag; }
        }

        /// <summary>
        /// The selected document unless it is a root folder, which stays in place.
        /// </summary>
        private SBDocument MovableDocument
        {
            get { return SelectedDocument != null && SelectedDocument.Parent != 0 ? SelectedDocument : null; }
        }

        /// <summary>
        /// True when the document is the ancestor or lies under it.
        /// </summary>
        private bool IsUnder(SBDocument doc, int ancestorId)
        {
            for (; doc != null; doc = doc.Parent == 0 ? null : Program.Project.OpenDocument(doc.Parent))
            {
                if (doc.ID == ancestorId)
                {
                    return true;
                }
            }

            return false;
        }

        private void treeFileDrawer_SelectedNodeChanged(object sender, RadTreeViewEventArgs e)
        {
            if (!m_selecting && treeFileDrawer.SelectedNode != null)
            {
                EndFileDrawerEdit();
                OpenDocument(((SBDocument)treeFileDrawer.SelectedNode.Tag).ID);
            }
        }

        /// <summary>
        /// A right click selects the node under the mouse before the context menu shows.
        /// </summary>
        private void treeFileDrawer_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && treeFileDrawer.GetNodeAt(e.Location) != null)
            {
                treeFileDrawer.SelectedNode = (RadTreeNode)treeFileDrawer.GetNodeAt(e.Location);
            }
        }

        private void OnTreeDocumentTitleChanged(SBDocument sender)
        {
            RadTreeNode node = FindDocNode(sender.ID);

            if (node != null)
            {
                node.Text = sender.Title;
            }
        }

        public RadTreeNode FindDocNode(int id)
        {
            RadTreeNode node;
            return m_nodes.TryGetValue(id, out node) ? node : null;
        }

        public bool DocumentHasChildren(int docId)
        {
            RadTreeNode node = FindDocNode(docId);
            return node != null && node.Nodes.Count > 0;
        }

        private void BeginRename()
        {
            m_renameDocument = SelectedDocument;

            if (m_renameDocument != null)
            {
                txtRename.Text = m_renameDocument.Title;
                txtRename.Visible = true;
                txtRename.Focus();
                txtRename.SelectAll();
            }
        }

        public bool IsFileDrawerInEditMode()
        {
            return txtRename.Visible;
        }

        /// <summary>
        /// Commits the title being edited. An empty title is dropped.
        /// </summary>
        public void EndFileDrawerEdit()
        {
            if (!txtRename.Visible)
            {
                return;
            }

            txtRename.Visible = false;

            if (txtRename.Text.Length > 0)
            {
                m_renameDocument.Title = txtRename.Text;

                // The shown document is saved through its view, so the editor text goes with it.
                if (m_renameDocument == ActiveDocument)
                {
                    m_docView.SaveDocument();
                }
                else
                {
                    m_renameDocument.SaveDocument();
                }
            }
        }

        private void txtRename_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                EndFileDrawerEdit();
                treeFileDrawer.Focus();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.SuppressKeyPress = true;
                txtRename.Visible = false;
                treeFileDrawer.Focus();
            }
        }

        private void txtRename_Leave(object sender, EventArgs e)
        {
            EndFileDrawerEdit();
        }

        #endregion

        #region Documents

        public DocumentView ActiveDocView
        {
            get { return m_docView; }
        }

        private SBDocument ActiveDocument
        {
            get { return m_docView == null ? null : m_docView.BaseDocument; }
        }

        private Story ActiveStory
        {
            get { return ActiveDocument == null ? null : Program.Project.Stories[ActiveDocument.StoryID]; }
        }

        /// <summary>
        /// Shows the document in the view and selects its node. The view saves the document it
        /// showed before.
        /// </summary>
        public void OpenDocument(int id)
        {
            SBDocument doc = Program.Project.OpenDocument(id);

            if (doc == null)
            {
                return;
            }

            SelectNode(id);
            tabViews.SelectedTab = tabDocument;
            SBDocument old = ActiveDocument;

            if (old == doc)
            {
                return;
            }

            // UnloadDocument drops the view's title handler itself, but not the include handler.
            if (old != null)
            {
                old.IncludeChanged -= m_docView.OnDocumentIncludeChanged;
            }

            m_docView.SetDocument(doc);
            doc.TitleChanged += m_docView.OnDocumentTitleChanged;
            doc.IncludeChanged += m_docView.OnDocumentIncludeChanged;
            tabDocument.Text = doc.Title;
            RefreshWordCounts();
            UpdateStatusCombo();
        }

        /// <summary>
        /// Takes the document off the view when it is the shown one or lies under it.
        /// </summary>
        private void ReleaseShownDocumentUnder(int id)
        {
            SBDocument active = ActiveDocument;

            if (IsUnder(active, id))
            {
                active.IncludeChanged -= m_docView.OnDocumentIncludeChanged;
                m_docView.SetDocument(null);
                tabDocument.Text = "Document";
                UpdateStatusCombo();
            }
        }

        /// <summary>
        /// Builds a new "New type" item; its Tag is the type. A Document item holds an untitled and
        /// a dated entry, whose Tag is "dated".
        /// </summary>
        public RadMenuItem GetNewDocumentMenuItem(SBDocument.DocumentTypes type, EventHandler onClick)
        {
            if (Program.Project == null)
            {
                return null;
            }

            RadMenuItem item = new RadMenuItem("New " + SBDocument.GetDocumentTypeName(type), type);

            if (type == SBDocument.DocumentTypes.Document)
            {
                RadMenuItem untitled = new RadMenuItem("Untitled", type);
                RadMenuItem dated = new RadMenuItem("Dated " + DateTime.Now.ToShortDateString(), "dated");
                untitled.Click += onClick;
                dated.Click += onClick;
                item.Items.AddRange(untitled, dated);
            }
            else
            {
                item.Click += onClick;
            }

            return item;
        }

        /// <summary>
        /// The types a document can hold besides Document and Picture, which all can.
        /// </summary>
        private static SBDocument.DocumentTypes[] ChildTypes(SBDocument.DocumentTypes parentType)
        {
            switch (parentType)
            {
                case SBDocument.DocumentTypes.Story:
                    return new SBDocument.DocumentTypes[] { SBDocument.DocumentTypes.Story, SBDocument.DocumentTypes.Act,
                        SBDocument.DocumentTypes.Chapter, SBDocument.DocumentTypes.Scene };
                case SBDocument.DocumentTypes.Act:
                    return new SBDocument.DocumentTypes[] { SBDocument.DocumentTypes.Chapter, SBDocument.DocumentTypes.Scene };
                case SBDocument.DocumentTypes.Chapter:
                case SBDocument.DocumentTypes.Scene:
                    return new SBDocument.DocumentTypes[] { SBDocument.DocumentTypes.Scene };
                case SBDocument.DocumentTypes.Character:
                case SBDocument.DocumentTypes.CharacterRoot:
                    return new SBDocument.DocumentTypes[] { SBDocument.DocumentTypes.Character };
                case SBDocument.DocumentTypes.Location:
                case SBDocument.DocumentTypes.LocationRoot:
                    return new SBDocument.DocumentTypes[] { SBDocument.DocumentTypes.Location };
                case SBDocument.DocumentTypes.Item:
                case SBDocument.DocumentTypes.ItemRoot:
                    return new SBDocument.DocumentTypes[] { SBDocument.DocumentTypes.Item };
                default:
                    return new SBDocument.DocumentTypes[0];
            }
        }

        private List<SBDocument.DocumentTypes> NewTypesFor(SBDocument parent)
        {
            List<SBDocument.DocumentTypes> types = new List<SBDocument.DocumentTypes>(ChildTypes(parent.RealDocType));
            types.Add(SBDocument.DocumentTypes.Document);
            types.Add(SBDocument.DocumentTypes.Picture);
            return types;
        }

        /// <summary>
        /// Makes the document as the last child of the parent, in the parent's story. An empty title
        /// becomes the type name.
        /// </summary>
        private SBDocument NewDocumentUnder(string title, SBDocument.DocumentTypes type, SBDocument parent)
        {
            if (title.Length == 0)
            {
                title = SBDocument.GetDocumentTypeName(type);
            }

            SBDocument doc = Program.Project.NewDocument(parent.ID, -1, title, type, parent.StoryID);
            RefreshNode(parent.ID);
            return doc;
        }

        public void AddNewDocumentToParent(string title, SBDocument.DocumentTypes type, SBDocument parent)
        {
            NewDocumentUnder(title, type, parent);
        }

        /// <summary>
        /// The split text becomes a child of the source, of the deepest type the source can hold.
        /// </summary>
        public SBDocument AddNewDocumentFromSplit(string title, string rtf, SBDocument source)
        {
            SBDocument.DocumentTypes[] types = ChildTypes(source.RealDocType);
            SBDocument doc = NewDocumentUnder(title, types.Length > 0 ? types[types.Length - 1] : SBDocument.DocumentTypes.Document, source);

            if (doc != null)
            {
                doc.Body = rtf;
                doc.SaveDocument();
            }

            return doc;
        }

        public void AddCharacter(string name)
        {
            NewDocumentUnder(name, SBDocument.DocumentTypes.Character, Program.Project.OpenDocument((int)SBProject.Folders.Characters));
        }

        public void AddLocation(string name)
        {
            NewDocumentUnder(name, SBDocument.DocumentTypes.Location, Program.Project.OpenDocument((int)SBProject.Folders.Locations));
        }

        public void AddItem(string name)
        {
            NewDocumentUnder(name, SBDocument.DocumentTypes.Item, Program.Project.OpenDocument((int)SBProject.Folders.Items));
        }

        /// <summary>
        /// Adds the tag to the shown document's '|'-separated tags and to the project's tag list.
        /// </summary>
        public void AddTag(string tag)
        {
            SBDocument doc = ActiveDocument;
            List<string> tags = new List<string>(doc.Tags.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));

            if (!tags.Contains(tag))
            {
                tags.Add(tag);
                doc.Tags = String.Join("|", tags.ToArray());
            }

            Program.Project.AddGlobalTag(tag);
        }

        /// <summary>
        /// Numbers the children 0 to n-1 in drawer order and saves the changed ones.
        /// </summary>
        public void UpdatePrecedence(int parentDocId)
        {
            SetPrecedences(GetChildren(parentDocId));
        }

        private void SetPrecedences(List<SBDocument> children)
        {
            for (int i = 0; i < children.Count; i++)
            {
                children[i].Precedence = i;
                children[i].SaveSettings();
            }
        }

        /// <summary>
        /// Moves the document delta places among its siblings (-1 earlier, +1 later).
        /// </summary>
        public void ChangeNodePrecedence(int docId, int delta)
        {
            SBDocument doc = Program.Project.OpenDocument(docId);
            List<SBDocument> siblings = GetChildren(doc.Parent);
            int index = siblings.IndexOf(doc) + delta;

            if (index < 0 || index >= siblings.Count)
            {
                return;
            }

            siblings.Remove(doc);
            siblings.Insert(index, doc);
            SetPrecedences(siblings);
            RefreshNode(doc.Parent);
        }

        /// <summary>
        /// Places the document after (side +1) or before (side -1) its sibling targetDocId.
        /// </summary>
        public void ChangeNodePrecedence(int docId, int targetDocId, int side)
        {
            SBDocument doc = Program.Project.OpenDocument(docId);
            List<SBDocument> siblings = GetChildren(doc.Parent);
            siblings.Remove(doc);
            int index = siblings.IndexOf(Program.Project.OpenDocument(targetDocId));
            siblings.Insert(side > 0 ? index + 1 : index, doc);
            SetPrecedences(siblings);
            RefreshNode(doc.Parent);
        }

        /// <summary>
        /// Makes the document the last child of the new parent and gives it and its subtree the new
        /// parent's story. A document cannot go under itself.
        /// </summary>
        private void MoveDocument(SBDocument doc, SBDocument newParent)
        {
            if (IsUnder(newParent, doc.ID))
            {
                return;
            }

            int oldParent = doc.Parent;
            SBDocument selected = SelectedDocument;
            doc.Precedence = Program.Project.GetChildrenOf(newParent.ID).Count;
            doc.Parent = newParent.ID;

            if (doc.RealDocType != SBDocument.DocumentTypes.Story)
            {
                doc.StoryID = newParent.StoryID;
            }

            doc.SaveSettings();
            Program.Project.UpdateStoryIDForChildrenOf(doc);
            UpdatePrecedence(oldParent);
            RefreshNode(oldParent);
            RefreshNode(newParent.ID);
            // The selected node may have been rebuilt under the new parent.
            SelectNode(selected.ID);
            RefreshWordCounts();
        }

        private void OnNewDocumentClick(object sender, EventArgs e)
        {
            object tag = sender is RadItem ? ((RadItem)sender).Tag : ((ToolStripItem)sender).Tag;
            SBDocument.DocumentTypes type = SBDocument.DocumentTypes.Document;
            string title = "";

            if (tag.ToString() == "dated")
            {
                title = DateTime.Now.Date.ToShortDateString();
            }
            else
            {
                type = (SBDocument.DocumentTypes)tag;
            }

            SBDocument doc = NewDocumentUnder(title, type, SelectedDocument);

            if (doc != null)
            {
                OpenDocument(doc.ID);
                BeginRename();
            }
        }

        /// <summary>
        /// Fills the new-document items above the separator for the selected document.
        /// </summary>
        private void ctxFileDrawer_DropDownOpening(object sender, CancelEventArgs e)
        {
            while (ctxFileDrawer.Items[0] != ctxSeparator)
            {
                ctxFileDrawer.Items.RemoveAt(0);
            }

            if (SelectedDocument == null)
            {
                e.Cancel = true;
                return;
            }

            List<SBDocument.DocumentTypes> types = NewTypesFor(SelectedDocument);

            for (int i = 0; i < types.Count; i++)
            {
                ctxFileDrawer.Items.Insert(i, GetNewDocumentMenuItem(types[i], OnNewDocumentClick));
            }

            ctxDuplicate.Enabled = MovableDocument != null;
            ctxMoveToTrash.Enabled = MovableDocument != null;
        }

        private void miDocument_DropDownOpening(object sender, EventArgs e)
        {
            SBDocument doc = SelectedDocument;
            bool movable = MovableDocument != null;
            miNew.DropDownItems.Clear();

            if (doc != null)
            {
                foreach (SBDocument.DocumentTypes type in NewTypesFor(doc))
                {
                    miNew.DropDownItems.Add(NewToolItem(SBDocument.GetDocumentTypeName(type), type));
                }

                miNew.DropDownItems.Add(NewToolItem("Dated Document", "dated"));
            }

            miNew.Enabled = doc != null;
            miRename.Enabled = doc != null;
            miMoveUp.Enabled = movable;
            miMoveDown.Enabled = movable;
            miCut.Enabled = movable;
            miPaste.Enabled = doc != null && m_cutDocument != null;
            miDuplicate.Enabled = movable;
            miMoveToTrash.Enabled = movable;
            miDelete.Enabled = doc != null && doc.ID != (int)SBProject.Folders.Story;
            miInclude.Enabled = doc != null;
            miPageBreak.Enabled = doc != null;
            miPreserveFormat.Enabled = doc != null;
            miInclude.Checked = doc != null && doc.Include;
            miPageBreak.Checked = doc != null && doc.PageBreak;
            miPreserveFormat.Checked = doc != null && doc.PreserveFormat;
        }

        private ToolStripMenuItem NewToolItem(string text, object tag)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, OnNewDocumentClick);
            item.Tag = tag;
            return item;
        }

        private void miRename_Click(object sender, EventArgs e)
        {
            BeginRename();
        }

        private void miMoveUp_Click(object sender, EventArgs e)
        {
            ChangeNodePrecedence(MovableDocument.ID, -1);
        }

        private void miMoveDown_Click(object sender, EventArgs e)
        {
            ChangeNodePrecedence(MovableDocument.ID, 1);
        }

        private void miCut_Click(object sender, EventArgs e)
        {
            m_cutDocument = MovableDocument;
        }

        private void miPaste_Click(object sender, EventArgs e)
        {
            MoveDocument(m_cutDocument, SelectedDocument);
            m_cutDocument = null;
        }

        private void miDuplicate_Click(object sender, EventArgs e)
        {
            SBDocument doc = MovableDocument;

            if (doc != null)
            {
                int copyId = Program.Project.DuplicateDocument(doc.ID);
                RefreshNode(doc.Parent);
                OpenDocument(copyId);
            }
        }

        private void miMoveToTrash_Click(object sender, EventArgs e)
        {
            if (MovableDocument != null)
            {
                MoveDocument(MovableDocument, Program.Project.OpenDocument((int)SBProject.Folders.Trash));
            }
        }

        /// <summary>
        /// DeleteDocument itself refuses the root folders.
        /// </summary>
        private void miDelete_Click(object sender, EventArgs e)
        {
            SBDocument doc = SelectedDocument;

            if (ShowMessageBox("Permanently delete '" + doc.Title + "' and everything under it?", "Delete", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            int parentId = doc.Parent;

            // DeleteDocument refuses the root folders, which then stay shown.
            if (doc.ID >= (int)SBProject.Folders.MAX_FOLDERS)
            {
                ReleaseShownDocumentUnder(doc.ID);
            }

            Program.Project.DeleteDocument(doc.ID);
            UpdatePrecedence(parentId);
            RefreshNode(parentId);
            RefreshWordCounts();
        }

        private void miEmptyTrash_Click(object sender, EventArgs e)
        {
            if (ShowMessageBox("Permanently delete everything in the Trash?", "Empty Trash", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            ReleaseShownDocumentUnder((int)SBProject.Folders.Trash);
            Program.Project.DeleteChildDocuments((int)SBProject.Folders.Trash);
            RefreshNode((int)SBProject.Folders.Trash);
            RefreshWordCounts();
        }

        /// <summary>
        /// A shown document hears the change through its view's include handler.
        /// </summary>
        private void miInclude_Click(object sender, EventArgs e)
        {
            SelectedDocument.Include = !SelectedDocument.Include;
            SelectedDocument.SaveSettings();
            RefreshWordCounts();
        }

        private void miPageBreak_Click(object sender, EventArgs e)
        {
            SelectedDocument.PageBreak = !SelectedDocument.PageBreak;
            SelectedDocument.SaveSettings();
        }

        private void miPreserveFormat_Click(object sender, EventArgs e)
        {
            SelectedDocument.PreserveFormat = !SelectedDocument.PreserveFormat;
            SelectedDocument.SaveSettings();
        }

        #endregion

        #region Status bar

        private void RefreshWordCounts()
        {
            SBDocument doc = ActiveDocument;
            int wordCount = (doc != null && doc.Include) ? m_docView.WordCount : 0;

            // The story's cached total of the other documents is read again, as they may have
            // changed.
            if (ActiveStory != null)
            {
                ActiveStory.GetWordcountForNonActiveDocuments(doc.ID, true);
            }

            UpdateProjectWordCountWithActiveWC(wordCount);
            UpdateStoryWordCountWithActiveWC(wordCount);
            UpdateDailyWordCountBar();
            UpdateStoryDailyWordCountBar();
        }

        public void UpdateProjectWordCountWithActiveWC(int activeDocWordCount)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<int>(UpdateProjectWordCountWithActiveWC), activeDocWordCount);
                return;
            }

            SBProject project = Program.Project;
            project.TotalWordCount = project.GetWordCountForNonActiveDocuments(ActiveDocument == null ? 0 : ActiveDocument.ID) + activeDocWordCount;
            lblProjectWords.Text = "Project: " + project.TotalWordCount + " / " + project.WordCountGoal + " words";
        }

        public void UpdateStoryWordCountWithActiveWC(int activeDocWordCount)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<int>(UpdateStoryWordCountWithActiveWC), activeDocWordCount);
                return;
            }

            Story story = ActiveStory;
            lblStoryWords.Visible = story != null;

            if (story != null)
            {
                story.TotalWordCount = story.GetWordcountForNonActiveDocuments(ActiveDocument.ID) + activeDocWordCount;
                lblStoryWords.Text = story.Title + ": " + story.TotalWordCount + " / " + story.WordCountGoal + " words";
            }
        }

        public void UpdateDailyWordCountBar()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(UpdateDailyWordCountBar));
                return;
            }

            SetBar(barDaily, Program.Project.DailyWordCount, Program.Project.DailyWordCountGoal, "Today (project)");
        }

        public void UpdateStoryDailyWordCountBar()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(UpdateStoryDailyWordCountBar));
                return;
            }

            Story story = ActiveStory;
            barStoryDaily.Visible = story != null;

            if (story != null)
            {
                SetBar(barStoryDaily, story.DailyWordCount, story.DailyWordCountGoal, "Today (" + story.Title + ")");
            }
        }

        private static void SetBar(ToolStripProgressBar bar, int count, int goal, string caption)
        {
            bar.Maximum = Math.Max(goal, 1);
            bar.Value = Math.Max(0, Math.Min(count, bar.Maximum));
            bar.ToolTipText = caption + ": " + count + " / " + goal + " words";
        }

        /// <summary>
        /// Shows the session time (Options > Show Session Time) and the words written this session
        /// (the project's DisplaySessionWordCountText).
        /// </summary>
        private void timerSession_Tick(object sender, EventArgs e)
        {
            SBProject project = Program.Project;
            TimeSpan session = project.IsTimerPaused ? m_pausedSessionTime : project.TimeSpentSession;
            List<string> parts = new List<string>();

            if (Program.ShowSessionTime)
            {
                parts.Add(session.ToString(@"hh\:mm\:ss"));
            }

            if (project.DisplaySessionWordCountText)
            {
                parts.Add(project.SessionWordCount + " words");
            }

            btnSessionTime.Visible = parts.Count > 0;
            btnSessionTime.Text = "Session: " + string.Join(", ", parts);
            miPauseSession.Text = project.IsTimerPaused ? "&Resume" : "&Pause";
        }

        /// <summary>
        /// A pause is left out of the session time and the time spent.
        /// </summary>
        private void miPauseSession_Click(object sender, EventArgs e)
        {
            m_pausedSessionTime = Program.Project.TimeSpentSession;
            Program.Project.IsTimerPaused = !Program.Project.IsTimerPaused;
            timerSession_Tick(sender, e);
        }

        /// <summary>
        /// The session so far goes into the time spent and a new one starts, paused if the timer
        /// is.
        /// </summary>
        private void miResetSession_Click(object sender, EventArgs e)
        {
            Program.Project.ResetSessionTime();
            m_pausedSessionTime = TimeSpan.Zero;
            timerSession_Tick(sender, e);
        }

        public void UpdateStatusCombo()
        {
            SBDocument doc = ActiveDocument;
            m_updatingStatus = true;
            cboStatus.Enabled = doc != null;
            cboStatus.SelectedIndex = doc == null ? -1 : cboStatus.Items.IndexOf(Program.Project.TextForStatusID(doc.Status));
            m_updatingStatus = false;
        }

        private void cboStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_updatingStatus && ActiveDocument != null && cboStatus.SelectedItem != null)
            {
                ActiveDocument.Status = Program.Project.IDForStatusText(cboStatus.SelectedItem.ToString());
                ActiveDocument.SaveSettings();
            }
        }

        #endregion

        #region Find and search

        public RichTextBoxFinds SearchOptions
        {
            get
            {
                RichTextBoxFinds options = RichTextBoxFinds.None;

                if (btnMatchCase.Checked)
                {
                    options |= RichTextBoxFinds.MatchCase;
                }

                if (btnWholeWord.Checked)
                {
                    options |= RichTextBoxFinds.WholeWord;
                }

                return options;
            }
        }

        public string GetReplaceText()
        {
            return txtReplace.Text;
        }

        private void ShowFindBar(bool replace)
        {
            Program.ShowReplace = replace;
            lblReplace.Visible = replace;
            txtReplace.Visible = replace;
            barFind.Visible = true;

            if (m_docView != null)
            {
                m_docView.UpdateReplaceMenuItems();
            }

            txtFind.Focus();
        }

        private void miFind_Click(object sender, EventArgs e)
        {
            ShowFindBar(false);
        }

        private void miReplace_Click(object sender, EventArgs e)
        {
            ShowFindBar(true);
        }

        private void miSearchProject_Click(object sender, EventArgs e)
        {
            if (txtFind.Text.Length > 0)
            {
                Search(txtFind.Text);
            }
            else
            {
                ShowFindBar(Program.ShowReplace);
            }
        }

        /// <summary>
        /// The view finds the text and shows its own bar to go to the next one or replace it.
        /// </summary>
        private void btnFindInDocument_Click(object sender, EventArgs e)
        {
            if (ActiveDocument != null && txtFind.Text.Length > 0)
            {
                m_docView.StartSearch(txtFind.Text);
            }
        }

        private void txtFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                btnFindInDocument_Click(sender, e);
            }
        }

        private void btnCloseFind_Click(object sender, EventArgs e)
        {
            barFind.Visible = false;
        }

        /// <summary>
        /// Lists the documents whose title or text holds the text, by their drawer path. Choosing
        /// one opens it at the first match.
        /// </summary>
        public void Search(string text)
        {
            if (Program.Project == null || text.Length == 0)
            {
                return;
            }

            ShowFindBar(Program.ShowReplace);
            txtFind.Text = text;
            m_searchTerm = text;
            m_docView.SaveDocument();
            StringComparison comparison = btnMatchCase.Checked ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            m_searchResults.Clear();
            lstSearchResults.Items.Clear();

            using (RichTextBox converter = new RichTextBox())
            {
                foreach (RadTreeNode node in m_nodes.Values)
                {
                    SBDocument doc = (SBDocument)node.Tag;
                    converter.Clear();

                    if (doc.Body.StartsWith(@"{\rtf"))
                    {
                        converter.Rtf = doc.Body;
                    }
                    else
                    {
                        converter.Text = doc.Body;
                    }

                    if (doc.Title.IndexOf(text, comparison) >= 0 || converter.Text.IndexOf(text, comparison) >= 0)
                    {
                        m_searchResults.Add(doc.ID);
                        lstSearchResults.Items.Add(node.FullPath);
                    }
                }
            }

            if (m_searchResults.Count == 0)
            {
                lstSearchResults.Items.Add("No document holds \"" + text + "\"");
            }

            lstSearchResults.Visible = true;
        }

        private void lstSearchResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = lstSearchResults.SelectedIndex;

            if (index >= 0 && index < m_searchResults.Count)
            {
                OpenDocument(m_searchResults[index]);
                m_docView.StartSearch(m_searchTerm);
            }
        }

        #endregion
    }
}
