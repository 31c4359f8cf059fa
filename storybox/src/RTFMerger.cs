using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Drawing;

namespace storybox
{
    //----------------------------------------------------------------------------
    // RTFSection class holds individual sections of an RTF file. Sections are
    // a small piece of RTF code containing only one or zero RTF controls (and
    // a following value in most cases), or plain-text.
    //----------------------------------------------------------------------------
    public class RTFSection
    {
	    // Constructor for group markers
	    public RTFSection(Int32 groupId)
	    {
		    // A group marker stores the child's index in the name as "{" followed by the number,
		    // so index 3 gives "{3". It holds no value of its own and stands in for the child
		    // group during output.
		    mName = "{" + groupId.ToString();
	    }

	    // Constructor for codes
	    public RTFSection(string value)
	    {
		    // An empty name marks plain text. Display then returns the value alone, without any
		    // control name or separator.
		    mName = "";
		    mValue = value;
	    }

	    // Construictor for Controls
	    public RTFSection(String controlName, String controlValue)
	    {
		    mName = controlName;
		    mValue = controlValue;
	    }

	    // Construictor for Controls
	    public RTFSection(String controlName, String controlValue, String separator)
	    {
		    mName = controlName;
		    mValue = controlValue;
		    mSeparator = separator;
	    }

	    public bool IsGroupMarker
	    {
		    get {
			    // Only group-marker constructors produce a leading '{'. Parsed control names
			    // always start with a backslash, so they never match this test.
			    if (mName.Length > 0 && mName[0] == '{')
				    return true;
			    return false;
		    }
	    }

	    // returns GroupID for group markers and -1 for any other sections
	    public int GroupID
	    {
		    get
		    {
			    if (IsGroupMarker)
				    return Convert.ToInt32(mName.Substring(1));
			    return (-1);
		    }
		    set
		    {
			    // The setter does nothing on non-marker sections. This lets InsertGroup shift
			    // indexes without checking the section type first.
			    if (IsGroupMarker)
				    mName = "{" + value.ToString();
		    }
	    }
			
	    public string Display
	    {
		    get {
			    // Controls are written as name, value and separator, for example "\fs" "24" " "
			    // gives "\fs24 ".
			    if (mName.Length > 0)
				    return mName + mValue + mSeparator;
			    return mValue;
		    }
	    }

	    // To manage modifications to RTF file (i.e. Change colors/fonts etc)
	    public String Name
	    {
		    get { return mName; }
		    set { mName = value; }
	    }

	    public String Value
	    {
		    get { return mValue; }
		    set { mValue = value; }
	    }

        public string Separator
        {
            get { return mSeparator; }
            set { mSeparator = value; }
        }
        
        String mName;
        String mValue;
        String mSeparator = "";
    }

    //----------------------------------------------------------------------------
    // RTFGroup is the main class of the merger system. Each RTF group contains
    // RTFSection(s) and RTFGroup(s). The RTFGroup class can load itself from
    // a well-formed RTF code part. It can also generate an RTF code from its 
    // members.
    //------------------------------------------------------------------------------
    public class RTFGroup
    {
	    //--------------------------------------------------------------------------
	    // Public enumerations and properties
	    //--------------------------------------------------------------------------
	    public enum EGroupType
	    {
		    NORMAL_GROUP,
		    // An ordinary group, the root included: groups keep NORMAL_GROUP unless a table, picture
		    // or ignorable control word gives them another type, and HTMLConverter reads them as DOCUMENT.
		    DOCUMENT = NORMAL_GROUP,
		    FONT_TABLE,
		    COLOR_TABLE,
		    PICTURE_GROUP,
		    PLAIN_TEXT,
		    IGNORABLE
	    }

	    public EGroupType GroupType 
	    { 
		    get { return mGroupType; }
	    }

	    public int GroupCount
	    {
		    get { return mGroups.Count; }
	    }

	    public RTFGroup Group(Int32 index)
	    {
		    // Negative indexes are not checked here. Only indexes at or above the count return
		    // null.
		    if (index < mGroups.Count)
			    return mGroups[index];
		    return null;
	    }

	    public Int32 SectionCount
	    {
		    get { return mSections.Count; }
	    }

	    // This will return null if index is out of range
	    public RTFSection Section(Int32 index)
	    {
		    if (index < SectionCount)
			    return mSections[index];
		    return null;
	    }

