/*
 * Event handlers for the document view, centred on the rtDocument editor. They cover the font
 * menu, spell check, document splitting, the storyboard menu, tab switching, picture import, zoom
 * and outline styling. When the font menu opens it fills the size and face combos and selects the
 * current font. While it does so it raises mfontSelectionMenuItemDrowDownOpening, so the combos'
 * TextChanged handlers do not apply the font they are being set to. Spell check keeps its range,
 * current word and ignore list in fields that StartSpellCheck sets up. FindNextMisspelledWord then
 * stops at each misspelled word, and each panel button acts on that word and calls it again, as
 * long as mSpellChecking is true.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Drawing;

namespace storybox
{
    public partial class DocumentView : UserControl
    {

        /// <summary>
        /// Items are built only when the size combo's count differs from the 24 entries in
        /// fontSizes, so normally just the first opening fills them. That same bindData decision
        /// also controls whether the face combo is filled, so the two combos are filled together.
        /// </summary>
        private void fontSelectionMenuItem_DropDownOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stays true until the end of the method, so the handlers at 147 and 168 return early
            // while items and selections change underneath them.
            mfontSelectionMenuItemDrowDownOpening = true;
            miFontSizeCbo.Enabled = false;
            int[] fontSizes = new int[] { 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 28, 32, 36, 40, 44, 48, 52, 56, 58, 62, 72 };
            bool bindData = false;
            if (this.miFontSizeCbo.ComboBoxElement.Items.Count != fontSizes.Length)
            {
                bindData = true;
            }
            RadListDataItem currentSize = null;

            if (bindData)
            {
                foreach (var size in fontSizes)
                {
                    var item = new RadListDataItem();
                    item.Text = size.ToString();
                    this.miFontSizeCbo.ComboBoxElement.Items.Add(item);
                    // This is an exact float comparison, so a 10.5 pt selection matches no item.
                    // It is then shown as free text at 105.
                    if (rtDocument.SelectionFont != null && rtDocument.SelectionFont.Size == size)
                        currentSize = item;
                }
            }
            else
            {
                foreach (var item in this.miFontSizeCbo.ComboBoxElement.Items)
                {
                    // Convert.ToInt32 rounds to the nearest integer, with halves going to even: a
                    // 10.5 pt selection becomes 10 and selects "10", while 11.5 becomes 12.
                    if (rtDocument.SelectionFont != null && Convert.ToInt32(item.Text) == Convert.ToInt32(rtDocument.SelectionFont.Size))
                    {
                        currentSize = item;
                        break;
                    }
                }
            }
            // If SelectionFont is null, neither branch runs and the combo keeps whatever it last
            // showed.
            if (currentSize != null)
                this.miFontSizeCbo.ComboBoxElement.SelectedItem = currentSize;
            else if (rtDocument.SelectionFont != null)
                this.miFontSizeCbo.ComboBoxElement.Text = rtDocument.SelectionFont.Size.ToString();
            this.miFontSizeCbo.Enabled = true;

            //font faces
            RadListDataItem currentFontFace = null;
            if (bindData)
            {
                // Each family's FontFamily is stored in Tag, and the face handler at 147 refuses
                // items whose Tag is null. A family that throws while being read is skipped by the
                // empty catch.
                foreach (FontFamily font in System.Drawing.FontFamily.Families)
                {
                    try
                    {
                        RadListDataItem item = new RadListDataItem();
                        item.Text = font.Name;
                        item.Tag = font;
                        miFontSelectCombo.ComboBoxElement.Items.Add(item);
                        if (rtDocument.SelectionFont != null && rtDocument.SelectionFont.FontFamily.Name == font.Name)
                            this.miFontSelectCombo.ComboBoxElement.SelectedItem = item;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else if (rtDocument.SelectionFont != null)
            {
                // There is no break here, so if several item texts equal the selection font's
                // name, the last one stays selected.
                foreach (var item in miFontSelectCombo.ComboBoxElement.Items)
                {
                    if (item.Text == rtDocument.SelectionFont.Name)
                        this.miFontSelectCombo.ComboBoxElement.SelectedItem = item;
                }
            }

            if (rtDocument.SelectionFont != null)
            {
                // The combo text is set to the family name even when no item was selected above.
                miFontSelectCombo.Text = rtDocument.SelectionFont.FontFamily.Name;

            }

            mfontSelectionMenuItemDrowDownOpening = false;
        }


        /// <summary>
        /// Applies the selected face by name. It does nothing when no item is selected, when the
        /// item carries no FontFamily, or while the menu is being filled. The popup is closed
        /// before the font changes, and any exception is swallowed.
        /// </summary>
        private void radMenuComboItem1_ComboBoxElement_TextChanged(object sender, EventArgs e)
        {
            if (this.miFontSelectCombo.ComboBoxElement.SelectedItem == null)
                return;
            if (this.miFontSelectCombo.ComboBoxElement.SelectedItem.Tag == null)
                return;
            if (mfontSelectionMenuItemDrowDownOpening)
                return;
            try
            {
                Font font = rtDocument.SelectionFont;
                FontFamily fontFamiliy = (FontFamily)this.miFontSelectCombo.ComboBoxElement.SelectedItem.Tag;

                radContextMenu1.DropDown.ClosePopup(Telerik.WinControls.UI.RadPopupCloseReason.CloseCalled);
                rtDocument.SetSelectionFont(this.miFontSelectCombo.ComboBoxElement.SelectedItem.Text);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Parses the selected item's text as the new size. A null SelectedItem or non-numeric text
        /// throws into the empty catch, so no size is applied.
        /// </summary>
        private void radMenuComboItem1_ComboBoxElement_TextChanged_1(object sender, EventArgs e)
        {
            if (mfontSelectionMenuItemDrowDownOpening)
                return;
            Font font = rtDocument.SelectionFont;
            try
            {
                float size = (float)Convert.ToDouble(this.miFontSizeCbo.ComboBoxElement.SelectedItem.Text);
                radContextMenu1.DropDown.ClosePopup(Telerik.WinControls.UI.RadPopupCloseReason.CloseCalled);
                rtDocument.SetSelectionFontSize(size);
            }
            catch (Exception)
            {
            }
        }

        private void miApplyDefaultFont_Click(object sender, EventArgs e)
        {
            // Applies Program.DocumentFont to the current selection.
            rtDocument.SetSelectionFont(Program.DocumentFont);
        }

        #region Spellcheck
        private void btnSpellCheckDone_Click(object sender, EventArgs e)
        {
            // Hiding the panel and clearing mSpellChecking ends the session, so every spelling
            // button after this does nothing.
            pnlSpellCheck.Visible = false;
            mSpellChecking = false;

        }

        private void spellCheckMenuItem_Click(object sender, EventArgs e)
        {
            StartSpellCheck();
        }


        /// <summary>
        /// With no selection, the whole text is checked: for example, TextLength 800 gives the
        /// range 0 to 800. With a selection at 100 of length 50, the range is 100 to 150.
        /// </summary>
        private void StartSpellCheck()
        {
            // The list is created once and not cleared here, so words ignored with "Ignore All"
            // stay ignored in later checks of this view.
            if (mIgnoreList == null)
                mIgnoreList = new List<string>();
            mSpellCheckSelectionStart = rtDocument.SelectionStart;
            mSpellCheckSelectionLen = rtDocument.SelectionLength;
            if (mSpellCheckSelectionLen == 0)
            {
                mSpellCheckSelectionStart = 0;
                mSpellCheckEnd = rtDocument.TextLength;
            }
            else
            {
                mSpellCheckEnd = mSpellCheckSelectionStart + mSpellCheckSelectionLen;
            }

            mSpellChecking = true;
            // The word search restarts at the range start before the first GetNextSpellingWord
            // call in FindNextMisspelledWord.
            rtDocument.ResetSpellingWordSearch(mSpellCheckSelectionStart);

            FindNextMisspelledWord();
        }

        /// <summary>
        /// This is the predicate for mIgnoreList.Exists, so mCurrentWordCheck must be set before
        /// Exists runs, as at 245. The == comparison is ordinal and case-sensitive, so ignoring
        /// "Foo" does not ignore "foo".
        /// </summary>
        private bool StringEquals(string s)
        {
            return mCurrentWordCheck == s;
        }

        private void OnSmartQuotesChanged(bool newValue)
        {
            rtDocument.SmartQuotes(newValue);
        }

        private void FindNextMisspelledWord()
        {
            string word = "";
            // The loop ends when GetNextSpellingWord returns an empty string, or when a word
            // starts at or past mSpellCheckEnd. A word starting exactly at the end is therefore
            // not checked.
            while ((word = rtDocument.GetNextSpellingWord()) != "")
            {
                if (rtDocument.SpellingWordStart >= mSpellCheckEnd)
                {
                    break;
                }

                mCurrentWordCheck = word;
                // A word is shown only when the dictionary rejects it and it is not in the ignore
                // list.
                if (!Program.CheckSpelling(word) && !mIgnoreList.Exists(StringEquals))
                {

                    this.pnlSpellCheck.Visible = true;
                    List<string> items = Program.SpellingSuggestions(word);
                    // Selecting the word is what lets ReplaceSpellingWord at 299 act on it.
                    this.rtDocument.SelectSpellingWord();
                    lstSuggestions.Items.Clear();
                    foreach (string s in items)
                    {

                        this.lstSuggestions.Items.Add(new RadListDataItem(s));

                    }
                    // Change is enabled only when there is a suggestion, and the first suggestion
                    // is preselected so the change button has a SelectedItem to use.
                    if (this.lstSuggestions.Items.Count > 0)
                    {
                        this.btnChangeSpellingWord.Enabled = true;
                        this.lstSuggestions.SelectedIndex = 0;
                    }
                    else
                    {
                        this.btnChangeSpellingWord.Enabled = false;
                    }

                    // Pending messages are processed so the newly shown panel and list can update
                    // before the list scrolls to the selected item.
                    Application.DoEvents();
                    this.lstSuggestions.ScrollToItem(lstSuggestions.SelectedItem);

                    this.rtDocument.Focus();

                    // The session stays open, and the next button click resumes the search after
                    // this word.
                    return;
                }

            }

            // A hidden panel means no misspelled word was shown during this session. A visible one
            // means the check stopped earlier and has now reached the end.
            if (this.pnlSpellCheck.Visible == false)
                Program.appForm.ShowMessageBox("No errors found.", "Spell Check", MessageBoxButtons.OK);
            else
                Program.appForm.ShowMessageBox("Spellcheck complete.", "Spell Check", MessageBoxButtons.OK);
            mSpellChecking = false;
            this.pnlSpellCheck.Visible = false;
        }

        #endregion Spellcheck



        private void btnChangeSpellingWord_Click(object sender, EventArgs e)
        {
            if (mSpellChecking)
            {
                // If the list is empty, nothing is replaced. For example, replacing "occured" (7
                // letters) with "occurred" (8) at mSpellCheckEnd 150 moves the end to 151.
                if (this.lstSuggestions.Items.Count > 0)
                {
                    // The end of the checked range moves with the replacement's change of length.
                    mSpellCheckEnd += this.lstSuggestions.SelectedItem.Text.Length - mCurrentWordCheck.Length;
                    rtDocument.ReplaceSpellingWord(this.lstSuggestions.SelectedItem.Text);
                    FindNextMisspelledWord();
                }
            }
        }

        private void btnIgnoreWord_Click(object sender, EventArgs e)
        {
            if (mSpellChecking)
            {
                FindNextMisspelledWord();
            }
        }

        private void btnIgnoreAllInstancesOfWord_Click(object sender, EventArgs e)
        {
            if (mSpellChecking)
            {
                // The word joins mIgnoreList, so the Exists check at 246 skips it for the rest of
                // this check and for later checks in this view.
                mIgnoreList.Add(mCurrentWordCheck);
                FindNextMisspelledWord();
            }
        }

        private void btnAddProject_Click(object sender, EventArgs e)
        {
            if (mSpellChecking)
            {
                // The current word goes to the project dictionary, then the search continues past
                // it.
                Program.AddWordToProjectDictionary(mCurrentWordCheck);
                FindNextMisspelledWord();
            }
        }

        private void btnAddGlobal_Click(object sender, EventArgs e)
        {
            if (mSpellChecking)
            {
                // The current word goes to the global dictionary, then the search continues.
                Program.AddWordToGlobalDictionary(mCurrentWordCheck);
                FindNextMisspelledWord();
            }
        }

        /// <summary>
        /// Each time the panel becomes visible it is restyled for the app theme. Office2007Black
        /// builds the registered "StoryBoxBlack" panel style onto the panel root, three other
        /// themes apply themselves to the panel's control tree, and any other theme name leaves it
        /// unchanged.
        /// </summary>
        private void pnlSpellCheck_VisibleChanged(object sender, EventArgs e)
        {
            if (this.pnlSpellCheck.Visible)
            {
                StyleBuilder style=null;
                switch (Program.appForm.ThemeName) {
                    case "Office2007Black":
                        style = ThemeResolutionService.GetRegisteredControlStyleBuilder(typeof(RadPanel).FullName, typeof(RootRadElement).FullName, "StoryBoxBlack");
                        if (style != null)
                            style.BuildStyle(this.pnlSpellCheck.RootElement);
                        break;
                    case "Office2007Silver":
                        ThemeResolutionService.ApplyThemeToControlTree(pnlSpellCheck, Program.appForm.ThemeName);
                        break;
                    case "Desert":
                        ThemeResolutionService.ApplyThemeToControlTree(pnlSpellCheck, Program.appForm.ThemeName);
                        break;
                    case "OfficeBlue":
                        ThemeResolutionService.ApplyThemeToControlTree(pnlSpellCheck, Program.appForm.ThemeName);
                        break;
                    default :
                        break;

                }
                
            }
        }

        private void miSplit_DropDownOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The title variant of split is offered only when text is selected.
            miSplitSelectionAsTitle.Enabled = rtDocument.SelectionLength > 0;
        }

        private void miSplitAtSelection_Click(object sender, EventArgs e)
        {
            // An empty title splits at the caret.
            Split("");
        }

        private void miSplitSelectionAsTitle_Click(object sender, EventArgs e)
        {
            // The selected text becomes the title and is removed first, so the split point is
            // where that text began.
            string title = rtDocument.SelectedText;
            rtDocument.SelectedText = "";
            Split(title);

        }

        /// <summary>
        /// Moves everything from the caret to the end into a new child document. It selects that
        /// tail, captures it as RTF, deletes it, then restores the caret and scroll. For example,
        /// with TextLength 1000 and the caret at 400, characters 400 to 999 are moved.
        /// </summary>
        private void Split(string title)
        {
            // The scroll value is saved because selecting and deleting the tail moves the view.
            int SaveScroll = rtDocument.CustomScrollBar.Value;
            int pos = rtDocument.SelectionStart;

            rtDocument.Select(rtDocument.SelectionStart, rtDocument.TextLength - rtDocument.SelectionStart);
            string txt = rtDocument.SelectedRtf;
            rtDocument.SelectedText = "";

            rtDocument.SelectionStart = pos;
            rtDocument.CustomScrollBar.Value = SaveScroll;

            // The new document is built from the title, the RTF tail and this view's m_sbDocument.
            SBDocument splitchild = Program.appForm.AddNewDocumentFromSplit(title, txt, m_sbDocument);

            if (splitchild == null)
            {
                // SelectionStart was reset to pos at 395, so the tail is put back exactly where it
                // was removed.
                rtDocument.SelectedRtf = txt;
                Program.appForm.ShowMessageBox("An error occurred trying to create the new document.", "Split Document Error", MessageBoxButtons.OK);
            }

        }

        #region Storyboard
        private void miClearSBBackImage_Click(object sender, EventArgs e)
        {
            // Clearing the image also turns off the default theme image.
            Program.StoryBoardDefaultThemeImage = false;
            Program.StoryBoardBackgroundImage = "";
        }

        private void miSetSBBackgroundImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog picFile = new System.Windows.Forms.OpenFileDialog();
            picFile.Filter = "Image File (*.png, *.bmp, *.jpg)|*.png;*.bmp;*.jpg";
            // The dialog opens in the backgrounds folder under the application's startup path.
            picFile.InitialDirectory = System.Windows.Forms.Application.StartupPath + @"\backgrounds";
            if (picFile.ShowDialog() == DialogResult.OK)
            {
                Program.StoryBoardDefaultThemeImage = false;
                Program.StoryBoardBackgroundImage = picFile.FileName;
            }

        }
        private void miDefaultSBBackgroundImage_Click(object sender, EventArgs e)
        {
            // Toggles the default theme image, and the menu check mirrors the new value.
            Program.StoryBoardDefaultThemeImage = !Program.StoryBoardDefaultThemeImage;
            miDefaultSBBackgroundImage.IsChecked = Program.StoryBoardDefaultThemeImage;
        }

        /// <summary>
        /// A Tag of "dated" creates a plain Document titled with today's short date. Any other Tag
        /// must be a boxed DocumentTypes value, or the cast at 445 throws. The child is added under
        /// BaseDocument.
        /// </summary>
        private void OnAddChildDocument(object sender, EventArgs e)
        {
            Object t = ((RadItem)sender).Tag;
            SBDocument.DocumentTypes doctype = SBDocument.DocumentTypes.Document;
            String title = "";
            if (t.ToString() == "dated")
            {
                DateTime time = System.DateTime.Now;
                title = time.Date.ToShortDateString();
            }
            else
            {
                doctype = (SBDocument.DocumentTypes)((RadItem)sender).Tag;

            }
            Program.appForm.AddNewDocumentToParent(title,doctype, this.BaseDocument);
            
        }

        /// <summary>
        /// Removes every item above miStoryBoardSeparator, so the separator must remain in the
        /// menu. Each new item is then inserted at index 0, so the last one inserted ends up on
        /// top. For a Story the order from the top is Act, Chapter, Scene, Document.
        /// </summary>
        private void storyboardPnlContextMenu_DropDownOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            while (this.storyboardPnlContextMenu.Items[0] != this.miStoryBoardSeparator)
                this.storyboardPnlContextMenu.Items.RemoveAt(0);
            RadMenuItem dmi = null;
            dmi  =Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Document,OnAddChildDocument);
            if (dmi != null) this.storyboardPnlContextMenu.Items.Insert(0, dmi);

            // DocumentType is compared as a short, so each enum case is cast to short.
            switch (this.BaseDocument.DocumentType)
            {
                case (short)SBDocument.DocumentTypes.Act:
                    dmi = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Scene, OnAddChildDocument);
                    if (dmi != null) this.storyboardPnlContextMenu.Items.Insert(0, dmi);

                    dmi = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Chapter, OnAddChildDocument);
                    if (dmi != null) this.storyboardPnlContextMenu.Items.Insert(0, dmi);
                    break;

                case (short)SBDocument.DocumentTypes.Story:
                    dmi = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Scene, OnAddChildDocument);
                    if (dmi != null) this.storyboardPnlContextMenu.Items.Insert(0, dmi);

                    dmi = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Chapter, OnAddChildDocument);
                    if (dmi != null) this.storyboardPnlContextMenu.Items.Insert(0, dmi);

                    dmi = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Act, OnAddChildDocument);
                    if (dmi != null) this.storyboardPnlContextMenu.Items.Insert(0, dmi);
                    break;
                case (short)SBDocument.DocumentTypes.Chapter:
                    dmi = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Scene, OnAddChildDocument);
                    if (dmi != null) this.storyboardPnlContextMenu.Items.Insert(0, dmi);
                    break;
                case (short)SBDocument.DocumentTypes.Character:
                case (short)SBDocument.DocumentTypes.CharacterRoot:
                    dmi = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Character, OnAddChildDocument);
                    if (dmi != null) this.storyboardPnlContextMenu.Items.Insert(0, dmi);
                    break;
                case (short)SBDocument.DocumentTypes.Location:
                case (short)SBDocument.DocumentTypes.LocationRoot:
                    dmi = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Location, OnAddChildDocument);
                    if (dmi != null) this.storyboardPnlContextMenu.Items.Insert(0, dmi);
                    break;
                case (short)SBDocument.DocumentTypes.Item:
                case (short)SBDocument.DocumentTypes.ItemRoot:
                    dmi = Program.appForm.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Item, OnAddChildDocument);
                    if (dmi != null) this.storyboardPnlContextMenu.Items.Insert(0, dmi);
                    break;
            }

            // Syncs the menu check with the current setting each time the menu opens.
            this.miDefaultSBBackgroundImage.IsChecked = Program.StoryBoardDefaultThemeImage;
        }

        #endregion

        private void rtDocument_SelectionChanged(object sender, EventArgs e)
        {
            // lastPosition follows the caret start on every selection change.
            this.lastPosition = rtDocument.SelectionStart;
        }

        /// <summary>
        /// Gets sets the selected state of the document tab
        /// </summary>
        public bool DocumentPageSelected
        {
            get
            {
                return this.tabDocViews.SelectedPage == tabDocument;
            }
            // Only true has an effect: false leaves the current page, and errors from switching
            // are swallowed. After switching, the editor takes focus.
            set
           {
                if (value)
                {
                    try
                    {
                        this.tabDocViews.SelectedPage = tabDocument;
                        rtDocument.Focus();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Gets sets the selected state of the outline tab
        /// </summary>
        public bool OutlinePageSelected
        {
            get
            {
                return this.tabDocViews.SelectedPage == tabOutline;
            }
            // Same pattern as the document tab: only true switches, and the outline grid then
            // takes focus.
            set
            {
                if (value)
                {
                    try
                    {
                        this.tabDocViews.SelectedPage = tabOutline;
                        gvOutline.Focus();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Gets sets the selected state of the storyboard tab
        /// </summary>
        public bool StoryboardPageSelected
        {
            get
            {
                return (this.tabDocViews.SelectedPage == tabStoryboard);
            }
            // Only true switches pages; nothing is focused afterwards.
            set
            {
                if (value)
                {
                    try
                    {
                        this.tabDocViews.SelectedPage = tabStoryboard;
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Gets sets the selected state of the picture tab
        /// </summary>
        public bool PicturePageSelected
        {
            get
            {
                return (this.tabDocViews.SelectedPage == tabPicture);
            }
            // Only true switches pages; errors are swallowed.
            set
            {
                if (value)
                {
                    try
                    {
                        this.tabDocViews.SelectedPage = tabPicture;
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void tabDocViews_PageIndexChanging(object sender, RadPageViewIndexChangingEventArgs e)
        {
        }

        private void tabDocViews_SelectedPageChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs before the page changes. The outline's expansion is recorded while it is still the
        /// page being left. The incoming page's content is loaded on entry, and its index in Pages
        /// is saved to LastView.
        /// </summary>
        private void tabDocViews_SelectedPageChanging(object sender, RadPageViewCancelEventArgs e)
        {
            if (this.tabDocViews.SelectedPage == this.tabOutline)
            {
                this.RecordOutlineExpansion();
            }
            if (e.Page == this.tabOutline)
            {
                LoadOutline();
            }
            else if (e.Page == this.tabStoryboard)
            {
                LoadIndexCards();
                // The scroll bar is set to the stored card size first, then the cards are resized
                // to that same size.
                this.radHScrollBar1.Value = Program.IndexCardSize;
                UpdateCardSize(Program.IndexCardSize);
            }
            else if (e.Page == this.tabPicture)
            {
                pictureBox1.Image = m_sbDocument.Picture;
            }
            if (m_sbDocument != null)
            {
                m_sbDocument.LastView = this.tabDocViews.Pages.IndexOf(e.Page);
            }
        }


        /// <summary>
        /// Load failures are reported with the file name and exception message. On success the
        /// image goes to the SBDocument, and the box shows m_sbDocument.Picture rather than img
        /// itself.
        /// </summary>
        private void mnuPicImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                PictureBox pic = new PictureBox();
                Image img = null;
                try
                {
                    img = Image.FromFile(dlg.FileName);
                }
                catch (Exception ex)
                {
                    Program.appForm.ShowMessageBox("'" + dlg.FileName + "' could not be loaded as a picture: " + ex.Message, "Import Picture", MessageBoxButtons.OK);
                }
                if (img != null)
                {
                    m_sbDocument.SetPicture(img);
                    pictureBox1.Image = m_sbDocument.Picture;
                }
            }
        }

        /// <summary>
        /// Keeps scrlZoom in step with the editor's ZoomFactor, clamping to the scroller's range.
        /// For example, a factor of 5.0 gives 500; with a Maximum of 400 the factor is reset to 4.0
        /// and the scroller set to 400. UpdateZoom runs in finally, even if setting a value throws.
        /// </summary>
        private void rtDocument_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            if (rtDocument.ZoomFactor != (float)scrlZoom.Value / 100)
            {
                try
                {
                    int newPercent = (int)(rtDocument.ZoomFactor * 100);
                    if (newPercent > scrlZoom.Maximum)
                    {
                        newPercent = scrlZoom.Maximum;
                        rtDocument.ZoomFactor = (float)newPercent / 100;
                    }
                    else if (newPercent < scrlZoom.Minimum)
                    {
                        newPercent = scrlZoom.Minimum;
                        rtDocument.ZoomFactor = (float)newPercent / 100;
                    }
                    scrlZoom.Value = newPercent;
                }
                catch
                {
                }
                finally
                {
                    UpdateZoom();
                }
            }

        }

        /// <summary>
        /// Gives outline expanders a flat plus/minus sign 9 by 9 and 2 wide, with no fill or
        /// border. The expander in a first-column data cell also takes that cell's background
        /// colour.
        /// </summary>
        private void gvOutline_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if(e.CellElement is GridGroupExpanderCellElement)
            {
                GridGroupExpanderCellElement element = (GridGroupExpanderCellElement)e.CellElement;
                element.Expander.SignWidth = 2.0f;
            }
            if ( e.CellElement is GridDataCellElement && e.CellElement.ColumnIndex==0) 
            {
                GridDataCellElement element = (GridDataCellElement)e.CellElement;
                if (element.ExpanderItem != null)
                {
                    element.ExpanderItem.BackColor = element.BackColor;
                    element.ExpanderItem.SignGradientStyle = Telerik.WinControls.GradientStyles.Solid;
                    element.ExpanderItem.DrawSignFill = false;
                    element.ExpanderItem.DrawSignBorder = false;
                    element.ExpanderItem.SignStyle = Telerik.WinControls.UI.ExpanderItem.SignStyles.PlusMinus;
                    element.ExpanderItem.SignWidth = 2.0f;
                    element.ExpanderItem.SignSize = new Size(9, 9);
                }
            }
        }

        private void pictureContextMenu_DropDownOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The picture menu takes the app's current theme on each opening.
            pictureContextMenu.ThemeName = Program.appForm.ThemeName;
        }

        private void pnlStoryboard_MouseClick(object sender, MouseEventArgs e)
        {
            this.pnlStoryboard.Focus();
        }

        /// <summary>
        /// Wheel delta is subtracted from the scroll value. For example, value 100 with delta -120
        /// gives 220, capped at Maximum, and a positive delta lowers the value down to Minimum. The
        /// storyboard then scrolls to the new value.
        /// </summary>
        public void pnlStoryboard_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta < 0)
            {
                this.sbStoryboard.Value = Math.Min(this.sbStoryboard.Value + -e.Delta, this.sbStoryboard.Maximum);
            }
            else if (e.Delta > 0)
            {
                this.sbStoryboard.Value = Math.Max(this.sbStoryboard.Value + -e.Delta, this.sbStoryboard.Minimum);
            }
            StartStoryboardScrollTo(this.sbStoryboard.Value);
        }

        private void rtDocument_Enter(object sender, EventArgs e)
        {
            // Marks this editor as the last text box that had focus.
            Program.LastTextFocus = rtDocument;
        }

        private void miOutlineXLS_Click(object sender, EventArgs e)
        {

        }

        private void miOutlinePDF_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Draws a 4-pixel, alpha 200 border in mSelectedCardColor on the bounds of each selected
        /// IndexCard. The pen is disposed after each rectangle.
        /// </summary>
        private void pnlStoryboard_Paint(object sender, PaintEventArgs e)
        {
            foreach (Control c in pnlStoryboard.Controls)
            {
                if (c is IndexCard && ((IndexCard)c).IsSelected)
                {
                    Rectangle rect = new Rectangle(c.Location, c.Size);
                    using (Pen pen = new Pen(Color.FromArgb(200, mSelectedCardColor), 4))
                        e.Graphics.DrawRectangle(pen, rect);
                }
            }
        }

        /// <summary>
        /// A delegate that takes a RichTextBoxEx and returns an int.
        /// </summary>
        private delegate int DoWordcountDelagate(RichTextBoxEx text);

    }
}
