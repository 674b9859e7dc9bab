namespace WpfAppTest.Kinect_Speech
{
    /// <summary>
    /// The number words of Grammar1.xml, spoken to pick a numbered application.
    /// </summary>
    static class Number_to_word
    {
        private static readonly string[] words = { "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten" };

        /// <summary>
        /// For 1 to 10, e.g. 3 gives "three".
        /// </summary>
        public static string NumberToWords(int number)
        {
            return words[number - 1];
        }
    }
}