	    // Use this method for protecting section object (ready only)
	    bool Section(Int32 index, RTFSection section)
	    {
		    if (index < SectionCount)
		    {
			    // Replaces the section in place and leaves group indexes unchanged. An
			    // out-of-range index is reported by returning false.
			    mSections[index] = section;
			    return true;
		    }
		    return false;
	    }
	    
	    public void AddSection(RTFSection section)
	    {
		    mSections.Add(section);
	    }

	    public void InsertSection(Int32 index, RTFSection section)
	    {
		    mSections.Insert(index, section);
	    }
	    
	    public Int32 AddGroup(RTFGroup group)
	    {
		    // The marker records the new child's position in mGroups, so that RTF and Save can
		    // emit the child where the marker sits among the sections.
		    Int32 index = 0;

		    mGroups.Add(group);
		    index = mGroups.Count - 1;

		    RTFSection section = new RTFSection(index);
		    AddSection(section);

		    return(index);
	    }

	    public Int32 InsertGroup(Int32 index, Int32 sectionIndex, RTFGroup group)
	    {
		    // When the index is past the end, the group is appended instead, and the returned
		    // index shows where it actually went.
		    if (index < mGroups.Count)
		    {
			    mGroups.Insert(index, group);
		    }
		    else
		    {
			    mGroups.Add(group);
			    index = mGroups.Count - 1;
		    }

		    RTFSection section = new RTFSection(index);
		    InsertSection(sectionIndex, section);
		    // Every marker after the new one is bumped by one, because inserting into mGroups
		    // moved their groups up one slot. For example, markers {1},{2} after an insert at 1
		    // become {2},{3}, while the new marker keeps {1}.
		    for (Int32 i = sectionIndex + 1; i < mSections.Count; i++)
		    {
			    RTFSection sec = mSections[i];
			    if (sec.IsGroupMarker)
				    sec.GroupID += 1;
		    }
		    
		    return(index);
	    }

	    /// <summary>
	    /// Returns the first direct child typed COLOR_TABLE. Only this group's children are
	    /// searched, not deeper descendants.
	    /// </summary>
	    public RTFGroup ColorTable
	    {
		    get
		    {
			    for (Int32 i = 0; i < mGroups.Count; i++)
			    {
				    if (mGroups[i].GroupType == RTFGroup.EGroupType.COLOR_TABLE)
					    return mGroups[i];
			    }
			    return null;
		    }
		    set
		    {
			    // Search to find existing color table
			    for (Int32 i = 0; i < mGroups.Count; i++)
			    {
				    if (mGroups[i].GroupType == RTFGroup.EGroupType.COLOR_TABLE)
				    {
					    // An existing table is swapped in place, so its marker and its position in
					    // the output stay the same.
					    mGroups[i] = value;
					    return;
				    }
			    }

			    // No color table found. Search to find a font-table 
			    // so that ColorTable can be inserted after it and return
			    for (Int32 i = 0; i < mGroups.Count; i++)
			    {
				    if (mGroups[i].GroupType == RTFGroup.EGroupType.FONT_TABLE)
				    {
					    // Inserts right after the font table, both in the group list and in the
					    // section list. When neither table exists, the value is dropped.
					    InsertGroup(i + 1, GroupSection(i) + 1, value);
					    return;
				    }
			    }
		    }
	    }

	    private Int32 GroupSection(Int32 groupIndex)
	    {
		    Int32 i = 0;
		    foreach (RTFSection sec in  mSections)
		    {
			    // Returns the section position of the marker for a group index, or -1 when no
			    // marker refers to it.
			    if (sec.IsGroupMarker && sec.GroupID == groupIndex)
				    return i;
			    i++;
		    }
		    return (-1);
	    }

	    public void UpdateColorValues(Int32[] indexMap)
	    {
		    Int32 color;
		    foreach (RTFSection sec in mSections)
		    {
			    // All these control words carry a colour-table index, so they must be remapped
			    // when the tables are merged.
			    if (sec.Name == "\\cf" || sec.Name == "\\cb" || sec.Name == "\\highlight" ||
				    sec.Name == "\\cfpat" || sec.Name == "\\cbpat" || sec.Name == "\\brdcf" || 
				    sec.Name == "\\pncf")
			    {
				    // The value is the old table index. Any index beyond the map falls back to
				    // colour 0, the default entry.
				    color = Convert.ToInt32(sec.Value);
				    if (color < indexMap.Length)
					    sec.Value = indexMap[color].ToString();
				    else
					    sec.Value = "0";
			    }
		    }
		    foreach (RTFGroup group in mGroups)
		    {
			    // Recurses so that colour references inside nested groups are remapped too.
			    group.UpdateColorValues(indexMap);
		    }
	    }
	    
