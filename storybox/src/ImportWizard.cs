/*
 * Collects a new project's name and folder, plus a .txt or .rtf file to import, and returns them
 * through ProjectPath and ImportFile. The constructor, both chooser buttons and the folder and
 * name text changes all call updateButtons, which decides whether Import is enabled. Import builds
 * folder\name.box and asks for confirmation before overwriting an existing file, then sets OK and
 * hides the form.
 */
namespace storybox {
    using System;
    using System.Windows.Forms;
    using System.Media;
    using System.IO;

    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    public partial class ImportWizard : RadForm {

        public ImportWizard() {
            InitializeComponent();
            // Takes the main form's theme so this dialog's controls match it.
            ThemeResolutionService.ApplyThemeToControlTree(this, Program.appForm.ThemeName);
            updateButtons();
            txtProjectFolder.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        private void btnChooseProjectFolder_Click(object sender, EventArgs e) {
            FolderBrowserDialog fol = new FolderBrowserDialog();
            // When the folder text holds invalid path characters, neither SelectedPath nor
            // RootFolder is set, so the browser opens at its default location.
            if (txtProjectFolder.Text.IndexOfAny(System.IO.Path.GetInvalidPathChars()) < 0) {
                if (Directory.Exists(txtProjectFolder.Text)) {
                    fol.SelectedPath = txtProjectFolder.Text;
                }
                else fol.RootFolder = System.Environment.SpecialFolder.Personal;
            }
            fol.ShowNewFolderButton = true;
            // Any result other than Cancel copies the chosen folder into the text box.
            if (fol.ShowDialog(this) != DialogResult.Cancel) txtProjectFolder.Text = fol.SelectedPath;
            updateButtons();
        }

        private void btnChooseImportFile_Click(object sender, EventArgs e) {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.AddExtension = true;
            dlg.DefaultExt = "txt";
            dlg.Filter = "Text Document (*.txt, *.rtf)|*.txt;*.rtf";
            if (dlg.ShowDialog() == DialogResult.OK) txtImportFilePath.Text = dlg.FileName;
            updateButtons();
        }

        private void txtProjectFolder_TextChanged(object sender, EventArgs e) {
            // Invalid path characters only beep and disable Import here; updateButtons below then
            // sets btnNext.Enabled again from its own checks.
            if (txtProjectFolder.Text.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0) {
                SystemSounds.Exclamation.Play();
                btnNext.Enabled = false;
            }
            updateButtons();
        }
        private void txtProjectName_TextChanged(object sender, EventArgs e) {
            // Text that does not come through KeyPress, such as pasted text, can still contain
            // invalid characters, so this only beeps; updateButtons keeps Import disabled while
            // they remain.
            if (txtProjectName.Text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0) {
                SystemSounds.Exclamation.Play();
            }
            updateButtons();
        }

        private void updateButtons() {
            btnBack.Enabled = false;
            btnBack.Visible = false;
            // Import is enabled only when the folder exists, the import file exists and the name
            // is non-empty and a valid file name.
            btnNext.Enabled = Directory.Exists(txtProjectFolder.Text) && File.Exists(txtImportFilePath.Text) && (txtProjectName.Text.Length > 0)
                && (txtProjectName.Text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0);

        }

        private void txtProjectName_KeyPress(object sender, KeyPressEventArgs e) {
            foreach (char c in System.IO.Path.GetInvalidFileNameChars()) {
                // Backspace is char 8, which is among the invalid file-name characters, so it is
                // let through or deleting would be blocked.
                if (e.KeyChar == c && e.KeyChar != (Char) 8) {
                    SystemSounds.Exclamation.Play();
                    e.Handled = true;
                    
                }
            }
        }

        public string ProjectPath { get; set; }
        public string ImportFile { get; set; }

        private void btnNext_Click(object sender, EventArgs e) {
            // For example, folder C:\Docs and name Story give C:\Docs\Story.box.
            string newPath = txtProjectFolder.Text + "\\" + txtProjectName.Text + ".box";
            if (System.IO.File.Exists(newPath)) {
                // Any answer but Yes returns with the dialog still open and neither property set.
                if (Program.appForm.ShowMessageBox("The project '" + newPath + "' already exists. Do you want to overwrite it? This will erase any existing information.", "A Project Already Exists With This Name", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;
            }
            ProjectPath = newPath;
            ImportFile = txtImportFilePath.Text;
            this.DialogResult = DialogResult.OK;
            this.Hide();

        }

    }
}
