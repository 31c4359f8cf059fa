// Stand-in for the Telerik WinForms controls: the element tree, themes and shared enums.
// Written from how storybox calls these members; no theme art is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>Visibility of an element.</summary>
    public enum ElementVisibility
    {
        Visible,
        Hidden,
        Collapsed
    }

    /// <summary>Which value layer ResetValue clears.</summary>
    public enum ValueResetFlags
    {
        Local
    }

    /// <summary>Easing of drop-down animations (kept, not animated).</summary>
    public enum RadEasingType
    {
        Linear
    }

    /// <summary>Whether a drop-down list is editable.</summary>
    public enum RadDropDownStyle
    {
        DropDown,
        DropDownList
    }

    /// <summary>How an element sizes itself.</summary>
    public enum RadAutoSizeMode
    {
        FitToAvailableSize,
        WrapAroundChildren
    }

    /// <summary>Fill style of a painted shape.</summary>
    public enum GradientStyles
    {
        Solid,
        Linear
    }

    /// <summary>Key of a resettable element property.</summary>
    public sealed class RadProperty
    {
        internal RadProperty(string name)
        {
            Name = name;
        }

        /// <summary>Property name.</summary>
        internal string Name { get; }
    }

    /// <summary>
    /// A node of the element tree that Telerik controls are drawn from. Here it is a property bag whose changes are
    /// passed to the control that owns the tree.
    /// </summary>
    public class RadElement
    {
        public static readonly RadProperty PaddingProperty = new RadProperty("Padding");

        internal readonly List<RadElement> Children = new List<RadElement>();
        internal RadElement Parent;
        private Padding padding;
        private Size maxSize;
        private Size minSize;
        private ElementVisibility visibility;

        public string Name { get; set; }
        public string Class { get; set; }
        public Padding Margin { get; set; }
        public RadAutoSizeMode AutoSizeMode { get; set; }

        public Padding Padding
        {
            get { return padding; }
            set { padding = value; OnPropertyChanged("Padding"); }
        }

        public Size MaxSize
        {
            get { return maxSize; }
            set { maxSize = value; OnPropertyChanged("MaxSize"); }
        }

        public Size MinSize
        {
            get { return minSize; }
            set { minSize = value; OnPropertyChanged("MinSize"); }
        }

        public virtual ElementVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; OnPropertyChanged("Visibility"); }
        }

        /// <summary>Returns the child element at the index.</summary>
        public virtual RadElement GetChildAt(int index)
        {
            return Children[index];
        }

        /// <summary>Puts the property back to its default value.</summary>
        public virtual void ResetValue(RadProperty property, ValueResetFlags flags)
        {
            if (property == PaddingProperty)
            {
                Padding = Padding.Empty;
            }
        }

        internal void AddChild(RadElement child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        /// <summary>The control this element tree belongs to, if any.</summary>
        internal virtual Control OwnerControl
        {
            get { return Parent == null ? null : Parent.OwnerControl; }
        }

        /// <summary>Tells the owner that a property changed; the default repaints the owning control.</summary>
        internal virtual void OnPropertyChanged(string name)
        {
            OwnerControl?.Invalidate();
        }
    }

    /// <summary>An element with colours and a font.</summary>
    public class VisualElement : RadElement
    {
        public static readonly RadProperty FontProperty = new RadProperty("Font");

        private Color backColor;
        private Color foreColor;
        private Font font;
        internal Font DefaultFont;

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; OnPropertyChanged("BackColor"); }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; OnPropertyChanged("ForeColor"); }
        }

        public Font Font
        {
            get { return font ?? DefaultFont ?? Control.DefaultFont; }
            set { font = value; OnPropertyChanged("Font"); }
        }

        public override void ResetValue(RadProperty property, ValueResetFlags flags)
        {
            if (property == FontProperty)
            {
                Font = null;
            }
            base.ResetValue(property, flags);
        }
    }

    /// <summary>The root of a control's element tree; its properties go to the control itself.</summary>
    public class RootRadElement : VisualElement
    {
        private readonly Control owner;

        internal RootRadElement(Control owner)
        {
            this.owner = owner;
        }

        /// <summary>Whether the control takes the shape of its root element (forms are rectangles here).</summary>
        public bool ApplyShapeToControl { get; set; }

        internal override Control OwnerControl
        {
            get { return owner; }
        }

        internal override void OnPropertyChanged(string name)
        {
            switch (name)
            {
                case "ForeColor":
                    owner.ForeColor = ForeColor;
                    break;
                case "Padding":
                    owner.Padding = Padding;
                    break;
                case "MaxSize":
                    owner.MaximumSize = MaxSize;
                    break;
                case "MinSize":
                    owner.MinimumSize = MinSize;
                    break;
                default:
                    base.OnPropertyChanged(name);
                    break;
            }
        }
    }

    /// <summary>Base of menu and status items.</summary>
    public class RadItem : VisualElement
    {
        private string text = "";
        private bool enabled = true;

        /// <summary>The WinForms item that shows this item, made by the subclass.</summary>
        internal ToolStripItem ToolItem;

        public object Tag { get; set; }
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }

        public event EventHandler Click;

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (ToolItem != null)
                {
                    ToolItem.Text = value;
                }
                OnTextChanged();
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                if (ToolItem != null)
                {
                    ToolItem.Enabled = value;
                }
            }
        }

        public override ElementVisibility Visibility
        {
            get { return base.Visibility; }
            set
            {
                base.Visibility = value;
                if (ToolItem != null)
                {
                    ToolItem.Available = value == ElementVisibility.Visible;
                }
            }
        }

        internal virtual void OnTextChanged()
        {
        }

        /// <summary>Raises Click with this item as the sender.</summary>
        internal virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        /// <summary>Hooks the WinForms item up to this item.</summary>
        internal void Attach(ToolStripItem item)
        {
            ToolItem = item;
            item.Click += (s, e) => OnClick(e);
        }
    }

    /// <summary>Keeps the theme names given to control trees; no theme art is drawn.</summary>
    public static class ThemeResolutionService
    {
        /// <summary>Gives the theme name to every form in the control tree.</summary>
        public static void ApplyThemeToControlTree(Control control, string themeName)
        {
            if (control is UI.RadFormControlBase form)
            {
                form.ThemeName = themeName;
            }
            foreach (Control child in control.Controls)
            {
                ApplyThemeToControlTree(child, themeName);
            }
        }

        /// <summary>
        /// Looks up a style registered for the control and element type under the theme. The stand-in registers no
        /// styles, so the lookup finds none and returns null, as the callers expect.
        /// </summary>
        public static StyleBuilder GetRegisteredControlStyleBuilder(string controlType, string elementType, string themeName)
        {
            return null;
        }
    }

    /// <summary>A style that can be applied to an element tree.</summary>
    public class StyleBuilder
    {
        private readonly string themeName;

        internal StyleBuilder(string themeName)
        {
            this.themeName = themeName;
        }

        /// <summary>Applies the style's theme to the control that owns the element.</summary>
        public void BuildStyle(RadElement element)
        {
            if (element.OwnerControl != null)
            {
                ThemeResolutionService.ApplyThemeToControlTree(element.OwnerControl, themeName);
            }
        }
    }
}

namespace Telerik.WinControls.Enumerations
{
    /// <summary>State of a check box.</summary>
    public enum ToggleState
    {
        Off,
        On,
        Indeterminate
    }

    /// <summary>Sort order of a list.</summary>
    public enum SortStyle
    {
        None,
        Ascending,
        Descending
    }
}

namespace Telerik.WinControls.Primitives
{
    /// <summary>The background fill of an element; up to four gradient colours.</summary>
    public class FillPrimitive : VisualElement
    {
        private Color backColor2;
        private Color backColor3;
        private Color backColor4;

        public Color BackColor2
        {
            get { return backColor2; }
            set { backColor2 = value; OnPropertyChanged("BackColor2"); }
        }

        public Color BackColor3
        {
            get { return backColor3; }
            set { backColor3 = value; OnPropertyChanged("BackColor3"); }
        }

        public Color BackColor4
        {
            get { return backColor4; }
            set { backColor4 = value; OnPropertyChanged("BackColor4"); }
        }
    }

    /// <summary>The border of an element, drawn in ForeColor (none when empty).</summary>
    public class BorderPrimitive : VisualElement
    {
    }
}