	    public void UpdateFontValues(Int32[] indexMap)
	    {
		    Int32 font;
		    foreach (RTFSection sec in mSections)
		    {
			    if (sec.Name == "\\f")
			    {
				    // Old font numbers outside the map are reset to font 0.
				    font = Convert.ToInt32(sec.Value);
				    if (font < indexMap.Length)
					    sec.Value = indexMap[font].ToString();
				    else
					    sec.Value = "0";
			    }
		    }
		    foreach (RTFGroup group in mGroups)
		    {
			    group.UpdateFontValues(indexMap);
		    }
	    }

	    public RTFGroup FontTable
	    {
		    get
		    {
			    for (Int32 i = 0; i < mGroups.Count; i++)
			    {
				    if (mGroups[i].GroupType == RTFGroup.EGroupType.FONT_TABLE)
					    return mGroups[i];
			    }
			    return null;
		    }
		    set
		    {
			    // Search to find existing font table
			    for (Int32 i = 0; i < mGroups.Count; i++)
			    {
				    if (mGroups[i].GroupType == RTFGroup.EGroupType.FONT_TABLE)
				    {
					    mGroups[i] = value;
					    return;
				    }
			    }

			    // No font table found. Search to find a color-table 
			    // so that FontTable can be inserted next to it and return
			    for (Int32 i = 0; i < mGroups.Count; i++)
			    {
				    if (mGroups[i].GroupType == RTFGroup.EGroupType.COLOR_TABLE)
				    {
					    // Places the font table just before the existing colour table. This relies on
					    // the group and section indexes computed from the colour table's position.
					    InsertGroup(i, GroupSection(i), value);
					    return;
				    }
			    }
		    }
	    }

	    //------------------------------------------------------------------------
	    // Recursive unserialization of a Group
    	// This method can be called externally but the RTF text must 
	    // be a valid RTF text and startPos must be the first character of '{'
	    //------------------------------------------------------------------------
	    public int Load(String rtf, int startPos)
	    {
		    // startPos points at the opening '{', so parsing begins one character after it. The
		    // return value is the position just past the matching '}', or the string length if
		    // none is found.
		    int pos = startPos + 1;		
		    string section = "";
		
            // textStart marks where the current run of plain text began. bFirst is true while no
            // text run is open.
            int textStart = pos;
            bool bFirst = true;
            
		    while (pos < rtf.Length)
		    {
                switch (rtf[pos])
			    {
				    case '{':
                        // Any open text run is flushed before a nested group, so that text and
                        // child order are kept in the section list.
                        if (!bFirst)
                        {
                            // Put the current string as a Text Section
                            mSections.Add(new RTFSection(
                                rtf.Substring(textStart, pos - textStart)));
                            bFirst = true;
                        }
					    RTFGroup newGroup = new RTFGroup();
					    // The child consumes everything through its own closing brace, and parsing
					    // resumes right after it.
					    pos = newGroup.Load(rtf, pos);
					    mGroups.Add(newGroup);
					    // The marker is added after the child is stored, so its index equals the
					    // child's position in mGroups.
					    mSections.Add(new RTFSection(mGroups.Count - 1));
					    break;

				    case '}':
                        if (!bFirst)
                        {
                            // Put the current string as a Text Section
                            mSections.Add(new RTFSection(
                                rtf.Substring(textStart, pos - textStart)));
                            bFirst = true;
                        }

					    // Returning here closes this group. Text after the brace belongs to the
					    // caller's group.
					    pos++;		// skip the '}' character
					    return(pos);

				    case '\\':
                            // Put the current string as a Text Section
                            if (!bFirst)
                            {
                                mSections.Add(new RTFSection(
                                rtf.Substring(textStart, pos - textStart)));
                                bFirst = true;
                            }
                            // Handle other controls
						    pos = HandleControl(rtf, pos);

					    break;

				    default:
                        // Start the Text Sectiona
                        if (bFirst)
                        {
                            // Plain text is collected as a span and cut out with Substring only
                            // when a brace, a backslash or the end of input ends it.
                            textStart = pos;
                            bFirst = false;
                        }
                        pos++;
					    break;

			    }
		    }
            if (!bFirst)
            {
                // Put the current string if any as a Text Section
                mSections.Add(new RTFSection(rtf.Substring(textStart, pos - textStart)));
                section = "";
            }
            return(pos);
	    }

