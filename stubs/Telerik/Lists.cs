// Stand-in for the Telerik WinForms controls: drop-down lists, list boxes and the tree view, each handing on to
// the matching WinForms control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI.Data
{
    /// <summary>Data of a selection change.</summary>
    public class PositionChangedEventArgs : EventArgs
    {
    }

    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
}

namespace Telerik.WinControls.UI
{
    /// <summary>An entry of a list: a text with a value and a tag.</summary>
    public class RadListDataItem
    {
        public RadListDataItem()
        {
        }

        public RadListDataItem(string text)
        {
            Text = text;
        }

        public RadListDataItem(string text, object value) : this(text)
        {
            Value = value;
        }

        public string Text { get; set; }
        public object Tag { get; set; }
        public object Value { get; }
        public bool TextWrap { get; set; }

        /// <summary>The WinForms lists show this text.</summary>
        public override string ToString()
        {
            return Text ?? "";
        }
    }

    /// <summary>The entries of a list, kept in step with the WinForms list that shows them.</summary>
    public class RadListDataItemCollection : Collection<RadListDataItem>
    {
        private readonly IList target;

        internal RadListDataItemCollection(IList target)
        {
            this.target = target;
        }

        /// <summary>True while entries are added or removed; selection events are not raised then.</summary>
        internal bool Changing { get; private set; }

        protected override void InsertItem(int index, RadListDataItem item)
        {
            Changing = true;
            base.InsertItem(index, item);
            target.Insert(index, item);
            Changing = false;
        }

        protected override void RemoveItem(int index)
        {
            Changing = true;
            base.RemoveItem(index);
            target.RemoveAt(index);
            Changing = false;
        }

        protected override void ClearItems()
        {
            Changing = true;
            base.ClearItems();
            target.Clear();
            Changing = false;
        }

        protected override void SetItem(int index, RadListDataItem item)
        {
            Changing = true;
            base.SetItem(index, item);
            target[index] = item;
            Changing = false;
        }
    }

    /// <summary>The list part of a menu combo item, over a WinForms combo box.</summary>
    public class RadDropDownListElement : RadElement
    {
        private readonly ComboBox combo;

        internal RadDropDownListElement(ComboBox combo)
        {
            this.combo = combo;
            Items = new RadListDataItemCollection(combo.Items);
            // Mono raises no TextChanged when an entry is picked, only SelectedIndexChanged.
            string raisedText = combo.Text;
            EventHandler raise = (s, e) =>
            {
                if (!Items.Changing && combo.Text != raisedText)
                {
                    raisedText = combo.Text;
                    TextChanged?.Invoke(this, e);
                }
            };
            combo.TextChanged += raise;
            combo.SelectedIndexChanged += raise;
        }

        /// <summary>Raised when the shown text changes, also when the user picks an entry.</summary>
        public event EventHandler TextChanged;

        public RadListDataItemCollection Items { get; }

        public RadListDataItem SelectedItem
        {
            get { return combo.SelectedItem as RadListDataItem; }
            set { combo.SelectedItem = value; }
        }

        public string Text
        {
            get { return combo.Text; }
            set { combo.Text = value; }
        }

        public RadDropDownStyle DropDownStyle
        {
            get { return combo.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown; }
            set { combo.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public int ItemHeight
        {
            get { return combo.ItemHeight; }
            set { combo.ItemHeight = value; }
        }

        public int MaxLength
        {
            get { return combo.MaxLength; }
            set { combo.MaxLength = value; }
        }

        public int DefaultItemsCountInDropDown
        {
            get { return combo.MaxDropDownItems; }
            set { combo.MaxDropDownItems = value; }
        }

        public bool Focusable
        {
            get { return combo.TabStop; }
            set { combo.TabStop = value; }
        }

        // Data binding, filtering, formatting and animation settings: the designer sets their defaults, and the
        // lists here are filled by hand, so they are kept as given.
        public int ArrowButtonMinWidth { get; set; }
        public object AutoCompleteAppend { get; set; }
        public object AutoCompleteDataSource { get; set; }
        public string AutoCompleteDisplayMember { get; set; }
        public object AutoCompleteSuggest { get; set; }
        public string AutoCompleteValueMember { get; set; }
        public object DataSource { get; set; }
        public object DefaultValue { get; set; }
        public string DisplayMember { get; set; }
        public RadEasingType DropDownAnimationEasing { get; set; }
        public bool DropDownAnimationEnabled { get; set; }
        public string EditableElementText { get; set; }
        public RadElement EditorElement { get; set; }
        public object EditorManager { get; set; }
        public object Filter { get; set; }
        public string FilterExpression { get; set; }
        public IFormatProvider FormatInfo { get; set; }
        public string FormatString { get; set; }
        public bool FormattingEnabled { get; set; }
        public object MaxValue { get; set; }
        public object MinValue { get; set; }
        public string NullText { get; set; }
        public object NullValue { get; set; }
        public object Owner { get; set; }
        public int OwnerOffset { get; set; }
        public bool ShowImageInEditorArea { get; set; }
        public SortStyle SortStyle { get; set; }
        public object Value { get; set; }
        public string ValueMember { get; set; }
    }

    /// <summary>A drop-down list over a WinForms combo box. Selection events fire for code and user changes.</summary>
    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        public RadDropDownList()
        {
            Items = new RadListDataItemCollection(base.Items);
        }

        public new event PositionChangedEventHandler SelectedIndexChanged;

        public new RadListDataItemCollection Items { get; }

        public new RadListDataItem SelectedItem
        {
            get { return base.SelectedItem as RadListDataItem; }
            set { base.SelectedItem = value; }
        }

        /// <summary>The selected index; an index past the end of the list is ignored.</summary>
        public new int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set
            {
                if (value < Items.Count)
                {
                    base.SelectedIndex = value;
                }
            }
        }

