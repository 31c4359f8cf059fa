namespace storybox
{
	partial class OptionsForm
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
			this.components = new System.ComponentModel.Container();
			Telerik.WinControls.UI.RadListDataItem radListDataItem1 = new Telerik.WinControls.UI.RadListDataItem();
			Telerik.WinControls.UI.RadListDataItem radListDataItem2 = new Telerik.WinControls.UI.RadListDataItem();
			Telerik.WinControls.UI.RadListDataItem radListDataItem3 = new Telerik.WinControls.UI.RadListDataItem();
			Telerik.WinControls.UI.RadListDataItem radListDataItem4 = new Telerik.WinControls.UI.RadListDataItem();
			Telerik.WinControls.UI.RadListDataItem radListDataItem5 = new Telerik.WinControls.UI.RadListDataItem();
			Telerik.WinControls.UI.RadListDataItem radListDataItem6 = new Telerik.WinControls.UI.RadListDataItem();
			Telerik.WinControls.UI.RadListDataItem radListDataItem7 = new Telerik.WinControls.UI.RadListDataItem();
			Telerik.WinControls.UI.RadListDataItem radListDataItem8 = new Telerik.WinControls.UI.RadListDataItem();
			Telerik.WinControls.UI.RadListDataItem radListDataItem9 = new Telerik.WinControls.UI.RadListDataItem();
			Telerik.WinControls.UI.RadListDataItem radListDataItem10 = new Telerik.WinControls.UI.RadListDataItem();
			Telerik.WinControls.UI.RadListDataItem radListDataItem11 = new Telerik.WinControls.UI.RadListDataItem();
			Telerik.WinControls.UI.RadListDataItem radListDataItem12 = new Telerik.WinControls.UI.RadListDataItem();
			Telerik.WinControls.UI.RadListDataItem radListDataItem13 = new Telerik.WinControls.UI.RadListDataItem();
			Telerik.WinControls.UI.RadListDataItem radListDataItem14 = new Telerik.WinControls.UI.RadListDataItem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
			this.radPanel3 = new Telerik.WinControls.UI.RadPanel();
			this.radPanel5 = new Telerik.WinControls.UI.RadPanel();
			this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
			this.btnKindleGenPath = new Telerik.WinControls.UI.RadButton();
			this.txtKindleGenPath = new Telerik.WinControls.UI.RadTextBox();
			this.chkReloadDocuments = new Telerik.WinControls.UI.RadCheckBox();
			this.chkAutoUpdate = new Telerik.WinControls.UI.RadCheckBox();
			this.chkLoadLastProject = new Telerik.WinControls.UI.RadCheckBox();
			this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
			this.chkOutlineChapterTitleFontBold = new Telerik.WinControls.UI.RadCheckBox();
			this.txtChapterTitleFontSize = new Telerik.WinControls.UI.RadSpinEditor();
			this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
			this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
			this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
			this.chkShowSessionTime = new Telerik.WinControls.UI.RadCheckBox();
			this.lblChapterView = new Telerik.WinControls.UI.RadLabel();
			this.cboButtonStyle = new Telerik.WinControls.UI.RadDropDownList();
			this.cboDefViewDocType = new Telerik.WinControls.UI.RadDropDownList();
			this.cboDefView = new Telerik.WinControls.UI.RadDropDownList();
			this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
			this.treeTemplates = new Telerik.WinControls.UI.RadTreeView();
			this.cboTemplateDocumentType = new Telerik.WinControls.UI.RadDropDownList();
			this.radPanel4 = new Telerik.WinControls.UI.RadPanel();
			this.btnDefaultDocProps = new Telerik.WinControls.UI.RadButton();
			this.lblDefaultDocProps = new Telerik.WinControls.UI.RadLabel();
			this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
			this.txtParagraphSpaceBelow = new Telerik.WinControls.UI.RadSpinEditor();
			this.txtLineSpaceY = new Telerik.WinControls.UI.RadSpinEditor();
			this.txtParagraphSpaceAbove = new Telerik.WinControls.UI.RadSpinEditor();
			this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
			this.txtParagraphIndent = new Telerik.WinControls.UI.RadSpinEditor();
			this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
			this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
			this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
			this.cboDefaultFontSize = new Telerik.WinControls.UI.RadDropDownList();
			this.cboDefaultFont = new Telerik.WinControls.UI.RadDropDownList();
			this.cboLineSpaceRule = new Telerik.WinControls.UI.RadDropDownList();
			this.btnOk = new Telerik.WinControls.UI.RadButton();
			this.btnCancel = new Telerik.WinControls.UI.RadButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.radTabStrip = new Telerik.WinControls.UI.RadPageView();
			this.radPageViewPage1 = new Telerik.WinControls.UI.RadPageViewPage();
			this.radPageViewPage2 = new Telerik.WinControls.UI.RadPageViewPage();
			this.radPageViewPage3 = new Telerik.WinControls.UI.RadPageViewPage();
			this.radPageViewPage4 = new Telerik.WinControls.UI.RadPageViewPage();
			((System.ComponentModel.ISupportInitialize)(this.radPanel3)).BeginInit();
			this.radPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radPanel5)).BeginInit();
			this.radPanel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnKindleGenPath)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtKindleGenPath)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkReloadDocuments)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAutoUpdate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkLoadLastProject)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radPanel2)).BeginInit();
			this.radPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkOutlineChapterTitleFontBold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtChapterTitleFontSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkShowSessionTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblChapterView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboButtonStyle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboDefViewDocType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboDefView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
			this.radPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeTemplates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboTemplateDocumentType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radPanel4)).BeginInit();
			this.radPanel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnDefaultDocProps)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblDefaultDocProps)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtParagraphSpaceBelow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtLineSpaceY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtParagraphSpaceAbove)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtParagraphIndent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboDefaultFontSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboDefaultFont)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboLineSpaceRule)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOk)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radTabStrip)).BeginInit();
			this.radTabStrip.SuspendLayout();
			this.radPageViewPage1.SuspendLayout();
			this.radPageViewPage2.SuspendLayout();
			this.radPageViewPage3.SuspendLayout();
			this.radPageViewPage4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// radPanel3
			// 
			this.radPanel3.Controls.Add(this.radPanel5);
			this.radPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radPanel3.Location = new System.Drawing.Point(0, 0);
			this.radPanel3.Name = "radPanel3";
			this.radPanel3.Size = new System.Drawing.Size(373, 198);
			this.radPanel3.TabIndex = 0;
			((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel3.GetChildAt(0).GetChildAt(1))).ForeColor = System.Drawing.Color.Empty;
			// 
			// radPanel5
			// 
			this.radPanel5.Controls.Add(this.radLabel9);
			this.radPanel5.Controls.Add(this.btnKindleGenPath);
			this.radPanel5.Controls.Add(this.txtKindleGenPath);
			this.radPanel5.Controls.Add(this.chkReloadDocuments);
			this.radPanel5.Controls.Add(this.chkAutoUpdate);
			this.radPanel5.Controls.Add(this.chkLoadLastProject);
			this.radPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radPanel5.Location = new System.Drawing.Point(0, 0);
			this.radPanel5.Name = "radPanel5";
			this.radPanel5.Size = new System.Drawing.Size(373, 198);
			this.radPanel5.TabIndex = 5;
			// 
			// radLabel9
			// 
			this.radLabel9.Location = new System.Drawing.Point(13, 99);
			this.radLabel9.Name = "radLabel9";
			this.radLabel9.Size = new System.Drawing.Size(82, 18);
			this.radLabel9.TabIndex = 7;
			this.radLabel9.Text = "Kindlegen Path";
			// 
			// btnKindleGenPath
			// 
			this.btnKindleGenPath.Location = new System.Drawing.Point(290, 123);
			this.btnKindleGenPath.Name = "btnKindleGenPath";
			this.btnKindleGenPath.Size = new System.Drawing.Size(31, 24);
			this.btnKindleGenPath.TabIndex = 6;
			this.btnKindleGenPath.Text = ". . .";
			this.btnKindleGenPath.Click += new System.EventHandler(this.btnKindleGenPath_Click);
			// 
			// txtKindleGenPath
			// 
			this.txtKindleGenPath.Location = new System.Drawing.Point(13, 123);
			this.txtKindleGenPath.Name = "txtKindleGenPath";
			this.txtKindleGenPath.Size = new System.Drawing.Size(270, 20);
			this.txtKindleGenPath.TabIndex = 5;
			this.txtKindleGenPath.TabStop = false;
			// 
			// chkReloadDocuments
			// 
			this.chkReloadDocuments.ForeColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.chkReloadDocuments.Location = new System.Drawing.Point(13, 60);
			this.chkReloadDocuments.Name = "chkReloadDocuments";
			this.chkReloadDocuments.RootElement.ForeColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.chkReloadDocuments.Size = new System.Drawing.Size(235, 18);
			this.chkReloadDocuments.TabIndex = 4;
			this.chkReloadDocuments.Text = "Restore Open Documents On Project Open";
			this.chkReloadDocuments.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
			// 
			// chkAutoUpdate
			// 
			this.chkAutoUpdate.ForeColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.chkAutoUpdate.Location = new System.Drawing.Point(13, 13);
			this.chkAutoUpdate.Name = "chkAutoUpdate";
			this.chkAutoUpdate.RootElement.ForeColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.chkAutoUpdate.Size = new System.Drawing.Size(186, 18);
			this.chkAutoUpdate.TabIndex = 2;
			this.chkAutoUpdate.Text = "Automatically Check For Updates";
			this.chkAutoUpdate.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
			// 
			// chkLoadLastProject
			// 
			this.chkLoadLastProject.ForeColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.chkLoadLastProject.Location = new System.Drawing.Point(13, 36);
			this.chkLoadLastProject.Name = "chkLoadLastProject";
			this.chkLoadLastProject.RootElement.ForeColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.chkLoadLastProject.Size = new System.Drawing.Size(150, 18);
			this.chkLoadLastProject.TabIndex = 3;
			this.chkLoadLastProject.Text = "Load Last Project On Start";
			// 
			// radPanel2
			// 
			this.radPanel2.Controls.Add(this.chkOutlineChapterTitleFontBold);
			this.radPanel2.Controls.Add(this.txtChapterTitleFontSize);
			this.radPanel2.Controls.Add(this.radLabel7);
			this.radPanel2.Controls.Add(this.radLabel6);
			this.radPanel2.Controls.Add(this.radLabel1);
			this.radPanel2.Controls.Add(this.chkShowSessionTime);
			this.radPanel2.Controls.Add(this.lblChapterView);
			this.radPanel2.Controls.Add(this.cboButtonStyle);
			this.radPanel2.Controls.Add(this.cboDefViewDocType);
			this.radPanel2.Controls.Add(this.cboDefView);
			this.radPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radPanel2.ForeColor = System.Drawing.Color.Transparent;
			this.radPanel2.Location = new System.Drawing.Point(0, 0);
			this.radPanel2.Name = "radPanel2";
			this.radPanel2.RootElement.ForeColor = System.Drawing.Color.Transparent;
			this.radPanel2.Size = new System.Drawing.Size(373, 198);
			this.radPanel2.TabIndex = 0;
			// 
			// chkOutlineChapterTitleFontBold
			// 
			this.chkOutlineChapterTitleFontBold.CheckAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.chkOutlineChapterTitleFontBold.ForeColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.chkOutlineChapterTitleFontBold.Location = new System.Drawing.Point(19, 146);
			this.chkOutlineChapterTitleFontBold.Name = "chkOutlineChapterTitleFontBold";
			this.chkOutlineChapterTitleFontBold.RootElement.ForeColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.chkOutlineChapterTitleFontBold.Size = new System.Drawing.Size(138, 18);
			this.chkOutlineChapterTitleFontBold.TabIndex = 11;
			this.chkOutlineChapterTitleFontBold.Text = "Bold Chapter Title Font ";
			// 
			// txtChapterTitleFontSize
			// 
			this.txtChapterTitleFontSize.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtChapterTitleFontSize.Location = new System.Drawing.Point(103, 120);
			this.txtChapterTitleFontSize.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
			this.txtChapterTitleFontSize.Minimum = new decimal(new int[] { 8, 0, 0, 0 });
			this.txtChapterTitleFontSize.Name = "txtChapterTitleFontSize";
			this.txtChapterTitleFontSize.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
			this.txtChapterTitleFontSize.ShowBorder = true;
			this.txtChapterTitleFontSize.Size = new System.Drawing.Size(60, 20);
			this.txtChapterTitleFontSize.TabIndex = 10;
			this.txtChapterTitleFontSize.TabStop = false;
			this.txtChapterTitleFontSize.Value = new decimal(new int[] { 9, 0, 0, 0 });
			// 
			// radLabel7
			// 
			this.radLabel7.ForeColor = System.Drawing.SystemColors.ControlText;
			this.radLabel7.Location = new System.Drawing.Point(19, 120);
			this.radLabel7.Name = "radLabel7";
			this.radLabel7.Size = new System.Drawing.Size(78, 18);
			this.radLabel7.TabIndex = 9;
			this.radLabel7.Text = "Base Font Size";
			// 
			// radLabel6
			// 
			this.radLabel6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.radLabel6.Location = new System.Drawing.Point(5, 96);
			this.radLabel6.Name = "radLabel6";
			this.radLabel6.Size = new System.Drawing.Size(113, 18);
			this.radLabel6.TabIndex = 8;
			this.radLabel6.Text = "Outline View Options";
			// 
			// radLabel1
			// 
			this.radLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.radLabel1.Location = new System.Drawing.Point(3, 53);
			this.radLabel1.Name = "radLabel1";
			this.radLabel1.Size = new System.Drawing.Size(55, 18);
			this.radLabel1.TabIndex = 4;
			this.radLabel1.Text = "Icon Style";
			// 
			// chkShowSessionTime
			// 
			this.chkShowSessionTime.ForeColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.chkShowSessionTime.Location = new System.Drawing.Point(3, 29);
			this.chkShowSessionTime.Name = "chkShowSessionTime";
			this.chkShowSessionTime.RootElement.ForeColor = System.Drawing.Color.FromArgb(5, 5, 5);
			this.chkShowSessionTime.Size = new System.Drawing.Size(115, 18);
			this.chkShowSessionTime.TabIndex = 5;
			this.chkShowSessionTime.Text = "Show Session Time";
			// 
			// lblChapterView
			// 
			this.lblChapterView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblChapterView.Location = new System.Drawing.Point(3, 3);
			this.lblChapterView.Name = "lblChapterView";
			this.lblChapterView.Size = new System.Drawing.Size(69, 18);
			this.lblChapterView.TabIndex = 3;
			this.lblChapterView.Text = "Default View";
			// 
			// cboButtonStyle
			// 
			this.cboButtonStyle.DropDownAnimationEasing = Telerik.WinControls.RadEasingType.Linear;
			this.cboButtonStyle.DropDownAnimationEnabled = true;
			this.cboButtonStyle.DropDownAnimationFrames = 4;
			this.cboButtonStyle.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			radListDataItem1.Text = "From Theme";
			radListDataItem1.TextWrap = true;
			radListDataItem2.Tag = "black";
			radListDataItem2.Text = "Black";
			radListDataItem2.TextWrap = true;
			radListDataItem3.Tag = "blue";
			radListDataItem3.Text = "Blue";
			radListDataItem3.TextWrap = true;
			radListDataItem4.Tag = "silver";
			radListDataItem4.Text = "Silver";
			radListDataItem4.TextWrap = true;
			radListDataItem5.Tag = "desert";
			radListDataItem5.Text = "Desert";
			radListDataItem5.TextWrap = true;
			radListDataItem6.Tag = "sq_black";
			radListDataItem6.Text = "Black Square";
			radListDataItem6.TextWrap = true;
			radListDataItem7.Tag = "default";
			radListDataItem7.Text = "Plain";
			radListDataItem7.TextWrap = true;
			radListDataItem8.Tag = "default2";
			radListDataItem8.Text = "Plastic";
			radListDataItem8.TextWrap = true;
			radListDataItem9.Tag = "white_orb";
			radListDataItem9.Text = "White Orb";
			radListDataItem9.TextWrap = true;
			radListDataItem10.Tag = "black_emb";
			radListDataItem10.Text = "Embossed Black";
			radListDataItem10.TextWrap = true;
			this.cboButtonStyle.Items.Add(radListDataItem1);
			this.cboButtonStyle.Items.Add(radListDataItem2);
			this.cboButtonStyle.Items.Add(radListDataItem3);
			this.cboButtonStyle.Items.Add(radListDataItem4);
			this.cboButtonStyle.Items.Add(radListDataItem5);
			this.cboButtonStyle.Items.Add(radListDataItem6);
			this.cboButtonStyle.Items.Add(radListDataItem7);
			this.cboButtonStyle.Items.Add(radListDataItem8);
			this.cboButtonStyle.Items.Add(radListDataItem9);
			this.cboButtonStyle.Items.Add(radListDataItem10);
			this.cboButtonStyle.Location = new System.Drawing.Point(92, 53);
			this.cboButtonStyle.Name = "cboButtonStyle";
			this.cboButtonStyle.ShowImageInEditorArea = true;
			this.cboButtonStyle.Size = new System.Drawing.Size(152, 20);
			this.cboButtonStyle.TabIndex = 12;
			// 
			// cboDefViewDocType
			// 
			this.cboDefViewDocType.DropDownAnimationEasing = Telerik.WinControls.RadEasingType.Linear;
			this.cboDefViewDocType.DropDownAnimationEnabled = true;
			this.cboDefViewDocType.DropDownAnimationFrames = 4;
			this.cboDefViewDocType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			this.cboDefViewDocType.Location = new System.Drawing.Point(92, 3);
			this.cboDefViewDocType.Name = "cboDefViewDocType";
			this.cboDefViewDocType.ShowImageInEditorArea = true;
			this.cboDefViewDocType.Size = new System.Drawing.Size(152, 20);
			this.cboDefViewDocType.TabIndex = 13;
			this.cboDefViewDocType.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboDefViewDocType_SelectedIndexChanged);
			// 
			// cboDefView
			// 
			this.cboDefView.DropDownAnimationEasing = Telerik.WinControls.RadEasingType.Linear;
			this.cboDefView.DropDownAnimationEnabled = true;
			this.cboDefView.DropDownAnimationFrames = 4;
			this.cboDefView.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			this.cboDefView.Location = new System.Drawing.Point(250, 3);
			this.cboDefView.Name = "cboDefView";
			this.cboDefView.ShowImageInEditorArea = true;
			this.cboDefView.Size = new System.Drawing.Size(106, 20);
			this.cboDefView.TabIndex = 14;
			this.cboDefView.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboDefView_SelectedIndexChanged);
			// 
			// radPanel1
			// 
			this.radPanel1.Controls.Add(this.treeTemplates);
			this.radPanel1.Controls.Add(this.cboTemplateDocumentType);
			this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radPanel1.Location = new System.Drawing.Point(0, 0);
			this.radPanel1.Name = "radPanel1";
			this.radPanel1.Size = new System.Drawing.Size(373, 198);
			this.radPanel1.TabIndex = 0;
			((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).ForeColor = System.Drawing.Color.Empty;
			// 
			// treeTemplates
			// 
			this.treeTemplates.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.treeTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeTemplates.Font = new System.Drawing.Font("Tahoma", 8.6F);
			this.treeTemplates.ItemHeight = 18;
			this.treeTemplates.Location = new System.Drawing.Point(0, 20);
			this.treeTemplates.Name = "treeTemplates";
			this.treeTemplates.Size = new System.Drawing.Size(373, 178);
			this.treeTemplates.SpacingBetweenNodes = -1;
			this.treeTemplates.TabIndex = 4;
			this.treeTemplates.Text = "radTreeView1";
			this.treeTemplates.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.treeTemplates_SelectedNodeChanged);
			// 
			// cboTemplateDocumentType
			// 
			this.cboTemplateDocumentType.Dock = System.Windows.Forms.DockStyle.Top;
			this.cboTemplateDocumentType.DropDownAnimationEasing = Telerik.WinControls.RadEasingType.Linear;
			this.cboTemplateDocumentType.DropDownAnimationEnabled = true;
			this.cboTemplateDocumentType.DropDownAnimationFrames = 4;
			this.cboTemplateDocumentType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			this.cboTemplateDocumentType.Location = new System.Drawing.Point(0, 0);
			this.cboTemplateDocumentType.Name = "cboTemplateDocumentType";
			this.cboTemplateDocumentType.ShowImageInEditorArea = true;
			this.cboTemplateDocumentType.Size = new System.Drawing.Size(373, 20);
			this.cboTemplateDocumentType.TabIndex = 6;
			this.cboTemplateDocumentType.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboTemplateDocumentType_SelectedIndexChanged);
			// 
			// radPanel4
			// 
			this.radPanel4.Controls.Add(this.btnDefaultDocProps);
			this.radPanel4.Controls.Add(this.lblDefaultDocProps);
			this.radPanel4.Controls.Add(this.radLabel8);
			this.radPanel4.Controls.Add(this.txtParagraphSpaceBelow);
			this.radPanel4.Controls.Add(this.txtLineSpaceY);
			this.radPanel4.Controls.Add(this.txtParagraphSpaceAbove);
			this.radPanel4.Controls.Add(this.radLabel5);
			this.radPanel4.Controls.Add(this.txtParagraphIndent);
			this.radPanel4.Controls.Add(this.radLabel4);
			this.radPanel4.Controls.Add(this.radLabel3);
			this.radPanel4.Controls.Add(this.radLabel2);
			this.radPanel4.Controls.Add(this.cboDefaultFontSize);
			this.radPanel4.Controls.Add(this.cboDefaultFont);
			this.radPanel4.Controls.Add(this.cboLineSpaceRule);
			this.radPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radPanel4.Location = new System.Drawing.Point(0, 0);
			this.radPanel4.Name = "radPanel4";
			this.radPanel4.Size = new System.Drawing.Size(373, 198);
			this.radPanel4.TabIndex = 10;
			// 
			// btnDefaultDocProps
			// 
			this.btnDefaultDocProps.Location = new System.Drawing.Point(217, 172);
			this.btnDefaultDocProps.Name = "btnDefaultDocProps";
			this.btnDefaultDocProps.Size = new System.Drawing.Size(21, 18);
			this.btnDefaultDocProps.TabIndex = 18;
			this.btnDefaultDocProps.Text = "...";
			this.btnDefaultDocProps.Click += new System.EventHandler(this.btnDefaultDocProps_Click);
			// 
			// lblDefaultDocProps
			// 
			this.lblDefaultDocProps.Location = new System.Drawing.Point(41, 172);
			this.lblDefaultDocProps.Name = "lblDefaultDocProps";
			this.lblDefaultDocProps.Size = new System.Drawing.Size(170, 18);
			this.lblDefaultDocProps.TabIndex = 17;
			this.lblDefaultDocProps.Text = "Set Default Document Properties";
			// 
			// radLabel8
			// 
			this.radLabel8.Location = new System.Drawing.Point(41, 136);
			this.radLabel8.Name = "radLabel8";
			this.radLabel8.Size = new System.Drawing.Size(68, 18);
			this.radLabel8.TabIndex = 16;
			this.radLabel8.Text = "Default Font";
			this.radLabel8.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtParagraphSpaceBelow
			// 
			this.txtParagraphSpaceBelow.BackColor = System.Drawing.Color.White;
			this.txtParagraphSpaceBelow.Location = new System.Drawing.Point(117, 96);
			this.txtParagraphSpaceBelow.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.txtParagraphSpaceBelow.Name = "txtParagraphSpaceBelow";
			this.txtParagraphSpaceBelow.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
			this.txtParagraphSpaceBelow.ShowBorder = true;
			this.txtParagraphSpaceBelow.Size = new System.Drawing.Size(49, 20);
			this.txtParagraphSpaceBelow.TabIndex = 12;
			this.txtParagraphSpaceBelow.TabStop = false;
			// 
			// txtLineSpaceY
			// 
			this.txtLineSpaceY.BackColor = System.Drawing.Color.White;
			this.txtLineSpaceY.Location = new System.Drawing.Point(275, 13);
			this.txtLineSpaceY.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.txtLineSpaceY.Name = "txtLineSpaceY";
			this.txtLineSpaceY.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
			this.txtLineSpaceY.ShowBorder = true;
			this.txtLineSpaceY.Size = new System.Drawing.Size(49, 20);
			this.txtLineSpaceY.TabIndex = 9;
			this.txtLineSpaceY.TabStop = false;
			// 
			// txtParagraphSpaceAbove
			// 
			this.txtParagraphSpaceAbove.BackColor = System.Drawing.Color.White;
			this.txtParagraphSpaceAbove.Location = new System.Drawing.Point(117, 70);
			this.txtParagraphSpaceAbove.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.txtParagraphSpaceAbove.Name = "txtParagraphSpaceAbove";
			this.txtParagraphSpaceAbove.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
			this.txtParagraphSpaceAbove.ShowBorder = true;
			this.txtParagraphSpaceAbove.Size = new System.Drawing.Size(49, 20);
			this.txtParagraphSpaceAbove.TabIndex = 13;
			this.txtParagraphSpaceAbove.TabStop = false;
			// 
			// radLabel5
			// 
			this.radLabel5.Location = new System.Drawing.Point(32, 96);
			this.radLabel5.Name = "radLabel5";
			this.radLabel5.Size = new System.Drawing.Size(79, 18);
			this.radLabel5.TabIndex = 6;
			this.radLabel5.Text = "Spacing Below";
			this.radLabel5.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtParagraphIndent
			// 
			this.txtParagraphIndent.BackColor = System.Drawing.Color.White;
			this.txtParagraphIndent.Location = new System.Drawing.Point(117, 44);
			this.txtParagraphIndent.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.txtParagraphIndent.Name = "txtParagraphIndent";
			this.txtParagraphIndent.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
			this.txtParagraphIndent.ShowBorder = true;
			this.txtParagraphIndent.Size = new System.Drawing.Size(49, 20);
			this.txtParagraphIndent.TabIndex = 11;
			this.txtParagraphIndent.TabStop = false;
			// 
			// radLabel4
			// 
			this.radLabel4.Location = new System.Drawing.Point(31, 70);
			this.radLabel4.Name = "radLabel4";
			this.radLabel4.Size = new System.Drawing.Size(81, 18);
			this.radLabel4.TabIndex = 7;
			this.radLabel4.Text = "Spacing Above";
			this.radLabel4.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// radLabel3
			// 
			this.radLabel3.Location = new System.Drawing.Point(41, 13);
			this.radLabel3.Name = "radLabel3";
			this.radLabel3.Size = new System.Drawing.Size(69, 18);
			this.radLabel3.TabIndex = 5;
			this.radLabel3.Text = "Line Spacing";
			this.radLabel3.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// radLabel2
			// 
			this.radLabel2.Location = new System.Drawing.Point(19, 44);
			this.radLabel2.Name = "radLabel2";
			this.radLabel2.Size = new System.Drawing.Size(93, 18);
			this.radLabel2.TabIndex = 4;
			this.radLabel2.Text = "Paragraph Indent";
			this.radLabel2.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboDefaultFontSize
			// 
			this.cboDefaultFontSize.DropDownAnimationEasing = Telerik.WinControls.RadEasingType.Linear;
			this.cboDefaultFontSize.DropDownAnimationEnabled = true;
			this.cboDefaultFontSize.DropDownAnimationFrames = 4;
			this.cboDefaultFontSize.Location = new System.Drawing.Point(276, 135);
			this.cboDefaultFontSize.Name = "cboDefaultFontSize";
			this.cboDefaultFontSize.NullText = "Size";
			this.cboDefaultFontSize.ShowImageInEditorArea = true;
			this.cboDefaultFontSize.Size = new System.Drawing.Size(58, 20);
			this.cboDefaultFontSize.TabIndex = 19;
			// 
			// cboDefaultFont
			// 
			this.cboDefaultFont.DropDownAnimationEasing = Telerik.WinControls.RadEasingType.Linear;
			this.cboDefaultFont.DropDownAnimationEnabled = true;
			this.cboDefaultFont.DropDownAnimationFrames = 4;
			this.cboDefaultFont.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			this.cboDefaultFont.Location = new System.Drawing.Point(117, 136);
			this.cboDefaultFont.Name = "cboDefaultFont";
			this.cboDefaultFont.NullText = "Font";
			this.cboDefaultFont.ShowImageInEditorArea = true;
			this.cboDefaultFont.Size = new System.Drawing.Size(152, 20);
			this.cboDefaultFont.TabIndex = 20;
			this.cboDefaultFont.Text = "radComboBox1";
			// 
			// cboLineSpaceRule
			// 
			this.cboLineSpaceRule.DropDownAnimationEasing = Telerik.WinControls.RadEasingType.Linear;
			this.cboLineSpaceRule.DropDownAnimationEnabled = true;
			this.cboLineSpaceRule.DropDownAnimationFrames = 4;
			this.cboLineSpaceRule.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			radListDataItem11.Tag = RichTextBoxEx.LineSpacingRule.SingleSpace;
			radListDataItem11.Text = "Single";
			radListDataItem11.TextWrap = true;
			radListDataItem12.Tag = RichTextBoxEx.LineSpacingRule.OneAndAHalfSpace;
			radListDataItem12.Text = "One And A Half";
			radListDataItem12.TextWrap = true;
			radListDataItem13.Tag = RichTextBoxEx.LineSpacingRule.DoubleSpace;
			radListDataItem13.Text = "Double";
			radListDataItem13.TextWrap = true;
			radListDataItem14.Tag = RichTextBoxEx.LineSpacingRule.TwipsSpace;
			radListDataItem14.Text = "Custom";
			radListDataItem14.TextWrap = true;
			this.cboLineSpaceRule.Items.Add(radListDataItem11);
			this.cboLineSpaceRule.Items.Add(radListDataItem12);
			this.cboLineSpaceRule.Items.Add(radListDataItem13);
			this.cboLineSpaceRule.Items.Add(radListDataItem14);
			this.cboLineSpaceRule.Location = new System.Drawing.Point(117, 13);
			this.cboLineSpaceRule.Name = "cboLineSpaceRule";
			this.cboLineSpaceRule.ShowImageInEditorArea = true;
			this.cboLineSpaceRule.Size = new System.Drawing.Size(152, 20);
			this.cboLineSpaceRule.TabIndex = 21;
			this.cboLineSpaceRule.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cboLineSpaceRule_SelectedIndexChanged);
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
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "Folder.png");
			this.imageList1.Images.SetKeyName(1, "Document.png");
			// 
			// radTabStrip
			// 
			this.radTabStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.radTabStrip.Controls.Add(this.radPageViewPage1);
			this.radTabStrip.Controls.Add(this.radPageViewPage2);
			this.radTabStrip.Controls.Add(this.radPageViewPage3);
			this.radTabStrip.Controls.Add(this.radPageViewPage4);
			this.radTabStrip.Location = new System.Drawing.Point(3, 2);
			this.radTabStrip.Name = "radTabStrip";
			this.radTabStrip.SelectedPage = this.radPageViewPage3;
			this.radTabStrip.Size = new System.Drawing.Size(394, 246);
			this.radTabStrip.TabIndex = 3;
			this.radTabStrip.Text = "radTabStrip1";
			((Telerik.WinControls.UI.RadPageViewStripElement)(this.radTabStrip.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.All;
			// 
			// radPageViewPage1
			// 
			this.radPageViewPage1.Controls.Add(this.radPanel3);
			this.radPageViewPage1.Location = new System.Drawing.Point(10, 37);
			this.radPageViewPage1.Name = "radPageViewPage1";
			this.radPageViewPage1.Size = new System.Drawing.Size(373, 198);
			this.radPageViewPage1.Text = "General";
			// 
			// radPageViewPage2
			// 
			this.radPageViewPage2.Controls.Add(this.radPanel2);
			this.radPageViewPage2.Location = new System.Drawing.Point(10, 37);
			this.radPageViewPage2.Name = "radPageViewPage2";
			this.radPageViewPage2.Size = new System.Drawing.Size(373, 198);
			this.radPageViewPage2.Text = "Views";
			// 
			// radPageViewPage3
			// 
			this.radPageViewPage3.Controls.Add(this.radPanel1);
			this.radPageViewPage3.Location = new System.Drawing.Point(10, 37);
			this.radPageViewPage3.Name = "radPageViewPage3";
			this.radPageViewPage3.Size = new System.Drawing.Size(373, 198);
			this.radPageViewPage3.Text = "Templates";
			// 
			// radPageViewPage4
			// 
			this.radPageViewPage4.Controls.Add(this.radPanel4);
			this.radPageViewPage4.Location = new System.Drawing.Point(10, 37);
			this.radPageViewPage4.Name = "radPageViewPage4";
			this.radPageViewPage4.Size = new System.Drawing.Size(373, 198);
			this.radPageViewPage4.Text = "Format";
			// 
			// OptionsForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(401, 288);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.radTabStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsForm";
			this.RootElement.ApplyShapeToControl = true;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preferences";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsForm_FormClosing);
			this.Load += new System.EventHandler(this.OptionsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.radPanel3)).EndInit();
			this.radPanel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radPanel5)).EndInit();
			this.radPanel5.ResumeLayout(false);
			this.radPanel5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnKindleGenPath)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtKindleGenPath)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkReloadDocuments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAutoUpdate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkLoadLastProject)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radPanel2)).EndInit();
			this.radPanel2.ResumeLayout(false);
			this.radPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkOutlineChapterTitleFontBold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtChapterTitleFontSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkShowSessionTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblChapterView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboButtonStyle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboDefViewDocType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboDefView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
			this.radPanel1.ResumeLayout(false);
			this.radPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeTemplates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboTemplateDocumentType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radPanel4)).EndInit();
			this.radPanel4.ResumeLayout(false);
			this.radPanel4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnDefaultDocProps)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblDefaultDocProps)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtParagraphSpaceBelow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtLineSpaceY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtParagraphSpaceAbove)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtParagraphIndent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboDefaultFontSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboDefaultFont)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboLineSpaceRule)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOk)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radTabStrip)).EndInit();
			this.radTabStrip.ResumeLayout(false);
			this.radPageViewPage1.ResumeLayout(false);
			this.radPageViewPage2.ResumeLayout(false);
			this.radPageViewPage3.ResumeLayout(false);
			this.radPageViewPage4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		private Telerik.WinControls.UI.RadButton btnOk;
		private Telerik.WinControls.UI.RadButton btnCancel;
		private Telerik.WinControls.UI.RadPanel radPanel1;
		private Telerik.WinControls.UI.RadPanel radPanel2;
		private Telerik.WinControls.UI.RadCheckBox chkShowSessionTime;
		private Telerik.WinControls.UI.RadLabel lblChapterView;
		private Telerik.WinControls.UI.RadPanel radPanel3;
		private Telerik.WinControls.UI.RadCheckBox chkLoadLastProject;
		private Telerik.WinControls.UI.RadCheckBox chkAutoUpdate;
		private Telerik.WinControls.UI.RadTreeView treeTemplates;
		private System.Windows.Forms.ImageList imageList1;
		private Telerik.WinControls.UI.RadLabel radLabel1;
		private Telerik.WinControls.UI.RadCheckBox chkReloadDocuments;
		private Telerik.WinControls.UI.RadLabel radLabel7;
		private Telerik.WinControls.UI.RadLabel radLabel6;
		private Telerik.WinControls.UI.RadSpinEditor txtChapterTitleFontSize;
		private Telerik.WinControls.UI.RadCheckBox chkOutlineChapterTitleFontBold;
		private Telerik.WinControls.UI.RadPanel radPanel4;
		private Telerik.WinControls.UI.RadSpinEditor txtParagraphSpaceBelow;
		private Telerik.WinControls.UI.RadSpinEditor txtLineSpaceY;
		private Telerik.WinControls.UI.RadSpinEditor txtParagraphSpaceAbove;
		private Telerik.WinControls.UI.RadLabel radLabel5;
		private Telerik.WinControls.UI.RadSpinEditor txtParagraphIndent;
		private Telerik.WinControls.UI.RadLabel radLabel4;
		private Telerik.WinControls.UI.RadLabel radLabel3;
		private Telerik.WinControls.UI.RadLabel radLabel2;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private Telerik.WinControls.UI.RadLabel radLabel8;
		private Telerik.WinControls.UI.RadButton btnDefaultDocProps;
		private Telerik.WinControls.UI.RadLabel lblDefaultDocProps;
		private Telerik.WinControls.UI.RadPageView radTabStrip;
		private Telerik.WinControls.UI.RadPageViewPage radPageViewPage1;
		private Telerik.WinControls.UI.RadPageViewPage radPageViewPage2;
		private Telerik.WinControls.UI.RadPageViewPage radPageViewPage3;
		private Telerik.WinControls.UI.RadPageViewPage radPageViewPage4;
		private Telerik.WinControls.UI.RadPanel radPanel5;
		private Telerik.WinControls.UI.RadDropDownList cboButtonStyle;
		private Telerik.WinControls.UI.RadDropDownList cboDefViewDocType;
		private Telerik.WinControls.UI.RadDropDownList cboDefView;
		private Telerik.WinControls.UI.RadDropDownList cboTemplateDocumentType;
		private Telerik.WinControls.UI.RadDropDownList cboDefaultFontSize;
		private Telerik.WinControls.UI.RadDropDownList cboDefaultFont;
		private Telerik.WinControls.UI.RadDropDownList cboLineSpaceRule;
		private Telerik.WinControls.UI.RadLabel radLabel9;
		private Telerik.WinControls.UI.RadButton btnKindleGenPath;
		private Telerik.WinControls.UI.RadTextBox txtKindleGenPath;
	}
}
