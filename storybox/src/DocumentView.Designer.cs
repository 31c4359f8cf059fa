namespace storybox
{
    public partial class DocumentView : System.Windows.Forms.UserControl
    {
        private const int mCardSpacing = 5;
        private const int mMaxScrollDelta = 50;
        private const int mScrollUpdateTime = 40;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Telerik.WinControls.UI.RadStatusStrip radStatusStrip1;
        private Telerik.WinControls.UI.RadLabelElement lblWordCount;
        private Telerik.WinControls.UI.RadLabelElement lblCharCount;
        private System.Windows.Forms.Timer timer1;
        private Telerik.WinControls.UI.RadHScrollBar scrlZoom;
        public Telerik.WinControls.UI.RadPanel pnlStoryboard;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ContextMenuStrip rtfContextMenu;
        private Telerik.WinControls.UI.RadMenuItem boldToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem italicToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem underlineToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuSeparatorItem toolStripMenuItem2;
        private Telerik.WinControls.UI.RadMenuItem copyToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem cutToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem pasteToolStripMenuItem;
        private Telerik.WinControls.UI.RadHScrollBar radHScrollBar1;
        private Telerik.WinControls.UI.RadMenuSeparatorItem toolStripMenuItem1;
        private Telerik.WinControls.UI.RadMenuItem addTagToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem addCharacterToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem addLocationToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem addItemToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuSeparatorItem toolStripMenuItem3;
        private Telerik.WinControls.UI.RadMenuItem addToCharacterToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem addToLocationToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem addToItemToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem toolStripMenuItem4;
        private Telerik.WinControls.UI.RadMenuItem toolStripMenuItem5;
        private Telerik.WinControls.UI.RadMenuItem toolStripMenuItem6;
        private Telerik.WinControls.UI.RadLabel lblZoom;
        private Telerik.WinControls.UI.RadMenuSeparatorItem toolStripMenuItem7;
        private Telerik.WinControls.UI.RadMenuItem searchToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuSeparatorItem toolStripMenuItem8;
        private Telerik.WinControls.UI.RadMenuItem formatToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem indentToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem increaseToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem decreaseToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem resetToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem alignmentToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem leftToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem centerToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem rightToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem changeToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem bulletStyleToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem bulletsToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem numbersToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem noneToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenu menuSearch;
        private Telerik.WinControls.UI.RadMenuItem mnuSearchNext;
        private Telerik.WinControls.UI.RadMenuItem mnuSearchPrevious;
        private Telerik.WinControls.UI.RadMenuItem mnuHideSearchBar;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem1;
        private Telerik.WinControls.UI.RadMenuItem mnuReplace;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem2;
        private Telerik.WinControls.UI.RadMenuItem mnuReplaceNext;
        private Telerik.WinControls.UI.RadMenuItem mnuReplaceAll;
        private Telerik.WinControls.UI.RadMenuItem strikethroughToolStripMenuItem;
        private Telerik.WinControls.UI.RadContextMenu radContextMenu1;
        private Telerik.WinControls.UI.RadContextMenuManager radContextMenuManager1;
        private Telerik.WinControls.UI.RadMenuItem radMenuItem1;
        private Telerik.WinControls.UI.RadMenuItem radMenuItem2;
        private Telerik.WinControls.UI.RadMenuItem radMenuItem3;
        private System.Windows.Forms.Panel panel1;
        public RichTextBoxEx rtDocument;
        private System.Windows.Forms.Panel scrollBarPanel;
        private Telerik.WinControls.UI.RadVScrollBar radRichTextScrollBar;
        private Telerik.WinControls.UI.RadVScrollBar sbStoryboard;
        private Telerik.WinControls.UI.RadMenuItem fontSelectionMenuItem;
        private Telerik.WinControls.UI.RadMenuComboItem miFontSelectCombo;
        private Telerik.WinControls.UI.RadOffice2007ScreenTipElement radOffice2007ScreenTipElement1;
        private Telerik.WinControls.UI.RadMenuComboItem miFontSizeCbo;
        private Telerik.WinControls.UI.RadPanel pnlSpellCheck;
        private Telerik.WinControls.UI.RadButton btnChangeSpellingWord;
        private Telerik.WinControls.UI.RadButton btnAddProject;
        private Telerik.WinControls.UI.RadButton btnIgnoreAllInstancesOfWord;
        private Telerik.WinControls.UI.RadButton btnIgnoreWord;
        private Telerik.WinControls.UI.RadButton btnSpellCheckDone;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem3;
        private Telerik.WinControls.UI.RadMenuItem spellCheckMenuItem;
        private Telerik.WinControls.UI.RadButton btnAddGlobal;
        private Telerik.WinControls.UI.RadButton btnNextMisspelledWord;
        private Telerik.WinControls.UI.RadMenuItem miApplyDefaultFont;
        private Telerik.WinControls.UI.RadContextMenu outlineContextMenu;
        private Telerik.WinControls.UI.RadMenuItem miGridLines;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem4;
        private Telerik.WinControls.UI.RadMenuItem miSplit;
        private Telerik.WinControls.UI.RadMenuItem miSplitAtSelection;
        private Telerik.WinControls.UI.RadMenuItem miSplitSelectionAsTitle;
        private Telerik.WinControls.UI.RadMenuItem synonymsMenuItem;
        private Telerik.WinControls.UI.RadMenuItem radMenuItem4;
        private Telerik.WinControls.UI.RadContextMenu storyboardPnlContextMenu;
        private Telerik.WinControls.UI.RadMenuItem miSetSBBackgroundImage;
        private Telerik.WinControls.UI.RadMenuItem miClearSBBackImage;
        private Telerik.WinControls.UI.RadMenuItem miDefaultSBBackgroundImage;
        private Telerik.WinControls.UI.RadMenuSeparatorItem miStoryBoardSeparator;
        private Telerik.WinControls.UI.RadMenuSeparatorItem miOutlineSeparatorItem;
        public Telerik.WinControls.UI.RadPageView tabDocViews;
        public Telerik.WinControls.UI.RadPageViewPage tabDocument;
        public Telerik.WinControls.UI.RadPageViewPage tabStoryboard;
        public Telerik.WinControls.UI.RadPageViewPage tabOutline;
        public Telerik.WinControls.UI.RadPageViewPage tabPicture;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Telerik.WinControls.UI.RadContextMenu pictureContextMenu;
        private Telerik.WinControls.UI.RadMenuButtonItem mnuPicImport;
        private Telerik.WinControls.UI.RadListControl lstSuggestions;
        private Telerik.WinControls.UI.RadGridView gvOutline;
        private Telerik.WinControls.UI.RadMenuItem insertMenuItem;
        private Telerik.WinControls.UI.RadMenuItem miInsertImageLink;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem5;
        private Telerik.WinControls.UI.RadMenuItem miOutlineExport;
        private Telerik.WinControls.UI.RadMenuItem miOutlineXLS;
        private Telerik.WinControls.UI.RadMenuItem miOutlinePDF;

        private int lastLen;
        private int lastWords;
        private int lastPosition;
        private SBDocument m_sbDocument;
        private int mScrollTarget;
        private int mCurScrollValue;
        private Telerik.WinControls.UI.GridViewRowInfo outlineBaseRow;
        private int m_rowIndex;
        private bool mCancelEdit;
        private System.Data.SQLite.SQLiteCommand cmdLoadChildren;
        private System.Collections.Generic.SortedList<int, SBDocument> m_children;
        private bool mfontSelectionMenuItemDrowDownOpening;
        private bool mSpellChecking;
        private int mSpellCheckSelectionStart;
        private int mSpellCheckSelectionLen;
        private int mSpellCheckEnd;
        private System.Collections.Generic.List<string> mIgnoreList;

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
    }
}
