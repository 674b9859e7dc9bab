using System;
using System.Linq;
using Microsoft.Kinect;
using Microsoft.Speech.Recognition;
using System.ComponentModel;
using WpfAppTest.Proj_folder;



namespace WpfAppTest.Kinect_Speech
{
    /// <summary>
    /// Feeds Kinect microphone audio into a speech engine and publishes results through static
    /// strings and PropertyChanged.
    /// </summary>
    class Speech_Recognition
    {
        /// <summary>
        /// Speech recognizer engine
        /// </summary>
        public static SpeechRecognitionEngine speechRecognizer;
        /// <summary>
        /// the recognized speech
        /// </summary>
        public static string recostring;
        /// <summary>
        /// the hypothesized (before recognition) speech
        /// </summary>
        public static string hypostring;

        /// <summary>
        /// After construction, sre and speechRecognizer refer to the same engine. Being static,
        /// each new instance replaces both.
        /// </summary>
        public static SpeechRecognitionEngine sre;

      

        public event PropertyChangedEventHandler PropertyChanged;

        public Speech_Recognition(KinectAudioSource audioSource)
        {
            //start the audio stream from the kinect audiosource
            var audioStream = audioSource.Start();

            // CreateSpeechRecognizer returns null when no Kinect recognizer exists or engine
            // creation fails.
            speechRecognizer = CreateSpeechRecognizer();
            if (speechRecognizer == null)
                throw new InvalidOperationException("No Kinect speech recognizer for en-US could be started.");


            // 16 kHz, 16-bit, mono PCM. 32000 bytes per second = 16000 × 2, and each 2-byte block
            // holds one sample.
            if (audioStream != null)
                speechRecognizer.SetInputToAudioStream(
                    audioStream, new Microsoft.Speech.AudioFormat.SpeechAudioFormatInfo(
                                        Microsoft.Speech.AudioFormat.EncodingFormat.Pcm, 16000, 16, 1,
                                        32000, 2, null));

            //asynchronous recognition
            speechRecognizer.RecognizeAsync(RecognizeMode.Multiple);

        }
        /// <summary>
        /// Creates the speech recognizer using the the recognizer info
        /// </summary>
        /// <returns>a new speech recognition engine</returns>
        public SpeechRecognitionEngine CreateSpeechRecognizer()
        {
            //get the kinect recognizer
            RecognizerInfo ri = GetKinectRecognizer();
            if (ri == null)
            {
                Console.WriteLine("La8os");
                return null;
            }


            //initialize the engine with that recognizer
            try
            {
                sre = new SpeechRecognitionEngine(ri.Id);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }


            #region custom grammar
            // load a custom grammar that only recognize the custom phrases and commands;

            Grammar gr1 = new Grammar(Project_folder.GetProject_folder() + "\\GrammarsXML\\Grammar1.xml", "commands");

            sre.LoadGrammarAsync(gr1);
            Console.WriteLine("grammar1 is loaded");
            #endregion


            // Handlers are attached before the engine is returned, so recognition started in the
            // constructor reports from the first result.
            sre.SpeechRecognized += SreSpeechRecognized;
            sre.SpeechHypothesized += SreSpeechHypothesized;

            return sre;

        }

        private RecognizerInfo GetKinectRecognizer()
        {

            Func<RecognizerInfo, bool> matchingFunc = r =>
            {

                string value;
                // When the key is absent, value stays null and "True".Equals(null) is false, so
                // the recognizer is skipped.
                r.AdditionalInfo.TryGetValue("Kinect", out value);
                return "True".Equals(value, StringComparison.InvariantCultureIgnoreCase) && "en-US".Equals(r.Culture.Name, StringComparison.InvariantCultureIgnoreCase);
            };


            // FirstOrDefault gives null when no installed recognizer matches.
            return SpeechRecognitionEngine.InstalledRecognizers()
                .Where(matchingFunc).FirstOrDefault();
        }

        /// <summary>
        /// when speech is rejected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SreSpeechRecognitionRejected(object sender, SpeechRecognitionRejectedEventArgs e)
        {
        }

        /// <summary>
        /// When a speech is hypothesized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SreSpeechHypothesized(object sender, SpeechHypothesizedEventArgs e)
        {
            hypostring = e.Result.Text;
                NotifyPropertyChanged("hypostring");
            
        }
        /// <summary>
        /// When a speech is recognized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SreSpeechRecognized(object sender, SpeechRecognizedEventArgs e)
        {

            // recostring is updated for every result, but listeners are told only at confidence
            // 0.30 or above. getRecognizedString can therefore return a result that raised no
            // notification.
            recostring = e.Result.Text;
            if (e.Result.Confidence >= 0.30)
                NotifyPropertyChanged("recostring");

        }
        /// <summary>
        /// return the speech reconized string
        /// </summary>
        /// <returns>speech recognized string</returns>
        public string getRecognizedString()
        {
            return recostring;
        }
        /// <summary>
        /// return the hypo speech string
        /// </summary>
        /// <returns>hypo speech string</returns>
        public string getHypothesizedString()
        {
            return hypostring;
        }

        private void NotifyPropertyChanged(String propertyName)
        {
            // PropertyChanged is null while nothing is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
