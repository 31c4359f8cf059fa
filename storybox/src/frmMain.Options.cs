using System;
using System.IO;
using System.Windows.Forms;

namespace storybox
{
    /// <summary>
    /// The theme menu, the smart quotes toggle and importing a text file as a new project.
    /// </summary>
    public partial class frmMain
    {
        /// <summary>
        /// The themes the document views know (DocumentView.ChangeThemeTo).
        /// </summary>
        private static readonly string[] ThemeNames = { "Office2007Black", "Office2007Silver", "OfficeBlue", "Desert", "flatblack", "tabletdark", "carbon", "Office2010Black", "forest" };

        private void miTheme_Click(object sender, EventArgs e)
        {
            foreach (ToolStripMenuItem item in miTheme.DropDownItems)
            {
                item.Checked = item == sender;
            }

            ChangeThemeTo(((ToolStripMenuItem)sender).Text);
        }

        /// <summary>
        /// The open editors follow through SBProject.SmartQuotesChanged.
        /// </summary>
        private void miSmartQuotes_Click(object sender, EventArgs e)
        {
            Program.Project.SmartQuotes = !Program.Project.SmartQuotes;
            miSmartQuotes.Checked = Program.Project.SmartQuotes;
        }

        private void miImport_Click(object sender, EventArgs e)
        {
            using (ImportWizard wizard = new ImportWizard())
            {
                if (wizard.ShowDialog(this) == DialogResult.OK)
                {
                    ImportProject(wizard.ProjectPath, wizard.ImportFile);
                }
            }
        }

        /// <summary>
        /// Makes a project holding only the root folders, and puts the text of the .txt or .rtf
        /// file into a chapter of the story named after the file. An RTF body keeps its
        /// formatting; a plain text body is shown as it is. The wizard has already asked before
        /// an existing project is overwritten.
        /// </summary>
        public void ImportProject(string fileName, string importFile)
        {
            if (CreateProject(fileName, true))
            {
                SBDocument story = Program.Project.OpenDocument((int)SBProject.Folders.Story);
                SBDocument chapter = Program.Project.NewDocument(story.ID, -1, Path.GetFileNameWithoutExtension(importFile), SBDocument.DocumentTypes.Chapter, story.StoryID);
                chapter.Body = File.ReadAllText(importFile);
                // Counting sets the chapter's word count, which the project totals read.
                chapter.CountWordsInBody();
                chapter.SaveDocument();
                ProjectOpened();
            }
        }
    }
}
