/*
 * Runs a project through its life cycle on the main form: creating it, opening and closing it,
 * upgrading it, editing the document tree, and changing document and project settings. Each test
 * starts from App.NewProject, whose file holds the Story (id 1), the root folders (ids 2 to 6), a
 * chapter (7) and a scene (8). New documents take the next free ids, and several checks depend on
 * those numbers. The tests act through public form methods or through private menu handlers called
 * by name. They then check the tree nodes and the rows read back from the project file, which Q
 * returns as strings and Children lists as comma-joined node titles.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using storybox;
using Telerik.WinControls.UI;
using Xunit;

namespace StoryBox.Tests
{
    public class ProjectTests
    {
        /// <summary>
        /// Convert.ToString turns counts, numbers and text alike into strings, and gives an empty
        /// string when the query returns null.
        /// </summary>
        private static string Q(string file, string sql)
        {
            return Convert.ToString(App.Query(file, sql));
        }

        /// <summary>
        /// The titles come in the order of the tree node's children, so the result shows the order
        /// on screen.
        /// </summary>
        private static string Children(int parentId)
        {
            return string.Join(",", App.Form.FindDocNode(parentId).Nodes.Select(n => n.Text));
        }

        [Fact]
        public void NewProjectShowsTheStoryAndTheFolders()
        {
            string file = App.NewProject();
            RadTreeNode scene = App.Form.FindDocNode(8);
            Assert.Equal("Story\\Chapter\\Scene", scene.FullPath);
            Assert.Equal("1", scene.RootNode.Name);
            foreach (int folder in new[] { 2, 3, 4, 5, 6 })
            {
                Assert.NotNull(App.Form.FindDocNode(folder));
            }
            App.Form.CloseProject();
            // Closing stores 'open' as "False"; a "True" value is what makes a later open ask
            // about another instance.
            Assert.Equal("False", App.Query(file, "select value from project_properties where name = 'open'"));
        }

        [Fact]
        public void CloseSavesTheTextTasksOutlineAndDayCountAndOpenBringsThemBack()
        {
            string file = App.NewProject();
            App.Form.CloseProject();
            // These rows are added while the project is closed, so the test can check that a later
            // open and close keeps them.
            App.Query(file, "insert into task_list (task) values ('Plot')");
            App.Query(file, "insert into outline_builder (value) values ('Hook')");
            App.Form.OpenProject(file);
            Assert.Equal(file, Program.LastProjectFileName);
            App.Form.OpenDocument(8);
            // The text is set in the view but never saved by hand; closing the project must save
            // it and count its 3 words for the day.
            App.Form.ActiveDocView.rtDocument.Text = "one two three";
            App.Form.CloseProject();

            Assert.Contains("one two three", Q(file, "select body from documents where id = 8"));
            Assert.Equal("1", Q(file, "select count(*) from task_list"));
            Assert.Equal("1", Q(file, "select count(*) from outline_builder"));
            Assert.Equal("3", Q(file, "select wordcount from daily_word_count"));
            App.Form.OpenProject(file);
            // On reopening, the document that was last viewed is shown again.
            Assert.Equal(8, App.Form.ActiveDocView.BaseDocument.ID);
            App.Form.CloseProject();
        }

        [Fact]
        public void OpenAsksAboutAnotherInstanceAndRefusesALaterVersion()
        {
            string file = App.NewProject();
            App.Form.CloseProject();
            App.Query(file, "update project_properties set value = 'True' where name = 'open'");
            // With 'open' left as "True", opening asks first: Cancel leaves no project loaded, and
            // OK opens it anyway.
            App.Answer(DialogResult.Cancel);
            App.Form.OpenProject(file);
            Assert.Null(Program.Project);
            App.Answer(DialogResult.OK);
            App.Form.OpenProject(file);
            Assert.NotNull(Program.Project);
            App.Form.CloseProject();

            // A project version newer than the program is refused even after OK, yet a .1.bak copy
            // of the file is expected to exist.
            App.Query(file, "update project_properties set value = '9.0.200' where name = 'projectversion'");
            App.Answer(DialogResult.OK);
            App.Form.OpenProject(file);
            Assert.Null(Program.Project);
            Assert.True(File.Exists(file + ".1.bak"));
        }

        /// <summary>
        /// A 1.2.99 file has no stories table and no story ids; the chain 1.2.99, 1.4.113, 1.4.116,
        /// 1.5.120 adds them after a backup of the old file.
        /// </summary>
        [Fact]
        public void OpenUpgradesAnOlderFileAfterABackup()
        {
            string file = App.NewProject();
            // The inner story gets id 9 under the Story, and its chapter gets id 10 under that
            // story.
            App.Form.AddNewDocumentToParent("Inner", SBDocument.DocumentTypes.Story, Program.Project.OpenDocument(1));
            App.Form.AddNewDocumentToParent("Its chapter", SBDocument.DocumentTypes.Chapter, Program.Project.OpenDocument(9));
            App.Form.CloseProject();
            App.Query(file, "drop table stories");
            App.Query(file, "update documents set storyid = 0");
            App.Query(file, "drop table binaries");
            App.Query(file, "delete from daily_word_count");
            // The days are written in month/day/year form, as an older file would hold them.
            App.Query(file, "insert into daily_word_count (day, wordcount) values ('12/1/2026', 10), ('12/2/2026', 20)");
            App.Query(file, "update project_properties set value = '1.1.86' where name = 'projectversion'");
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The upgrade runs under the German culture and must rewrite each day in that
            // culture's form: 12/1/2026 becomes 01.12.2026.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            App.Form.OpenProject(file);
            CultureInfo.CurrentCulture = culture;
            Assert.NotNull(Program.Project.Stories[1]);
            App.Form.CloseProject();

            // The backup keeps the old version string, so it was copied before any upgrade step
            // ran.
            Assert.Equal("1.1.86", Q(file + ".1.bak", "select value from project_properties where name = 'projectversion'"));
            Assert.Equal("01.12.2026=10 02.12.2026=20", Q(file, "select group_concat(day || '=' || wordcount, ' ') from daily_word_count where wordcount > 0 order by day"));
            Assert.Equal("1.5.120", Q(file, "select value from project_properties where name = 'projectversion'"));
            Assert.Equal("Story", Q(file, "select title from stories where id = 1"));
            Assert.Equal("1", Q(file, "select storyid from documents where id = 8"));
            // A story nested in another keeps its own id for itself and its subtree.
            Assert.Equal("9,9", Q(file, "select group_concat(storyid) from documents where id in (9, 10)"));
        }

        [Fact]
        public void NewDocumentMenuAddsEachTypeUnderTheSelectedNodeAndRenamesIt()
        {
            string file = App.NewProject();
            App.Form.Show();
            // The handler is private, so a delegate to it is made by name on the form.
            EventHandler onClick = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), App.Form, "OnNewDocumentClick");
            foreach (SBDocument.DocumentTypes type in new[] { SBDocument.DocumentTypes.Story, SBDocument.DocumentTypes.Act,
                SBDocument.DocumentTypes.Chapter, SBDocument.DocumentTypes.Scene, SBDocument.DocumentTypes.Picture })
            {
                // The Story is opened again before each click, so every new document is added
                // under it and not under the one just made.
                App.Form.OpenDocument(1);
                onClick(App.Form.GetNewDocumentMenuItem(type, onClick), EventArgs.Empty);
            }
            App.Form.OpenDocument(1);
            RadMenuItem document = App.Form.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Document, onClick);
            // The Document menu entry is run through its second sub-item, which leaves the file
            // drawer in rename mode until EndFileDrawerEdit.
            onClick(document.Items[1], EventArgs.Empty);
            Assert.True(App.Form.IsFileDrawerInEditMode());
            App.Field<TextBox>(App.Form, "txtRename").Text = "Journal";
            App.Form.EndFileDrawerEdit();
            App.Form.CloseProject();

            // Ids above 8 are the six new documents, and their types in precedence order follow
            // the order in which they were added.
            Assert.Equal("7,13,2,3,14,1", Q(file, "select group_concat(type) from (select type from documents where parent = 1 and id > 8 order by precedence)"));
            Assert.Equal("Journal", Q(file, "select title from documents where id = (select max(id) from documents)"));
        }

        [Fact]
        public void NewDocumentKeepsItsTypesDefaultStatus()
        {
            string file = App.NewProject();
            DefaultDocProperties scene = Program.Project.DefaultDocumentProperties.ForDocType(SBDocument.DocumentTypes.Scene);
            int status = scene.Status;
            // The default is changed only while the scene is added and restored before the check,
            // so the stored 2 shows the value was copied when the document was made.
            scene.Status = 2;
            try
            {
                App.Form.AddNewDocumentToParent("Two", SBDocument.DocumentTypes.Scene, Program.Project.OpenDocument(7));
            }
            finally
            {
                scene.Status = status;
            }
            Assert.Equal("2", Q(file, "select status from documents where id = 9"));
            App.Form.CloseProject();
        }

        [Fact]
        public void DocumentsMoveUpDownBesideASiblingAndToAnotherParent()
        {
            string file = App.NewProject();
            SBDocument chapter = Program.Project.OpenDocument(7);
            App.Form.AddNewDocumentToParent("Two", SBDocument.DocumentTypes.Scene, chapter);
            App.Form.AddNewDocumentToParent("Three", SBDocument.DocumentTypes.Scene, chapter);
            // Chapter 7's children start as 8, 9, 10; moving 10 up gives 8, 10, 9; placing 8
            // beside 9 with side 1 puts it after 9, giving 10, 9, 8.
            App.Form.ChangeNodePrecedence(10, -1);
            App.Form.ChangeNodePrecedence(8, 9, 1);
            Assert.Equal("Three,Two,Scene", Children(7));
            Assert.Equal("10,9,8", Q(file, "select group_concat(id) from (select id from documents where parent = 7 order by precedence)"));

            App.Form.OpenDocument(9);
            App.Handle(App.Form, "miCut_Click");
            App.Form.OpenDocument(5);
            App.Handle(App.Form, "miPaste_Click");
            Assert.True(App.Form.DocumentHasChildren(5));
            Assert.Equal("5", App.Form.FindDocNode(9).RootNode.Name);
            // After the cut, the siblings left behind are numbered again from 0 with no gap, and
            // the pasted document gets story id 0 under folder 5.
            Assert.Equal("10:0,8:1", Q(file, "select group_concat(id || ':' || precedence) from (select * from documents where parent = 7 order by precedence)"));
            Assert.Equal("5,0", Q(file, "select parent || ',' || storyid from documents where id = 9"));
            App.Form.CloseProject();
        }

        [Fact]
        public void DuplicateCopiesTheSubtreeInItsOrder()
        {
            string file = App.NewProject();
            App.Form.AddNewDocumentToParent("Opening", SBDocument.DocumentTypes.Scene, Program.Project.OpenDocument(7));
            // Opening (id 9) is moved above Scene, so the copy must keep that order and not the
            // order of ids.
            App.Form.ChangeNodePrecedence(9, -1);
            App.Form.OpenDocument(7);
            App.Handle(App.Form, "miDuplicate_Click");
            Assert.Equal("Chapter,Chapter", Children(1));
            Assert.Equal("Opening,Scene", Children(10));
            // A copied story's documents belong to the copy (15), and a copy keeps its word count.
            App.Form.AddNewDocumentToParent("Second", SBDocument.DocumentTypes.Story, Program.Project.OpenDocument(1));
            // The second story is id 13 and its chapter id 14; CountWords("two words") gives 2.
            // The duplicate gets id 15, and its chapter carries story id 15 with word count 2.
            App.Form.AddNewDocumentToParent("Its chapter", SBDocument.DocumentTypes.Chapter, Program.Project.OpenDocument(13));
            Program.Project.OpenDocument(14).CountWords("two words");
            App.Form.OpenDocument(13);
            App.Handle(App.Form, "miDuplicate_Click");
            App.Form.CloseProject();
            Assert.Equal("Opening,Scene", Q(file, "select group_concat(title) from (select title from documents where parent = 10 order by precedence)"));
            Assert.Equal("15,2", Q(file, "select storyid || ',' || wordcount from documents where parent = 15"));
        }

        [Fact]
        public void TrashTakesADocumentAndDeleteAndEmptyTrashRemoveRows()
        {
            string file = App.NewProject();
            App.Form.AddNewDocumentToParent("Aside", SBDocument.DocumentTypes.Document, Program.Project.OpenDocument(5));
            App.Form.OpenDocument(7);
            // Trashing the chapter takes its scene into the trash folder (6), and the chapter
            // stays selected in the drawer.
            App.Handle(App.Form, "miMoveToTrash_Click");
            Assert.Equal("6", App.Form.FindDocNode(8).RootNode.Name);
            Assert.Same(App.Form.FindDocNode(7), App.Field<RadTreeView>(App.Form, "treeFileDrawer").SelectedNode);
            Assert.True(Program.Project.IsInTrash(8));

            App.Form.OpenDocument(8);
            App.Answer(DialogResult.Yes);
            // Deleting scene 8 needs the Yes answer; emptying the trash then removes chapter 7 and
            // note 9, leaving only folder 6 above id 5.
            App.Handle(App.Form, "miDelete_Click");
            Assert.Null(App.Form.FindDocNode(8));
            App.Form.OpenDocument(9);
            App.Handle(App.Form, "miMoveToTrash_Click");
            App.Answer(DialogResult.Yes);
            App.Handle(App.Form, "miEmptyTrash_Click");
            Assert.False(App.Form.DocumentHasChildren(6));
            App.Form.CloseProject();
            Assert.Equal("6", Q(file, "select group_concat(id) from documents where id > 5"));
        }

        [Fact]
        public void RootFoldersStayOutOfTheTrashAndCannotBeDeleted()
        {
            string file = App.NewProject();
            App.Form.OpenDocument(2);
            App.Handle(App.Form, "miMoveToTrash_Click");
            for (int id = 2; id <= 6; id++)
            {
                // Each delete on a root folder is given OK, and afterwards every folder from 2 to
                // 6 still has parent 0.
                App.Answer(DialogResult.OK);
                Program.Project.DeleteDocument(id);
            }
            App.Form.CloseProject();
            Assert.Equal("0,0,0,0,0", Q(file, "select group_concat(parent) from documents where id between 2 and 6"));
        }

        [Fact]
        public void OpenDocumentFailsOnAnUnreadableRow()
        {
            string file = App.NewProject();
            // A NULL lastview makes a fresh SBDocument's OpenDocument return false, and after a
            // reopen the project's OpenDocument returns null for that row.
            App.Query(file, "update documents set lastview = NULL where id = 8");
            Assert.False(new SBDocument().OpenDocument(8));
            App.Form.CloseProject();
            App.Form.OpenProject(file);
            Assert.Null(Program.Project.OpenDocument(8));
            App.Form.CloseProject();
        }

        [Fact]
        public void PictureFollowsItsBinaryWhenRepointedOrCleared()
        {
            App.NewProject();
            SBDocument a = Program.Project.OpenDocument(8), b = Program.Project.OpenDocument(7);
            a.SetPicture(new Bitmap(1, 1));
            b.SetPicture(new Bitmap(2, 2));
            // Pointing the scene at the chapter's stored picture gives it the chapter's 2-pixel
            // width; the cast to Image picks the overload that clears the picture.
            a.SetPicture(b.PictureID);
            Assert.Equal(2, a.Picture.Width);
            a.SetPicture((Image)null);
            Assert.Null(a.Picture);
            App.Form.CloseProject();
        }

        [Fact]
        public void StatusIncludePageBreakAndPreserveFormattingAreSaved()
        {
            string file = App.NewProject();
            App.Form.OpenDocument(8);
            // "Second Draft" is stored as status 2, and each menu toggle flips its stored flag,
            // giving include 0, page break 1 and preserve formatting 1.
            App.Field<ToolStripComboBox>(App.Form, "cboStatus").SelectedItem = "Second Draft";
            App.Handle(App.Form, "miInclude_Click");
            App.Handle(App.Form, "miPageBreak_Click");
            App.Handle(App.Form, "miPreserveFormat_Click");
            Assert.Equal("2,0,1,1", Q(file, "select status || ',' || msinclude || ',' || page_break || ',' || preserve_formatting from documents where id = 8"));
            App.Form.CloseProject();
        }

        [Fact]
        public void ChangeBodyFontLeavesPreservedFormattingUnlessForced()
        {
            App.NewProject();
            SBDocument doc = Program.Project.OpenDocument(8);
            doc.Body = @"{\rtf1\ansi{\fonttbl{\f0 Courier New;}}{\colortbl ;\red255\green0\blue0;}\pard\qc\f0\fs20 Plain \b bold\b0  \cf1 words\cf0\par}";
            doc.PreserveFormat = true;
            string body = doc.Body;
            doc.ChangeBodyFont();
            // With preserved formatting and no force, the body is left as the very same string
            // object.
            Assert.Same(body, doc.Body);
            doc.ChangeBodyFont(true);
            // Every character takes the new face and size; the bold run stays bold.
            RichTextBoxEx rtb = new RichTextBoxEx { WordWrap = false };
            rtb.SetRTF(doc.Body);
            for (int i = 0; i < rtb.TextLength; i++)
            {
                rtb.Select(i, 1);
                Assert.Equal(Program.DocumentFont.Name + Program.DocumentFont.Size, rtb.SelectionFont.Name + rtb.SelectionFont.Size);
            }
            // Characters 6 to 9 of "Plain bold words" are "bold", since "Plain " is 6 characters
            // long.
            rtb.Select(6, 4);
            Assert.True(rtb.SelectionFont.Bold);
            App.Form.CloseProject();
        }

        [Fact]
        public void ProjectSettingsOkKeepsTitleAuthorAndStoryGoalsAcrossAReopen()
        {
            string file = App.NewProject();
            App.RunDialog<ProjectSettings>("miProjectSettings_Click", dialog =>
            {
                App.Field<RadTextBox>(dialog, "txtTitle").Text = "Night Train";
                App.Field<RadTextBox>(dialog, "txtAuthor").Text = "Ann Writer";
                App.Field<RadSpinEditor>(dialog, "txtStoryWordCountGoal").Value = 80000;
                App.Field<RadSpinEditor>(dialog, "txtStoryDailyWordCountGoal").Value = 500;
            }, "btnOk");
            // The status bar ends with the story goal, and the daily progress bar's maximum is the
            // daily goal.
            Assert.EndsWith(" / 80000 words", App.Field<ToolStripStatusLabel>(App.Form, "lblProjectWords").Text);
            Assert.Equal(500, App.Field<ToolStripProgressBar>(App.Form, "barDaily").Maximum);
            Assert.Equal("Night Train", Q(file, "select value from project_properties where name = 'title'"));
            Assert.Equal("80000", Q(file, "select wc_goal from stories where id = 1"));
            App.Form.CloseProject();

            App.Form.OpenProject(file);
            Assert.Equal("Night Train", Program.Project.Title);
            Assert.Equal("Ann Writer", Program.Project.Author);
            Assert.Equal(80000, Program.Project.Stories[1].WordCountGoal);
            Assert.Equal(500, Program.Project.Stories[1].DailyWordCountGoal);
            // The project goal follows story 1's goal here, as it does whenever goals are
            // calculated.
            Assert.Equal(80000, Program.Project.WordCountGoal);
            App.Form.CloseProject();
        }

        [Fact]
        public void ProjectGoalsAreKeptOnlyWhileCalculateGoalsIsOff()
        {
            string file = App.NewProject();
            Program.Project.Stories[1].WordCountGoal = 1000;
            bool editableWhileOff = false, editableWhileOn = true;
            App.RunDialog<ProjectSettings>("miProjectSettings_Click", dialog =>
            {
                // With calculation off, the project goal box is editable and 5000 is kept as the
                // project goal.
                App.Field<RadCheckBox>(dialog, "chkCalculateGoals").Checked = false;
                editableWhileOff = App.Field<RadSpinEditor>(dialog, "txtWordCountGoal").Enabled;
                App.Field<RadSpinEditor>(dialog, "txtWordCountGoal").Value = 5000;
            }, "btnOk");
            Assert.Equal(5000, Program.Project.WordCountGoal);

            App.RunDialog<ProjectSettings>("miProjectSettings_Click", dialog =>
            {
                // With calculation on, the box is disabled, the 7000 entered is ignored, and the
                // goal follows story 1's 1000; the stored wordcountgoal stays at 5000.
                App.Field<RadCheckBox>(dialog, "chkCalculateGoals").Checked = true;
                editableWhileOn = App.Field<RadSpinEditor>(dialog, "txtWordCountGoal").Enabled;
                App.Field<RadSpinEditor>(dialog, "txtWordCountGoal").Value = 7000;
            }, "btnOk");
            Assert.True(editableWhileOff);
            Assert.False(editableWhileOn);
            Assert.Equal(1000, Program.Project.WordCountGoal);
            App.Form.CloseProject();
            Assert.Equal("5000", Q(file, "select value from project_properties where name = 'wordcountgoal'"));
            Assert.Equal("True", Q(file, "select value from project_properties where name = 'calculategoals'"));
        }
    }
}
