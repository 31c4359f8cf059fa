using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace storybox
{
    /// <summary>
    /// The editor used for document bodies and card synopses. It adds paragraph spacing, bullets,
    /// font changes that keep mixed runs, an external scroll bar, smart quotes, plain-text paste
    /// and a word iterator for the spell check. Paragraph settings are written as RTF paragraph
    /// control words into each selected paragraph, and font changes are made run by run through
    /// SelectionFont, so no RichEdit message is needed.
    /// </summary>
    public class RichTextBoxEx : RichTextBox
    {
        private const int WM_PAINT = 0x000F;

        public enum LineSpacingRule
        {
            SingleSpace = 0,
            OneAndAHalfSpace = 1,
            DoubleSpace = 2,
            /// <summary>At least the given number of twips.</summary>
            TwipsSpace = 3
        }

        public enum AdvRichTextBulletType
        {
            None = 0,
            Normal = 1,
            Number = 2
        }

        public enum AdvRichTextBulletStyle
        {
            /// <summary>Numbers are followed by a period: "1."</summary>
            Period = 0x200
        }

        private AdvRichTextBulletType m_bulletType = AdvRichTextBulletType.None;
        private RadVScrollBar m_customScrollBar;
        private bool m_customScrollBarVisible = true;
        private bool m_redraw = true;
        private bool m_smartQuotes;
        // True while this control selects and rewrites text itself; the SelectionChanged and
        // TextChanged events of those steps are not passed on.
        private bool m_busy;
        private bool m_updatingBar;
        private int m_rightClickIndex = -1;
        // Set by each TextChanged, so setting Rtf can tell whether the runtime raised one.
        private bool m_textChanged;

        // spell check iterator: next search position and the range of the last word found
        private string m_searchText;
        private int m_searchPos;
        private int m_wordStart;
        private int m_wordLength;

        public RichTextBoxEx()
        {
        }

        #region Designer properties

        public AdvRichTextBulletStyle BulletStyle { get; set; } = AdvRichTextBulletStyle.Period;

        /// <summary>
        /// Setting it numbers, bullets or un-lists the selected paragraphs (RTF \pn group).
        /// </summary>
        public AdvRichTextBulletType BulletType
        {
            get { return m_bulletType; }
            set
            {
                m_bulletType = value;
                string words = "";
                if (value == AdvRichTextBulletType.Normal)
                {
                    words = @"{\*\pn\pnlvlblt\pnindent360{\pntxtb\'b7}}";
                }
                else if (value == AdvRichTextBulletType.Number)
                {
                    words = @"{\*\pn\pnlvlbody\pndec\pnstart1\pnindent360" + (BulletStyle == AdvRichTextBulletStyle.Period ? @"{\pntxta.}" : "") + "}";
                }
                ApplyParagraphWords(@"\{\\pntext[^{}]*\}|\{\\\*\\pn[^{}]*(\{[^{}]*\}[^{}]*)*\}", words);
            }
        }

        /// <summary>Typewriter mode (caret line kept centred). Every caller sets it off, so it is only stored.</summary>
        public bool CenterInput { get; set; }

        /// <summary>Caret line offset for CenterInput. Every caller sets 0, so it is only stored.</summary>
        public int InsertPointOffset { get; set; }

        /// <summary>
        /// A scroll bar outside the control that follows and drives the text's vertical scroll
        /// position. It is shown only while the text is taller than the control.
        /// </summary>
        public RadVScrollBar CustomScrollBar
        {
            get { return m_customScrollBar; }
            set
            {
                if (m_customScrollBar != null)
                {
                    m_customScrollBar.ValueChanged -= CustomScrollBar_ValueChanged;
                }
                m_customScrollBar = value;
                if (m_customScrollBar != null)
                {
                    m_customScrollBar.ValueChanged += CustomScrollBar_ValueChanged;
                    UpdateScrollBarPosition();
                }
            }
        }

        /// <summary>When false the custom scroll bar is kept hidden.</summary>
        public bool CustomScrollBarVisible
        {
            get { return m_customScrollBarVisible; }
            set
            {
                m_customScrollBarVisible = value;
                UpdateScrollBarPosition();
            }
        }

        /// <summary>Horizontal offset for the custom scroll bar. Every caller sets 0 and the bar is placed by its own layout, so it is only stored.</summary>
        public int CustomScrollBarXOffset { get; set; }

        /// <summary>When true, pasted text loses its formatting (see FixedPaste).</summary>
        public bool PasteRTFAsPlainText { get; set; }

        /// <summary>Print support; the designers set it to null and nothing else reads it.</summary>
        public System.Drawing.Printing.PrintDocument PrintDocument { get; set; }

        /// <summary>When true, TextChanged is not raised.</summary>
        public bool SuppressTextChangeEvents { get; set; }

        #endregion

        #region Loading and redraw

        /// <summary>
        /// Loads RTF when the text starts with "{\rtf", otherwise plain text ("" clears). Malformed
        /// RTF throws.
        /// </summary>
        public void SetRTF(string rtfOrText)
        {
            if (rtfOrText != null && rtfOrText.StartsWith(@"{\rtf"))
            {
                Rtf = rtfOrText;
            }
            else
            {
                Text = rtfOrText ?? "";
            }
            m_searchText = null;
            UpdateScrollBarPosition();
        }

        /// <summary>
        /// The RTF of the text. Mono's RichTextBox writes a character above 255 as \' with its
        /// three or four hex digits, which reads back as other characters; here it is written as \uN?.
        /// </summary>
        public new string Rtf
        {
            get { return WriteAlignment(WriteUnicode(base.Rtf, Text), 0); }
            set
            {
                // Mono drops the character formats loaded before the handle exists once it makes
                // the handle, so a control that will be shown gets its handle first.
                if (!IsHandleCreated && Parent != null)
                {
                    CreateHandle();
                }
                // Mono's RichTextBox raises no TextChanged when its RTF is set.
                m_textChanged = false;
                base.Rtf = value;
                // Mono reads the \par ending the last paragraph as one more line break.
                if (!KeepsParagraphWords && Text.EndsWith("\n") && Regex.IsMatch(value, @"\\par\s*}\s*$"))
                {
                    Select(TextLength - 1, 1);
                    SelectedText = "";
                }
                if (!m_textChanged)
                {
                    OnTextChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>The RTF of the selection, with the characters above 255 and the alignment written as in Rtf.</summary>
        public new string SelectedRtf
        {
            get { return WriteAlignment(WriteUnicode(base.SelectedRtf, SelectedText), SelectionStart); }
            set { base.SelectedRtf = value; }
        }

        /// <summary>
        /// Mono's RichTextBox shows the alignment it reads (\qc, \qr) but does not write it: here
        /// each paragraph whose alignment differs from the one before gets \ql, \qc or \qr after
        /// the \pard or \par that starts it; the first starts at <paramref name="paragraph"/>. The
        /// selection and the scroll position are put back.
        /// </summary>
        private string WriteAlignment(string rtf, int paragraph)
        {
            if (KeepsParagraphWords)
            {
                return rtf;
            }
            string text = Text;
            int start = SelectionStart;
            int length = SelectionLength;
            int top = ScrollTop;
            HorizontalAlignment current = HorizontalAlignment.Left;
            m_busy = true;
            try
            {
                return Regex.Replace(rtf, @"(?<!\\)(\\\\)*\\pard?(?![a-z])", m =>
                {
                    if (paragraph > text.Length)
                    {
                        return m.Value;
                    }
                    Select(paragraph, 0);
                    HorizontalAlignment alignment = SelectionAlignment;
                    int end = text.IndexOf('\n', paragraph);
                    paragraph = end < 0 ? text.Length + 1 : end + 1;
                    if (alignment == current)
                    {
                        return m.Value;
                    }
                    current = alignment;
                    return m.Value + (alignment == HorizontalAlignment.Center ? @"\qc " : alignment == HorizontalAlignment.Right ? @"\qr " : @"\ql ");
                });
            }
            finally
            {
                Select(start, length);
                ScrollToY(top);
                m_busy = false;
            }
        }

        /// <summary>
        /// Replaces, in order, the \' escape of each character of <paramref name="text"/> above 255
        /// by \uN?. RTF without such escapes (written by RichEdit) is returned as it is.
        /// </summary>
        private static string WriteUnicode(string rtf, string text)
        {
            StringBuilder result = new StringBuilder();
            int pos = 0;
            foreach (char c in text)
            {
                if (c > 255)
                {
                    string escape = @"\'" + ((int)c).ToString("X2");
                    int i = rtf.IndexOf(escape, pos, StringComparison.Ordinal);
                    if (i < 0)
                    {
                        return rtf;
                    }
                    result.Append(rtf, pos, i - pos).Append(@"\u").Append((short)c).Append('?');
                    pos = i + escape.Length;
                }
            }
            return result.Append(rtf, pos, rtf.Length - pos).ToString();
        }

        /// <summary>
        /// Turns painting off or on. While off, paint messages are dropped; turning it on repaints.
        /// </summary>
        public void SetRedraw(bool on)
        {
            m_redraw = on;
            if (on)
            {
                Invalidate();
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PAINT && !m_redraw)
            {
                return;
            }
            base.WndProc(ref m);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            m_textChanged = true;
            m_searchText = null;
            if (m_busy)
            {
                return;
            }
            UpdateScrollBarPosition();
            if (!SuppressTextChangeEvents)
            {
                base.OnTextChanged(e);
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            if (m_busy)
            {
                return;
            }
            UpdateScrollBarPosition();
            base.OnSelectionChanged(e);
        }

        #endregion

        #region Paragraph format

        /// <summary>
        /// Line spacing of the selected paragraphs: single, 1.5 or double, or at least
        /// <paramref name="spacing"/> twips for TwipsSpace (RTF \sl and \slmult).
        /// </summary>
        public void LineSpacing(LineSpacingRule rule, int spacing)
        {
            string words;
            switch (rule)
            {
                case LineSpacingRule.OneAndAHalfSpace: words = @"\sl360\slmult1 "; break;
                case LineSpacingRule.DoubleSpace: words = @"\sl480\slmult1 "; break;
                case LineSpacingRule.TwipsSpace: words = @"\sl" + spacing + @"\slmult0 "; break;
                default: words = @"\sl240\slmult1 "; break;
            }
            ApplyParagraphWords(@"\\sl(mult)?-?\d+ ?", words);
        }

        /// <summary>
        /// Space before and after the selected paragraphs, in twips (RTF \sb and \sa).
        /// </summary>
        public void ParagraphSpacing(int spaceBefore, int spaceAfter)
        {
            ApplyParagraphWords(@"\\s[ab]-?\d+ ?", @"\sb" + spaceBefore + @"\sa" + spaceAfter + " ");
        }

        /// <summary>
        /// True when this runtime's RichTextBox keeps RTF paragraph control words such as \sl in
        /// its text. Mono's does not: it neither shows nor writes them, and replacing
        /// several paragraphs through SelectedRtf reorders or adds lines there.
        /// </summary>
        private static bool KeepsParagraphWords
        {
            get
            {
                if (s_keepsParagraphWords == null)
                {
                    using (RichTextBox probe = new RichTextBox())
                    {
                        probe.Rtf = @"{\rtf1\ansi\pard\sl480\slmult1 x\par}";
                        s_keepsParagraphWords = probe.Rtf.Contains(@"\sl480");
                    }
                }
                return s_keepsParagraphWords.Value;
            }
        }

        private static bool? s_keepsParagraphWords;

        /// <summary>
        /// Rewrites the paragraphs touched by the selection: takes their RTF, with the last
        /// paragraph mark, removes the control words matching <paramref name="pattern"/>, puts
        /// <paramref name="words"/> after each \pard and writes it back. The selection is
        /// restored. Where the runtime drops paragraph words (Mono) nothing is rewritten, since the
        /// words could be neither shown nor saved.
        /// </summary>
        private void ApplyParagraphWords(string pattern, string words)
        {
            if (!KeepsParagraphWords)
            {
                return;
            }
            int start = SelectionStart;
            int length = SelectionLength;
            string text = Text;
            int first = start == 0 ? 0 : text.LastIndexOf('\n', start - 1) + 1;
            int last = text.IndexOf('\n', Math.Max(start, start + length - 1));
            last = last < 0 ? text.Length : last + 1;
            m_busy = true;
            try
            {
                Select(first, last - first);
                string rtf = Regex.Replace(SelectedRtf, pattern, "");
                SelectedRtf = Regex.Replace(rtf, @"\\pard(?![a-z])", "\\pard" + words.Replace("$", "$$"));
            }
            finally
            {
                Select(start, length);
                m_busy = false;
            }
        }

        #endregion

        #region Character format

        /// <summary>
        /// Toggles one style on the selection and keeps each run's other styles, face and size.
        /// The style is turned on unless the first selected character already has it.
        /// </summary>
        public void SetFontStyle(FontStyle style)
        {
            int start = SelectionStart;
            int length = SelectionLength;
            Font first = SelectionFont;
            if (first == null)
            {
                m_busy = true;
                Select(start, 1);
                first = SelectionFont ?? Font;
                Select(start, length);
                m_busy = false;
            }
            bool on = (first.Style & style) == 0;
            ChangeRunFonts(f => new Font(f, on ? f.Style | style : f.Style & ~style));
        }

        /// <summary>Changes only the face of the selection; sizes and styles of its runs stay.</summary>
        public void SetSelectionFont(string faceName)
        {
            ChangeRunFonts(f => new Font(faceName, f.Size, f.Style));
        }

        /// <summary>Applies the whole font, face, size and style, to the selection.</summary>
        public void SetSelectionFont(Font font)
        {
            SelectionFont = font;
        }

        /// <summary>Changes only the size of the selection; faces and styles of its runs stay.</summary>
        public void SetSelectionFontSize(float size)
        {
            ChangeRunFonts(f => new Font(f.FontFamily, size, f.Style));
        }

        /// <summary>
        /// Applies <paramref name="change"/> to each run of one font in the selection. Mono's
        /// SelectionFont is reliable only for one character of an unwrapped line, so the runs are
        /// read one character at a time with the lines unwrapped, all before any is changed: a
        /// run ending at a line break also changes the next line's first character, which the
        /// next run then sets again. With no selection the font for new typing is changed.
        /// </summary>
        private void ChangeRunFonts(Func<Font, Font> change)
        {
            int start = SelectionStart;
            int length = SelectionLength;
            if (length == 0)
            {
                SelectionFont = change(SelectionFont ?? Font);
                return;
            }
            int end = start + length;
            bool wordWrap = WordWrap;
            m_busy = true;
            WordWrap = false;
            try
            {
                // The start and the font of each run.
                List<KeyValuePair<int, Font>> runs = new List<KeyValuePair<int, Font>>();
                for (int pos = start; pos < end; pos++)
                {
                    Select(pos, 1);
                    Font font = SelectionFont ?? Font;
                    if (runs.Count == 0 || !font.Equals(runs[runs.Count - 1].Value))
                    {
                        runs.Add(new KeyValuePair<int, Font>(pos, font));
                    }
                }
                for (int i = 0; i < runs.Count; i++)
                {
                    int runEnd = i + 1 < runs.Count ? runs[i + 1].Key : end;
                    Select(runs[i].Key, runEnd - runs[i].Key);
                    SelectionFont = change(runs[i].Value);
                }
            }
            finally
            {
                WordWrap = wordWrap;
                Select(start, length);
                m_busy = false;
            }
        }

        #endregion

        #region Scrolling

        /// <summary>
        /// The control's own vertical scroll bar where the runtime keeps one as a field (Mono's
        /// TextBoxBase.vscroll); null otherwise. Setting its Value scrolls the text by pixels.
        /// </summary>
        private ScrollBar InnerScrollBar
        {
            get
            {
                FieldInfo inner = typeof(TextBoxBase).GetField("vscroll", BindingFlags.NonPublic | BindingFlags.Instance);
                return inner == null ? null : inner.GetValue(this) as ScrollBar;
            }
        }

        /// <summary>Height of the whole text in pixels.</summary>
        private int ContentHeight
        {
            get { return GetPositionFromCharIndex(TextLength).Y - GetPositionFromCharIndex(0).Y + Font.Height; }
        }

        /// <summary>Pixels scrolled off the top.</summary>
        private int ScrollTop
        {
            get { return -GetPositionFromCharIndex(0).Y; }
        }

        /// <summary>
        /// Sets the custom scroll bar's range, page and value from the text's scroll state, and
        /// shows it only while the text is taller than the control.
        /// </summary>
        public void UpdateScrollBarPosition()
        {
            if (m_customScrollBar == null || m_updatingBar)
            {
                return;
            }
            m_updatingBar = true;
            try
            {
                int total = ContentHeight;
                int page = Math.Max(1, ClientSize.Height);
                m_customScrollBar.Minimum = 0;
                m_customScrollBar.Maximum = Math.Max(0, total);
                m_customScrollBar.LargeChange = page;
                m_customScrollBar.SmallChange = Math.Max(1, Font.Height);
                m_customScrollBar.Value = Math.Max(0, Math.Min(ScrollTop, m_customScrollBar.Maximum));
                m_customScrollBar.Visible = m_customScrollBarVisible && total > page;
            }
            finally
            {
                m_updatingBar = false;
            }
        }

        private void CustomScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (!m_updatingBar)
            {
                ScrollToY(m_customScrollBar.Value);
            }
        }

        /// <summary>
        /// Scrolls so that pixel row <paramref name="y"/> of the text is at the top. Without an
        /// inner scroll bar the caret is moved to the end and then to the character at y, which
        /// leaves that line at the top, and the selection is put back.
        /// </summary>
        private void ScrollToY(int y)
        {
            ScrollBar inner = InnerScrollBar;
            if (inner != null)
            {
                // the bar's value and the pixels scrolled differ by a fixed amount (1 under Mono)
                int value = y + inner.Value - ScrollTop;
                inner.Value = Math.Max(inner.Minimum, Math.Min(value, Math.Max(inner.Minimum, inner.Maximum - inner.LargeChange + 1)));
            }
            else
            {
                int start = SelectionStart;
                int length = SelectionLength;
                int index = GetCharIndexFromPosition(new Point(0, y - ScrollTop));
                m_busy = true;
                Select(TextLength, 0);
                ScrollToCaret();
                Select(index, 0);
                ScrollToCaret();
                Select(start, length);
                m_busy = false;
            }
            UpdateScrollBarPosition();
        }

        /// <summary>
        /// Scrolls so that the line holding <paramref name="charIndex"/> is the top line. The
        /// selection does not change.
        /// </summary>
        public void ScrollToChar(int charIndex)
        {
            charIndex = Math.Max(0, Math.Min(charIndex, TextLength));
            ScrollToY(GetPositionFromCharIndex(charIndex).Y + ScrollTop);
        }

        protected override void OnVScroll(EventArgs e)
        {
            UpdateScrollBarPosition();
            base.OnVScroll(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            UpdateScrollBarPosition();
        }

        protected override void OnContentsResized(ContentsResizedEventArgs e)
        {
            base.OnContentsResized(e);
            UpdateScrollBarPosition();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBarPosition();
        }

        #endregion

        #region Typing and pasting

        /// <summary>Turns the typing of curly quotes for " and ' on or off.</summary>
        public void SmartQuotes(bool enabled)
        {
            m_smartQuotes = enabled;
        }

        /// <summary>
        /// With smart quotes on, a typed " or ' becomes an opening quote at the start of the text
        /// or after a space or opening bracket, and a closing quote elsewhere.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || !m_smartQuotes || ReadOnly || (e.KeyChar != '"' && e.KeyChar != '\''))
            {
                return;
            }
            int start = SelectionStart;
            char before = start > 0 ? Text[start - 1] : ' ';
            bool opening = char.IsWhiteSpace(before) || "([{\u201C\u2018".IndexOf(before) >= 0;
            if (e.KeyChar == '"')
            {
                SelectedText = opening ? "\u201C" : "\u201D";
            }
            else
            {
                SelectedText = opening ? "\u2018" : "\u2019";
            }
            e.Handled = true;
        }

        /// <summary>
        /// Pastes the clipboard, as plain text when PasteRTFAsPlainText is set.
        /// </summary>
        public void FixedPaste()
        {
            if (!PasteRTFAsPlainText)
            {
                Paste();
            }
            else if (Clipboard.ContainsText())
            {
                SelectedText = Clipboard.GetText();
            }
        }

        /// <summary>Ctrl+V and Shift+Insert paste through FixedPaste when pasting plain text.</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (PasteRTFAsPlainText && !ReadOnly && (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert)))
            {
                FixedPaste();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Finding

        /// <summary>
        /// Finds the text between start and end (-1: the end of the text) and selects it, as
        /// RichEdit does; Mono's RichTextBox only returns the index.
        /// </summary>
        public new int Find(string str, int start, int end, RichTextBoxFinds options)
        {
            int index = base.Find(str, start, end, options);
            if (index >= 0)
            {
                Select(index, str.Length);
            }
            return index;
        }

        /// <summary>Finds the text from start to the end and selects it.</summary>
        public new int Find(string str, int start, RichTextBoxFinds options)
        {
            return Find(str, start, -1, options);
        }

        #endregion

        #region Words

        /// <summary>
        /// Counts the words of the text by the rule of SBDocument.CountWords: runs of letters, digits
        /// and punctuation, a punctuation mark with white space on both sides not counted.
        /// </summary>
        public int CountWords()
        {
            // A throwaway document applies the rule; its own count is not kept.
            return new SBDocument().CountWords(Text);
        }

        private string SearchText
        {
            get { return m_searchText ?? (m_searchText = Text); }
        }

        /// <summary>
        /// A letter or digit, or one of - ' ’ . @ / \ between two letters or digits (the rule of
        /// SBDocument.GetWords).
        /// </summary>
        private static bool IsWordChar(string text, int i)
        {
            char c = text[i];
            if (char.IsLetterOrDigit(c))
            {
                return true;
            }
            return "-'\u2019.@/\\".IndexOf(c) >= 0 && i > 0 && i + 1 < text.Length
                && char.IsLetterOrDigit(text[i - 1]) && char.IsLetterOrDigit(text[i + 1]);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_rightClickIndex = e.Button == MouseButtons.Right ? GetCharIndexFromPosition(e.Location) : -1;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// The word at the last right-click, or else at the caret; "" when there is none. Its range
        /// becomes the one SelectSpellingWord selects.
        /// </summary>
        public string GetWordUnderCursor()
        {
            string text = SearchText;
            int i = m_rightClickIndex >= 0 ? m_rightClickIndex : SelectionStart;
            if (i >= text.Length || !IsWordChar(text, i))
            {
                i--;
            }
            if (i < 0 || i >= text.Length || !IsWordChar(text, i))
            {
                return "";
            }
            int start = i;
            while (start > 0 && IsWordChar(text, start - 1))
            {
                start--;
            }
            int end = i + 1;
            while (end < text.Length && IsWordChar(text, end))
            {
                end++;
            }
            m_wordStart = start;
            m_wordLength = end - start;
            return text.Substring(start, end - start);
        }

        /// <summary>Restarts the spelling word search at <paramref name="startIndex"/>.</summary>
        public void ResetSpellingWordSearch(int startIndex)
        {
            m_searchPos = startIndex;
            m_wordStart = startIndex;
            m_wordLength = 0;
        }

        /// <summary>
        /// Returns the next word from the search position and moves past it; "" at the end.
        /// </summary>
        public string GetNextSpellingWord()
        {
            string text = SearchText;
            int i = m_searchPos;
            while (i < text.Length && !IsWordChar(text, i))
            {
                i++;
            }
            if (i >= text.Length)
            {
                m_searchPos = text.Length;
                return "";
            }
            int start = i;
            while (i < text.Length && IsWordChar(text, i))
            {
                i++;
            }
            m_wordStart = start;
            m_wordLength = i - start;
            m_searchPos = i;
            return text.Substring(start, i - start);
        }

        /// <summary>Start of the last word found.</summary>
        public int SpellingWordStart
        {
            get { return m_wordStart; }
        }

        /// <summary>Selects the last word found.</summary>
        public void SelectSpellingWord()
        {
            Select(m_wordStart, m_wordLength);
        }

        /// <summary>
        /// Replaces the last word found with <paramref name="newWord"/>; the search goes on after
        /// the new word.
        /// </summary>
        public void ReplaceSpellingWord(string newWord)
        {
            Select(m_wordStart, m_wordLength);
            SelectedText = newWord;
            m_wordLength = newWord.Length;
            m_searchPos = m_wordStart + newWord.Length;
        }

        #endregion
    }
}