        /// <summary>The selected entry's value.</summary>
        public new object SelectedValue
        {
            get { return SelectedItem?.Value; }
        }

        public new RadDropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown; }
            set { base.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public string NullText { get; set; }
        public RadEasingType DropDownAnimationEasing { get; set; }
        public bool DropDownAnimationEnabled { get; set; }
        public int DropDownAnimationFrames { get; set; }
        public bool ShowImageInEditorArea { get; set; }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!Items.Changing)
            {
                SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs());
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A list box of RadListDataItems.</summary>
    public class RadListControl : ListBox, ISupportInitialize
    {
        public RadListControl()
        {
            Items = new RadListDataItemCollection(base.Items);
        }

        public new RadListDataItemCollection Items { get; }

        public new RadListDataItem SelectedItem
        {
            get { return base.SelectedItem as RadListDataItem; }
            set { base.SelectedItem = value; }
        }

        public bool CaseSensitiveSort { get; set; }

        /// <summary>Scrolls the list so that the entry is at the top.</summary>
        public void ScrollToItem(RadListDataItem item)
        {
            int index = Items.IndexOf(item);
            if (index >= 0)
            {
                TopIndex = index;
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>Data of a tree selection change.</summary>
    public class RadTreeViewEventArgs : EventArgs
    {
    }

    /// <summary>A node of a RadTreeView, with its own image.</summary>
    public class RadTreeNode : TreeNode
    {
        public RadTreeNode(string text, Image image) : base(text)
        {
            Image = image;
            Nodes = new RadTreeNodeCollection(base.Nodes);
        }

        internal Image Image { get; }

        public new RadTreeNodeCollection Nodes { get; }

        public new RadTreeNode Parent
        {
            get { return base.Parent as RadTreeNode; }
        }

        /// <summary>The top-level node this node belongs to.</summary>
        public RadTreeNode RootNode
        {
            get
            {
                RadTreeNode node = this;
                while (node.Parent != null)
                {
                    node = node.Parent;
                }
                return node;
            }
        }
    }

    /// <summary>The child nodes of a tree or node.</summary>
    public class RadTreeNodeCollection : IEnumerable<RadTreeNode>
    {
        private readonly TreeNodeCollection nodes;

        internal RadTreeNodeCollection(TreeNodeCollection nodes)
        {
            this.nodes = nodes;
        }

        public int Count
        {
            get { return nodes.Count; }
        }

        public RadTreeNode this[int index]
        {
            get { return (RadTreeNode)nodes[index]; }
        }

        public void Add(RadTreeNode node)
        {
            nodes.Add(node);
            (node.TreeView as RadTreeView)?.ShowImages(node);
        }

        public void Clear()
        {
            nodes.Clear();
        }

        public IEnumerator<RadTreeNode> GetEnumerator()
        {
            foreach (TreeNode node in nodes)
            {
                yield return (RadTreeNode)node;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A tree view of RadTreeNodes. SelectedNodeChanged fires for code and user selections.</summary>
    public class RadTreeView : TreeView, ISupportInitialize
    {
        public delegate void RadTreeViewEventHandler(object sender, RadTreeViewEventArgs e);

        private readonly ImageList nodeImages = new ImageList();
        private readonly Dictionary<Image, int> imageIndexes = new Dictionary<Image, int>();
        private ImageList imageList;

        public RadTreeView()
        {
            nodeImages.ColorDepth = ColorDepth.Depth32Bit;
            base.ImageList = nodeImages;
            Nodes = new RadTreeNodeCollection(base.Nodes);
        }

        public event RadTreeViewEventHandler SelectedNodeChanged;

        public new RadTreeNodeCollection Nodes { get; }

        public new RadTreeNode SelectedNode
        {
            get { return base.SelectedNode as RadTreeNode; }
            set { base.SelectedNode = value; }
        }

        /// <summary>The image list of the tree; node images are shown at its image size.</summary>
        public new ImageList ImageList
        {
            get { return imageList; }
            set
            {
                imageList = value;
                if (value != null && nodeImages.Images.Count == 0)
                {
                    nodeImages.ImageSize = value.ImageSize;
                }
            }
        }

        public int SpacingBetweenNodes { get; set; }

        /// <summary>The background; a see-through colour, which the native tree cannot show, gives the default.</summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value.A == 255 ? value : Color.Empty; }
        }

        /// <summary>Gives the node and its descendants the image each was made with.</summary>
        internal void ShowImages(RadTreeNode node)
        {
            if (node.Image != null)
            {
                if (!imageIndexes.TryGetValue(node.Image, out int index))
                {
                    index = nodeImages.Images.Count;
                    nodeImages.Images.Add(node.Image);
                    imageIndexes[node.Image] = index;
                }
                node.ImageIndex = index;
                node.SelectedImageIndex = index;
            }
            foreach (RadTreeNode child in node.Nodes)
            {
                ShowImages(child);
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (e.Node != null)
            {
                SelectedNodeChanged?.Invoke(this, new RadTreeViewEventArgs());
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
