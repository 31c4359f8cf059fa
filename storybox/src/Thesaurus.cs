/*
 * Turns a pipe-delimited text thesaurus into a SQLite file in the user's app-data folder and
 * answers synonym lookups from it. Convert reads the whole source file and takes the text encoding
 * from its first line. It groups each meaning line under the headword before it, then
 * MakeThesDatabase writes one row per meaning. Load and Convert both set DBFileName and open the
 * single shared connection, which Lookup needs open or it throws. The Hunspell overload of Lookup
 * falls back to word stems and rebuilds synonyms in the input word's form.
 */
using System;
using System.IO;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using NHunspell;

namespace storybox {
	class Thesaurus {
		private string mDBFileName = "";
		private SQLiteConnection mThesaurusConnection;
        private object dictionaryLock = new object();

		public string DBFileName {
			get {
				return mDBFileName;
			}
			// The setter prefixes Application.UserAppDataPath, so the getter returns a full path;
			// assigning that value back would prefix it twice.
			set {
				mDBFileName = Application.UserAppDataPath + @"\" + value;
			}
		}

		/// <summary>
		/// Does nothing if the connection is already closed; lookupCmd is only reset when
		/// OpenThesaurusDB opens a new connection.
		/// </summary>
		public void Close() {
			if (mThesaurusConnection != null && mThesaurusConnection.State != System.Data.ConnectionState.Closed) {
				mThesaurusConnection.Close();
				mThesaurusConnection = null;
			}
		}

		/// <summary>
		/// fileName is relative to the app-data folder; false means the file is absent or could not
		/// be opened.
		/// </summary>
		public bool Load(string fileName) {
			DBFileName = fileName;
			return OpenThesaurusDB();

		}

		public bool Convert(string fileName) {
			// read the thesaurus file into a byte buffer
			byte[] buffer;
			using (FileStream fs = File.OpenRead(fileName)) {
				using (BinaryReader br = new BinaryReader(fs)) {
					buffer = br.ReadBytes((int)fs.Length);
				}
			}

			Dictionary<string, ThesMeaning[]> synonyms = new Dictionary<string, ThesMeaning[]>();

			int i = 0;
			// get the 1st line out
			int nLineLen = GetLineLength(buffer, i);
			// Only the first line is decoded as ASCII; every later line uses the encoding it
			// names.
			string sLine = System.Text.Encoding.ASCII.GetString(buffer, i, nLineLen);
			// initialize encoder
			Encoding encoder = MyThes.GetEncoding(sLine);

			i += nLineLen;
			string word = string.Empty;
			List<ThesMeaning> currentMeaning = new List<ThesMeaning>();

			while (i < buffer.Length) {
				i += GetCrLfLength(buffer, i);

				nLineLen = GetLineLength(buffer, i);
				string line = encoder.GetString(buffer, i, nLineLen).Trim();

				// Zero-length lines, such as the gap between the CR and LF of a CRLF break, are
				// skipped.
				if (line != null && line.Length > 0) {
					string[] parts = line.Split('|');
					if (parts.Length > 0) {
						bool isHeadword = true;
						if (parts[0].StartsWith("-"))
							isHeadword = false;
						if (parts[0].StartsWith("(") && parts[0].EndsWith(")"))
							isHeadword = false;

						// A first field starting with "-" or wrapped in parentheses marks a
						// meaning; any other line starts a new headword and flushes the previous
						// one. For example, "(noun)|feline|kitty" gives description "feline" and
						// synonyms [feline, kitty], and "(noun)" itself is dropped.
						if (isHeadword) {
							lock (dictionaryLock) {
								// Keys are lowercased and the first entry wins, so meanings of a
								// repeated headword, and any meanings before the first headword,
								// are discarded.
								if (word.Length > 0 && !synonyms.ContainsKey(word.ToLower()))
									synonyms.Add(word.ToLower(), currentMeaning.ToArray());
							}
							currentMeaning = new List<ThesMeaning>();
							word = parts[0];
						}
						else {
							List<string> syns = new List<string>();
							string description = null;
							for( int p=1; p<parts.Length;p++)
							{
								syns.Add(parts[p]);
								if( p==1) {
									description = parts[p];
								}
							}
							ThesMeaning m = new ThesMeaning(description, syns);
							currentMeaning.Add(m);
						}
					}
				}
				// next time, comparing to \r\n, which isn't 
				// guaranteed on disparate systems
				i += nLineLen;
			}

			// Flushes the last headword, which no following headword line triggers.
			lock (dictionaryLock) {
				if (word.Length > 0 && !synonyms.ContainsKey(word.ToLower()))
					synonyms.Add(word.ToLower(), currentMeaning.ToArray());
			}

            // Only the part after the last backslash is kept, so "C:\dict\th.dat" becomes
            // "th.thes" inside the app-data folder.
            return MakeThesDatabase(fileName.Substring(fileName.LastIndexOf('\\') + 1), synonyms); 
		}

