using System;
using System.Globalization;
using System.Text;

namespace storybox
{
    /// <summary>
    /// One paragraph style met by HTMLConverter, written out as the CSS class "sb" + name. Two
    /// styles are equal when their formatting is, whatever their names.
    /// </summary>
    class CSSSTyle
    {
        public string name = "";
        /// <summary>CSS text-align value, "" when the paragraph sets none.</summary>
        public string alignment = "";
        /// <summary>Margins in em.</summary>
        public float topMargin;
        public float bottomMargin;
        /// <summary>The RTF \fi value in twips, "" when unset.</summary>
        public string firstLineIndent = "";
        /// <summary>The RTF \fs value in half-points, "" when unset.</summary>
        public string fontSize = "";
        /// <summary>Also emit the list container class "sbbul" + name.</summary>
        public bool generateListStyle;

        public CSSSTyle()
        {
        }

        /// <summary>
        /// Copies the formatting of other, not its name; a null other gives the defaults.
        /// </summary>
        public CSSSTyle(CSSSTyle other)
        {
            if (other != null)
            {
                alignment = other.alignment;
                topMargin = other.topMargin;
                bottomMargin = other.bottomMargin;
                firstLineIndent = other.firstLineIndent;
                fontSize = other.fontSize;
            }
        }

        public string Style
        {
            get { return Rule(".sb" + name, false, true); }
        }

        /// <summary>
        /// The rule for this style, then the list rule when generateListStyle is set. For Kindle
        /// the font size is relative (em of a 12pt base) and the indent is always given, since
        /// Kindle indents paragraphs that set none.
        /// </summary>
        public string StyleString(bool kindleFix)
        {
            string text = Rule(".sb" + name, kindleFix, true);
            if (generateListStyle)
            {
                text += Rule(".sbbul" + name, kindleFix, false);
            }
            return text;
        }

        string Rule(string selector, bool kindleFix, bool indent)
        {
            StringBuilder rule = new StringBuilder(selector + " {\r\n");
            if (alignment.Length > 0)
            {
                rule.Append("\ttext-align: " + alignment + ";\r\n");
            }
            if (indent && (firstLineIndent.Length > 0 || kindleFix))
            {
                rule.Append("\ttext-indent: " + Scaled(firstLineIndent, 20) + "pt;\r\n");
            }
            if (fontSize.Length > 0)
            {
                rule.Append("\tfont-size: " + (kindleFix ? Scaled(fontSize, 24) + "em" : Scaled(fontSize, 2) + "pt") + ";\r\n");
            }
            rule.Append("\tmargin-top: " + topMargin.ToString(CultureInfo.InvariantCulture) + "em;\r\n");
            rule.Append("\tmargin-bottom: " + bottomMargin.ToString(CultureInfo.InvariantCulture) + "em;\r\n");
            rule.Append("\t}\r\n");
            return rule.ToString();
        }

        static string Scaled(string rtfValue, float divisor)
        {
            float value = rtfValue.Length > 0 ? Convert.ToSingle(rtfValue, CultureInfo.InvariantCulture) : 0;
            return (value / divisor).ToString(CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj)
        {
            CSSSTyle other = obj as CSSSTyle;
            return other != null && alignment == other.alignment && topMargin == other.topMargin
                && bottomMargin == other.bottomMargin && firstLineIndent == other.firstLineIndent
                && fontSize == other.fontSize;
        }

        public override int GetHashCode()
        {
            return (alignment + "|" + firstLineIndent + "|" + fontSize + "|" + topMargin + "|" + bottomMargin).GetHashCode();
        }
    }
}
