namespace storybox {
	partial class SaveVersion {
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
			this.txtName = new Telerik.WinControls.UI.RadTextBox();
			this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
			this.txtComment = new Telerik.WinControls.UI.RadTextBox();
			this.chkRetain = new Telerik.WinControls.UI.RadCheckBox();
			this.btnSave = new Telerik.WinControls.UI.RadButton();
			this.btnCancel = new Telerik.WinControls.UI.RadButton();
			this.SuspendLayout();
			// 
			// radLabel1
			// 
			this.radLabel1.Location = new System.Drawing.Point(12, 14);
			this.radLabel1.Name = "radLabel1";
			this.radLabel1.Size = new System.Drawing.Size(70, 18);
			this.radLabel1.Text = "Name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(88, 12);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(284, 20);
			this.txtName.TabIndex = 0;
			// 
			// radLabel2
			// 
			this.radLabel2.Location = new System.Drawing.Point(12, 42);
			this.radLabel2.Name = "radLabel2";
			this.radLabel2.Size = new System.Drawing.Size(70, 18);
			this.radLabel2.Text = "Comment";
			// 
			// txtComment
			// 
			this.txtComment.Location = new System.Drawing.Point(88, 40);
			this.txtComment.Multiline = true;
			this.txtComment.Name = "txtComment";
			this.txtComment.Size = new System.Drawing.Size(284, 80);
			this.txtComment.TabIndex = 1;
			this.txtComment.TextChanged += new System.EventHandler(this.radTextBox2_TextChanged);
			// 
			// chkRetain
			// 
			this.chkRetain.Location = new System.Drawing.Point(88, 128);
			this.chkRetain.Name = "chkRetain";
			this.chkRetain.Size = new System.Drawing.Size(200, 18);
			this.chkRetain.TabIndex = 2;
			this.chkRetain.Text = "Retain";
			// 
			// btnSave
			// 
			this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSave.Location = new System.Drawing.Point(216, 156);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "&Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(297, 156);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// SaveVersion
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 191);
			this.Controls.Add(this.radLabel1);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.radLabel2);
			this.Controls.Add(this.txtComment);
			this.Controls.Add(this.chkRetain);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveVersion";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save Version";
			this.ResumeLayout(false);
		}

		private Telerik.WinControls.UI.RadTextBox txtName;
		private Telerik.WinControls.UI.RadTextBox txtComment;
		private Telerik.WinControls.UI.RadLabel radLabel1;
		private Telerik.WinControls.UI.RadLabel radLabel2;
		private Telerik.WinControls.UI.RadButton btnSave;
		private Telerik.WinControls.UI.RadButton btnCancel;
		private Telerik.WinControls.UI.RadCheckBox chkRetain;
	}
}
