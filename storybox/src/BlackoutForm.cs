/*
 * A borderless, solid-black window that shows no icon and no taskbar entry. The constructor sets
 * all of its appearance through InitializeComponent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace storybox
{
    public class BlackoutForm : Form
    {
        private System.ComponentModel.IContainer components;
        protected override void Dispose(bool disposing)
        {
            // components may be null here, so it is disposed only when present. base.Dispose runs
            // in both cases.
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
            this.SuspendLayout();
            // 
            // BlackoutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BlackoutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "BlackoutForm";
            this.ResumeLayout(false);

        }

#endregion

        public BlackoutForm()
        {
            InitializeComponent();
        }
    }

}
