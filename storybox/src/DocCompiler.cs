using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace storybox
{
    /// <summary>
    /// Joins the bodies of a root document and its included descendants into one RTF document,
    /// in document order, using RTFMerger to merge their font and colour tables.
    /// </summary>
    class DocCompiler
    {
        public bool IncludeChildren { get; set; }
        public bool IncludeUnmarked { get; set; }
        /// <summary>Text of the centred paragraph put between two consecutive scenes.</summary>
        public string SceneSeparator { get; set; }
        public bool IncludeSynopsis { get; set; }
        public bool IncludeNotes { get; set; }
        /// <summary>Straight quotes become typographic ones.</summary>
        public bool TypographerQuotes { get; set; }
        /// <summary>Kept for the HTML export; RTF output does not change with it.</summary>
        public bool KindleFix { get; set; }

        /// <summary>
        /// The root comes first, then (with IncludeChildren) its subtree depth first. Documents
        /// with PageBreak set start on a new page, except the first one written; the scene
        /// separator goes only between scenes that follow each other directly. Empty parts are
        /// left out.
        /// </summary>
        public string MakeRTF(int rootId)
        {
            List<SBDocument> documents = new List<SBDocument>();
            documents.Add(Program.Project.OpenDocument(rootId));
            if (IncludeChildren)
            {
                Program.Project.BuildDocummentArrayFromRoot(rootId, documents, IncludeUnmarked);
            }

            // The header gives the merged document its font and colour tables, so the tables of
            // every body are merged into them.
            RTFMerger merger = new RTFMerger();
            merger.AddDocument("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0\\fnil\\fcharset0 " + Program.DocumentFont.Name
                + ";}}{\\colortbl ;}\\fs" + (int)(Program.DocumentFont.SizeInPoints * 2) + "}");
            bool first = true;
            bool pageBreak = false;
            SBDocument previous = null;

            foreach (SBDocument doc in documents)
            {
                // A page break asked for by an empty document, such as a chapter without text,
                // goes before the next part written.
                pageBreak |= doc.PageBreak;
                if (HasText(doc.Body) || (IncludeSynopsis && HasText(doc.Synopsis)) || (IncludeNotes && HasText(doc.Notes)))
                {
                    if (pageBreak && !first)
                    {
                        merger.AddDocument("{\\rtf1\\ansi\\page}");
                    }
                    else if (previous != null && previous.RealDocType == SBDocument.DocumentTypes.Scene
                        && doc.RealDocType == SBDocument.DocumentTypes.Scene && !string.IsNullOrEmpty(SceneSeparator))
                    {
                        merger.AddDocument(PlainToRTF(SceneSeparator, "\\qc"));
                    }
                    if (IncludeSynopsis)
                    {
                        AddPart(merger, doc.Synopsis);
                    }
                    AddPart(merger, doc.Body);
                    if (IncludeNotes)
                    {
                        AddPart(merger, doc.Notes);
                    }
                    first = false;
                    pageBreak = false;
                }
                previous = doc;
            }
            return merger.GetDocument();
        }

        /// <summary>
        /// An RTF body without text, such as the Story folder's, counts as empty.
        /// </summary>
        static bool HasText(string text)
        {
            using (RichTextBoxEx rtb = new RichTextBoxEx())
            {
                rtb.SetRTF(text);
                return rtb.Text.Trim().Length > 0;
            }
        }

        /// <summary>
        /// Bodies may be RTF or plain text (a new document's body is plain or empty).
        /// </summary>
        void AddPart(RTFMerger merger, string text)
        {
            if (text.Length == 0)
            {
                return;
            }
            string rtf = text.StartsWith("{\\rtf") ? text : PlainToRTF(text, "");
            merger.AddDocument(TypographerQuotes ? CurlQuotes(rtf) : rtf);
        }

        static string PlainToRTF(string text, string paragraphFormat)
        {
            StringBuilder rtf = new StringBuilder("{\\rtf1\\ansi\\pard" + paragraphFormat + " ");
            foreach (char c in text.Replace("\r\n", "\n"))
            {
                if (c == '\\' || c == '{' || c == '}')
                {
                    rtf.Append('\\').Append(c);
                }
                else if (c == '\n')
                {
                    rtf.Append("\\par ");
                }
                else if (c > 127)
                {
                    rtf.Append("\\u" + (short)c + "?");
                }
                else
                {
                    rtf.Append(c);
                }
            }
            return rtf.Append("\\par\\pard}").ToString();
        }

        /// <summary>
        /// A quote at the start, after white space or an opening bracket opens; any other closes.
        /// The apostrophe of a \'hh escape is left alone. Unicode escapes are used because the Mono
        /// RichTextBox drops \ldblquote and the other quote control words.
        /// </summary>
        static string CurlQuotes(string rtf)
        {
            rtf = Regex.Replace(rtf, "(?<=^|[\\s(\\[])\"", "\\u8220?");
            rtf = rtf.Replace("\"", "\\u8221?");
            rtf = Regex.Replace(rtf, "(?<=^|[\\s(\\[])'", "\\u8216?");
            return Regex.Replace(rtf, "(?<!\\\\)'", "\\u8217?");
        }
    }
}
