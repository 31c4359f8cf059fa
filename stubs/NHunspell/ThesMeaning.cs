// Stand-in for NHunspell's ThesMeaning class: one meaning of a thesaurus word.
using System.Collections.Generic;

namespace NHunspell
{
    public class ThesMeaning
    {
        public ThesMeaning(string description, List<string> synonyms)
        {
            Description = description;
            Synonyms = synonyms;
        }

        public string Description { get; private set; }

        public List<string> Synonyms { get; private set; }
    }
}
