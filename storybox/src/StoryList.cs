/*
 * Keeps the project's stories in memory as a list. LoadFromDB fills it from every row of the
 * stories table, and CommitStories writes each story back. Add and the indexer work by story ID,
 * and both scan the whole list to do it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Collections;

namespace storybox
{
    public class StoryList : IEnumerable<Story>
    {
        public bool LoadFromDB()
        {
            // Clearing first makes a reload replace the list rather than add to it. After a failed
            // read, only the stories read before the error remain.
            mStories.Clear();
            SQLiteCommand cmd = Program.projectConnection.CreateCommand();
            cmd.CommandText = "select * from stories";
            SQLiteDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // Each Story constructor runs its own word-count query on the same connection
                    // while this reader is still open.
                    Story story = new Story(reader);
                    mStories.Add(story);
                }
            }
            catch (Exception ex)
            {
                Program.HandleException(ex,cmd.CommandText);
                // Failure is reported and signalled by returning false. The finally block still
                // closes the reader.
                return false;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
            return true;
        }

        /* Implement the Add, Remove, and Item functions */
        public void Add(Story story)
        {
            /* First check if the Story is already in the list */
            foreach (Story oldstory in mStories)
            {
                // LoadFromDB adds to mStories directly, so it skips this duplicate check.
                if (oldstory.ID == story.ID)
                {
                    throw new System.Exception("The Story " + story.ID + " already exists in the collection");
                }
            }
            mStories.Add(story);
        }

        public void Remove(Story story)
        {
            mStories.Remove(story);
        }

        /// <summary>
        /// The argument is a story ID, not a list position. It returns null when no story has that
        /// ID.
        /// </summary>
        public Story this[int id]
        {
            get
            {
                foreach(Story story in mStories)
                {
                    if (story.ID == id) return story;
                }
                return null;
            }
        }

        public void CommitStories()
        {
            foreach(Story story in mStories)
            {
                // Stories still marked as new are inserted, and the others are updated.
                story.Commit();
            }
        }
        #region IEnumerable Members

        List<Story> mStories = new List<Story>();

        public IEnumerator GetEnumerator()
        {
            return mStories.GetEnumerator();
        }

        #endregion

        #region IEnumerable<Story> Members

        IEnumerator<Story> IEnumerable<Story>.GetEnumerator()
        {
            return mStories.GetEnumerator();
        }

        #endregion
    }
}
