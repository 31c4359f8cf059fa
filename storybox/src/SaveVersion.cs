/*
 * Modal dialog that asks for a version name, a comment and a retain flag. Save and Cancel close it
 * with DialogResult OK or Cancel, and the caller reads the three properties afterwards.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace storybox {
	public partial class SaveVersion : RadForm {
		public SaveVersion() {
			InitializeComponent();
		}

		private void radTextBox2_TextChanged(object sender, EventArgs e) {

		}

		public string VersionName {
			get { return txtName.Text; }
		}

		public string VersionComment {
			get { return txtComment.Text; }
		}

		/// <summary>
		/// True only when the box is fully checked, so an indeterminate state counts as false.
		/// </summary>
		public bool Retain {
			get { return chkRetain.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On; }
		}

		private void btnSave_Click(object sender, EventArgs e) {
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e) {
			this.Close();
		}
	}
}