	    //------------------------------------------------------------------------
	    // Check if the character can be part of a numeric control value
	    //------------------------------------------------------------------------
	    bool IsNumeric(char c)
	    {
		    // WHen a number is as RTF control value, the only valid formates are:
		    // '0123456689' or '-0123456789'
		    return (c >= '0' && c <= '9' || c == '-');
	    }

	    //------------------------------------------------------------------------
	    // Unserializes an RTF control
	    //------------------------------------------------------------------------
	    int HandleControl(string rtf, int startPos)
	    {
		    int pos = startPos + 1;	// Skip the '\\' character

		    // The escaped characters \\, \{ and \} become a section named after them, so RTF and
		    // Save write them again.
		    switch(rtf[pos])
		    {
			    case '\\':
			    case '{':
			    case '}':
				    mSections.Add(new RTFSection("\\" + rtf[pos], ""));
				    pos++;
				    return(pos);
		    }

		    bool rtfEntryLoop = true;
		    string controlName = "";
		    string controlValue = "";
		    string separator = "";
		    bool getControlName = true;
            bool bHex = false;
            // Hex digits for \' escapes. The value is limited to two of them, so "\'e9x" stops
            // after "e9".
            string hexChars = "0123456789abcdef";

            while (rtfEntryLoop)
		    {
			    char c = rtf[pos];
                // For hex we need to exclude space character
                if (c == '\\' || c == ' ' || c == '}' || c == '{' || c == '\n' || c == '\r' ||
                    (getControlName && controlName.Length > 0 && !char.IsLetter(c) && !IsNumeric(c)) ||
                    ((!bHex && !getControlName && !IsNumeric(c))
                    || (bHex && (!hexChars.Contains(char.ToLower(c)) || controlValue.Length >= 2))))
			    {
				    rtfEntryLoop = false;
                    // Only a space or line break is consumed, and it is kept as the separator so
                    // that output reproduces it. Other terminators are left for the caller to
                    // handle.
                    if ((!bHex || (hexChars.Contains(c) && controlValue.Length < 2)) && (c == ' ' || c == '\r' || c == '\n'))
                    {
                        separator += c;
                        pos++;
                    }
			    }
			    else 
			    {
                    // The first digit or '-' switches from reading the name to reading the value,
                    // so "\fs24" splits into "fs" and "24".
                    if ((!bHex && (IsNumeric(c) || !getControlName)) || (bHex && controlValue.Length < 2 && hexChars.Contains(char.ToLower(c))))
                    {
                        getControlName = false;
                        if (bHex)
                        {
                            // Hex values are stored in lower case, so "\'E9" and "\'e9" read the
                            // same.
                            controlValue += char.ToLower(c);
                        }
                        else
                        {
                            controlValue += c;
                        }
                    }
				    else
				    {
					    controlName += c;
                        // The name "'" starts a two-digit hex escape instead of a numeric value.
                        if (controlName == "'")
                        {
                            getControlName = false;
                            bHex = true;
                        }
				    }
				    pos++;
			    }
		    }

		    // The group type comes from whichever control word appears in the group. A later
		    // matching control overwrites an earlier one.
		    if (controlName == "fonttbl")
			    mGroupType = RTFGroup.EGroupType.FONT_TABLE;
		    if (controlName == "colortbl")
			    mGroupType = RTFGroup.EGroupType.COLOR_TABLE;
		    if (controlName == "pict")
			    mGroupType = RTFGroup.EGroupType.PICTURE_GROUP;
		    if (controlName == "*")
			    mGroupType = RTFGroup.EGroupType.IGNORABLE;
		    if (controlName == "pntext")
			    mGroupType = RTFGroup.EGroupType.PLAIN_TEXT;

            RTFSection section = new RTFSection("\\" + controlName, controlValue, separator);          
            mSections.Add(section);
		    return(pos);
	    }

