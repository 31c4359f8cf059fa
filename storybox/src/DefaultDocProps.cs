/*
 * A private loader sits between the controls and the global defaults. The constructor fills the
 * loader from the globals and fills both drop-downs, and each type selection changes which loader
 * entry the controls mirror. StoreShown writes the controls back into that entry, so it runs
 * before each switch and before OK copies the loader out. Flags are stored as 1 or 0.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace storybox
{
    /// <summary>
    /// Edits the program-wide default status, include, page break and preserve-formatting values
    /// that a new document of each type gets. The edits are made on a copy, which replaces
    /// Program.DefaultDocumentProps and is saved only on OK.
    /// </summary>
    public class DefaultDocProps : RadForm
    {
        private System.ComponentModel.IContainer components;
        private RadLabel lblDocType;
        private RadDropDownList cboDocType;
        private RadLabel lblStatus;
        private RadDropDownList cboStatus;
        private RadCheckBox chkInclude;
        private RadCheckBox chkPageBreak;
        private RadCheckBox chkPreserveFormat;
        private RadButton btnOk;
        private RadButton btnCancel;

        /// <summary>
        /// This is the working copy; only btnOk_Click reads it back into the global defaults.
        /// </summary>
        private DefaultDocPropLoader m_props = new DefaultDocPropLoader();
        /// <summary>The type whose values the controls show, null before the first selection.</summary>
        private DefaultDocProperties m_shown;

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
            this.lblDocType = new Telerik.WinControls.UI.RadLabel();
            this.cboDocType = new Telerik.WinControls.UI.RadDropDownList();
            this.lblStatus = new Telerik.WinControls.UI.RadLabel();
            this.cboStatus = new Telerik.WinControls.UI.RadDropDownList();
            this.chkInclude = new Telerik.WinControls.UI.RadCheckBox();
            this.chkPageBreak = new Telerik.WinControls.UI.RadCheckBox();
            this.chkPreserveFormat = new Telerik.WinControls.UI.RadCheckBox();
            this.btnOk = new Telerik.WinControls.UI.RadButton();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.SuspendLayout();
            // 
            // lblDocType
            // 
            this.lblDocType.Location = new System.Drawing.Point(12, 14);
            this.lblDocType.Name = "lblDocType";
            this.lblDocType.Size = new System.Drawing.Size(90, 18);
            this.lblDocType.Text = "Document Type";
            // 
            // cboDocType
            // 
            this.cboDocType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cboDocType.Location = new System.Drawing.Point(110, 12);
            this.cboDocType.Name = "cboDocType";
            this.cboDocType.Size = new System.Drawing.Size(160, 20);
            this.cboDocType.TabIndex = 0;
            this.cboDocType.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboDocType_SelectedIndexChanged);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 44);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(90, 18);
            this.lblStatus.Text = "Status";
            // 
            // cboStatus
            // 
            this.cboStatus.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cboStatus.Location = new System.Drawing.Point(110, 42);
            this.cboStatus.Name = "cboStatus";
            this.cboStatus.Size = new System.Drawing.Size(160, 20);
            this.cboStatus.TabIndex = 1;
            // 
            // chkInclude
            // 
            this.chkInclude.Location = new System.Drawing.Point(12, 74);
            this.chkInclude.Name = "chkInclude";
            this.chkInclude.Size = new System.Drawing.Size(200, 18);
            this.chkInclude.TabIndex = 2;
            this.chkInclude.Text = "Include In Manuscript";
            // 
            // chkPageBreak
            // 
            this.chkPageBreak.Location = new System.Drawing.Point(12, 98);
            this.chkPageBreak.Name = "chkPageBreak";
            this.chkPageBreak.Size = new System.Drawing.Size(200, 18);
            this.chkPageBreak.TabIndex = 3;
            this.chkPageBreak.Text = "Page Break Before";
            // 
            // chkPreserveFormat
            // 
            this.chkPreserveFormat.Location = new System.Drawing.Point(12, 122);
            this.chkPreserveFormat.Name = "chkPreserveFormat";
            this.chkPreserveFormat.Size = new System.Drawing.Size(200, 18);
            this.chkPreserveFormat.TabIndex = 4;
            this.chkPreserveFormat.Text = "Preserve Formatting";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(114, 154);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "&Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(195, 154);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Cancel";
            // 
            // DefaultDocProps
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 189);
            this.Controls.Add(this.lblDocType);
            this.Controls.Add(this.cboDocType);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.cboStatus);
            this.Controls.Add(this.chkInclude);
            this.Controls.Add(this.chkPageBreak);
            this.Controls.Add(this.chkPreserveFormat);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DefaultDocProps";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Default Document Properties";
            this.ResumeLayout(false);

        }
#endregion

        /// <summary>
        /// The status names come from the open project; without one, a status shows as its id.
        /// </summary>
        public DefaultDocProps()
        {
            InitializeComponent();
            m_props.LoadFromDefaults(Program.DefaultDocumentProps);
            if (Program.Project != null)
            {
                foreach (Status status in Program.Project.StatusList)
                {
                    cboStatus.Items.Add(new RadListDataItem(status.text, status.id));
                }
            }
            // Starts at 1, as in OptionsForm: DocumentTypes value 0 is no type.
            for (int i = 1; i < (int)SBDocument.DocumentTypes.Size; i++)
            {
                // Each item's value is the enum member itself, which the selection handler casts
                // back.
                cboDocType.Items.Add(new RadListDataItem(((SBDocument.DocumentTypes)i).ToString(), (SBDocument.DocumentTypes)i));
            }
            cboDocType.SelectedIndex = 0;
        }

        /// <summary>
        /// Keeps the values of the type shown so far, then shows the newly selected type.
        /// </summary>
        private void cboDocType_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // This runs before m_shown is replaced, so edits to the previous type are kept; on the
            // first selection m_shown is null and nothing is written.
            StoreShown();
            // With no selection, m_shown stays on the old entry.
            if (cboDocType.SelectedValue == null)
            {
                return;
            }
            m_shown = m_props.ForDocType((SBDocument.DocumentTypes)cboDocType.SelectedValue);
            RadListDataItem statusItem = null;
            // Project statuses are matched by id with no early exit, so if ids repeat the last
            // match wins.
            foreach (RadListDataItem item in cboStatus.Items)
            {
                if ((int)item.Value == m_shown.Status)
                {
                    statusItem = item;
                }
            }
            // An id the project does not list is added as an item, so it stays selectable and
            // StoreShown reads it back. A later type with the same id then finds this item instead
            // of adding another.
            if (statusItem == null)
            {
                statusItem = new RadListDataItem(m_shown.Status.ToString(), m_shown.Status);
                cboStatus.Items.Add(statusItem);
            }
            cboStatus.SelectedItem = statusItem;
            chkInclude.Checked = m_shown.Include != 0;
            chkPageBreak.Checked = m_shown.PageBreakBefore != 0;
            chkPreserveFormat.Checked = m_shown.PreserveFormat != 0;
        }

        private void StoreShown()
        {
            if (m_shown != null)
            {
                // The id comes from the status item selected when this entry was shown.
                m_shown.Status = (int)cboStatus.SelectedValue;
                m_shown.Include = chkInclude.Checked ? 1 : 0;
                m_shown.PageBreakBefore = chkPageBreak.Checked ? 1 : 0;
                m_shown.PreserveFormat = chkPreserveFormat.Checked ? 1 : 0;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            StoreShown();
            // StoreShown comes first, or the edits to the type still on screen would be lost. Then
            // the loader's values replace the globals before they are written to the program
            // database.
            Program.DefaultDocumentProps.LoadFromDefaults(m_props);
            Program.DefaultDocumentProps.WriteToProgramDB();
            this.Close();
        }
    }
}
