namespace storybox
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu, the file drawer with its context menu and rename box, the search
        /// results, the document and browser tabs, the find bar and the status bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.statusMain = new System.Windows.Forms.StatusStrip();
            this.lblProjectWords = new System.Windows.Forms.ToolStripStatusLabel();
            this.barDaily = new System.Windows.Forms.ToolStripProgressBar();
            this.lblStoryWords = new System.Windows.Forms.ToolStripStatusLabel();
            this.barStoryDaily = new System.Windows.Forms.ToolStripProgressBar();
            this.btnSessionTime = new System.Windows.Forms.ToolStripDropDownButton();
            this.miPauseSession = new System.Windows.Forms.ToolStripMenuItem("&Pause", null, this.miPauseSession_Click);
            this.cboStatus = new System.Windows.Forms.ToolStripComboBox();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.treeFileDrawer = new Telerik.WinControls.UI.RadTreeView();
            this.txtRename = new System.Windows.Forms.TextBox();
            this.lstSearchResults = new System.Windows.Forms.ListBox();
            this.tabViews = new System.Windows.Forms.TabControl();
            this.tabDocument = new System.Windows.Forms.TabPage("Document");
            this.tabBrowser = new System.Windows.Forms.TabPage("Browser");
            this.barFind = new System.Windows.Forms.ToolStrip();
            this.txtFind = new System.Windows.Forms.ToolStripTextBox();
            this.lblReplace = new System.Windows.Forms.ToolStripLabel("Replace:");
            this.txtReplace = new System.Windows.Forms.ToolStripTextBox();
            this.btnMatchCase = new System.Windows.Forms.ToolStripButton("Match Case");
            this.btnWholeWord = new System.Windows.Forms.ToolStripButton("Whole Word");
            this.ctxFileDrawer = new Telerik.WinControls.UI.RadContextMenu(this.components);
            this.ctxSeparator = new Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.ctxManager = new Telerik.WinControls.UI.RadContextMenuManager();
            this.timerSession = new System.Windows.Forms.Timer(this.components);
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.SuspendLayout();

            // menuMain
            this.miFile = AddMenu("&File", null);
            AddMenu("&New Project...", this.miFile, this.miNewProject_Click, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
            AddMenu("&Open Project...", this.miFile, this.miOpenProject_Click, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O);
            AddMenu("&Import...", this.miFile, this.miImport_Click);
            this.miCloseProject = AddMenu("&Close Project", this.miFile, this.miCloseProject_Click);
            this.miFile.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
            this.miStatistics = AddMenu("&Statistics", this.miFile, this.miStatistics_Click);
            this.miWordUsage = AddMenu("&Word Usage", this.miFile, this.miWordUsage_Click);
            this.miProjectSettings = AddMenu("Project Se&ttings...", this.miFile, this.miProjectSettings_Click);
            AddMenu("O&ptions...", this.miFile, this.miOptions_Click);
            this.miFile.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
            AddMenu("E&xit", this.miFile, this.miExit_Click);
            this.miEdit = AddMenu("&Edit", null);
            AddMenu("&Find...", this.miEdit, this.miFind_Click, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F);
            AddMenu("&Replace...", this.miEdit, this.miReplace_Click, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H);
            AddMenu("&Search Project...", this.miEdit, this.miSearchProject_Click, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F);
            this.miDocument = AddMenu("&Document", null);
            this.miDocument.DropDownOpening += new System.EventHandler(this.miDocument_DropDownOpening);
            this.miNew = AddMenu("&New", this.miDocument);
            this.miRename = AddMenu("&Rename", this.miDocument, this.miRename_Click, System.Windows.Forms.Keys.F2);
            this.miDocument.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
            this.miMoveUp = AddMenu("Move &Up", this.miDocument, this.miMoveUp_Click, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Up);
            this.miMoveDown = AddMenu("Move &Down", this.miDocument, this.miMoveDown_Click, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down);
            this.miCut = AddMenu("&Cut For Moving", this.miDocument, this.miCut_Click);
            this.miPaste = AddMenu("&Paste Into Selected", this.miDocument, this.miPaste_Click);
            this.miDuplicate = AddMenu("Dupli&cate", this.miDocument, this.miDuplicate_Click);
            this.miDocument.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
            this.miMoveToTrash = AddMenu("Move To &Trash", this.miDocument, this.miMoveToTrash_Click);
            this.miDelete = AddMenu("D&elete Permanently", this.miDocument, this.miDelete_Click);
            this.miEmptyTrash = AddMenu("E&mpty Trash", this.miDocument, this.miEmptyTrash_Click);
            this.miDocument.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
            this.miInclude = AddMenu("&Include In Manuscript", this.miDocument, this.miInclude_Click);
            this.miPageBreak = AddMenu("Page &Break Before", this.miDocument, this.miPageBreak_Click);
            this.miPreserveFormat = AddMenu("Preserve &Formatting", this.miDocument, this.miPreserveFormat_Click);
            this.miSmartQuotes = AddMenu("Smart &Quotes", this.miDocument, this.miSmartQuotes_Click);
            this.miTheme = AddMenu("&Theme", null);
            foreach (string theme in ThemeNames)
            {
                AddMenu(theme, this.miTheme, this.miTheme_Click);
            }
            this.menuMain.Dock = System.Windows.Forms.DockStyle.Top;

            // statusMain: project and story word counts with their daily bars, the session time
            // (with its pause and reset) and the status of the active document
            this.barDaily.ToolTipText = "Today (project)";
            this.barStoryDaily.ToolTipText = "Today (story)";
            this.btnSessionTime.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.miPauseSession, new System.Windows.Forms.ToolStripMenuItem("&Reset", null, this.miResetSession_Click)});
            this.cboStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStatus.ToolTipText = "Status";
            this.cboStatus.SelectedIndexChanged += new System.EventHandler(this.cboStatus_SelectedIndexChanged);
            this.statusMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.lblProjectWords, this.barDaily, this.lblStoryWords, this.barStoryDaily, this.btnSessionTime, this.cboStatus});

            // treeFileDrawer: the file drawer, with its context menu of new documents
            this.treeFileDrawer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeFileDrawer.HideSelection = false;
            this.treeFileDrawer.SelectedNodeChanged += this.treeFileDrawer_SelectedNodeChanged;
            this.treeFileDrawer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeFileDrawer_MouseDown);
            this.ctxFileDrawer.Items.AddRange(new Telerik.WinControls.RadItem[] { this.ctxSeparator,
                ContextItem("Rename", this.miRename_Click), this.ctxDuplicate = ContextItem("Duplicate", this.miDuplicate_Click),
                this.ctxMoveToTrash = ContextItem("Move To Trash", this.miMoveToTrash_Click) });
            this.ctxFileDrawer.DropDownOpening += new System.ComponentModel.CancelEventHandler(this.ctxFileDrawer_DropDownOpening);
            this.ctxManager.SetRadContextMenu(this.treeFileDrawer, this.ctxFileDrawer);

            // txtRename: the label editor of the file drawer, shown while a title is edited
            this.txtRename.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtRename.Visible = false;
            this.txtRename.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRename_KeyDown);
            this.txtRename.Leave += new System.EventHandler(this.txtRename_Leave);

            // lstSearchResults: the documents found by a project search
            this.lstSearchResults.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lstSearchResults.Height = 160;
            this.lstSearchResults.Visible = false;
            this.lstSearchResults.SelectedIndexChanged += new System.EventHandler(this.lstSearchResults_SelectedIndexChanged);

            // splitMain
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Size = new System.Drawing.Size(1100, 700);
            this.splitMain.SplitterDistance = 240;
            this.splitMain.Panel1.Controls.Add(this.treeFileDrawer);
            this.splitMain.Panel1.Controls.Add(this.txtRename);
            this.splitMain.Panel1.Controls.Add(this.lstSearchResults);
            this.splitMain.Panel2.Controls.Add(this.tabViews);
            this.splitMain.Panel2.Controls.Add(this.barFind);

            // tabViews: the document view of the selected document and the browser pane
            this.tabViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabViews.TabPages.Add(this.tabDocument);
            this.tabViews.TabPages.Add(this.tabBrowser);

            // barFind: find and replace text and options for the document view's search. Mono lays a
            // tool strip text box out at its box's preferred width, which is 0 without a minimum size.
            this.txtFind.TextBox.MinimumSize = new System.Drawing.Size(180, 0);
            this.txtReplace.TextBox.MinimumSize = new System.Drawing.Size(180, 0);
            this.txtFind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFind_KeyDown);
            this.btnMatchCase.CheckOnClick = true;
            this.btnWholeWord.CheckOnClick = true;
            this.barFind.Dock = System.Windows.Forms.DockStyle.Top;
            this.barFind.Visible = false;
            this.barFind.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                new System.Windows.Forms.ToolStripLabel("Find:"), this.txtFind, this.lblReplace, this.txtReplace,
                this.btnMatchCase, this.btnWholeWord,
                new System.Windows.Forms.ToolStripButton("Find In Document", null, this.btnFindInDocument_Click),
                new System.Windows.Forms.ToolStripButton("Search Project", null, this.miSearchProject_Click),
                new System.Windows.Forms.ToolStripButton("Close", null, this.btnCloseFind_Click)});

            // timerSession
            this.timerSession.Interval = 1000;
            this.timerSession.Tick += new System.EventHandler(this.timerSession_Tick);

            // frmMain
            this.ClientSize = new System.Drawing.Size(1100, 750);
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.statusMain);
            this.Controls.Add(this.menuMain);
            this.MainMenuStrip = this.menuMain;
            this.Text = "StoryBox";
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            this.splitMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Adds a menu item to the parent item, or to the menu bar when parent is null.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem AddMenu(string text, System.Windows.Forms.ToolStripMenuItem parent,
            System.EventHandler onClick = null, System.Windows.Forms.Keys keys = System.Windows.Forms.Keys.None)
        {
            System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem(text, null, onClick);
            item.ShortcutKeys = keys;

            if (parent == null)
            {
                this.menuMain.Items.Add(item);
            }
            else
            {
                parent.DropDownItems.Add(item);
            }

            return item;
        }

        private Telerik.WinControls.UI.RadMenuItem ContextItem(string text, System.EventHandler onClick)
        {
            Telerik.WinControls.UI.RadMenuItem item = new Telerik.WinControls.UI.RadMenuItem(text);
            item.Click += onClick;
            return item;
        }

        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem miFile;
        private System.Windows.Forms.ToolStripMenuItem miCloseProject;
        private System.Windows.Forms.ToolStripMenuItem miStatistics;
        private System.Windows.Forms.ToolStripMenuItem miWordUsage;
        private System.Windows.Forms.ToolStripMenuItem miProjectSettings;
        private System.Windows.Forms.ToolStripMenuItem miEdit;
        private System.Windows.Forms.ToolStripMenuItem miDocument;
        private System.Windows.Forms.ToolStripMenuItem miNew;
        private System.Windows.Forms.ToolStripMenuItem miRename;
        private System.Windows.Forms.ToolStripMenuItem miMoveUp;
        private System.Windows.Forms.ToolStripMenuItem miMoveDown;
        private System.Windows.Forms.ToolStripMenuItem miCut;
        private System.Windows.Forms.ToolStripMenuItem miPaste;
        private System.Windows.Forms.ToolStripMenuItem miDuplicate;
        private System.Windows.Forms.ToolStripMenuItem miMoveToTrash;
        private System.Windows.Forms.ToolStripMenuItem miDelete;
        private System.Windows.Forms.ToolStripMenuItem miEmptyTrash;
        private System.Windows.Forms.ToolStripMenuItem miInclude;
        private System.Windows.Forms.ToolStripMenuItem miPageBreak;
        private System.Windows.Forms.ToolStripMenuItem miPreserveFormat;
        private System.Windows.Forms.ToolStripMenuItem miSmartQuotes;
        private System.Windows.Forms.ToolStripMenuItem miTheme;
        private System.Windows.Forms.StatusStrip statusMain;
        private System.Windows.Forms.ToolStripStatusLabel lblProjectWords;
        private System.Windows.Forms.ToolStripProgressBar barDaily;
        private System.Windows.Forms.ToolStripStatusLabel lblStoryWords;
        private System.Windows.Forms.ToolStripProgressBar barStoryDaily;
        private System.Windows.Forms.ToolStripDropDownButton btnSessionTime;
        private System.Windows.Forms.ToolStripMenuItem miPauseSession;
        private System.Windows.Forms.ToolStripComboBox cboStatus;
        private System.Windows.Forms.SplitContainer splitMain;
        private Telerik.WinControls.UI.RadTreeView treeFileDrawer;
        private System.Windows.Forms.TextBox txtRename;
        private System.Windows.Forms.ListBox lstSearchResults;
        private System.Windows.Forms.TabControl tabViews;
        private System.Windows.Forms.TabPage tabDocument;
        private System.Windows.Forms.TabPage tabBrowser;
        private System.Windows.Forms.ToolStrip barFind;
        private System.Windows.Forms.ToolStripTextBox txtFind;
        private System.Windows.Forms.ToolStripLabel lblReplace;
        private System.Windows.Forms.ToolStripTextBox txtReplace;
        private System.Windows.Forms.ToolStripButton btnMatchCase;
        private System.Windows.Forms.ToolStripButton btnWholeWord;
        private Telerik.WinControls.UI.RadContextMenu ctxFileDrawer;
        private Telerik.WinControls.UI.RadMenuSeparatorItem ctxSeparator;
        private Telerik.WinControls.UI.RadMenuItem ctxDuplicate;
        private Telerik.WinControls.UI.RadMenuItem ctxMoveToTrash;
        private Telerik.WinControls.UI.RadContextMenuManager ctxManager;
        private System.Windows.Forms.Timer timerSession;
    }
}