	    //------------------------------------------------------------------------
	    // Get a string which is equivalent to the RTF group. This function also
	    // serializes all its internal groups
	    //------------------------------------------------------------------------
	    public String RTF
	    {
		    get
		    {
			    // Open the group
			    String entry = "{";

			    // Scan all sections
                Int32 id;
			    foreach (RTFSection sec in mSections)
			    {
				    if (sec.IsGroupMarker)
				    {
					    id = sec.GroupID;
					    // A marker whose index is outside mGroups is silently left out of the
					    // output.
					    if (id < mGroups.Count)
						    entry += mGroups[id].RTF;
				    }
				    else
				    {
					    entry += sec.Display;
				    }
			    }
			    
                // Close the group
			    entry += "}";
			    return entry;
		    }
	    }
	    
	    //------------------------------------------------------------------------
	    // Just like RTF property but in a more efficient way
	    //------------------------------------------------------------------------
	    public void Save(Stream fs)
	    {
            // ASCII encoding fits RTF that uses only 7-bit characters. Any character above 127
            // cannot be represented in ASCII, so it does not survive the save unchanged.
            System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();

			// Open the group
            byte[] buffer = enc.GetBytes("{");
            fs.Write(buffer, 0, buffer.Length);

            // Scan all sections
            Int32 id;
            foreach (RTFSection sec in mSections)
            {
                if (sec.IsGroupMarker)
                {
                    id = sec.GroupID;
                    if (id < mGroups.Count)
                        mGroups[id].Save(fs);
                }
                else
                {
                    buffer = enc.GetBytes(sec.Display);
                    fs.Write(buffer, 0, buffer.Length);
                }
            }

            // Close the group
            buffer = enc.GetBytes("}");
            fs.Write(buffer, 0, buffer.Length);
	    }

        public void Replace(string oldValue, string newValue)
        {
            foreach (RTFSection sec in mSections)
            {
                if (sec.Value != null)
                {
                    // Substitution is applied only to section values, so control names and markers
                    // are never altered.
                    sec.Value = sec.Value.Replace(oldValue, newValue);
                }
            }

            foreach (RTFGroup group in mGroups)
            {
                group.Replace(oldValue, newValue);
            }
        }

	    //------------------------------------------------------------------------
	    // Private members of RTFGroup class
	    //------------------------------------------------------------------------
	    List<RTFGroup> mGroups = new List<RTFGroup>();
	    List<RTFSection> mSections = new List<RTFSection>();
	    private EGroupType mGroupType;
    }

    //--------------------------------------------------------------------------
    // RTFFontFamily contains the font family of an RTFFont. This class can be 
    // extended to support panose etc. (not implemented yet in V1.20)
    //--------------------------------------------------------------------------
    class RTFFontFamily
    {
	    public bool Set(String name)
	    {
		    // Only the RTF font family control words are accepted. Any other control name is
		    // ignored and leaves the family unchanged.
		    if (name == "\\fnil" || name == "\\froman" || name == "\\fswiss" ||
		        name == "\\fmodern" || name == "\\fscript" || name == "\\fdecor" ||
			    name == "\\ftech" || name == "\\fbidi")
		    {
			    mFontFamily = name;
			    return true;
		    }
		    return false;
	    }

	    public bool IsEqual(RTFFontFamily ff)
	    {
		    return (ff.mFontFamily == mFontFamily); 
	    }

	    public string mFontFamily = "";
    }


    //--------------------------------------------------------------------------
    // RTFFont is one font entry inside RTFFontTable.
    //--------------------------------------------------------------------------
    class RTFFont
    {
	    public bool LoadFontFromGroup(RTFGroup group)
	    {
		    for (Int32 i = 0; i < group.SectionCount; i++)
		    {
			    RTFSection sec = group.Section(i);
				
			    // Check if we have a real section with contorl name
			    if (sec.Name.Length > 0)
			    {
				    switch (sec.Name)
				    {
					    // The font's own number is dropped, because fonts are renumbered by their
					    // list position when the table is rebuilt.
					    case "\\f":
						    break;
					
					    case "\\fcharset":
						    mCharset = Convert.ToInt32(sec.Value);
						    break;

					    case "\\fprq":
						    mPitch = Convert.ToInt32(sec.Value);
						    break;
					
					    default:
						    mFontFamily.Set(sec.Name);
						    break;
				    }
			    }
			    else	// If not we have the font name
			    {
				    mFontName = sec.Value;
                    // Plain text in a font entry is the font name ending in ';', which must be
                    // removed before comparing names.
                    mFontName = mFontName.TrimEnd(new char [] {';'} ); // Remove ';' from end
			    }
		    }
		    return true;
	    }

