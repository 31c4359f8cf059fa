/*
 * Shows a root document compiled to RTF in a read-only rich text box, with a status strip docked
 * below it. SetDocuments stores the root id and renders it. BodyChanged and UpdateText rebuild the
 * whole text with fixed compile options and put the caret back at its old character offset.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace storybox
{
    /// <summary>
    /// Read-only view of the compiled manuscript under one root document, rebuilt in full on every
    /// update.
    /// </summary>
    public class CombinationView : UserControl
    {
        private System.ComponentModel.IContainer components;
        RadStatusStrip radStatusStrip1;
        private RichTextBoxEx richTextBox1;
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is null unless the designer added components; base.Dispose
            // runs either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stays 0 until SetDocuments is called.
        /// </summary>
        private int mRootId = 0;
        private void InitializeComponent()
        {
            this.radStatusStrip1 = new Telerik.WinControls.UI.RadStatusStrip();
            this.richTextBox1 = new storybox.RichTextBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.AutoSize = true;
            this.radStatusStrip1.LayoutStyle = Telerik.WinControls.UI.RadStatusBarLayoutStyle.Stack;
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 352);
            this.radStatusStrip1.Name = "radStatusStrip1";
            this.radStatusStrip1.SizingGrip = false;
            this.radStatusStrip1.Size = new System.Drawing.Size(505, 24);
            this.radStatusStrip1.TabIndex = 0;
            this.radStatusStrip1.Text = "radStatusStrip1";
            // 
            // richTextBox1
            // 
            this.richTextBox1.AcceptsTab = true;
            this.richTextBox1.AutoWordSelection = true;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.BulletStyle = storybox.RichTextBoxEx.AdvRichTextBulletStyle.Period;
            this.richTextBox1.BulletType = storybox.RichTextBoxEx.AdvRichTextBulletType.None;
            this.richTextBox1.CenterInput = false;
            this.richTextBox1.CustomScrollBar = null;
            this.richTextBox1.CustomScrollBarVisible = true;
            this.richTextBox1.CustomScrollBarXOffset = 0;
            this.richTextBox1.DetectUrls = true;
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.InsertPointOffset = 0;
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.PasteRTFAsPlainText = false;
            this.richTextBox1.PrintDocument = null;
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richTextBox1.Size = new System.Drawing.Size(505, 352);
            this.richTextBox1.SuppressTextChangeEvents = false;
            this.richTextBox1.TabIndex = 1;
            this.richTextBox1.Text = "";
            // 
            // CombinationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.radStatusStrip1);
            this.Name = "CombinationView";
            this.Size = new System.Drawing.Size(505, 376);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        public CombinationView() : base()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
        }

        public void SetDocuments(int rootId)
        {
            // Unload runs before the new id is stored, and its body is empty.
            this.Unload();
            this.mRootId = rootId;
            UpdateText();
        }

        /// <summary>
        /// The sender is ignored, so a change in any document recompiles the whole root.
        /// </summary>
        public void BodyChanged(SBDocument sender )
        {
                    UpdateText();
        }

        /// <summary>
        /// Compiles the root with its children, marked items only, "#" between scenes, no synopsis
        /// or notes, and typographer quotes. The caret is restored by offset, so edits earlier in
        /// the text shift where it lands.
        /// </summary>
        public void UpdateText()
        {
            // The offset is saved before the text is replaced so it can be restored afterwards.
            int selectionStart = this.richTextBox1.SelectionStart;
            this.richTextBox1.SetRTF("");
            DocCompiler dc = new DocCompiler();

            dc.IncludeChildren = true;
            dc.IncludeUnmarked = false;
            dc.SceneSeparator = "#";
            dc.IncludeSynopsis = false;
            dc.IncludeNotes = false;
            dc.TypographerQuotes = true;
            dc.KindleFix = false;
            this.richTextBox1.Font = Program.DocumentFont;
            this.richTextBox1.SetRTF(dc.MakeRTF(mRootId));
            // If the new text is shorter, the RichTextBox puts the caret at the end of the text;
            // for example, a saved offset of 500 lands at 300 when the text is 300 characters
            // long.
            this.richTextBox1.SelectionStart = selectionStart;
            this.richTextBox1.ScrollToCaret();
        }

        public void Unload()
        {
        }

    }
}
