/*
 * Drives the shared main form's document view and its RichTextBoxEx, then checks results both in
 * the editor and in the project file through App.Query, which opens a separate connection and so
 * sees only what a save has already written. Most tests begin with NewScene, which makes a fresh
 * project and opens document 8 with given text. The last few tests build a standalone
 * RichTextBoxEx instead. Modal message boxes are answered ahead of time with App.Answer, armed
 * before the call that may show one, so a test never waits on a dialog.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using storybox;
using Telerik.WinControls.UI;
using Xunit;

namespace StoryBox.Tests
{
    /// <summary>
    /// The editor's menu actions, run on the Scene (id 8) of a new project through the main form's
    /// document view. Menu handlers are private, so they are called by name.
    /// </summary>
    public class EditorTests
    {
        /// <summary>
        /// Reading this goes through App.Form, which starts the program on first use, so it is
        /// valid in any test.
        /// </summary>
        private static DocumentView View
        {
            get { return App.Form.ActiveDocView; }
        }

        private static RichTextBoxEx Editor
        {
            get { return View.rtDocument; }
        }

        /// <summary>
        /// Returns the project file's path so the caller can query it. The text is set after
        /// OpenDocument so it replaces whatever document 8 loaded.
        /// </summary>
        private static string NewScene(string text)
        {
            App.Form.Show();
            string file = App.NewProject();
            App.Form.OpenDocument(8);
            Editor.Text = text;
            return file;
        }

        /// <summary>
        /// The id is joined straight into the SQL, so only integers belong here.
        /// </summary>
        private static string Body(string file, int id)
        {
            return (string)App.Query(file, "select body from documents where id = " + id);
        }

        [Fact]
        public void SwitchingSavesTheBodyAndRestoresSelectionAndScroll()
        {
            // Sixty lines give the editor enough text to scroll.
            string text = "";
            for (int i = 0; i < 60; i++)
            {
                text += "Line " + i + " of the scene.\n";
            }
            string file = NewScene(text);
            Editor.Select(300, 4);
            Editor.ScrollToChar(200);
            int top = Editor.GetCharIndexFromPosition(new Point(0, 0));
            Assert.InRange(top, 180, 200);
            // Leaving document 8 is expected to write both its body and its scroll position to the
            // file.
            App.Form.OpenDocument(7);
            Assert.Contains("Line 59", Body(file, 8));
            Assert.Equal((long)top, App.Query(file, "select scrollpos from documents where id = 8"));
            App.Form.OpenDocument(8);
            Assert.Equal(300, Editor.SelectionStart);
            Assert.Equal(4, Editor.SelectionLength);
            Assert.Equal(top, Editor.GetCharIndexFromPosition(new Point(0, 0)));
            App.Form.CloseProject();
            App.Form.OpenProject(file);
            // The autosave timer's save of the reopened document leaves the view where it was.
            View.SaveDocument();
            Assert.Equal(top, Editor.GetCharIndexFromPosition(new Point(0, 0)));
        }

        [Fact]
        public void AFailedSaveIsReported()
        {
            // The trigger aborts every update of documents with the text 'disk full', so the save
            // must fail.
            string file = NewScene("Unsaved words.");
            App.Query(file, "create trigger nosave before update on documents begin select raise(abort, 'disk full'); end");
            System.IO.StringWriter errors = new System.IO.StringWriter();
            System.IO.TextWriter stderr = Console.Error;
            // Standard error is captured to check that the failure text is written there.
            Console.SetError(errors);
            App.Answer(DialogResult.OK);
            View.SaveDocument();
            Console.SetError(stderr);
            App.Query(file, "drop trigger nosave");
            // A command that failed cannot run again, so the cached ones are made anew.
            Program.projectConnection = Program.projectConnection;
            Assert.Contains("disk full", errors.ToString());
        }

        [Fact]
        public void TypingIsSavedByTheTimerAndFormatsAndQuotesSurviveReopening()
        {
            // Starting empty means the typed characters make up the whole text.
            string file = NewScene("");
            Program.Project.SmartQuotes = true;
            Editor.SelectedText = "She said ";
            foreach (char c in "\"hi\" and it's bold.")
            {
                // Every key passes through the private OnKeyPress, but for straight quotes and
                // apostrophes the test inserts nothing itself, so the curly marks expected below
                // can only come from OnKeyPress.
                App.Call(Editor, "OnKeyPress", new KeyPressEventArgs(c));
                if (!c.Equals('"') && !c.Equals('\''))
                {
                    Editor.SelectedText = c.ToString();
                }
            }
            Assert.Equal("She said \u201Chi\u201D and it\u2019s bold.", Editor.Text);
            // There is no explicit save: messages are pumped for up to five seconds so the
            // autosave timer can write the body.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!Body(file, 8).Contains("bold") && DateTime.Now < end)
            {
                Application.DoEvents();
            }
            Assert.Contains("bold", Body(file, 8));

            // Bold, italics and right alignment go on 'bold' only, and the close and reopen check
            // that all three were stored.
            Editor.Select(Editor.Text.IndexOf("bold"), 4);
            View.ToggleBold();
            View.ToggleItalics();
            App.Handle(View, "rightToolStripMenuItem_Click");
            App.Form.CloseProject();
            App.Form.OpenProject(file);

            Assert.Equal(8, View.BaseDocument.ID);
            Assert.Equal("She said \u201Chi\u201D and it\u2019s bold.", Editor.Text);
            Editor.Select(Editor.Text.IndexOf("bold"), 4);
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, Editor.SelectionFont.Style);
            Assert.Equal(HorizontalAlignment.Right, Editor.SelectionAlignment);
            // Six words: She, said, hi, and, it's, bold.
            Assert.Equal(6, View.WordCount);
            Assert.Equal(6, Program.Project.TotalWordCount);
        }

        [Fact]
        public void FontMenuDefaultFontAndPlainPaste()
        {
            NewScene("Some words to format.");
            // Applying the default font must not change the text.
            View.UpdateDocumentWithDefaultFont();
            Assert.Equal("Some words to format.", Editor.Text);
            // Bold covers 5 to 9 ('words'), while face and size cover 0 to 9, so 'words' carries
            // all three.
            Editor.Select(5, 5);
            View.ToggleBold();
            Editor.Select(0, 10);
            Editor.SetSelectionFont("DejaVu Sans");
            Editor.SetSelectionFontSize(20);
            Editor.Select(5, 5);
            Assert.Equal(new Font("DejaVu Sans", 20, FontStyle.Bold), Editor.SelectionFont);
            // The handler is expected to reset the still-selected 'words' to Program.DocumentFont,
            // dropping bold, face and size.
            App.Handle(View, "miApplyDefaultFont_Click");
            Assert.Equal(Program.DocumentFont, Editor.SelectionFont);

            Assert.True(Editor.PasteRTFAsPlainText);
            Clipboard.SetText("pasted");
            // With the caret at the end, the plain clipboard text is expected to land right after
            // 'format.'.
            Editor.Select(Editor.TextLength, 0);
            App.Handle(View, "pasteToolStripMenuItem_Click");
            Assert.EndsWith("format.pasted", Editor.Text);
        }

        [Fact]
        public void SplitMovesTheTailToANewChildOrPutsItBack()
        {
            string file = NewScene("Kept part. Moved part.");
            // 'Moved' starts at index 11. Splitting as title moves it and the rest into a new
            // child of 8 titled 'Moved', leaving 'Kept part. ' behind.
            Editor.Select(11, 5);
            App.Handle(View, "miSplitSelectionAsTitle_Click");
            Assert.Equal("Kept part. ", Editor.Text);
            SBDocument child = Program.Project.OpenDocument(Program.Project.GetChildrenOf(8)[0]);
            Assert.Equal("Moved", child.Title);
            Assert.Contains(" part.", Body(file, child.ID));

            // A trigger makes the insert of the new document do nothing, so no child is made.
            Exec("create trigger no_insert before insert on documents begin select raise(ignore); end");
            // With the insert ignored, the split at 5 must give the tail back: the text stays the
            // same apart from trailing newlines, and no second child appears.
            Editor.Select(5, 0);
            App.Answer(DialogResult.OK);
            App.Handle(View, "miSplitAtSelection_Click");
            Exec("drop trigger no_insert");
            Assert.Equal("Kept part. ", Editor.Text.TrimEnd('\n'));
            Assert.Single(Program.Project.GetChildrenOf(8));
        }

        [Fact]
        public void FindReplaceInTheDocumentAndSearchTheProject()
        {
            string file = NewScene("A cat and a cat.");
            // Document 7 gets text without 'cat', so the project search below finds 'animals' only
            // there.
            App.Form.OpenDocument(7);
            Editor.Text = "No animals here.";
            App.Form.OpenDocument(8);
            // The first 'cat' starts at 2 and is selected. SearchNext moves to the second one at
            // 12, and SearchPrevious goes back to 2.
            Assert.Equal(2, View.StartSearch("cat"));
            Assert.Equal("cat", Editor.SelectedText);
            Assert.Equal(12, View.SearchNext());
            View.SearchPrevious();
            Assert.Equal(2, Editor.SelectionStart);
            // Replace All reads its replacement from the main form's private txtReplace box.
            App.Field<ToolStripTextBox>(App.Form, "txtReplace").Text = "dog";
            App.Handle(View, "mnuReplaceAll_Click");
            Assert.Equal("A dog and a dog.", Editor.Text);

            // The hit is listed by its path. Selecting it must open document 7 with the match
            // selected, and the check on document 8 shows that the replacement was saved when the
            // view left it.
            App.Form.Search("animals");
            ListBox results = App.Field<ListBox>(App.Form, "lstSearchResults");
            Assert.Single(results.Items);
            Assert.Equal("Story\\Chapter", results.Items[0]);
            results.SelectedIndex = 0;
            Assert.Equal(7, View.BaseDocument.ID);
            Assert.Equal("animals", Editor.SelectedText);
            Assert.Contains("dog", Body(file, 8));
        }

        [Fact]
        public void SelectionBecomesATagAnEntryAndNotes()
        {
            string file = NewScene("Anna met Bob.");
            // 'Anna' becomes a tag on the document, a global tag, and a new entry titled Anna
            // under the Characters folder.
            Editor.Select(0, 4);
            App.Handle(View, "addTagToolStripMenuItem_Click");
            App.Handle(View, "addCharacterToolStripMenuItem_Click");
            Assert.Contains("Anna", View.BaseDocument.Tags);
            Assert.Contains("Anna", Program.Project.GlobalTags);
            int anna = Program.Project.GetChildrenOf((int)SBProject.Folders.Characters)[0];
            Assert.Equal("Anna", Program.Project.OpenDocument(anna).Title);
            // The notes get RTF with a bold 'Tall', so the later append can be checked to keep
            // existing formatting.
            Program.Project.OpenDocument(anna).Notes = @"{\rtf1\ansi \b Tall\b0\par}";

            ToolStripMenuItem strip = new ToolStripMenuItem();
            int clicks = 0;
            // On a plain ToolStripMenuItem, the built entry must run the given handler exactly
            // once when clicked.
            DocumentView.BuildAddToMenu(strip, SBDocument.DocumentTypes.Character, (s, e) => clicks++);
            strip.DropDownItems[0].PerformClick();
            Assert.Equal(1, clicks);

            RadMenuItem addTo = new RadMenuItem();
            // On a RadMenuItem, entries are titled by folder and title. The handler then appends
            // the selection 'Bob' (9, 3) to Anna's notes after a '---' line.
            DocumentView.BuildAddToMenu(addTo, SBDocument.DocumentTypes.Character, (s, e) => App.Call(View, "addToDocumentToolStripMenuItem_Click", s, e));
            Assert.Equal("Characters\\Anna", addTo.Items[0].Text);
            Editor.Select(9, 3);
            App.Call(View, "addToDocumentToolStripMenuItem_Click", addTo.Items[0], EventArgs.Empty);
            RichTextBoxEx notes = new RichTextBoxEx();
            notes.SetRTF(Program.Project.OpenDocument(anna).Notes);
            Assert.EndsWith("---\nBob", notes.Text.TrimEnd('\n'));
            notes.Select(0, 4);
            // 'Tall' must stay bold after the append.
            Assert.True(notes.SelectionFont.Bold);
        }

        [Fact]
        public void ZoomAndLinks()
        {
            NewScene("See http://example.com/");
            // The zoom bar holds a percent, so 150 is expected to give a ZoomFactor of 1.5.
            App.Field<RadHScrollBar>(View, "scrlZoom").Value = 150;
            View.UpdateZoom();
            Assert.Equal(1.5f, Editor.ZoomFactor);
            // A clicked link must switch the main form's view tabs to the browser tab.
            App.Call(View, "rtDocument_LinkClicked", Editor, new LinkClickedEventArgs("http://example.com/a%20b"));
            Assert.Same(App.Field<TabPage>(App.Form, "tabBrowser"), App.Field<TabControl>(App.Form, "tabViews").SelectedTab);
        }

        [Fact]
        public void CountWordsSkipsLonePunctuation()
        {
            // Eight words: It's, a, well-known, fact, really, yes, 42, words. The lone hyphen and
            // the em dash are not counted.
            RichTextBoxEx editor = new RichTextBoxEx();
            editor.Text = "It's a well-known fact - really! \u2014 yes.\n\n42 words";
            Assert.Equal(8, editor.CountWords());
        }

        [Fact]
        public void SpellingWordSearchGoesOnAfterAReplacement()
        {
            // Apostrophes and hyphens stay inside a word. Replacing 'teh' with 'the' keeps the
            // search going, so 'cat's' is found at 4, and an empty string marks the end.
            RichTextBoxEx editor = new RichTextBoxEx();
            editor.Text = "teh cat's o'clock, x-ray";
            editor.ResetSpellingWordSearch(0);
            Assert.Equal("teh", editor.GetNextSpellingWord());
            editor.ReplaceSpellingWord("the");
            Assert.Equal("cat's", editor.GetNextSpellingWord());
            Assert.Equal(4, editor.SpellingWordStart);
            Assert.Equal("o'clock", editor.GetNextSpellingWord());
            Assert.Equal("x-ray", editor.GetNextSpellingWord());
            Assert.Equal("", editor.GetNextSpellingWord());
            Assert.Equal("the cat's o'clock, x-ray", editor.Text);
        }

        [Fact]
        public void SetFontStyleTogglesOneStyleAndKeepsTheOthers()
        {
            // 'one' is italic in the default font, and 'two' is underlined DejaVu Serif 14.
            // Bolding 0 to 7 adds Bold to each run's own style, keeping its face and size; a
            // second call on the now all-bold range removes Bold again.
            RichTextBoxEx editor = new RichTextBoxEx();
            editor.Text = "one two";
            editor.Select(0, 3);
            editor.SelectionFont = new Font(editor.Font, FontStyle.Italic);
            editor.Select(4, 3);
            editor.SelectionFont = new Font("DejaVu Serif", 14, FontStyle.Underline);
            editor.Select(0, 7);
            editor.SetFontStyle(FontStyle.Bold);
            editor.Select(0, 3);
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, editor.SelectionFont.Style);
            editor.Select(4, 3);
            Assert.Equal(new Font("DejaVu Serif", 14, FontStyle.Bold | FontStyle.Underline), editor.SelectionFont);
            editor.Select(0, 7);
            editor.SetFontStyle(FontStyle.Bold);
            editor.Select(4, 3);
            Assert.Equal(FontStyle.Underline, editor.SelectionFont.Style);
        }

        [Fact]
        public void RtfKeepsCharactersAboveLatin1AndAddsNoLine()
        {
            // Each text must round-trip through Rtf and SetRTF unchanged, including characters
            // above Latin-1, a trailing newline and empty text.
            foreach (string text in new[] { "\u201Cquote\u201D \u2014 caf\u00e9\nend", "two\nlines\n", "" })
            {
                RichTextBoxEx editor = new RichTextBoxEx();
                editor.Text = text;
                RichTextBoxEx copy = new RichTextBoxEx();
                copy.SetRTF(editor.Rtf);
                Assert.Equal(text, copy.Text);
            }
        }

        /// <summary>
        /// Runs the SQL on the program's own open connection, unlike App.Query.
        /// </summary>
        private static void Exec(string sql)
        {
            using (SQLiteCommand cmd = Program.projectConnection.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