		/// <summary>
		/// Any open connection is closed first; a missing file or an exception from opening returns
		/// false and leaves mThesaurusConnection null.
		/// </summary>
		private bool OpenThesaurusDB() {
			if (!File.Exists(DBFileName))
				return false;

			try {
				if (mThesaurusConnection != null) {
					mThesaurusConnection.Close();
					mThesaurusConnection = null;
				}

				mThesaurusConnection = new SQLiteConnection("Data Source=" + DBFileName);
				mThesaurusConnection.Open();
				// The lookup command belonged to the connection before, so it is made again.
				lookupCmd = null;
			}
			catch {
				return false;
			}

			return true;
		}

		private bool MakeThesDatabase(string fileName, Dictionary<string, ThesMeaning[]> synonyms) {
			DBFileName = fileName.Replace(".dat", ".thes");

			SQLiteConnection.CreateFile(DBFileName);
            if (!OpenThesaurusDB())
                return false;
			
			// There is no unique constraint, so a word has one row per meaning; the index on word
			// serves Lookup.
			SQLiteCommand cmdCreate = mThesaurusConnection.CreateCommand();
			cmdCreate.CommandText = "CREATE TABLE thesaurus (word TEXT NOT NULL,description TEXT,synonyms TEXT)";
			cmdCreate.ExecuteNonQuery();

			cmdCreate.CommandText = "CREATE INDEX idx_words ON thesaurus (word)";
			cmdCreate.ExecuteNonQuery();

			// All inserts run in one transaction committed at the end, and synonyms are joined
			// with "|" so Lookup can split them back.
			SQLiteTransaction t = mThesaurusConnection.BeginTransaction();
			SQLiteCommand cmdInsert = mThesaurusConnection.CreateCommand();
			cmdInsert.CommandText = "insert into thesaurus (word, description, synonyms) values (@word, @description, @synonyms)";
			cmdInsert.Parameters.Add(new SQLiteParameter("@word"));
			cmdInsert.Parameters.Add(new SQLiteParameter("@description"));
			cmdInsert.Parameters.Add(new SQLiteParameter("@synonyms"));

			foreach (string key in synonyms.Keys) {
				ThesMeaning[] meanings = synonyms[key];
				foreach (ThesMeaning meaning in meanings) {
					string words = "";
					foreach (string syn in meaning.Synonyms) {
						if (words.Length > 0)
							words += "|";
						words += syn;
					}
					cmdInsert.Parameters["@word"].Value = key;
					cmdInsert.Parameters["@description"].Value = meaning.Description;
					cmdInsert.Parameters["@synonyms"].Value = words;

					cmdInsert.ExecuteNonQuery();
				}
			}
			t.Commit();

			return true;
		}

