/*
 * A fixed-size dialog with one number box for the first-line indent, where Enter and Escape act as
 * OK and Cancel through AcceptButton and CancelButton. The Indent property reads and writes that
 * box.
 */
using System.Windows.Forms;

namespace storybox
{
    /// <summary>
    /// Asks for the first-line indent of the selected paragraphs, in pixels. OK returns
    /// DialogResult.OK and the caller reads Indent.
    /// </summary>
    public class ParagraphIndentForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label lblIndent;
        private NumericUpDown numIndent;
        private Button btnOK;
        private Button btnCancel;

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // form's own disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblIndent = new System.Windows.Forms.Label();
            this.numIndent = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numIndent)).BeginInit();
            this.SuspendLayout();
            // 
            // lblIndent
            // 
            this.lblIndent.AutoSize = true;
            this.lblIndent.Location = new System.Drawing.Point(12, 16);
            this.lblIndent.Name = "lblIndent";
            this.lblIndent.Size = new System.Drawing.Size(104, 13);
            this.lblIndent.Text = "First line indent (pixels)";
            // 
            // numIndent
            // 
            this.numIndent.Location = new System.Drawing.Point(150, 14);
            this.numIndent.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numIndent.Name = "numIndent";
            this.numIndent.Size = new System.Drawing.Size(70, 20);
            this.numIndent.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(64, 50);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(145, 50);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // ParagraphIndentForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(232, 85);
            this.Controls.Add(this.lblIndent);
            this.Controls.Add(this.numIndent);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParagraphIndentForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Paragraph Indent";
            ((System.ComponentModel.ISupportInitialize)(this.numIndent)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

#endregion

        public ParagraphIndentForm()
        {
            // This must run before Indent is used, because numIndent is created here.
            InitializeComponent();
        }

        /// <summary>
        /// The indent in pixels; values outside 0 to 1000 are clamped when set.
        /// </summary>
        public int Indent
        {
            get { return (int)numIndent.Value; }
            // Setting NumericUpDown.Value outside Minimum (0 by default) to Maximum (1000) throws,
            // so the value is clamped first: 1500 becomes 1000 and -5 becomes 0.
            set { numIndent.Value = System.Math.Max(numIndent.Minimum, System.Math.Min(numIndent.Maximum, value)); }
        }
    }

}
