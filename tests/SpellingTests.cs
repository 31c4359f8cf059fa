/*
 * Drives the document view's spell-check panel, project dictionary and thesaurus menu through
 * private handlers reached by reflection (App.Call, App.Field), then checks the selection, the
 * replaced text and the text of any message box. The UI tests first call OpenScene, which fills
 * the shared view field that Click and the assertions use; Dispose hides the main form after each
 * test. The thesaurus tests write tiny MyThes files to temp folders, convert and load them with
 * the Thesaurus type created by reflection, and look words up directly, one of them through a
 * small Hunspell dictionary.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NHunspell;
using storybox;
using Telerik.WinControls.UI;
using Xunit;

namespace StoryBox.Tests
{
    public class SpellingTests : IDisposable
    {
        /// <summary>
        /// Set by OpenScene; Click uses it as both target and sender, so Click only works after
        /// OpenScene in the same test.
        /// </summary>
        private DocumentView view;

        /// <summary>
        /// Shows the main form (the spell panel is visible only on a shown form) and the new
        /// project's scene with the text, as a double-click on it does.
        /// </summary>
        private RichTextBoxEx OpenScene(string text)
        {
            App.Form.Show();
            // DoEvents lets the form finish showing before the new project is opened in it.
            Application.DoEvents();
            App.NewProject();
            // 8 is the scene's ID in a new project.
            App.Form.OpenDocument(8);
            view = App.Form.ActiveDocView;
            view.rtDocument.Text = text;
            return view.rtDocument;
        }

        public void Dispose()
        {
            App.Form.Hide();
        }

        /// <summary>
        /// Runs a menu or button handler of the view; a message box it shows is closed and its
        /// text returned (null when none shows).
        /// </summary>
        private string Click(string handler)
        {
            string text = null;
            // The handler runs synchronously, and a message box runs its own message loop, so the
            // Tick fires while the box is open; every 50 ms it looks for the box, reads its text
            // and closes it, which lets App.Call return. If no modal form appears, text stays
            // null.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    // Only a modal form is taken, so the main form, shown with Show, is never
                    // closed here.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (box != null)
                    {
                        text = App.Field<string>(box, "msgbox_text");
                        box.Close();
                    }
                };
                timer.Start();
                App.Call(view, handler, view, EventArgs.Empty);
            }
            return text;
        }

        [Fact]
        public void SpellCheckSelectsTheWordWithSuggestionsAndChangeReplacesIt()
        {
            RichTextBoxEx rt = OpenScene("The brwon fox sleeps.");
            // Start 10 and length 11 select "fox sleeps.", which has no misspelling, so the check
            // ends with the no-errors box.
            rt.Select(10, 11);
            Assert.Equal("No errors found.", Click("spellCheckMenuItem_Click"));
            // With an empty selection the check stops on "brwon" without any box, leaving the word
            // selected and "brown" chosen in the suggestion list.
            rt.Select(0, 0);
            Assert.Null(Click("spellCheckMenuItem_Click"));
            Assert.Equal("brwon", rt.SelectedText);
            Assert.Equal("brown", App.Field<RadListControl>(view, "lstSuggestions").SelectedItem.Text);
            // Changing fixes the only error, so the completion box follows.
            Assert.Equal("Spellcheck complete.", Click("btnChangeSpellingWord_Click"));
            Assert.Equal("The brown fox sleeps.", rt.Text);
        }

        [Fact]
        public void IgnoreSkipsOneOccurrenceAndIgnoreAllTheRest()
        {
            // "teh" is at 0 and 9, "zorp" at 4 and 13; Ignore moves from the first "teh" to "zorp"
            // at 4, and Ignore All on "zorp" skips the one at 13, so the next stop is the "teh" at
            // 9.
            RichTextBoxEx rt = OpenScene("teh zorp teh zorp");
            Click("spellCheckMenuItem_Click");
            Click("btnIgnoreWord_Click");
            Assert.Equal(4, rt.SelectionStart);
            Click("btnIgnoreAllInstancesOfWord_Click");
            Assert.Equal(9, rt.SelectionStart);
            // Ignoring the last "teh" leaves only the ignored "zorp", so the check completes.
            Assert.Equal("Spellcheck complete.", Click("btnIgnoreWord_Click"));
        }

        [Fact]
        public void ProjectDictionaryWordPassesAfterReopeningOnlyInThatProject()
        {
            OpenScene("Zorblat smiled.");
            string file = Program.CurrentProjectFileName;
            Click("spellCheckMenuItem_Click");
            // Adding the only unknown word to the project dictionary ends the check.
            Assert.Equal("Spellcheck complete.", Click("btnAddProject_Click"));
            App.Form.OpenProject(file);
            // Reopening the same project file still accepts the word, while a new project rejects
            // it.
            Assert.True(Program.CheckSpelling("Zorblat"));
            App.NewProject();
            Assert.False(Program.CheckSpelling("Zorblat"));
        }

        [Fact]
        public void ThesaurusMenuReplacesTheWholeWordOrSaysItIsUnavailable()
        {
            RichTextBoxEx rt = OpenScene("The quick fox.");
            // The caret sits inside "quick" (q is at 4) with nothing selected; the synonyms menu
            // still heads with the whole word and the replacement swaps all of it.
            rt.Select(6, 0);
            App.Call(view, "radContextMenu1_DropDownOpening", view, new CancelEventArgs());
            RadMenuItem synonyms = App.Field<RadMenuItem>(view, "synonymsMenuItem");
            Assert.Equal("quick", synonyms.Items[0].Text);
            Telerik.WinControls.RadItem fast = ((RadMenuItem)synonyms.Items.First(i => i.Text == "speedy")).Items.First(i => i.Text == "fast (similar term)");
            App.Call(view, "synonymMenuItem_Click", fast, EventArgs.Empty);
            Assert.Equal("The fast fox.", rt.Text);

            PropertyInfo loaded = typeof(Program).GetProperty("ThesaurusLoaded");
            // The property is static, hence the null target; the finally restores it so later
            // tests see a loaded thesaurus.
            loaded.SetValue(null, false);
            try
            {
                App.Call(view, "radContextMenu1_DropDownOpening", view, new CancelEventArgs());
                Assert.Equal("Thesaurus Unavailable", synonyms.Text);
                Assert.False(synonyms.Enabled);
            }
            finally
            {
                loaded.SetValue(null, true);
            }
        }

        /// <summary>Converts a MyThes text file written in a temp folder and returns the thesaurus.</summary>
        private static object ConvertThesaurus(string name, string text)
        {
            // A GUID-named folder per call keeps runs from sharing files.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "spelltest-" + Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(dir, name + ".dat"), text);
            // The true argument lets Activator use a non-public constructor.
            object thes = Activator.CreateInstance(typeof(Program).Assembly.GetType("storybox.Thesaurus"), true);
            string cwd = Environment.CurrentDirectory;
            // Convert is given a bare file name, so the current directory is switched to the temp
            // folder for it and restored in the finally, since it is process-wide.
            Environment.CurrentDirectory = dir;
            try
            {
                Assert.True((bool)App.Call(thes, "Convert", name + ".dat"));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
            return thes;
        }

        [Fact]
        public void ConvertKeepsMeaningsOfTheFirstHeadwordAndLoadReopensThem()
        {
            // "quick" has two meanings and "Quick" repeats it in another case; the test expects
            // only the first headword's meanings to survive and lookup to ignore case, each
            // meaning described by its first term.
            ConvertThesaurus("spelltest", "UTF-8\nquick|2\n(adj)|fast|speedy\n(adj)|nimble\nQuick|1\n(noun)|dup\n");
            // A fresh instance shows that Load reads the converted data rather than state kept in
            // the converting object.
            object thes = Activator.CreateInstance(typeof(Program).Assembly.GetType("storybox.Thesaurus"), true);
            Assert.True((bool)App.Call(thes, "Load", "spelltest.thes"));
            ThesResult result = (ThesResult)App.Call(thes, "Lookup", "QUICK");
            Assert.Equal(new[] { "fast", "nimble" }, result.Meanings.Select(m => m.Description));
            Assert.Equal(new[] { "fast", "speedy" }, result.Meanings[0].Synonyms);
            Assert.Null(App.Call(thes, "Lookup", "slow"));
            // Loading again opens a new connection; lookups run on it.
            Assert.True((bool)App.Call(thes, "Load", "spelltest.thes"));
            Assert.NotNull(App.Call(thes, "Lookup", "quick"));
        }

        /// <summary>
        /// Debian's en_US dictionary has no morphology, so Generate finds nothing there and a stem
        /// match is dropped; a tiny dictionary with a past-tense rule shows the stem path.
        /// </summary>
        [Fact]
        public void LookupThroughAStemGivesSynonymsInTheWordsForm()
        {
            // The affix file gives flag D an "ed" suffix tagged is:past and the .dic marks walk
            // and stroll with it, so "walked" stems to "walk" and its synonyms are put into the
            // past; "amble" has no entry, so only "strolled" is expected.
            object thes = ConvertThesaurus("stemtest", "UTF-8\nwalk|1\n(verb)|stroll|amble\n");
            string dir = Path.GetTempPath();
            File.WriteAllText(Path.Combine(dir, "stemtest.aff"), "SET UTF-8\nSFX D Y 1\nSFX D 0 ed . is:past\n");
            File.WriteAllText(Path.Combine(dir, "stemtest.dic"), "2\nwalk/D\tpo:verb\nstroll/D\tpo:verb\n");
            using (Hunspell hunspell = new Hunspell(Path.Combine(dir, "stemtest.aff"), Path.Combine(dir, "stemtest.dic")))
            {
                ThesResult result = (ThesResult)App.Call(thes, "Lookup", "walked", hunspell);
                Assert.Equal("stroll", result.Meanings.Single().Description);
                Assert.Equal(new[] { "strolled" }, result.Meanings.Single().Synonyms);
            }
        }
    }
}
