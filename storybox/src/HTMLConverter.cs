/*
 * Turns a parsed RTF tree into one XHTML page and collects the paragraph formats it finds as CSS
 * classes. RTF2HTML writes the page head and then walks the tree twice. BuildStylesFromGroup reads
 * paragraph control words, merges equal formats, and writes each chosen style's number into the
 * Value of the section that starts the run. BuildFromGroup then turns sections into tags, and
 * sectionToTag reads those numbers back as "sb" class names. ReplaceMarkers finally rewrites
 * bracket markers into breaks, links and tables, and the style list keeps growing across calls on
 * one instance.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace storybox
{
    class HTMLConverter
    {
        /// <summary>
        /// Names are list positions as strings ("0", "1", ...) because entries are only ever
        /// appended. GenerateListStyle and the "sb" class numbers depend on this.
        /// </summary>
        List<CSSSTyle> styles = new List<CSSSTyle>();
        /// <summary>
        /// Format of the last run built. The next run starts as a copy of it, so properties carry
        /// over until a \pard resets them.
        /// </summary>
        CSSSTyle mActiveStyle;
        bool boldOpen = false;
        bool italicOpen = false;
        bool underlineOpen = false;
        bool strikeOpen = false;
        bool orderedListOpen = false;
        bool unorderedListOpen = false;
        /// <summary>
        /// False until the first \pard or \par has opened a paragraph. After that, each one closes
        /// the previous paragraph before opening the next.
        /// </summary>
        bool endParagraph = false;
        bool unicodeFallback = false;
        /// <summary>
        /// Style number from the last \pard or \par that carried one, used in the "sb" and "sbbul"
        /// class names.
        /// </summary>
        int currentStyle = 0;

        string BlockStyle()
        {
            string blockStyle = ".sb_block {\r\n";
            blockStyle += "\tdirection: ltr;\r\n";
            blockStyle += "\tdisplay: block;\r\n";
            blockStyle += "\tfont-style: normal;\r\n";
            blockStyle += "\tmargin-bottom: 0;\r\n";
            blockStyle += "\tmargin-top: 0;\r\n";
            blockStyle += "\tmargin-left: 0;\r\n";
            blockStyle += "\tmargin-right: 0;\r\n";
            blockStyle += "\torphans: 2;\r\n";
            blockStyle += "\twidows: 2;\r\n";
            blockStyle += "\t}\r\n";
            return blockStyle;
        }

        string BulletStyle()
        {
            CSSSTyle bst = new CSSSTyle();
            bst.name = "bul";
            bst.alignment = "center";
            bst.topMargin = 1.5f;
            bst.bottomMargin = 1.5f;
            return bst.Style;
        }

        /// <summary>
        /// The block and bullet rules come first, then one rule per gathered style in list order.
        /// The result is complete only after RTF2HTML has filled the list.
        /// </summary>
        public string StyleSheet(bool kindleFix)
        {
            StringBuilder text = new StringBuilder();
            text.Append("@namespace h \"http://www.w3.org/1999/xhtml\";\r\n");
            text.Append(BlockStyle());
            text.Append(BulletStyle());
            foreach (CSSSTyle style in styles)
            {
                text.Append(style.StyleString(kindleFix));
            }
            return text.ToString();
        }

        public string RTF2HTML(RTFDocument rtfd, string styleSheetName)
        {
            endParagraph = false;
            RTFGroup docGroup = rtfd.Root;
            StringBuilder html = new StringBuilder();

            html.Append("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"no\"?>\r\n");
            html.Append("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.1//EN\" ");
            html.Append("\"http://www.w3.org/TR/xhtml11/DTD/xhtml11.dtd\">\r\n");
            html.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
            html.Append("<head>\r\n");
            html.Append("<link href=\"" + styleSheetName + "\" rel=\"stylesheet\" type=\"text/css\"/>\r\n");
            html.Append("</head>\r\n<body>\r\n<div class=\"sb_block\">\r\n");

            // The styles pass must run first because it writes the style numbers that the output
            // pass parses in sectionToTag.
            BuildStylesFromGroup(docGroup);
            BuildFromGroup(docGroup, html);

            // A list that runs to the end of the text is closed as a \pard would close it.
            html.Append(orderedListOpen ? "</ol></div>" : unorderedListOpen ? "</ul></div>" : "");
            orderedListOpen = unorderedListOpen = false;
            // Ends the paragraph opened by the last \pard or \par, then the wrapper div and the
            // page.
            html.Append("</span></p>\r\n</div>\r\n</body>\r\n</html>");
            string res = html.ToString();
            // Markers are replaced on the finished page, so a marker pair may enclose tags written
            // from several sections.
            res = ReplaceMarkers(res);
            return res;
        }

        string ReplaceAngleBrackets(string text)
        {
            string tmp = text.Replace("<", "&lt;");
            tmp = tmp.Replace(">", "&gt;");
            return tmp;
        }

        string ReplaceMarkers(string html)
        {
            StringBuilder sb = new StringBuilder();

            // "[br1]" does not contain "[br]", so the order of these two replacements does not
            // change either result.
            string tmp = html.Replace("[br]", "<br /><br />");
            tmp = tmp.Replace("[br1]", "<br />");
            // Smart quotes were already turned into entities by sectionToTag, so a typed
            // [url="...] comes in as [url=&#8220;...; here it is turned back into a plain quote so
            // that the marker search below can find it.
            tmp = tmp.Replace("[url=&#8220;", "[url=\"");

            // do email ones first as they're simpler
            int index = 0, lastIndex = 0, endIndex = 0;
            while ((index = tmp.IndexOf("[email]", lastIndex)) >= 0)
            {
                if ((endIndex = tmp.IndexOf("[/email]", index)) > index)
                {
                    sb.Append(tmp.Substring(lastIndex, index - lastIndex));
                    index = index + 7;
                    string eMail = tmp.Substring(index, endIndex - index);
                    sb.Append("<a href=\"mailto:" + eMail + "\">" + tmp.Substring(index, endIndex - index) + "</a>");
                    lastIndex = endIndex + 8;
                }
                else
                {
                    // On an unclosed tag the user is told and the loop stops. The Append below
                    // then copies the rest, from that tag on, unchanged.
                    Program.appForm.ShowMessageBox("A [email] tag is not closed properly with [/email]", "ePub Export Error",
                        System.Windows.Forms.MessageBoxButtons.OK);
                    break;
                }
            }
            sb.Append(tmp.Substring(lastIndex, tmp.Length - lastIndex));
            tmp = sb.ToString();

            sb = new StringBuilder();
            index = 0; lastIndex = 0; endIndex = 0;
            while ((index = tmp.IndexOf("[url]", lastIndex)) >= 0)
            {
                if ((endIndex = tmp.IndexOf("[/url]", index)) > index)
                {
                    sb.Append(tmp.Substring(lastIndex, index - lastIndex));
                    index = index + 5;
                    string url = tmp.Substring(index, endIndex - index);
                    if (!url.ToLower().Contains("http://") && !url.ToLower().Contains("https://"))
                    {
                        url = "http://" + url;
                    }
                    sb.Append("<a href=\"" + url + "\">" + tmp.Substring(index, endIndex - index) + "</a>");
                    lastIndex = endIndex + 6;
                }
                else
                {
                    Program.appForm.ShowMessageBox("A [url] tag is not closed properly with [/url]", "ePub Export Error",
                        System.Windows.Forms.MessageBoxButtons.OK);
                    break;
                }
            }
            sb.Append(tmp.Substring(lastIndex, tmp.Length - lastIndex));
            tmp = sb.ToString();

            sb = new StringBuilder();
            index = 0; lastIndex = 0; endIndex = 0;
            // Right quotes are turned into plain ones too, so [url=&#8221;...] is handled like
            // [url="...].
            tmp = tmp.Replace("[url=&#8220;", "[url=\"");
            tmp = tmp.Replace("[url=&#8221;", "[url=\"");
            // This pass handles [url="target"]text[/url]. The closing quote may also be a
            // right-quote entity, which takes 8 characters for "&#8221;]" where a plain quote
            // takes 2 for "\"]". Once the opening tag has been emitted, a [/url] must follow, or
            // the anchor stays open.
            while ((index = tmp.IndexOf("[url=\"", lastIndex)) >= 0)
            {
                // The entity form is tried only when no plain closing quote and bracket follows
                // anywhere after the tag.
                if ((endIndex = tmp.IndexOf("\"]", index)) > index)
                {
                    sb.Append(tmp.Substring(lastIndex, index - lastIndex));
                    index = index + 6;
                    string url = tmp.Substring(index, endIndex - index);
                    if (!url.ToLower().Contains("http://") && !url.ToLower().Contains("https://"))
                    {
                        url = "http://" + url;
                    }
                    sb.Append("<a href=\"" + url + "\">");
                    lastIndex = endIndex + 2;
                }
                else
                    if ((endIndex = tmp.IndexOf("&#8221;]", index)) > index)
                    {
                        sb.Append(tmp.Substring(lastIndex, index - lastIndex));
                        index = index + 6;
                        string url = tmp.Substring(index, endIndex - index);
                        if (!url.ToLower().Contains("http://") && !url.ToLower().Contains("https://"))
                        {
                            url = "http://" + url;
                        }
                        sb.Append("<a href=\"" + url + "\">");
                        lastIndex = endIndex + 8;
                    }
                    else
                    {
                        Program.appForm.ShowMessageBox("A [url=\"\"] tag is not properly formed", "ePub Export Error",
                            System.Windows.Forms.MessageBoxButtons.OK);
                        break;
                    }

                if ((endIndex = tmp.IndexOf("[/url]", lastIndex)) > lastIndex)
                {
                    string displayText = tmp.Substring(lastIndex, endIndex - lastIndex);
                    sb.Append(displayText + "</a>");
                    lastIndex = endIndex + 6;
                }
                else
                {
                    Program.appForm.ShowMessageBox("A [url] tag is not closed properly with [/url]", "ePub Export Error",
                        System.Windows.Forms.MessageBoxButtons.OK);
                    break;
                }
            }
            // This pass leaves its result in sb rather than tmp, and StringBuilder.Replace below
            // changes sb in place.
            sb.Append(tmp.Substring(lastIndex, tmp.Length - lastIndex));

            sb = sb.Replace("[table]", "<table>");
            sb = sb.Replace("[/table]", "</table>");
            sb = sb.Replace("[tr]", "<tr>");
            sb = sb.Replace("[/tr]", "</tr>");
            sb = sb.Replace("[td]", "<td>");
            sb = sb.Replace("[/td]", "</td>");
            return sb.ToString();
        }

        /// <summary>
        /// Visits only groups of DOCUMENT type and descends into nested ones through their markers.
        /// BuildStyle consumes a whole run and returns the first section after it. Subtracting 1
        /// lets the loop's increment land on that section, so a group marker that ended the run is
        /// still visited.
        /// </summary>
        void BuildStylesFromGroup(RTFGroup group)
        {
            for (int index = 0; index < group.SectionCount; index++)
            {
                RTFSection section = group.Section(index);
                if (group.GroupType == RTFGroup.EGroupType.DOCUMENT)
                {
                    if (section.IsGroupMarker)
                    {
                        BuildStylesFromGroup(group.Group(section.GroupID));
                    }
                    else if (ChangesStyle(section.Name))
                    {
                        index = BuildStyle(group, index) - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Paragraph and font-size control words; any of these starts a run that BuildStyle reads.
        /// </summary>
        private bool ChangesStyle(string sectionName)
        {
            switch (sectionName)
            {
                case "\\pard":
                case "\\par":
                case "\\fi":
                case "\\qc":
                case "\\ql":
                case "\\qj":
                case "\\qr":
                case "\\fs":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Applies each format word from index onward to a copy of the previous run's style. It
        /// stops at the first text section or DOCUMENT-type group marker, but skips a "\n" text
        /// right after \par so a line break alone does not end the run. A later \pard both resets
        /// the style and moves the section that will carry the style number to that \pard. Returns
        /// the stopping position, or SectionCount if it never stops.
        /// </summary>
        int BuildStyle(RTFGroup group, int index)
        {
            CSSSTyle active = new CSSSTyle(mActiveStyle);
            int i = index;
            bool afterPar = false;
            for (; i < group.SectionCount; i++)
            {
                RTFSection section = group.Section(i);
                switch (section.Name)
                {
                    case "\\pard":
                        active = new CSSSTyle();
                        if (i != index)
                        {
                            index = i;
                        }
                        break;

                    case "\\par":
                        afterPar = true;
                        break;

                    case "\\fi":
                        active.firstLineIndent = section.Value;
                        break;

                    case "\\qc":
                        active.alignment = "center";
                        break;

                    case "\\ql":
                        active.alignment = "left";
                        break;

                    case "\\qj":
                        active.alignment = "justify";
                        break;

                    case "\\qr":
                        active.alignment = "right";
                        break;

                    case "\\fs":
                        active.fontSize = section.Value;
                        break;
                }
                if (section.Name == "" || section.IsGroupMarker)
                {
                    if (!section.IsGroupMarker || group.Group(section.GroupID).GroupType == RTFGroup.EGroupType.DOCUMENT)
                    {
                        if (afterPar && section.Display == "\n")
                        {
                            afterPar = false;
                        }
                        else
                        {
                            afterPar = false;
                            break;
                        }
                    }
                }
            }
            mActiveStyle = active;

            // An existing style that Equals the new one is reused by its name instead of adding a
            // duplicate.
            for (int j = 0; j < styles.Count; j++)
            {
                CSSSTyle seen = styles[j];
                if (seen.Equals(active))
                {
                    group.Section(index).Value = seen.name;
                    return i;
                }
            }
            // otherwise this is a new style, so add it to the list
            active.name = styles.Count.ToString();
            // The name replaces whatever Value the starting section held, such as the number of a
            // \fi or \fs word when the run began there.
            group.Section(index).Value = active.name;
            styles.Add(active);
            return i;

        }

        // add a style to the collection, and either return its existing name,
        // or set its index as its name
        public string AddStyle(CSSSTyle style)
        {
            // if the style already exists, return its existing name
            for (int i = 0; i < styles.Count; i++)
            {
                CSSSTyle seen = styles[i];

                if (seen.Equals(style))
                {
                    return seen.name;
                }
            }
            // otherwise this is a new style, so add it to the list
            style.name = styles.Count.ToString();
            styles.Add(style);

            return style.name;
        }

        /// <summary>
        /// Flags the style at list position baseStyleIndex; an index past the end is ignored.
        /// </summary>
        public void GenerateListStyle(int baseStyleIndex)
        {
            if (baseStyleIndex < styles.Count)
            {
                styles[baseStyleIndex].generateListStyle = true;
            }
        }

        /// <summary>
        /// Font and color tables write nothing, since every section is skipped, and a picture group
        /// ends the walk at once. A PLAIN_TEXT group writes only an &lt;li&gt; when a list is open,
        /// then returns without writing its sections. Any other group writes nothing if its first
        /// section is \pntxtb or \pntxta or its second is \generator. Otherwise its sections become
        /// tags and its group markers are followed recursively.
        /// </summary>
        void BuildFromGroup(RTFGroup group, StringBuilder sb)
        {
            for (int index = 0; index < group.SectionCount; index++)
            {
                RTFSection section = group.Section(index);
                if (group.GroupType == RTFGroup.EGroupType.FONT_TABLE
                    || group.GroupType == RTFGroup.EGroupType.COLOR_TABLE
                    || group.GroupType == RTFGroup.EGroupType.PICTURE_GROUP)
                {
                    // don't do anything
                    if (group.GroupType == RTFGroup.EGroupType.PICTURE_GROUP)
                    {
                        return;
                    }
                }
                else if (group.GroupType == RTFGroup.EGroupType.PLAIN_TEXT)
                {
                    // ignore all these hierarchies and just see the content
                    if (orderedListOpen || unorderedListOpen)
                        sb.Append("<li>");
                    return;
                }
                else
                {
                    if (group.SectionCount > 0
                        && group.Section(0).Name == "\\pntxtb")
                    {
                        // don't want to see anything else
                        break;
                    }
                    else if (group.SectionCount > 0
                        && group.Section(0).Name == "\\pntxta")
                    {
                        // or this
                        return;
                    }
                    else if (group.SectionCount > 1
                        && group.Section(1).Name == "\\generator")
                    {
                        // nor the {\*\generator ...} name of the program that wrote the RTF
                        return;
                    }

                    if (section.IsGroupMarker)
                    {
                        BuildFromGroup(group.Group(section.GroupID), sb);
                    }
                    else
                    {
                        sb.Append(sectionToTag(section));
                    }
                }

            }
        }

        string sectionToTag(RTFSection section)
        {
            // The character right after a \uN stands in for it where Unicode is not read, so it is
            // left out.
            bool fallback = unicodeFallback;
            unicodeFallback = false;
            switch (section.Name)
            {
                case "\\rtf":
                    return "";
                // An empty Value selects style 0, and any open list is closed before the
                // paragraph.
                case "\\pard":
                    if (section.Value.Length > 0)
                    {
                        currentStyle = Convert.ToInt32(section.Value);
                    }
                    else
                    {
                        currentStyle = 0;
                    }

                    string closeList = "";
                    if (orderedListOpen)
                    {
                        closeList = "</ol></div>";
                        orderedListOpen = false;
                    }
                    if (unorderedListOpen)
                    {
                        closeList = "</ul></div>";
                        unorderedListOpen = false;
                    }

                    if (endParagraph)
                    {
                        string res = closeList + "</span></p>\r\n<p class=\"sb" + currentStyle + "\"><span>";

                        // Open inline tags are closed before the paragraph break and reopened
                        // after it, so none crosses it. With bold and italic open, the result is
                        // "</i></b>...<b><i>".
                        if (boldOpen)
                        {
                            res = "</b>" + res + "<b>";
                        }
                        if (italicOpen)
                        {
                            res = "</i>" + res + "<i>";
                        }
                        if (underlineOpen)
                        {
                            res = "</u>" + res + "<u>";
                        }
                        if (strikeOpen)
                        {
                            res = "</strike>" + res + "<strike>";
                        }
                        return res;
                    }
                    endParagraph = true;
                    return closeList + "<p class=\"sb" + currentStyle + "\"><span>";
                // Unlike \pard, an empty Value keeps the previous style and open lists stay open.
                // Inside a list the break becomes "</li>\r\n", and the next <li> comes from a \'B7
                // bullet or a PLAIN_TEXT group.
                case "\\par":
                    if (section.Value.Length > 0)
                    {
                        currentStyle = Convert.ToInt32(section.Value);
                    }
                    if (endParagraph)
                    {
                        string res = "</span></p>\r\n<p class=\"sb" + currentStyle + "\"><span>";
                        if (unorderedListOpen || orderedListOpen)
                            res = "</li>\r\n";

                        if (boldOpen)
                        {
                            res = "</b>" + res + "<b>";
                        }
                        if (italicOpen)
                        {
                            res = "</i>" + res + "<i>";
                        }
                        if (underlineOpen)
                        {
                            res = "</u>" + res + "<u>";
                        }
                        if (strikeOpen)
                        {
                            res = "</strike>" + res + "<strike>";
                        }
                        return res;
                    }
                    endParagraph = true;
                    return "<p class=\"sb" + currentStyle + "\"><span>";
                case "\\i":
                    if (section.Value != "0")
                    {
                        italicOpen = true;
                        return "<i>";
                    }
                    else
                    {
                        italicOpen = false;
                        return "</i>";
                    }
                case "\\b":
                    if (section.Value != "0")
                    {
                        boldOpen = true;
                        return "<b>";
                    }
                    else
                    {
                        boldOpen = false;
                        return "</b>";
                    }
                case "\\ul":
                    underlineOpen = true;
                    return "<u>";
                case "\\ulnone":
                    underlineOpen = false;
                    return "</u>";
                case "\\strike":
                    if (section.Value != "0")
                    {
                        strikeOpen = true;
                        return "<strike>";
                    }
                    else
                    {
                        strikeOpen = false;
                        return "</strike>";
                    }
                case "\\page":
                    return "";
                // encodings... &(#)MMMM; or &nnnn;
                case "\\emdash":
                    return "&#x2014;";
                case "\\endash":
                    return "&#x2013;";
                case "\\ldblquote":
                    return "&#8220;";
                case "\\rdblquote":
                    return "&#8221;";
                case "\\lquote":
                    return "&#8216;";
                case "\\rquote":
                    return "&#8217;";
                case "\\'":
                    return fallback ? "" : RTFEscapeToHTML(section.Value);
                case "\\u":
                    unicodeFallback = true;
                    return "&#" + (Convert.ToInt32(section.Value) & 0xFFFF) + ";";
                case "\\\\":
                case "\\{":
                case "\\}":
                    // An escaped backslash or brace is written without its leading backslash.
                    return section.Name.Substring(1);
                // Both list words flag the current style for a list rule, then open a wrapper div
                // with class "sbbul" plus the style number and the first item.
                case "\\pnlvlblt":
                    unorderedListOpen = true;
                    GenerateListStyle(currentStyle);
                    return "<div class=\"sbbul" + currentStyle + "\"><ul>\r\n" +
                            "<li>";
                case "\\pndec":
                    orderedListOpen = true;
                    GenerateListStyle(currentStyle);
                    return "<div class=\"sbbul" + currentStyle + "\"><ol>\r\n" +
                            "<li>";
                default:
                    if (section.Name.Length == 0)
                    {
                        string res = fallback ? section.Display.Substring(1) : section.Display;
                        // The "&" has to be escaped first; otherwise the "&" in the "&lt;" and
                        // "&gt;" added just after would be escaped a second time.
                        res = res.Replace("&", "&amp;");
                        res = res.Replace("<", "&lt;");
                        res = res.Replace(">", "&gt;");
                        return res;
                    }
                    return "";
            }
        }


        /// <summary>
        /// This turns a \'hh escape into a numeric character reference, taking hh as a hexadecimal
        /// byte of the Windows-1252 code page. For example "E9" becomes "&amp;#233;" and "96", the
        /// en dash, "&amp;#8211;". 0x85 is mapped to 8230, the ellipsis. B7 is the list bullet, so it
        /// either opens a list item or is dropped.
        /// </summary>
        string RTFEscapeToHTML(string value)
        {
            StringBuilder html = new StringBuilder();
            html.Append("&#");

            switch (value)
            {
                case "85":
                    html.Append("8230");
                    break;
                // A bullet returns before the "&#" built so far is used, so it never becomes a
                // character reference.
                case "B7":
                    if (orderedListOpen || unorderedListOpen)
                        return "<li>";           
                    return "";
                default:
                    // Convert.ToByte with base 16 accepts only hex text that fits one byte;
                    // anything else throws.
                    html.Append(((int)Encoding.GetEncoding(1252).GetString(new byte[] { Convert.ToByte(value, 16) })[0]).ToString());
                    break;
            }
            html.Append(";");

            return html.ToString();
        }
    }
}
