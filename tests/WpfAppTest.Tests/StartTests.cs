/*
 * Builds a Kinect_Audio_Manager on the first attached sensor, so it needs at least one sensor in
 * KinectSensor.KinectSensors, and checks that the constructor sets both static recognizers.
 */
using Microsoft.Kinect;
using WpfAppTest.Kinect_Managers;
using WpfAppTest.Kinect_Speech;
using Xunit;

namespace WpfAppTest.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheAudioManagerStartsSpeechRecognitionOnTheKinectRecognizer()
        {
            var audioMan = new Kinect_Audio_Manager(KinectSensor.KinectSensors[0]);
            Assert.NotNull(Kinect_Audio_Manager.spchRec);
            Assert.NotNull(Speech_Recognition.speechRecognizer);
            audioMan.Stop();
        }
    }
}
