/*
 * Wraps an RTFGroup tree parsed from RTF text, together with the color and font tables read from
 * it, so that RTF documents can be joined or one can be cut into parts. Load parses the text,
 * builds the tables and appends controls that switch styles off. Append remaps the incoming
 * document's color and font numbers onto the merged tables, copies its body into this root and
 * rebuilds the table groups. Split cuts the body at a text separator. Sections and groups move
 * between documents by reference, so a change made through one document shows in the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace storybox
{
    internal class RTFDocument
    {
        private RTFGroup mRoot;
        /// <summary>
        /// Null when the loaded text has no color table group, in which case Append adopts the
        /// incoming document's table.
        /// </summary>
        private RTFColorTable mColorTable;
        private RTFFontTable mFontTable;

        public int Load(string rtf)
        {
            mRoot = new RTFGroup();
            // Parsing skips position 0 without checking it, so the text must start with '{'. The
            // returned position is just past the matching '}'.
            Int32 endPos = mRoot.Load(rtf, 0);

            // Create Color table
            RTFGroup colorGroup = mRoot.ColorTable;
            if (colorGroup != null)
            {
                mColorTable = new RTFColorTable();
                mColorTable.LoadFromColorTableGroup(colorGroup);
            }

            // Create Font Table
            RTFGroup fontGroup = mRoot.FontTable;
            if (fontGroup != null)
            {
                mFontTable = new RTFFontTable();
                mFontTable.LoadFromFontTableGroup(fontGroup);
            }

            // Runs last so the closing controls go at the very end of the root, and text appended
            // after this document does not inherit underline, italic, bold, strike or color.
            TerminateStyles();
            return endPos;
        }

        public bool Append(RTFDocument doc)
        {
            if (doc == null || doc.Root == null)
                return false;

            // Merge Colors of the tables if any
            if (mColorTable != null && doc.ColorTable != null)
            {
                // For each of doc's color indexes, Merge returns the matching index in this table
                // and appends colors that are missing. For example, this [default, red] merged
                // with doc [default, blue, red] gives [0, 2, 1], so doc's \cf2 becomes \cf1. The
                // renumbering writes into doc's own sections.
                Int32[] colorIndexes = mColorTable.Merge(doc.ColorTable);
                doc.Root.UpdateColorValues(colorIndexes);
            }
            else if (doc.mColorTable != null)    // Otherwise use the new table
            {
                mColorTable = doc.mColorTable;
            }

            // Merge Fonts of the tables if any
            if (mFontTable != null && doc.FontTable != null)
            {
                Int32[] fontIndexes = mFontTable.Merge(doc.FontTable);
                doc.Root.UpdateFontValues(fontIndexes);
            }
            else if (doc.mFontTable != null)     // Otherwise use the new table
            {
                mFontTable = doc.mFontTable;
            }
            
            // Now Merge the sections of the Roots ignoring grouping for COLOR/FONT tables
            for (Int32 i = 0; i < doc.mRoot.SectionCount; i++)
            {
                RTFSection sec = doc.mRoot.Section(i);
                // Header controls and doc's table groups are left out, because the merged tables
                // are written back below.
                if (!SkipSectionMerge(sec, doc.mRoot))
                {
                    if (sec.IsGroupMarker)
                    {
                        // AddGroup gives the group a new index in this root, so doc's marker
                        // number is not reused.
                        RTFGroup grp = doc.mRoot.Group(sec.GroupID);
                        if (grp != null)
                            mRoot.AddGroup(grp);
                    }
                    else
                    {
                            mRoot.AddSection(sec);
                    }
                }
            }
      
		    // Update color and font tables if still there
		    if (mColorTable != null)
		    {
			    // The setter replaces an existing color table group or inserts one after the font
			    // table. If the root has neither, it changes nothing.
			    mRoot.ColorTable = mColorTable.GetColorTableGroup();

		    }
		    if (mFontTable != null)
		    {
			    mRoot.FontTable = mFontTable.GetFontTableGroup();
		    }
		    return true;
        }

        private bool IsLastSectionValue(string name, string value)
        {
            // Looks only at the root's own sections, newest first. A name that never appears
            // counts as matching, and a bare \i (empty value) counts as still on.
            for (int i = mRoot.SectionCount - 1; i >= 0; i--)
            {
                RTFSection sec = mRoot.Section(i);
                if (sec == null)
                    continue;
                if (sec.Name == name)
                {
                    if (sec.Value == value)
                        return true;
                    else
                        return false;
                }
            }
            return true;
        }

        private bool IsUnderlineTerminated()
        {
            for (int i = mRoot.SectionCount - 1; i >= 0; i--)
            {
                RTFSection sec = mRoot.Section(i);
                if (sec == null)
                    continue;
                if (sec.Name == "\\ul")
                    return false;
                if (sec.Name == "\\ulnone")
                    return true;
            }
            return true;
        }

        private void TerminateStyles()
        {
            if (!IsUnderlineTerminated())
            {
                mRoot.AddSection(new RTFSection("\\ulnone", ""));
            }

            if (!IsLastSectionValue("\\i", "0"))
            {
                mRoot.AddSection(new RTFSection("\\i", "0"));
            }
            if (!IsLastSectionValue("\\b", "0"))
            {
                mRoot.AddSection(new RTFSection("\\b", "0"));
            }
            if (!IsLastSectionValue("\\strike", "0"))
            {
                mRoot.AddSection(new RTFSection("\\strike", "0"));
            }
            // Color is reset to index 0 every time, even when the last \cf was already 0.
            mRoot.AddSection(new RTFSection("\\cf", "0"));
        }


        /// <summary>
        /// Sections up to and including the first \par form a prefix that is copied into every
        /// part. For example, prefix P, then text A, a section holding the separator, then B gives
        /// the parts P+A and P+B. Without any \par the result is empty.
        /// </summary>
        public RTFDocument[] Split(string separator)
        {
            List<RTFDocument> docs = new List<RTFDocument>();
            RTFGroup startGroup = new RTFGroup();
            bool foundSeparator = false;

            for (int sec = 0; sec < mRoot.SectionCount; sec++)
            {
                if (!foundSeparator)
                {
                    if (mRoot.Section(sec).Name == "\\par")
                        foundSeparator = true;

                    // Cache init style
                    if (mRoot.Section(sec).IsGroupMarker)
                    {
                        startGroup.AddGroup(mRoot.Group(mRoot.Section(sec).GroupID));
                    }
                    else
                    {
                        startGroup.AddSection(mRoot.Section(sec));
                    }
                }
                else
                {
                    RTFDocument doc = new RTFDocument();
                    // Only Root is set, so ColorTable and FontTable stay null, and table groups
                    // reach the part only through the prefix.
                    doc.Root = new RTFGroup();

                    // Copy Init style to the new root
                    for (int i = 0; i < startGroup.SectionCount; i++)
                    {
                        if (startGroup.Section(i).IsGroupMarker)
                        {
                            doc.Root.AddGroup(startGroup.Group(startGroup.Section(i).GroupID));
                        }
                        else
                        {
                            doc.Root.AddSection(startGroup.Section(i));
                        }
                    }

                    bool newDocDone = false;
                    while (sec < mRoot.SectionCount && !newDocDone)
                    {
                        if (mRoot.Section(sec).IsGroupMarker)
                        {
                            doc.Root.AddGroup(mRoot.Group(mRoot.Section(sec).GroupID));
                        }
                        else
                        {
                            // Group markers are never tested, so a separator inside a nested group
                            // does not cut. A matching text section is dropped whole, including
                            // any other text in it.
                            if (mRoot.Section(sec).Display.Contains(separator))
                            {
                                newDocDone = true;
                                docs.Add(doc);
                            }
                            else
                            {
                                doc.Root.AddSection(mRoot.Section(sec));
                            }

                        }
                        sec++;
                    }
                    // What follows the last separator is the final part.
                    if (!newDocDone)
                        docs.Add(doc);
                    // The for loop steps on to the section after the separator.
                    sec--;
                }
            }
            return docs.ToArray();
        }


        private bool SkipSectionMerge(RTFSection s, RTFGroup g)
        {
            bool ret = true;

            // Skip these controls
            string[] headerControls = new string [] { "rtf", "ansi", "ansicpg", 
                "deff", "deflang", "viewkind" };
            foreach (string item in headerControls)
            {
                // A section's Name holds the control without its value, so \deff matches whatever
                // number follows it.
                if (("\\" + item) == s.Name)
                    return ret;
            }

            // Groups for COLOR_TABLE & FONT_TABLE
            if (s.IsGroupMarker)
            {
                // g must be the group that owns the marker, because GroupID indexes that group's
                // own list.
                RTFGroup group = g.Group(s.GroupID);
                if (group != null)
                {
                    if (group.GroupType == RTFGroup.EGroupType.COLOR_TABLE ||
                        group.GroupType == RTFGroup.EGroupType.FONT_TABLE)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public RTFGroup Root { get { return mRoot; } set { mRoot = value; } }
        public RTFColorTable ColorTable { get { return mColorTable; } set { mColorTable = value; } }
        public RTFFontTable FontTable { get { return mFontTable; } set { mFontTable = value; } }
        public string RTF { get { return mRoot.RTF; } }
        /// <summary>
        /// Substitutes only within each section's Value, through all nested groups, so text spread
        /// across sections is not matched.
        /// </summary>
        public void Replace(string oldValue, string newValue) { mRoot.Replace(oldValue, newValue); }
        public void Save(Stream fs) { mRoot.Save(fs); }
    }
}
