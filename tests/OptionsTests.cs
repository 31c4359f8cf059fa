/*
 * Drives option dialogs and main-form commands through the test helper App, which reaches private
 * controls and event handlers by name, and checks that each change shows up in the program's
 * settings, a new project or the project file. Tests that change program-wide settings record the
 * old values first and restore them in a finally block, so later tests start from the same
 * settings. Each test that opens a project closes it before it ends.
 */
using System;
using System.IO;
using storybox;
using Telerik.WinControls.UI;
using Xunit;

namespace StoryBox.Tests
{
    /// <summary>Options, default document properties, templates, themes, smart quotes and import, as the main form runs them.</summary>
    public class OptionsTests
    {
        [Fact]
        public void OptionsOkKeepsSettingsAcrossARestartAndSpacingInTwips()
        {
            App.Form.Show();
            App.NewProject();
            // OK with a project open and no document shown tells the outline of its chapter font.
            Program.SetOutlineChapterProperties(Program.OutlineViewChapterTitleSize, Program.OutlineChapterTitleBold);
            App.Form.CloseProject();
            // The old values are kept so the finally block can put them back; the font size is
            // kept so the invalid size entered below can be checked against it.
            bool sessionTime = Program.ShowSessionTime;
            int before = Program.DefaultParagraphSpacingBefore, after = Program.DefaultParagraphSpacingAfter;
            float size = Program.DocumentFont.Size;
            try
            {
                using (OptionsForm options = new OptionsForm())
                {
                    // The Load handler is run directly because the form is never shown, so the
                    // controls hold whatever Load puts in them before the test edits them.
                    App.Handle(options, "OptionsForm_Load");
                    App.Field<RadCheckBox>(options, "chkShowSessionTime").Checked = !sessionTime;
                    App.Field<RadSpinEditor>(options, "txtParagraphSpaceAbove").Value = 6;
                    // "big" is not a number, so the assertion below expects the document font size
                    // to stay at its earlier value.
                    App.Field<RadDropDownList>(options, "cboDefaultFontSize").Text = "big";
                    App.Handle(options, "btnOk_Click");
                }
                // Settings are read again here, so the checks below test what OK stored and not
                // values still held in memory.
                Program.Initialize();
                Assert.Equal(!sessionTime, Program.ShowSessionTime);
                // The spacing is entered in points and kept in twips: 6 points × 20 = 120.
                Assert.Equal(120, Program.DefaultParagraphSpacingBefore);
                Assert.Equal(size, Program.DocumentFont.Size);
            }
            finally
            {
                // The font size is not restored because the test expects it never to change.
                Program.ShowSessionTime = sessionTime;
                Program.SetDefaultParagraphSpacing(before, after);
            }
        }

        [Fact]
        public void DefaultDocPropsOkGivesNewDocumentsOfThatType()
        {
            // The same object is kept so the finally block can write the old value back into it
            // and then into the program database.
            DefaultDocProperties document = Program.DefaultDocumentProps.ForDocType(SBDocument.DocumentTypes.Document);
            int pageBreak = document.PageBreakBefore;
            try
            {
                using (DefaultDocProps props = new DefaultDocProps())
                {
                    // The box is set to the opposite of the current value, so the test sees a
                    // change either way: a value of 0 ticks it, any other value clears it.
                    App.Field<RadCheckBox>(props, "chkPageBreak").Checked = pageBreak == 0;
                    App.Handle(props, "btnOk_Click");
                }
                App.NewProject();
                // A new Document-type note should take its page break from the box just ticked or
                // cleared.
                Assert.Equal(pageBreak == 0, Program.Project.NewDocument((int)SBProject.Folders.Notes, -1, "Note", SBDocument.DocumentTypes.Document, 0).PageBreak);
                App.Form.CloseProject();
            }
            finally
            {
                document.PageBreakBefore = pageBreak;
                Program.DefaultDocumentProps.WriteToProgramDB();
            }
        }

