/*
 * Tests the outline grid, storyboard index cards and picture page of DocumentView by opening
 * documents on the main form, setting values on private controls found with App.Field and invoking
 * private handlers with App.Call or App.Handle. Results are read back from the UI, or from the
 * project database with App.Query after CloseProject writes it. The small helpers open a document
 * and return the active view, switch to the outline and return its grid, and find a grid row by ID
 * or a card by position. Every test starts from App.NewProject, so IDs 1, 7 and 8 are fixed and
 * each added document takes the next free ID.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using storybox;
using Telerik.WinControls.UI;
using Xunit;

namespace StoryBox.Tests
{
    /// <summary>
    /// The outline, storyboard and picture tabs of the document view, driven as the main form joins
    /// them. A new project holds Story (1) > Chapter (7) > Scene (8).
    /// </summary>
    public class ViewTests
    {
        private static DocumentView Open(int id)
        {
            App.Form.OpenDocument(id);
            return App.Form.ActiveDocView;
        }

        private static RadGridView Outline(DocumentView view)
        {
            // The outline tab is selected before the grid is returned, so callers always get the
            // grid as that tab shows it.
            view.OutlinePageSelected = true;
            return App.Field<RadGridView>(view, "gvOutline");
        }

        private static GridViewRowInfo Row(RadGridView grid, int id)
        {
            // Both sides are compared as strings, so the match holds whatever type the cell value
            // has; with no match the caller gets null.
            foreach (GridViewRowInfo row in grid.Rows)
            {
                if (row.Cells["colID"].Value.ToString() == id.ToString())
                {
                    return row;
                }
            }
            return null;
        }

        private static IndexCard Card(DocumentView view, int index)
        {
            // Cards are taken by their index in the panel's Controls, so after a move the index
            // gives the card's new place.
            return (IndexCard)view.pnlStoryboard.Controls[index];
        }

        [Fact]
        public void OutlineRowsReferToTheirParentRows()
        {
            App.NewProject();
            // The new scene goes under scene 8 and takes ID 9, giving four rows: 1, 7, 8 and 9;
            // parent IDs appear as text.
            Program.Project.NewDocument(8, -1, "Beat", SBDocument.DocumentTypes.Scene, 1);
            RadGridView grid = Outline(Open(1));
            Assert.Equal(4, grid.RowCount);
            Assert.Equal("1", Row(grid, 7).Cells["colParent"].Value);
            Assert.Equal("7", Row(grid, 8).Cells["colParent"].Value);
            Assert.Equal("Beat", Row(grid, 9).Cells["colTitle"].Value);
            Assert.Equal("8", Row(grid, 9).Cells["colParent"].Value);
        }

        [Fact]
        public void OutlineEditsAreSavedToTheDocumentAndTree()
        {
            string file = App.NewProject();
            GridViewRowInfo row = Row(Outline(Open(1)), 8);
            // Cell edits reach the tree at once, and after CloseProject the database holds the
            // title, the synopsis and the status, stored as a status_types ID and checked through
            // the join.
            row.Cells["colTitle"].Value = "Arrival";
            row.Cells["colSynopsis"].Value = "She comes home";
            row.Cells["colStatus"].Value = "Done";
            Assert.Equal("Arrival", App.Form.FindDocNode(8).Text);
            App.Form.CloseProject();
            Assert.Equal("Arrival", App.Query(file, "select title from documents where id = 8"));
            Assert.Equal("She comes home", App.Query(file, "select synopsis from documents where id = 8"));
            Assert.Equal("Done", App.Query(file, "select s.name from documents d join status_types s on s.id = d.status where d.id = 8"));
        }

        [Fact]
        public void OutlineKeepsCollapsedRowsAndShowsAddedDocuments()
        {
            App.NewProject();
            DocumentView view = Open(1);
            RadGridView grid = Outline(view);
            Row(grid, 7).IsExpanded = false;
            // Switching to the storyboard and back must not reset the collapsed row.
            view.StoryboardPageSelected = true;
            Outline(view);
            Assert.False(Row(grid, 7).IsExpanded);

            RadMenuItem scene = App.Form.GetNewDocumentMenuItem(SBDocument.DocumentTypes.Scene, null);
            // With a null parent the new scene takes ID 9 and sits under the story (1); the one
            // added under scene 8 takes ID 10 and shows up in the grid without reselecting the
            // tab.
            App.Call(view, "OnAddDocumentToOutline", scene, EventArgs.Empty);
            Assert.Equal("1", Row(grid, 9).Cells["colParent"].Value);
            App.Form.AddNewDocumentToParent("Deep", SBDocument.DocumentTypes.Scene, Program.Project.GetDocument(8));
            Assert.Equal("8", Row(grid, 10).Cells["colParent"].Value);
        }

        [Fact]
        public void StoryboardCardsEditMoveResizeAndOpenTheirDocuments()
        {
            string file = App.NewProject();
            // The second chapter takes ID 9, so the story's storyboard shows chapter 7 as card 0
            // and chapter 9 as card 1.
            App.Form.AddNewDocumentToParent("Second", SBDocument.DocumentTypes.Chapter, Program.Project.GetDocument(1));
            DocumentView view = Open(1);
            Assert.True(view.StoryboardPageSelected);
            IndexCard first = Card(view, 0);
            Assert.Same(Program.indexCardIcons[(int)Program.CARD_ICON.CardMoveLeft], App.Field<RadButton>(first, "btnLeft").Image);
            App.Field<RichTextBox>(first, "txtTitle").Text = "Opening";
            App.Field<RichTextBoxEx>(first, "txtSynopsis").Text = "The storm";

            // Moving chapter 7 right puts the same card object at index 1, and precedence 1 is
            // saved for it.
            App.Handle(first, "btnRight_Click");
            Assert.Same(first, Card(view, 1));

            HScrollBar size = App.Field<HScrollBar>(view, "radHScrollBar1");
            // The bar value is set before the handler runs, and the EndScroll event carries the
            // same 300, which becomes both the global card size and the card's width.
            size.Value = 300;
            App.Call(view, "radHScrollBar1_Scroll", null, new ScrollEventArgs(ScrollEventType.EndScroll, 300));
            Assert.Equal(300, Program.IndexCardSize);
            Assert.Equal(300, first.Width);

            // Viewing from the card opens chapter 7 itself, not the story.
            App.Handle(first, "btnViewDocument_Click");
            Assert.Equal(7, App.Form.ActiveDocView.BaseDocument.ID);
            App.Form.CloseProject();
            Assert.Equal("Opening", App.Query(file, "select title from documents where id = 7"));
            Assert.Equal("The storm", App.Query(file, "select synopsis from documents where id = 7"));
            Assert.Equal(1L, App.Query(file, "select precedence from documents where id = 7"));
        }

        [Fact]
        public void StoryboardScrollReachesItsTargetAndADisposedCardLeavesItsDocument()
        {
            App.NewProject();
            DocumentView view = Open(1);
            App.Call(view, "StartStoryboardScrollTo", 75);
            Assert.True(App.Field<Timer>(view, "mScrollTimer").Enabled);
            // A single tick is expected to reach the target of 75.
            App.Handle(view, "mScrollTimer_Tick");
            Assert.Equal(75, App.Field<int>(view, "mCurScrollValue"));

            IndexCard card = Card(view, 0);
            SBDocument chapter = card.Document;
            // Disposing the card must remove it from the chapter's TitleChanged subscribers, or
            // the document would keep the disposed card alive and call into it.
            card.Dispose();
            Assert.DoesNotContain(card, App.Field<Delegate>(chapter, "TitleChanged").GetInvocationList().Select(d => d.Target));
        }

        [Fact]
        public void CardMovesRenumberTheSiblingsAndStopAtTheEnds()
        {
            string file = App.NewProject();
            // Chapters B and C take IDs 9 and 10, so cards 0 to 2 are 7, 9 and 10. Moving card 2
            // left gives 7, 10, 9; moving card 0 left changes nothing, and the three precedences
            // stay distinct within 0 to 2.
            App.Form.AddNewDocumentToParent("B", SBDocument.DocumentTypes.Chapter, Program.Project.GetDocument(1));
            App.Form.AddNewDocumentToParent("C", SBDocument.DocumentTypes.Chapter, Program.Project.GetDocument(1));
            DocumentView view = Open(1);
            App.Handle(Card(view, 2), "btnLeft_Click");
            App.Handle(Card(view, 0), "btnLeft_Click");
            Assert.Equal("7,10,9", App.Query(file, "select group_concat(id) from (select id from documents where parent = 1 order by precedence)"));
            Assert.Equal(3L, App.Query(file, "select count(distinct precedence) from documents where parent = 1 and precedence between 0 and 2"));
        }

        [Fact]
        public void StoryboardBackgroundIsSetDefaultedAndCleared()
        {
            App.NewProject();
            DocumentView view = Open(1);
            string image = Path.Combine(Path.GetTempPath(), "views-bg-" + Guid.NewGuid().ToString("N") + ".png");
            // An 8-pixel bitmap tells the chosen image apart from the default theme image, which
            // the test expects to be 64 wide.
            new Bitmap(8, 8).Save(image);
            Program.StoryBoardBackgroundImage = image;
            Assert.Equal(8, view.pnlStoryboard.BackgroundImage.Width);
            App.Handle(view, "miDefaultSBBackgroundImage_Click");
            Assert.True(Program.StoryBoardDefaultThemeImage);
            Assert.Equal(64, view.pnlStoryboard.BackgroundImage.Width);
            App.Handle(view, "miClearSBBackImage_Click");
            Assert.Null(view.pnlStoryboard.BackgroundImage);
            // Clearing stores an empty setting rather than removing it.
            Assert.Equal("", Program.ReadSetting("storyboardbackgroundimage", null));
        }

        [Fact]
        public void ImportedPictureIsShownAgainAfterReopening()
        {
            string file = App.NewProject();
            SBDocument pic = Program.Project.NewDocument(5, -1, "Map", SBDocument.DocumentTypes.Picture, 0);
            DocumentView view = Open(pic.ID);
            // A picture document opens on the picture page.
            Assert.True(view.PicturePageSelected);
            pic.SetPicture(new Bitmap(20, 10));
            App.Form.CloseProject();
            App.Form.OpenProject(file);
            view = Open(pic.ID);
            // The 20-pixel width shows the stored bitmap was read back after reopening.
            Assert.Equal(20, App.Field<PictureBox>(view, "pictureBox1").Image.Width);
        }

        [Fact]
        public void PictureBinaryIsKeptWhileAnotherDocumentUsesIt()
        {
            string file = App.NewProject();
            SBDocument pic = Program.Project.NewDocument(5, -1, "Map", SBDocument.DocumentTypes.Picture, 0);
            pic.SetPicture(new Bitmap(4, 4));
            int copy = Program.Project.DuplicateDocument(pic.ID);
            // The duplicate shares the original's binary; after deleting the original one binaries
            // row remains, and deleting the copy removes it.
            Program.Project.OpenDocument(copy).SaveDocument();
            Program.Project.DeleteDocument(pic.ID);
            Assert.Equal(1L, App.Query(file, "select count(*) from binaries"));
            Program.Project.DeleteDocument(copy);
            Assert.Equal(0L, App.Query(file, "select count(*) from binaries"));
        }

        [Fact]
        public void ChosenTabIsRememberedPerDocumentWhenAsked()
        {
            string file = App.NewProject();
            // Chapter 7 is left on the outline tab before scene 8 is opened, so the remembered tab
            // is saved per document.
            Outline(Open(7));
            Open(8);
            App.Form.CloseProject();
            App.Form.OpenProject(file);
            Assert.True(Open(7).OutlinePageSelected);
            Open(8);
            // With remembering off, chapter 7 opens on the document page again.
            Program.Project.RememberLastView = false;
            Assert.True(Open(7).DocumentPageSelected);
        }
    }
}
