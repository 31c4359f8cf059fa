// Stand-in for the Telerik WinForms controls: menus, context menus and their items, shown through WinForms
// tool strips (RadMenu is a MenuStrip, RadContextMenu a ContextMenuStrip, items ToolStripMenuItems).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>Direction a submenu opens in.</summary>
    public enum RadDirection
    {
        Left,
        Right,
        Up,
        Down
    }

    /// <summary>Why a popup closes.</summary>
    public enum RadPopupCloseReason
    {
        CloseCalled,
        Mouse,
        Keyboard
    }

    /// <summary>
    /// The items of a menu, strip or item. It holds the very items it is given and keeps the WinForms item
    /// collection that shows them in step on every change.
    /// </summary>
    public class RadItemOwnerCollection : Collection<RadItem>
    {
        private readonly ToolStripItemCollection target;

        internal RadItemOwnerCollection(ToolStripItemCollection target)
        {
            this.target = target;
        }

        public void AddRange(params RadItem[] items)
        {
            foreach (RadItem item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, RadItem item)
        {
            base.InsertItem(index, item);
            target.Insert(index, item.ToolItem);
        }

        protected override void RemoveItem(int index)
        {
            target.Remove(this[index].ToolItem);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            target.Clear();
            base.ClearItems();
        }

        protected override void SetItem(int index, RadItem item)
        {
            target.Remove(this[index].ToolItem);
            base.SetItem(index, item);
            target.Insert(index, item.ToolItem);
        }
    }

    /// <summary>A menu item with an optional submenu.</summary>
    public class RadMenuItem : RadItem
    {
        private readonly ToolStripMenuItem menuItem = new ToolStripMenuItem();

        public RadMenuItem()
        {
            Attach(menuItem);
            Items = new RadItemOwnerCollection(menuItem.DropDownItems);
            menuItem.DropDownOpening += (s, e) => DropDownOpening?.Invoke(this, new CancelEventArgs());
        }

        public RadMenuItem(string text) : this()
        {
            Text = text;
        }

        public RadMenuItem(string text, object tag) : this(text)
        {
            Tag = tag;
        }

        /// <summary>Raised before the submenu opens.</summary>
        public event CancelEventHandler DropDownOpening;

        public RadItemOwnerCollection Items { get; }

        /// <summary>Whether a click toggles IsChecked (before Click is raised).</summary>
        public bool CheckOnClick { get; set; }

        public string KeyTip { get; set; }

        public RadDirection PopupDirection { get; set; }

        public bool IsChecked
        {
            get { return menuItem.Checked; }
            set { menuItem.Checked = value; }
        }

        /// <summary>Shortcut text shown beside the item.</summary>
        public string HintText
        {
            get { return menuItem.ShortcutKeyDisplayString; }
            set { menuItem.ShortcutKeyDisplayString = value; }
        }

        public string ToolTipText
        {
            get { return menuItem.ToolTipText; }
            set { menuItem.ToolTipText = value; }
        }

        public Image Image
        {
            get { return menuItem.Image; }
            set { menuItem.Image = value; }
        }

        internal override void OnClick(EventArgs e)
        {
            if (CheckOnClick)
            {
                IsChecked = !IsChecked;
            }
            base.OnClick(e);
        }
    }

    /// <summary>A separator line in a menu.</summary>
    public class RadMenuSeparatorItem : RadItem
    {
        public RadMenuSeparatorItem()
        {
            Attach(new ToolStripSeparator());
        }

        public RadDirection PopupDirection { get; set; }
    }

    /// <summary>A button in a menu.</summary>
    public class RadMenuButtonItem : RadItem
    {
        public RadMenuButtonItem()
        {
            Attach(new ToolStripMenuItem());
        }

        /// <summary>The button part of the item.</summary>
        public RadItem ButtonElement { get; } = new RadItem();
    }

    /// <summary>A drop-down list in a menu (a ToolStripComboBox).</summary>
    public class RadMenuComboItem : RadItem
    {
        public RadMenuComboItem()
        {
            ToolStripComboBox combo = new ToolStripComboBox();
            Attach(combo);
            ComboBoxElement = new RadDropDownListElement(combo.ComboBox);
            AddChild(ComboBoxElement);
        }

        /// <summary>The list part, which holds the items and the selection.</summary>
        public RadDropDownListElement ComboBoxElement { get; }

        /// <summary>The list part sits at child index 3, after the item's fill, border and text parts.</summary>
        public override RadElement GetChildAt(int index)
        {
            return index == 3 ? ComboBoxElement : base.GetChildAt(index);
        }
    }

    /// <summary>The popup part of a context menu.</summary>
    public class RadDropDownMenu
    {
        private readonly ContextMenuStrip strip;

        internal RadDropDownMenu(ContextMenuStrip strip)
        {
            this.strip = strip;
        }

        /// <summary>Closes the whole menu with its open submenus.</summary>
        public void ClosePopup(RadPopupCloseReason reason)
        {
            strip.Close(reason == RadPopupCloseReason.CloseCalled ? ToolStripDropDownCloseReason.CloseCalled :
                reason == RadPopupCloseReason.Mouse ? ToolStripDropDownCloseReason.AppClicked : ToolStripDropDownCloseReason.Keyboard);
        }
    }

    /// <summary>A context menu, shown by RadContextMenuManager on a right click.</summary>
    public class RadContextMenu : Component
    {
        private readonly ContextMenuStrip strip = new ContextMenuStrip();

        public RadContextMenu(IContainer container)
        {
            container?.Add(this);
            Items = new RadItemOwnerCollection(strip.Items);
            DropDown = new RadDropDownMenu(strip);
            strip.Opening += (s, e) => DropDownOpening?.Invoke(this, e);
        }

        /// <summary>Raised before the menu shows; the items may still be changed then.</summary>
        public event CancelEventHandler DropDownOpening;

        public RadItemOwnerCollection Items { get; }

        public RadDropDownMenu DropDown { get; }

        public string ThemeName { get; set; }

        /// <summary>Shows the menu at a point of the control.</summary>
        internal void Show(Control control, Point location)
        {
            strip.Show(control, location);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                strip.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>Attaches context menus to controls and shows them on a right click, after MouseDown has run.</summary>
    public class RadContextMenuManager : Component
    {
        private readonly Dictionary<Control, RadContextMenu> menus = new Dictionary<Control, RadContextMenu>();

        public void SetRadContextMenu(Control control, RadContextMenu menu)
        {
            if (!menus.ContainsKey(control))
            {
                control.MouseUp += Control_MouseUp;
            }
            menus[control] = menu;
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            if (e.Button == MouseButtons.Right && menus.TryGetValue(control, out RadContextMenu menu) && menu != null)
            {
                menu.Show(control, e.Location);
            }
        }
    }

    /// <summary>A screen tip description; it is configured but never attached here.</summary>
    public class RadOffice2007ScreenTipElement : RadElement
    {
        public string Description { get; set; }
        public Type TemplateType { get; set; }
        public Size TipSize { get; set; }
    }

    /// <summary>A horizontal menu bar.</summary>
    public class RadMenu : MenuStrip, ISupportInitialize
    {
        public RadMenu()
        {
            Items = new RadItemOwnerCollection(base.Items);
        }

        public new RadItemOwnerCollection Items { get; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
