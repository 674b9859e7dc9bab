using Microsoft.Kinect;
using WpfAppTest.Kinect_Speech;

namespace WpfAppTest.Kinect_Managers
{
    /// <summary>
    /// Runs speech recognition on the sensor's microphone array. spchRec is static so that the
    /// home page and Action_Sentence_Accumulator can listen to it.
    /// </summary>
    class Kinect_Audio_Manager
    {
        private KinectSensor ksensor;

        public static Speech_Recognition spchRec;

        public Kinect_Audio_Manager(KinectSensor kinect)
        {
            ksensor = kinect;
            Start();
        }

        public void Start()
        {
            spchRec = new Speech_Recognition(ksensor.AudioSource);
        }

        public void Stop()
        {
            Speech_Recognition.speechRecognizer.RecognizeAsyncStop();
            ksensor.AudioSource.Stop();
        }
    }
}
