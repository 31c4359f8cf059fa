/*
 * Lays out a document's children two ways: as a grid of index cards in a scrolling storyboard
 * panel, and as rows in an outline grid whose cells edit the documents directly. Both views first
 * ask the app form to renumber precedence, then key the children by Precedence in a SortedList,
 * clearing and retrying when two share a value. Card positions come from the card size and panel
 * width, and scrolling is animated: a target value is approached in capped steps on mScrollTimer,
 * each step moving and hiding cards. Dragging a card over another reorders through the app form,
 * and outline edits write title, synopsis or status back to the document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace storybox
{
    public partial class DocumentView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Rebuilds the storyboard so the panel's control order matches ascending Precedence,
        /// reusing existing cards. SetCardDrawPostions, ScrollCardPositions and IsLastChild all
        /// rely on that order.
        /// </summary>
        public void LoadIndexCards()
        {
            // Renumbering comes before LoadChildren so that the Precedence values read below are
            // current.
            Program.appForm.UpdatePrecedence(this.BaseDocument.ID);
            // Only when LoadChildren returns false and the panel already holds one card per child
            // is a rebuild skipped, and then only if the cards' precedences rise strictly.
            if (this.LoadChildren() == false)
            {
                if (this.pnlStoryboard.Controls.Count == this.m_children.Count)
                {
                    int curPrecedence = -1;
                    bool sorted = true;
                    for (int ic = 0; ic < this.pnlStoryboard.Controls.Count; ic++)
                    {
                        // A value equal to or below the previous one counts as unsorted. So
                        // precedences 1, 3, 3 force a rebuild, while 1, 3, 4 return early.
                        if (curPrecedence >= ((IndexCard)this.pnlStoryboard.Controls[ic]).Document.Precedence)
                        {
                            sorted = false;
                        }
                        curPrecedence = ((IndexCard)this.pnlStoryboard.Controls[ic]).Document.Precedence;
                    }
                    if (sorted)
                    {
                        return;  // Already sorted
                    }
                }
            }

            // Layout is suspended while every card is removed and re-added, so the panel does not
            // lay out after each change.
            this.pnlStoryboard.SuspendLayout();

            bool precedenceError = false;

            int count = 0;
            // A SortedList keyed by Precedence gives the display order but rejects duplicate keys.
            // The loop below depends on that rejection to detect a clash.
            System.Collections.Generic.SortedList<int, SBDocument> children = new System.Collections.Generic.SortedList<int, SBDocument>();
            // Each pass tries to key every child by Precedence. On a duplicate, Add throws, the
            // partial list is cleared, the app form renumbers and the pass restarts. Passes stop
            // once all children are keyed or after as many failed passes as there are children.
            // For example, three children end after at most three retries.
            do
            {
                precedenceError = false;
                for (int i = 0; i < this.m_children.Count; i++)
                {
                    SBDocument doc = this.m_children.Values[i];
                    try
                    {
                        children.Add(doc.Precedence, doc);
                    }
                    catch
                    {
                        children.Clear();
                        Program.appForm.UpdatePrecedence(this.m_sbDocument.ID);
                        precedenceError = true;
                        count = count + 1;
                        break;
                    }
                }
            }
            while (precedenceError && (count < this.m_children.Count));

            // The old cards are copied out before Clear so they can be matched to documents and
            // reused. This keeps their state instead of creating new controls.
            System.Windows.Forms.Control[] controlList = new System.Windows.Forms.Control[this.pnlStoryboard.Controls.Count];

            this.pnlStoryboard.Controls.CopyTo(controlList, 0);
            this.pnlStoryboard.Controls.Clear();

            foreach (SBDocument doc in children.Values)
            {
                IndexCard card = null;

                // Cards are matched by document reference, not ID. A child loaded as a new
                // SBDocument instance therefore gets a fresh card.
                foreach (System.Windows.Forms.Control ctrl in controlList)
                {
                    IndexCard ic = (IndexCard)ctrl;
                    if (ic.Document == doc)
                    {
                        card = ic;
                    }
                }

                if (card == null)
                {

                    card = new IndexCard();
                    card.ParentDocView = this;
                    card.Document = doc;

                }


                // Adding in the SortedList's order puts the cards into the panel in ascending
                // Precedence.
                this.pnlStoryboard.Controls.Add(card);




            }

            // Cards whose documents are no longer children are not shown again.
            foreach (System.Windows.Forms.Control ctrl in controlList)
            {
                // Clear removed every card and Add gave reused ones the panel back as parent. A
                // null Parent therefore marks only the cards left out.
                if (ctrl.Parent == null)
                {
                    ctrl.Dispose();
                }
            }

            // Card positions and scroll visibility are recomputed here, before layout resumes.
            this.AdjustIndexCardPositions();
            this.pnlStoryboard.ResumeLayout();

        }

        public void StopTimer()
        {
            // Only timer1 is stopped here. The scroll animation runs on mScrollTimer.
            this.timer1.Stop();
        }

        private void tabStoryboard_Click(object sender, System.EventArgs e)
        {
            // After loading, the size slider and the card dimensions are set from the stored
            // Program.IndexCardSize, so each view shows the same card size.
            this.LoadIndexCards();

            this.radHScrollBar1.Value = Program.IndexCardSize;
            this.UpdateCardSize(Program.IndexCardSize);
        }

        private void pnlStoryboard_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            this.pnlStoryboard.Refresh();
        }

        public bool IsLastChild(SBDocument doc)
        {
            // The panel's last control is the highest-precedence card, because LoadIndexCards adds
            // cards in ascending order. Documents are compared by ID, not by reference.
            IndexCard card = (IndexCard)this.pnlStoryboard.Controls[this.pnlStoryboard.Controls.Count - 1];
            if (card.Document.ID == doc.ID)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Places the cards row by row, left to right, centred in the panel, and sizes the vertical
        /// scroll bar to fit every row. It returns at once when the panel has a zero client
        /// dimension, as when it is minimized or not yet laid out.
        /// </summary>
        private void SetCardDrawPostions()
        {
            if ((this.pnlStoryboard.ClientSize.Width == 0) || (this.pnlStoryboard.ClientSize.Height == 0))
            {
                return;
            }
            int offsetX = mCardSpacing;
            int offsetY = mCardSpacing;
            int posY = offsetY;
            // Cards per row uses card width plus spacing plus 5. For example, an 800-pixel panel
            // with 150-pixel cards and spacing 10 gives 800 / 165 = 4. A panel narrower than one
            // card still gets one per row.
            int curCardCountX = (this.pnlStoryboard.ClientSize.Width / (this.m_cardWidth + offsetX + 5));
            if (curCardCountX == 0)
            {
                curCardCountX = 1;
            }
            // The leftover width is halved to centre the row. In the same example, 800 % (4 * 160
            // + 5) = 800 % 645 = 155, so rows start at 77.
            int centerOffset = (this.pnlStoryboard.ClientSize.Width % ((curCardCountX * (this.m_cardWidth + offsetX)) + 5)) / 2;
            int posX = centerOffset;
            for (int ic = 0; ic < this.pnlStoryboard.Controls.Count; ic++)
            {
                IndexCard card = (IndexCard)this.pnlStoryboard.Controls[ic];
                card.Left = posX;
                // CardLocationY keeps the unscrolled layout Y, which ScrollIndexCardIntoView uses
                // to compute scroll values. Top itself is later shifted by ScrollTo.
                card.CardLocationY = card.Top = posY;
                card.Height = this.m_cardHeight;
                card.Width = this.m_cardWidth;
                // The next card goes on the same row if a second card would still end inside the
                // control's width. Otherwise the row wraps back to centerOffset and moves down one
                // card height plus spacing. This test uses the control's Width, while the column
                // count above uses the panel's client width.
                if ((card.Left + (this.m_cardWidth * 2)) + offsetX < this.Width)
                {
                    posX += offsetX + this.m_cardWidth;
                }
                else
                {
                    posX = centerOffset;
                    posY += mCardSpacing + card.Height;
                }

            }
            if (this.pnlStoryboard.Controls.Count > 0)
            {
                // The row count is a ceiling division. For example, ten cards at four per row give
                // 2 rows plus 1 for the remainder, which is 3.
                int rowCount = this.pnlStoryboard.Controls.Count / curCardCountX;
                if ((this.pnlStoryboard.Controls.Count % curCardCountX) > 0)
                {
                    rowCount++;
                }
                // The scroll range covers every row's height, with spacing counted once more than
                // the gaps. For example, 3 rows of 90-pixel cards and spacing 10 give (3 + 2) * 10
                // + 3 * 90 = 320.
                this.sbStoryboard.Maximum = ((((rowCount + 2) * mCardSpacing) + (rowCount * this.m_cardHeight)));
            }


        }

        private void mScrollTimer_Tick(object sender, System.EventArgs e)
        {
            // The position is stepped first and the cards are still moved on the tick that reaches
            // the target. This way the final position is always drawn before the timer stops.
            if (this.UpdateScrollDelta() == this.mScrollTarget)
            {
                this.mScrollTimer.Stop();
            }
            this.ScrollCardPositions();
        }

        /// <summary>
        /// The scroll moves at most mMaxScrollDelta per call. A gap within mMaxScrollDelta either
        /// way snaps straight to the target.
        /// </summary>
        private int UpdateScrollDelta()
        {
            // For example, with mMaxScrollDelta 100, a target of 250 and a current value of 0,
            // successive calls give 100, 200 and then 250.
            if ((this.mScrollTarget - this.mCurScrollValue) < -mMaxScrollDelta)
            {
                this.mCurScrollValue -= mMaxScrollDelta;
            }
            else if ((this.mScrollTarget - this.mCurScrollValue) > mMaxScrollDelta)
            {
                this.mCurScrollValue += mMaxScrollDelta;
            }
            else
            {
                this.mCurScrollValue = this.mScrollTarget;
            }
            return this.mCurScrollValue;
        }

        private void ScrollCardPositions()
        {
            // Each card is shifted to the current scroll value and hidden when it lies wholly
            // above or below the client area. Hidden cards are skipped when painting.
            this.pnlStoryboard.SuspendUpdate();
            for (int ic = 0; ic < this.pnlStoryboard.Controls.Count; ic++)
            {
                IndexCard card = (IndexCard)this.pnlStoryboard.Controls[ic];
                card.ScrollTo(this.mCurScrollValue);
                // A card counts as visible if any part of it overlaps the client area. Only a card
                // fully past either edge is hidden.
                if (((card.Bottom < 0) || (card.Top > this.pnlStoryboard.ClientSize.Height)))
                {
                    card.Visible = false;
                }
                else
                {
                    card.Visible = true;
                }
            }
            this.pnlStoryboard.ResumeUpdate();
            this.pnlStoryboard.Refresh();
        }

        private void AdjustIndexCardPositions()
        {

            // Layout must come before scrolling, because ScrollTo offsets cards from the positions
            // that SetCardDrawPostions just set.
            this.SetCardDrawPostions();

            this.ScrollCardPositions();
        }

        /// <summary>
        /// Handles a dragged card being dropped. The drop point is the card's position plus the
        /// mouse offset within it. If that point lies strictly inside another card, the app form is
        /// asked to reorder the dragged document relative to that card's document.
        /// </summary>
        public void UpdateIndexCards(IndexCard changedCard, int mouseX, int mouseY)
        {
            int cardX = changedCard.Location.X + mouseX;
            int cardY = changedCard.Location.Y + mouseY;
            bool selectedCardMoved = false;
            for (int ic = 0; ic < this.pnlStoryboard.Controls.Count; ++ic)
            {
                IndexCard curCard = (IndexCard)this.pnlStoryboard.Controls[ic];
                if (curCard != changedCard)
                {
                    // These nested tests require the drop point to be strictly inside the other
                    // card. A point on an edge matches no card.
                    if (cardX > curCard.Location.X)
                    {
                        if (cardY > curCard.Location.Y)
                        {
                            if (cardX < curCard.Location.X + curCard.Size.Width)
                            {
                                if (cardY < curCard.Location.Y + curCard.Size.Height)
                                {
                                    // The drop point is tested against the target's horizontal
                                    // midpoint. The right half passes 1 to ChangeNodePrecedence
                                    // and the left half passes -1.
                                    if (cardX > (curCard.Location.X + (curCard.Size.Width / 2)))
                                    {
                                        Program.appForm.ChangeNodePrecedence(changedCard.Document.ID, curCard.Document.ID, 1);
                                        selectedCardMoved = true;
                                    }
                                    else
                                    {
                                        Program.appForm.ChangeNodePrecedence(changedCard.Document.ID, curCard.Document.ID, -1);
                                        selectedCardMoved = true;
                                    }
                                }
                            }
                        }

                    }
                }
            }
            // With no reorder, layout is recomputed so the dragged card returns to its grid slot.
            if (!selectedCardMoved)
            {
                this.AdjustIndexCardPositions();
            }

            // Ends by asking the panel to scroll the dragged card into view and repainting.
            this.pnlStoryboard.ScrollControlIntoView(changedCard);
            this.pnlStoryboard.Refresh();
        }

        /// <summary>
        /// Moves the scroll bar so the card is fully shown, then animates to that value. A card
        /// above the panel is put 5 pixels from the top edge.
        /// </summary>
        public void ScrollIndexCardIntoView(IndexCard card)
        {
            if (card.Top < 0)
            {
                sbStoryboard.Value = card.CardLocationY - 5;
            }
            if (card.Bottom > pnlStoryboard.Height)
            {
                // A card below the panel is aligned 5 pixels above the bottom edge. For example,
                // with layout Y 900, panel height 400 and card height 90, the value is 900 - (400
                // - 95) = 595.
                sbStoryboard.Value = card.CardLocationY - (pnlStoryboard.Height - (card.Height + 5));
            }
            // This runs even when the card was already visible. If the value is unchanged and the
            // scroll is at rest, StartStoryboardScrollTo does nothing.
            this.StartStoryboardScrollTo(this.sbStoryboard.Value);
            this.pnlStoryboard.Refresh();
        }

        private void pnlStoryboard_Resize(object sender, System.EventArgs e)
        {
            this.AdjustIndexCardPositions();
            // A page step scrolls one panel height, and an arrow step scrolls one row of cards
            // plus its spacing.
            this.sbStoryboard.LargeChange = pnlStoryboard.Height;
            this.sbStoryboard.SmallChange = (m_cardHeight + mCardSpacing);
        }

        private void UpdateCardSize(int cardwidth)
        {
            this.m_cardWidth = cardwidth;
            // Card height is kept at 0.6 of the width, truncated. For example, a width of 200
            // gives 120 and a width of 155 gives 93.
            this.m_cardHeight = (int)(this.m_cardWidth * 0.6f);
            this.AdjustIndexCardPositions();
            this.radHScrollBar1.Refresh();
            // The arrow step is updated so it still moves exactly one row at the new card height.
            this.sbStoryboard.SmallChange = this.m_cardHeight + mCardSpacing;

        }

        private void radHScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // The stored size is written and the cards re-laid out only when the slider value
            // actually differs, so repeated scroll events at one value do no work.
            if (this.radHScrollBar1.Value != Program.IndexCardSize)
            {
                Program.IndexCardSize = this.radHScrollBar1.Value;
                this.UpdateCardSize(Program.IndexCardSize);
            }
        }

        private void pnlStoryboard_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Moving over the bare panel, not over a card, hides the buttons on every card.
            foreach (System.Windows.Forms.Control ctrl in pnlStoryboard.Controls)
            {
                if ((ctrl.GetType() == typeof(IndexCard)))
                {
                    ((IndexCard)ctrl).HideButtons();
                }
            }
        }

        public void ChangeThemeTo(string themeName)
        {
            // Most listed theme names give yellow, while flatblack and tabletdark give light gray.
            // Any other name leaves the previous selection color as it was.
            switch (themeName)
            {
                case "Office2007Silver":
                    this.mSelectedCardColor = System.Drawing.Color.Yellow;
                    break;
                case "Office2007Black":
                    this.mSelectedCardColor = System.Drawing.Color.Yellow;
                    break;
                case "OfficeBlue":
                    this.mSelectedCardColor = System.Drawing.Color.Yellow;
                    break;
                case "Desert":
                    this.mSelectedCardColor = System.Drawing.Color.Yellow;
                    break;
                case "flatblack":
                    this.mSelectedCardColor = System.Drawing.Color.LightGray;
                    break;
                case "tabletdark":
                    this.mSelectedCardColor = System.Drawing.Color.LightGray;
                    break;
                case "carbon":
                    this.mSelectedCardColor = System.Drawing.Color.Yellow;
                    break;
                case "Office2010Black":
                    this.mSelectedCardColor = System.Drawing.Color.Yellow;
                    break;
                case "forest":
                    this.mSelectedCardColor = System.Drawing.Color.Yellow;
                    break;
                default:
                    break;
            }
            this.UpdateStoryboardPanelForTheme(themeName);

            // After the panel and menu take the theme, each card refreshes its buttons.
            this.radContextMenu1.ThemeName = themeName;
            foreach (System.Windows.Forms.Control ctrl in this.pnlStoryboard.Controls)
            {
                if ((ctrl.GetType() == typeof(IndexCard)))
                {
                    ((IndexCard)ctrl).UpdateButtons();
                }
            }
        }

        /// <summary>
        /// Starts a scroll toward value, applying the first step at once. The timer carries on
        /// while the target is not yet reached. Nothing happens when the scroll is already
        /// resting at value.
        /// </summary>
        private void StartStoryboardScrollTo(int value)
        {
            // Starts a new scroll when the scroll is still moving, or when value differs from
            // where it is resting.
            if ((this.mCurScrollValue != this.mScrollTarget) || (this.mCurScrollValue != value))
            {
                this.mScrollTarget = value;
                this.UpdateScrollDelta();
                this.ScrollCardPositions();
                if (this.mCurScrollValue != value)
                {
                    // The interval is set before each start, so every animation ticks at
                    // mScrollUpdateTime.
                    this.mScrollTimer.Interval = mScrollUpdateTime;
                    this.mScrollTimer.Start();
                }
            }

        }

        private void sbStoryboard_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // Dragging the scroll bar is animated through the same path as code-driven scrolling.
            this.StartStoryboardScrollTo(this.sbStoryboard.Value);
        }

        private void OnOutlineViewChapterPropertiesChanged()
        {
            // Options can change the outline while no document is shown.
            if (this.m_sbDocument != null)
                this.LoadOutline();
        }

        /// <summary>
        /// Rebuilds the outline grid: the base document's row first, then every descendant
        /// depth-first in Precedence order. Expansion is carried over through the recorded
        /// expansion list. The grid is left alone while it or the file drawer is in edit mode, so a
        /// rebuild cannot discard an edit in progress.
        /// </summary>
        public void LoadOutline()
        {
            if (this.gvOutline.IsInEditMode || Program.appForm.IsFileDrawerInEditMode())
            {
                return;
            }
            Program.appForm.UpdatePrecedence(this.BaseDocument.ID);
            this.LoadChildren();
            bool precedenceError = false;
            int count = 0;
            System.Collections.Generic.SortedList<int, SBDocument> children = new System.Collections.Generic.SortedList<int, SBDocument>();
            // This is the same duplicate-Precedence retry as in LoadIndexCards. It is bounded by
            // the child count, clearing the list and renumbering on each clash.
            do
            {
                precedenceError = false;
                for (int i = 0; i < this.m_children.Count; i++)
                {
                    SBDocument doc = this.m_children.Values[i];
                    try
                    {
                        children.Add(doc.Precedence, doc);
                    }
                    catch
                    {
                        children.Clear();
                        Program.appForm.UpdatePrecedence(this.m_sbDocument.ID);
                        precedenceError = true;
                        count = count + 1;
                        break;
                    }
                }
            }
            while (precedenceError && (count < this.m_children.Count));

            // The row counter restarts here, and AddDocumentToOutline advances it by one for each
            // row added.
            this.m_rowIndex = 0;

            // The rows shown now give the expansion the rebuilt rows take back.
            if (this.gvOutline.RowCount > 0)
            {
                this.RecordOutlineExpansion();
            }
            // Clearing comes after the expansion is recorded, because the recording reads the rows
            // about to be removed.
            this.gvOutline.Rows.Clear();

            // DeferRefresh suspends grid redraws until the using block ends, so the whole tree is
            // added as one update.
            using (gvOutline.DeferRefresh())
            {
                this.outlineBaseRow = this.AddDocumentToOutline(this.BaseDocument);
                this.ExpandRow(this.outlineBaseRow);
                // This call passes depth 0, countOnly false and first true, and the returned depth
                // is not used.
                this.AddChildrenToOutline(children, 0, false, true);
            }
            using (this.gvOutline.DeferRefresh())
            {
                // A second pass applies ExpandRow to every row once all rows exist. It covers rows
                // that had no children when their own ExpandRow call was made.
                foreach (Telerik.WinControls.UI.GridViewRowInfo row in this.gvOutline.Rows)
                {
                    this.ExpandRow(row);
                }
            }
        }

        /// <summary>
        /// Expands the row unless the recorded expansion list leaves it out. With no list every row
        /// is expanded.
        /// </summary>
        private void ExpandRow(Telerik.WinControls.UI.GridViewRowInfo row)
        {
            List<int> expanded = this.m_sbDocument.OutlineExpansionList;
            // The colID cell holds the ID as text, so it is converted to int before the lookup.
            row.IsExpanded = expanded == null || expanded.Contains(Convert.ToInt32(row.Cells["colID"].Value));
        }

        private void tabOutline_Click(object sender, System.EventArgs e)
        {
            this.LoadOutline();
        }

        private void SetOutlineGridLines()
        {
            // The rows are repainted so the formatting handler, which reads
            // Program.OutlineGridLines, applies the new border setting to each cell.
            this.gvOutline.Refresh();
            this.gvOutline.Invalidate();
            foreach (Telerik.WinControls.UI.GridViewRowInfo row in this.gvOutline.Rows)
            {
                row.InvalidateRow();
            }
        }

        private void miGridLines_Click(object sender, System.EventArgs e)
        {
            // The menu check state is stored globally, so every outline formatted afterwards
            // follows it.
            Program.OutlineGridLines = this.miGridLines.IsChecked;
            this.SetOutlineGridLines();
        }

        private void UpdateOutlineColumnWithText(Telerik.WinControls.UI.GridViewDataRowInfo row, string colName, string text)
        {
            if (row == null)
            {
                return;
            }
            // A cell whose current text already equals the new text is left untouched. A null
            // value always counts as different.
            if ((row.Cells[colName].Value != null) && (row.Cells[colName].Value.ToString() == text))
            {
                return;
            }
            row.Cells[colName].Value = text;
        }

        private void OnChildDocumentSynopsisChanged(SBDocument document)
        {
            // The base document has a stored row, so it is updated without a search.
            if ((this.BaseDocument == document) && (this.outlineBaseRow != null))
            {
                this.UpdateOutlineColumnWithText((Telerik.WinControls.UI.GridViewDataRowInfo)this.outlineBaseRow, "colSynopsis", document.Synopsis);
                return;
            }
            foreach (Telerik.WinControls.UI.GridViewDataRowInfo row in this.gvOutline.Rows)
            {
                // IDs are compared as strings, because the colID cell holds the ID as text.
                if (row.Cells["colID"].Value.ToString() == document.ID.ToString())
                {
                    this.UpdateOutlineColumnWithText(row, "colSynopsis", document.Synopsis);
                    return;
                }
            }
        }

        private Telerik.WinControls.UI.GridViewRowInfo GetRowForID(int id)
        {
            foreach (Telerik.WinControls.UI.GridViewRowInfo row in this.gvOutline.Rows)
            {
                // Returns the first row whose colID text equals the ID, or null when none does.
                if (row.Cells["colID"].Value.ToString() == id.ToString())
                {
                    return row;
                }
            }
            return null;
        }

        private Telerik.WinControls.UI.GridViewRowInfo AddDocumentToOutline(SBDocument doc)
        {
            Telerik.WinControls.UI.GridViewRowInfo result = null;
            // Cell values go in column order: title, synopsis, status text, ID, parent ID and
            // precedence. Numbers are stored as strings, which is why lookups compare with
            // ToString.
            int index = this.gvOutline.Rows.Add(new object[] { doc.Title, doc.Synopsis, Program.Project.TextForStatusID(doc.Status), doc.ID.ToString(), doc.Parent.ToString(), doc.Precedence.ToString() });
            // A negative index from Rows.Add means no index came back. The row is then found by ID
            // instead, and stays null if none matches.
            if (index >= 0)
            {
                // The document is kept in the row's Tag, and the context menu reads it from there
                // to know which document was clicked.
                this.gvOutline.Rows[index].Tag = doc;
                result = this.gvOutline.Rows[index];
            }
            else
            {
                result = this.GetRowForID(doc.ID);
                if (result != null)
                {
                    result.Tag = doc;
                }
            }
            this.m_rowIndex++;
            return result;
        }

        /// <summary>
        /// Adds each child's row and then, recursively, its descendants. This puts rows in
        /// depth-first order beneath the row of their parent. With countOnly, rows are only counted
        /// in m_rowIndex. The returned depth grows by one at each level where some child has
        /// children. For example, A having only a leaf child returns the incoming depth plus 1.
        /// </summary>
        private int AddChildrenToOutline(System.Collections.Generic.SortedList<int, SBDocument> children, int depth, bool countOnly, bool first)
        {
            bool expand = false;
            Telerik.WinControls.UI.GridViewRowInfo row = null;
            for (int i = 0; i < children.Count; i++)
            {
                SBDocument doc = children.Values[i];
                row = null;
                if (!countOnly)
                {
                    row = this.AddDocumentToOutline(doc);
                }
                if (countOnly)
                {
                    this.m_rowIndex++;
                }
                // Grandchildren are re-keyed by Precedence before recursion, so nested rows appear
                // in Precedence order like the top level.
                System.Collections.Generic.SortedList<int, SBDocument> grandchildren = this.GetChildrenOf(doc);
                if (grandchildren.Count > 0)
                {
                    depth = this.AddChildrenToOutline(this.SortChildrenByPrecedence(grandchildren), depth, countOnly, false);
                    expand = true;
                    if (row != null)
                    {
                        // The row is expanded only after its descendants are added, so ExpandRow
                        // sees the completed subtree.
                        this.ExpandRow(row);
                    }
                }
            }
            if (expand)
            {
                depth++;
            }
            return depth;
        }

        /// <summary>
        /// Builds a new list keyed by Precedence instead of the incoming keys. Keys must be unique,
        /// because SortedList.Add throws ArgumentException on a repeated Precedence.
        /// </summary>
        private System.Collections.Generic.SortedList<int, SBDocument> SortChildrenByPrecedence(System.Collections.Generic.SortedList<int, SBDocument> children)
        {
            System.Collections.Generic.SortedList<int, SBDocument> list = new System.Collections.Generic.SortedList<int, SBDocument>();
            for (int i = 0; i < children.Count; i++)
            {
                SBDocument doc = children.Values[i];
                list.Add(doc.Precedence, doc);
            }
            return list;
        }

        private void gvOutline_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Any edit in the file drawer is ended before the outline handles the click.
            Program.appForm.EndFileDrawerEdit();

            if (e.Button == MouseButtons.Right)
            {
                this.outlineContextMenu.ThemeName = Program.appForm.ThemeName; ;
                // Every item above miOutlineSeparatorItem was added on an earlier right-click, so
                // those items are removed before new ones are built.
                while (this.outlineContextMenu.Items[0] != this.miOutlineSeparatorItem)
                {
                    this.outlineContextMenu.Items.RemoveAt(0);
                }
                SBDocument selectedDoc = null;

                if (this.gvOutline.SelectedCells.Count > 0)
                {
                    selectedDoc = (SBDocument)this.gvOutline.SelectedCells[0].RowInfo.Tag;
                }
                // A single selected row overrides the row of the first selected cell. With no
                // selection, menu items are offered for the base document.
                if (this.gvOutline.SelectedRows.Count == 1)
                {
                    selectedDoc = (SBDocument)this.gvOutline.SelectedRows[0].Tag;
                }
                if (selectedDoc == null)
                {
                    selectedDoc = this.BaseDocument;
                }


                Telerik.WinControls.UI.RadMenuItem menuItem = null;
                // Always create Document menu item
                this.miOutlineSeparatorItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                // The Document item is inserted first, and each later insert goes at index 0, so
                // it ends up lowest, just above the separator. For a Story, the final order is
                // Act, Chapter, Scene, Document.
                menuItem = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Document, new System.EventHandler(OnAddDocumentToOutline));
                if (menuItem != null)
                {
                    this.outlineContextMenu.Items.Insert(0, menuItem);
                }

                // The document's type selects which additional New items go above the Document
                // item. Notes root and trash get only the Document item.
                switch ((SBDocument.DocumentTypes)selectedDoc.DocumentType)
                {
                    case SBDocument.DocumentTypes.NotesRoot:
                    case SBDocument.DocumentTypes.Trash:
                        {
                            // Notes root and trash: do nothing.
                            break;
                        }
                    case SBDocument.DocumentTypes.Act:
                        menuItem = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Scene, new System.EventHandler(OnAddDocumentToOutline));
                        if (menuItem != null)
                        {
                            this.outlineContextMenu.Items.Insert(0, menuItem);
                        }
                        menuItem = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Chapter, new System.EventHandler(OnAddDocumentToOutline));
                        if (menuItem != null)
                        {
                            this.outlineContextMenu.Items.Insert(0, menuItem);
                        }
                        break;
                    case SBDocument.DocumentTypes.Story:
                        menuItem = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Scene, new System.EventHandler(OnAddDocumentToOutline));
                        if (menuItem != null)
                        {
                            this.outlineContextMenu.Items.Insert(0, menuItem);
                        }
                        menuItem = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Chapter, new System.EventHandler(OnAddDocumentToOutline));
                        if (menuItem != null)
                        {
                            this.outlineContextMenu.Items.Insert(0, menuItem);
                        }
                        menuItem = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Act, new System.EventHandler(OnAddDocumentToOutline));
                        if (menuItem != null)
                        {
                            this.outlineContextMenu.Items.Insert(0, menuItem);
                        }
                        break;
                    case SBDocument.DocumentTypes.Chapter:
                    case SBDocument.DocumentTypes.Scene:
                        menuItem = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Scene, new System.EventHandler(OnAddDocumentToOutline));
                        if (menuItem != null)
                        {
                            this.outlineContextMenu.Items.Insert(0, menuItem);
                        }
                        break;
                    case SBDocument.DocumentTypes.Character:
                    case SBDocument.DocumentTypes.CharacterRoot:
                        {
                            menuItem = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Character, new System.EventHandler(OnAddDocumentToOutline));
                            if (menuItem != null)
                            {
                                this.outlineContextMenu.Items.Insert(0, menuItem);
                            }
                            break;
                        }
                    case SBDocument.DocumentTypes.Location:
                    case SBDocument.DocumentTypes.LocationRoot:
                        {
                            menuItem = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Location, new System.EventHandler(OnAddDocumentToOutline));
                            if (menuItem != null)
                            {
                                this.outlineContextMenu.Items.Insert(0, menuItem);
                            }
                            break;
                        }
                    case SBDocument.DocumentTypes.Item:
                    case SBDocument.DocumentTypes.ItemRoot:
                        {
                            menuItem = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Item, new System.EventHandler(OnAddDocumentToOutline));
                            if (menuItem != null)
                            {
                                this.outlineContextMenu.Items.Insert(0, menuItem);
                            }
                            break;
                        }
                }
            }
        }

        private void gvOutline_ViewRowFormatting(object sender, Telerik.WinControls.UI.RowFormattingEventArgs e)
        {
            // Each row's minimum height is its font height plus 6, so rows grow when the chapter
            // title size is raised.
            e.RowElement.RowInfo.MinHeight = e.RowElement.Font.Height + 6;
        }

        private void gvOutline_CellFormatting(object sender, Telerik.WinControls.UI.CellFormattingEventArgs e)
        {
            // In the title column, rows with no children get 16 extra pixels of left padding, and
            // chapter, act and story titles get larger fonts.
            if (e.ColumnIndex == e.Row.Cells["colTitle"].ColumnInfo.Index)
            {
                int docID = System.Convert.ToInt32(e.Row.Cells["colID"].Value);
                if (!Program.appForm.DocumentHasChildren(docID))
                {
                    // Local padding is reset before the 16 pixels are added. Otherwise each
                    // formatting pass would read the previous padding and add another 16.
                    e.CellElement.ResetValue(Telerik.WinControls.RadElement.PaddingProperty, Telerik.WinControls.ValueResetFlags.Local);
                    System.Windows.Forms.Padding p = e.CellElement.Padding;
                    e.CellElement.Padding = new System.Windows.Forms.Padding(p.Left + 16, p.Top, p.Right, p.Bottom);
                }
                else
                {
                    e.CellElement.ResetValue(Telerik.WinControls.RadElement.PaddingProperty, Telerik.WinControls.ValueResetFlags.Local);
                }

                SBDocument doc = Program.Project.GetDocument(docID);
                if (doc != null)
                {
                    if (doc.DocumentType == (int)SBDocument.DocumentTypes.Chapter)
                    {
                        System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
                        if (Program.OutlineChapterTitleBold)
                        {
                            style = System.Drawing.FontStyle.Bold;
                        }
                        // Chapter, act and story titles step up in size and share one bold
                        // setting. For example, with a size of 10, chapters use 10, acts 12 and
                        // stories 14.
                        e.CellElement.Font = (new System.Drawing.Font(e.CellElement.Font.FontFamily, (float)Program.OutlineViewChapterTitleSize, style));
                    }
                    else if (doc.DocumentType == (int)SBDocument.DocumentTypes.Act)
                    {
                        System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
                        if (Program.OutlineChapterTitleBold)
                        {
                            style = System.Drawing.FontStyle.Bold;
                        }
                        e.CellElement.Font = (new System.Drawing.Font(e.CellElement.Font.FontFamily, (float)Program.OutlineViewChapterTitleSize + 2, style));

                    }
                    else if (doc.DocumentType == (int)SBDocument.DocumentTypes.Story)
                    {
                        System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
                        if (Program.OutlineChapterTitleBold)
                        {
                            style = System.Drawing.FontStyle.Bold;
                        }
                        e.CellElement.Font = (new System.Drawing.Font(e.CellElement.Font.FontFamily, (float)Program.OutlineViewChapterTitleSize + 4, style));

                    }
                    else
                    {
                        // Other document types reset the font and use the base size in regular
                        // style, so a cell element last used for a chapter does not keep its font.
                        e.CellElement.ResetValue(Telerik.WinControls.VisualElement.FontProperty, Telerik.WinControls.ValueResetFlags.Local);
                        System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
                        e.CellElement.Font = (new System.Drawing.Font(e.CellElement.Font.FontFamily, (float)Program.OutlineViewChapterTitleSize, style));

                    }

                }
                else
                {
                    e.CellElement.ResetValue(Telerik.WinControls.VisualElement.FontProperty, Telerik.WinControls.ValueResetFlags.Local);
                }
            }
            else
            {
                e.CellElement.ResetValue(Telerik.WinControls.VisualElement.FontProperty, Telerik.WinControls.ValueResetFlags.Local);
                System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
                e.CellElement.Font = (new System.Drawing.Font(e.CellElement.Font.FontFamily, (float)Program.OutlineViewChapterTitleSize, style));
            }
            if (Program.OutlineGridLines)
            {
                // With grid lines on, the local border setting is cleared so the theme default
                // applies. With them off, the border is turned off.
                e.CellElement.ResetValue(Telerik.WinControls.UI.LightVisualElement.DrawBorderProperty, Telerik.WinControls.ValueResetFlags.Local);
            }
            else
            {
                e.CellElement.DrawBorder = false;
            }
        }

        public void EndOutlineEdit()
        {
            if (this.gvOutline.IsInEditMode)
            {
                // EndEdit is called only in edit mode, and it ends the outline edit in progress.
                this.gvOutline.EndEdit();
            }
        }

        private void gvOutline_CellValueChanged(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
        {
            // Only data rows with a non-negative index are written back. The document is opened
            // through the project using the row's colID.
            if (e.RowIndex >= 0)
            {
                Telerik.WinControls.UI.GridViewRowInfo selectedRow = e.Row;
                Telerik.WinControls.UI.GridViewCellInfo selectedCell = selectedRow.Cells[e.ColumnIndex];
                SBDocument doc = Program.Project.OpenDocument(System.Convert.ToInt32(selectedRow.Cells["colID"].Value));
                string newValue = "";
                // Null or DBNull cells become an empty string. Any other value is cast to string.
                if ((selectedCell.Value != null) && (!(selectedCell.Value is System.DBNull)))
                {
                    newValue = (string)selectedCell.Value;
                }
                if (e.Column.Name == "colStatus")
                {
                    // The displayed status text is mapped back to a status ID. The status combo is
                    // refreshed only when this view is the active one.
                    doc.Status = Program.Project.IDForStatusText(newValue);
                    if (Program.appForm.ActiveDocView == this)
                    {
                        Program.appForm.UpdateStatusCombo();
                    }
                }
                if (e.Column.Name == "colSynopsis")
                {
                    doc.Synopsis = newValue;
                }
                if (e.Column.Name == "colTitle")
                {
                    doc.Title = newValue;
                }
            }
        }
    }
}
