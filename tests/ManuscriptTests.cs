using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using storybox;
using Xunit;

namespace StoryBox.Tests
{
    /// <summary>The Tools menu: versions, compiled manuscript, HTML export, statistics.</summary>
    public class ManuscriptTests
    {
        /// <summary>Types the text into the document's view and saves it as the view does.</summary>
        private static void Write(int id, string text)
        {
            App.Form.OpenDocument(id);
            App.Form.ActiveDocView.rtDocument.Text = text;
            App.Form.ActiveDocView.SaveDocument();
        }

        /// <summary>Makes one of the program's own classes.</summary>
        private static object New(string type)
        {
            return Activator.CreateInstance(typeof(frmMain).Assembly.GetType("storybox." + type));
        }

        /// <summary>Joins the RTF documents as the manuscript does, the first one being the header.</summary>
        private static string Merge(params string[] rtfs)
        {
            object merger = New("RTFMerger");
            foreach (string rtf in rtfs)
            {
                App.Call(merger, "AddDocument", rtf);
            }
            return (string)App.Call(merger, "GetDocument");
        }

        /// <summary>Runs Tools > Save Version and presses the button of its dialog, ticking Retain first if asked.</summary>
        private static void SaveVersion(string button, bool retain = false)
        {
            App.RunDialog<storybox.SaveVersion>("miSaveVersion_Click", dialog => App.Field<CheckBox>(dialog, "chkRetain").Checked = retain, button);
        }

        [Fact]
        public void RestoringAVersionBringsBackTheEarlierText()
        {
            string file = App.NewProject();
            Write(8, "first words");
            SaveVersion("btnSave");
            Write(8, "later words");
            App.Form.RestoreVersion(Program.Project.GetVersions()[0].ID);
            App.Form.OpenDocument(8);
            Assert.Equal("first words", App.Form.ActiveDocView.rtDocument.Text.Trim());
            App.Form.CloseProject();
            Assert.Contains("first words", Convert.ToString(App.Query(file, "select body from documents where id = 8")));
        }

        [Fact]
        public void ManuscriptJoinsTheIncludedDocumentsInOrderAndFollowsTheirBodies()
        {
            App.NewProject();
            App.Form.AddNewDocumentToParent("B", SBDocument.DocumentTypes.Scene, Program.Project.OpenDocument(7));
            App.Form.AddNewDocumentToParent("C", SBDocument.DocumentTypes.Scene, Program.Project.OpenDocument(7));
            App.Form.AddNewDocumentToParent("Two", SBDocument.DocumentTypes.Chapter, Program.Project.OpenDocument(1));
            App.Form.AddNewDocumentToParent("D", SBDocument.DocumentTypes.Scene, Program.Project.OpenDocument(11));
            Write(8, "Anna");
            Write(9, "Bert");
            Write(10, "Cut");
            Write(12, "Dora");
            Program.Project.OpenDocument(10).Include = false;
            Program.Project.OpenDocument(10).SaveSettings();

            App.Handle(App.Form, "miManuscript_Click");
            RichTextBox view = App.Field<RichTextBox>(App.Field<object>(App.Form, "m_manuscript"), "richTextBox1");
            Assert.Equal("Anna # Bert Dora", Regex.Replace(view.Text, @"\s+", " ").Trim());
            // The Story folder's empty body is left out, so the first chapter starts with no break.
            Assert.StartsWith("Anna", view.Text);
            Write(12, "Dora again");
            Assert.EndsWith("Dora again", view.Text.TrimEnd());
            App.Form.CloseProject();
        }

        /// <summary>
        /// Centred paragraphs share one class; the indent is written in points (720 twips = 36pt);
        /// neither the font table nor the editor's generator name shows as text.
        /// </summary>
        [Fact]
        public void HtmlExportWritesThePageAndTheStyleSheetOfItsParagraphs()
        {
            App.NewProject();
            SBDocument scene = Program.Project.OpenDocument(8);
            scene.Body = @"{\rtf1\ansi{\fonttbl{\f0 Times;}}{\*\generator Mono RichTextBox;}\pard\qc Title\par\pard\fi720 Once upon a time.\par\pard\qc The End\par}";
            scene.SaveDocument();
            string html = Path.ChangeExtension(App.NewFileName("export"), ".html");
            App.Form.ExportHTML(8, html);
            App.Form.CloseProject();

            string page = File.ReadAllText(html);
            string css = File.ReadAllText(Path.ChangeExtension(html, ".css"));
            Assert.Contains("href=\"" + Path.GetFileNameWithoutExtension(html) + ".css\"", page);
            string centred = Regex.Match(page, "<p class=\"(sb\\d+)\"><span>Title</span>").Groups[1].Value;
            string indented = Regex.Match(page, "<p class=\"(sb\\d+)\"><span>Once upon a time.</span>").Groups[1].Value;
            Assert.Contains("<p class=\"" + centred + "\"><span>The End</span>", page);
            Assert.Contains("." + centred + " {\r\n\ttext-align: center;", css);
            Assert.Contains("." + indented + " {\r\n\ttext-indent: 36pt;", css);
            Assert.DoesNotContain("Times", page);
            Assert.DoesNotContain("RichTextBox", page);
        }