	    public bool IsEqual(RTFFont f)
	    {
		    // Two fonts match only if name, charset, pitch and family are all equal. For example,
		    // the same name with a different charset becomes a separate entry.
		    return ( f.mFontName == mFontName && f.mCharset == mCharset && 
			    f.mPitch == mPitch && f.mFontFamily.IsEqual(mFontFamily));
	    }
	    
	    public string GetFontGroupString(Int32 fontIndex)
	    {
		    string entry = "{\\f" + fontIndex.ToString();
		    entry += mFontFamily.mFontFamily;
		    entry += "\\fcharset" + mCharset.ToString();
		    // A pitch of -1 means no \fprq was present, so none is written.
		    if (mPitch >= 0)
			    entry += "\\fprq" + mPitch.ToString();
		    // The space keeps the font name from running into the preceding control value.
		    entry += " ";
		    entry += mFontName + ";}";
		    return entry;
	    }

	    RTFFontFamily mFontFamily = new RTFFontFamily();
	    int mCharset;
	    int mPitch = -1;
	    string mFontName;
    }

    //--------------------------------------------------------------------------
    // RTFFontTable class holds a whole FONT_TABLE group. It can scan all
    // fonts, Merge two tables (by adding missing members) and create a FONT_TABLE 
    // RTFGroup from its internal list.
    //--------------------------------------------------------------------------
    class RTFFontTable
    {
	    public Int32 Count
	    {
		    get { return mFonts.Count; }
	    }

	    // Returns null if index is out of range
	    RTFFont Entry(Int32 index)
	    {
		    if (index < mFonts.Count)
			    return mFonts[index];
		    return null;
	    }

	    public bool LoadFromFontTableGroup(RTFGroup group)
	    {
		    if (group.GroupType != RTFGroup.EGroupType.FONT_TABLE)
			    return false;

		    // Children of the FONT_TABLE group are the actual font definitions
		    for (Int32 i = 0; i < group.GroupCount; i++)
		    {
			    RTFFont newFont = new RTFFont();
			    if (newFont.LoadFontFromGroup(group.Group(i)))
			    {
				    mFonts.Add(newFont);
			    }
		    }
		    return true;
	    }

	    public Int32[] Merge(RTFFontTable ft)
	    {
		    // The map goes from ft's indexes to this table's indexes. For example, if ft has
		    // [Arial, Courier] and this table has [Courier], the result is [1, 0] and Arial is
		    // appended at index 1.
		    Int32[] indexMap = new Int32[ft.Count];
		    bool found = false;

		    for (Int32 i = 0; i < ft.Count; i++)
		    {
			    found = false;

			    // Try to find font i from ft
			    for (Int32 j = 0; j < mFonts.Count; j++)
			    {
				    if (Entry(j).IsEqual(ft.Entry(i)))
				    {
					    found = true;
					    indexMap[i] = j;
					    break;
				    }
			    }

			    // If not found, add to the list
			    if (!found)
			    {
				    mFonts.Add(ft.Entry(i));
				    indexMap[i] = mFonts.Count - 1;
			    }
		    }
		    return indexMap;
	    }

	    public RTFGroup GetFontTableGroup()
	    {
		    string fontTableString = "{\\fonttbl";
		    const string GROUP_CLOSE = "}";

		    Int32 i;
            RTFFont font;
		    for (i = 0; i < mFonts.Count; i++)
		    {
			    font = mFonts[i];
			    fontTableString += font.GetFontGroupString(i);
		    }
		    fontTableString += GROUP_CLOSE;
		
		    RTFGroup fontGroup = new RTFGroup();
		    // Rebuilt fonts are numbered 0..n-1 by list order, which matches the indexes in the
		    // merge map.
		    fontGroup.Load(fontTableString, 0);
            		
            return fontGroup;
	    }

	    List<RTFFont> mFonts = new List<RTFFont>();
    }


