// Stand-in for the Microsoft Speech Platform 11 engine (Microsoft.Speech.dll): only the members
// that Speech_Recognition and Kinect_Audio_Manager call. It lists one Kinect recognizer for en-US;
// its engine hears no audio here, so it recognizes nothing. On Windows, build against the real
// Speech Platform assembly instead (see README.md).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;

namespace Microsoft.Speech.AudioFormat
{
    public enum EncodingFormat { Pcm, ULaw, ALaw }

    public class SpeechAudioFormatInfo
    {
        /// <summary>
        /// Every argument is ignored, since no audio is read.
        /// </summary>
        public SpeechAudioFormatInfo(EncodingFormat encodingFormat, int samplesPerSecond, int bitsPerSample,
            int channelCount, int averageBytesPerSecond, int blockAlign, byte[] formatSpecificData)
        {
        }
    }
}

namespace Microsoft.Speech.Recognition
{
    using Microsoft.Speech.AudioFormat;

    public enum RecognizeMode { Single, Multiple }

    public class RecognizerInfo
    {
        public string Id { get; set; }
        public CultureInfo Culture { get; set; }
        public IDictionary<string, string> AdditionalInfo { get; set; }
    }

    public class Grammar
    {
        /// <summary>
        /// Ignores the path, so a missing grammar file raises nothing here, whereas the real
        /// constructor reads the file.
        /// </summary>
        public Grammar(string path, string ruleName)
        {
        }
    }

    public class RecognitionResult
    {
        public string Text { get; set; }
        public float Confidence { get; set; }
    }

    public class SpeechRecognizedEventArgs : EventArgs
    {
        public RecognitionResult Result { get; set; }
    }

    public class SpeechHypothesizedEventArgs : EventArgs
    {
        public RecognitionResult Result { get; set; }
    }

    public class SpeechRecognitionRejectedEventArgs : EventArgs
    {
        public RecognitionResult Result { get; set; }
    }

    public class SpeechRecognitionEngine
    {
        public SpeechRecognitionEngine(string recognizerId)
        {
        }

        public static ReadOnlyCollection<RecognizerInfo> InstalledRecognizers()
        {
            return new List<RecognizerInfo>
            {
                new RecognizerInfo
                {
                    Id = "SR_MS_en-US_Kinect_11.0",
                    Culture = new CultureInfo("en-US"),
                    AdditionalInfo = new Dictionary<string, string> { { "Kinect", "True" } }
                }
            }.AsReadOnly();
        }

        public event EventHandler<SpeechRecognizedEventArgs> SpeechRecognized;
        public event EventHandler<SpeechHypothesizedEventArgs> SpeechHypothesized;

        public void SetInputToAudioStream(Stream audioSource, SpeechAudioFormatInfo audioFormat) { }

        /// <summary>
        /// Empty here; the real engine loads the grammar and then raises LoadGrammarCompleted.
        /// </summary>
        public void LoadGrammarAsync(Grammar grammar) { }

        public void RecognizeAsync(RecognizeMode mode) { }

        public void RecognizeAsyncStop() { }
    }
}
