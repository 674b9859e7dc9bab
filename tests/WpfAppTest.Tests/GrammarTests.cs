/*
 * Checks that Grammar1.xml, read from the program's folder, holds every word the speech side
 * relies on. It reads the item texts of the grammar's "actions" and "numbers" rules. It then
 * asserts that NumberToWords(1) to NumberToWords(10) are each a number item, and that each
 * space-separated word of every sentence in mydb.app_description is an action item or one of up,
 * down, left and right.
 */
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using WpfAppTest.Kinect_Speech;
using WpfAppTest.Proj_folder;
using Xunit;

namespace WpfAppTest.Tests
{
    public class GrammarTests
    {
        static string[] Items(XPathNavigator nav, XmlNamespaceManager ns, string rule)
        {
            // Trimming drops the whitespace around an item's text, so an item written across lines
            // still matches a bare word.
            return nav.Select("/nmsp:grammar/nmsp:rule[@id='" + rule + "']/nmsp:one-of/nmsp:item", ns)
                .Cast<XPathNavigator>().Select(item => item.Value.Trim()).ToArray();
        }

        /// <summary>
        /// Every word of a stored sentence must be a spoken action word or a gesture, and every
        /// number that picks an application must be a spoken number word.
        /// </summary>
        [Fact]
        public void TheGrammarBesideTheProgramHoldsEveryWordThatIsSaid()
        {
            var nav = new XPathDocument(Path.Combine(Project_folder.GetProject_folder(), "GrammarsXML", "Grammar1.xml")).CreateNavigator();
            var ns = new XmlNamespaceManager(nav.NameTable);
            // XPath needs a prefix to match elements in a default namespace, so without this
            // binding every select would find nothing.
            ns.AddNamespace("nmsp", "http://www.w3.org/2001/06/grammar");
            var words = Items(nav, ns, "actions").Concat(new[] { "up", "down", "left", "right" }).ToArray();
            var numbers = Items(nav, ns, "numbers");

            for (int i = 1; i <= 10; i++)
                Assert.Contains(Number_to_word.NumberToWords(i), numbers);
            using (var con = Db.Open())
            {
                foreach (string sentence in DB_Handle.SelectStrCmd("SELECT descr_name FROM mydb.app_description;", con))
                    Assert.All(sentence.Split(' '), word => Assert.Contains(word, words));
            }
        }
    }
}
