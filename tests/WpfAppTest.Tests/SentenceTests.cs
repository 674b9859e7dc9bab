/*
 * Checks Sentence's word matching: each searchForWord call uses up one unmatched occurrence of the
 * word, and isComplete turns true once every occurrence is used.
 */
using WpfAppTest.Kinect_Speech;
using Xunit;

namespace WpfAppTest.Tests
{
    public class SentenceTests
    {
        [Fact]
        public void WordsCompleteTheSentenceInAnyOrderOncePerOccurrence()
        {
            // The text holds "next" twice, and the constructor's "next" takes one of them, because
            // a single later "next" completes the sentence.
            var sentence = new Sentence("next right next", "next");
            Assert.False(sentence.isComplete());
            Assert.False(sentence.searchForWord("left"));
            Assert.True(sentence.searchForWord("right"));
            Assert.False(sentence.searchForWord("right"));
            Assert.False(sentence.isComplete());
            Assert.True(sentence.searchForWord("next"));
            Assert.True(sentence.isComplete());
            Assert.False(sentence.searchForWord("next"));
        }
    }
}
