// Stand-in for the Telerik WinForms controls: forms and simple controls, each a WinForms control underneath.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>A form that carries a theme name.</summary>
    public class RadFormControlBase : Form, ISupportInitialize
    {
        public RadFormControlBase()
        {
            RootElement = new RootRadElement(this);
        }

        /// <summary>Name of the theme the form and its controls use.</summary>
        public string ThemeName { get; set; } = "ControlDefault";

        public RootRadElement RootElement { get; }

        void ISupportInitialize.BeginInit()
        {
            SuspendLayout();
        }

        void ISupportInitialize.EndInit()
        {
            ResumeLayout(false);
        }
    }

    /// <summary>The themed form.</summary>
    public class RadForm : RadFormControlBase
    {
    }

    /// <summary>A message box owned by a window.</summary>
    public static class RadMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(owner, text, caption, buttons);
        }
    }

    /// <summary>A push button.</summary>
    public class RadButton : Button, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A button with a drop-down part.</summary>
    public class RadSplitButton : Button
    {
    }

    /// <summary>A text label.</summary>
    public class RadLabel : Label, ISupportInitialize
    {
        public RadLabel()
        {
            AutoSize = true;
        }

        public ContentAlignment TextAlignment
        {
            get { return TextAlign; }
            set { TextAlign = value; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A single-line text box.</summary>
    public class RadTextBox : TextBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A check box whose ToggleState follows Checked.</summary>
    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        public RadCheckBox()
        {
            AutoSize = true;
            RootElement = new RootRadElement(this);
        }

        public RootRadElement RootElement { get; }

        public ToggleState ToggleState
        {
            get { return CheckState == CheckState.Checked ? ToggleState.On : CheckState == CheckState.Indeterminate ? ToggleState.Indeterminate : ToggleState.Off; }
            set { CheckState = value == ToggleState.On ? CheckState.Checked : value == ToggleState.Indeterminate ? CheckState.Indeterminate : CheckState.Unchecked; }
        }

        public ContentAlignment CheckAlignment
        {
            get { return CheckAlign; }
            set { CheckAlign = value; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A numeric up-down editor; values outside the range are clamped.</summary>
    public class RadSpinEditor : NumericUpDown
    {
        public RadSpinEditor()
        {
            RootElement = new RootRadElement(this);
        }

        public RootRadElement RootElement { get; }

        public new decimal Value
        {
            get
            {
                // Mono takes typed text into the value only when validated, and does not mark it as a user edit.
                ValidateEditText();
                return base.Value;
            }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        public bool ShowBorder
        {
            get { return BorderStyle != BorderStyle.None; }
            set { BorderStyle = value ? BorderStyle.Fixed3D : BorderStyle.None; }
        }
    }

    /// <summary>
    /// A container panel. It is focusable, paints the fill colours of its element tree and a border in the border
    /// element's colour, and can stop painting while its cards are moved.
    /// </summary>
    public class RadPanel : Panel, ISupportInitialize
    {
        private readonly FillPrimitive fill = new FillPrimitive();
        private readonly BorderPrimitive border = new BorderPrimitive();
        private int updateSuspended;

        public RadPanel()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            RootElement = new RootRadElement(this);
            RadElement panelElement = new RadElement();
            panelElement.AddChild(fill);
            panelElement.AddChild(border);
            RootElement.AddChild(panelElement);
            border.ForeColor = SystemColors.ControlDark;
        }

        public RootRadElement RootElement { get; }

        /// <summary>Whether the panel scrolls a focused child into view (ScrollControlIntoView does that here).</summary>
        public bool AutoScrollToCurrentControl { get; set; }

        public RadElement GetChildAt(int index)
        {
            return RootElement.GetChildAt(index);
        }

        /// <summary>Stops painting until ResumeUpdate.</summary>
        public void SuspendUpdate()
        {
            updateSuspended++;
        }

        /// <summary>Paints again after SuspendUpdate.</summary>
        public void ResumeUpdate()
        {
            if (updateSuspended > 0 && --updateSuspended == 0)
            {
                Invalidate(true);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (updateSuspended > 0)
            {
                return;
            }
            if (fill.BackColor.A == 0 || ClientSize.Width == 0 || ClientSize.Height == 0)
            {
                base.OnPaintBackground(e);
                return;
            }
            Color end = fill.BackColor2.IsEmpty ? fill.BackColor : fill.BackColor2;
            using (Brush brush = new LinearGradientBrush(ClientRectangle, fill.BackColor, end, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            if (BackgroundImage != null)
            {
                using (TextureBrush brush = new TextureBrush(BackgroundImage))
                {
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (updateSuspended > 0)
            {
                return;
            }
            base.OnPaint(e);
            if (!border.ForeColor.IsEmpty && border.ForeColor.A > 0)
            {
                using (Pen pen = new Pen(border.ForeColor))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                }
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A horizontal scroll bar; values outside the range are clamped.</summary>
    public class RadHScrollBar : HScrollBar, ISupportInitialize
    {
        public RadHScrollBar()
        {
            RootElement = new RootRadElement(this);
        }

        public RootRadElement RootElement { get; }

        public bool ShowItemToolTips { get; set; }

        /// <summary>Smallest thumb length in pixels (the native bar sizes its own thumb).</summary>
        public int MinThumbLength { get; set; }

        public new int Value
        {
            get { return base.Value; }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A vertical scroll bar; values outside the range are clamped.</summary>
    public class RadVScrollBar : VScrollBar, ISupportInitialize
    {
        public RadVScrollBar()
        {
            RootElement = new RootRadElement(this);
        }

        public RootRadElement RootElement { get; }

        public bool ShowItemToolTips { get; set; }

        /// <summary>Thumb length relative to the track (the native bar sizes its own thumb).</summary>
        public double ThumbLengthProportion { get; set; }

        public new int Value
        {
            get { return base.Value; }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>Layout of status strip items.</summary>
    public enum RadStatusBarLayoutStyle
    {
        Overflow,
        Stack
    }

    /// <summary>
    /// A status bar docked at the bottom: a panel holding a WinForms status strip for its items, with room for
    /// ordinary child controls in front of it.
    /// </summary>
    public class RadStatusStrip : Panel, ISupportInitialize
    {
        private readonly StatusStrip strip = new StatusStrip();

        public RadStatusStrip()
        {
            Dock = DockStyle.Bottom;
            strip.Dock = DockStyle.Fill;
            strip.SizingGrip = false;
            Controls.Add(strip);
            Items = new RadItemOwnerCollection(strip.Items);
        }

        public RadItemOwnerCollection Items { get; }

        public bool SizingGrip
        {
            get { return strip.SizingGrip; }
            set { strip.SizingGrip = value; }
        }

        public RadStatusBarLayoutStyle LayoutStyle
        {
            get { return strip.LayoutStyle == ToolStripLayoutStyle.HorizontalStackWithOverflow ? RadStatusBarLayoutStyle.Stack : RadStatusBarLayoutStyle.Overflow; }
            set { strip.LayoutStyle = value == RadStatusBarLayoutStyle.Stack ? ToolStripLayoutStyle.HorizontalStackWithOverflow : ToolStripLayoutStyle.Table; }
        }

        /// <summary>Whether the item stretches to fill the free room.</summary>
        public void SetSpring(RadElement item, bool value)
        {
            if (item is RadItem radItem && radItem.ToolItem is ToolStripStatusLabel label)
            {
                label.Spring = value;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != strip)
            {
                e.Control.BringToFront();
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A text item of a status strip.</summary>
    public class RadLabelElement : RadItem
    {
        public RadLabelElement()
        {
            Attach(new ToolStripStatusLabel());
        }

        public bool TextWrap { get; set; }
    }
}
