/*
 * Keeps print defaults for each document type: a status value plus flags for including in print,
 * breaking the page before, and preserving formatting. The loader's constructor sets per-type
 * defaults. The Load methods then overwrite them from the program settings or the open project,
 * and the Write methods store them back. Each type's "a,b,c,d" string is joined with "|", starting
 * from slot 1, and parsing puts block k back into slot k+1.
 */
using System;
using System.Text;

namespace storybox
{
    /// <summary>
    /// The flag values set in this file are 0 and 1. Every field starts at 0 except PreserveFormat,
    /// which starts at 1 until the loader's constructor or loaded text changes it.
    /// </summary>
    public class DefaultDocProperties
    {
        int mStatus;
        int mInclude;     // whether to include in print
        int mPageBreak;   // whether to page break before printing
        int mPreserveFormat = 1;// whether to preserve formatting when printing

        public int Status
        {
            get
            {
                return mStatus;
            }
            set
            {
                mStatus = value;
            }
        }

        public int Include
        {
            get
            {
                return mInclude;
            }
            set
            {
                mInclude = value;
            }
        }

        public int PageBreakBefore
        {
            get
            {
                return mPageBreak;
            }
            set
            {
                mPageBreak = value;
            }
        }

        public int PreserveFormat
        {
            get
            {
                return mPreserveFormat;
            }
            set
            {
                mPreserveFormat = value;
            }
        }

        /// <summary>
        /// Reads up to four comma-separated integers in the order Status, Include, PageBreakBefore,
        /// PreserveFormat, and ignores any extra tokens. Fields past the last token keep their
        /// values, so "2,1" changes only the first two. An empty or non-numeric token makes
        /// Convert.ToInt32 throw FormatException; an empty text splits into one such token. When it
        /// throws, earlier fields already hold their new values.
        /// </summary>
        public void InitFromText(string text)
        {
            string[] tok = text.Split(',');

            if(tok.Length > 0)
            {
                Status = Convert.ToInt32(tok[0]);
            }

            if(tok.Length > 1)
            {
                Include = Convert.ToInt32(tok[1]);
            }

            if(tok.Length > 2)
            {
                PageBreakBefore = Convert.ToInt32(tok[2]);
            }
            if(tok.Length > 3)
            {
                PreserveFormat = Convert.ToInt32(tok[3]);
            }
        }

        /// <summary>
        /// Writes the fields in the order InitFromText reads them, so the two round-trip. A Chapter
        /// with its constructor defaults gives "0,1,1,1".
        /// </summary>
        public string GetString()
        {
            string text = Status + ",";
            text += Include + ",";
            text += PageBreakBefore + ",";
            text += PreserveFormat;
            return text;
        }
    }

    public class DefaultDocPropLoader
    {
        /// <summary>
        /// One entry per document type, indexed by the enum's integer value, with Size as the
        /// length.
        /// </summary>
        DefaultDocProperties[] mProperties = new DefaultDocProperties[(int)SBDocument.DocumentTypes.Size];

        /// <summary>
        /// Creates the slots from Document up to the array end; any slot below Document's value
        /// stays null. Types not named in the switch keep the field defaults. Chapter, Scene, Story
        /// and Act are included in print, Chapter also breaks the page before, and Scene turns
        /// format preservation off.
        /// </summary>
        public DefaultDocPropLoader()
        {
            for(SBDocument.DocumentTypes i = SBDocument.DocumentTypes.Document; (int)i < mProperties.Length; i++)
            {
                DefaultDocProperties prop = mProperties[(int)i];
                if(prop == null)
                {
                    prop = new DefaultDocProperties();
                    mProperties[(int)i] = prop;
                }
                switch(i)
                {
                    case SBDocument.DocumentTypes.Document:
                        break;
                    case SBDocument.DocumentTypes.Character:
                        break;
                    case SBDocument.DocumentTypes.Location:
                        break;
                    case SBDocument.DocumentTypes.Item:
                        break;
                    case SBDocument.DocumentTypes.Chapter:
                        prop.PageBreakBefore = 1;
                        prop.Include = 1;
                        break;
                    case SBDocument.DocumentTypes.Scene:
                        prop.PreserveFormat = 0;
                        prop.Include = 1;
                        break;
                    case SBDocument.DocumentTypes.Story:
                        prop.Include = 1;
                        break;
                    case SBDocument.DocumentTypes.Act:
                        prop.Include = 1;
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the four values field by field into this loader's own objects, so later changes
        /// to o do not reach this loader.
        /// </summary>
        public void LoadFromDefaults(DefaultDocPropLoader o)
        {
            for(SBDocument.DocumentTypes i = SBDocument.DocumentTypes.Document; (int)i < mProperties.Length; i++)
            {
                ForDocType(i).Status = o.ForDocType(i).Status;
                ForDocType(i).Include = o.ForDocType(i).Include;
                ForDocType(i).PageBreakBefore = o.ForDocType(i).PageBreakBefore;
                ForDocType(i).PreserveFormat = o.ForDocType(i).PreserveFormat;
            }
        }

        /// <summary>
        /// Returns the stored object itself, so setting its properties changes this loader's table.
        /// </summary>
        public DefaultDocProperties ForDocType(SBDocument.DocumentTypes docType)
        {
            return mProperties[(int)docType];
        }

        /// <summary>
        /// With three slots, slot 1 "0,1,1,1" and slot 2 "0,1,0,0" give "0,1,1,1|0,1,0,0", with no
        /// "|" after the last one. Every slot from 1 up must be filled.
        /// </summary>
        string GetString()
        {
            string text = "";

            // don't need to save for None
            for(int i = 1; i < mProperties.Length; i++)
            {
                text += mProperties[i].GetString();
                if(i < mProperties.Length - 1)
                {
                    text += "|";
                }
            }
            return text;
        }

        public void LoadFromProgramDB()
        {
            // The current table is the fallback text, so with no stored setting the parse below
            // writes back the same values.
            string text = Program.ReadSetting("defaultdocprops", GetString());
            ParseDocPropsString(text);
        }

        public void WriteToProgramDB()
        {
            string text = GetString();
            Program.WriteSetting("defaultdocprops", text);
        }

        public void LoadFromProjectDB()
        {
            SBProject proj = Program.Project;
            
            if(proj != null)
            {
                // Does nothing when no project is open.
                string text = proj.LoadValue("defaultdocprops", GetString(), true);
                ParseDocPropsString(text);
            }
        }

        public void WriteToProjectDB()
        {
            SBProject proj = Program.Project;

            if(proj != null)
            {
                proj.SetPropertyValue("defaultdocprops", GetString());
            }
        }

        /// <summary>
        /// Blocks beyond the array are dropped, and slots without a block keep their values.
        /// </summary>
        void ParseDocPropsString(string propString)
        {
            string[] toks = propString.Split('|');
            for(int i = 0; i < toks.Length; i++)
            {
                if(i+1 < mProperties.Length)
                {
                    mProperties[i+1].InitFromText(toks[i]);
                }
            }
        }
    }
}
