/*
 * Drives a document view's outline grid, its rich-text editor menus and its find bar. A
 * double-click in the outline opens a document, and the mCancelEdit flag, shared by the grid
 * events, keeps that click from also starting a cell edit. The children of the shown document are
 * read from the project database through one lazily built command (cmdLoadChildren), which
 * DBChildCount and GetChildrenOf share. Each loaded child is subscribed to title and synopsis
 * events, and ClearChildren undoes that before a reload. Find and replace rely on StartSearch
 * storing m_searchTerm, which the next, previous and replace-all steps then reuse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using System.Data.SQLite;
using System.Drawing.Drawing2D;
using System.Drawing;
using NHunspell;
using System.Collections;

namespace storybox
{
    public partial class DocumentView : UserControl
	{
        #region Component Methods

        /// <summary>
        /// Opens the document of the first selected row. It then sets mCancelEdit so that the cell
        /// edit this same click would start is cancelled in gvOutline_CellBeginEdit.
        /// </summary>
        private void gvOutline_DoubleClick(object sender, EventArgs e)
		{
			if (gvOutline.SelectedRows.Count > 0)
			{
				int id = Convert.ToInt32(gvOutline.SelectedRows[0].Cells["colID"].Value);
				Program.appForm.OpenDocument(id);

                // A cell editor that is already open is committed before the flag is set, so the
                // opened document does not leave a live editor behind in the grid.
                if (gvOutline.IsInEditMode)
                {
                    gvOutline.EndEdit();
                }

                mCancelEdit = true;
			}
		}

		/// <summary>
		/// Moving to another cell commits any open edit, so a value typed into one cell is never
		/// carried over to the next.
		/// </summary>
		private void gvOutline_CurrentCellChanged(object sender, Telerik.WinControls.UI.CurrentCellChangedEventArgs e)
		{
			if (gvOutline.IsInEditMode)
			{
				gvOutline.EndEdit();
			}
		}

		/// <summary>
		/// Cancels at most one edit after mCancelEdit was set, then clears the flag so the next
		/// attempt goes through.
		/// </summary>
		private void gvOutline_CellBeginEdit(object sender, Telerik.WinControls.UI.GridViewCellCancelEventArgs e)
		{
			if (mCancelEdit)
			{
				e.Cancel = true;
				mCancelEdit = false;
			}
		}

		/// <summary>
		/// A plain click or a key press resets the flag, so a deliberate edit is not blocked by an
		/// earlier double-click.
		/// </summary>
		private void gvOutline_CellClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
		{
			mCancelEdit = false;
		}

		/// <summary>
		/// Once an edit ends, the flag blocks the edit that the grid could start straight away. It
		/// stays set until the user clicks or types.
		/// </summary>
		private void gvOutline_CellEndEdit(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
		{
			mCancelEdit = true;
		}

		private void gvOutline_KeyDown(object sender, KeyEventArgs e)
		{
			mCancelEdit = false;
		}

		private void gvOutline_CellEditorInitialized(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
		{
			if (e.Column.Name == "colSynopsis")
			{
				// Only a text-box editor is adjusted. Any other editor type leaves the cast null
				// and is skipped.
				Telerik.WinControls.UI.RadTextBoxEditor editor = gvOutline.ActiveEditor as Telerik.WinControls.UI.RadTextBoxEditor;
				if (editor != null)
				{
					// Stored synopses may use bare "\n" line breaks. They are changed to the
					// platform newline so the editor shows separate lines; breaks that are already
					// "\r\n" are not doubled.
					editor.Value = editor.Value.ToString().Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
				}
			}

		}

		// Calls the main form method to create a new doc
		// Use the contect menu sender to fill in the parent and doc type parameters
		private void OnAddDocumentToOutline(object sender, EventArgs e)
		{
            // The menu item's Tag is either the string "dated" or a DocumentTypes value.
            object t = ((Telerik.WinControls.RadItem)sender).Tag;
            SBDocument.DocumentTypes dt = SBDocument.DocumentTypes.Document;
            string sDate = "";
            // A "dated" item keeps the Document type and titles the new entry with today's short
            // date. Any other tag is cast to the document type, and the title stays empty.
            if (t.ToString() == "dated")
            {
                DateTime d = DateTime.Now;
                sDate = d.Date.ToShortDateString();
            }
            else
            {
                dt = (SBDocument.DocumentTypes)((Telerik.WinControls.RadItem)sender).Tag;
            }

            // The new document goes under the first selected row's document. If nothing is
            // selected, or that row has no tag, it goes under BaseDocument.
            SBDocument parent = null;

			if (gvOutline.SelectedRows.Count > 0)
            {
                parent = (SBDocument)gvOutline.SelectedRows[0].Tag;
            }

            if (parent == null)
            {
                parent = BaseDocument;
            }

            // The scroll position is read before the add and written back after it, so the outline
            // stays where the user was if the grid is rebuilt during the add.
            int currPos = gvOutline.TableElement.VScrollBar.Value;
            Program.appForm.AddNewDocumentToParent(sDate, dt, parent);
            gvOutline.TableElement.VScrollBar.Value = currPos;
		}

		/// <summary>
		/// Stores the selected tab's index as the document's LastView. With no document loaded,
		/// nothing is recorded.
		/// </summary>
		private void radTabStrip1_TabSelected(object sender, Telerik.WinControls.UI.TabEventArgs args)
		{
            if (m_sbDocument != null)
            {
                m_sbDocument.LastView = tabDocViews.Pages.IndexOf(tabDocViews.SelectedPage);
            }
		}


		public void UpdateTabs()
		{
            if (m_sbDocument != null)
            {
                tabDocument.Text = m_sbDocument.DocumentTypeName;
            }
		}

		/// <summary>
		/// Refreshes the active page only when the new document is a direct child of the shown
		/// document. The storyboard, outline and picture pages are checked in that order.
		/// </summary>
		private void OnDocumentCreated(SBProject sender, SBDocument doc)
		{
            if (m_sbDocument != null && doc.Parent == m_sbDocument.ID)
            {
                if (StoryboardPageSelected) LoadIndexCards();
                else if (OutlinePageSelected) LoadOutline();
                else if (PicturePageSelected) pictureBox1.Image = m_sbDocument.Picture;
            }
            // A document added deeper in the shown outline is a new row too.
            else if (OutlinePageSelected && GetRowForID(doc.Parent) != null) LoadOutline();
		}

		/// <summary>
		/// Runs the child count query, then reloads whichever of the three pages is selected, the
		/// same way OnDocumentCreated does.
		/// </summary>
		public void UpdateViews()
		{
            DBChildCount(m_sbDocument);
            if (StoryboardPageSelected) LoadIndexCards();
            else if (OutlinePageSelected) LoadOutline();
            else if (PicturePageSelected) pictureBox1.Image = m_sbDocument.Picture;
        }

		/// <summary>
		/// On entering the view, the storyboard reloads its cards. The scroll bar is then set to
		/// the program-wide card size, and that size is applied, so every view shows the same card
		/// size.
		/// </summary>
		private void DocumentView_Enter(object sender, EventArgs e)
		{
			rtDocument.UpdateScrollBarPosition();
			// Unloading removes the focused card, which can move the focus and raise Enter with no
			// document.
			if (StoryboardPageSelected && m_sbDocument != null)
            {
                LoadIndexCards();
                if (radHScrollBar1.Value != Program.IndexCardSize)
                {
                    radHScrollBar1.Value = Program.IndexCardSize;
                }

                UpdateCardSize(radHScrollBar1.Value);
            }
		}

        /// <summary>
        /// Unsubscribes from every child's events before the list is emptied, so documents that are
        /// no longer shown stop calling back into this view. A null list is left as it is.
        /// </summary>
        private void ClearChildren()
        {
            if (m_children == null)
                return;

            for (int i = 0; i < m_children.Count; i++)
            {
                SBDocument doc = m_children.Values[i];
                doc.TitleChanged -= OnChildDocumentTitleChanged;
                doc.SynopsisChanged -= OnChildDocumentSynopsisChanged;
            }

            m_children.Clear();
        }

        /// <summary>
        /// Reloads the children and returns true when they differ from the previous set. Old {3:A,
        /// 7:B} against new {3:A, 7:B} with the same objects returns false. Adding child 9 changes
        /// the count and returns true.
        /// </summary>
        private bool LoadChildren()
        {
            // A copy is taken first because ClearChildren empties m_children in place, which would
            // otherwise lose the old set before the comparison.
            SortedList<int, SBDocument> oldChildren = new SortedList<int, SBDocument>();

            if (m_children != null)
            {
                foreach (KeyValuePair<int, SBDocument> kvp in m_children)
                {
                    oldChildren.Add(kvp.Key, kvp.Value);
                }
            }
            else
            {
                m_children = new SortedList<int, SBDocument>();
            }

            ClearChildren();

            // With no document, m_children stays the emptied list. The result is then true only if
            // there were children before.
            if (m_sbDocument != null)
            {
                m_children = GetChildrenOf(m_sbDocument);
            }

            if (oldChildren != null && m_children != null && oldChildren.Count == m_children.Count)
            {
                // Both lists are SortedLists keyed by ID, so values are compared pairwise in ID
                // order, using the != operator.
                for (int i = 0; i < oldChildren.Count; i++)
                {
                    if (oldChildren.Values[i] != m_children.Values[i])
                    {
                        return true;
                    }
                }
                return false;
            }

            return true;
        }

		/// <summary>
		/// Finds rows by comparing IDs as strings and rewrites the title cell of every row that
		/// matches.
		/// </summary>
		private void OnChildDocumentTitleChanged(SBDocument document)
		{
			foreach (Telerik.WinControls.UI.GridViewDataRowInfo row in gvOutline.Rows)
			{
				if (row.Cells["colID"].Value.ToString() == document.ID.ToString())
				{
                    UpdateOutlineColumnWithText(row, "colTitle", document.Title);
				}
			}
		}

        private int DBChildCount(SBDocument doc)
        {
            Program.VerifyProjectConnectionState();

            if (cmdLoadChildren == null)
            {
                string strSql = "select id from documents where parent = @id order by precedence";
                cmdLoadChildren = Program.projectConnection.CreateCommand();
                cmdLoadChildren.CommandText = strSql;
                cmdLoadChildren.Parameters.Add(new SQLiteParameter("@id"));
            }

            cmdLoadChildren.Parameters["@id"].Value = doc.ID;
            SQLiteDataReader rs = cmdLoadChildren.ExecuteReader();
            int count = 0;

            // If reading fails partway, the error is dropped and the rows counted so far are
            // returned. The reader is closed in every case.
            try
            {
                while (rs.Read())
                {
                    count++;
                }


            }
            catch (Exception)
            {
            }
            finally
            {
                if (rs != null)
                {
                    rs.Close();
                }
            }

            return count;
        }

        /// <summary>
        /// Opens each child by ID and subscribes to its synopsis and title events. ClearChildren is
        /// the matching unsubscribe.
        /// </summary>
        private SortedList<int, SBDocument> GetChildrenOf(SBDocument doc)
		{
			Program.VerifyProjectConnectionState();

            // The query orders rows by precedence, but the SortedList keys on ID, so the returned
            // children are ordered by ID.
            SortedList<int, SBDocument> children = new SortedList<int, SBDocument>();

			if (cmdLoadChildren == null)
			{
				string strSql = "select id from documents where parent = @id order by precedence";
				cmdLoadChildren = Program.projectConnection.CreateCommand();
				cmdLoadChildren.CommandText = strSql;
				cmdLoadChildren.Parameters.Add(new SQLiteParameter("@id"));
			}

			cmdLoadChildren.Parameters["@id"].Value = doc.ID;
			SQLiteDataReader rs = null;

			// Any failure, including a duplicate ID rejected by Add, ends the loop, and the
			// children gathered so far are returned.
			try
			{
				rs = cmdLoadChildren.ExecuteReader();
                while (rs.Read())
                {
                    int id = rs.GetInt32(0);
                    SBDocument d = Program.Project.OpenDocument(id);
                    d.SynopsisChanged += OnChildDocumentSynopsisChanged;
                    d.TitleChanged += OnChildDocumentTitleChanged;
                    children.Add(id, d);
                }
			}
			catch (Exception)
			{
			}
			finally
			{
				if (rs != null)
				{
					rs.Close();
				}
            }

            return children;
		}

        #endregion

        #region RTF Context Menu
        private void boldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rtDocument.SetFontStyle(FontStyle.Bold);
        }

        private void italicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rtDocument.SetFontStyle(FontStyle.Italic);
        }

        private void underlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rtDocument.SetFontStyle(FontStyle.Underline);
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rtDocument.Copy();
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rtDocument.Cut();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rtDocument.FixedPaste();
        }

        /// <summary>
        /// The entity and tag items are enabled only when at least two characters are selected. In
        /// that case the three add-to submenus are rebuilt from the project's current characters,
        /// locations and items each time the menu opens.
        /// </summary>
        private void radContextMenu1_DropDownOpening(object sender, CancelEventArgs e)
        {
            if (rtDocument.SelectionLength > 1)
            {
                addCharacterToolStripMenuItem.Enabled = true;
                addItemToolStripMenuItem.Enabled = true;
                addLocationToolStripMenuItem.Enabled = true;
                addToCharacterToolStripMenuItem.Enabled = true;
                addToItemToolStripMenuItem.Enabled = true;
                addToLocationToolStripMenuItem.Enabled = true;
                addTagToolStripMenuItem.Enabled = true;
                BuildAddToMenu(addToCharacterToolStripMenuItem, SBDocument.DocumentTypes.Character, this.addToDocumentToolStripMenuItem_Click);
                BuildAddToMenu(addToLocationToolStripMenuItem, SBDocument.DocumentTypes.Location, this.addToDocumentToolStripMenuItem_Click);
                BuildAddToMenu(addToItemToolStripMenuItem, SBDocument.DocumentTypes.Item, this.addToDocumentToolStripMenuItem_Click);
            }
            else
            {
                addCharacterToolStripMenuItem.Enabled = false;
                addItemToolStripMenuItem.Enabled = false;
                addLocationToolStripMenuItem.Enabled = false;
                addToCharacterToolStripMenuItem.Enabled = false;
                addToItemToolStripMenuItem.Enabled = false;
                addToLocationToolStripMenuItem.Enabled = false;
                addTagToolStripMenuItem.Enabled = false;
            }

            // The thesaurus submenu is filled from the word under the cursor. When the thesaurus
            // is not loaded, the item's caption is changed to say so and the item is disabled.
            string s = rtDocument.GetWordUnderCursor();
            if (s != null && s.Length > 0 && Program.ThesaurusLoaded)
            {
                synonymsMenuItem.Enabled = true;
                BuildSynonmymsList(s);
            }
            else
            {
                if (!Program.ThesaurusLoaded) synonymsMenuItem.Text = "Thesaurus Unavailable";
                synonymsMenuItem.Enabled = false;
            }

            // Paragraph indenting needs the document's PreserveFormat setting. The sub-items
            // follow the parent item's enabled state.
            if (!m_sbDocument.PreserveFormat)
            {
                indentToolStripMenuItem.Enabled = false;
                indentToolStripMenuItem.ToolTipText = "Paragraph indenting is disabled because Preserve Format is not selected in the documents properites.";
            }
            else
            {
                indentToolStripMenuItem.Enabled = true;
                indentToolStripMenuItem.ToolTipText = "";
            }

            foreach (Telerik.WinControls.UI.RadMenuItem mi in indentToolStripMenuItem.Items)
            {
                mi.Enabled = indentToolStripMenuItem.Enabled;
            }
        }

		/// <summary>
		/// Builds the submenu as the looked-up word, a separator, and then one child menu per
		/// meaning that lists its synonyms. Each synonym's Tag holds the text used as the
		/// replacement.
		/// </summary>
		private void BuildSynonmymsList(string word)
		{
            synonymsMenuItem.Items.Clear();
            synonymsMenuItem.Items.Add(new Telerik.WinControls.UI.RadMenuItem(word));
            synonymsMenuItem.Items.Add(new Telerik.WinControls.UI.RadMenuSeparatorItem());

			ThesResult synonyms = Program.GetSynonyms(word);
			// With no result, a single disabled "None Found" entry follows the separator.
			if (synonyms == null)
			{
				Telerik.WinControls.UI.RadMenuItem mi = new Telerik.WinControls.UI.RadMenuItem("None Found");
                synonymsMenuItem.Items.Add(mi);
                mi.Enabled = false;
			}
			else
			{
				List<ThesMeaning> means = synonyms.Meanings;
				foreach (ThesMeaning meaning in means)
				{
					Telerik.WinControls.UI.RadMenuItem item = new Telerik.WinControls.UI.RadMenuItem(meaning.Description);
                    foreach (string s in meaning.Synonyms)
					{
                        Telerik.WinControls.UI.RadMenuItem synonymItem = new Telerik.WinControls.UI.RadMenuItem(s);
                        synonymItem.Tag = s;
                        if (s.Contains("("))
                        {
                            // Synonyms such as "word (sense)" keep only the text before the
                            // parenthesis, without the spaces before it, as the replacement.
                            synonymItem.Tag = s.Substring(0, s.IndexOf('(')).TrimEnd();
                        }
                        synonymItem.Click += new EventHandler(synonymMenuItem_Click);
                        item.Items.Add(synonymItem);
					}

                    synonymsMenuItem.Items.Add(item);

				}
			}
		}

		/// <summary>
		/// Selects the word under the cursor first, so the chosen synonym replaces the whole word
		/// rather than the current selection.
		/// </summary>
		private void synonymMenuItem_Click(object sender, EventArgs e)
		{
			rtDocument.SelectSpellingWord();
			string synonym = ((Telerik.WinControls.UI.RadMenuItem)sender).Tag.ToString();
			rtDocument.ReplaceSpellingWord(synonym);
		}


        /// <summary>
        /// Uses the same enabling rules as radContextMenu1_DropDownOpening, without the thesaurus
        /// step.
        /// </summary>
        private void rtfContextMenu_Opening(object sender, CancelEventArgs e)
        {
            if (rtDocument.SelectionLength > 1)
            {
                addCharacterToolStripMenuItem.Enabled = true;
                addItemToolStripMenuItem.Enabled = true;
                addLocationToolStripMenuItem.Enabled = true;
                addToCharacterToolStripMenuItem.Enabled = true;
                addToItemToolStripMenuItem.Enabled = true;
                addToLocationToolStripMenuItem.Enabled = true;
                addTagToolStripMenuItem.Enabled = true;
                BuildAddToMenu(addToCharacterToolStripMenuItem, SBDocument.DocumentTypes.Character, this.addToDocumentToolStripMenuItem_Click);
                BuildAddToMenu(addToLocationToolStripMenuItem, SBDocument.DocumentTypes.Location, this.addToDocumentToolStripMenuItem_Click);
                BuildAddToMenu(addToItemToolStripMenuItem, SBDocument.DocumentTypes.Item, this.addToDocumentToolStripMenuItem_Click);
            }
            else
            {
                addCharacterToolStripMenuItem.Enabled = false;
                addItemToolStripMenuItem.Enabled = false;
                addLocationToolStripMenuItem.Enabled = false;
                addToCharacterToolStripMenuItem.Enabled = false;
                addToItemToolStripMenuItem.Enabled = false;
                addToLocationToolStripMenuItem.Enabled = false;
                addTagToolStripMenuItem.Enabled = false;
            }

            if (!m_sbDocument.PreserveFormat)
            {
                indentToolStripMenuItem.Enabled = false;
                indentToolStripMenuItem.ToolTipText = "Paragraph indenting is disabled because Preserve Format is not selected in the documents properites.";
            }
            else
            {
                indentToolStripMenuItem.Enabled = true;
                indentToolStripMenuItem.ToolTipText = "";
            }

            foreach (Telerik.WinControls.UI.RadMenuItem mi in indentToolStripMenuItem.Items)
            {
                mi.Enabled = indentToolStripMenuItem.Enabled;
            }
        }


        /// <summary>
        /// The selected text, with surrounding white space trimmed, is passed on as the new tag or
        /// entity name.
        /// </summary>
        private void addTagToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Program.appForm.AddTag(rtDocument.SelectedText.Trim());
        }

        private void addCharacterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Program.appForm.AddCharacter(rtDocument.SelectedText.Trim());
        }

        private void addLocationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Program.appForm.AddLocation(rtDocument.SelectedText.Trim());
        }

        private void addItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Program.appForm.AddItem(rtDocument.SelectedText.Trim());
        }

        /// <summary>
        /// Each toggle gives focus back to the editor, so typing continues after a toolbar or menu
        /// action.
        /// </summary>
        public void ToggleStrikethrough()
        {
            rtDocument.SetFontStyle(FontStyle.Strikeout);
            rtDocument.Focus();
        }

        public void ToggleBold()
        {
            rtDocument.SetFontStyle(FontStyle.Bold);
            rtDocument.Focus();
        }

        public void ToggleItalics()
        {
            rtDocument.SetFontStyle(FontStyle.Italic);
            rtDocument.Focus();
        }

        public void ToggleUnderline()
        {
            rtDocument.SetFontStyle(FontStyle.Underline);
            rtDocument.Focus();
        }


        /// <summary>
        /// The Tag holds the target document's ID, set when BuildAddToMenu built the submenu.
        /// </summary>
        private void addToDocumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int id = (int)((Telerik.WinControls.UI.RadMenuItem)sender).Tag;
            SBDocument doc = Program.Project.OpenDocument(id);
            if (doc != null)
            {
                // A temporary editor, disposed at the end of the using block, converts the notes
                // so the passage can be appended as rich text.
                using (RichTextBoxEx ctlText = new RichTextBoxEx())
                {
                    
                    try
                    {
                        // If SetRTF fails, the notes are loaded as plain text instead and are
                        // saved back as RTF after the append.
                        ctlText.SetRTF(doc.Notes);
                    }
                    catch (Exception)
                    {
                        ctlText.Text = doc.Notes;
                    }


                    // The selected passage is appended after a "---" separator line, keeping the
                    // notes' own formatting.
                    ctlText.Select(ctlText.TextLength, 0);
                    ctlText.SelectedText = "\r\n---\r\n" + rtDocument.SelectedText.Trim();
                    doc.Notes = ctlText.Rtf;
                }
            }
        }


        #endregion

        /// <summary>
        /// Only "%20" is turned back into spaces. Other escape sequences are passed to the browser
        /// unchanged.
        /// </summary>
        private void rtDocument_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            string url = e.LinkText.Replace("%20", " ");
            Program.appForm.ShowBrowser(url, true);
        }


        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Program.appForm.Search(rtDocument.SelectedText);
        }


        public bool getSelectionBulleted()
        {
            return this.rtDocument.SelectionBullet;
        }

        /// <summary>
        /// Turning bullets off restores the first-line indent. With FirstLineIndent 20, the indent
        /// becomes 20 and the hanging indent -20, so the first line starts at 20 and wrapped lines
        /// at 0.
        /// </summary>
        public void toggleBullet()
        {
            this.rtDocument.SelectionBullet = !this.rtDocument.SelectionBullet;
            if (!rtDocument.SelectionBullet)
            {
                rtDocument.SelectionIndent = Program.FirstLineIndent;
                rtDocument.SelectionHangingIndent = -Program.FirstLineIndent;
            }
        }


        private void indentToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The hanging indent moves opposite to the indent, so only the first line shifts. Indent
        /// 20 and hanging -20 become 30 and -30, and wrapped lines stay at 0.
        /// </summary>
        private void increaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.rtDocument.SelectionIndent += 10;
            this.rtDocument.SelectionHangingIndent -= 10;
        }

        private void decreaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.rtDocument.SelectionIndent -= 10;
            this.rtDocument.SelectionHangingIndent += 10;
        }

        /// <summary>
        /// Restores the same first-line-indent pair that toggleBullet and
        /// noneToolStripMenuItem_Click apply.
        /// </summary>
        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rtDocument.SelectionIndent = Program.FirstLineIndent;
            rtDocument.SelectionHangingIndent = -Program.FirstLineIndent;
        }

        private void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.rtDocument.SelectionAlignment = HorizontalAlignment.Left;
        }

        private void centerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.rtDocument.SelectionAlignment = HorizontalAlignment.Center;
        }

        private void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.rtDocument.SelectionAlignment = HorizontalAlignment.Right;
        }

        /// <summary>
        /// The dialog starts from the current indent. On OK, the hanging indent is set to the
        /// negative of the new indent, so wrapped lines return to the left edge.
        /// </summary>
        private void changeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ParagraphIndentForm frm = new ParagraphIndentForm();
            frm.Indent = this.rtDocument.SelectionIndent;
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                this.rtDocument.SelectionIndent = frm.Indent;
                this.rtDocument.SelectionHangingIndent = -frm.Indent;
            }
            frm.Dispose();
        }

        private void bulletedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.rtDocument.SelectionBullet = false;
        }

        private void numbersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.rtDocument.BulletType = RichTextBoxEx.AdvRichTextBulletType.Number;
        }

        private void bulletsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.rtDocument.BulletType = RichTextBoxEx.AdvRichTextBulletType.Normal;
        }

        /// <summary>
        /// Removes bullets and restores the default first-line indent pair.
        /// </summary>
        private void noneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.rtDocument.SelectionBullet = false;
            rtDocument.SelectionIndent = Program.FirstLineIndent;
            rtDocument.SelectionHangingIndent = -Program.FirstLineIndent;
        }

        private void singleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rtDocument.LineSpacing(RichTextBoxEx.LineSpacingRule.SingleSpace, 0);
        }

        private void doubleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rtDocument.LineSpacing(RichTextBoxEx.LineSpacingRule.OneAndAHalfSpace, 0);
        }

        private void doubleToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            rtDocument.LineSpacing(RichTextBoxEx.LineSpacingRule.DoubleSpace, 0);
        }

        /// <summary>
        /// Ctrl+V with an image on the clipboard may replace that image with a smaller one before
        /// the paste runs. F3 searches forward and Shift+F3 searches backward.
        /// </summary>
        private void rtDocument_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.V && Clipboard.ContainsImage())
                {
                    Image img = Clipboard.GetImage();
                    // Pasted images above about one million pixels (three bytes per pixel against
                    // a three-megabyte budget) are shrunk on the clipboard before the paste
                    // happens. For example, 2000 x 1500 gives 9,000,000 against 3,145,728, so it
                    // is scaled.
                    // Mono's clipboard can report an image that it then does not return.
                    if (img != null && img.Width * img.Height * 3 > 3 * 1024 * 1024)
                    {
                        // Each side over 1024 gets the factor 1024/side, and the smaller factor
                        // scales both sides. For 2000 x 1500, wf is 0.512 and hf is about 0.683,
                        // so the result is 1024 x 768.
                        float wf = 1.0f;
                        float hf = 1.0f;
                        if (img.Width > 1024)
                        {
                            wf = (1024.0f / img.Width);
                        }
                        if (img.Height > 1024)
                        {
                            hf = (1024.0f / img.Height);
                        }
                        // An image over budget always has a side above 1024, because 1024 x 1024 x
                        // 3 equals the budget exactly, so the scale is below 1 here.
                        float scale = Math.Min(wf, hf);

                        int scaledWidth = (int)(img.Width * scale);
                        int scaledHeight = (int)(img.Height * scale);

                        Bitmap bmp = new Bitmap(scaledWidth, scaledHeight);
                        Graphics gr = Graphics.FromImage(bmp);

                        gr.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        gr.DrawImage(img, 0, 0, scaledWidth, scaledHeight);
                        gr.Dispose();

                        // The scaled bitmap replaces the clipboard image, so the editor's own
                        // paste inserts the smaller picture.
                        Clipboard.SetImage(bmp);
                    }
                }
            }
            else if (e.Shift)
            {
                if (e.KeyCode == Keys.F3)
                {
                    SearchPrevious();
                }
            }
            else
            {
                if (e.KeyCode == Keys.F3)
                {
                    SearchNext();
                }
            }
        }

        #region Find and Replace

        /// <summary>
        /// The three replace items are shown or hidden according to Program.ShowReplace.
        /// </summary>
        public void UpdateReplaceMenuItems()
        {
            if (Program.ShowReplace)
            {
                this.mnuReplace.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                this.mnuReplaceAll.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                this.mnuReplaceNext.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }
            else
            {
                this.mnuReplace.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
                this.mnuReplaceAll.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
                this.mnuReplaceNext.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
            }


        }
        /// <summary>
        /// The replace items are refreshed each time the bar is shown or hidden, so a changed
        /// ShowReplace setting takes effect.
        /// </summary>
        public void ShowFindBar(bool val)
        {
            UpdateReplaceMenuItems();
            this.menuSearch.Visible = val;
        }

        private void mnuHideSearchBar_Click(object sender, EventArgs e)
        {
            ShowFindBar(false);
        }

        /// <summary>
        /// Searches the whole text from the start with the main form's options. The bar is shown
        /// only if a match is found, and the match index, or -1, is returned.
        /// </summary>
        public int StartSearch(string term)
        {
            m_searchTerm = term;
            RichTextBoxFinds options = Program.appForm.SearchOptions;

            int i = rtDocument.Find(m_searchTerm, 0, rtDocument.TextLength, options);
            ShowFindBar(i >= 0);
            return i;
        }

        /// <summary>
        /// Starts right after the current selection, so the match that is already selected is not
        /// found again.
        /// </summary>
        public int SearchNext()
        {
            RichTextBoxFinds options = Program.appForm.SearchOptions;

            return rtDocument.Find(m_searchTerm, rtDocument.SelectionStart + rtDocument.SelectionLength, options);
        }

        /// <summary>
        /// Adds Reverse and limits the range to text before the current selection, so the search
        /// moves backward from it.
        /// </summary>
        public void SearchPrevious()
        {
            RichTextBoxFinds options = Program.appForm.SearchOptions | RichTextBoxFinds.Reverse;

            rtDocument.Find(m_searchTerm, 0, rtDocument.SelectionStart - 1, options);
        }

        private void mnuSearchNext_Click(object sender, EventArgs e)
        {
            SearchNext();
            rtDocument.Focus();
        }
        private void mnuSearchPrevious_Click(object sender, EventArgs e)
        {
            SearchPrevious();
            rtDocument.Focus();
        }

        private void radMenuItem2_Click(object sender, EventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Replaces whatever is currently selected with the main form's replacement text.
        /// </summary>
        private void mnuReplace_Click(object sender, EventArgs e)
        {
            string replace = Program.appForm.GetReplaceText();
            rtDocument.SelectedText = replace;
            rtDocument.Focus();
        }

        /// <summary>
        /// After the replacement, the search continues from just after the inserted text.
        /// </summary>
        private void mnuReplaceNext_Click(object sender, EventArgs e)
        {
            string replace = Program.appForm.GetReplaceText();
            rtDocument.SelectedText = replace;
            SearchNext();
            rtDocument.Focus();
        }

        /// <summary>
        /// Restarts from the top of the text. Each assignment to SelectedText leaves the cursor
        /// after the inserted text, so SearchNext continues from there. The loop ends when Find
        /// returns -1.
        /// </summary>
        private void mnuReplaceAll_Click(object sender, EventArgs e)
        {
            int pos = StartSearch(m_searchTerm);
            string replace = Program.appForm.GetReplaceText();
            while (pos >= 0)
            {
                rtDocument.SelectedText = replace;
                pos = SearchNext();
            }
            rtDocument.Focus();
        }

        private void strikethroughToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleStrikethrough();
        }

    }
}