		SQLiteCommand lookupCmd;
		/// <summary>
		/// The word is lowercased to match the stored keys. Query errors go to
		/// Program.HandleException, and the rows read before the error are still returned. No rows
		/// gives null; otherwise the result has the derived flag false.
		/// </summary>
		public ThesResult Lookup(string word) {
			if (mThesaurusConnection == null || mThesaurusConnection.State == System.Data.ConnectionState.Closed)
				throw new InvalidOperationException("Thesaurus not loaded");

			// Created on the first lookup after a connection opens and reused; only the @word value
			// changes between calls.
			if (lookupCmd == null) {
				lookupCmd = mThesaurusConnection.CreateCommand();
				lookupCmd.CommandText = "select * from thesaurus where word = @word";
				lookupCmd.Parameters.Add(new SQLiteParameter("@word"));
			}
			word = word.ToLower();
			lookupCmd.Parameters["@word"].Value = word;

			List<ThesMeaning> meanings = new List<ThesMeaning>();
			SQLiteDataReader rdr = null;
			try {
				rdr = lookupCmd.ExecuteReader();
				while (rdr.Read()) {
					string sSynonyms = rdr.GetString(rdr.GetOrdinal("synonyms"));
					// A meaning line with no synonym fields was stored with a NULL description.
					string sDescription = rdr.IsDBNull(rdr.GetOrdinal("description")) ? null : rdr.GetString(rdr.GetOrdinal("description"));
					ThesMeaning meaning = new ThesMeaning(sDescription, new List<string>(sSynonyms.Split('|')));
					meanings.Add(meaning);
				}
			}
			catch (Exception ex) {
				Program.HandleException(ex, lookupCmd.CommandText);
			}
			finally {
				if (rdr != null) {
					rdr.Close();
					rdr = null;
				}
			}
			if (meanings.Count == 0)
				return null;

			return new ThesResult(new List<ThesMeaning>(meanings), false);
		}

		/// <summary>
		/// Lookup a word in the thesaurus.  If the word is not found, 
		/// use the Stem or base word to find it and convert each result
		/// back to the input form.
		/// </summary>
		/// <param name="word">The word to find synonyms for</param>
		/// <param name="stemming">A spell checker for converting between forms of a word</param>
		/// <returns></returns>
		public ThesResult Lookup(string word, Hunspell stemming) {
			// If the exact word is not found, each Hunspell stem is looked up. Each base synonym
			// is regenerated in the input word's form by Generate(syn, word). For example, "cats"
			// with stem "cat" could turn "feline" into "felines". Meanings with no generated forms
			// are dropped, and the result is flagged true.
			if (mThesaurusConnection == null || mThesaurusConnection.State == System.Data.ConnectionState.Closed)
				throw new InvalidOperationException("Thesaurus not loaded");

			ThesResult result = Lookup(word);
			if (result != null)
				return result;
			List<string> stems = stemming.Stem(word);
			if (stems == null || stems.Count == 0)
				return null;

			List<ThesMeaning> meanings = new List<ThesMeaning>();
			foreach (string stem in stems) {
				ThesResult baseResult = Lookup(stem);
				if (baseResult != null) {
					foreach (ThesMeaning meaning in baseResult.Meanings) {
						List<string> stemSyns = new List<string>();
						foreach (string syn in meaning.Synonyms) {
							List<string> inputSyns = stemming.Generate(syn, word);
							foreach (string s in inputSyns)
								stemSyns.Add(s);
						}
						if (stemSyns.Count > 0)
							meanings.Add(new ThesMeaning(meaning.Description, stemSyns));
					}
				}
			}
			if (meanings.Count > 0)
				return new ThesResult(meanings, true);

			return null;
		}

		/// <summary>
		/// Convert calls this only when pos sits on a line break that GetLineLength found; any
		/// other byte throws ArgumentException.
		/// </summary>
		private int GetCrLfLength(byte[] buffer, int pos) {
			// see \r\n comparison last function
			if (buffer[pos] == '\n') {
				if (buffer.Length > pos + 1 && buffer[pos] == '\r') {
					return 2;
				}
				else {
					return 1;
				}
			}
			else if (buffer[pos] == '\r') {
				if (buffer.Length > pos + 1 && buffer[pos] == '\n') {
					return 2;
				}
				else {
					return 1;
				}
			}
			else
				throw new ArgumentException("buffer[pos] dosen't point to CR or LF");
		}

		/// <summary>
		/// Counts the bytes from start up to the next CR or LF, or to the end of the buffer: for
		/// "ab\r\ncd" from 0 it returns 2, and at a break it returns 0.
		/// </summary>
		private int GetLineLength(byte[] buffer, int start) {
			for (int i = start; i < buffer.Length; i++) {
				// compare it to the literal for \n instead of 
				// Environment.NewLine, because it's not guaranteed
				// to be the same in disparate systems (and upon testing it's not the same)
				if (buffer[i] == '\n' || buffer[i] == '\r')
					return i - start;
			}
			return buffer.Length - start;

		}
	
	}
}
