/*
 * Tracks which words of a sentence have been matched. words holds the sentence split on single
 * spaces, and segments holds one flag per word, all false at start. A search marks the first
 * unmarked equal word, so a repeated word must be found once per occurrence, and isComplete turns
 * true once every flag is set.
 */
using System.Linq;

namespace WpfAppTest.Kinect_Speech
{
    class Sentence
    {
        public string[] words { get; set; }
        public bool[] segments { get; set; }

        public Sentence(string sentence)
        {
            this.words = splitWords(sentence);
            this.segments = Enumerable.Repeat(false, words.Length).ToArray();
        }

        /// <summary>
        /// Starts with the first occurrence of word already marked; if word is absent, nothing is
        /// marked.
        /// </summary>
        public Sentence(string sentence, string word) : this(sentence)
        {
            for (int i = 0; i < this.words.Length; i++)
            {
                if (this.words[i].Equals(word) && !this.segments[i])
                {
                    this.segments[i] = true;
                    break;
                }
            }
        }

        public bool searchForWord(string word)
        {
            for (int i = 0; i < this.words.Length; i++)
            {
                if (this.words[i].Equals(word) && !this.segments[i])
                {
                    return this.segments[i] = true;
                }
            }
            return false;
        }


        private string[] splitWords(string sentence)
        {
            // Two spaces in a row give an empty word that only a search for the empty string can
            // mark.
            return sentence.Split(' ');
        }


        public bool isComplete()
        {
            for (int i = 0; i < this.words.Length; i++)
            {
                if (this.segments[i] == false)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
