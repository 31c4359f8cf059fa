// Stand-in for NHunspell's MyThes class: only GetEncoding, which the thesaurus conversion calls.
using System.Text;

namespace NHunspell
{
    public class MyThes
    {
        /// <summary>
        /// The encoding named on a thesaurus file's first line (or a Hunspell SET line), such as
        /// "UTF-8", "ISO8859-1" or "microsoft-cp1251".
        /// </summary>
        public static Encoding GetEncoding(string name)
        {
            name = name.Trim().ToUpperInvariant().Replace("MICROSOFT-CP", "WINDOWS-");
            if (name.StartsWith("ISO8859"))
                name = "ISO-8859" + name.Substring(7);
            return Encoding.GetEncoding(name);
        }
    }
}
