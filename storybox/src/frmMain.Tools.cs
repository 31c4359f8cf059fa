using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace storybox
{
    /// <summary>
    /// The Tools menu: saved versions, the compiled manuscript, HTML export and full screen writing.
    /// </summary>
    public partial class frmMain
    {
        private ToolStripMenuItem miTools;
        private ToolStripMenuItem miVersions;
        private TabPage tabManuscript;
        private CombinationView m_manuscript;

        /// <summary>
        /// Set while in full screen; covers the screen behind the document view.
        /// </summary>
        private BlackoutForm m_blackout;
        private Rectangle m_normalBounds;

        private void AddToolMenus()
        {
            miTools = AddMenu("&Tools", null);
            AddMenu("&Save Version...", miTools, miSaveVersion_Click);
            miVersions = AddMenu("&Versions", miTools);
            miVersions.DropDownItems.Add(new ToolStripMenuItem("(none)"));
            miVersions.DropDownOpening += miVersions_DropDownOpening;
            miTools.DropDownItems.Add(new ToolStripSeparator());
            AddMenu("&Compiled Manuscript", miTools, miManuscript_Click);
            AddMenu("Export &HTML...", miTools, miExportHTML_Click);
            miTools.DropDownItems.Add(new ToolStripSeparator());
            AddMenu("&Full Screen", miTools, miFullScreen_Click, Keys.F11);
        }

        /// <summary>
        /// The story of the shown document, or the Story folder.
        /// </summary>
        private int ManuscriptRoot
        {
            get { return ActiveStory != null ? ActiveStory.ID : (int)SBProject.Folders.Story; }
        }

        /// <summary>
        /// Leaves full screen and drops the manuscript view, which shows the closing project.
        /// </summary>
        private void CloseTools()
        {
            LeaveFullScreen();

            if (tabManuscript != null)
            {
                tabViews.TabPages.Remove(tabManuscript);
                tabManuscript.Dispose();
                tabManuscript = null;
            }
        }

        #region Versions

        private void miSaveVersion_Click(object sender, EventArgs e)
        {
            using (SaveVersion dlg = new SaveVersion())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    m_docView.SaveDocument();
                    Program.Project.SaveVersion(dlg.VersionName, dlg.VersionComment, dlg.Retain);

                    // Past max_versions_to_keep (0 keeps all) the oldest versions go, the retained ones excepted.
                    int max = Convert.ToInt32(Program.Project.LoadValue("max_versions_to_keep", "0"));
                    int kept = 0;
                    foreach (SBProject.DocumentVersion version in Program.Project.GetVersions())
                    {
                        if (max > 0 && !version.Retain && ++kept > max)
                        {
                            Program.Project.DeleteVersion(version.ID);
                        }
                    }
                }
            }
            // Under Mono no control takes typed keys after a modal dialog closes until one is focused.
            m_docView.rtDocument.Focus();
        }

        /// <summary>
        /// Lists the versions newest first, each with Restore and Delete.
        /// </summary>
        private void miVersions_DropDownOpening(object sender, EventArgs e)
        {
            miVersions.DropDownItems.Clear();

            foreach (SBProject.DocumentVersion version in Program.Project.GetVersions())
            {
                int id = version.ID;
                ToolStripMenuItem item = new ToolStripMenuItem(version.Name + " (" + version.Date + ")");
                item.ToolTipText = version.Comment;
                item.DropDownItems.Add("Restore", null, delegate { RestoreVersion(id); });
                item.DropDownItems.Add("Delete", null, delegate { Program.Project.DeleteVersion(id); });
                miVersions.DropDownItems.Add(item);
            }

            if (miVersions.DropDownItems.Count == 0)
            {
                miVersions.DropDownItems.Add(new ToolStripMenuItem("(none)"));
            }
        }

        /// <summary>
        /// The shown document is saved and taken off the view, the version replaces the documents
        /// and stories, and the project is opened again so the drawer and the views read them.
        /// </summary>
        public void RestoreVersion(int versionId)
        {
            string file = Program.CurrentProjectFileName;
            ReleaseShownDocumentUnder(ActiveDocument == null ? 0 : ActiveDocument.ID);
            Program.Project.RestoreVersion(versionId);
            // Closing commits the loaded stories, so they are read again from the restored table.
            Program.Project.Stories.LoadFromDB();
            OpenProject(file);
        }

        #endregion

        #region Manuscript and export

        /// <summary>
        /// Shows the compiled story in its own tab; the view follows the body of every document
        /// opened in the project.
        /// </summary>
        private void miManuscript_Click(object sender, EventArgs e)
        {
            m_docView.SaveDocument();

            if (tabManuscript == null)
            {
                tabManuscript = new TabPage("Manuscript");
                m_manuscript = new CombinationView();
                m_manuscript.Dock = DockStyle.Fill;
                tabManuscript.Controls.Add(m_manuscript);
                tabViews.TabPages.Add(tabManuscript);

                foreach (RadTreeNode node in m_nodes.Values)
                {
                    ((SBDocument)node.Tag).BodyChanged += m_manuscript.BodyChanged;
                }

                Program.Project.DocumentOpened += delegate(SBProject project, SBDocument doc) { doc.BodyChanged += m_manuscript.BodyChanged; };
            }

            m_manuscript.SetDocuments(ManuscriptRoot);
            tabViews.SelectedTab = tabManuscript;
        }

        private void miExportHTML_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "HTML Files (*.html)|*.html";
            dlg.DefaultExt = "html";

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                m_docView.SaveDocument();

                try
                {
                    ExportHTML(ManuscriptRoot, dlg.FileName);
                }
                catch (Exception ex)
                {
                    Program.HandleException(ex, dlg.FileName);
                    ShowMessageBox(ex.Message, "Export HTML", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Writes the compiled document as an HTML page and, beside it, the .css file it links.
        /// </summary>
        public void ExportHTML(int rootId, string fileName)
        {
            DocCompiler compiler = new DocCompiler();
            compiler.IncludeChildren = true;
            compiler.SceneSeparator = "#";
            compiler.TypographerQuotes = true;
            RTFDocument rtf = new RTFDocument();
            rtf.Load(compiler.MakeRTF(rootId));
            HTMLConverter converter = new HTMLConverter();
            string cssFile = Path.ChangeExtension(fileName, ".css");
            File.WriteAllText(fileName, converter.RTF2HTML(rtf, Path.GetFileName(cssFile)));
            File.WriteAllText(cssFile, converter.StyleSheet(false));
        }

        #endregion

        #region Full screen

        private void miFullScreen_Click(object sender, EventArgs e)
        {
            if (InFullScreen)
            {
                LeaveFullScreen();
            }
            else
            {
                EnterFullScreen();
            }
        }

        /// <summary>
        /// Hides the menu, drawer, tabs and status bar, shows the black-out over the screen and
        /// puts the form, holding only the document view, in a column in front of it. The view
        /// does not save itself until the form returns.
        /// </summary>
        public void EnterFullScreen()
        {
            if (InFullScreen || ActiveDocument == null)
            {
                return;
            }

            m_docView.SaveDocument();
            m_normalBounds = Bounds;
            m_blackout = new BlackoutForm();
            m_blackout.Show();
            m_blackout.Bounds = Screen.FromControl(this).Bounds;
            menuMain.Visible = false;
            statusMain.Visible = false;
            splitMain.Visible = false;
            MoveDocView(this);
            FormBorderStyle = FormBorderStyle.None;
            Rectangle screen = m_blackout.Bounds;
            Bounds = new Rectangle(screen.X + screen.Width / 6, screen.Y, screen.Width * 2 / 3, screen.Height);
            BringToFront();
            Activate();
        }

        /// <summary>
        /// Puts the view back in its tab, restores the form and saves the document.
        /// </summary>
        public void LeaveFullScreen()
        {
            if (!InFullScreen)
            {
                return;
            }

            m_blackout.Close();
            m_blackout = null;
            MoveDocView(tabDocument);
            FormBorderStyle = FormBorderStyle.Sizable;
            Bounds = m_normalBounds;
            menuMain.Visible = true;
            statusMain.Visible = true;
            splitMain.Visible = true;
            m_docView.SaveDocument();
            RefreshWordCounts();
        }

        /// <summary>
        /// The view is focused after the move: Mono keeps the focus on the editor's old window, so
        /// the editor would take no keys until something else had been focused.
        /// </summary>
        private void MoveDocView(Control parent)
        {
            parent.Controls.Add(m_docView);
            m_docView.Focus();
        }

        /// <summary>
        /// The menu is hidden in full screen, so Escape and F11 return from it here.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (InFullScreen && (keyData == Keys.Escape || keyData == Keys.F11))
            {
                LeaveFullScreen();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion
    }
}
