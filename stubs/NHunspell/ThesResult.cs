// Stand-in for NHunspell's ThesResult class: the meanings found for a thesaurus word.
using System.Collections.Generic;

namespace NHunspell
{
    public class ThesResult
    {
        /// <summary>
        /// generatedByStem tells that the meanings were found through a stem of the word; it is
        /// kept only as the callers pass it.
        /// </summary>
        public ThesResult(List<ThesMeaning> meanings, bool generatedByStem)
        {
            Meanings = meanings;
        }

        public List<ThesMeaning> Meanings { get; private set; }
    }
}
