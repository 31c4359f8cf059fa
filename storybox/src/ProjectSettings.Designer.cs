namespace storybox
{
	partial class ProjectSettings
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.pageView = new Telerik.WinControls.UI.RadPageView();
			this.pageProject = new Telerik.WinControls.UI.RadPageViewPage();
			this.pageGoals = new Telerik.WinControls.UI.RadPageViewPage();
			this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
			this.txtTitle = new Telerik.WinControls.UI.RadTextBox();
			this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
			this.txtAuthor = new Telerik.WinControls.UI.RadTextBox();
			this.chkRememberLastView = new Telerik.WinControls.UI.RadCheckBox();
			this.chkDisplaySessionWordCount = new Telerik.WinControls.UI.RadCheckBox();
			this.chkCalculateGoals = new Telerik.WinControls.UI.RadCheckBox();
			this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
			this.txtWordCountGoal = new Telerik.WinControls.UI.RadSpinEditor();
			this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
			this.txtDailyWordCountGoal = new Telerik.WinControls.UI.RadSpinEditor();
			this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
			this.cboStory = new Telerik.WinControls.UI.RadDropDownList();
			this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
			this.txtStoryWordCountGoal = new Telerik.WinControls.UI.RadSpinEditor();
			this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
			this.txtStoryDailyWordCountGoal = new Telerik.WinControls.UI.RadSpinEditor();
			this.btnOk = new Telerik.WinControls.UI.RadButton();
			this.btnCancel = new Telerik.WinControls.UI.RadButton();
			this.pageView.SuspendLayout();
			this.pageProject.SuspendLayout();
			this.pageGoals.SuspendLayout();
			this.SuspendLayout();
			// 
			// pageView
			// 
			this.pageView.Controls.Add(this.pageProject);
			this.pageView.Controls.Add(this.pageGoals);
			this.pageView.Location = new System.Drawing.Point(3, 2);
			this.pageView.Name = "pageView";
			this.pageView.Size = new System.Drawing.Size(394, 246);
			this.pageView.TabIndex = 0;
			// 
			// pageProject
			// 
			this.pageProject.Controls.Add(this.radLabel1);
			this.pageProject.Controls.Add(this.txtTitle);
			this.pageProject.Controls.Add(this.radLabel2);
			this.pageProject.Controls.Add(this.txtAuthor);
			this.pageProject.Controls.Add(this.chkRememberLastView);
			this.pageProject.Controls.Add(this.chkDisplaySessionWordCount);
			this.pageProject.Name = "pageProject";
			this.pageProject.Text = "Project";
			// 
			// pageGoals
			// 
			this.pageGoals.Controls.Add(this.chkCalculateGoals);
			this.pageGoals.Controls.Add(this.radLabel3);
			this.pageGoals.Controls.Add(this.txtWordCountGoal);
			this.pageGoals.Controls.Add(this.radLabel4);
			this.pageGoals.Controls.Add(this.txtDailyWordCountGoal);
			this.pageGoals.Controls.Add(this.radLabel5);
			this.pageGoals.Controls.Add(this.cboStory);
			this.pageGoals.Controls.Add(this.radLabel6);
			this.pageGoals.Controls.Add(this.txtStoryWordCountGoal);
			this.pageGoals.Controls.Add(this.radLabel7);
			this.pageGoals.Controls.Add(this.txtStoryDailyWordCountGoal);
			this.pageGoals.Name = "pageGoals";
			this.pageGoals.Text = "Goals";
			// 
			// radLabel1
			// 
			this.radLabel1.Location = new System.Drawing.Point(12, 15);
			this.radLabel1.Name = "radLabel1";
			this.radLabel1.Text = "Title";
			// 
			// txtTitle
			// 
			this.txtTitle.Location = new System.Drawing.Point(120, 12);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(240, 20);
			this.txtTitle.TabIndex = 0;
			// 
			// radLabel2
			// 
			this.radLabel2.Location = new System.Drawing.Point(12, 43);
			this.radLabel2.Name = "radLabel2";
			this.radLabel2.Text = "Author";
			// 
			// txtAuthor
			// 
			this.txtAuthor.Location = new System.Drawing.Point(120, 40);
			this.txtAuthor.Name = "txtAuthor";
			this.txtAuthor.Size = new System.Drawing.Size(240, 20);
			this.txtAuthor.TabIndex = 1;
			// 
			// chkRememberLastView
			// 
			this.chkRememberLastView.Location = new System.Drawing.Point(12, 72);
			this.chkRememberLastView.Name = "chkRememberLastView";
			this.chkRememberLastView.TabIndex = 2;
			this.chkRememberLastView.Text = "Remember last view";
			// 
			// chkDisplaySessionWordCount
			// 
			this.chkDisplaySessionWordCount.Location = new System.Drawing.Point(12, 98);
			this.chkDisplaySessionWordCount.Name = "chkDisplaySessionWordCount";
			this.chkDisplaySessionWordCount.TabIndex = 3;
			this.chkDisplaySessionWordCount.Text = "Display session word count";
			// 
			// chkCalculateGoals
			// 
			this.chkCalculateGoals.Location = new System.Drawing.Point(12, 12);
			this.chkCalculateGoals.Name = "chkCalculateGoals";
			this.chkCalculateGoals.TabIndex = 0;
			this.chkCalculateGoals.Text = "Calculate the project's goals from the stories";
			this.chkCalculateGoals.CheckedChanged += new System.EventHandler(this.chkCalculateGoals_CheckedChanged);
			// 
			// radLabel3
			// 
			this.radLabel3.Location = new System.Drawing.Point(12, 43);
			this.radLabel3.Name = "radLabel3";
			this.radLabel3.Text = "Project goal";
			// 
			// txtWordCountGoal
			// 
			this.txtWordCountGoal.Location = new System.Drawing.Point(150, 41);
			this.txtWordCountGoal.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.txtWordCountGoal.Name = "txtWordCountGoal";
			this.txtWordCountGoal.Size = new System.Drawing.Size(90, 20);
			this.txtWordCountGoal.TabIndex = 1;
			// 
			// radLabel4
			// 
			this.radLabel4.Location = new System.Drawing.Point(12, 71);
			this.radLabel4.Name = "radLabel4";
			this.radLabel4.Text = "Project daily goal";
			// 
			// txtDailyWordCountGoal
			// 
			this.txtDailyWordCountGoal.Location = new System.Drawing.Point(150, 69);
			this.txtDailyWordCountGoal.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.txtDailyWordCountGoal.Name = "txtDailyWordCountGoal";
			this.txtDailyWordCountGoal.Size = new System.Drawing.Size(90, 20);
			this.txtDailyWordCountGoal.TabIndex = 2;
			// 
			// radLabel5
			// 
			this.radLabel5.Location = new System.Drawing.Point(12, 109);
			this.radLabel5.Name = "radLabel5";
			this.radLabel5.Text = "Story";
			// 
			// cboStory
			// 
			this.cboStory.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			this.cboStory.Location = new System.Drawing.Point(150, 106);
			this.cboStory.Name = "cboStory";
			this.cboStory.Size = new System.Drawing.Size(210, 20);
			this.cboStory.TabIndex = 3;
			this.cboStory.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboStory_SelectedIndexChanged);
			// 
			// radLabel6
			// 
			this.radLabel6.Location = new System.Drawing.Point(12, 137);
			this.radLabel6.Name = "radLabel6";
			this.radLabel6.Text = "Story goal";
			// 
			// txtStoryWordCountGoal
			// 
			this.txtStoryWordCountGoal.Location = new System.Drawing.Point(150, 135);
			this.txtStoryWordCountGoal.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.txtStoryWordCountGoal.Name = "txtStoryWordCountGoal";
			this.txtStoryWordCountGoal.Size = new System.Drawing.Size(90, 20);
			this.txtStoryWordCountGoal.TabIndex = 4;
			// 
			// radLabel7
			// 
			this.radLabel7.Location = new System.Drawing.Point(12, 165);
			this.radLabel7.Name = "radLabel7";
			this.radLabel7.Text = "Story daily goal";
			// 
			// txtStoryDailyWordCountGoal
			// 
			this.txtStoryDailyWordCountGoal.Location = new System.Drawing.Point(150, 163);
			this.txtStoryDailyWordCountGoal.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.txtStoryDailyWordCountGoal.Name = "txtStoryDailyWordCountGoal";
			this.txtStoryDailyWordCountGoal.Size = new System.Drawing.Size(90, 20);
			this.txtStoryDailyWordCountGoal.TabIndex = 5;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(221, 254);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "&Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(302, 254);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			// 
			// ProjectSettings
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(401, 288);
			this.Controls.Add(this.pageView);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProjectSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Project Settings";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProjectSettings_FormClosing);
			this.Load += new System.EventHandler(this.ProjectSettings_Load);
			this.pageView.ResumeLayout(false);
			this.pageProject.ResumeLayout(false);
			this.pageProject.PerformLayout();
			this.pageGoals.ResumeLayout(false);
			this.pageGoals.PerformLayout();
			this.ResumeLayout(false);
		}

		private Telerik.WinControls.UI.RadPageView pageView;
		private Telerik.WinControls.UI.RadPageViewPage pageProject;
		private Telerik.WinControls.UI.RadPageViewPage pageGoals;
		private Telerik.WinControls.UI.RadLabel radLabel1;
		private Telerik.WinControls.UI.RadTextBox txtTitle;
		private Telerik.WinControls.UI.RadLabel radLabel2;
		private Telerik.WinControls.UI.RadTextBox txtAuthor;
		private Telerik.WinControls.UI.RadCheckBox chkRememberLastView;
		private Telerik.WinControls.UI.RadCheckBox chkDisplaySessionWordCount;
		private Telerik.WinControls.UI.RadCheckBox chkCalculateGoals;
		private Telerik.WinControls.UI.RadLabel radLabel3;
		private Telerik.WinControls.UI.RadSpinEditor txtWordCountGoal;
		private Telerik.WinControls.UI.RadLabel radLabel4;
		private Telerik.WinControls.UI.RadSpinEditor txtDailyWordCountGoal;
		private Telerik.WinControls.UI.RadLabel radLabel5;
		private Telerik.WinControls.UI.RadDropDownList cboStory;
		private Telerik.WinControls.UI.RadLabel radLabel6;
		private Telerik.WinControls.UI.RadSpinEditor txtStoryWordCountGoal;
		private Telerik.WinControls.UI.RadLabel radLabel7;
		private Telerik.WinControls.UI.RadSpinEditor txtStoryDailyWordCountGoal;
		private Telerik.WinControls.UI.RadButton btnOk;
		private Telerik.WinControls.UI.RadButton btnCancel;
	}
}
