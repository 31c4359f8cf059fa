/*
 * Shows a version label and a progress bar, with no control box, so the user cannot close it. The
 * caller drives it by setting Version and calling UpdateProgress, and both repaint before
 * returning.
 */
using System.Windows.Forms;

namespace storybox
{
    /// <summary>
    /// Modeless window shown while SBProject.UpgradeFrom upgrades a project file on the UI thread,
    /// so every change repaints at once.
    /// </summary>
    class FileUpdgradeProgress : Form
    {
        private System.ComponentModel.IContainer components;
        private Label lblVersion;
        private ProgressBar progressBar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

#region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblVersion = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(12, 12);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(300, 20);
            this.lblVersion.TabIndex = 0;
            this.lblVersion.Text = "Upgrading project file";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 40);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(300, 20);
            this.progressBar.TabIndex = 1;
            // 
            // FileUpdgradeProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 72);
            this.ControlBox = false;
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FileUpdgradeProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Upgrading Project";
            this.ResumeLayout(false);

        }
#endregion

        public FileUpdgradeProgress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The version the file is being upgraded to.
        /// </summary>
        public string Version
        {
            set
            {
                lblVersion.Text = "Upgrading project file to version " + value;
                Refresh();
            }
        }

        public void UpdateProgress(int current, int max)
        {
            // Maximum is set before Value so that a value above the old maximum is accepted;
            // current must still lie between 0 and max, or ProgressBar throws.
            progressBar.Maximum = max;
            progressBar.Value = current;
            Refresh();
        }
    }
}
