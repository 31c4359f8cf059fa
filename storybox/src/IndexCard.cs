/*
 * Shows one SBDocument as a storyboard index card with a title box and a synopsis box. The boxes
 * and the document stay in two-way sync: the boxes' TextChanged handlers write to the document,
 * and its TitleChanged and SynopsisChanged events write back to the boxes. The synopsis is
 * read-only by default, and in that state a left-drag moves the card; on release, the parent
 * DocumentView re-places the cards. A double-click, Return or any key press makes the synopsis
 * editable, and leaving it makes it read-only again. A hover panel of buttons and a context menu
 * move the card earlier or later through Program.appForm.ChangeNodePrecedence, with their enabled
 * state taken from Precedence and IsLastChild, so Document and ParentDocView must be set before
 * those controls are used.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Telerik.WinControls.UI;

namespace storybox
{
    public partial class IndexCard : UserControl
    {
        private IContainer components;

        private RadContextMenu radContextMenu1;
        private RadMenuItem miMoveNext;
        private RadContextMenuManager radContextMenuManager1;
        private ContextMenuStrip contextMenuStrip1;
        private RichTextBox txtTitle;
        private RichTextBoxEx txtSynopsis;
        private RadMenuItem miMovePrevious;
        private RadPanel panelButtons;
        private RadButton btnViewDocument;
        private RadButton btnRight;
        private RadButton btnLeft;
        private Timer timerHover;
        private RadVScrollBar radVScrollBar1;

        /// <summary>
        /// Besides disposing the designer components, this detaches from the document's events,
        /// since an event subscription keeps the card referenced and called by the document after
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing && m_document != null)
            {
                m_document.TitleChanged -= new SBDocument.TitleChangedHandler(OnDocumentTitleChanged);
                m_document.SynopsisChanged -= new SBDocument.SynopsisChangedHandler(OnDocumentSynopsisChanged);
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The custom scroll bar is bound first because the wheel, resize and visibility handlers
        /// all read txtSynopsis.CustomScrollBar. Program.appForm must already exist, since the
        /// theme is read from it.
        /// </summary>
        public IndexCard()
        {



            InitializeComponent();


            txtSynopsis.CustomScrollBar = radVScrollBar1;
            panelButtons.Visible = false;
            UpdateButtons();
            txtSynopsis.Cursor = Cursors.SizeAll;

            txtSynopsis.MouseWheel += new MouseEventHandler(txtSynopsis_MouseWheel);
            ChangeThemeTo(Program.appForm.ThemeName);

        }

        ~IndexCard()
        {
            // unsubscribe event handler

            if (m_document != null)
            {
                m_document.TitleChanged -= new SBDocument.TitleChangedHandler(OnDocumentTitleChanged);
                m_document.SynopsisChanged -= new SBDocument.SynopsisChangedHandler(OnDocumentSynopsisChanged);
            }
        }

        /// <summary>
        /// Set true when either text box gains focus and false when it leaves; nothing in this
        /// class reads it.
        /// </summary>
        public bool IsSelected { get; set; }
      
        /// <summary>
        /// When the synopsis has no visible scroll bar of its own, the wheel scrolls the whole
        /// storyboard instead: focus moves to the storyboard panel and the event is forwarded to
        /// its handler.
        /// </summary>
        private void txtSynopsis_MouseWheel(object sender, MouseEventArgs e)
        {
            if ((txtSynopsis.CustomScrollBar == null) || (!txtSynopsis.CustomScrollBar.Visible))
            {
                m_parentDocView.pnlStoryboard.Focus();
                m_parentDocView.pnlStoryboard_MouseWheel(sender, e);
            }
        }

        private SBDocument m_document; 

        /// <summary>
        /// The old document is detached before switching so the card stops following it. Setting
        /// the boxes' Text raises their TextChanged handlers, which write the same values back into
        /// the new m_document. When the value is null, the boxes are cleared and nothing is written
        /// back.
        /// </summary>
        public SBDocument Document
        {
            get { return m_document; }
            set
            {
                if (m_document != null)
                {
                    // unsubscribe event handler

                    m_document.TitleChanged -= new SBDocument.TitleChangedHandler(OnDocumentTitleChanged);
                    m_document.SynopsisChanged -= new SBDocument.SynopsisChangedHandler(OnDocumentSynopsisChanged);
                }

                m_document = value;

                if (m_document != null)
                {
                    txtSynopsis.Text = m_document.Synopsis;
                    txtTitle.Text = m_document.Title;

                    // subscribe to title changed event

                    m_document.TitleChanged += new SBDocument.TitleChangedHandler(OnDocumentTitleChanged);
                    m_document.SynopsisChanged += new SBDocument.SynopsisChangedHandler(OnDocumentSynopsisChanged);
                }
                else
                {
                    txtSynopsis.Text = "";
                    txtTitle.Text = "";
                }
            }
        }

        /// <summary>
        /// Applies the theme only to the custom scroll bar.
        /// </summary>
        public void ChangeThemeTo(string theme)
        {
            Telerik.WinControls.ThemeResolutionService.ApplyThemeToControlTree(this.radVScrollBar1, theme);
        }

        private DocumentView m_parentDocView;

        public DocumentView ParentDocView
        {
            get { return m_parentDocView; }
            set { m_parentDocView = value; }
        }

        /// <summary>
        /// The comparison ends a loop: assigning Text raises txtTitle_TextChanged, which sets
        /// document.Title again, and a matching text is not reassigned.
        /// </summary>
        private void OnDocumentTitleChanged(SBDocument document)
        {
            if (txtTitle.Text != document.Title)
            {
                txtTitle.Text = document.Title;
            }
        }

        private void OnDocumentSynopsisChanged(SBDocument document)
        {
            if (txtSynopsis.Text != document.Synopsis)
            {
                txtSynopsis.Text = document.Synopsis;
            }
        }



        /// <summary>
        /// Every keystroke in the title box goes straight into the document; with no document, the
        /// edit stays only in the box.
        /// </summary>
        private void txtTitle_TextChanged(object sender, EventArgs e)
        {
            if (m_document == null) return;
            m_document.Title = txtTitle.Text;
        }

        private void txtSynopsis_TextChanged(object sender, EventArgs e)
        {
            if (m_document == null) return;
            m_document.Synopsis = txtSynopsis.Text;
        }

        private void radPanel1_Scroll(object sender, ScrollEventArgs e)
        {

        }

        /// <summary>
        /// Read-only means drag mode, with word selection off and the move cursor shown; editable
        /// mode restores word selection and the text cursor.
        /// </summary>
        public void SetSynopsisReadOnly(bool val)
        {
            if (val)
            {
                txtSynopsis.ReadOnly = true;
                txtSynopsis.AutoWordSelection = false;
                txtSynopsis.Cursor = Cursors.SizeAll;

            }
            else
            {
                txtSynopsis.ReadOnly = false;
                txtSynopsis.AutoWordSelection = true;
                txtSynopsis.Cursor = Cursors.IBeam;
            }
       
        }

        private void txtSynopsis_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (txtSynopsis.ReadOnly)
            {
                txtSynopsis.ReadOnly = false;
                txtSynopsis.AutoWordSelection = true;
                txtSynopsis.Cursor = Cursors.IBeam;
            }
        }

        /// <summary>
        /// Leaving the synopsis always returns it to drag mode, whatever SetSynopsisReadOnly set.
        /// </summary>
        private void txtSynopsis_Leave(object sender, EventArgs e)
        {
            txtSynopsis.ReadOnly = true;
            txtSynopsis.AutoWordSelection = false;
            txtSynopsis.Cursor = Cursors.SizeAll;
            IsSelected = false;
        }

        private void txtSynopsis_KeyPress(object sender, KeyPressEventArgs e)
        {
          
        }

        /// <summary>
        /// Return in drag mode switches the box to editing; the cursor and word selection are left
        /// as they are.
        /// </summary>
        private void txtSynopsis_KeyUp(object sender, KeyEventArgs e)
        {
            if (txtSynopsis.ReadOnly && e.KeyCode == Keys.Return)
            {
                txtSynopsis.ReadOnly = false;
            }

        }


        /// <summary>
        /// mousePos is the press point in synopsis coordinates, and the box moves with the card, so
        /// the current point's offset from it is the step to shift. Example: pressed at (10,5), now
        /// at (14,2) moves the card 4 right and 3 up.
        /// </summary>
        private void txtSynopsis_MouseMove(object sender, MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Left)
            {
                if (txtSynopsis.ReadOnly)
                {
                    this.Left += (e.X - mousePos.X);
                    this.Top += (e.Y - mousePos.Y);
                    Parent.Refresh();
                }
            }
        }

        /// <summary>
        /// Set on a left press in drag mode and read by MouseMove as the drag anchor.
        /// </summary>
        Point mousePos;
        /// <summary>
        /// Set on the press rather than on actual movement, so a plain click in drag mode also
        /// triggers the re-layout in MouseUp.
        /// </summary>
        bool m_cardMoved = false;
       
        private void txtSynopsis_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (txtSynopsis.ReadOnly)
                {
                    mousePos = e.Location;
                    m_cardMoved = true;
                }
            }
        }

        /// <summary>
        /// The parent view re-places the cards from the release point, given in synopsis
        /// coordinates, and then scrolls this card into view. Focus returns to the synopsis with a
        /// zero-length selection so the drag leaves no highlighted text.
        /// </summary>
        private void txtSynopsis_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (txtSynopsis.ReadOnly)
                {
                    if (m_cardMoved)
                    {
                        m_parentDocView.UpdateIndexCards(this, e.X, e.Y);
                        m_parentDocView.ScrollIndexCardIntoView(this);
                        m_cardMoved = false;

                        txtSynopsis.Focus();
                        txtSynopsis.SelectionLength = 0;
                        Parent.Refresh();

                    }
                  
                }
            }
          
        }

        /// <summary>
        /// All four move controls are enabled, then the previous pair is disabled for the first
        /// card (Precedence 0) and the next pair for the parent view's last child. A card that is
        /// both first and last gets both pairs disabled.
        /// </summary>
        private void UpdateControls() 
        {
            // A card taken off the storyboard can still get a late mouse move; it has no siblings.
            if (m_document == null || Parent == null) return;

            miMovePrevious.Enabled = true;
            miMoveNext.Enabled = true;
            btnLeft.Enabled = true;
            btnRight.Enabled = true;

            if (m_document.Precedence == 0)
            {
                miMovePrevious.Enabled = false;
                btnLeft.Enabled = false;
            }
            if (m_parentDocView.IsLastChild(m_document))
            {
                miMoveNext.Enabled = false;
                btnRight.Enabled = false;
            }
        }

        /// <summary>
        /// Moves the document one place earlier through the main form, then recomputes the buttons
        /// for its new position.
        /// </summary>
        private void miMovePrevious_Click(object sender, EventArgs e)
        {
            Program.appForm.ChangeNodePrecedence(m_document.ID, -1);
            UpdateControls();
        }

        private void miMoveNext_Click(object sender, EventArgs e)
        {
            Program.appForm.ChangeNodePrecedence(m_document.ID, + 1);
            UpdateControls();
        }

        /// <summary>
        /// Applies the same rule as UpdateControls to the menu items each time the menu opens,
        /// assuming m_document and m_parentDocView are set.
        /// </summary>
        private void radContextMenu1_DropDownOpening(object sender, CancelEventArgs e)
        {
            miMovePrevious.Enabled = true;
            miMoveNext.Enabled = true;
            if (m_document.Precedence == 0)
            {
                miMovePrevious.Enabled = false;
            }
            if (m_parentDocView.IsLastChild(m_document))
            {
                miMoveNext.Enabled = false;
            }
        }

        private void timerHover_Tick(object sender, EventArgs e)
        {
        }

        private void panelButtons_MouseEnter(object sender, EventArgs e)
        {
            panelButtons.Visible = true;
        }

        private void panelButtons_MouseLeave(object sender, EventArgs e)
        {
            panelButtons.Visible = false;
        }

        private void txtTitle_MouseHover(object sender, EventArgs e)
        {
            
        }
        public void HideButtons()
        {
            panelButtons.Visible = false;
        }

        /// <summary>
        /// Shows the panel only while the pointer is inside the strip from the panel's left edge to
        /// the title's width, and between the top and the panel's height. Example: with the panel
        /// at X=120 and 20 high and the title 200 wide, (150,10) shows it and (150,25) hides it.
        /// </summary>
        private void IndexCard_MouseMove(object sender, MouseEventArgs e)
        {



            if (e.Location.X > panelButtons.Location.X)
                if (e.Location.Y < panelButtons.Height)
                    if (e.Location.X < txtTitle.Width)
                            if (e.Location.Y > 0)
                            {
                                panelButtons.Visible = true;
                                return;
                            }

            panelButtons.Visible = false;
        }

        private void txtTitle_MouseLeave(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// Hiding the panel raises panelButtons_VisibleChanged, which runs UpdateControls again;
        /// the card is scrolled into view because its place on the storyboard may have changed.
        /// </summary>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            Program.appForm.ChangeNodePrecedence(m_document.ID, -1);
            UpdateControls();
            panelButtons.Visible = false;
            m_parentDocView.ScrollIndexCardIntoView(this);
        }

        private void btnRight_Click(object sender, EventArgs e)
        {
            Program.appForm.ChangeNodePrecedence(m_document.ID, +1);
            UpdateControls();
            panelButtons.Visible = false;
            m_parentDocView.ScrollIndexCardIntoView(this);
        }


        /// <summary>
        /// Recomputes the move buttons on every show or hide, so they are correct when the panel
        /// appears.
        /// </summary>
        private void panelButtons_VisibleChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void btnViewDocument_Click(object sender, EventArgs e)
        {
            panelButtons.Visible = false;
            Program.appForm.OpenDocument(m_document.ID);
        }

        /// <summary>
        /// Icons are picked from Program.indexCardIcons by CARD_ICON value; the buttons and menu
        /// items share the left and right images.
        /// </summary>
        public void UpdateButtons()
        {
            btnViewDocument.Image = Program.indexCardIcons[(int) Program.CARD_ICON.ViewDocument];
            btnLeft.Image = Program.indexCardIcons[(int)Program.CARD_ICON.CardMoveLeft];
            btnRight.Image = Program.indexCardIcons[(int)Program.CARD_ICON.CardMoveRight];
            miMovePrevious.Image = Program.indexCardIcons[(int)Program.CARD_ICON.CardMoveLeft];
            miMoveNext.Image = Program.indexCardIcons[(int)Program.CARD_ICON.CardMoveRight];
        }

        private void txtTitle_DoubleClick(object sender, EventArgs e)
        {
          
        }



        private void txtTitle_Leave(object sender, EventArgs e)
        {
            IsSelected = false;
        }

        private void txtTitle_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void txtTitle_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Any key pressed in the synopsis switches it to editing with the text cursor and keeps
        /// focus there; word selection is unchanged.
        /// </summary>
        private void txtSynopsis_KeyDown(object sender, KeyEventArgs e)
        {
                txtSynopsis.ReadOnly = false;
                txtSynopsis.Cursor = Cursors.IBeam;
                txtSynopsis.Focus();

        }

        /// <summary>
        /// Only Y is used: the card's vertical position on the storyboard before scrolling.
        /// </summary>
        private Rectangle m_cardLocation;
        public int CardLocationY
        {
            get { return m_cardLocation.Y; }
            set { m_cardLocation.Y = value; }
        }

        /// <summary>
        /// Example: with CardLocationY at 300 and a scroll offset of 120, Top becomes 180.
        /// </summary>
        public void ScrollTo(int y)
        {
            this.Top = m_cardLocation.Y - y;
        }

        /// <summary>
        /// The synopsis leaves room for the visible scroll bar plus a 2-pixel gap. Example: a card
        /// 200 wide with padding 4+4 and a 17-pixel bar gives 200-8-17-2 = 173; with the bar hidden
        /// it gets 192.
        /// </summary>
        private void txtSynopsis_Resize(object sender, EventArgs e)
        {
            if (txtSynopsis.CustomScrollBar != null)
            {
                int paddingW = Padding.Left + Padding.Right;
                if (txtSynopsis.CustomScrollBar.Visible)
                {
                    txtSynopsis.Width = Width - paddingW - txtSynopsis.CustomScrollBar.Width - 2;
                }
                else
                {
                    txtSynopsis.Width = Width - paddingW;
                }
            }
        }

        /// <summary>
        /// Runs when the bar appears or disappears, using the card width minus the bar and the
        /// 2-pixel gap, or the full width; padding is not subtracted here.
        /// </summary>
        private void radVScrollBar1_VisibleChanged(object sender, EventArgs e)
        {
            if (txtSynopsis.CustomScrollBar != null)
            {
                if (txtSynopsis.CustomScrollBar.Visible)
                {
                    txtSynopsis.Width = Width - txtSynopsis.CustomScrollBar.Width - 2;
                }
                else
                {
                    txtSynopsis.Width = Width;
                }
            }
        }

        /// <summary>
        /// Records the synopsis in Program.LastTextFocus and marks the card selected.
        /// </summary>
        private void txtSynopsis_Enter(object sender, EventArgs e)
        {
            Program.LastTextFocus = txtSynopsis;
            IsSelected = true;
        }

        /// <summary>
        /// The title is not recorded in LastTextFocus; the parent is repainted when the title gains
        /// focus.
        /// </summary>
        private void txtTitle_Enter(object sender, EventArgs e)
        {
            IsSelected = true;
            Parent.Refresh();
        }
    }

   
}