        [Fact]
        public void StatisticsPageCountsTheWordsOfEachDay()
        {
            string file = App.NewProject();
            Write(8, "one two");
            App.Form.CloseProject();
            App.Query(file, "update daily_word_count set day = '" + DateTime.Today.AddDays(-1).ToShortDateString() + "'");
            App.Form.OpenProject(file);
            Write(8, "one two three four five six seven eight nine");
            App.Handle(App.Form, "miStatistics_Click");
            string page = Program.Project.GetStatisticsPage();
            App.Form.CloseProject();

            Assert.Matches("Total:</td><td[^>]*>9</td>", page);
            Assert.Matches("Average:</td><td[^>]*>4</td>", page);
            Assert.Contains(">2</td>", page);
            Assert.Contains(">7</td>", page);
        }

        /// <summary>
        /// Nothing prunes versions past max_versions_to_keep, so retained ones stay; Cancel saves none.
        /// </summary>
        [Fact]
        public void RetainedVersionsAreKeptPastTheLimitAndCancelSavesNone()
        {
            string file = App.NewProject();
            App.Query(file, "update project_properties set value = '1' where name = 'max_versions_to_keep'");
            SaveVersion("btnSave", false);
            SaveVersion("btnSave", true);
            SaveVersion("btnSave", false);
            SaveVersion("btnCancel", false);
            Assert.Equal(new[] { false, true }, Program.Project.GetVersions().Select(v => v.Retain));
            App.Form.CloseProject();
        }

        /// <summary>
        /// Escaped braces and backslashes stay in the text; a colour table written "\colortbl;" and a
        /// font table joining a document with only a colour table are merged into the tables.
        /// </summary>
        [Fact]
        public void ManuscriptKeepsEscapedCharactersAndMergesEachTable()
        {
            App.NewProject();
            Write(8, @"a {b} c\d");
            App.Handle(App.Form, "miManuscript_Click");
            Assert.Equal(@"a {b} c\d", App.Field<RichTextBox>(App.Field<object>(App.Form, "m_manuscript"), "richTextBox1").Text.Trim());
            App.Form.CloseProject();

            Assert.Contains(@"{\colortbl ;\red255\green0\blue0;}\fs24", Merge(@"{\rtf1\ansi{\fonttbl{\f0 Times;}}{\colortbl ;}\fs24}",
                @"{\rtf1\ansi{\colortbl;\red255\green0\blue0;}\cf1 Red\par}"));
            Assert.StartsWith(@"{\rtf1\ansi{\fonttbl{\f0\fcharset0 Arial;}}{\colortbl ;\red255", Merge(@"{\rtf1\ansi{\colortbl ;\red255\green0\blue0;}\cf1 A\par}",
                @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 B\par}"));
        }

        /// <summary>A secure link, typographic quotes, escaped braces, code page 1252 characters and a closing list.</summary>
        [Fact]
        public void HtmlExportWritesLinksCharactersAndAListAtTheEnd()
        {
            App.NewProject();
            SBDocument scene = Program.Project.OpenDocument(8);
            scene.Body = @"{\rtf1\ansi\pard [url]https://example.com[/url] don't \{x\} \'80\'96\par\pard{\pntext\'B7\tab}"
                + @"{\*\pn\pnlvlblt\pnindent0{\pntxtb\'B7}}\fi-360\li720 One\par{\pntext\'B7\tab}Two\par}";
            scene.SaveDocument();
            string html = Path.ChangeExtension(App.NewFileName("export"), ".html");
            App.Form.ExportHTML(8, html);
            App.Form.CloseProject();

            string page = File.ReadAllText(html);
            Assert.Contains("<a href=\"https://example.com\">", page);
            Assert.Contains("don&#8217;t {x} &#8364;&#8211;", page);
            Assert.Contains("<li>Two</li>\r\n</ul></div></span></p>", page);
        }

        /// <summary>Each part keeps what follows its separator; what follows the last one is the last part.</summary>
        [Fact]
        public void SplitKeepsAllTheTextBetweenTheSeparators()
        {
            object doc = New("RTFDocument");
            App.Call(doc, "Load", @"{\rtf1\ansi\pard Head\par One\par #\b Two\b0\par #\par Three\par}");
            string[] parts = ((Array)App.Call(doc, "Split", "#")).Cast<object>().Select(p => (string)App.Call(p, "get_RTF")).ToArray();
            Assert.Equal(3, parts.Length);
            Assert.Contains(@"\par \b Two\b0\par", parts[1]);
            Assert.Contains("Three", parts[2]);
        }
    }
}
