namespace storybox {
    partial class ImportWizard {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panelImport = new Telerik.WinControls.UI.RadPanel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.btnChooseImportFile = new Telerik.WinControls.UI.RadButton();
            this.txtImportFilePath = new Telerik.WinControls.UI.RadTextBox();
            this.btnNext = new Telerik.WinControls.UI.RadButton();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnBack = new Telerik.WinControls.UI.RadButton();
            this.panelNewProject = new Telerik.WinControls.UI.RadPanel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.btnChooseProjectFolder = new Telerik.WinControls.UI.RadButton();
            this.txtProjectFolder = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.txtProjectName = new Telerik.WinControls.UI.RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelImport)).BeginInit();
            this.panelImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnChooseImportFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImportFilePath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelNewProject)).BeginInit();
            this.panelNewProject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnChooseProjectFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panelImport
            // 
            this.panelImport.Controls.Add(this.radLabel1);
            this.panelImport.Controls.Add(this.btnChooseImportFile);
            this.panelImport.Controls.Add(this.txtImportFilePath);
            this.panelImport.Location = new System.Drawing.Point(13, 139);
            this.panelImport.Name = "panelImport";
            this.panelImport.Size = new System.Drawing.Size(404, 66);
            this.panelImport.TabIndex = 0;
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(19, 4);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(116, 18);
            this.radLabel1.TabIndex = 2;
            this.radLabel1.Text = "Choose File To Import";
            // 
            // btnChooseImportFile
            // 
            this.btnChooseImportFile.Location = new System.Drawing.Point(360, 25);
            this.btnChooseImportFile.Name = "btnChooseImportFile";
            this.btnChooseImportFile.Size = new System.Drawing.Size(28, 24);
            this.btnChooseImportFile.TabIndex = 1;
            this.btnChooseImportFile.Text = ". . .";
            this.btnChooseImportFile.Click += new System.EventHandler(this.btnChooseImportFile_Click);
            // 
            // txtImportFilePath
            // 
            this.txtImportFilePath.Location = new System.Drawing.Point(19, 25);
            this.txtImportFilePath.Name = "txtImportFilePath";
            this.txtImportFilePath.Size = new System.Drawing.Size(334, 20);
            this.txtImportFilePath.TabIndex = 0;
            this.txtImportFilePath.TabStop = false;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(263, 211);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 24);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Import";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(344, 211);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Location = new System.Drawing.Point(182, 211);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 24);
            this.btnBack.TabIndex = 3;
            this.btnBack.Text = "Back";
            // 
            // panelNewProject
            // 
            this.panelNewProject.Controls.Add(this.radLabel3);
            this.panelNewProject.Controls.Add(this.btnChooseProjectFolder);
            this.panelNewProject.Controls.Add(this.txtProjectFolder);
            this.panelNewProject.Controls.Add(this.radLabel2);
            this.panelNewProject.Controls.Add(this.txtProjectName);
            this.panelNewProject.Location = new System.Drawing.Point(13, 12);
            this.panelNewProject.Name = "panelNewProject";
            this.panelNewProject.Size = new System.Drawing.Size(403, 109);
            this.panelNewProject.TabIndex = 4;
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(18, 52);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(161, 18);
            this.radLabel3.TabIndex = 7;
            this.radLabel3.Text = "Choose Folder For New Project";
            // 
            // btnChooseProjectFolder
            // 
            this.btnChooseProjectFolder.Location = new System.Drawing.Point(359, 74);
            this.btnChooseProjectFolder.Name = "btnChooseProjectFolder";
            this.btnChooseProjectFolder.Size = new System.Drawing.Size(28, 24);
            this.btnChooseProjectFolder.TabIndex = 6;
            this.btnChooseProjectFolder.Text = ". . .";
            this.btnChooseProjectFolder.Click += new System.EventHandler(this.btnChooseProjectFolder_Click);
            // 
            // txtProjectFolder
            // 
            this.txtProjectFolder.Location = new System.Drawing.Point(18, 74);
            this.txtProjectFolder.Name = "txtProjectFolder";
            this.txtProjectFolder.Size = new System.Drawing.Size(334, 20);
            this.txtProjectFolder.TabIndex = 5;
            this.txtProjectFolder.TabStop = false;
            this.txtProjectFolder.TextChanged += new System.EventHandler(this.txtProjectFolder_TextChanged);
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(18, 4);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(159, 18);
            this.radLabel2.TabIndex = 4;
            this.radLabel2.Text = "Choose Name For New Project";
            // 
            // txtProjectName
            // 
            this.txtProjectName.Location = new System.Drawing.Point(18, 26);
            this.txtProjectName.Name = "txtProjectName";
            this.txtProjectName.Size = new System.Drawing.Size(334, 20);
            this.txtProjectName.TabIndex = 2;
            this.txtProjectName.TabStop = false;
            this.txtProjectName.TextChanged += new System.EventHandler(this.txtProjectName_TextChanged);
            this.txtProjectName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtProjectName_KeyPress);
            // 
            // ImportWizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(431, 247);
            this.Controls.Add(this.panelNewProject);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.panelImport);
            this.Name = "ImportWizard";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Import Wizard";
            this.ThemeName = "ControlDefault";
            ((System.ComponentModel.ISupportInitialize)(this.panelImport)).EndInit();
            this.panelImport.ResumeLayout(false);
            this.panelImport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnChooseImportFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImportFilePath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelNewProject)).EndInit();
            this.panelNewProject.ResumeLayout(false);
            this.panelNewProject.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnChooseProjectFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadPanel panelImport;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadButton btnChooseImportFile;
        private Telerik.WinControls.UI.RadTextBox txtImportFilePath;
        private Telerik.WinControls.UI.RadButton btnNext;
        private Telerik.WinControls.UI.RadButton btnCancel;
        private Telerik.WinControls.UI.RadButton btnBack;
        private Telerik.WinControls.UI.RadPanel panelNewProject;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadButton btnChooseProjectFolder;
        private Telerik.WinControls.UI.RadTextBox txtProjectFolder;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadTextBox txtProjectName;
    }
}
