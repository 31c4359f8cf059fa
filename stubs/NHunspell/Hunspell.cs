// Stand-in for NHunspell's Hunspell class: only the members this program calls. The work is done
// by Debian's libhunspell (package libhunspell-1.7-0) through its C API.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace NHunspell
{
    /// <summary>
    /// A spell checker opened on a Hunspell .aff and .dic pair. Words cross to the library in the
    /// dictionary's own encoding.
    /// </summary>
    public class Hunspell : IDisposable
    {
        private const string Lib = "libhunspell-1.7.so.0";

        [DllImport(Lib)] private static extern IntPtr Hunspell_create(string affpath, string dpath);
        [DllImport(Lib)] private static extern void Hunspell_destroy(IntPtr handle);
        [DllImport(Lib)] private static extern IntPtr Hunspell_get_dic_encoding(IntPtr handle);
        [DllImport(Lib)] private static extern int Hunspell_spell(IntPtr handle, byte[] word);
        [DllImport(Lib)] private static extern int Hunspell_suggest(IntPtr handle, out IntPtr list, byte[] word);
        [DllImport(Lib)] private static extern int Hunspell_stem(IntPtr handle, out IntPtr list, byte[] word);
        [DllImport(Lib)] private static extern int Hunspell_generate(IntPtr handle, out IntPtr list, byte[] word, byte[] sample);
        [DllImport(Lib)] private static extern int Hunspell_add(IntPtr handle, byte[] word);
        [DllImport(Lib)] private static extern void Hunspell_free_list(IntPtr handle, ref IntPtr list, int count);

        private IntPtr handle;
        private Encoding encoding;

        /// <summary>
        /// Opens the dictionary. The encoding named by the .aff file's SET line is used for words.
        /// </summary>
        public Hunspell(string affFile, string dictFile)
        {
            handle = Hunspell_create(affFile, dictFile);
            encoding = MyThes.GetEncoding(Marshal.PtrToStringAnsi(Hunspell_get_dic_encoding(handle)));
        }

        /// <summary>
        /// True when the word is in the dictionary or was added with Add.
        /// </summary>
        public bool Spell(string word)
        {
            return Hunspell_spell(handle, Encode(word)) != 0;
        }

        public List<string> Suggest(string word)
        {
            IntPtr list;
            return ReadList(Hunspell_suggest(handle, out list, Encode(word)), list);
        }

        /// <summary>
        /// The base forms of the word, for example "walk" for "walked".
        /// </summary>
        public List<string> Stem(string word)
        {
            IntPtr list;
            return ReadList(Hunspell_stem(handle, out list, Encode(word)), list);
        }

        /// <summary>
        /// Forms of word inflected like sample, for example "ran" for ("run", "walked").
        /// </summary>
        public List<string> Generate(string word, string sample)
        {
            IntPtr list;
            return ReadList(Hunspell_generate(handle, out list, Encode(word), Encode(sample)), list);
        }

        /// <summary>
        /// Adds a word to this instance only; nothing is written to the dictionary files.
        /// </summary>
        public bool Add(string word)
        {
            return Hunspell_add(handle, Encode(word)) == 0;
        }

        public void Dispose()
        {
            if (handle != IntPtr.Zero)
            {
                Hunspell_destroy(handle);
                handle = IntPtr.Zero;
            }
        }

        private byte[] Encode(string word)
        {
            return encoding.GetBytes(word + "\0");
        }

        /// <summary>
        /// Copies count C strings out of a list the library made, then hands the list back to it.
        /// </summary>
        private List<string> ReadList(int count, IntPtr list)
        {
            List<string> words = new List<string>();
            for (int i = 0; i < count; i++)
            {
                IntPtr p = Marshal.ReadIntPtr(list, i * IntPtr.Size);
                int len = 0;
                while (Marshal.ReadByte(p, len) != 0)
                    len++;
                byte[] bytes = new byte[len];
                Marshal.Copy(p, bytes, 0, len);
                words.Add(encoding.GetString(bytes));
            }
            if (count > 0)
                Hunspell_free_list(handle, ref list, count);
            return words;
        }
    }
}