    //--------------------------------------------------------------------------
    // RTFColorTable class holds COLOR_TABLE RTF group. There is a list of colors
    // each representing one color from COLOR_Table.
    //--------------------------------------------------------------------------
    class RTFColorTable
    {
	    public bool LoadFromColorTableGroup(RTFGroup group)
	    {
		    if (group.GroupType != RTFGroup.EGroupType.COLOR_TABLE)
			    return false;

		    // First section is a ';' which represents default color
            Color clr = Color.Black;
		    // Section 0 is skipped because it is the leading ';' of the default colour entry, so
		    // mColors[0] holds the first explicit colour.
		    int pos = 1;
		    while (pos < group.SectionCount)
		    {
			    // Find the ';' and complete current Color entry
			    pos = GetNextColor(out clr, pos, group);			
			    mColors.Add(clr);
		    }

		    return true;
	    }

	    private int GetNextColor(out Color c, int start, RTFGroup group)
	    {
		    int pos = start;
		    int red = 0;
		    int green = 0;
		    int blue = 0;
		    for(; pos < group.SectionCount; pos++)
		    {
			    RTFSection sec = group.Section(pos);
                if (sec != null)
                {
                    // A ';' ends one colour entry. Components missing before it stay at 0.
                    if (sec.Display[0] == ';')
                    {
                        pos++;
                        break;
                    }

                    if (sec.Name == "\\red")
                        red = Convert.ToInt32(sec.Value);
                    else if (sec.Name == "\\blue")
                        blue = Convert.ToInt32(sec.Value);
                    else if (sec.Name == "\\green")
                        green = Convert.ToInt32(sec.Value);
                }
		    }

            c = Color.FromArgb(red, green, blue);

		    return(pos);
	    }

	    public int Count
	    {
		    get { return mColors.Count; }
	    }

	    // Return black if out of range
	    Color Entry(int index)
	    {
		    if (index < mColors.Count)
			    return mColors[index];
		    return Color.Black;
	    }

	    public Int32[] Merge(RTFColorTable ct)
	    {
		    // The map goes from ct's positions to this table's positions. Equal colours are
		    // shared, new ones are appended.
		    Int32[] indexMap = new Int32[ct.Count];
		    bool found = false;

		    for (Int32 i = 0; i < ct.Count; i++)
		    {
			    found = false;

			    // Try to find color i from ct
			    for (Int32 j = 0; j < mColors.Count; j++)
			    {
				    if (Entry(j) == ct.Entry(i))
				    {
					    found = true;
					    indexMap[i] = j;
					    break;
				    }
			    }

			    // If not found, add to the list
			    if (!found)
			    {
				    mColors.Add(ct.Entry(i));
				    indexMap[i] = mColors.Count - 1;
			    }
		    }
		    return indexMap;
	    }

	    public RTFGroup GetColorTableGroup()
	    {
		    RTFGroup group = new RTFGroup();
		    string colorTable = "{\\colortbl ;";
		    // Starts at 1 and writes a leading ';' for the default entry, so mColors[0] is not
		    // written out.
		    for (Int32 i = 1; i < mColors.Count; i++)
		    {
                Color c = mColors[i];
			    colorTable += "\\red" + c.R.ToString();
			    colorTable += "\\green" + c.G.ToString();
			    colorTable += "\\blue" + c.B.ToString();
			    colorTable += ";";
		    }
		    colorTable += "}";

		    group.Load(colorTable, 0);

		    return group;
	    }
	    private List<Color> mColors = new List<Color>();
    }


    class RTFMerger
    {
        private RTFDocument mRtfDocument;

	    /// <summary>
	    /// The first document becomes the base. Every later one is appended with its tables merged
	    /// into the base's tables.
	    /// </summary>
	    public void AddDocument(string rtf)
	    {
		    if (mRtfDocument == null)
		    {
			    mRtfDocument = new RTFDocument();
			    mRtfDocument.Load(rtf);
		    }
		    else
		    {
			    RTFDocument newDoc = new RTFDocument();
                newDoc.Load(rtf);
			    mRtfDocument.Append(newDoc);
		    }
	    }

	    
        public void SaveDocument(Stream fs)
	    {
            // Calling this before any AddDocument throws, because no document exists yet.
            mRtfDocument.Save(fs);
	    }

	    public string GetDocument()
	    {
		    return mRtfDocument.RTF;
	    }

        public void Replace(string oldValue, string newValue)
        {
            mRtfDocument.Replace(oldValue, newValue);
        }

        public RTFDocument Document { get { return mRtfDocument; } }
    }
}