        [Fact]
        public void NewSceneStartsWithTheSceneTemplate()
        {
            string old = Program.GetDefaultTemplatePath(SBDocument.DocumentTypes.Scene);
            // A GUID in the name keeps the file apart from any other file in the temporary folder.
            string template = Path.Combine(Path.GetTempPath(), "SceneTemplate-" + Guid.NewGuid().ToString("N") + ".rtf");
            File.WriteAllText(template, @"{\rtf1\ansi Goal:\par}");
            try
            {
                Program.SetDefaultTemplate(SBDocument.DocumentTypes.Scene, template);
                // The template's name is its file name without the extension.
                Assert.Equal(Path.GetFileNameWithoutExtension(template), Program.GetDefaultTemplateName(SBDocument.DocumentTypes.Scene));
                App.NewProject();
                // The new project's first scene (id 8) starts with the template body, character
                // for character.
                Assert.Equal(@"{\rtf1\ansi Goal:\par}", Program.Project.OpenDocument(8).Body);
                App.Form.CloseProject();
            }
            finally
            {
                Program.SetDefaultTemplate(SBDocument.DocumentTypes.Scene, old);
                File.Delete(template);
            }
        }

        [Fact]
        public void ThemeReachesTheFormAndReloadsTheIcons()
        {
            App.NewProject();
            // The old icon object is kept so NotSame can show that changing the theme reloaded the
            // icon list.
            object icon = Program.indexCardIcons[0];
            App.Form.ChangeThemeTo("Desert");
            Assert.Equal("Desert", App.Form.ThemeName);
            Assert.NotSame(icon, Program.indexCardIcons[0]);
            // The path is joined to the file name with no separator added, so it must already end
            // in one.
            Assert.True(File.Exists(App.Form.IconPath("Desert", 16) + "folder.png"));
            // The default theme is put back so later tests do not run under Desert.
            App.Form.ChangeThemeTo("ControlDefault");
            App.Form.CloseProject();
        }

        [Fact]
        public void SmartQuotesToggleIsKeptInTheProject()
        {
            string file = App.NewProject();
            bool smartQuotes = Program.Project.SmartQuotes;
            App.Handle(App.Form, "miSmartQuotes_Click");
            Assert.Equal(!smartQuotes, Program.Project.SmartQuotes);
            App.Form.CloseProject();
            // The flag is stored as the bool's text form, "True" or "False", under 'smartquotes'.
            Assert.Equal((!smartQuotes).ToString(), App.Query(file, "select value from project_properties where name = 'smartquotes'"));
        }

        [Fact]
        public void ImportWizardMakesAProjectWithTheRtfAsAChapter()
        {
            string folder = Path.GetDirectoryName(App.NewFileName());
            string rtf = Path.Combine(folder, "novel.rtf");
            File.WriteAllText(rtf, @"{\rtf1\ansi It was a \b dark\b0  night.\par}");
            App.Form.CloseProject();
            using (ImportWizard wizard = new ImportWizard())
            {
                App.Field<RadTextBox>(wizard, "txtImportFilePath").Text = rtf;
                App.Field<RadTextBox>(wizard, "txtProjectFolder").Text = folder;
                App.Field<RadTextBox>(wizard, "txtProjectName").Text = "Imported";
                // Next is enabled only while the project name is usable: a slash turns it off, and
                // putting the plain name back turns it on again.
                Assert.True(App.Field<RadButton>(wizard, "btnNext").Enabled);
                App.Field<RadTextBox>(wizard, "txtProjectName").Text = "Imp/orted";
                Assert.False(App.Field<RadButton>(wizard, "btnNext").Enabled);
                App.Field<RadTextBox>(wizard, "txtProjectName").Text = "Imported";
                App.Handle(wizard, "btnNext_Click");
                // The wizard only collects the paths; ImportProject builds the project from
                // ProjectPath and ImportFile.
                App.Form.ImportProject(wizard.ProjectPath, wizard.ImportFile);
            }
            App.Form.CloseProject();
            string file = Path.Combine(folder, "Imported.box");
            // The RTF is stored unchanged as a document under id 1, titled with the file name
            // minus its extension.
            Assert.Equal(@"{\rtf1\ansi It was a \b dark\b0  night.\par}", App.Query(file, "select body from documents where parent = 1 and type = 2 and title = 'novel'"));
            // The count fixes the project at seven rows, so any extra document the import made
            // would fail this check.
            Assert.Equal(7L, App.Query(file, "select count(*) from documents"));
        }
    }
}
