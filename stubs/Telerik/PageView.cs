// Stand-in for the Telerik WinForms controls: the page view, a WinForms TabControl whose pages are tab pages.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>Which scroll buttons the tab strip shows.</summary>
    [Flags]
    public enum StripViewButtons
    {
        None = 0,
        LeftScrollButton = 1,
        RightScrollButton = 2,
        ItemList = 4,
        Close = 8,
        All = LeftScrollButton | RightScrollButton | ItemList | Close
    }

    /// <summary>Alignment of tabs along the strip.</summary>
    public enum StripViewItemAlignment
    {
        Near,
        Center,
        Far
    }

    /// <summary>How tabs fit the strip.</summary>
    public enum StripViewItemFitMode
    {
        None,
        Fill
    }

    /// <summary>Side of the page view the tab strip is on.</summary>
    public enum StripViewAlignment
    {
        Top,
        Bottom,
        Left,
        Right
    }

    /// <summary>How tab sizes are made equal.</summary>
    public enum PageViewItemSizeMode
    {
        Individual,
        EqualHeight
    }

    /// <summary>Data of a page event.</summary>
    public class RadPageViewEventArgs : EventArgs
    {
        internal RadPageViewEventArgs(RadPageViewPage page)
        {
            Page = page;
        }

        public RadPageViewPage Page { get; }
    }

    /// <summary>Data of a page event that may be cancelled.</summary>
    public class RadPageViewCancelEventArgs : RadPageViewEventArgs
    {
        internal RadPageViewCancelEventArgs(RadPageViewPage page) : base(page)
        {
        }

        public bool Cancel { get; set; }
    }

    /// <summary>Data of a change of a page's index.</summary>
    public class RadPageViewIndexChangingEventArgs : RadPageViewCancelEventArgs
    {
        internal RadPageViewIndexChangingEventArgs(RadPageViewPage page) : base(page)
        {
        }
    }

    /// <summary>Data of a tab selection.</summary>
    public class TabEventArgs : EventArgs
    {
    }

    /// <summary>The page view's main element.</summary>
    public class RadPageViewElement : RadElement
    {
        public PageViewItemSizeMode ItemSizeMode { get; set; }
    }

    /// <summary>The tab strip element; its StripAlignment puts the tabs on a side of the page view.</summary>
    public class RadPageViewStripElement : RadPageViewElement
    {
        private readonly TabControl owner;

        internal RadPageViewStripElement(TabControl owner)
        {
            this.owner = owner;
        }

        public StripViewButtons StripButtons { get; set; }
        public StripViewItemAlignment ItemAlignment { get; set; }
        public StripViewItemFitMode ItemFitMode { get; set; }

        public StripViewAlignment StripAlignment
        {
            get { return (StripViewAlignment)owner.Alignment; }
            set { owner.Alignment = (TabAlignment)value; }
        }
    }

    /// <summary>A page of a RadPageView.</summary>
    public class RadPageViewPage : TabPage
    {
        public TextImageRelation TextImageRelation { get; set; }

        /// <summary>Makes this page the selected page of its page view.</summary>
        public new void Select()
        {
            if (Parent is RadPageView view)
            {
                view.SelectedPage = this;
            }
        }
    }

    /// <summary>The pages of a page view, in tab order.</summary>
    public class RadPageViewPageCollection
    {
        private readonly RadPageView owner;

        internal RadPageViewPageCollection(RadPageView owner)
        {
            this.owner = owner;
        }

        public RadPageViewPage this[int index]
        {
            get { return (RadPageViewPage)owner.TabPages[index]; }
        }

        public int Count
        {
            get { return owner.TabPages.Count; }
        }

        public int IndexOf(RadPageViewPage page)
        {
            return owner.TabPages.IndexOf(page);
        }

        /// <summary>Puts the page at the index, unless PageIndexChanging cancels it.</summary>
        public void Insert(int index, RadPageViewPage page)
        {
            if (owner.OnPageIndexChanging(page))
            {
                owner.KeepSelectedPage(() => owner.TabPages.Insert(index, page));
            }
        }

        public void Remove(RadPageViewPage page)
        {
            owner.KeepSelectedPage(() => owner.TabPages.Remove(page));
        }
    }

    /// <summary>
    /// A tab control. SelectedPageChanging is raised before every switch, by the user or by code, while
    /// SelectedPage is still the old page.
    /// </summary>
    public class RadPageView : TabControl, ISupportInitialize
    {
        private readonly RadPageViewStripElement stripElement;
        private bool selectingByCode;
        /// <summary>The page a user's tab click leaves.</summary>
        private RadPageViewPage lastSelected;
        private RadPageViewPage changingFrom;
        private bool changing;

        public RadPageView()
        {
            stripElement = new RadPageViewStripElement(this);
            Pages = new RadPageViewPageCollection(this);
        }

        public event EventHandler<RadPageViewIndexChangingEventArgs> PageIndexChanging;
        public event EventHandler<RadPageViewCancelEventArgs> SelectedPageChanging;
        public event EventHandler SelectedPageChanged;

        public RadPageViewPageCollection Pages { get; }

        /// <summary>The selected page; while SelectedPageChanging runs it is still the page being left.</summary>
        public RadPageViewPage SelectedPage
        {
            get { return changing ? changingFrom : SelectedTab as RadPageViewPage; }
            set
            {
                if (value == SelectedTab || !RaiseChanging(value, SelectedTab as RadPageViewPage))
                {
                    return;
                }
                selectingByCode = true;
                SelectedTab = value;
                selectingByCode = false;
            }
        }

        /// <summary>Index 0 is the tab strip element.</summary>
        public RadElement GetChildAt(int index)
        {
            return index == 0 ? stripElement : null;
        }

        internal bool OnPageIndexChanging(RadPageViewPage page)
        {
            RadPageViewIndexChangingEventArgs e = new RadPageViewIndexChangingEventArgs(page);
            PageIndexChanging?.Invoke(this, e);
            return !e.Cancel;
        }

        /// <summary>
        /// Changes the page list while the selected page stays selected, with no SelectedPageChanging
        /// (the tab control would otherwise move its selection to the page now at its index).
        /// </summary>
        internal void KeepSelectedPage(Action change)
        {
            TabPage selected = SelectedTab;
            selectingByCode = true;
            try
            {
                change();
                if (selected != null && TabPages.Contains(selected))
                {
                    SelectedTab = selected;
                }
            }
            finally
            {
                selectingByCode = false;
            }
        }

        private bool RaiseChanging(RadPageViewPage page, RadPageViewPage from)
        {
            RadPageViewCancelEventArgs e = new RadPageViewCancelEventArgs(page);
            changing = true;
            changingFrom = from;
            try
            {
                SelectedPageChanging?.Invoke(this, e);
            }
            finally
            {
                changing = false;
            }
            return !e.Cancel;
        }

        protected override void OnDeselecting(TabControlCancelEventArgs e)
        {
            base.OnDeselecting(e);
            lastSelected = e.TabPage as RadPageViewPage;
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (!selectingByCode && !e.Cancel && e.TabPage is RadPageViewPage page)
            {
                e.Cancel = !RaiseChanging(page, lastSelected);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, e);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
