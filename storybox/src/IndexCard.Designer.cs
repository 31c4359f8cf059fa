namespace storybox
{
    partial class IndexCard
    {
        #region Component Designer generated code

        /// <summary>
        /// The title runs along the top, with the button panel over its right end; the synopsis
        /// fills the rest beside its scroll bar. The synopsis starts in drag mode (read-only).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radContextMenu1 = new Telerik.WinControls.UI.RadContextMenu(this.components);
            this.miMovePrevious = new Telerik.WinControls.UI.RadMenuItem();
            this.miMoveNext = new Telerik.WinControls.UI.RadMenuItem();
            this.radContextMenuManager1 = new Telerik.WinControls.UI.RadContextMenuManager();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.txtTitle = new System.Windows.Forms.RichTextBox();
            this.txtSynopsis = new storybox.RichTextBoxEx();
            this.panelButtons = new Telerik.WinControls.UI.RadPanel();
            this.btnLeft = new Telerik.WinControls.UI.RadButton();
            this.btnViewDocument = new Telerik.WinControls.UI.RadButton();
            this.btnRight = new Telerik.WinControls.UI.RadButton();
            this.timerHover = new System.Windows.Forms.Timer(this.components);
            this.radVScrollBar1 = new Telerik.WinControls.UI.RadVScrollBar();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // radContextMenu1
            // 
            this.radContextMenu1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.miMovePrevious,
            this.miMoveNext});
            this.radContextMenu1.DropDownOpening += new System.ComponentModel.CancelEventHandler(this.radContextMenu1_DropDownOpening);
            // 
            // miMovePrevious
            // 
            this.miMovePrevious.Name = "miMovePrevious";
            this.miMovePrevious.Text = "Move Previous";
            this.miMovePrevious.Click += new System.EventHandler(this.miMovePrevious_Click);
            // 
            // miMoveNext
            // 
            this.miMoveNext.Name = "miMoveNext";
            this.miMoveNext.Text = "Move Next";
            this.miMoveNext.Click += new System.EventHandler(this.miMoveNext_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // txtTitle
            // 
            this.txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.txtTitle.Location = new System.Drawing.Point(4, 4);
            this.txtTitle.Multiline = false;
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.txtTitle.Size = new System.Drawing.Size(242, 22);
            this.txtTitle.TabIndex = 0;
            this.txtTitle.Text = "";
            this.txtTitle.TextChanged += new System.EventHandler(this.txtTitle_TextChanged);
            this.txtTitle.DoubleClick += new System.EventHandler(this.txtTitle_DoubleClick);
            this.txtTitle.Enter += new System.EventHandler(this.txtTitle_Enter);
            this.txtTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTitle_KeyDown);
            this.txtTitle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTitle_KeyPress);
            this.txtTitle.Leave += new System.EventHandler(this.txtTitle_Leave);
            this.txtTitle.MouseLeave += new System.EventHandler(this.txtTitle_MouseLeave);
            this.txtTitle.MouseHover += new System.EventHandler(this.txtTitle_MouseHover);
            // The title covers the card's top edge, where IndexCard_MouseMove shows the buttons.
            this.txtTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.IndexCard_MouseMove);
            // 
            // txtSynopsis
            // 
            this.txtSynopsis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSynopsis.AutoWordSelection = false;
            this.txtSynopsis.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSynopsis.Location = new System.Drawing.Point(4, 30);
            this.txtSynopsis.Name = "txtSynopsis";
            this.txtSynopsis.ReadOnly = true;
            this.txtSynopsis.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.txtSynopsis.Size = new System.Drawing.Size(225, 116);
            this.txtSynopsis.TabIndex = 1;
            this.txtSynopsis.Text = "";
            this.txtSynopsis.TextChanged += new System.EventHandler(this.txtSynopsis_TextChanged);
            this.txtSynopsis.Enter += new System.EventHandler(this.txtSynopsis_Enter);
            this.txtSynopsis.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSynopsis_KeyDown);
            this.txtSynopsis.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSynopsis_KeyPress);
            this.txtSynopsis.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSynopsis_KeyUp);
            this.txtSynopsis.Leave += new System.EventHandler(this.txtSynopsis_Leave);
            this.txtSynopsis.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.txtSynopsis_MouseDoubleClick);
            this.txtSynopsis.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtSynopsis_MouseDown);
            this.txtSynopsis.MouseMove += new System.Windows.Forms.MouseEventHandler(this.txtSynopsis_MouseMove);
            this.txtSynopsis.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txtSynopsis_MouseUp);
            this.txtSynopsis.Resize += new System.EventHandler(this.txtSynopsis_Resize);
            this.radContextMenuManager1.SetRadContextMenu(this.txtSynopsis, this.radContextMenu1);
            // 
            // panelButtons
            // 
            this.panelButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelButtons.Controls.Add(this.btnLeft);
            this.panelButtons.Controls.Add(this.btnViewDocument);
            this.panelButtons.Controls.Add(this.btnRight);
            this.panelButtons.Location = new System.Drawing.Point(178, 2);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(70, 26);
            this.panelButtons.TabIndex = 2;
            this.panelButtons.MouseEnter += new System.EventHandler(this.panelButtons_MouseEnter);
            this.panelButtons.MouseLeave += new System.EventHandler(this.panelButtons_MouseLeave);
            this.panelButtons.VisibleChanged += new System.EventHandler(this.panelButtons_VisibleChanged);
            // 
            // btnLeft
            // 
            this.btnLeft.Location = new System.Drawing.Point(2, 2);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(22, 22);
            this.btnLeft.TabIndex = 0;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // btnViewDocument
            // 
            this.btnViewDocument.Location = new System.Drawing.Point(24, 2);
            this.btnViewDocument.Name = "btnViewDocument";
            this.btnViewDocument.Size = new System.Drawing.Size(22, 22);
            this.btnViewDocument.TabIndex = 1;
            this.btnViewDocument.Click += new System.EventHandler(this.btnViewDocument_Click);
            // 
            // btnRight
            // 
            this.btnRight.Location = new System.Drawing.Point(46, 2);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(22, 22);
            this.btnRight.TabIndex = 2;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // timerHover
            // 
            this.timerHover.Tick += new System.EventHandler(this.timerHover_Tick);
            // 
            // radVScrollBar1
            // 
            this.radVScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radVScrollBar1.LargeChange = 1;
            this.radVScrollBar1.Location = new System.Drawing.Point(231, 30);
            this.radVScrollBar1.Maximum = 0;
            this.radVScrollBar1.Name = "radVScrollBar1";
            this.radVScrollBar1.Size = new System.Drawing.Size(16, 116);
            this.radVScrollBar1.TabIndex = 3;
            this.radVScrollBar1.VisibleChanged += new System.EventHandler(this.radVScrollBar1_VisibleChanged);
            // 
            // IndexCard
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.txtSynopsis);
            this.Controls.Add(this.radVScrollBar1);
            this.Name = "IndexCard";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(250, 150);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.IndexCard_MouseMove);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
