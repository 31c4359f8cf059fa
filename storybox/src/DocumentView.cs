namespace storybox
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Data.SQLite;
    using System.Drawing;
    using System.Runtime.Remoting.Messaging;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    /// <summary>
    /// Provides the view into a SBDocument object. This view offers a regular text editing pane, a storyboard view, and an outline view.
    /// The active view was either the one used last for this document of the default view for this document type (document, storyboard, or outline).
    /// </summary>
    public partial class DocumentView : UserControl
    {
        /// <summary>
        /// Width of a storyboard card panel
        /// </summary>
        private int m_cardWidth = Program.IndexCardSize;

        /// <summary>
        /// Height of a storyboard card panel
        /// </summary>
        private int m_cardHeight = (int)(Program.IndexCardSize * 0.6f);

        /// <summary>
        /// background color of the selected storyboard card
        /// </summary>
        private Color mSelectedCardColor = Color.Yellow;

        /// <summary>
        /// Indicates we're in the process of loading the document body RTF,
        /// turning off some functionality such as word count, automatic document saves, and scroll position changes while
        /// the document loads.
        /// </summary>
        private bool m_loadingDocument = true;

        /// <summary>
        /// String used to attempt to protect a document from loss or corruption when an exception occurs
        /// </summary>
        private string mCrashProtection = "";

        /// <summary>
        /// Indicates whether the word count label is updated while typing
        /// </summary>
        private bool m_wordCountEnabled = true;

        /// <summary>
        /// Indicates whether the character count label is updated while typing
        /// </summary>
        private bool m_charCountEnabled = true;

        /// <summary>
        /// timer used to ramp up scroll wheel speed in the storyboard card panel
        /// </summary>
        System.Windows.Forms.Timer mScrollTimer = new Timer();

        /// <summary>
        /// Context property for the current search term during a doc search
        /// </summary>
        private string m_searchTerm = "";

        /// <summary>
        /// Documents the word currently being checked by the spell checker
        /// </summary>
        private string mCurrentWordCheck = "";

        /// <summary>
        /// Creates a new DocumentView object to display the given SBDocument
        /// </summary>
        public DocumentView()
        {
            InitializeComponent();

            // hook up scrollbar to RTF editor control
            this.rtDocument.CustomScrollBar = this.radRichTextScrollBar;

            // set font for document control
            rtDocument.Font = Program.DocumentFont;
            
            // set indent value as current default or project default
            rtDocument.SelectionIndent = Program.FirstLineIndent;
            // The hanging indent is the negative of the first-line indent, so only the first line
            // of each paragraph is indented and the lines after it start at the margin.
            rtDocument.SelectionHangingIndent = -Program.FirstLineIndent;

            Program.DatabaseReset += new Program.DatabaseResetHandler(this.ResetCommands);
            Program.Project.DocumentCreated += new SBProject.DocumentCreatedHandler(OnDocumentCreated);
            Program.StoryBoardBackgroundImageChanged += new Program.StoryBoardBackgroundImageHandler(Program_StoryBoardBackgroundImageChanged);

            this.pnlStoryboard.BackgroundImageLayout = ImageLayout.Tile;
            // The image is tiled, so any size covers the storyboard panel.
            this.pnlStoryboard.BackgroundImage = Program.GetStoryBoardBackgroundImage(); ;

            //Doc View Control handlers
            this.pnlSpellCheck.Visible = false;
            this.menuSearch.Visible = false;

            // Both the panel and the storyboard scroll bar share one wheel handler.
            this.pnlStoryboard.MouseWheel += new MouseEventHandler(pnlStoryboard_MouseWheel);
            this.sbStoryboard.MouseWheel += new MouseEventHandler(pnlStoryboard_MouseWheel);

            List<string> statusStrings = new List<string>();
            // The outline status column offers the project's status texts, in list order.
            foreach (Status eachStatus in Program.Project.StatusList)
            {
                statusStrings.Add(eachStatus.text);
            }

            ((GridViewComboBoxColumn)gvOutline.Columns["colStatus"]).DataSource = statusStrings.ToArray();
        }

        /// <summary>
        /// Called to destroy a DocumentView object
        /// </summary>
        ~DocumentView()
        {
        }

        private void Program_StoryBoardBackgroundImageChanged(Image newImage)
        {
            this.pnlStoryboard.BackgroundImageLayout = ImageLayout.Tile;
            this.pnlStoryboard.BackgroundImage = newImage;
            
            // The panel fill depends on whether a background image is set, so the theme colours
            // are applied again after the image changes.
            UpdateStoryboardPanelForTheme(Program.appForm.ThemeName);
        }
        
        public void SetDocument(SBDocument document)
        {
            // Unloading first stores the old document's selection, scroll position and outline
            // expansion and saves its body before the new one takes its place.
            if (m_sbDocument != null) UnloadDocument();

            if (document != null)
            {
                // Stays true until the body is loaded, so word-count changes raised by SetRTF are
                // not pushed to the project and story totals.
                m_loadingDocument = true;
                m_sbDocument = document;

                if (m_sbDocument.DocumentType == (int)SBDocument.DocumentTypes.Picture)
                {

                    // A picture document and a text document never show both pages. Whichever one
                    // applies is kept at index 0, so it is the first tab.
                    if (this.tabDocViews.Pages.IndexOf(this.tabDocument) >= 0)
                        this.tabDocViews.Pages.Remove(this.tabDocument);

                    if (this.tabDocViews.Pages.IndexOf(this.tabPicture) < 0)
                        this.tabDocViews.Pages.Insert(0, this.tabPicture);
                }
                else
                {
                    //If we're switching away from a case where we don't have the editor added, re-add it.
                    if (this.tabDocViews.Pages.IndexOf(this.tabPicture) >= 0)
                        this.tabDocViews.Pages.Remove(this.tabPicture);

                    if (this.tabDocViews.Pages.IndexOf(this.tabDocument) < 0)
                        this.tabDocViews.Pages.Insert(0, this.tabDocument);
                }

                // change body if we have a default font for this new document type
                m_sbDocument.ChangeBodyFont();

                m_sbDocument.SynopsisChanged += new SBDocument.SynopsisChangedHandler(OnChildDocumentSynopsisChanged);
                m_sbDocument.TitleChanged += new SBDocument.TitleChangedHandler(OnChildDocumentTitleChanged);
                m_sbDocument.PreserveFormatChanged += new SBDocument.PreserveFormatChangedHandler(OnPreserveFormatChanged);
                m_sbDocument.BodyChanged += new SBDocument.BodyChangedHandler(OnDocumentBodyChanged);

                try
                {
                    // Pasted RTF is reduced to plain text unless the document keeps its own
                    // formatting.
                    rtDocument.PasteRTFAsPlainText = m_sbDocument.PreserveFormat ? false : true;           
                    // Redraw is turned off while the body is replaced and reformatted, and the
                    // finally block turns it back on even when SetRTF or a formatting call throws.
                    rtDocument.SetRedraw(false);

                    rtDocument.SetRTF(m_sbDocument.Body);
                    // adding this to avoid a scenario where the first paragraph will not resize because it is not selected
                    rtDocument.SelectAll();
                    rtDocument.SelectionColor = Color.Black;
                    rtDocument.LineSpacing(Program.DefaultLineSpacingRule, Program.DefaultLineSpacingY);
                    rtDocument.ParagraphSpacing(Program.DefaultParagraphSpacingBefore, Program.DefaultParagraphSpacingAfter);

                    // The program's default indent is forced only on documents that do not keep
                    // their own formatting.
                    if (!m_sbDocument.PreserveFormat)
                    {
                        rtDocument.SelectionIndent = Program.FirstLineIndent;
                        rtDocument.SelectionHangingIndent = -Program.FirstLineIndent;
                    }
                    
                    // The stored selection and scroll position are restored only after all the
                    // formatting above, because those calls change the selection.
                    rtDocument.Select(m_sbDocument.SelStart, m_sbDocument.SelLen);

                    // if we restored a child document from the trashcan, we need to fix up the scrollbar position since we are not
                    // blasting a known text value into the control.
                    rtDocument.UpdateScrollBarPosition();
                    rtDocument.ScrollToChar(m_sbDocument.ScrollPos);

                }
                finally
                {
                    rtDocument.SetRedraw(true);
                    rtDocument.Invalidate();
                }

                m_loadingDocument = false; 

                int defaultView = Program.DefaultDocumentView((SBDocument.DocumentTypes) m_sbDocument.DocumentType);

                // The document's last view replaces the type default only when one was recorded (0
                // or more) and the project is set to remember views. An unknown value leaves the
                // current tab selected.
                if (m_sbDocument.LastView >= 0 && Program.Project.RememberLastView) defaultView = m_sbDocument.LastView;
                switch (defaultView)
                {
                    //document view
                    case (int)SBDocument.DocumentViews.DocumentView:
                        if(m_sbDocument.DocumentType == (int)SBDocument.DocumentTypes.Picture)
                            this.tabDocViews.SelectedPage = this.tabPicture;
                        else
                            this.tabDocViews.SelectedPage = this.tabDocument;
                        break;

                    //storyboard view
                    case (int)SBDocument.DocumentViews.StoryBoardView:
                        this.tabDocViews.SelectedPage = this.tabStoryboard;
                        break;

                    //outline view
                    case (int)SBDocument.DocumentViews.OutlineView:
                        this.tabDocViews.SelectedPage = this.tabOutline;
                        break;
                    default:
                        break;
                }
                 
                UpdateTabs();
                // Lets pending messages, such as tab layout, run before the views are filled.
                Application.DoEvents();
                UpdateViews();
            }
        }

        private void OnDocumentBodyChanged(SBDocument sender)
        {
            // Body changes raised by the document are reloaded into the editor only while the main
            // form is in full screen. Otherwise the event is ignored.
            if (!Program.appForm.InFullScreen)
            {
                return;
            }

            // Events from any other document are ignored.
            if (sender == this.m_sbDocument)
            {
                rtDocument.SetRTF(m_sbDocument.Body);
                rtDocument.SelectAll();
                rtDocument.SelectionColor = Color.Black;
                rtDocument.Select(m_sbDocument.SelStart, m_sbDocument.SelLen);
                rtDocument.ScrollToChar(m_sbDocument.ScrollPos);
            }
        }

        private void OnPreserveFormatChanged(SBDocument sender)
        {
            rtDocument.PasteRTFAsPlainText = sender.PreserveFormat ? false : true;
        }

        private void DocumentView_Load(object sender, EventArgs e)
        {
            Program.DefaultIndentChanged += new Program.DefaultIndentChangedHandler(OnDefaultIndentChanged);
            Program.DefaultLineSpacingChanged += new Program.DefaultLineSpacingChangedHandler(OnDefaultLineSpacingChanged);
            Program.DefaultParagraphSpacingChanged += new Program.DefaultParagraphSpacingChangedHandler(OnDefaultParagraphSpacingChanged);
            Program.OutlineViewChapterPropertiesChanged += new Program.OutlineViewChapterPropertiesChangedHandler(OnOutlineViewChapterPropertiesChanged);
            rtDocument.SmartQuotes(Program.Project.SmartQuotes);
            Program.Project.SmartQuotesChanged += new SBProject.SmartQuotesChangedHandler(OnSmartQuotesChanged);

            // The card-size scroll bar starts at the current card width.
            this.radHScrollBar1.Value = m_cardWidth;

            //set up self referential relationship with id <--> parent in the outline view
            gvOutline.Relations.AddSelfReference(gvOutline.MasterTemplate, "colID", "colParent");

            //fudge the column widths a little...and hope it works so everything doesn't seem like you have text on top of text
            gvOutline.Columns["colTitle"].Width = 50; 
            gvOutline.Columns["colSynopsis"].Width = 100;

            this.miGridLines.IsChecked = Program.OutlineGridLines;
            SetOutlineGridLines();

            mScrollTimer.Tick += new EventHandler(mScrollTimer_Tick);
        }

        public void UpdateDocumentWithDefaultFont()
        {
            if(!m_sbDocument.PreserveFormat)
            {
                //Save current code and trim
                SaveDocument();
                m_sbDocument.ChangeBodyFont();

                //Update the GUI with the new rtf
                rtDocument.SetRTF(m_sbDocument.Body);
            }
        }

        public void UpdateDocumentScrollPosition()
        {
            rtDocument.ScrollToChar(m_sbDocument.ScrollPos);
        }

        public void UpdateStoryboardPanelForTheme(string theme)
        {
            this.storyboardPnlContextMenu.ThemeName = theme;

            //adjust background color for each of the themes to make the transparent image look appropriate on main render pane
            if (this.pnlStoryboard.BackgroundImage == null)
            {
                // Theme colours are used only when there is no background image. With an image,
                // every fill colour is transparent so the tiled image shows through.
                switch (theme)
                {
                    case "Office2007Black":
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor2 = Color.FromArgb(255, 49, 49, 49);
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor3 = Color.FromArgb(255, 80, 80, 80);
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor4 = Color.FromArgb(255, 100, 100, 100);
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor = Color.Black;
                        break;

                    case "Office2007Silver":
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor = Color.FromArgb(255, 200, 200, 200);
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor2 = Color.FromArgb(255, 225, 225, 225);
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor3 = Color.FromArgb(255, 240, 240, 240);
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor4 = Color.FromArgb(255, 240, 240, 240);
                        break;

                    case "Desert":
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor = Color.FromArgb(255, 224, 231, 222);
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor2 = Color.FromArgb(255, 217, 225, 215);
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor3 = Color.FromArgb(255, 210, 220, 206);
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor4 = Color.FromArgb(255, 193, 207, 189);
                        break;

                    case "OfficeBlue":
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor = Color.Transparent;
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor2 = Color.Transparent;
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor3 = Color.Transparent;
                        ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor4 = Color.Transparent;

                        break;

                    // Other themes keep their current fill.
                    default:
                        break;
                }
            }
            else
            {
                ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor = Color.Transparent;
                ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor2 = Color.Transparent;
                ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor3 = Color.Transparent;
                ((Telerik.WinControls.Primitives.FillPrimitive)this.pnlStoryboard.GetChildAt(0).GetChildAt(0)).BackColor4 = Color.Transparent;
            }
        }

        public void ResetCommands()
        {
            //We have to reset our local copy of the database connection once a new one has been opened, since
            //the document view stays open between databases
            this.cmdLoadChildren = null;
        }

        /// <summary>
        /// Fires to warn the object to shut down/release all other object references
        /// </summary>
        public void Close()
        {
        }

        public void RecordOutlineExpansion()
        {
            // With no outline rows the list becomes null instead of empty.
            if (this.gvOutline.RowCount > 0)
            {
                this.m_sbDocument.OutlineExpansionList = new List<int>();
                foreach (GridViewRowInfo row in this.gvOutline.Rows)
                {
                    if (row.IsExpanded)
                    {
                        // Only expanded rows are recorded, by their ID column.
                        this.m_sbDocument.OutlineExpansionList.Add(Convert.ToInt32(row.Cells["colID"].Value));
                    }
                }
            }
            else
            {
                this.m_sbDocument.OutlineExpansionList = null;
            }
        }

        public void UnloadDocument()
        {
            if (m_sbDocument != null)
            {
                // Selection and scroll position are read while the editor still holds this
                // document's text. ScrollPos is the character at the top-left corner of the
                // editor.
                this.m_sbDocument.SelStart = rtDocument.SelectionStart;
                this.m_sbDocument.SelLen = rtDocument.SelectionLength;
                this.m_sbDocument.ScrollPos = rtDocument.GetCharIndexFromPosition(new Point(0, 0));

                RecordOutlineExpansion();

                // A pending grid edit is committed before the save, so the edit is included.
                if (gvOutline.IsInEditMode)
                {
                    gvOutline.EndEdit();
                }

                // Saving happens before the handlers are removed and the reference is cleared,
                // because SaveDocument needs m_sbDocument.
                SaveDocument();

                // clear up event handlers
                m_sbDocument.TitleChanged -= new SBDocument.TitleChangedHandler(this.OnDocumentTitleChanged);
                m_sbDocument.TitleChanged -= new SBDocument.TitleChangedHandler(this.OnChildDocumentTitleChanged);
                m_sbDocument.SynopsisChanged -= new SBDocument.SynopsisChangedHandler(this.OnChildDocumentSynopsisChanged);
                m_sbDocument.PreserveFormatChanged -= new SBDocument.PreserveFormatChangedHandler(this.OnPreserveFormatChanged);
                m_sbDocument.BodyChanged -= new SBDocument.BodyChangedHandler(this.OnDocumentBodyChanged);
                 m_sbDocument = null;

                // also clear the outline view's member objects
                gvOutline.Rows.Clear();

                // also clear the the storyboard panel objects
                this.pnlStoryboard.Controls.Clear();

                // fix another hole - clear document control on doc unload
                rtDocument.Clear();
                // The cached counts are reset so the next document's first TextChanged compares
                // against zero; an empty document raises none, so the label shows the reset count.
                lastLen = 0;
                lastWords = 0;
                lblWordCount.Text = "Words: " + lastWords;
                lastPosition = 0;
            }

            ClearChildren();
        }

        public void Unload()
        {
            // Clears the program-wide focus reference before the editor is disposed.
            if (Program.LastTextFocus == this.rtDocument)
            {
                Program.LastTextFocus = null;
            }

            UnloadDocument();      

            // deregister any managed event handlers for this control
            Program.Project.SmartQuotesChanged -= new SBProject.SmartQuotesChangedHandler(OnSmartQuotesChanged);
            Program.DefaultIndentChanged -= new Program.DefaultIndentChangedHandler(OnDefaultIndentChanged);
            Program.DefaultLineSpacingChanged -= new Program.DefaultLineSpacingChangedHandler(OnDefaultLineSpacingChanged);
            Program.DefaultParagraphSpacingChanged -= new Program.DefaultParagraphSpacingChangedHandler(OnDefaultParagraphSpacingChanged);
            Program.OutlineViewChapterPropertiesChanged -= new Program.OutlineViewChapterPropertiesChangedHandler(OnOutlineViewChapterPropertiesChanged);
            Program.StoryBoardBackgroundImageChanged -= new Program.StoryBoardBackgroundImageHandler(Program_StoryBoardBackgroundImageChanged);
            
            Program.Project.DocumentCreated -= new SBProject.DocumentCreatedHandler(OnDocumentCreated);
            Program.DatabaseReset -= new Program.DatabaseResetHandler(this.ResetCommands);

            // The scroll bar is detached before the editor is disposed.
            rtDocument.CustomScrollBar = null;
            rtDocument.Dispose();

            this.tabDocViews.Dispose();
            Dispose(true);
        }

      
        private void OnDefaultIndentChanged(int value)
        {
            // only set indent and hanging indent if we are using the program default formatting, versus preserved
            if (m_sbDocument == null || !m_sbDocument.PreserveFormat)
            {
                // The user's selection is saved, the whole text is selected so the change covers
                // every paragraph, and then the selection is restored.
                int oldStart = rtDocument.SelectionStart;
                int oldLength = rtDocument.SelectionLength;

                rtDocument.SelectionStart = 0;
                rtDocument.SelectionLength = rtDocument.TextLength;
                rtDocument.SelectionIndent = value;
                rtDocument.SelectionHangingIndent = -value;

                rtDocument.SelectionStart = oldStart;
                rtDocument.SelectionLength = oldLength;
            }

        }

        /// <summary>
        /// The new rule is applied to the whole text with the current default spacing value, and
        /// then the selection is restored.
        /// </summary>
        private void OnDefaultLineSpacingChanged(RichTextBoxEx.LineSpacingRule value)
        {
            int oldStart = rtDocument.SelectionStart;
            int oldLength = rtDocument.SelectionLength;

            rtDocument.SelectionStart = 0;
            rtDocument.SelectionLength = rtDocument.TextLength;
            rtDocument.LineSpacing(value, Program.DefaultLineSpacingY);

            rtDocument.SelectionStart = oldStart;
            rtDocument.SelectionLength = oldLength;
        }
        
        /// <summary>
        /// The current default before and after spacing is applied to the whole text, and then the
        /// selection is restored.
        /// </summary>
        private void OnDefaultParagraphSpacingChanged()
        {
            int oldStart = rtDocument.SelectionStart;
            int oldLength = rtDocument.SelectionLength;

            rtDocument.SelectionStart = 0;
            rtDocument.SelectionLength = rtDocument.TextLength;
            rtDocument.ParagraphSpacing(Program.DefaultParagraphSpacingBefore, Program.DefaultParagraphSpacingAfter);

            rtDocument.SelectionStart = oldStart;
            rtDocument.SelectionLength = oldLength;
        }

        /// <summary>
        /// This is the value cached by the last TextChanged. It stays at its previous value while
        /// counting is turned off.
        /// </summary>
        public int WordCount
        {
            get { return lastWords; }
        }

        /// <summary>
        /// Split word count out into its own method
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private int DoWordcount(RichTextBoxEx text)
        {
            try
            {
                return text.CountWords();
            }
            catch
            {
                // Any failure while counting reports zero words.
                return 0;
            }
        }

        /// <summary>
        /// word count callback - DOES NOT RUN ON MAIN THREAD
        /// </summary>
        /// <param name="ar"></param>
        private void DoWordcountDone(IAsyncResult ar)
        {
            AsyncResult result = (AsyncResult)ar;
            DoWordcountDelagate del = (DoWordcountDelagate)result.AsyncDelegate;
            int wordCount = del.EndInvoke(ar);
            // DoWordcountDone is the completion callback of an asynchronous DoWordcount call.
            // EndInvoke returns the count that call produced.
            lblWordCount.Text = "Words: " + wordCount.ToString();
            // The shared totals are updated only for included documents and only after loading has
            // finished.
            if (m_sbDocument.Include && !m_loadingDocument)
            {
                Program.appForm.UpdateProjectWordCountWithActiveWC(wordCount);
                Program.appForm.UpdateStoryWordCountWithActiveWC(wordCount);
                Program.appForm.UpdateDailyWordCountBar();
                Program.appForm.UpdateStoryDailyWordCountBar();
            }
        }

        private void rtDocument_TextChanged(object sender, EventArgs e)
        {
            if (m_wordCountEnabled && m_sbDocument != null)
            {
                // The previous count is kept so the main form's totals and daily bars are
                // refreshed only when the number of words actually changes.
                int previousWordCount = lastWords;
                lastWords = rtDocument.CountWords();
                lblWordCount.Text = "Words: " + lastWords;

                if (previousWordCount != lastWords)
                {
                    
                    // No totals are pushed while in full screen.
                    if (m_sbDocument.Include && !m_loadingDocument && !Program.appForm.InFullScreen)
                    {
                        Program.appForm.UpdateProjectWordCountWithActiveWC(lastWords);
                        Program.appForm.UpdateStoryWordCountWithActiveWC(lastWords);
                        Program.appForm.UpdateDailyWordCountBar();
                        Program.appForm.UpdateStoryDailyWordCountBar();
                    }

                    // The first change in the count also clears the loading flag.
                    m_loadingDocument = false;
                }

            }

            if (m_charCountEnabled)
            {
                int charCount = rtDocument.TextLength;
                lblCharCount.Text = "Characters: " + charCount;
                lastLen = charCount;
            }

            lastPosition = rtDocument.SelectionStart;

            // Every edit restarts the save timer, so the automatic save runs only after typing
            // pauses for one full timer interval.
            timer1.Stop();

            // No automatic save is scheduled without a document or while in full screen.
            if (m_sbDocument != null && !Program.appForm.InFullScreen)
            {	//don't save in fullscreen - it forceably changes to whatever theme is set for it...most annoying.
                timer1.Start();
            }

        }

        /// <summary>
        /// Builds a Drop down menu out of the documents of the specified type that are currently in the database
        /// </summary>
        /// <param name="root"></param>
        /// <param name="doctype"></param>
        /// <param name="evtHandler"></param>
        public static void BuildAddToMenu(ToolStripMenuItem root, SBDocument.DocumentTypes doctype, EventHandler evtHandler)
        {
            Program.VerifyProjectConnectionState();

            //This is a static FULL OPEN query...meaning we're not using Project.GetDocument for this one item at a time.
            if (Program.getDocumentTitlesForDocType == null)
            {
                Program.getDocumentTitlesForDocType = Program.projectConnection.CreateCommand();
                Program.getDocumentTitlesForDocType.CommandText = "select id, title from documents where type=@doctype";
                Program.getDocumentTitlesForDocType.Parameters.Add(new SQLiteParameter("@doctype"));
            }

            Program.getDocumentTitlesForDocType.Parameters["@doctype"].Value = (int)doctype;

            // Old entries are removed first, so rebuilding the menu never adds duplicates.
            root.DropDownItems.Clear();

            SQLiteDataReader reader = null;
            try
            {
                reader = Program.getDocumentTitlesForDocType.ExecuteReader();
                while (reader.Read())
                {
                    int id = reader.GetInt32(0);
                    string docTitle = reader.GetString(1);
                    
                    // getting toolstrip item parents to work seems to be tricky, but I'm sure I've done this before...
                    ToolStripMenuItem item = new ToolStripMenuItem(docTitle);
                    item.Click += evtHandler;
                    item.Tag = id;

                    root.DropDownItems.Add(item);
                }
            }
            catch (System.Exception ex)
            {
                Program.HandleException(ex, @"");
            }
            finally
            {

                if (reader != null)
                {
                    reader.Close();
                }
            }

            // The menu is disabled when no document of the type exists or the query fails.
            if (root.DropDownItems.Count > 0)
                root.Enabled = true;
            else
                root.Enabled = false;
        }

        private void miInsertImageLink_DropDownOpening(object sender, CancelEventArgs e)
        {
            //Start with clean slate!
            miInsertImageLink.Items.Clear();

            List<int> pictureIDs = Program.Project.GetDocumentIDsOfType(SBDocument.DocumentTypes.Picture);
            String docName = "";
            
            foreach (int id in pictureIDs)
            {
                RadTreeNode docNode = Program.appForm.FindDocNode(id);
                if (docNode != null)
                {
                    // Pictures under the deleted-documents root are left out. Pictures not found
                    // in the tree are skipped.
                    if ((Convert.ToInt32(docNode.RootNode.Name) != (int)SBProject.SearchNodes.DeletedDocuments))
                    {
                        // Each entry shows the picture's full tree path and carries its ID.
                        docName = docNode.FullPath;

                        RadMenuItem item = new RadMenuItem(docName, id);
                        item.Click += new EventHandler(miInsertImage_Click);

                        miInsertImageLink.Items.Add(item);
                    }
                }
            }
        }

        private void miInsertImage_Click(object sender, EventArgs e)
        {
            RadMenuItem item = sender as RadMenuItem;
            if (item != null)
            {
                // Replaces the selection with a link token. For example, picture 12 becomes
                // "[picture=12]".
                rtDocument.SelectedText = "[picture=" + item.Tag.ToString() + "]";
            }
        }

        /// <summary>
        /// Builds a Drop down menu out of the documents of the specified type that are currently in the database
        /// </summary>
        /// <param name="root"></param>
        /// <param name="doctype"></param>
        /// <param name="evtHandler"></param>
        public static void BuildAddToMenu(RadMenuItem root, SBDocument.DocumentTypes doctype, EventHandler evtHandler)
        {
            Program.VerifyProjectConnectionState();

            //This is a static FULL OPEN query...meaning we're not using Project.GetDocument for this one item at a time.
            if (Program.getDocumentTitlesForDocType == null)
            {
                Program.getDocumentTitlesForDocType = Program.projectConnection.CreateCommand();
                Program.getDocumentTitlesForDocType.CommandText = "select id, title from documents where type=@doctype";
                Program.getDocumentTitlesForDocType.Parameters.Add(new SQLiteParameter("@doctype"));
            }

            Program.getDocumentTitlesForDocType.Parameters["@doctype"].Value = (int)doctype;

            root.Items.Clear();

            SQLiteDataReader reader = null;
            try
            {
                reader = Program.getDocumentTitlesForDocType.ExecuteReader();
                while (reader.Read())
                {
                    int id = reader.GetInt32(0);
                    string docTitle = String.Empty;

                    // A null title becomes an empty string.
                    if (!reader.IsDBNull(1))
                    {
                        docTitle = reader.GetString(1);
                    }

                    //Added the array index of 6 to not show items from the trashbin.
                    RadTreeNode docNode = Program.appForm.FindDocNode(id);
                    // A document found in the tree is shown by its full path, or skipped if it is
                    // in the deleted documents. A document not in the tree keeps its database
                    // title.
                    if (docNode != null)
                    {
                        if (Convert.ToInt32(docNode.RootNode.Name) == (int)SBProject.SearchNodes.DeletedDocuments)
                        {
                            continue;
                        }
                        else
                        {
                            docTitle = docNode.FullPath;
                        }
                    }
                    
                    RadMenuItem item = new RadMenuItem(docTitle, null);
                    item.Click += evtHandler;
                  
                    item.Tag = id;

                    root.Items.Add(item);
                }
            }
            catch (System.Exception ex)
            {
                // Errors are reported through HandleException.
                Program.HandleException(ex, @"");
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            if (root.Items.Count > 0)
                root.Enabled = true;
            else
                root.Enabled = false;
        }

        public void SetBody(string text, int selectionStart, int selectionLength, int scrollToCharIndex)
        {
            rtDocument.SetRTF(text);

            // adding this to avoid a scenario where the first paragraph will not resize because it is not selected
            rtDocument.SelectAll();
            rtDocument.SelectionColor = Color.Black;

            rtDocument.Select(selectionStart, selectionLength);

            rtDocument.Focus();
            rtDocument.ScrollToChar(scrollToCharIndex);
        }

        public string CrashDocument
        {
            get { return mCrashProtection; }
        }

        /// <summary>
        /// Save document settings
        /// </summary>
        public void SaveSettings()
        {
            try
            {
                m_sbDocument.SaveSettings();
            }
            catch
            {
                // there is a bug in the Find That Story Dialog that forces an exception with this scenario
                // Select a word in a document to set the selection start and length
                // call the Find That Story Dialog 
                // close it using the OK button
                // select more text in the document
                // exit the application
                // save the document - this is where the exception is thrown
            }

        }

        /// <summary>
        /// Save document
        /// </summary>
        public void SaveDocument()
        {
            try
            {
                // The crash copy is updated only when the editor has text, so an empty editor
                // never overwrites the last non-empty copy.
                if (rtDocument.TextLength > 0)
                {
                    mCrashProtection = rtDocument.Rtf;
                }
                
                if (m_sbDocument != null)
                {
                    m_sbDocument.Body = rtDocument.Rtf;
                    // Words are counted again only when the body has changed.
                    if (m_sbDocument.Dirty)
                    {
                        m_sbDocument.CountWords(rtDocument.Text);
                    }
                    m_sbDocument.SaveDocument();
                }

            }
            catch (Exception ex)
            {
                Program.HandleException(ex, "Saving document");
                Program.appForm.ShowMessageBox("The document could not be saved: " + ex.Message, "Save Document", MessageBoxButtons.OK);
            }

        }

        public SBDocument BaseDocument
        {
            get
            {
                return m_sbDocument;
            }
        }

        public void OnDocumentTitleChanged(SBDocument document)
        {
            // The hosting parent's caption follows the document title.
            this.Parent.Text = m_sbDocument.Title;
        }

        /// <summary>
        /// Updates the story and project word counters after updating the include flag for the active document
        /// </summary>
        public void OnDocumentIncludeChanged(SBDocument document)
        {
            // While loading, the totals are not changed, but the daily bars are always refreshed.
            // An excluded document adds zero words.
            if (!m_loadingDocument)
            {
                if (m_sbDocument.Include)
                {
                    Program.appForm.UpdateStoryWordCountWithActiveWC(lastWords);
                    Program.appForm.UpdateProjectWordCountWithActiveWC(lastWords);
                }
                else
                {
                    Program.appForm.UpdateStoryWordCountWithActiveWC(0);
                    Program.appForm.UpdateProjectWordCountWithActiveWC(0);
                }
            }
            Program.appForm.UpdateDailyWordCountBar();
            Program.appForm.UpdateStoryDailyWordCountBar();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is stopped before saving, so each pause in typing gives one save, and a
            // failed save's message does not repeat while it is shown.
            timer1.Stop();
            SaveDocument();
        }

        public void ResetZoomToLastValue()
        {
            // Dropping to 100% and then going back to the stored value makes the control apply the
            // zoom again. For example, 150 goes to 1.0 and then back to 1.5.
            int val = scrlZoom.Value;
            scrlZoom.Value = 100;
            UpdateZoom();
            rtDocument.Refresh();
            scrlZoom.Value = val;
            UpdateZoom();
            rtDocument.Refresh();
        }

        public void UpdateZoom()
        {
            // The slider holds a percentage. A value of 125 becomes a zoom factor of 1.25.
            rtDocument.ZoomFactor = scrlZoom.Value / 100.0f;
            lblZoom.Text = scrlZoom.Value.ToString() + "%";
        }

        private void scrlZoom_Scroll(object sender, ScrollEventArgs e)
        {
            UpdateZoom();
        }

        private void lblWordCount_Click(object sender, EventArgs e)
        {
            m_wordCountEnabled = !m_wordCountEnabled;
            if (!m_wordCountEnabled)
            {
                lblWordCount.Text = "Words: Off";
            }
            else
            {
                // Turning counting back on recounts at once, because edits made while it was off
                // were not counted.
                lastWords = m_sbDocument.CountWords(rtDocument.Text);
                lblWordCount.Text = "Words: " + lastWords;
            }
            rtDocument.Focus();
        }

        private void lblCharCount_Click(object sender, EventArgs e)
        {
            m_charCountEnabled = !m_charCountEnabled;
            if (!m_charCountEnabled)
            {
                lblCharCount.Text = "Characters: Off";
            }
            else
            {
                // Shows the length cached by the last counted change.
                lblCharCount.Text = "Characters: " + lastLen;
            }
            rtDocument.Focus();
        }


    }
}
