/*
 * Shows the current settings from Program in a tabbed dialog and writes them back only in
 * btnOk_Click, while Cancel just closes. Default views per document type are buffered in
 * m_defaultViews: the constructor seeds the array, the two view combo boxes read and update it,
 * and OK saves it. The Templates tab is a tree built from two folders of .rtf files. Choosing a
 * document type selects that type's stored template, and choosing a file node saves it at once
 * through Program.SetDefaultTemplate rather than on OK. The selected tab is saved on closing and
 * restored on load.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace storybox
{
	public partial class OptionsForm : RadForm
	{
		/// <summary>
		/// Indexed by the integer value of a DocumentTypes member; each entry is an index into
		/// cboDefView (0 Document, 1 Index Cards, 2 Outline). The loops start at 1, so slot 0 is
		/// never filled or saved.
		/// </summary>
		private int[] m_defaultViews = new int[(int)SBDocument.DocumentTypes.Size];
		/// <summary>
		/// Paragraph spacing is shown divided by this factor and saved multiplied by it, so a
		/// stored 240 appears as 12. Line spacing is offset by it instead, so a stored 260 appears
		/// as 240 and is saved back as 260.
		/// </summary>
		private const int PARAGRAPH_SPACING_MULTIPLIER = 20;

		public OptionsForm()
		{
			InitializeComponent();
			cboDefViewDocType.Items.Clear();
			// Starting at 1 leaves value 0 out of the list, so combo index = enum value - 1; the
			// handlers index m_defaultViews by SelectedValue, not by SelectedIndex.
			for (int i = 1; i < (int)SBDocument.DocumentTypes.Size; i++)
			{
				m_defaultViews[i] = Program.DefaultDocumentView((SBDocument.DocumentTypes)i);
				cboDefViewDocType.Items.Add(new RadListDataItem(((SBDocument.DocumentTypes)i).ToString(), ((SBDocument.DocumentTypes)i)));
			}
			cboDefViewDocType.SelectedIndex = 0;
			cboDefView.Items.Clear();
			cboDefView.Items.Add(new RadListDataItem("Document"));
			cboDefView.Items.Add(new RadListDataItem("Index Cards"));
			cboDefView.Items.Add(new RadListDataItem("Outline"));
			// Sets the first type's view directly, because the handler run by the earlier
			// SelectedIndex assignment found the view list still empty. The change event this
			// fires writes the same value back into m_defaultViews.
			cboDefView.SelectedIndex = Program.DefaultDocumentView((SBDocument.DocumentTypes)cboDefViewDocType.SelectedValue);
		}

		private RadSplitButton m_templateBtnClicked = null;
		/// <summary>
		/// True while cboTemplateDocumentType_SelectedIndexChanged moves the tree selection, so
		/// that treeTemplates_SelectedNodeChanged does not save that programmatic selection as a
		/// new default.
		/// </summary>
		private bool documentTypeChanging;

		private void OptionsForm_Load(object sender, EventArgs e)
		{
			ThemeResolutionService.ApplyThemeToControlTree(this, this.ThemeName);
			// Restores the tab index that OptionsForm_FormClosing stored.
			radTabStrip.Pages[Program.LastOptionTab].Select();
			chkAutoUpdate.Checked = Program.AutoUpdateCheck;
			chkShowSessionTime.Checked = Program.ShowSessionTime;
			chkLoadLastProject.Checked = Program.LoadLastProjectAtStartup;
			chkReloadDocuments.Checked = Program.ReloadDocumentsOnProjectOpen;
			// Each item carries its DocumentTypes value, which the template handlers cast from
			// Value.
			cboTemplateDocumentType.Items.Add(new RadListDataItem(SBDocument.DocumentTypes.Story.ToString(), SBDocument.DocumentTypes.Story));
			cboTemplateDocumentType.Items.Add(new RadListDataItem(SBDocument.DocumentTypes.Act.ToString(), SBDocument.DocumentTypes.Act));
			cboTemplateDocumentType.Items.Add(new RadListDataItem(SBDocument.DocumentTypes.Chapter.ToString(), SBDocument.DocumentTypes.Chapter));
			cboTemplateDocumentType.Items.Add(new RadListDataItem(SBDocument.DocumentTypes.Scene.ToString(), SBDocument.DocumentTypes.Scene));
			cboTemplateDocumentType.Items.Add(new RadListDataItem(SBDocument.DocumentTypes.Character.ToString(), SBDocument.DocumentTypes.Character));
			cboTemplateDocumentType.Items.Add(new RadListDataItem(SBDocument.DocumentTypes.Item.ToString(), SBDocument.DocumentTypes.Item));
			cboTemplateDocumentType.Items.Add(new RadListDataItem(SBDocument.DocumentTypes.Location.ToString(), SBDocument.DocumentTypes.Location));
			// The returned string is used as a prefix, and the file names are appended to it
			// directly.
			string iconPath = Program.appForm.IconPath(ThemeName, 16);

			// Slot 0 is the folder icon and slot 1 the document icon; BuildTemplateTree relies on
			// this order. The list keeps copies, so the loaded files are released.
			using (Image folder = Image.FromFile(iconPath + "folder.png"))
				imageList1.Images[0] = folder;
			using (Image document = Image.FromFile(iconPath + "document.png"))
				imageList1.Images[1] = document;
			treeTemplates.ImageList = imageList1;

			treeTemplates.Nodes.Clear();

			// The "None" node has an empty Tag, so selecting it saves "" as the template path. An
			// empty stored path selects this node again, since it is Nodes[0].
			RadTreeNode nRoot = new RadTreeNode("None", imageList1.Images[1]);
			nRoot.Tag = "";
			nRoot.Name = "None";
			treeTemplates.Nodes.Add(nRoot);
			// Templates come from the application data folder and from a folder under the user's
			// documents. A missing folder only adds no nodes, because BuildTemplateTree swallows
			// the exceptions.
			BuildTemplateTree(treeTemplates.Nodes, System.Windows.Forms.Application.UserAppDataPath + "\\templates");
			BuildTemplateTree(treeTemplates.Nodes, Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\StoryBox Templates");
			treeTemplates.Enabled = false;
			// This fires cboTemplateDocumentType_SelectedIndexChanged, which enables the tree and
			// selects the template stored for Story.
			cboTemplateDocumentType.SelectedIndex = 0;

			foreach (RadListDataItem di in cboButtonStyle.Items)
			{
				// The "From Theme" item has no Tag and matches an empty ButtonStyle. If nothing
				// matches, no item is selected and OK leaves ButtonStyle unchanged.
				if ((di.Tag == null && Program.ButtonStyle == "") || (di.Tag != null && di.Tag.ToString() == Program.ButtonStyle))
				{
					cboButtonStyle.SelectedItem = di;
				}
			}

			txtChapterTitleFontSize.Value = Program.OutlineViewChapterTitleSize;
			chkOutlineChapterTitleFontBold.Checked = Program.OutlineChapterTitleBold;

			txtParagraphIndent.Value = Program.FirstLineIndent;
			foreach (RadListDataItem di in cboLineSpaceRule.Items)
			{
				// Every designer item's Tag holds a LineSpacingRule, so the cast succeeds for all
				// four items.
				if (((RichTextBoxEx.LineSpacingRule)di.Tag) == Program.DefaultLineSpacingRule)
				{
					cboLineSpaceRule.SelectedItem = di;
				}
			}

			txtLineSpaceY.Value = Math.Max(0, Program.DefaultLineSpacingY - PARAGRAPH_SPACING_MULTIPLIER);
			BuildFontLists();
			txtParagraphSpaceAbove.Value = Math.Max(0, Program.DefaultParagraphSpacingBefore / PARAGRAPH_SPACING_MULTIPLIER);
			txtParagraphSpaceBelow.Value = Math.Max(0, Program.DefaultParagraphSpacingAfter / PARAGRAPH_SPACING_MULTIPLIER);

			txtKindleGenPath.Text = Program.KindleGenPath;
		}


		private void BuildFontLists()
		{
			cboDefaultFontSize.Items.Clear();
			// If the current size is not in this list (13, say), it is shown as typed text.
			// btnOk_Click parses the text, so an unlisted size still survives.
			int[] fontSizes = new int[] { 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 28, 32, 36, 40, 44, 48, 52, 56, 58, 62, 72 };
			RadListDataItem currentSize = null;
			foreach (int i in fontSizes)
			{
				RadListDataItem rdi = new RadListDataItem(i.ToString());
				cboDefaultFontSize.Items.Add(rdi);
				if (Program.DocumentFont != null && Program.DocumentFont.Size == i)
				{
					currentSize = rdi;
				}
			}
			if (currentSize != null)
			{
				cboDefaultFontSize.SelectedItem = currentSize;
			}
			else if (Program.DocumentFont != null)
				cboDefaultFontSize.Text = Program.DocumentFont.Size.ToString();
			cboDefaultFont.Items.Clear();
			if (Program.DocumentFont != null)
				cboDefaultFont.Text = Program.DocumentFont.FontFamily.Name;
			foreach (FontFamily family in FontFamily.Families)
			{
				// A family whose item throws while being built is skipped, and the rest are still
				// listed.
				try
				{
					RadListDataItem rdi = new RadListDataItem();
					rdi.Text = family.Name;
					rdi.Tag = family;
					cboDefaultFont.Items.Add(rdi);
					if (Program.DocumentFont != null && Program.DocumentFont.FontFamily.Name == family.Name)
					{
						cboDefaultFont.SelectedItem = rdi;
					}
				}
				catch (Exception)
				{
				}
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Program.AutoUpdateCheck = chkAutoUpdate.Checked;
			Program.ShowSessionTime = chkShowSessionTime.Checked;
			Program.LoadLastProjectAtStartup = chkLoadLastProject.Checked;
			Program.ReloadDocumentsOnProjectOpen = chkReloadDocuments.Checked;
			// Saves every type's view from the buffer, including types whose view was never looked
			// at in this dialog.
			for (int i = 1; i < (int)SBDocument.DocumentTypes.Size; i++)
			{
				Program.DefaultDocumentView((SBDocument.DocumentTypes)i, m_defaultViews[i]);
			}

			// ButtonStyle is written and the theme reapplied only when the style actually differs.
			// ChangeThemeTo is passed the current theme name so that the new button style takes
			// effect.
			bool reload = false;
			if (cboButtonStyle.SelectedIndex >= 0)
			{
				if (cboButtonStyle.SelectedItem.Tag == null)
				{
					if (Program.ButtonStyle != "")
					{
						Program.ButtonStyle = "";
						reload = true;
					}
				}
				else
				{
					if (Program.ButtonStyle != cboButtonStyle.SelectedItem.Tag.ToString())
					{
						Program.ButtonStyle = cboButtonStyle.SelectedItem.Tag.ToString();
						reload = true;
					}
				}
				if (reload)
					Program.appForm.ChangeThemeTo(Program.appForm.ThemeName);
			}

			Program.FirstLineIndent = (int)txtParagraphIndent.Value;
			Program.DefaultLineSpacingY = (int)txtLineSpaceY.Value + PARAGRAPH_SPACING_MULTIPLIER;
			Program.DefaultLineSpacingRule = (RichTextBoxEx.LineSpacingRule)cboLineSpaceRule.SelectedItem.Tag;
			Program.SetDefaultParagraphSpacing((int)txtParagraphSpaceAbove.Value * PARAGRAPH_SPACING_MULTIPLIER, (int)txtParagraphSpaceBelow.Value * PARAGRAPH_SPACING_MULTIPLIER);
			Program.SetOutlineChapterProperties((int)txtChapterTitleFontSize.Value, chkOutlineChapterTitleFontBold.Checked);
			FontFamily fontFam = (FontFamily)cboDefaultFont.SelectedItem.Tag;
			// A typed size is accepted, not just listed ones; a size that does not parse as a
			// number keeps the current size.
			float fontSize;
			// If the text is "abc", the previous size is kept. If it is "13", a 13-point font is
			// built.
			if (!float.TryParse(cboDefaultFontSize.Text, out fontSize))
				fontSize = Program.DocumentFont.Size;
			// Regular is passed as the preferred style; the helper decides which style the family
			// actually supports.
			Program.DocumentFont = new Font(fontFam.Name, fontSize, Program.GetBestSupportedFontStyle(fontFam, FontStyle.Regular));

			// Only a path to an existing file is stored; anything else clears the setting to "".
			if (txtKindleGenPath.TextLength > 0 && File.Exists(txtKindleGenPath.Text))
			{
				Program.KindleGenPath = txtKindleGenPath.Text;
			}
			else
			{
				Program.KindleGenPath = "";
			}

			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Builds the tree depth first, adding each folder (recursively) before the .rtf files at
		/// that level. Folder nodes have a null Tag. File nodes carry the full path in Tag and the
		/// name without ".rtf" in Name and Text, so "C:\t\Intro.rtf" gives "Intro". The two try
		/// blocks keep a failure to list subfolders from stopping the file listing.
		/// </summary>
		private void BuildTemplateTree(RadTreeNodeCollection items, string rootPath)
		{
			try
			{
				string[] folders = Directory.GetDirectories(rootPath);
				foreach (string s in folders)
				{
					int i = s.LastIndexOf(Path.DirectorySeparatorChar);
					i = i + 1;
					RadTreeNode nFolder = new RadTreeNode(s.Substring(i, s.Length - i), imageList1.Images[0]);
					items.Add(nFolder);
					BuildTemplateTree(nFolder.Nodes, s);
				}
			}
			catch
			{
			}
			try
			{
				string[] files = Directory.GetFiles(rootPath, "*.rtf");
				foreach (string f in files)
				{
					int i = f.LastIndexOf(Path.DirectorySeparatorChar);
					i = i + 1;
					RadTreeNode nFile = new RadTreeNode(f.Substring(i, f.Length - 4 - i), imageList1.Images[1]);
					nFile.Tag = f;
					nFile.Name = nFile.Text;
					items.Add(nFile);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds the same folder and file shape as menu items, splitting on backslashes, with the
		/// full file path as each file item's value. A single try means one failure ends the
		/// listing at that level.
		/// </summary>
		private void BuildTemplateMenu(RadItemOwnerCollection items, string rootPath)
		{
			try
			{
				string[] folders = Directory.GetDirectories(rootPath);
				foreach (string s in folders)
				{
					int i = s.LastIndexOf("\\");
					i = i + 1;
					RadMenuItem miFolder = new RadMenuItem(s.Substring(i, s.Length - i));
					items.Add(miFolder);
					BuildTemplateMenu(miFolder.Items, s);
				}
				string[] files = Directory.GetFiles(rootPath, "*.rtf");
				foreach (string f in files)
				{
					int i = f.LastIndexOf("\\");
					i = i + 1;
					RadMenuItem miFile = new RadMenuItem(f.Substring(i, f.Length - 4 - i), f);
					miFile.Click += new EventHandler(miTemplateSelected_Click);
					items.Add(miFile);
				}
			}
			catch (Exception)
			{
			}
		}

		private void btnChapterTemplate_DropDownOpening(object sender, EventArgs e)
		{
			m_templateBtnClicked = (RadSplitButton)sender;
		}

		private void miTemplateSelected_Click(object sender, EventArgs e)
		{
		}

		private void tabTemplates_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Collects every node with the given name, at any depth. Template names can repeat in
		/// different folders, so the caller compares full paths to choose among them.
		/// </summary>
		private void FindAllNodes(RadTreeNodeCollection root, string name, List<RadTreeNode> treeNodes)
		{
			foreach (RadTreeNode n in root)
			{
				if (n.Name == name)
				{
					treeNodes.Add(n);
				}
				if (n.Nodes.Count > 0)
				{
					FindAllNodes(n.Nodes, name, treeNodes);
				}
			}
		}

		private void cboTemplateDocumentType_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
		{
			documentTypeChanging = true;
			RadListDataItem ltd = cboTemplateDocumentType.SelectedItem;
			if (ltd != null)
			{
				treeTemplates.Enabled = true;
			}
			treeTemplates.CollapseAll();
			// An empty stored path means no template, and the "None" node is selected. Otherwise
			// the name narrows the candidates and the full path picks one. If nothing matches, the
			// current selection stays.
			string templatePath = Program.GetDefaultTemplatePath((SBDocument.DocumentTypes)ltd.Value);
			if (templatePath == "")
			{
				treeTemplates.SelectedNode = treeTemplates.Nodes[0];
			}
			else
			{
				string templateName = Program.GetDefaultTemplateName((SBDocument.DocumentTypes)ltd.Value);
				List<RadTreeNode> matches = new List<RadTreeNode>();
				FindAllNodes(treeTemplates.Nodes, templateName, matches);
				foreach (RadTreeNode tn in matches)
				{
					if (tn.Tag.ToString() == templatePath)
					{
						treeTemplates.SelectedNode = tn;
						if (tn.Parent != null)
						{
							// Expands only the direct parent, so a template nested two folders
							// deep stays hidden inside a collapsed grandparent.
							tn.Parent.Expand();
						}
					}
				}
			}
			documentTypeChanging = false;
		}

		private void cboDefViewDocType_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
		{
			if (cboDefViewDocType.SelectedValue != null)
			{
				// Shows the buffered view for the chosen type. This change raises
				// cboDefView_SelectedIndexChanged, which stores the same value again.
				cboDefView.SelectedIndex = m_defaultViews[(int)cboDefViewDocType.SelectedValue];
			}
		}

		private void cboDefView_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
		{
			m_defaultViews[(int)cboDefViewDocType.SelectedValue] = cboDefView.SelectedIndex;
		}

		private void cboLineSpaceRule_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
		{
			// Items[3] is the "Custom" (TwipsSpace) entry, the only rule that uses an explicit
			// spacing value.
			if (cboLineSpaceRule.SelectedItem == cboLineSpaceRule.Items[3])
			{
				txtLineSpaceY.Enabled = true;
			}
			else
			{
				txtLineSpaceY.Enabled = false;
			}
		}

		private void OptionsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			Program.LastOptionTab = radTabStrip.Pages.IndexOf(radTabStrip.SelectedPage);
		}

		private void btnDefaultDocProps_Click(object sender, EventArgs e)
		{
			// The dialog gets this form's theme and is disposed after it closes; nothing is read
			// back from it here.
			DefaultDocProps props = new DefaultDocProps();
			ThemeResolutionService.ApplyThemeToControlTree(props, this.ThemeName);
			props.ShowDialog(this);
			props.Dispose();
		}

        private void btnKindleGenPath_Click(object sender, EventArgs e)
        {
            // The dialog starts at the current path only if that file exists. Any result other
            // than Cancel copies the chosen name, which btnOk_Click checks for existence again.
            OpenFileDialog dg = new OpenFileDialog();
            if (File.Exists(txtKindleGenPath.Text))
            {
                dg.FileName = txtKindleGenPath.Text;
            }
            dg.Filter = "Kindlegen|Kindlegen.exe";
            DialogResult ret = dg.ShowDialog(this);
            if (ret != DialogResult.Cancel)
            {
                txtKindleGenPath.Text = dg.FileName;
            }
            dg.Dispose();
        }

		/// <summary>
		/// Selecting a folder moves the selection to its first child, which runs this handler
		/// again, so nested folders are descended until a file or an empty folder is reached. File
		/// nodes save their path at once unless a document-type switch is in progress.
		/// </summary>
		private void treeTemplates_SelectedNodeChanged(object sender, RadTreeViewEventArgs e)
		{
			//if We've selected a folder and it's not the root then open the first node in the folder
			if (treeTemplates.SelectedNode.Tag == null && treeTemplates.SelectedNode.Text != "None" && treeTemplates.SelectedNode.Nodes.Count > 0)
			{
				treeTemplates.SelectedNode.Expand();
				treeTemplates.SelectedNode = treeTemplates.SelectedNode.Nodes[0];
			}
			else
			{
				if (!documentTypeChanging && treeTemplates.SelectedNode.Tag != null)
				{
					RadListDataItem ltd = cboTemplateDocumentType.SelectedItem;
					Program.SetDefaultTemplate((SBDocument.DocumentTypes)ltd.Value, treeTemplates.SelectedNode.Tag.ToString());
				}
			}
		}
	}
}
