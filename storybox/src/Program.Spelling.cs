using System;
using System.Collections.Generic;
using System.IO;
using NHunspell;

namespace storybox
{
    /// <summary>
    /// Spell checking and the thesaurus. The Hunspell dictionary and the MyThes text file are named
    /// by program settings; custom words live in the project ("project_dictionary") and in the
    /// program settings ("global_dictionary"), one word a line.
    /// </summary>
    public static partial class Program
    {
        private static Hunspell hunspell;
        private static Thesaurus thesaurus = new Thesaurus();

        /// <summary>
        /// True when the thesaurus database is open.
        /// </summary>
        public static bool ThesaurusLoaded { get; private set; }

        /// <summary>
        /// Opens the thesaurus database, building it first from the thesaurus text file when it is
        /// not there yet, then opens the spelling dictionary. Main calls it once, after the
        /// settings load.
        /// </summary>
        public static void LoadSpelling()
        {
            string datFile = ReadSetting("thesaurus_file", "/usr/share/mythes/th_en_US_v2.dat");
            ThesaurusLoaded = thesaurus.Load(Path.GetFileName(datFile).Replace(".dat", ".thes"));
            if (!ThesaurusLoaded && File.Exists(datFile))
            {
                // Convert names the database after the part of the path past the last backslash,
                // so the file is opened by its bare name from its own folder.
                string dir = Environment.CurrentDirectory;
                Environment.CurrentDirectory = Path.GetDirectoryName(Path.GetFullPath(datFile));
                try
                {
                    ThesaurusLoaded = thesaurus.Convert(Path.GetFileName(datFile));
                }
                finally
                {
                    Environment.CurrentDirectory = dir;
                }
            }
            LoadProjectDictionary();
        }

        /// <summary>
        /// Reopens the spelling dictionary and adds the global words and the open project's words,
        /// so the words of a project opened before do not carry over. The main form calls it after
        /// a project opens.
        /// </summary>
        public static void LoadProjectDictionary()
        {
            // The path without extension: ".aff" and ".dic" are added to it.
            string dictionary = ReadSetting("spelling_dictionary", "/usr/share/hunspell/en_US");
            if (hunspell != null)
                hunspell.Dispose();
            hunspell = new Hunspell(dictionary + ".aff", dictionary + ".dic");
            AddWords(ReadSetting("global_dictionary", ""));
            if (Project != null)
                AddWords(Project.LoadValue("project_dictionary", ""));
        }

        private static void AddWords(string words)
        {
            foreach (string word in words.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                hunspell.Add(word);
        }

        /// <summary>
        /// True when the dictionary or one of the custom word lists knows the word.
        /// </summary>
        public static bool CheckSpelling(string word)
        {
            return hunspell.Spell(word);
        }

        public static List<string> SpellingSuggestions(string word)
        {
            return hunspell.Suggest(word);
        }

        /// <summary>
        /// Keeps the word with the open project and makes it correct at once.
        /// </summary>
        public static void AddWordToProjectDictionary(string word)
        {
            // LoadValue adds the property when it is missing, so the update that follows finds it.
            Project.SetPropertyValue("project_dictionary", Project.LoadValue("project_dictionary", "") + word + "\n");
            hunspell.Add(word);
        }

        /// <summary>
        /// Keeps the word in the program settings for every project and makes it correct at once.
        /// </summary>
        public static void AddWordToGlobalDictionary(string word)
        {
            WriteSetting("global_dictionary", ReadSetting("global_dictionary", "") + word + "\n");
            hunspell.Add(word);
        }

        /// <summary>
        /// The meanings of the word, tried through its stems when the word itself is missing, or
        /// null when none are found or the thesaurus is not loaded.
        /// </summary>
        public static ThesResult GetSynonyms(string word)
        {
            return ThesaurusLoaded ? thesaurus.Lookup(word, hunspell) : null;
        }
    }
}
