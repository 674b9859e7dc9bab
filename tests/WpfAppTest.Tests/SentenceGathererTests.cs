/*
 * Checks that Sentence_Gatherer, fed one word at a time against the sentences stored in mydb,
 * returns null until a stored sentence is complete and then returns that sentence's text. Each
 * test opens its own connection and gatherer, so no gathered words carry over between tests.
 */
using WpfAppTest.Kinect_Speech;
using Xunit;

namespace WpfAppTest.Tests
{
    /// <summary>
    /// The home page's words and gestures, gathered into the sample sentences of mydb.sql.
    /// </summary>
    public class SentenceGathererTests
    {
        [Fact]
        public void ASpokenWordAndAGestureCompleteAStoredSentence()
        {
            using (var con = Db.Open())
            {
                var gatherer = new Sentence_Gatherer(con);
                Assert.Null(gatherer.AddWord("next"));
                // The first word completes nothing, so it returns null, and the second word
                // finishes the sentence, whose text is then returned.
                Assert.Equal("next right", gatherer.AddWord("right"));
            }
        }

        [Fact]
        public void TheNextWordChoosesAmongSentencesThatShareAWord()
        {
            using (var con = Db.Open())
            {
                var gatherer = new Sentence_Gatherer(con);
                Assert.Null(gatherer.AddWord("open"));
                Assert.Equal("open paint", gatherer.AddWord("paint"));
            }
        }

        [Fact]
        public void AWordThatNoCandidateTakesStartsOver()
        {
            using (var con = Db.Open())
            {
                var gatherer = new Sentence_Gatherer(con);
                // These nulls show that words no candidate takes leave nothing behind, because
                // "stop" then "music" still complete a sentence straight after them.
                Assert.Null(gatherer.AddWord("pain"));
                Assert.Null(gatherer.AddWord("play"));
                Assert.Null(gatherer.AddWord("left"));
                Assert.Null(gatherer.AddWord("stop"));
                Assert.Equal("stop music", gatherer.AddWord("music"));
            }
        }
    }
}
