using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;

namespace WpfAppTest.Kinect_Speech
{
    /// <summary>
    /// Gathers heard words and gestures, one at a time, into one of the sentences stored in
    /// mydb.app_description, through a Sentence for each candidate.
    /// </summary>
    class Sentence_Gatherer
    {
        private MySqlConnection con;

        /// <summary>
        /// The stored sentences that took every word heard so far; empty when no sentence is under
        /// way.
        /// </summary>
        private List<Sentence> candidates = new List<Sentence>();

        public Sentence_Gatherer(MySqlConnection con)
        {
            this.con = con;
        }

        /// <summary>
        /// Returns the stored sentence that this word completes, and then starts over; otherwise
        /// null. A word that no candidate takes ends the sentence under way.
        /// </summary>
        public string AddWord(string word)
        {
            if (candidates.Count == 0)
            {
                // Sentences in which the word stands as a whole word.
                foreach (string sentence in DB_Handle.SelectStrCmd("SELECT descr_name FROM mydb.app_description" +
                    " WHERE CONCAT(' ', descr_name, ' ') LIKE CONCAT('% ', @word, ' %');", con, new MySqlParameter("@word", word)))
                {
                    candidates.Add(new Sentence(sentence, word));
                }
            }
            else
            {
                candidates.RemoveAll(candidate => !candidate.searchForWord(word));
            }

            Sentence complete = candidates.FirstOrDefault(candidate => candidate.isComplete());
            if (complete == null)
                return null;
            candidates.Clear();
            return string.Join(" ", complete.words);
        }
    }
}
